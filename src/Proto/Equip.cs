// Equipment packets: the equipment sync and one piece of equipment.
using System.Collections.Generic;
using ProtoBuf;

namespace Equip
{
    [ProtoContract]
    public class EquipInfo
    {
        /// <summary>
        /// A 64-bit instance id, separate from equipId. It has the same width as ConsumeItem.id and
        /// HPEquipDressRet.offEquipId.
        /// </summary>
        [ProtoMember(1)]
        public long id;
        [ProtoMember(2)]
        public int equipId;
        [ProtoMember(3)]
        public int godlyAttrId2;
        [ProtoMember(4)]
        public int starLevel2;
    }

    [ProtoContract]
    public class HPEquipInfoSync
    {
        /// <summary>
        /// Starts empty, so an absent field reads as an empty list.
        /// </summary>
        [ProtoMember(1)]
        public List<EquipInfo> equipInfos = new List<EquipInfo>();
    }
}
