using UnityEngine;

/// <summary>
/// One item shown in an activity row, with its count.
/// </summary>
public class ActivityRewardItem : MonoBehaviour
{
    private UILabel countLabel;

    void Awake()
    {
        countLabel = transform.Find("Count").GetComponent<UILabel>();
    }

    /// <summary>
    /// An item to collect: shows how many of it the player has.
    /// </summary>
    public void InitToolItem(int itemId)
    {
        countLabel.text = "x" + ModelManager.Instance.GetModel<ItemModel>().getItemCount(itemId);
    }

    public void InitItem(Item.ItemInfo itemInfo, int itemType)
    {
        countLabel.text = "x" + itemInfo.count;
    }
}
