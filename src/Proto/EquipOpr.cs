// Equipment operation packets: dressing, punching, selling, smelting and special creation.
using ProtoBuf;

namespace EquipOpr
{
    [ProtoContract]
    public class HPEquipDressRet
    {
        [ProtoMember(1)]
        public int roleId;
        /// <summary>
        /// A long, the same width as EquipInfo.id.
        /// </summary>
        [ProtoMember(2)]
        public long offEquipId;
    }

    /// <summary>
    /// An empty reply: the body carries nothing, so only its arrival matters.
    /// </summary>
    [ProtoContract]
    public class HPEquipPunchRet
    {
    }

    [ProtoContract]
    public class HPEquipSellRet
    {
        /// <summary>
        /// Null when the reply has no field 1.
        /// </summary>
        [ProtoMember(1)]
        public EquipSellRewards rewards;
    }

    [ProtoContract]
    public class EquipSellRewards
    {
        [ProtoMember(1)]
        public int exp;
        [ProtoMember(2)]
        public int gold;
        [ProtoMember(3)]
        public int smeltValue;
    }

    [ProtoContract]
    public class HPEquipSmeltInfoRet
    {
    }

    [ProtoContract]
    public class HPEquipSpecialCreate
    {
        [ProtoMember(1)]
        public int cfgId;
    }
}
