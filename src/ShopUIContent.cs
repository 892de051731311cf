/*
 * A shop popup with two tabs: an item list and a coin-purchase page. show subscribes to the two
 * ShopCommand events and requests the shop list. Replies arrive through ShopCommand, and the
 * matching handler redraws its tab from ShopModel or from the event args. btnMenuInit swaps the
 * tab button sprites and toggles the Up, middle and down child groups, so only one tab's content
 * is active. The buttons send OPShopInfo on code 10001 or OPBuyCoin on code 10003, using a
 * different type value for each action.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using netProto;

public class ShopUIContent : KUIContent
{
    public UISprite ShopS;
    public UIButton ShopB;
    public UISprite GoldBuyS;
    public UIButton GoldBuyB;

    UILabel RoleLv;
    UILabel VIPLv;
    UILabel ZuanShi;
    UILabel Gold;

    UILabel CanBuyNums;
    UILabel Coin;
    UILabel CoinPrice;
    UILabel CoinNums;

    UIGrid grid;

    public GameObject scrollGrid;
    public GameObject shopItem;
    /// <summary>
    /// A pool of rows reused across refreshes. Row i shows the i-th shop item, and its GameObject
    /// name is i, which ShopItemDatil parses for tooltip placement.
    /// </summary>
    private List<ShopItemDatil> itemList;

    public ShopUIContent() { }

    void Awake()
    {
        base.Awake();

        RoleLv = transform.Find("Up/RoleLv").GetComponent<UILabel>();
        VIPLv = transform.Find("Up/VIPlv").GetComponent<UILabel>();
        ZuanShi = transform.Find("Up/Diamond").GetComponent<UILabel>();
        Gold = transform.Find("Up/Gold").GetComponent<UILabel>();
        grid = transform.Find("middle/ShopBuy/Scroll View/Grid").GetComponent<UIGrid>();

        CanBuyNums = transform.Find("middle/buyGold/CanBuyNums").GetComponent<UILabel>();
        Coin = transform.Find("middle/buyGold/Coin").GetComponent<UILabel>();
        CoinPrice = transform.Find("middle/buyGold/CoinPrice").GetComponent<UILabel>();
        CoinNums = transform.Find("middle/buyGold/CoinNums").GetComponent<UILabel>();
    }

    /// <summary>
    /// The panel depth is fixed at 2. The type-1 list request is sent only after both listeners are
    /// registered, so the reply is handled.
    /// </summary>
    public override void show()
    {
        if (itemList == null)
        {
            itemList = new List<ShopItemDatil>();
        }
        ModelManager.Instance.kDispatcher.AddEventListener(ShopCommand.SHOP_INFO, onShopInfo);
        ModelManager.Instance.kDispatcher.AddEventListener(ShopCommand.SHOP_GOLDBUY_INFO, onGoldBuyInfo);
        transform.GetComponent<UIPanel>().depth = 2;
        sendCodeInit(1);
    }

    public override void hide()
    {
        ModelManager.Instance.kDispatcher.RemoveEventListener(ShopCommand.SHOP_INFO, onShopInfo);
        ModelManager.Instance.kDispatcher.RemoveEventListener(ShopCommand.SHOP_GOLDBUY_INFO, onGoldBuyInfo);
    }

    private void onGoldBuyInfo(KBaseEvent<string, KEventArgs> args)
    {
        buygoldinit();

        PlayerBasicInfoModel playermodel = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();

        // The figures come from the args filled by ShopCommand; the remaining-purchases value gets
        // a cyan colour tag.
        CanBuyNums.text = HTMLTextParser.FillParams(DataManager.Instance.parseLanSymbol("@ShopCount"), new string[] { "[00ffff]" + (int)args.data.Get("canBuyNums") });
        Coin.text = HTMLTextParser.FillParams(DataManager.Instance.parseLanSymbol("@ShopCoins"), new string[] { args.data.Get("coin").ToString() });
        CoinPrice.text = HTMLTextParser.FillParams(DataManager.Instance.parseLanSymbol("@ShopCost"), new string[] { args.data.Get("coinPrice").ToString() });

        PlayerBasicInfoModel pModel = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        int vip = pModel.getVipLevel();
        vipPrivilegeData vipData = DataManager.Instance.GetData<vipPrivilegeData>(vip);
        // Shows the VIP level and that level's buyCoinTimes from the vipPrivilegeData table.
        CoinNums.text = HTMLTextParser.FillParams(DataManager.Instance.parseLanSymbol("@ShopVip"), new string[] { playermodel.getVipLevel().ToString(), vipData.buyCoinTimes.ToString() });
    }

    private void onShopInfo(KBaseEvent<string, KEventArgs> args)
    {
        init();
    }
    /// <summary>
    /// Switches to the coin tab and refreshes the header labels from the player and role models.
    /// </summary>
    private void buygoldinit() 
    {
        btnMenuInit(2, "ShopBuy", "buyGold");

        PlayerBasicInfoModel playermodel = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        RoleModel rolemodel = ModelManager.Instance.GetModel<RoleModel>();
        RoleLv.text = HTMLTextParser.FillParams(DataManager.Instance.parseLanSymbol("@GuildLevel"), new string[] { rolemodel.mainRole.level.ToString() });
        Gold.text = playermodel.getCoin().ToString();
        VIPLv.text = "VIP " + playermodel.getVipLevel().ToString();
        ZuanShi.text = playermodel.getGold().ToString();
    }

    /// <summary>
    /// Reads the list from ShopModel, so it must run after ShopCommand has stored a reply.
    /// onShopBtnClick calls it without a new request, so it redraws the cached list.
    /// </summary>
    private void init()
    {
        btnMenuInit(1, "buyGold", "ShopBuy");

        PlayerBasicInfoModel playermodel = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        RoleModel rolemodel = ModelManager.Instance.GetModel<RoleModel>();
        RoleLv.text = HTMLTextParser.FillParams(DataManager.Instance.parseLanSymbol("@GuildLevel"), new string[] { rolemodel.mainRole.level.ToString() });
        Gold.text = playermodel.getCoin().ToString();
        VIPLv.text = "VIP " + playermodel.getVipLevel().ToString();
        ZuanShi.text = playermodel.getGold().ToString();

        ShopModel pModel = ModelManager.Instance.GetModel<ShopModel>();
        List<Shop.ShopItemInfo> currentShopItemList = pModel.getShopItemList();

        int currentShopItemNum = currentShopItemList.Count;
        ShopItemDatil datil;
        GameObject obj;
        int shopItemListCount = itemList.Count;
        // Rows are reused where they exist, created where missing, and hidden where extra. For
        // example, with 4 rows and 6 items, rows 0–3 are reused and 4–5 are created; with 3 items,
        // row 3 is hidden.
        for (int i = 0; i < currentShopItemNum; i++)
        {
            if (i < shopItemListCount)
            {
                datil = itemList[i];
                datil.gameObject.active = true;
            }
            else
            {
                obj = NGUITools.AddChild(scrollGrid.gameObject, shopItem);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.name = i.ToString();

                datil = obj.GetComponent<ShopItemDatil>();
                itemList.Add(datil);
            }
            datil.initData(currentShopItemList[i]);
        }
        for (int i = currentShopItemNum; i < shopItemListCount; i++)
        {
            datil = itemList[i];
            datil.gameObject.active = false;
        }

        // The grid's parent must carry the UIScrollView. repositionNow re-lays out the grid, and
        // ResetPosition scrolls back to the start.
        UIScrollView view = grid.transform.parent.GetComponent<UIScrollView>();
        grid.repositionNow = true;
        view.ResetPosition();
    }

    private void sendCodeInit(int _type)
    {
        Shop.OPShopInfo codeinfo = new Shop.OPShopInfo();
        codeinfo.type = _type;
        PacketManager.getInstance().sendProto(10001, codeinfo);
    }

    private void sendCodeGoldBuyInit(int _type)
    {
        Shop.OPBuyCoin goldBuyInfo = new Shop.OPBuyCoin();
        goldBuyInfo.type = _type;
        PacketManager.getInstance().sendProto(10003, goldBuyInfo);
    }

    public void onShopBtnClick()
    {
        init();
    }

    public void onGoldBuyBtnClick()
    {
        sendCodeGoldBuyInit(1);
    }

    /// <summary>
    /// The cost is REFRESH_COST indexed by the refresh count capped at 9, so a count of 3 shows 200
    /// and a count of 12 shows 500. Confirming runs OnTipOKButtonClick, which sends type 4.
    /// </summary>
    public void onRefreshClick()
    {
        ShopModel model = ModelManager.Instance.GetModel<ShopModel>();
        int index = model.refreshCount > 9 ? 9 : model.refreshCount;

        Params param = new Params();
        param.Set("text",HTMLTextParser.FillParams(DataManager.Instance.parseLanSymbol("@ShopRefreshContent"),new string[]{ShopCommand.REFRESH_COST[index].ToString()}));
        param.Set("onOKButtonClick", new TipPanel.OKButtoClickDelegate(OnTipOKButtonClick));

        SendNotification("ShowConfirmPanel", param);
    }

    public void onBuyAllClick()
    {
        sendCodeInit(3);
    }

    private void OnTipOKButtonClick()
    {
        sendCodeInit(4);
    }

    public void onGoldBuySingleBtnClick()
    {
        sendCodeGoldBuyInit(2);
    }

    public void onGoldBuyAllBtnClick()
    {
        sendCodeGoldBuyInit(3);
    }
    /// <summary>
    /// _btnType 1 highlights the shop tab, and any other value highlights the coin tab. _hideMenu
    /// and _showMenu name children that must exist under Up, middle and down, or Find returns null.
    /// </summary>
    private void btnMenuInit(int _btnType, string _hideMenu, string _showMenu)
    {
        if (_btnType == 1)
        {
            ShopS.spriteName = "btn_105";
            ShopB.normalSprite = "btn_105";
            GoldBuyS.spriteName = "btn_106";
            GoldBuyB.normalSprite = "btn_106";
        }
        else
        {
            ShopS.spriteName = "btn_106";
            ShopB.normalSprite = "btn_106";
            GoldBuyS.spriteName = "btn_105";
            GoldBuyB.normalSprite = "btn_105";
        }
        transform.Find("Up/" + _hideMenu).gameObject.active = false;
        transform.Find("middle/" + _hideMenu).gameObject.active = false;
        transform.Find("down/" + _hideMenu).gameObject.active = false;

        transform.Find("Up/" + _showMenu).gameObject.active = true;
        transform.Find("middle/" + _showMenu).gameObject.active = true;
        transform.Find("down/" + _showMenu).gameObject.active = true;
    }

    public void onClose()
    {
        UIManager.Instance.HidePop(this.gameObject, true);
    }
}
