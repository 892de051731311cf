using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Activity;
using Mission;
using UnityEngine;
using Xunit;

public class ActivityTests
{
    private const string Grid = "contents/Scroll View/Grid/";

    /// <summary>
    /// Opens a panel as the activity popup does, with its ActivityMainItemData row.
    /// </summary>
    private static GameObject Pop(string path, int id)
    {
        Params param = new Params();
        param.Set("ActivityMaindata", DataManager.Instance.GetData<ActivityMainItemData>(id));
        GameObject go = AssetManager.GetInstances().GetGameObject("UI/Activity/" + path);
        UIManager.Instance.PopUI(go, param);
        return go;
    }

    private static List<KBaseEvent<string, KEventArgs>> Listen(params string[] names)
    {
        List<KBaseEvent<string, KEventArgs>> events = new List<KBaseEvent<string, KEventArgs>>();
        foreach (string name in names)
        {
            ModelManager.Instance.kDispatcher.AddEventListener(name, events.Add);
        }
        return events;
    }

    private static string Show(KBaseEvent<string, KEventArgs> e)
    {
        string text = e.type;
        foreach (KeyValuePair<string, object> pair in e.data.data)
        {
            text += " " + pair.Key + "=" + (pair.Value is List<int> ? string.Join(",", (List<int>)pair.Value) : pair.Value);
        }
        return text;
    }

    private static string Rows(GameObject panel, params string[] rows)
    {
        return string.Join(" ", Array.ConvertAll(rows, r => Active(panel, Grid + r + "/haveGet") ? "got" : Active(panel, Grid + r + "/canGet") ? "can" : "-"));
    }

    private static bool Active(GameObject panel, string path)
    {
        return panel.transform.Find(path).gameObject.activeSelf;
    }

    private static string Label(GameObject panel, string path)
    {
        return panel.transform.Find(path).GetComponent<UILabel>().text;
    }

    private static bool Got(GameHarness game, int opcode)
    {
        lock (game.Server.Received)
        {
            return game.Server.Received.Any(r => r.Key == opcode);
        }
    }

    private static int DailyGiftPopups()
    {
        return GameObject.Find("Manager").transform.Cast<Transform>().Count(t => t.name == "DailyGiftUI(Clone)");
    }

    [Fact]
    public void ActivityRepliesSendTheirEventsAndContinuePaySendsNone()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            Action<int, object> push = game.Server.Push;
            var events = Listen("UpdataActivityMainItem", DailyGiftPanel.UPDATAITEM, "ContinusPay", "ContinuePayUpdate", LoginRewardPanel.NAME,
                LoginRewardPanel.UPDATE, VipWelfarePanel.NAME, SingleRechargeWelfPanel.NAME, SingleRechargeWelfPanel.UPDATE);
            push(80002, new HPOpenActivitySyncS { activity = { 1, 3 } });
            push(80302, new HPContinueRechargeInfoRet { continueRechargedays = 2, surplusTime = 70, gotAwardCfgId = { 1 } });
            push(80304, new HPGetContinueRechargeAwardRet { surplusTime = 60, gotAwardCfgId = 2 });
            push(81602, new HPAccLoginInfoRet { loginDays = 3, leftTime = 50, gotAwardCfgId = { 1, 2 } });
            push(81604, new HPAccLoginAwardsRet { leftTime = 40, gotAwardCfgId = { 3 } });
            push(81202, new HPVipWelfareInfoRet { awardStatus = 0 });
            push(81204, new HPVipWelfareRewardRet { awardStatus = 1 });
            push(81002, new HPSingleRechargeInfoRet { surplusTime = 30, canGetAwardCfgId = { 34 }, gotAwardCfgId = { 33 } });
            push(81004, new HPSingleRechargeAwardsRet { surplusTime = 20, gotAwardCfgId = 34 });
            push((int)Opcode.CONTINUE_PAY, new HPContinueRechargeInfoRet { continueRechargedays = 9 });
            game.RunUntil(() => events.Count == 10, "activity events");
            game.Frames(5);

