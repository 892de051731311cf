using System.Collections.Generic;
using Battle;

/// <summary>
/// Battle infos waiting to be played, and the wait before the next one.
/// </summary>
public class BattleModel : BaseModel
{
    private List<BattleInfo> battleInfoList = new List<BattleInfo>();

    public int waitingBattleTime;

    public void AddBattleInfo(BattleInfo info)
    {
        battleInfoList.Add(info);
    }

    public void ClearBattleInfoList()
    {
        battleInfoList.Clear();
    }

    public int NumBattleInfoList()
    {
        return battleInfoList.Count;
    }
}
