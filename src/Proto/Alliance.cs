// Guild packets: entering, info, members, ranking, shop and boss damage.
using System.Collections.Generic;
using ProtoBuf;

namespace Alliance
{
    /// <summary>
    /// Only JOIN is declared, at 1, and protobuf-net writes the enum as its int value.
    /// </summary>
    public enum AllianceOpearType
    {
        JOIN = 1,
    }

    [ProtoContract]
    public class AllianceMember
    {
        [ProtoMember(1)]
        public int id;
    }

    /// <summary>
    /// NoAllianceContent hands each row of this type to an AllianceItem.
    /// </summary>
    [ProtoContract]
    public class AllianceRanking
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public int level;
        [ProtoMember(4)]
        public int currnetPop;
        [ProtoMember(5)]
        public int maxPoj;
    }

    [ProtoContract]
    public class AllianceShopItem
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int type;
        [ProtoMember(3)]
        public int contribution;
        [ProtoMember(4)]
        public int remTime;
    }

    [ProtoContract]
    public class AllianceHarm
    {
        [ProtoMember(1)]
        public int sort;
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public int level;
        [ProtoMember(4)]
        public int harmValue;
        [ProtoMember(5)]
        public int harmPercent;
    }

    [ProtoContract]
    public class HPAllianceCreateC
    {
        [ProtoMember(1)]
        public string name;
    }

    [ProtoContract]
    public class HPAllianceOperC
    {
        /// <summary>
        /// The operation and the id of its target are sent as a pair.
        /// </summary>
        [ProtoMember(1)]
        public AllianceOpearType operType;
        [ProtoMember(2)]
        public int targetId;
    }

    [ProtoContract]
    public class HPAllianceShopBuyC
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int type;
    }

    /// <summary>
    /// No fields, so sending this produces an empty body.
    /// </summary>
    [ProtoContract]
    public class HPAllianceEnterC
    {
    }

    [ProtoContract]
    public class HPAllianceEnterS
    {
        [ProtoMember(1)]
        public bool hasAlliance;
        /// <summary>
        /// Null when the reply has no field 2. hasAlliance is carried as a separate flag.
        /// </summary>
        [ProtoMember(2)]
        public AllianceMember myInfo;
    }

    [ProtoContract]
    public class HPAllianceInfoS
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public long bossTime;
    }

    [ProtoContract]
    public class HPAllianceJoinListS
    {
    }

    [ProtoContract]
    public class HPAllianceMemberS
    {
        /// <summary>
        /// Like every list in this file, this one starts empty, so an absent repeated field reads
        /// as empty, not null.
        /// </summary>
        [ProtoMember(1)]
        public List<AllianceMember> memberList = new List<AllianceMember>();
    }

    [ProtoContract]
    public class HPAllianceRankingS
    {
        [ProtoMember(1)]
        public List<AllianceRanking> rankings = new List<AllianceRanking>();
    }

    [ProtoContract]
    public class HPAllianceShopS
    {
        [ProtoMember(1)]
        public List<AllianceShopItem> items = new List<AllianceShopItem>();
    }

    [ProtoContract]
    public class HPAllianceBossHarmS
    {
        [ProtoMember(1)]
        public int value;
    }

    [ProtoContract]
    public class HPAllianceHarmSortC
    {
    }

    [ProtoContract]
    public class HPAllianceHarmSortS
    {
        [ProtoMember(1)]
        public List<AllianceHarm> harms = new List<AllianceHarm>();
    }
}
