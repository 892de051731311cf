using UnityEngine;

/// <summary>
/// The elite fights part of the battle view.
/// </summary>
public class EliteView : AbstractBattleGameObject
{
    public EliteView(Transform trans) : base(trans)
    {
        RegisterMediator(new EliteViewMediator(this));
        UIEventListener.Get(trans.Find("Buy Button").gameObject).onClick = OnBuyButtonClick;
    }

    private void OnBuyButtonClick(GameObject go)
    {
        SendNotification(BuyEliteFightTimes.NAME);
    }
}
