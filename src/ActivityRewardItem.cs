using UnityEngine;

/// <summary>
/// One reward item shown in an activity row.
/// </summary>
public class ActivityRewardItem : MonoBehaviour
{
    public void InitToolItem(int itemId)
    {
    }

    public void InitItem(Item.ItemInfo itemInfo, int itemType)
    {
    }
}
