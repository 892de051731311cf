/*
 * Opens the recharge view from the main page and checks what it shows and what buying does. Buy
 * taps the product in row 1, then waits until the notice contains the expected text. The order
 * request body is read back from the sign-in service's request log. The static PhoneSdk and
 * TGameSDK fields are set before Buy, so they shape the replies the purchase gets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RechargeTests
{
    private const string View = "RechargeView(Clone)/Container/";
    private const string Notice = "Notice(Clone)/Label";

    /// <summary>
    /// Waits for row 1 because the product rows come from a server reply after the view opens.
    /// </summary>
    private static GameHarness OpenRecharge()
    {
        GameHarness game = new GameHarness();
        game.EnterMainScreen();
        game.Click("MainContain(Clone)/MainContain/Content1/MainPageView(Clone)/Head_buttons/buttons_s/Recharge");
        game.RunUntil(() => game.Find(View + "ScrollView/Grid/1") != null, "recharge rows");
        return game;
    }

    private static void Buy(GameHarness game, string expected)
    {
        game.Click(View + "ScrollView/Grid/1/BuyButton");
        game.RunUntil(() => game.Find(Notice) != null && game.Text(Notice).Contains(expected), expected);
    }

    [Fact]
    public void RechargeShowsVipProgressAndProductsAndOpensVipPopup()
    {
        using (GameHarness game = OpenRecharge())
        {
            // Opening the view must have sent the init request to the game server.
            Assert.Contains(game.Server.Received, r => r.Key == (int)Opcode.PROTO_CODE_INIT);
            Assert.Equal("再充值[ffab00]200钻石[ffffff]即可成为[ffab00]VIP2", game.Text(View + "contents/VIPLabel1"));
            Assert.Equal("VIP1", game.Text(View + "contents/VIPLabel2"));
            Assert.Equal("VIP2", game.Text(View + "contents/VIPLabel3"));
            Assert.Equal(0.6f, game.Find(View + "contents/progressBar").transform.localScale.x, 3);
            Assert.Equal("60钻石", game.Text(View + "ScrollView/Grid/0/Name"));
            Assert.Equal("￥30", game.Text(View + "ScrollView/Grid/1/Price"));

            game.Click(View + "VIPButton");
            Assert.NotNull(game.Find("VIPContent(Clone)"));
            // The VIP popup opens at once, and the recharge view is gone one frame later.
            game.Frames(1);
            Assert.Null(game.Find("RechargeView(Clone)"));
        }
    }

    [Fact]
    public void BuyOrdersProductAndPhoneSdkAnswersUnpaidUnlessToldPaid()
    {
        using (GameHarness game = OpenRecharge())
        {
            Buy(game, "支付失败");
            // Row 1's price of 30 appears as nums 30 in the last order/create request, with its
            // product id.
            string order = game.SignIn.Requests.Last(r => r.Key.EndsWith("order/create")).Value;
            Assert.Contains("\"nums\":\"30\"", order);
            Assert.Contains("\"product_id\":\"gold300\"", order);
            Assert.DoesNotContain("支付成功", game.Text(Notice));

            PhoneSdk.AnswerPaid = true;
            Buy(game, "支付成功");
        }
    }

    [Fact]
    public void OrderErrorCodeShowsItsTextWithoutPaying()
    {
        using (GameHarness game = OpenRecharge())
        {
            // With this session the order call returns an error. Its text is shown, and five more
            // frames must bring no payment notice.
            TGameSDK.SessionId = "expired";
            Buy(game, "登录已失效，请重新登录");
            game.Frames(5);
            Assert.DoesNotContain("支付", game.Text(Notice));
        }
    }
}
