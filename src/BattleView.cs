/*
 * On Awake, builds the battle tab's map and elite parts and registers its mediator in place of any
 * earlier one. Its buttons only send notifications. BattleViewMediator calls back into
 * SetBattleStat and ShowStat to fill the statistics panel and to show or hide it.
 */
using Battle;
using UnityEngine;

/// <summary>
/// The battle tab: the map list, the elite fights and the battle statistics, with the buttons that open them.
/// </summary>
public class BattleView : BaseUIContent
{
    private GameObject statPanel;
    private UILabel statLabel;

    void Awake()
    {
        MapView mapView = new MapView(transform.Find("Map View"));
        // The player's state info must already be in PlayerBasicInfoModel, since both the map view
        // and its boss fight count read it here.
        mapView.SetPlayerStateInfo(GetModel<PlayerBasicInfoModel>().StateInfo);
        mapView.ShowTimes(GetModel<PlayerBasicInfoModel>().StateInfo.bossFightTimes);
        new EliteView(transform.Find("Elite View"));
        statPanel = transform.Find("Stat Panel").gameObject;
        statLabel = statPanel.transform.Find("Label").GetComponent<UILabel>();
        // Replace is true, so a mediator left under the same name from an earlier battle view
        // gives way to this view's.
        RegisterMediator(new BattleViewMediator(this), true);
    }

    public void OnMapButtonClick()
    {
        SendNotification(BattleNotifications.SHOW_MAP);
    }

    public void OnQuickBattleButtonClick()
    {
        SendNotification(ShowQuickBattlePanel.NAME);
    }

    public void OnStatButtonClick()
    {
        SendNotification(ShowBattleStat.NAME);
    }

    public void OnStatCloseButtonClick()
    {
        SendNotification(HideBattleStat.NAME);
    }

    public void SetBattleStat(HPMapStatisticsSync stat)
    {
        // The four values fill the places of "@BattleStatText" in this order: wins, losses, exp,
        // coin.
        statLabel.text = GetLangValueByParams("@BattleStatText", new string[] { stat.winTimes.ToString(), stat.loseTimes.ToString(), stat.exp.ToString(), stat.coin.ToString() });
    }

    public void ShowStat(bool show)
    {
        statPanel.SetActive(show);
    }
}
