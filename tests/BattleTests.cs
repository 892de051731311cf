/*
 * Drives the battle tab end to end through GameHarness. Each test logs in, opens the tab, clicks
 * widgets or posts messages, then checks labels, sprites, packets the server received, and
 * PlayerBasicInfoModel or BattleModel state. Server replies take effect only as frames run.
 * Deliver instead serializes a message and posts it straight to the facade, so its effects are
 * visible on return. Expected texts are built with Fill from the same language keys, and the
 * numeric expectations depend on the reply table the harness loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Battle;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Path of the battle view below the UI manager root; every widget path in these tests is built
    /// on it, so a change in that hierarchy must be mirrored here.
    /// </summary>
    private const string View = "MainContain(Clone)/MainContain/Content2/Battle View(Clone)/";
    private const string Tip = "TipPanel(Clone)/";

    /// <summary>
    /// Looked up on every access because GameHarness.Reset clears the ModelManager instance between
    /// tests; a cached reference would point at an earlier run's model.
    /// </summary>
    private static PlayerBasicInfoModel Player
    {
        get { return ModelManager.Instance.GetModel<PlayerBasicInfoModel>(); }
    }

    /// <summary>
    /// Logs in with a fresh harness, switches to the second footer tab and confirms the tip shown
    /// there. The caller owns the harness and must dispose it, which the using blocks do.
    /// </summary>
    private static GameHarness OpenBattleTab()
    {
        GameHarness game = new GameHarness();
        game.EnterMainScreen();
        game.Click("MainContain(Clone)/MainContain/FootMenu/buttons/Tab2");
        game.Click(Tip + "OKButton");
        return game;
    }

    /// <summary>
    /// Array.Find returns null when no row carries that id, so .gameObject throws and the test
    /// fails at the lookup rather than at a later assertion.
    /// </summary>
    private static GameObject Row(int mapId)
    {
        MapItem[] rows = Host.Find(View + "Map View/Content/Scroll Panel/Table").GetComponentsInChildren<MapItem>();
        return Array.Find(rows, r => r.Data.id == mapId).gameObject;
    }

    /// <summary>
    /// transform.Find also reaches inactive children, unlike GameObject.Find, so a hidden button
    /// yields false instead of a missing object.
    /// </summary>
    private static bool Shown(GameObject row, string child)
    {
        return row.transform.Find(child).gameObject.activeSelf;
    }

    /// <summary>
    /// Reading through the transform works while the child or its parent is hidden; the statistics
    /// test polls the stat label this way before its panel is shown.
    /// </summary>
    private static string Label(GameObject row, string child)
    {
        return row.transform.Find(child).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Skips the network: the message is serialized with protobuf-net into the bytes of a Packet
    /// and sent as a notification named by the decimal opcode, e.g. opcode 112 posts "112". PureMVC
    /// notifies observers synchronously, so handlers have run when this returns and assertions need
    /// no frames.
    /// </summary>
    private static void Deliver(int opcode, object message)
    {
        MemoryStream body = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(body, message);
        ApplicationFacade.GetInstance().SendNotification(opcode.ToString(), new Packet(opcode, body.ToArray()));
    }

    /// <summary>
    /// The text of the result panel, which its CloseButton then closes.
    /// </summary>
    private static string TakePanel(GameHarness game, string name)
    {
        // Result panels hang directly under /UI Root, outside the Manager node that game.Find
        // prefixes, so GameObject.Find gets the full path.
        game.RunUntil(() => GameObject.Find("/UI Root/" + name + "(Clone)") != null, name);
        string text = game.Text("/UI Root/" + name + "(Clone)/Text");
        game.Click("/UI Root/" + name + "(Clone)/CloseButton");
        // The panel must be gone after closing, so a later call for the same name waits for a new
        // panel instead of reading the old one.
        Assert.Null(GameObject.Find("/UI Root/" + name + "(Clone)"));
        return text;
    }

    private static string Fill(string key, params string[] values)
    {
        return HTMLTextParser.FillParams(DataManager.Instance.parseLanSymbol(key), values);
    }

    [Fact]
    public void MapListShowsRowsSelectionNewMapAndVipSweepThenHides()
    {
        using (GameHarness game = OpenBattleTab())
        {
            game.Click(View + "Map Button");

            GameObject first = Row(1);
            GameObject second = Row(2);
            Assert.Equal(3, game.Find(View + "Map View/Content/Scroll Panel/Table").transform.childCount);
            // Background sprites take the map id padded to three digits: map_001 here, map_012 for
            // id 12 in the next test.
            Assert.Equal("map_001", first.transform.Find("Background").GetComponent<UISprite>().spriteName);
            Assert.Equal("新手村", Label(first, "Background/Name Label"));
            Assert.Equal("怪物等级 LV1", Label(first, "Background/Levels Label"));
            // The row being fought on uses img_236a; a row not fought on, like map 12 later, gets
            // the plain img_236.
            Assert.Equal("img_236a", first.GetComponent<UISprite>().spriteName);
            Assert.Equal("战斗中", Label(first, "Fighting Label"));
            Assert.Equal("新地图", Label(second, "Fighting Label"));
            // At the account's default VIP level, map 1 offers only sweep and map 2 only
            // challenge; at VIP 0 the sweep choice disappears.
            Assert.True(Shown(first, "Sweep Boss Button") && !Shown(first, "Challenge Boss Button"));
            Assert.True(Shown(second, "Challenge Boss Button") && !Shown(second, "Sweep Boss Button"));

            // Clicking the open tab again closes the map view; game.Find returns null for an
            // inactive or destroyed object alike.
            game.Click("MainContain(Clone)/MainContain/FootMenu/buttons/Tab2");
            Assert.Null(game.Find(View + "Map View"));
        }
    }

    [Fact]
    public void MapRowsWithoutVipOnlyChallengeAndPadLongIds()
    {
        using (GameHarness game = OpenBattleTab())
        {
            // Set before the list opens; afterwards even map 1, which offered sweep at the default
            // level, shows only challenge.
            Player.setVipLevel(0);
            game.Click(View + "Map Button");
            Assert.True(Shown(Row(1), "Challenge Boss Button") && !Shown(Row(1), "Sweep Boss Button"));
            Assert.True(Shown(Row(2), "Challenge Boss Button") && !Shown(Row(2), "Sweep Boss Button"));

            // Posts a list holding one map, id 12 at level 60. One frame later its row exists with
            // map_012, the plain frame sprite and no fighting label.
            ApplicationFacade.GetInstance().SendNotification("UpdateMapList", new List<mapData> { new mapData { id = 12, name = "x", level = 60 } });
            game.Frames(1);
            GameObject row = Row(12);
            Assert.Equal("map_012", row.transform.Find("Background").GetComponent<UISprite>().spriteName);
            Assert.Equal("img_236", row.GetComponent<UISprite>().spriteName);
            Assert.False(Shown(row, "Fighting Label"));
        }
    }

    [Fact]
    public void BuyingBossAttemptConfirmsCostThenSendsAndUpdatesCounts()
    {
        using (GameHarness game = OpenBattleTab())
        {
            int limit = DataManager.Instance.GetData<vipPrivilegeData>(1).canBuyBossCount;
            game.Click(View + "Map Button");
            game.Click(View + "Map View/Bottom/Buy Button");
            // The prompt quotes the ordinal of the purchase, its price and the purchases left. The
            // first purchase gives 1, 50 and the full limit. After five recorded purchases it
            // gives 6, 200 and limit − 5, e.g. 10 − 5 = 5 for a limit of 10.
            Assert.Equal(Fill("@MapBuyTimeMsg", "1", "50", "1", limit.ToString()), game.Text(Tip + "Text"));
            game.Click(Tip + "OKButton");

            // Sent waits up to five seconds for the packet and yields null if the packet has
            // another type.
            Assert.Equal(1, game.Sent<HPBuyBossFightTimes>(11005).times);
            // The wait compares references, so it depends on the reply installing a new StateInfo
            // object rather than changing this one.
            var login = Player.StateInfo;
            game.RunUntil(() => Player.StateInfo != login, "130");
            Assert.Equal(6, Player.StateInfo.bossFightTimes);
            Assert.EndsWith("[00ff00]6", game.Text(View + "Map View/Bottom/Times Label"));

            // Written directly on the new state object to simulate five earlier purchases without
            // another round trip.
            Player.StateInfo.bossFightBuyTimes = 5;
            game.Click(View + "Map View/Bottom/Buy Button");
            Assert.Equal(Fill("@MapBuyTimeMsg", "6", "200", "1", (limit - 5).ToString()), game.Text(Tip + "Text"));
        }
    }

    /// <summary>
    /// Keeps the body of every CHALLENGE_BOSS notification in arrival order. It lives on the
    /// facade, which Reset replaces for each test.
    /// </summary>
    private class Recorder : Mediator
    {
        public readonly List<object> Bosses = new List<object>();

        public Recorder() : base("Recorder")
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { BattleNotifications.CHALLENGE_BOSS };
        }

        public override void HandleNotification(INotification notification)
        {
            Bosses.Add(notification.Body);
        }
    }

    [Fact]
    public void MapRowAndChallengeRequestBattlesQueueInfosAndChallengeBoss()
    {
        using (GameHarness game = OpenBattleTab())
        {
            Recorder recorder = new Recorder();
            ApplicationFacade.GetInstance().RegisterMediator(recorder);
            BattleModel battles = ModelManager.Instance.GetModel<BattleModel>();
            game.Click(View + "Map Button");
            // Clicking a row's background starts a battle on that map: type 1 with the map id as
            // argument. The map view closes on the next frame.
            Row(1).transform.Find("Background").gameObject.SendMessage("OnClick");
            HPBattleRequest request = game.Sent<HPBattleRequest>(204);
            Assert.Equal(1, request.battleType);
            Assert.Equal(1, request.battleArgs);
            game.Frames(1);
            Assert.Null(game.Find(View + "Map View"));
            // The first battle info comes from the server's reply. The one delivered next is
            // handled synchronously, bringing the queue to two at once.
            game.RunUntil(() => battles.NumBattleInfoList() == 1, "battle info");
            Deliver((int)Opcode.BATTLE_INFO, new BattleInfo { battleType = 1 });
            Assert.Equal(2, battles.NumBattleInfoList());

            game.Click(View + "Map Button");
            // Challenging map 2's boss sends argument 2 and announces the boss name to mediators.
            // It also resets the queue to one entry with waitingBattleTime 1.
            Row(2).transform.Find("Challenge Boss Button").gameObject.SendMessage("OnClick");
            game.RunUntil(() => recorder.Bosses.Count == 1, "challenge boss");
            Assert.Equal(2, game.Sent<HPBattleRequest>(204).battleArgs);
            Assert.Equal("树妖王", recorder.Bosses[0]);
            Assert.Equal(1, battles.NumBattleInfoList());
            Assert.Equal(1, battles.waitingBattleTime);
        }
    }

    [Fact]
    public void QuickBattleSendsCurrentMapAndShowsReportOfferReportToo()
    {
        using (GameHarness game = OpenBattleTab())
        {
            game.Click(View + "Quick Battle Button");
            Assert.Equal(1, game.Sent<HPFastBattle>(11001).mapId);
            Assert.Equal("用时1小时2分5秒，在新手村战斗9次，胜利7次，失败2次，获得经验1200，等级从1升到2，获得金币800\n获得绿色装备3件\n自动出售装备获得金币150\n开启青铜宝箱获得铁矿石*2\n",
                TakePanel(game, "Battle Result Panel"));

            // useTime counts seconds, so 60 reads as 0 hours 1 minute 0 seconds. Fights are wins
            // plus losses, 1 + 0 = 1. upToLevel without fromLevel writes no level clause.
            OfflineResult result = new OfflineResult { mapId = 2, winTimes = 1, useTime = 60, upToLevel = 5, award = new BattleAward { exp = 10, coin = 20 } };
            game.Server.Push(112, new HPOfflineAccount { result = result });
            game.RunUntil(() => GameObject.Find("/UI Root/Battle Result Panel(Clone)") != null, "offline report");
            Assert.Equal("离线战斗报告", game.Text("/UI Root/Battle Result Panel(Clone)/Title"));
            Assert.Equal("用时0小时1分0秒，在迷雾森林战斗1次，胜利1次，失败0次，获得经验10，金币20\n没有获得物品", TakePanel(game, "Battle Result Panel"));

            // Adds drops to the same result. Equipment lines follow in order per quality, 1 as
            // white and 5 as orange. A treasure with state 1 is reported as lost to a full bag,
            // and one with state 2 as opened.
            result.award.drop = new DropAward();
            result.award.drop.equip.Add(new DropAward.Equip { quality = 1, count = 1 });
            result.award.drop.equip.Add(new DropAward.Equip { quality = 5, count = 2 });
            result.award.drop.treasure.Add(new DropAward.Treasure { itemId = 40003, state = 1 });
            result.award.drop.treasure.Add(new DropAward.Treasure { itemId = 40002, state = 2 });
            result.award.drop.item.Add(new DropAward.Item { itemId = 21001, itemCount = 1 });
            Deliver(112, new HPOfflineAccount { result = result });
            Assert.EndsWith("金币20\n获得白色装备1件\n获得橙色装备2件\n背包已满，黄金宝箱中的铁矿石*1未能获得\n开启白银宝箱获得铁矿石*1\n", TakePanel(game, "Battle Result Panel"));
        }
    }

    [Fact]
    public void QuickBattleWithoutFightsOffersClampedPriceWhileVipAllows()
    {
        using (GameHarness game = OpenBattleTab())
        {
            // Allows ten fast-battle purchases at VIP 1 and leaves no fast battles, so the click
            // offers a purchase: price 30, one battle, ten left.
            DataManager.Instance.GetData<vipPrivilegeData>(1).buyFastFightTimes = 10;
            Player.StateInfo.fastBattleTimes = 0;
            game.Click(View + "Quick Battle Button");
            Assert.Equal(Fill("@FastBuyTimeMsg", "30", "1", "10"), game.Text(Tip + "Text"));
            game.Click(Tip + "OKButton");
            // Buying sends a different opcode from a plain quick battle, still with the current
            // map, and a fight result follows.
            Assert.Equal(1, game.Sent<HPFastBattle>(11003).mapId);
            Assert.StartsWith("用时1小时2分5秒，在新手村战斗9次", TakePanel(game, "Battle Result Panel"));
            game.RunUntil(() => Player.StateInfo.fastBattleBuyTimes == 1, "130");

            // After nine purchases the price is 150 with one left. At ten, a notice without a
            // cancel button replaces the offer.
            Player.StateInfo.fastBattleBuyTimes = 9;
            game.Click(View + "Quick Battle Button");
            Assert.Equal(Fill("@FastBuyTimeMsg", "150", "1", "1"), game.Text(Tip + "Text"));
            game.Click(Tip + "CancelButton");

            Player.StateInfo.fastBattleBuyTimes = 10;
            game.Click(View + "Quick Battle Button");
            Assert.Equal(Fill("@FastBuyTimeNotEnough"), game.Text(Tip + "Text"));
            Assert.Null(game.Find(Tip + "CancelButton"));
        }
    }

    [Fact]
    public void SweepSendsMapAndShowsLevelsOnlyWhenBothCame()
    {
        using (GameHarness game = OpenBattleTab())
        {
            game.Click(View + "Map Button");
            // Five boss attempts before sweeping; sweeping map 1 uses one, which the model and the
            // label then show as four.
            Assert.EndsWith("[00ff00]5", game.Text(View + "Map View/Bottom/Times Label"));
            Row(1).transform.Find("Sweep Boss Button").gameObject.SendMessage("OnClick");
            Assert.Equal(1, game.Sent<HPBossWipe>(11007).mapId);
            Assert.Equal("扫荡获得经验500，等级从1升到2，获得金币300", TakePanel(game, "Sweep Boss Result Panel"));
            game.RunUntil(() => game.Text(View + "Map View/Bottom/Times Label").EndsWith("[00ff00]4"), "130");
            Assert.Equal(4, Player.StateInfo.bossFightTimes);

            // Only fromLevel is set, so the text drops the level clause; it is written only when
            // both levels arrive.
            Deliver(11008, new HPBossWipeRet { award = new BattleAward { exp = 5, coin = 6 }, fromLevel = 3, fromLevelSpecified = true });
            Assert.Equal("扫荡获得经验5，金币6", TakePanel(game, "Sweep Boss Result Panel"));
        }
    }

    [Fact]
    public void BuyingEliteFightSendsOneAndUpdatesModel()
    {
        using (GameHarness game = OpenBattleTab())
        {
            Assert.NotNull(ApplicationFacade.GetInstance().RetrieveMediator(EliteViewMediator.NAME));
            game.Click(View + "Elite View/Buy Button");
            // One attempt per purchase; the reply then leaves four elite fights and one recorded
            // purchase.
            Assert.Equal(1, game.Sent<HPBuyEliteFightTimes>(11009).times);
            game.RunUntil(() => Player.StateInfo.eliteFightTimes == 4, "11010");
            Assert.Equal(1, Player.StateInfo.eliteFightBuyTimes);
        }
    }

    [Fact]
    public void MapStatisticsReachBattleViewShowAndHide()
    {
        using (GameHarness game = OpenBattleTab())
        {
            game.Click(View + "Map Button");
            Row(1).transform.Find("Background").gameObject.SendMessage("OnClick");
            // Statistics sent after a battle starts, formatted through the same language key.
            string stat = Fill("@BattleStatText", "12", "1", "3600", "2400");
            GameObject view = game.Find(View.TrimEnd('/'));
            // Read through transform.Find so the label can be polled while the stat panel is still
            // hidden.
            game.RunUntil(() => Label(view, "Stat Panel/Label") == stat, "307");

            game.Click(View + "Stat Button");
            Assert.Equal(stat, game.Text(View + "Stat Panel/Label"));
            game.Click(View + "Stat Panel/Close Button");
            Assert.Null(game.Find(View + "Stat Panel"));
        }
    }

    [Fact]
    public void MapStatisticsWithoutBattleViewAreDropped()
    {
        // No login, so no battle view exists; statistics and the show or hide notifications must
        // be dropped without creating its mediator.
        using (GameHarness game = new GameHarness())
        {
            game.Frames(1);
            Deliver((int)Opcode.MAP_STATISTICS, new HPMapStatisticsSync { winTimes = 1 });
            ApplicationFacade.GetInstance().SendNotification(ShowBattleStat.NAME);
            ApplicationFacade.GetInstance().SendNotification(HideBattleStat.NAME);
            Assert.Null(ApplicationFacade.GetInstance().RetrieveMediator(BattleViewMediator.NAME));
        }
    }
}
