// Player packets: login, player record and state, roles and their equipment, settings and signature.
using System.Collections.Generic;
using ProtoBuf;

namespace Player
{
    /// <summary>
    /// Every field is a string, and any field that is not set is sent as absent.
    /// </summary>
    [ProtoContract]
    public class HPLogin
    {
        [ProtoMember(1)]
        public string puid;
        [ProtoMember(2)]
        public string deviceId;
        [ProtoMember(3)]
        public string platform;
        [ProtoMember(4)]
        public string version;
        [ProtoMember(5)]
        public string token;
    }

    [ProtoContract]
    public class HPLoginRet
    {
        /// <summary>
        /// 0 means success. Any other value is an error code that the login handler looks up with
        /// getErrorCode.
        /// </summary>
        [ProtoMember(1)]
        public int status;
        /// <summary>
        /// This is null if absent. The login handler reads it whenever status is 0.
        /// </summary>
        [ProtoMember(2)]
        public PlayerInfo playerInfo;
        [ProtoMember(3)]
        public List<RoleInfo> roleInfos = new List<RoleInfo>();
        /// <summary>
        /// This may be absent. The login handler puts an empty sync in its place.
        /// </summary>
        [ProtoMember(4)]
        public HPPlayerStateSync stateInfo;
    }

    [ProtoContract]
    public class PlayerInfo
    {
        [ProtoMember(1)]
        public int playerId;
        [ProtoMember(2)]
        public int gold;
        [ProtoMember(3)]
        public int coin;
        [ProtoMember(4)]
        public int vipLevel;
        [ProtoMember(5)]
        public int recharge;
        [ProtoMember(6)]
        public int smeltValue;
        [ProtoMember(7)]
        public int contribution;
        [ProtoMember(8)]
        public int honorValue;
        [ProtoMember(9)]
        public int reputationValue;
        [ProtoMember(10)]
        public string signature;
        [ProtoMember(11)]
        public int titleId;
        [ProtoMember(12)]
        public List<int> titles = new List<int>();
        [ProtoMember(13)]
        public int curMapId;
        /// <summary>
        /// The open map list runs up to passMapId + 1.
        /// </summary>
        [ProtoMember(14)]
        public int passMapId;
        [ProtoMember(15)]
        public int equipBagSize;
        [ProtoMember(16)]
        public int sellEquip;
        /// <summary>
        /// These settings are ints, matching the int fields of HPSysSetting.
        /// </summary>
        [ProtoMember(17)]
        public int chatClose;
        [ProtoMember(18)]
        public int showArea;
        [ProtoMember(19)]
        public int musicOn;
        [ProtoMember(20)]
        public int soundOn;
    }

    [ProtoContract]
    public class HPRoleInfoSync
    {
        /// <summary>
        /// This is the full role list and replaces RoleInfos as a whole.
        /// </summary>
        [ProtoMember(1)]
        public List<RoleInfo> roleInfos = new List<RoleInfo>();
    }

    [ProtoContract]
    public class HPPlayerStateSync
    {
        /// <summary>
        /// bossFightTimes is also sent on its own with UPDATE_CHALLENGE_BOSS_TIMES on every state
        /// sync.
        /// </summary>
        [ProtoMember(1)]
        public int bossFightTimes;
        [ProtoMember(2)]
        public int bossFightBuyTimes;
        [ProtoMember(3)]
        public int eliteFightTimes;
        [ProtoMember(4)]
        public int eliteFightBuyTimes;
        [ProtoMember(5)]
        public int fastBattleTimes;
        [ProtoMember(6)]
        public int fastBattleBuyTimes;
    }

    [ProtoContract]
    public class RoleInfo
    {
        [ProtoMember(1)]
        public int roleId;
        [ProtoMember(2)]
        public int itemId;
        [ProtoMember(3)]
        public string name;
        [ProtoMember(4)]
        public int type;
        [ProtoMember(5)]
        public int prof;
        [ProtoMember(6)]
        public int level;
        [ProtoMember(7)]
        public int exp;
        [ProtoMember(8)]
        public int fight;
        [ProtoMember(9)]
        public List<RoleEquip> equips = new List<RoleEquip>();
    }

    [ProtoContract]
    public class RoleEquip
    {
        [ProtoMember(1)]
        public int part;
        /// <summary>
        /// This refers to EquipInfo.id.
        /// </summary>
        [ProtoMember(2)]
        public long equipId;
    }

    [ProtoContract]
    public class HPRoleCreate
    {
        [ProtoMember(1)]
        public int roleItemId;
        [ProtoMember(2)]
        public string roleName;
    }

    [ProtoContract]
    public class HPRoleCreateRet
    {
        /// <summary>
        /// A status of 0 means success.
        /// </summary>
        [ProtoMember(1)]
        public int status;
    }

    [ProtoContract]
    public class HPSysSetting
    {
        [ProtoMember(1)]
        public int autoSellEquip;
        [ProtoMember(2)]
        public int chatClose;
        [ProtoMember(3)]
        public int wipeBoss;
        [ProtoMember(4)]
        public int musicOn;
        [ProtoMember(5)]
        public int soundOn;
        [ProtoMember(6)]
        public int showArea;
    }

    [ProtoContract]
    public class HPChangeSignature
    {
        /// <summary>
        /// A string that is not set goes out as absent.
        /// </summary>
        [ProtoMember(1)]
        public string signature;
    }
}
