/*
 * Shows the recharge shop together with the player's progress toward the next VIP level. show
 * subscribes to RECHARGE_INFO, fills the VIP labels and progress bar from the VIP table and the
 * player's recharge total, then sends a code-init packet. The server's reply reaches
 * onRechargeInfo, which fills the shop rows. hide removes the listener, so each show needs a
 * matching hide to avoid handling one event twice.
 */
using UnityEngine;
using System.Collections.Generic;
public class RechargeUIContent : KUIContent
{
    private List<RechargeItem> itemList;      //商城物品列表
    public GameObject scrollGrid;             //列表网格
    public GameObject shopItem;               //商城的预制
    UIGrid grid;                              //列表组件
    public UIPanel scrollPanel;
    public List<vipPrivilegeData> vipDataList;
    public UILabel VIPLevel;
    public UILabel VIPLabel1;
    public UILabel VIPLabel2;
    public UILabel VIPLabel3;
    public UILabel VIPLabel4;
    public Transform progress;

    void Awake()
    {
        // The base Awake runs first, then the labels, progress bar and grid are cached from fixed
        // child paths.
        base.Awake();
        vipDataList = new List<vipPrivilegeData>();
        VIPLabel1 = transform.Find("Container/contents/VIPLabel1").GetComponent<UILabel>();
        VIPLabel2 = transform.Find("Container/contents/VIPLabel2").GetComponent<UILabel>();
        VIPLabel3 = transform.Find("Container/contents/VIPLabel3").GetComponent<UILabel>();
        progress = transform.Find("Container/contents/progressBar");
        grid = transform.Find("Container/ScrollView/Grid").GetComponent<UIGrid>();
    }

    public override void show()
    {
        // itemList is created once and kept across show calls, so rows built earlier are reused
        // rather than instantiated again.
        if(itemList == null)
        {
            itemList = new List<RechargeItem>();
        }
        
        ModelManager.Instance.kDispatcher.AddEventListener(RechargeCommand.RECHARGE_INFO, onRechargeInfo);

        Dictionary<int, BaseData> vipTable = DataManager.Instance.GetAllData<vipPrivilegeData>();
        foreach (KeyValuePair<int, BaseData> p1 in vipTable)
        {
            vipDataList.Add(p1.Value as vipPrivilegeData);
        }
        PlayerBasicInfoModel pm = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        int currentLevel = pm.getVipLevel();
        // Level 15 is treated as the top level. Both labels show the same level and the bar is
        // drawn full.
        if (currentLevel == 15)
        {
            VIPLabel1.text = "VIP等级已达到最大等级";
            VIPLabel2.text = "VIP" + currentLevel;
            VIPLabel3.text = "VIP" + currentLevel;
            progress.localScale = new Vector3(1,1,1);
        }
        else
        {
            double currRecharge = pm.getRecharge();
            // The next level's row is taken by list position currentLevel + 1, and need is that
            // row's gold minus the amount recharged so far. For example, a recharge of 300 against
            // a next-row gold of 500 gives need = 200.
            double need = vipDataList[currentLevel + 1].gold - currRecharge;
            VIPLabel1.text = "再充值[ffab00]" + need + "钻石[ffffff]即可成为[ffab00]VIP" + (currentLevel + 1);
            VIPLabel2.text = "VIP" + currentLevel;
            VIPLabel3.text = "VIP" + (currentLevel + 1);
            // currRecharge + need equals the next row's gold, so the bar's x scale is recharge /
            // gold. With the numbers above, that is 300 / 500 = 0.6.
            progress.localScale = new Vector3((float)currRecharge/(float)(currRecharge+need),1,1);
        }

        sendCodeInit();
    }

    public override void hide()
    {
        ModelManager.Instance.kDispatcher.RemoveEventListener(RechargeCommand.RECHARGE_INFO, onRechargeInfo);
    }

    void onRechargeInfo(KBaseEvent<string, KEventArgs> args)
    {
        // The event carries the shop list under "items". Existing rows are reused by index. Only
        // positions past the current row count get a new prefab instance under scrollGrid, named
        // by its index.
        List < Recharge.ShopItem > recharList = args.data.Get("items") as List < Recharge.ShopItem >;
        int count = recharList.Count;
        int itemCount = itemList.Count;
        for (int i = 0; i < count; i++)
        {
            RechargeItem item;
            if (i < itemCount)
            {
                item = itemList[i];
            }
            else
            {
                GameObject go = NGUITools.AddChild(scrollGrid.gameObject, shopItem);
                go.transform.localScale = new Vector3(1, 1, 1);
                go.name = i.ToString();
                item = go.GetComponent<RechargeItem>();
                itemList.Add(item);
            }
            item.initData(recharList[i]);
        }
        // Setting repositionNow makes UIGrid lay the rows out again, which picks up any newly
        // added children.
        grid.repositionNow = true;
        UIPanel panel = this.transform.GetComponent<UIPanel>();
        // The scroll panel is placed one depth above this panel so the list draws on top of it.
        scrollPanel.depth = panel.depth + 1;
    }
    void sendCodeInit()
    {
        Debug.Log("------------sendCodeInit--------------->");
        PacketManager.getInstance().sendProto((int)Opcode.PROTO_CODE_INIT, null);
    }
    public void onVIPInstructionClick()
    {
        GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.VIPContent], false);
        UIManager.Instance.PopUI(go, null);
        // The VIP pop is opened first, then this panel hides itself.
        onClose();
    }
    public void onClose()
    {
        UIManager.Instance.HidePop(gameObject, true);
    }
}
