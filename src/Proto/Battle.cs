// Battle packets: battle requests and infos, quick battle, boss sweep, offline report and drops.
using System.Collections.Generic;
using ProtoBuf;

namespace Battle
{
    /// <summary>
    /// The request carries only a battle type and one int argument.
    /// </summary>
    [ProtoContract]
    public class HPBattleRequest
    {
        [ProtoMember(1)]
        public int battleType;
        [ProtoMember(2)]
        public int battleArgs;
    }

    [ProtoContract]
    public class BattleInfo
    {
        [ProtoMember(1)]
        public int battleType;
    }

    [ProtoContract]
    public class HPBattleNextInfo
    {
        [ProtoMember(1)]
        public int battleType;
        [ProtoMember(2)]
        public string name;
    }

    [ProtoContract]
    public class HPMapStatisticsSync
    {
        [ProtoMember(1)]
        public int winTimes;
        [ProtoMember(2)]
        public int loseTimes;
        [ProtoMember(3)]
        public int exp;
        [ProtoMember(4)]
        public int coin;
    }

    [ProtoContract]
    public class HPFastBattle
    {
        [ProtoMember(1)]
        public int mapId;
    }

    [ProtoContract]
    public class HPFastBattleRet
    {
        /// <summary>
        /// HPFastBattleRet and HPOfflineAccount both wrap an OfflineResult at field 1, so one
        /// reader handles the result of either.
        /// </summary>
        [ProtoMember(1)]
        public OfflineResult result;
    }

    [ProtoContract]
    public class HPOfflineAccount
    {
        [ProtoMember(1)]
        public OfflineResult result;
    }

    /// <summary>
    /// Nesting goes result, then award, then drop. A reader walks result.award.drop to reach the
    /// lists, and each step is null when its field was absent.
    /// </summary>
    [ProtoContract]
    public class OfflineResult
    {
        [ProtoMember(1)]
        public int mapId;
        [ProtoMember(2)]
        public int winTimes;
        [ProtoMember(3)]
        public int loseTimes;
        [ProtoMember(4)]
        public int useTime;
        [ProtoMember(5)]
        public int fromLevel;
        [ProtoMember(6)]
        public int upToLevel;
        [ProtoMember(7)]
        public BattleAward award;
    }

    [ProtoContract]
    public class BattleAward
    {
        [ProtoMember(1)]
        public int exp;
        [ProtoMember(2)]
        public int coin;
        [ProtoMember(3)]
        public DropAward drop;
    }

    /// <summary>
    /// Each of the three lists starts empty, so a drop without equipment, treasures or items still
    /// gives usable lists.
    /// </summary>
    [ProtoContract]
    public class DropAward
    {
        [ProtoMember(1)]
        public List<Equip> equip = new List<Equip>();
        [ProtoMember(2)]
        public List<Treasure> treasure = new List<Treasure>();
        [ProtoMember(3)]
        public List<Item> item = new List<Item>();

        /// <summary>
        /// The nested types are named as DropAward.Equip and so on, which keeps them apart from the
        /// Equip and Item namespaces.
        /// </summary>
        [ProtoContract]
        public class Equip
        {
            [ProtoMember(1)]
            public int quality;
            [ProtoMember(2)]
            public int count;
            [ProtoMember(3)]
            public int sellCoin;
        }

        [ProtoContract]
        public class Treasure
        {
            [ProtoMember(1)]
            public int itemId;
            [ProtoMember(2)]
            public int state;
        }

        [ProtoContract]
        public class Item
        {
            [ProtoMember(1)]
            public int itemId;
            [ProtoMember(2)]
            public int itemCount;
        }
    }

    [ProtoContract]
    public class HPBossWipe
    {
        [ProtoMember(1)]
        public int mapId;
    }

    [ProtoContract]
    public class HPBossWipeRet
    {
        [ProtoMember(1)]
        public BattleAward award;
        [ProtoMember(2)]
        public int fromLevel;
        /// <summary>
        /// protobuf-net sets a member named fieldSpecified when that field was present, so a level
        /// of 0 can be told apart from an absent level.
        /// </summary>
        public bool fromLevelSpecified { get; set; }
        [ProtoMember(3)]
        public int upToLevel;
        public bool upToLevelSpecified { get; set; }
    }

    [ProtoContract]
    public class HPBuyBossFightTimes
    {
        /// <summary>
        /// Buy requests carry only a count. Their replies carry both the remaining and the bought
        /// counters.
        /// </summary>
        [ProtoMember(1)]
        public int times;
    }

    [ProtoContract]
    public class HPBuyBossFightTimesRet
    {
        /// <summary>
        /// These are the same two counters as bossFightTimes and bossFightBuyTimes in the state
        /// sync.
        /// </summary>
        [ProtoMember(1)]
        public int bossFightTimes;
        [ProtoMember(2)]
        public int bossFightBuyTimes;
    }

    [ProtoContract]
    public class HPBuyEliteFightTimes
    {
        [ProtoMember(1)]
        public int times;
    }

    [ProtoContract]
    public class HPBuyEliteFightTimesRet
    {
        /// <summary>
        /// This pair matches the two arguments of UpdateEliteTimes.
        /// </summary>
        [ProtoMember(1)]
        public int eliteFightTimes;
        [ProtoMember(2)]
        public int eliteFightBuyTimes;
    }
}
