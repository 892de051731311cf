/*
 * Keeps one ItemInfo per item id, filled by ItemInfoCommand's sync and read by views that listen
 * for REFRESH_ITEM; ItemOprCommand dispatches the level-up events.
 */
using System.Collections.Generic;
using Item;

/// <summary>
/// The player's items by item id.
/// </summary>
public class ItemModel : BaseModel
{
    public const string REFRESH_ITEM = "ItemModel.REFRESH_ITEM";
    public const string LEVEL_UP_SUCCESS = "ItemModel.LEVEL_UP_SUCCESS";
    public const string LEVEL_UP_FAIL = "ItemModel.LEVEL_UP_FAIL";

    private Dictionary<int, ItemInfo> items = new Dictionary<int, ItemInfo>();

    public void addItem(ItemInfo info)
    {
        // A repeated itemId replaces the stored info rather than adding the counts.
        items[info.itemId] = info;
    }

    /// <summary>
    /// Takes count away; an item used up is gone.
    /// </summary>
    public void consumeItem(int itemId, int count)
    {
        ItemInfo info;
        if (items.TryGetValue(itemId, out info))
        {
            // Changes the stored ItemInfo in place: a count of 5 minus 3 leaves 2, and minus 5
            // removes the item; an unknown id does nothing.
            info.count -= count;
            if (info.count <= 0)
            {
                items.Remove(itemId);
            }
        }
    }

    public int getItemCount(int itemId)
    {
        ItemInfo info;
        return items.TryGetValue(itemId, out info) ? info.count : 0;
    }

    public ICollection<ItemInfo> getItems()
    {
        return items.Values;
    }

    public ItemInfo getItemInfo(int itemId)
    {
        ItemInfo info;
        return items.TryGetValue(itemId, out info) ? info : null;
    }
}
