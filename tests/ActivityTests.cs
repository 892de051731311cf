/*
 * Drives the activity popups through a GameHarness. Each test enters the main screen, clicks UI
 * paths, pushes server replies by opcode and waits on a condition with RunUntil before asserting.
 * Small helpers reduce scene and event state to strings and counts: the state of a row, a label's
 * text, the shared list of dispatched events, and whether the harness server received an opcode.
 * Each harness is disposed at the end of its test, and several tests also require Engine.Errors to
 * be empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Activity;
using Mission;
using UnityEngine;
using Xunit;

public class ActivityTests
{
    /// <summary>
    /// This path is relative to an activity panel, and a row's id or day is appended to it, so
    /// "1/haveGet" becomes contents/Scroll View/Grid/1/haveGet.
    /// </summary>
    private const string Grid = "contents/Scroll View/Grid/";

    /// <summary>
    /// The popup's rows sit under this path and are named by activity id. Open also uses this path
    /// to tell whether the popup is already showing.
    /// </summary>
    private const string ActivityGrid = "ActivityMain(Clone)/Scroll View/Grid";
    private const string ActivityButton = "MainContain(Clone)/MainContain/Content1/MainPageView(Clone)/Head_buttons/buttons_s/Activity";

    /// <summary>
    /// Taps Activity on the main page unless its popup is open, then the activity's row: the panel it opens.
    /// </summary>
    private static GameObject Open(GameHarness game, int id)
    {
        // The Activity button is clicked only when the popup is not found, so a second Open in the
        // same test reuses the popup that is already open.
        if (game.Find(ActivityGrid) == null)
        {
            game.Click(ActivityButton);
        }
        Host.Click(ActivityGrid + "/" + id);
        // The panel's object name comes from the activity's datasource plus "(Clone)". For id 1
        // the tests then use it as LoginRewardPanel(Clone).
        string name = DataManager.Instance.GetData<ActivityMainItemData>(id).datasource + "(Clone)";
        // Last picks the newest child of Manager with that name. A closed panel stays as an
        // inactive child, and a reopened one must not resolve to it.
        return GameObject.Find("Manager").transform.Cast<Transform>().Last(t => t.name == name).gameObject;
    }

    private static List<KBaseEvent<string, KEventArgs>> Listen(params string[] names)
    {
        // Every requested type feeds one shared list in dispatch order, so a test can assert the
        // order across different event types.
        List<KBaseEvent<string, KEventArgs>> events = new List<KBaseEvent<string, KEventArgs>>();
        foreach (string name in names)
        {
            ModelManager.Instance.kDispatcher.AddEventListener(name, events.Add);
        }
        return events;
    }

    private static string Show(KBaseEvent<string, KEventArgs> e)
    {
        // Builds "type key=value ..." in the payload's enumeration order. A List<int> is joined by
        // commas, so {1,3} reads list=1,3, and other values use their ToString.
        string text = e.type;
        foreach (KeyValuePair<string, object> pair in e.data.data)
        {
            text += " " + pair.Key + "=" + (pair.Value is List<int> ? string.Join(",", (List<int>)pair.Value) : pair.Value);
        }
        return text;
    }

    private static string Rows(GameObject panel, params string[] rows)
    {
        // Each row gives "got" if haveGet is active, else "can" if canGet is active, else "-".
        // Because haveGet is checked first, a row with both active reads "got". Rows 1, 2, 3 can
        // therefore read "got can -".
        return string.Join(" ", Array.ConvertAll(rows, r => Active(panel, Grid + r + "/haveGet") ? "got" : Active(panel, Grid + r + "/canGet") ? "can" : "-"));
    }

    private static bool Active(GameObject panel, string path)
    {
        // Uses activeSelf, the object's own flag, not whether its parents are active. A missing
        // path makes Find return null and throws, which fails the test.
        return panel.transform.Find(path).gameObject.activeSelf;
    }

    private static string Label(GameObject panel, string path)
    {
        return panel.transform.Find(path).GetComponent<UILabel>().text;
    }

    private static bool Got(GameHarness game, int opcode)
    {
        // The scan runs under a lock on the Received list itself. Each entry's Key is compared
        // with the opcode.
        lock (game.Server.Received)
        {
            return game.Server.Received.Any(r => r.Key == opcode);
        }
    }

    private static int DailyGiftPopups()
    {
        // Counts direct children of Manager with this name. Inactive popups also count, because
        // enumeration walks the child list whatever each child's active state.
        return GameObject.Find("Manager").transform.Cast<Transform>().Count(t => t.name == "DailyGiftUI(Clone)");
    }

    [Fact]
    public void ActivityRepliesSendTheirEventsAndContinuePaySendsNone()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            Action<int, object> push = game.Server.Push;
            // One list collects all nine event types, so one count and one ordered comparison
            // cover every reply.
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
            // Ten pushes are expected to give ten events: 80002 raises two (the main item update
            // and the daily gift update) and CONTINUE_PAY raises none.
            game.RunUntil(() => events.Count == 10, "activity events");
            // The extra frames give a late event from CONTINUE_PAY time to arrive, and any extra
            // event would make the exact list comparison below fail.
            game.Frames(5);

            // Each reply's fields become payload keys. For example, 80302 with
            // continueRechargedays 2, surplusTime 70 and gotAwardCfgId {1} reads "ContinusPay
            // day=2 time=70 list=1".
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
            // itemlist carries all three infos, tagged or not.
            Assert.Equal(3, (events[0].data.Get("itemlist") as List<HPMissionInfo>).Count);
            // The first tagged list opens exactly one daily gift popup.
            Assert.Equal(1, DailyGiftPopups());
            game.Server.Push((int)Opcode.MISSION_LIST, tagged);
            game.RunUntil(() => events.Count == 2, "second mission list");
            // A second tagged list in the same run adds no popup.
            Assert.Equal(1, DailyGiftPopups());

            // Clearing IsPop starts a new run. Its first list is untagged, so it pops nothing, and
            // the tagged list after it may not pop either, so the count stays at the one earlier
            // popup.
            MissionCommand.IsPop = false;
            game.Server.Push((int)Opcode.MISSION_LIST, new HPMissionListS { infos = { new HPMissionInfo() } });
            game.Server.Push((int)Opcode.MISSION_LIST, tagged);
            game.RunUntil(() => events.Count == 4, "untagged, then tagged list");
            Assert.Equal(1, DailyGiftPopups());
        }
    }

    [Fact]
    public void ActivityPopupListsRowsByOrderKeepsOpenActivitiesAndCloses()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            game.Click(ActivityButton);
            Transform rows = game.Find(ActivityGrid).transform;
            // The rows follow the configured order, not their ids: 5 comes first.
            Assert.Equal("5 1 2 3 4", string.Join(" ", rows.Cast<Transform>().Select(t => t.name)));
            Assert.Equal("登录奖励", Label(rows.gameObject, "1/Name"));
            Assert.Equal("activity_login", rows.Find("1/Icon").GetComponent<UISprite>().spriteName);

            game.Server.Push(80002, new HPOpenActivitySyncS { activity = { 1, 3 } });
            // An open-activity sync keeps only the listed ids, here 1 and 3.
            game.RunUntil(() => rows.childCount == 2, "open activities");
            Assert.Equal("1 3", string.Join(" ", rows.Cast<Transform>().Select(t => t.name)));
            game.Click("ActivityMain(Clone)/CloseButton");
            Assert.Null(game.Find("ActivityMain(Clone)"));
        }
    }

    [Fact]
    public void LoginRewardMarksDaysUpToCountAndClaimingADayMarksItClaimed()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            GameObject panel = Open(game, 1);
            // Opening the panel sends the info request 81601.
            Assert.NotNull(game.Sent<HPAccLoginInfo>(81601));
            game.RunUntil(() => Label(panel, "contents/Container/daycount") == "2天", "login info");
            // The harness reply gives the remaining time, which the panel formats in days, hours
            // and minutes.
            Assert.Equal("1天1小时1分", Label(panel, "contents/Container/timevalue"));
            Assert.Equal("第3天", Label(panel, Grid + "3/name"));
            // Days up to the login count are claimable: day 1 is already claimed, day 2 can be
            // claimed and day 3 is not reached yet.
            Assert.Equal("got can -", Rows(panel, "1", "2", "3"));

            game.Click("LoginRewardPanel(Clone)/" + Grid + "2/canGet");
            game.RunUntil(() => Rows(panel, "1", "2", "3") == "got got -", "login claim");
            // The claim reply also carries a new remaining time, one minute less than before.
            Assert.Equal("1天1小时0分", Label(panel, "contents/Container/timevalue"));

            game.Click("LoginRewardPanel(Clone)/CloseButton");
            // Closing only hides the panel, and the activity popup behind it stays open with its
            // rows.
            Assert.False(panel.activeSelf);
            Assert.NotNull(game.Find(ActivityGrid + "/1"));
        }
    }

    [Fact]
    public void SingleRechargeRowIsClaimableOnlyIfCanGetAndNotClaimedAndClaimsByRewardId()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            GameObject panel = Open(game, 2);
            Assert.NotNull(game.Sent<HPAccLoginInfo>(81001));
            game.RunUntil(() => Label(panel, "contents/items/timevalue") == "1天1小时1分", "single recharge info");
            // Row 33 is claimed, row 34 is in the can-get list and not claimed, and row 35 is in
            // neither list.
            Assert.Equal("got can -", Rows(panel, "33", "34", "35"));

            // Clicking row 34 claims it by its reward id, and the row then reads "got".
            game.Click("SingleRechargeWelfPanel(Clone)/" + Grid + "34/canGet");
            game.RunUntil(() => Rows(panel, "33", "34", "35") == "got got -", "single recharge claim");
        }
    }

    [Fact]
    public void VipWelfareRowsPerLevelClaimOnceAndPayOpensRecharge()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            var events = Listen(VipWelfarePanel.NAME);
            GameObject panel = Open(game, 3);
            game.RunUntil(() => events.Count == 1, "vip welfare info");
            Assert.Equal("VIP 2", Label(panel, Grid + "2/Label"));
            // Each VIP level row lists its reward items with counts; level 2 gives 20 of item
            // 30001 and 2 of item 30002.
            Assert.Equal(new[] { "x20", "x2" }, new[] { Label(panel, Grid + "2/Table/30001/Count"), Label(panel, Grid + "2/Table/30002/Count") });
            // Color is compared field by field, so row 1's label must hold exactly these component
            // values.
            Assert.Equal(new Color(255, 255, 0, 255), panel.transform.Find(Grid + "1/Label").GetComponent<UILabel>().color);

            game.Click("VipWelfarePanel(Clone)/GetButton");
            game.RunUntil(() => events.Count == 2, "vip welfare claim");
            // The claim sends 81203, and no tip appears for a first claim.
            Assert.True(Got(game, 81203));
            Assert.Null(game.Find("TipPanel(Clone)"));
            game.Click("VipWelfarePanel(Clone)/GetButton");
            // A second click in the same state only shows the already-claimed tip.
            Assert.Equal("今日VIP福利已领取", game.Text("TipPanel(Clone)/Text"));

            game.Click("VipWelfarePanel(Clone)/PayButton");
            // Pay hides the welfare panel and opens the recharge view.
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
            Open(game, 3);
            // The click comes before the info event is awaited, and the claim is refused with the
            // already-claimed tip.
            game.Click("VipWelfarePanel(Clone)/GetButton");
            Assert.Equal("今日VIP福利已领取", game.Text("TipPanel(Clone)/Text"));
            game.RunUntil(() => events.Count == 1, "vip welfare info");
            game.Click("TipPanel(Clone)/OKButton");
            game.Click("VipWelfarePanel(Clone)/CloseButton");

            // With VIP level 0 the status check no longer decides the outcome, and the level check
            // refuses the claim.
            ModelManager.Instance.GetModel<PlayerBasicInfoModel>().setVipLevel(0);
            GameObject panel = Open(game, 3);
            game.RunUntil(() => events.Count == 2, "second vip welfare info");
            panel.transform.Find("GetButton").SendMessage("OnClick");
            Assert.Equal("VIP等级不足，充值成为VIP后即可领取", game.Text("TipPanel(Clone)/Text"));
            // No 81203 was received at any point in this test, which covers both refused clicks.
            Assert.False(Got(game, 81203));
        }
    }

    [Fact]
    public void NewPlayerActivitySetsLabelsAndWelfareRowsRebuildOnUpdateAndBagButtonOpensBag()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            GameObject act = Open(game, 5);
            Assert.Equal("新手活动期间每天登录都有好礼相送", Label(act, "contents/Label"));
            // The scroll view's UIPanel is expected at depth 1.
            Assert.Equal(1, act.transform.Find("contents/Scroll View").GetComponent<UIPanel>().depth);
            game.Click("NewPlayerActPanel(Clone)/CloseButton");

            ItemModel items = ModelManager.Instance.GetModel<ItemModel>();
            // Item 30001 is added to the bag before the panel opens, so its reward row shows the
            // bag count x3, and item 30002, which is not held, shows x0.
            items.addItem(new Item.ItemInfo { itemId = 30001, count = 3 });
            GameObject panel = Open(game, 4);
            Transform table = panel.transform.Find("contents/RechargeWelFareItem/Table");
            Assert.Equal(new[] { "x3", "x0" }, new[] { Label(table.gameObject, "30001/Count"), Label(table.gameObject, "30002/Count") });
            items.addItem(new Item.ItemInfo { itemId = 30002, count = 1 });
            // UPDATAITEM is dispatched by hand to trigger a rebuild. The table still has two
            // children, so rebuilding replaces the rows rather than adding to them.
            ModelManager.Instance.kDispatcher.Dispach(NewPlayWelfPanel.UPDATAITEM, new KEventArgs());
            Assert.Equal(2, table.childCount);
            Assert.Equal("x1", Label(table.gameObject, "30002/Count"));

            game.Click("NewPlayWelfPanel(Clone)/BagButton");
            Assert.False(panel.activeSelf);
            // The bag button hides the panel and switches the foot menu to Tab4.
            Assert.True(game.Find("MainContain(Clone)/MainContain/FootMenu/buttons/Tab4").GetComponent<UIToggle>().value);
        }
    }

    [Fact]
    public void CdKeyPopupShowsTheRewardsAndAnEmptyKeyOnlyANotice()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            Open(game, 4);
            game.Click("NewPlayWelfPanel(Clone)/CDKeyButton");
            // OK with no key typed only raises a notice and opens no rewards.
            game.Click("CDKeyUI(Clone)/OKButton");
            game.RunUntil(() => game.Text("Notice(Clone)/Label") == "参数异常", "empty key notice");
            Host.Type("CDKeyUI(Clone)/Input", "GIFT2026");
            game.Click("CDKeyUI(Clone)/OKButton");
            // A typed key yields the reward text, with one line per item.
            game.RunUntil(() => game.Text("CDKeyUI(Clone)/Rewards") == "经验药水x5\n铁矿石x10", "cd key rewards");
            game.Click("CDKeyUI(Clone)/CloseButton");
            Assert.Null(game.Find("CDKeyUI(Clone)"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void SignInFormsReachTheirPathsSigned()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            SDKUtility.Instance.betacodeForm("BETA2026");
            SDKUtility.Instance.newUserForm();
            SDKUtility.Instance.noticeForm();
            // The check is on the set of signed paths, not their order, and waits until all three
            // are present.
            game.RunUntil(() => new[] { "public/betacode", "user/upload", "public/init" }.All(game.SignIn.Signed.Contains), "signed forms");
            Assert.Empty(Engine.Errors);
        }
    }
}