            Assert.Equal(new[] { "UpdataActivityMainItem list=1,3", "DailyGiftPanel.UPDATAITEM list=1,3", "ContinusPay day=2 time=70 list=1",
                "ContinuePayUpdate time=60 gotid=2", "LoginReward day=3 time=50 list=1,2", "LoginRewardUpdate time=40 gotids=3",
                "VipWelffare awardStatus=0", "VipWelffare awardStatus=1", "SingleRecharge canGetlist=34 time=30 gotlist=33",
                "SingleRechargeUpdate time=20 gotid=34" }, events.ConvertAll(Show));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void MissionListGoesToGiftPanelAndOnlyTheFirstListOfARunMayPopDailyGift()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            var events = Listen(DailyGiftPanel.MissionUpdata);
            HPMissionListS tagged = new HPMissionListS { infos = { new HPMissionInfo(), new HPMissionInfo { tag = true }, new HPMissionInfo { tag = true } } };
            game.Server.Push((int)Opcode.MISSION_LIST, tagged);
            game.RunUntil(() => events.Count == 1, "mission list");
            Assert.Equal(3, (events[0].data.Get("itemlist") as List<HPMissionInfo>).Count);
            Assert.Equal(1, DailyGiftPopups());
            game.Server.Push((int)Opcode.MISSION_LIST, tagged);
            game.RunUntil(() => events.Count == 2, "second mission list");
            Assert.Equal(1, DailyGiftPopups());

