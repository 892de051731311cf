// Activity packets: login, recharge and VIP welfare rewards and the open-activity list.
using System.Collections.Generic;
using ProtoBuf;

namespace Activity
{
    /// <summary>
    /// The class has no fields, so it serializes to an empty body, the same as passing null to
    /// PacketManager.Frame.
    /// </summary>
    [ProtoContract]
    public class HPAccLoginInfo
    {
    }

    [ProtoContract]
    public class HPAccLoginInfoRet
    {
        [ProtoMember(1)]
        public int loginDays;
        [ProtoMember(2)]
        public int leftTime;
        /// <summary>
        /// The list starts empty, so a reply without field 3 reads as an empty list, not null, and
        /// protobuf-net appends incoming entries to it.
        /// </summary>
        [ProtoMember(3)]
        public List<int> gotAwardCfgId = new List<int>();
    }

    [ProtoContract]
    public class HPAccLoginAwards
    {
        [ProtoMember(1)]
        public int awardCfgId;
    }

    [ProtoContract]
    public class HPAccLoginAwardsRet
    {
        [ProtoMember(1)]
        public int leftTime;
        /// <summary>
        /// The list is field 2 here but field 3 in HPAccLoginInfoRet. Tags are per message, so the
        /// numbers must match the server message by message.
        /// </summary>
        [ProtoMember(2)]
        public List<int> gotAwardCfgId = new List<int>();
    }

    [ProtoContract]
    public class HPContinueRechargeInfoRet
    {
        [ProtoMember(1)]
        public int continueRechargedays;
        [ProtoMember(2)]
        public int surplusTime;
        [ProtoMember(3)]
        public List<int> gotAwardCfgId = new List<int>();
    }

    [ProtoContract]
    public class HPGetContinueRechargeAwardRet
    {
        [ProtoMember(1)]
        public int surplusTime;
        /// <summary>
        /// A single id here, unlike the lists in the info replies.
        /// </summary>
        [ProtoMember(2)]
        public int gotAwardCfgId;
    }

    [ProtoContract]
    public class HPOpenActivitySyncS
    {
        [ProtoMember(1)]
        public List<int> activity = new List<int>();
    }

    [ProtoContract]
    public class HPSingleRechargeInfoRet
    {
        [ProtoMember(1)]
        public int surplusTime;
        /// <summary>
        /// Ids that can be claimed and ids already claimed are kept in two separate lists.
        /// </summary>
        [ProtoMember(2)]
        public List<int> canGetAwardCfgId = new List<int>();
        [ProtoMember(3)]
        public List<int> gotAwardCfgId = new List<int>();
    }

    [ProtoContract]
    public class HPSingleRechargeAwards
    {
        [ProtoMember(1)]
        public int awardCfgId;
    }

    [ProtoContract]
    public class HPSingleRechargeAwardsRet
    {
        [ProtoMember(1)]
        public int surplusTime;
        [ProtoMember(2)]
        public int gotAwardCfgId;
    }

    [ProtoContract]
    public class HPVipWelfareInfoRet
    {
        /// <summary>
        /// The info reply and the reward reply both carry this one int at field 1, so they have the
        /// same wire shape.
        /// </summary>
        [ProtoMember(1)]
        public int awardStatus;
    }

    [ProtoContract]
    public class HPVipWelfareRewardRet
    {
        [ProtoMember(1)]
        public int awardStatus;
    }
}
