/*
 * Opens the shop from the main page and checks its rows, item descriptions, the gold buying tab
 * and the messages each button sends. OpenShop waits for three rows from the reply. WaitType polls
 * the last sent message of a type until its type field matches. The last test builds alliance and
 * honor rows straight from the row prefab under the Manager object.
 */
using Shop;
using UnityEngine;
using Xunit;

public class ShopTests
{
    private const string View = "MainContain(Clone)/MainContain/Content8/Shop(Clone)/";
    private const string Rows = View + "middle/ShopBuy/Scroll View/Grid/";

    private static GameHarness OpenShop()
    {
        GameHarness game = new GameHarness();
        game.EnterMainScreen();
        game.Click("MainContain(Clone)/MainContain/Content1/MainPageView(Clone)/middle_buttons/Shop");
        game.RunUntil(() => game.Find(Rows + "2") != null, "shop rows");
        return game;
    }

    private static string Sprite(GameHarness game, string path)
    {
        return game.Find(path).GetComponent<UISprite>().spriteName;
    }

    /// <summary>
    /// Waits, instead of checking once, because the message is sent after the click is handled.
    /// </summary>
    private static void WaitType<T>(GameHarness game, int opcode, System.Func<T, int> type, int value) where T : class
    {
        game.RunUntil(() => type(game.Sent<T>(opcode)) == value, opcode + " type " + value);
    }

    [Fact]
    public void ShopShortcutAsksForListAndShowsRowsAndHeader()
    {
        using (GameHarness game = OpenShop())
        {
            // Opening the shop sends 10001 with type 1.
            Assert.Equal(1, game.Sent<OPShopInfo>(10001).type);
            Assert.Equal("等级：1", game.Text(View + "Up/RoleLv"));
            Assert.Equal("VIP 1", game.Text(View + "Up/VIPlv"));
            Assert.Equal("20000", game.Text(View + "Up/Gold"));
            Assert.Equal("500", game.Text(View + "Up/Diamond"));
            Assert.Equal("[009cff]经验药水", game.Text(Rows + "0/Name"));
            Assert.Equal("x5", game.Text(Rows + "0/ItemCount"));
            Assert.Equal("item_101", Sprite(game, Rows + "0/Icon"));
            Assert.Equal("img_38", Sprite(game, Rows + "0/IconBorder"));
            Assert.Equal("icon_01", Sprite(game, Rows + "0/PriceIcon"));
            // Row 0 has no discount, so its discount sprite name is empty.
            Assert.Equal("", Sprite(game, Rows + "0/DiscountIcon"));
            Assert.Equal("[ff00ff]精钢剑", game.Text(Rows + "1/Name"));
            Assert.Equal("Lv20", game.Text(Rows + "1/ItemLv"));
            Assert.Equal("80", game.Text(Rows + "1/Price"));
            Assert.Equal("icon_02", Sprite(game, Rows + "1/PriceIcon"));
            Assert.Equal("img_208", Sprite(game, Rows + "1/DiscountIcon"));
            Assert.Equal("img_209", Sprite(game, Rows + "2/DiscountIcon"));
        }
    }

    [Fact]
    public void NewListReusesRowsAndHidesExtraOnes()
    {
        using (GameHarness game = OpenShop())
        {
            GameObject first = game.Find(Rows + "0");
            // A reply with a single item must reuse row 0 and hide rows 1 and 2.
            OPShopInfoRet one = new OPShopInfoRet { refreshCount = 0 };
            one.shopItems.Add(new ShopItemInfo { id = 9, itemId = 88102, itemType = 40000, buyDiscont = 10 });
            game.Server.Push(10002, one);
            game.RunUntil(() => game.Find(Rows + "1") == null, "extra rows hidden");

            Assert.Same(first, game.Find(Rows + "0"));
            Assert.Equal("[ff00ff]神剑", game.Text(Rows + "0/Name"));
            Assert.Equal("sword_2", Sprite(game, Rows + "0/Icon"));
            Assert.Equal("img_210", Sprite(game, Rows + "0/DiscountIcon"));
            // The grid still has three children, so extra rows are hidden rather than destroyed.
            Assert.Equal(3, game.Find(Rows.TrimEnd('/')).transform.childCount);
        }
    }

    [Fact]
    public void IconTapTogglesDescriptionByItemKind()
    {
        using (GameHarness game = OpenShop())
        {
            // Rows 0, 1 and 2 hold the three item kinds, and each kind builds its own description
            // layout.
            game.Click(Rows + "0/Icon");
            game.Click(Rows + "1/Icon");
            game.Click(Rows + "2/Icon");

            Assert.Equal("[009cff]经验药水\n[ffffff]使用后获得1000点经验。", game.Text(Rows + "0/Instrustion/Label"));
            Assert.Equal("[ff00ff]精钢剑★★\n[ffffff]武器\n[ffffff]伤害：120 - 180\n[ffff00]购买后产生3条随机属性\n[ffff00]星标装备生成的属性更好\n\n[ffffff]也可用于熔炼，紫装可熔出橙装，橙装可熔出神器", game.Text(Rows + "1/Instrustion/Label"));
            Assert.Equal("[00ff00]皮盔\n[ffffff]头盔\n[ffffff]防御 +50\n[ffff00]购买后产生1条随机属性\n\n[ffffff]也可用于熔炼，紫装可熔出橙装，橙装可熔出神器", game.Text(Rows + "2/Instrustion/Label"));

            // A second tap on the same icon hides that description.
            game.Click(Rows + "1/Icon");
            Assert.Null(game.Find(Rows + "1/Instrustion"));
        }
    }

