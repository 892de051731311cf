/*
 * Passes statistics data and show or hide calls on to the battle view it was made with, registered
 * under one fixed name.
 */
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

    private BattleView battleView
    {
        // This is null when the view component is not a BattleView, and then each method below
        // fails.
        get { return m_viewComponent as BattleView; }
    }

    public void SetBattleStatData(HPMapStatisticsSync stat)
    {
        battleView.SetBattleStat(stat);
    }

    public void ShowBattleStat()
    {
        battleView.ShowStat(true);
    }

    public void HideBattleStat()
    {
        battleView.ShowStat(false);
    }
}
