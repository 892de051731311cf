// Team battle packets: team state, members and the team requests.
using System.Collections.Generic;
using ProtoBuf;

namespace TeamBattle
{
    /// <summary>
    /// Has no fields and encodes to an empty body.
    /// </summary>
    [ProtoContract]
    public class HPTeamBattleInfo
    {
    }

    [ProtoContract]
    public class HPTeamBattleSyncS
    {
        [ProtoMember(1)]
        public int battleState;
        /// <summary>
        /// isJoin and isCaptain are ints, the same as in MemberInfo.
        /// </summary>
        [ProtoMember(2)]
        public int isJoin;
        [ProtoMember(3)]
        public int isCaptain;
        [ProtoMember(4)]
        public int period;
    }

    [ProtoContract]
    public class MemberInfo
    {
        [ProtoMember(1)]
        public int playerId;
        [ProtoMember(2)]
        public string playerName;
        [ProtoMember(3)]
        public int roleCfgId;
        [ProtoMember(4)]
        public int fightValue;
        [ProtoMember(5)]
        public int isCaptain;
    }

    [ProtoContract]
    public class HPTeamMemberSyncS
    {
        [ProtoMember(1)]
        public List<MemberInfo> memberInfo = new List<MemberInfo>();
    }

    /// <summary>
    /// HPJoinTeam, HPUndoSignUp, HPCreateTeam, HPManageMember and HPRefreshMember have no fields
    /// and encode to empty bodies.
    /// </summary>
    [ProtoContract]
    public class HPJoinTeam
    {
    }

    [ProtoContract]
    public class HPUndoSignUp
    {
    }

    [ProtoContract]
    public class HPCreateTeam
    {
    }

    [ProtoContract]
    public class HPKickMember
    {
        /// <summary>
        /// This is matched against MemberInfo.playerId.
        /// </summary>
        [ProtoMember(1)]
        public int kickPlayerId;
    }

    [ProtoContract]
    public class HPManageMember
    {
    }

    [ProtoContract]
    public class HPRefreshMember
    {
    }
}
