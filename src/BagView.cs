using Item;
using UnityEngine;

/// <summary>
/// The bag tab: one BagItem row per item of ItemModel, drawn again on each item refresh; a tap on a row
/// opens the item-use popup for that item.
/// </summary>
public class BagView : BaseUIContent
{
    public GameObject item;

    private UIGrid grid;

    void Awake()
    {
        grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
    }

    public override void show()
    {
        ModelManager.Instance.AddModelListenner(ItemModel.REFRESH_ITEM, OnRefreshItem);
        OnRefreshItem(null);
    }

    public override void hide()
    {
        ModelManager.Instance.RemoveModelListener(ItemModel.REFRESH_ITEM, OnRefreshItem);
    }

    private void OnRefreshItem(KBaseEvent<string, KEventArgs> args)
    {
        while (grid.transform.childCount > 0)
        {
            Transform row = grid.transform.GetChild(0);
            row.parent = null;
            Destroy(row.gameObject);
        }
        foreach (ItemInfo info in GetModel<ItemModel>().getItems())
        {
            GameObject row = NGUITools.AddChild(grid.gameObject, item);
            row.name = info.itemId.ToString();
            row.GetComponent<BagItem>().InitItem(info);
            UIEventListener.Get(row).onClick = delegate(GameObject go)
            {
                OnClickItem(info);
            };
        }
        grid.Reposition();
    }

    /// <summary>
    /// The item-use popup is reused between items (ToolUse.Instance) while it is open.
    /// </summary>
    private void OnClickItem(ItemInfo info)
    {
        Params param = new Params();
        param.Set("itemInfo", info);
        GameObject popup = ToolUse.Instance != null ? ToolUse.Instance.gameObject
            : AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ToolUse], false);
        UIManager.Instance.PopUI(popup, param);
    }
}
