using Battle;

/// <summary>
/// Mediator of the battle view.
/// </summary>
public class BattleViewMediator : BaseMediator
{
    public new const string NAME = "BattleViewMediator";

    public BattleViewMediator(object view) : base(NAME, view)
    {
    }

    public void SetBattleStatData(HPMapStatisticsSync stat)
    {
    }

    public void ShowBattleStat()
    {
    }

    public void HideBattleStat()
    {
    }
}
