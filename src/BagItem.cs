using UnityEngine;

/// <summary>
/// An item's icon and count.
/// </summary>
public class BagItem : MonoBehaviour
{
    public void hideCountLabel()
    {
    }

    public void InitItem(Item.ItemInfo itemInfo)
    {
    }
}