            MissionCommand.IsPop = false;
            game.Server.Push((int)Opcode.MISSION_LIST, new HPMissionListS { infos = { new HPMissionInfo() } });
            game.Server.Push((int)Opcode.MISSION_LIST, tagged);
            game.RunUntil(() => events.Count == 4, "untagged, then tagged list");
            Assert.Equal(1, DailyGiftPopups());
        }
    }

    [Fact]
    public void LoginRewardMarksDaysUpToCountAndUpdateMarksClaimedDays()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            GameObject panel = Pop("LoginRewardPanel", 1);
            Assert.NotNull(game.Sent<HPAccLoginInfo>(81601));
            game.RunUntil(() => Label(panel, "contents/Container/daycount") == "2天", "login info");
            Assert.Equal("1天1小时1分", Label(panel, "contents/Container/timevalue"));
            Assert.Equal("第3天", Label(panel, Grid + "3/name"));
            Assert.Equal("got can -", Rows(panel, "1", "2", "3"));

            game.Server.Push(81604, new HPAccLoginAwardsRet { leftTime = 60, gotAwardCfgId = { 2, 3 } });
            game.RunUntil(() => Label(panel, "contents/Container/timevalue") == "0天0小时1分", "login update");
            Assert.Equal("got got -", Rows(panel, "1", "2", "3"));

            game.Click("LoginRewardPanel(Clone)/CloseButton");
            Assert.False(panel.activeSelf);
            Assert.NotNull(game.Find("ActivityMain(Clone)"));
        }
    }

    [Fact]
    public void SingleRechargeRowIsClaimableOnlyIfCanGetAndNotClaimed()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            GameObject panel = Pop("SingleRechargeWelfPanel", 2);
            Assert.NotNull(game.Sent<HPAccLoginInfo>(81001));
            game.RunUntil(() => Label(panel, "contents/items/timevalue") == "1天1小时1分", "single recharge info");
            Assert.Equal("got can -", Rows(panel, "33", "34", "35"));

            game.Server.Push(81004, new HPSingleRechargeAwardsRet { surplusTime = 60, gotAwardCfgId = 34 });
            game.RunUntil(() => Label(panel, "contents/items/timevalue") == "0天0小时1分", "single recharge update");
            Assert.Equal("got got -", Rows(panel, "33", "34", "35"));
        }
    }

    [Fact]
    public void VipWelfareRowsPerLevelClaimOnceAndPayOpensRecharge()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            var events = Listen(VipWelfarePanel.NAME);
            GameObject panel = Pop("VipWelfarePanel", 3);
            game.RunUntil(() => events.Count == 1, "vip welfare info");
            Assert.Equal("VIP 2", Label(panel, Grid + "2/Label"));
            Assert.Equal(new[] { "x20", "x2" }, new[] { Label(panel, Grid + "2/Table/30001/Count"), Label(panel, Grid + "2/Table/30002/Count") });
            Assert.Equal(new Color(255, 255, 0, 255), panel.transform.Find(Grid + "1/Label").GetComponent<UILabel>().color);

            game.Click("VipWelfarePanel(Clone)/GetButton");
            game.RunUntil(() => events.Count == 2, "vip welfare claim");
            Assert.True(Got(game, 81203));
            Assert.Null(game.Find("TipPanel(Clone)"));
            game.Click("VipWelfarePanel(Clone)/GetButton");
            Assert.Equal("今日VIP福利已领取", game.Text("TipPanel(Clone)/Text"));

            game.Click("VipWelfarePanel(Clone)/PayButton");
            Assert.False(panel.activeSelf);
            Assert.NotNull(game.Find("RechargeView(Clone)"));
        }
    }

    [Fact]
    public void VipWelfareClaimNeedsStatusThenVipLevel()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            var events = Listen(VipWelfarePanel.NAME);
            Pop("VipWelfarePanel", 3);
            game.Click("VipWelfarePanel(Clone)/GetButton");
            Assert.Equal("今日VIP福利已领取", game.Text("TipPanel(Clone)/Text"));
            game.RunUntil(() => events.Count == 1, "vip welfare info");
            game.Click("TipPanel(Clone)/OKButton");
            game.Click("VipWelfarePanel(Clone)/CloseButton");

            ModelManager.Instance.GetModel<PlayerBasicInfoModel>().setVipLevel(0);
            GameObject panel = Pop("VipWelfarePanel", 3);
            game.RunUntil(() => events.Count == 2, "second vip welfare info");
            panel.transform.Find("GetButton").SendMessage("OnClick");
            Assert.Equal("VIP等级不足，充值成为VIP后即可领取", game.Text("TipPanel(Clone)/Text"));
            Assert.False(Got(game, 81203));
        }
    }

    [Fact]
    public void NewPlayerWelfareRowsRebuildOnUpdateButtonsOpenCdKeyAndBagAndActivityPanelSetsLabels()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            ItemModel items = ModelManager.Instance.GetModel<ItemModel>();
            items.addItem(new Item.ItemInfo { itemId = 30001, count = 3 });
            GameObject panel = Pop("NewPlayWelfPanel", 4);
            Transform table = panel.transform.Find("contents/RechargeWelFareItem/Table");
            Assert.Equal(new[] { "x3", "x0" }, new[] { Label(table.gameObject, "30001/Count"), Label(table.gameObject, "30002/Count") });
            items.addItem(new Item.ItemInfo { itemId = 30002, count = 1 });
            ModelManager.Instance.kDispatcher.Dispach(NewPlayWelfPanel.UPDATAITEM, new KEventArgs());
            Assert.Equal(2, table.childCount);
            Assert.Equal("x1", Label(table.gameObject, "30002/Count"));

            game.Click("NewPlayWelfPanel(Clone)/CDKeyButton");
            Assert.NotNull(game.Find("CDKeyUI(Clone)"));
            game.Click("NewPlayWelfPanel(Clone)/BagButton");
            Assert.False(panel.activeSelf);
            Assert.True(game.Find("MainContain(Clone)/MainContain/FootMenu/buttons/Tab4").GetComponent<UIToggle>().value);

            GameObject act = Pop("NewPlayerActPanel", 5);
            Assert.Equal("新手活动期间每天登录都有好礼相送", Label(act, "contents/Label"));
            Assert.Equal(1, act.transform.Find("contents/Scroll View").GetComponent<UIPanel>().depth);
        }
    }

    [Fact]
    public void SignInFormsReachTheirPathsSignedAndCdKeyRewardsGoToBothDispatchers()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            List<KEventArgs> got = new List<KEventArgs>();
            MessegeCenter.Instance.AddModelListenner(DailyGiftPanel.CDKey, e => got.Add(e.data));
            ModelManager.Instance.kDispatcher.AddEventListener(DailyGiftPanel.CDKey, e => got.Add(e.data));
            SDKUtility.Instance.invitecard("GIFT2026");
            game.RunUntil(() => got.Count == 2, "cd key rewards");
            Assert.Same(got[0], got[1]);
            Assert.Equal("30001", ((Hashtable)((ArrayList)got[0].Get("rewards"))[0])["itemId"].ToString());

            SDKUtility.Instance.betacodeForm("BETA2026");
            SDKUtility.Instance.newUserForm();
            SDKUtility.Instance.noticeForm();
            game.RunUntil(() => new[] { "public/betacode", "user/upload", "public/init" }.All(game.SignIn.Signed.Contains), "signed forms");
            SDKUtility.Instance.invitecard("GIFT2026");
            game.RunUntil(() => game.Find("Notice(Clone)") != null && game.Text("Notice(Clone)/Label").Contains("参数异常"), "used card notice");
            game.Frames(3);
            Assert.Equal(2, got.Count);
            Assert.Empty(Engine.Errors);
        }
    }
}
