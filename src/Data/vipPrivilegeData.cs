// One row of the VIP privilege table, keyed by level; gold is the recharge threshold.
using System.Collections.Generic;

public class vipPrivilegeData : BaseData
{
    /// <summary>
    /// This row has no id column; level is its key.
    /// </summary>
    public int level;
    public int gold;
    public int buyFastFightTimes;
    public int canBuyBossCount;
    public int buyCoinTimes;
    public int shopItemCount;
    public int fastFightAdd;
    public int mercenaryLevel;
    /// <summary>
    /// extBossReward stays raw text; unlike VIPRewardData.rewards it is not parsed here.
    /// </summary>
    public string extBossReward;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        level = ReadInt("level");
        gold = ReadInt("gold");
        buyFastFightTimes = ReadInt("buyFastFightTimes");
        canBuyBossCount = ReadInt("canBuyBossCount");
        buyCoinTimes = ReadInt("buyCoinTimes");
        shopItemCount = ReadInt("shopItemCount");
        fastFightAdd = ReadInt("fastFightAdd");
        mercenaryLevel = ReadInt("mercenaryLevel");
        extBossReward = ReadString("extBossReward");
    }

    /// <summary>
    /// Returns level, so Load keys the table by VIP level: GetData&lt;vipPrivilegeData&gt;(3) gives
    /// the level 3 row, and of two rows with one level only the later is kept.
    /// </summary>
    public override int getId()
    {
        return level;
    }
}
