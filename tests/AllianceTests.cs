/*
 * Walks the alliance screens through a GameHarness and the server replies that switch them.
 * Entering, info and leave replies (9021, 9002, 9004) move the main view between the no-alliance
 * tab and the alliance tab, and REFRESH_ALLIANCE_VIEW events are counted along the way. Other
 * tests cover the create popup's level-18 rule, joining from a listed row and the damage rank
 * view. The last test skips the UI and the harness server: it serializes replies with protobuf-net
 * and sends them through ApplicationFacade, then checks the events and AllianceModel's stored
 * answers.
 */
using System.Collections.Generic;
using System.IO;
using Alliance;
using UnityEngine;
using Xunit;

public class AllianceTests
{
    private const string Main = "MainContain(Clone)/MainContain";
    private const string Shortcut = Main + "/Content1/MainPageView(Clone)/middle_buttons/Alliance";
    /// <summary>
    /// The no-alliance view sits in Content10 and the alliance view in Content9; Rows is the list
    /// grid inside the no-alliance view.
    /// </summary>
    private const string NoAlliance = Main + "/Content10/NoAllianceView(Clone)";
    private const string Create = "AllianceCreate(Clone)";
    private const string Rows = NoAlliance + "/contents/Grid";
    private const string AllianceTab = Main + "/Content9/AllianceView(Clone)";
    private const string Rank = AllianceTab + "/RankView";

    [Fact]
    public void EnterSetsMemberStateAndInfoRepliesSwitchTabs()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            AllianceModel model = ModelManager.Instance.GetModel<AllianceModel>();
            int refreshed = 0;
            // Counts view refreshes, so each awaited step below can be matched to exactly one
            // refresh.
            ModelManager.Instance.AddModelListenner(AllianceCommand.REFRESH_ALLIANCE_VIEW, e => refreshed++);

            // An enter reply with hasAlliance stores the member info and removes the no-alliance
            // tab.
            game.Server.Push(9021, new HPAllianceEnterS { hasAlliance = true, myInfo = new AllianceMember { id = 7 } });
            game.RunUntil(() => refreshed == 1, "enter with alliance");
            Assert.True(model.HasAlliance);
            Assert.Equal(7, model.MyMemberInfo.id);
            Assert.Null(game.Find(NoAlliance));
            Assert.NotNull(game.Find(Shortcut));

            // The shortcut click gets a harness reply without an alliance, which clears both
            // HasAlliance and MyMemberInfo.
            game.Click(Shortcut);
            game.RunUntil(() => refreshed == 2, "enter without alliance");
            Assert.False(model.HasAlliance);
            Assert.Null(model.MyMemberInfo);
            Assert.NotNull(game.Find(NoAlliance));

            game.Server.Push(9002, new HPAllianceInfoS { id = 5, bossTime = 90 });
            game.RunUntil(() => game.Find(AllianceTab) != null, "alliance tab");
            Assert.Null(game.Find(NoAlliance));
            // The info reply switches to the alliance tab and raises the third refresh.
            Assert.Equal(3, refreshed);
            Assert.Equal(5, model.GetMyAllianceInfo().id);

            // 9004 carries no body, yet it still switches back to the no-alliance tab.
            game.Server.Push(9004, null);
            game.RunUntil(() => game.Find(NoAlliance) != null, "no-alliance tab");
            Assert.Null(game.Find(AllianceTab));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void CreateButtonPopsCreateThatNeedsLevel18AndTabKeepsListAndButtonAfterwards()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            game.Click(Shortcut);
            game.RunUntil(() => game.Find(NoAlliance) != null, "no-alliance tab");
            game.Click(NoAlliance + "/CreateBtn");
            Host.Type(Create + "/txt/allianceName", "青龙会");

            game.Click(Create + "/CreateBtn");
            // At the default role level the create click only shows a notice and leaves the popup
            // open.
            Assert.Equal("18级才能创建军团", game.Text("Notice(Clone)/Label"));
            GameObject pop = game.Find(Create);
            Assert.NotNull(pop);

            ModelManager.Instance.GetModel<RoleModel>().mainRole.level = 18;
            game.Click(Create + "/CreateBtn");
            // After a successful create, the popup reference held from before compares equal to
            // null.
            Assert.True(pop == null);
            Assert.Equal("青龙会", game.Sent<HPAllianceCreateC>(9001).name);
            // Exactly one 9001 was received, so the refused first click sent nothing.
            Assert.Single(game.Server.Received, r => r.Key == 9001);
            game.RunUntil(() => game.Find(AllianceTab) != null, "alliance tab");

            game.Click(Main + "/FootMenu/buttons/Tab1");
            game.Click(Shortcut);
            // Returning through Tab1 and the shortcut lists the two alliances again, and Create
            // still opens its popup.
            game.RunUntil(() => game.Find(Rows) != null && game.Find(Rows).transform.childCount == 2, "list again");
            game.Click(NoAlliance + "/CreateBtn");
            Assert.NotNull(game.Find(Create));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void NoAllianceTabListsAlliancesAndJoinSendsTheRowsId()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            game.Click(Shortcut);
            game.RunUntil(() => game.Find(Rows) != null && game.Find(Rows).transform.childCount == 2, "alliance rows");

