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
