using UnityEngine;

/// <summary>
/// One reward row of an activity panel: its name and text, and whether it can be or has been claimed.
/// </summary>
public class ActivityItem : MonoBehaviour
{
    private UILabel nameLabel;
    private UILabel descLabel;
    private GameObject canGet;
    private GameObject haveGet;
    private int index;
    private string panelName;

    void Awake()
    {
        nameLabel = transform.Find("name").GetComponent<UILabel>();
        descLabel = transform.Find("desc").GetComponent<UILabel>();
        canGet = transform.Find("canGet").gameObject;
        haveGet = transform.Find("haveGet").gameObject;
    }

    public void UpdateContent(ActivityRewardData data, int index, string panelName)
    {
        nameLabel.text = data.name;
        descLabel.text = data.desc;
        this.index = index;
        this.panelName = panelName;
    }

    /// <summary>
    /// The claimable row's button: claims the login reward of day index, or the single recharge reward
    /// whose id is index.
    /// </summary>
    public void GetReward()
    {
        if (panelName == LoginRewardPanel.NAME)
        {
            PacketManager.getInstance().sendProto(81603, new Activity.HPAccLoginAwards { awardCfgId = index });
        }
        else
        {
            PacketManager.getInstance().sendProto(81003, new Activity.HPSingleRechargeAwards { awardCfgId = index });
        }
    }

    public void SetIsCanGetReward(bool canGet)
    {
        this.canGet.SetActive(canGet);
    }

    public void SetIsHaveGetReward()
    {
        canGet.SetActive(false);
        haveGet.SetActive(true);
    }
}
