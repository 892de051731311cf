using UnityEngine;

/// <summary>
/// One reward row of an activity panel.
/// </summary>
public class ActivityItem : MonoBehaviour
{
    public void UpdateContent(ActivityRewardData data, int index, string panelName)
    {
    }

    public void SetIsCanGetReward(bool canGet)
    {
    }

    public void SetIsHaveGetReward()
    {
    }
}