            string txt = Rows + "/AllianceItem(Clone)/txt/";
            // Each row shows name, members/capacity and level, such as "白虎堂 12/30 3".
            Assert.Equal("白虎堂 12/30 3", string.Join(" ", game.Text(txt + "allianceName"), game.Text(txt + "memSize"), game.Text(txt + "level")));
            game.Click(txt + "Sprite");
            HPAllianceOperC join = game.Sent<HPAllianceOperC>(9003);
            Assert.Equal(AllianceOpearType.JOIN, join.operType);
            // The join request carries the listed row's alliance id, 42, as targetId.
            Assert.Equal(42, join.targetId);
            game.RunUntil(() => game.Find(AllianceTab) != null, "alliance tab");
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void RankViewRequestsDamageRebuildsRowsAndFindsOwnRowByName()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            game.Click(Main + "/FootMenu/buttons/Tab9");
            game.Click(AllianceTab + "/RankBtn");
            // Opening the rank view sends the damage request 9007.
            Assert.NotNull(game.Sent<HPAllianceHarmSortC>(9007));
            game.RunUntil(() => game.Find(Rank + "/contents/Grid").transform.childCount == 2, "harm rows");
            string txt = Rank + "/contents/Grid/AllianceHarmRankItem(Clone)/items/txt/";
            Assert.Equal("1 20 赵.云.龙 6000 60%", string.Join(" ", game.Text(txt + "IdLabel"), game.Text(txt + "LevelLabel"),
                game.Text(txt + "NameLabel"), game.Text(txt + "HarmValue"), game.Text(txt + "HarmPerc")));
            // Own rank stays empty while no row's name matches the main role's name.
            Assert.Equal("", game.Text(Rank + "/info/myRankLabel"));

            string me = ModelManager.Instance.GetModel<RoleModel>().mainRole.name;
            HPAllianceHarmSortS sort = new HPAllianceHarmSortS();
            sort.harms.Add(new AllianceHarm { sort = 3, name = me, level = 1, harmValue = 700, harmPercent = 7 });
            game.Server.Push(9008, sort);
            // A reply holding a row with the role's own name fills own rank from that row's sort
            // (3) and own damage from its harmValue (700).
            game.RunUntil(() => game.Text(Rank + "/info/myRankLabel") == "3", "own rank");
            Assert.Equal("700", game.Text(Rank + "/info/myHarmLabel"));
            // The grid is rebuilt to the single row of the new reply rather than appended to.
            Assert.Equal(1, game.Find(Rank + "/contents/Grid").transform.childCount);
            Assert.Equal(me, game.Text(txt + "NameLabel"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void ListRepliesReachTheirEventsAndModelAnswersFromStoredInfo()
    {
        // No main screen is entered, so the model starts empty: no alliance and a boss time of 0.
        using (new GameHarness())
        {
            AllianceModel model = ModelManager.Instance.GetModel<AllianceModel>();
            Assert.False(model.IsHaveAlliance());
            Assert.Equal(0, model.getBossLeftTime());
            Dictionary<string, KEventArgs> got = new Dictionary<string, KEventArgs>();
            foreach (string name in new[] { AllianceCommand.JOIN_LIST_REFERSH, AllianceCommand.MEMBER_LIST_REFERSH,
                AllianceCommand.BOSS_HARM, AllianceCommand.ALLIANCE_SHOP_LIST })
            {
                // Keeps the last arguments per event type, so each reply below can be checked by
                // its type.
                ModelManager.Instance.AddModelListenner(name, e => got[e.type] = e.data);
            }
            HPAllianceMemberS members = new HPAllianceMemberS();
            members.memberList.Add(new AllianceMember { id = 3 });
            members.memberList.Add(new AllianceMember { id = 4 });
            HPAllianceShopS shop = new HPAllianceShopS();
            shop.items.Add(new AllianceShopItem { id = 30001 });

            Receive(9017, new HPAllianceJoinListS());
            Receive(9006, members);
            Receive(9022, new HPAllianceBossHarmS { value = 1234 });
            Receive(9014, shop);
            // The info reply sets the boss time to 60, yet IsHaveAlliance stays false afterwards.
            Receive(9002, new HPAllianceInfoS { bossTime = 60 });

            Assert.IsType<HPAllianceJoinListS>(got[AllianceCommand.JOIN_LIST_REFERSH].Get("refreshList"));
            Assert.True(got.ContainsKey(AllianceCommand.MEMBER_LIST_REFERSH));
            Assert.Equal(4, model.GetAllianceMemberById(4).id);
            // Members are looked up by id among the stored list, and an unknown id gives null.
            Assert.Null(model.GetAllianceMemberById(5));
            Assert.Equal(1234, got[AllianceCommand.BOSS_HARM].Get("harm"));
            Assert.Equal(30001, ((List<AllianceShopItem>)got[AllianceCommand.ALLIANCE_SHOP_LIST].Get("items"))[0].id);
            Assert.False(model.IsHaveAlliance());
            Assert.Equal(60, model.getBossLeftTime());
            Assert.Empty(Engine.Errors);
        }
    }

    private static void Receive(int opcode, object message)
    {
        // Serializes the message with protobuf-net, wraps the bytes in a Packet with the opcode,
        // and sends a notification named by the opcode's decimal text, so opcode 9006 goes out as
        // "9006".
        MemoryStream body = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(body, message);
        ApplicationFacade.GetInstance().SendNotification(opcode.ToString(), new Packet(opcode, body.ToArray()));
    }
}
