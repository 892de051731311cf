// Consume packets: changed player values and used-up items and equipment.
using System.Collections.Generic;
using ProtoBuf;

namespace Consume
{
    [ProtoContract]
    public class HPConsumeInfo
    {
        /// <summary>
        /// Null when the message has no field 1.
        /// </summary>
        [ProtoMember(1)]
        public SyncAttrInfo attrInfo;
        [ProtoMember(2)]
        public List<ConsumeItem> consumeItem = new List<ConsumeItem>();
    }

    /// <summary>
    /// Each value has a Specified flag, so a consumer can apply only the values that were sent. A
    /// message with just coin set has coinSpecified true and every other flag false.
    /// </summary>
    [ProtoContract]
    public class SyncAttrInfo
    {
        [ProtoMember(1)]
        public int gold;
        public bool goldSpecified { get; set; }
        [ProtoMember(2)]
        public int coin;
        public bool coinSpecified { get; set; }
        [ProtoMember(3)]
        public int level;
        public bool levelSpecified { get; set; }
        [ProtoMember(4)]
        public int exp;
        public bool expSpecified { get; set; }
        [ProtoMember(5)]
        public int vipLevel;
        public bool vipLevelSpecified { get; set; }
        [ProtoMember(6)]
        public int smeltValue;
        public bool smeltValueSpecified { get; set; }
        [ProtoMember(7)]
        public int contribution;
        public bool contributionSpecified { get; set; }
        [ProtoMember(8)]
        public int honorValue;
        public bool honorValueSpecified { get; set; }
        [ProtoMember(9)]
        public int reputationValue;
        public bool reputationValueSpecified { get; set; }
    }

    [ProtoContract]
    public class ConsumeItem
    {
        [ProtoMember(1)]
        public int type;
        /// <summary>
        /// A 64-bit id, the same width as EquipInfo.id. itemId is a separate int.
        /// </summary>
        [ProtoMember(2)]
        public long id;
        [ProtoMember(3)]
        public int itemId;
        [ProtoMember(4)]
        public int count;
    }
}
