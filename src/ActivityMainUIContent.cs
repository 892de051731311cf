using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The activity popup: a row per activity of the table, by order; a tap on a row closes the popup
/// and opens the row's panel, whose close opens the popup again.
/// </summary>
public class ActivityMainUIContent : KUIContent
{
    public const string UPDATAITEM = "UpdataActivityMainItem";

    public GameObject item;

    private UIGrid grid;

    public override void Awake()
    {
        base.Awake();
        grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        grid.onCustomSort = delegate(Transform x, Transform y)
        {
            return GetRowData(x).order.CompareTo(GetRowData(y).order);
        };
    }

    public override void show()
    {
        ModelManager.Instance.kDispatcher.AddEventListener(UPDATAITEM, UpdateItem);
        foreach (ActivityMainItemData data in DataManager.Instance.GetAllData<ActivityMainItemData>().Values)
        {
            GameObject row = NGUITools.AddChild(grid.gameObject, item);
            row.name = data.id.ToString();
            row.transform.Find("Name").GetComponent<UILabel>().text = data.name;
            row.transform.Find("Icon").GetComponent<UISprite>().spriteName = data.image;
            UIEventListener.Get(row).onClick = delegate(GameObject go)
            {
                OpenPanel(data);
            };
        }
        grid.Reposition();
    }

    public override void hide()
    {
        ModelManager.Instance.kDispatcher.RemoveEventListener(UPDATAITEM, UpdateItem);
    }

    /// <summary>
    /// Leaves only the rows of the activities in the event's "list".
    /// </summary>
    public void UpdateItem(KBaseEvent<string, KEventArgs> args)
    {
        List<int> list = args.data.Get("list") as List<int>;
        foreach (Transform row in grid.GetChildList())
        {
            if (!list.Contains(int.Parse(row.name)))
            {
                grid.RemoveChild(row);
            }
        }
    }

    private void OpenPanel(ActivityMainItemData data)
    {
        ClosePop();
        Params param = new Params();
        param.Set("ActivityMaindata", data);
        GameObject go = AssetManager.GetInstances().GetGameObject("UI/Activity/" + data.datasource);
        UIManager.Instance.PopUI(go, param);
    }

    private static ActivityMainItemData GetRowData(Transform row)
    {
        return DataManager.Instance.GetData<ActivityMainItemData>(int.Parse(row.name));
    }
}
