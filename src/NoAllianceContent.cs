/*
 * When the tab is shown, it registers onRankList for the rank-list refresh event and sends opcode
 * 9018 with an empty body. When it is hidden, it removes that listener, so lists that arrive while
 * the tab is hidden are ignored. onRankList rebuilds the grid from the rankList value of the event
 * data. The create button looks up the create popup by name and pops it.
 */
using System.Collections.Generic;
using Alliance;
using UnityEngine;

/// <summary>
/// The no-alliance tab: asks for the alliance list when it shows and builds one AllianceItem row per
/// alliance; its create button opens the create popup.
/// </summary>
public class NoAllianceContent : BaseUIContent
{
    UIGrid grid;

    void Awake()
    {
        grid = transform.Find("contents/Grid").GetComponent<UIGrid>();
    }

    public override void show()
    {
        base.show();
        // The listener is registered before the request goes out, so the reply finds it in place.
        ModelManager.Instance.AddModelListenner(AllianceCommand.RANK_LIST_REFERSH, onRankList);
        packetManager.sendProto(9018, null);
    }

    public override void hide()
    {
        base.hide();
        ModelManager.Instance.RemoveModelListener(AllianceCommand.RANK_LIST_REFERSH, onRankList);
    }

    void onRankList(KBaseEvent<string, KEventArgs> args)
    {
        // Each child is detached before Destroy because Destroy takes effect only at the end of
        // the frame. If the child stayed attached, childCount would never drop and this loop would
        // not end.
        while (grid.transform.childCount > 0)
        {
            Transform trans = grid.transform.GetChild(0);
            trans.parent = null;
            GameObject.Destroy(trans.gameObject);
        }
        GameObject prefab = AssetManager.GetInstances().GetAsset<GameObject>("UI/Alliance/AllianceItem");
        // Every row is built from the same prefab, and the rows appear in list order.
        foreach (AllianceRanking alliance in (List<AllianceRanking>)args.data.Get("rankList"))
        {
            NGUITools.AddChild(grid.gameObject, prefab).GetComponent<AllianceItem>().showAlliance(alliance);
        }
        // Reposition lays out the newly added rows in the grid.
        grid.Reposition();
    }

    public void OnClickCreate()
    {
        GameObject popup = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.AllianceCreate]);
        UIManager.Instance.PopUI(popup);
    }
}
