using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The CD key popup: OK hands the typed key to the sign-in service, and the rewards it gives show
/// here, a line of name and count each; a refused key shows as a notice.
/// </summary>
public class CDKeyUIContent : KUIContent
{
    private UIInput input;
    private UILabel rewards;

    public override void Awake()
    {
        base.Awake();
        input = transform.Find("Input").GetComponent<UIInput>();
        rewards = transform.Find("Rewards").GetComponent<UILabel>();
    }

    public override void show()
    {
        ModelManager.Instance.kDispatcher.AddEventListener(DailyGiftPanel.CDKey, ShowRewards);
    }

    public override void hide()
    {
        ModelManager.Instance.kDispatcher.RemoveEventListener(DailyGiftPanel.CDKey, ShowRewards);
    }

    public void OnOKClick()
    {
        SDKUtility.Instance.invitecard(input.value);
    }

    public void ShowRewards(KBaseEvent<string, KEventArgs> args)
    {
        List<string> lines = new List<string>();
        foreach (Hashtable reward in args.data.Get("rewards") as ArrayList)
        {
            itemData item = DataManager.Instance.GetData<itemData>(int.Parse(reward["itemId"].ToString()));
            lines.Add(item.name + "x" + reward["itemCount"]);
        }
        rewards.text = string.Join("\n", lines);
    }
}