    [Fact]
    public void BuyBuyAllAndRefreshSendTheirTypesRefreshCostClamped()
    {
        using (GameHarness game = OpenShop())
        {
            // Buying row 2 sends type 2 with the item id as text. Buy all sends type 3, and a
            // confirmed refresh sends type 4.
            game.Click(Rows + "2/BuyBtn");
            WaitType<OPShopInfo>(game, 10001, m => m.type, 2);
            Assert.Equal("3", game.Sent<OPShopInfo>(10001).itemId);
            game.Click(View + "down/ShopBuy/BuyAll");
            WaitType<OPShopInfo>(game, 10001, m => m.type, 3);

            game.Click(View + "down/ShopBuy/Refresh");
            Assert.Equal("是否花费200钻石刷新商店？", game.Text("TipPanel(Clone)/Text"));
            game.Click("TipPanel(Clone)/OKButton");
            WaitType<OPShopInfo>(game, 10001, m => m.type, 4);

            // The refresh price is read from refreshCount, so count 12 shows 500 where the opening
            // count showed 200.
            ModelManager.Instance.GetModel<ShopModel>().refreshCount = 12;
            game.Click(View + "down/ShopBuy/Refresh");
            Assert.Equal("是否花费500钻石刷新商店？", game.Text("TipPanel(Clone)/Text"));
        }
    }

    [Fact]
    public void GoldBuyTabSendsItsTypesAndFillsLabels()
    {
        using (GameHarness game = OpenShop())
        {
            // The gold tab sends 10003 type 1, and its labels fill only after the reply.
            game.Click(View + "GoldBuyBtn");
            Assert.Equal(1, game.Sent<OPBuyCoin>(10003).type);
            game.RunUntil(() => game.Find(View + "middle/buyGold/Coin") != null && game.Text(View + "middle/buyGold/Coin") != "", "coin labels");

            Assert.Equal("今日还可购买[00ffff]5[ffffff]次", game.Text(View + "middle/buyGold/CanBuyNums"));
            Assert.Equal("获得10000金币", game.Text(View + "middle/buyGold/Coin"));
            Assert.Equal("花费10钻石", game.Text(View + "middle/buyGold/CoinPrice"));
            Assert.Equal("VIP1每天可购买5次", game.Text(View + "middle/buyGold/CoinNums"));
            Assert.Null(game.Find(View + "middle/ShopBuy"));
            // The two tab buttons swap sprites to show which tab is active.
            Assert.Equal("btn_105", Sprite(game, View + "GoldBuyBtn"));
            Assert.Equal("btn_106", Sprite(game, View + "ShopBtn"));

            game.Click(View + "down/buyGold/BuyOne");
            WaitType<OPBuyCoin>(game, 10003, m => m.type, 2);
            game.Click(View + "down/buyGold/BuyAll");
            WaitType<OPBuyCoin>(game, 10003, m => m.type, 3);
        }
    }

    [Fact]
    public void AllianceAndHonorRowsShowTheirItemsAndBuyThere()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            // Rows are added under the Manager object and renamed A and H so the checks can use
            // short paths.
            GameObject prefab = (GameObject)Resources.Load("UI/Shop/ShopItemDatil");
            ShopItemDatil alliance = NGUITools.AddChild(GameObject.Find("Manager"), prefab).GetComponent<ShopItemDatil>();
            alliance.name = "A";
            alliance.initAllianceData(new Alliance.AllianceShopItem { id = 30101, type = 2, contribution = 50, remTime = 3 });
            ShopItemDatil honor = NGUITools.AddChild(GameObject.Find("Manager"), prefab).GetComponent<ShopItemDatil>();
            honor.name = "H";
            honor.initHonorShopData(new HonorShop.HonorShopItem { id = 7, itemId = 30101, costHonor = 100 });

            Assert.Equal("[009cff]经验药水", game.Text("A/Name"));
            Assert.Equal("50贡献值", game.Text("A/Price"));
            Assert.Equal("3", game.Text("A/ItemCount"));
            Assert.Equal("100荣誉", game.Text("H/Price"));
            // Honor rows leave the count label empty, while alliance rows show remTime there.
            Assert.Equal("", game.Text("H/ItemCount"));

            // The alliance row sends 9015 with the item's id and type. The honor row sends 19003
            // with its own id.
            game.Click("A/BuyBtn");
            Alliance.HPAllianceShopBuyC buy = game.Sent<Alliance.HPAllianceShopBuyC>(9015);
            Assert.Equal(30101, buy.id);
            Assert.Equal(2, buy.type);
            game.Click("H/BuyBtn");
            Assert.Equal(7, game.Sent<HonorShop.HPHonorBuy>(19003).id);
        }
    }
}
