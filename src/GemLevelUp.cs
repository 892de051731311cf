/*
 * Popup content for upgrading a gem that shows the gem, its exp progress and the coin and item
 * cost. Clicking upgrade sends an item-use request on opcode 3001. show registers item-model
 * listeners for refresh, success and failure, and hide removes the same three, so the two calls
 * must stay paired. Each event re-reads data and redraws through refresh.
 */
using UnityEngine;
using Item;
using ItemOpr;

public class GemLevelUp : BaseUIContent
{
    private BagItem bagItem;

    private UILabel costLabel;

    private UILabel expLevelInfo;

    private Item.ItemInfo itemInfo;

    private UISlider expSlider;

    public GemLevelUp()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void Awake()
    {
        // BagItem is added as a new component at wake time, so it exists before show calls
        // InitItem on it.
        this.bagItem = base.transform.Find("content/BagItem").gameObject.AddComponent<BagItem>();
        this.costLabel = base.transform.Find("cost/costInfo").GetComponent<UILabel>();
        this.expLevelInfo = base.transform.Find("cost/expLevelInfo").GetComponent<UILabel>();
        this.expSlider = base.transform.Find("cost/Silder").GetComponent<UISlider>();
        this.bagItem.hideCountLabel();
    }

    public override void hide()
    {
        base.hide();
        ModelManager.Instance.RemoveModelListener(ItemModel.REFRESH_ITEM, this.onRefreshItem);
        ModelManager.Instance.RemoveModelListener(ItemModel.LEVEL_UP_SUCCESS, this.onLevelUpSuc);
        ModelManager.Instance.RemoveModelListener(ItemModel.LEVEL_UP_FAIL, this.OnOprResponse);
    }

    public override void show(Params param)
    {
        this.itemInfo = (Item.ItemInfo)param.Get("itemInfo");
        itemData data = DataManager.Instance.GetData<itemData>(this.itemInfo.itemId);
        // Items whose levelUpItem is zero or less return before anything is drawn and before any
        // listener is registered.
        if (data.levelUpItem <= 0)
        {
            return;
        }
        this.refresh();
        ModelManager.Instance.AddModelListenner(ItemModel.REFRESH_ITEM, this.onRefreshItem);
        ModelManager.Instance.AddModelListenner(ItemModel.LEVEL_UP_SUCCESS, this.onLevelUpSuc);
        ModelManager.Instance.AddModelListenner(ItemModel.LEVEL_UP_FAIL, this.OnOprResponse);
    }

    private void OnOprResponse(KBaseEvent<string, KEventArgs> args)
    {
        NoticeManager.Instance.pushNotice(DataManager.Instance.parseLanSymbol("@UpgradeGemFail"));
    }

    private void refresh()
    {
        itemData data = DataManager.Instance.GetData<itemData>(this.itemInfo.itemId);
        PlayerBasicInfoModel model = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        ItemModel itemModel = ModelManager.Instance.GetModel<ItemModel>();
        this.bagItem.InitItem(this.itemInfo);
        // Shows current exp over the exp cap, for example 30/100.
        this.expLevelInfo.text = this.itemInfo.exp + "/" + data.getLevelUpCostExpMax();
        itemData costItem = DataManager.Instance.GetData<itemData>(data.getLevelUpItemId());
        // When the level-up item id has no data entry, only the coin cost and owned coins are
        // listed. Otherwise the item name, required count and owned count follow on a second line.
        if (costItem == null)
        {
            this.costLabel.text = "金币" + data.getLevelUpCostCoins() + "(当前拥有：" + model.getCoin() + ")\n";
        }
        else
        {
            this.costLabel.text = "金币" + data.getLevelUpCostCoins() + "(当前拥有：" + model.getCoin() + ")\n" + costItem.name + " " + data.getLevelUpItemCount() + "个(当前拥有" + itemModel.getItemCount(costItem.id) + ")";
        }
        // Both operands are cast to float so the fill is fractional. For example, 30 over 100
        // gives 0.3 instead of an integer 0.
        this.expSlider.value = ((float)(this.itemInfo.exp)) / ((float)(data.getLevelUpCostExpMax()));
    }

    private void onRefreshItem(KBaseEvent<string, KEventArgs> args)
    {
        if (this.itemInfo == null)
        {
            return;
        }
        // The gem is fetched again by its itemId. If the model no longer holds it, itemInfo
        // becomes null, the last drawing stays, and later refresh events return early.
        this.itemInfo = ModelManager.Instance.GetModel<ItemModel>().getItemInfo(this.itemInfo.itemId);
        if (this.itemInfo != null)
        {
            this.refresh();
        }
    }

    private void onLevelUpFail(KBaseEvent<string, KEventArgs> args)
    {
        this.refresh();
    }

    private void onLevelUpSuc(KBaseEvent<string, KEventArgs> args)
    {
        NoticeManager.Instance.pushNotice(DataManager.Instance.parseLanSymbol("@UpgradeGemSuccess"));
        // The upgraded gem's id arrives in the event data under the key ID.
        int gemId = (int)args.data.Get("ID");
        UnityEngine.Debug.Log("Gem ID:" + gemId);
        itemData data = DataManager.Instance.GetData<itemData>(gemId);
        // A local ItemInfo is built with the new id, a fixed id value and count 1, leaving exp at
        // its default. refresh then draws the upgraded gem from item data.
        this.itemInfo = new Item.ItemInfo();
        this.itemInfo.id = 99999;
        this.itemInfo.itemId = gemId;
        this.itemInfo.count = 1;
        this.refresh();
    }

    public void onLevelUpClick()
    {
        // Requests use of one unit of the current gem's itemId on opcode 3001, the same opcode and
        // message ToolUse sends.
        ItemOpr.HPItemUse use = new ItemOpr.HPItemUse();
        use.itemId = this.itemInfo.itemId;
        use.itemCount = 1;
        PacketManager.getInstance().sendProto(3001, use);
    }
}
