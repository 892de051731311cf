/*
 * Covers the team-battle screen reached from the main screen: entry allowed only when the main
 * role's fight value is high enough, buttons that send team requests to the fake server under
 * numeric opcodes, member rows filled from replies, and state-sync pushes that switch panels and
 * restart the countdown. Every test starts from EnterMainScreen, and all but the entry-gate test
 * then use OpenTeamBattle. Paths are built from the Main, Entry, Team and Prepare prefixes, each
 * naming a spawned UI object.
 */
using TeamBattle;
using UnityEngine;
using Xunit;

public class TeamBattleTests
{
    private const string Main = "MainContain(Clone)/MainContain/";
    private const string Entry = Main + "Content13/TeamWorkMain(Clone)/";
    private const string Team = Main + "Content7/TeamBattle(Clone)/";
    private const string Prepare = Team + "battleContainer/prepareContent/";

    private static void OpenTeamBattle(GameHarness game)
    {
        // A fight value of exactly 1500 passes the entry check. The wait ends once the prepare
        // countdown label has text, meaning the first state has arrived.
        ModelManager.Instance.GetModel<RoleModel>().mainRole.fight = 1500;
        game.Click(Main + "Content1/MainPageView(Clone)/middle_buttons/teamwork");
        game.Click(Entry + "TeamBattleButton");
        game.RunUntil(() => game.Text(Prepare + "leftTime") != string.Empty, "team battle state");
    }

    [Fact]
    public void TeamEntryBelowFightValue1500ShowsNoticeElseOpensTeamBattleAndBackReturns()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            // Back from the team entry view must show the main page again and remove Content13.
            game.Click(Main + "Content1/MainPageView(Clone)/middle_buttons/teamwork");
            game.Click(Entry + "BackButton");
            Assert.NotNull(game.Find(Main + "Content1/MainPageView(Clone)"));
            Assert.Null(game.Find(Main + "Content13"));

            // 1499 is one below the threshold: the notice appears, the entry view stays, and
            // Content7 is never created.
            ModelManager.Instance.GetModel<RoleModel>().mainRole.fight = 1499;
            game.Click(Main + "Content1/MainPageView(Clone)/middle_buttons/teamwork");
            game.Click(Entry + "TeamBattleButton");
            Assert.Equal("战斗力达到1500才能参加组队副本", game.Text("Notice(Clone)/Label"));
            Assert.NotNull(game.Find(Main + "Content13"));
            Assert.Null(game.Find(Main + "Content7"));

            ModelManager.Instance.GetModel<RoleModel>().mainRole.fight = 1500;
            game.Click(Entry + "TeamBattleButton");
            Assert.NotNull(game.Find(Team + "battleContainer"));
            Assert.Null(game.Find(Main + "Content13"));
        }
    }

    [Fact]
    public void TeamButtonsSendRequestsAndRepliesShowButtonsAndMemberRows()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            OpenTeamBattle(game);
            // Opening the screen sends 15001. Each button below has its own opcode: join 15003,
            // cancel 15004, create 15005, refresh 15006, kick 15009.
            Assert.NotNull(game.Sent<HPTeamBattleInfo>(15001));

            game.Click(Prepare + "btnStateNoTeam/joinBtn");
            Assert.NotNull(game.Sent<HPJoinTeam>(15003));
            game.RunUntil(() => game.Find(Prepare + "btnStateTeamMember") != null, "member buttons");
            game.Click(Prepare + "btnStateTeamMember/cancelBtn");
            Assert.NotNull(game.Sent<HPUndoSignUp>(15004));
            game.RunUntil(() => game.Find(Prepare + "btnStateNoTeam") != null, "no-team buttons");

            game.Click(Prepare + "btnStateNoTeam/createBtn");
            // Create asks for confirmation first, so nothing is sent until the TipPanel OK button
            // is clicked.
            Assert.Null(game.Server.WaitFor(15005, 300));
            game.Click("TipPanel(Clone)/OKButton");
            Assert.NotNull(game.Sent<HPCreateTeam>(15005));
            game.RunUntil(() => game.Find(Prepare + "btnStateTeamCaption") != null, "captain buttons");

            game.Click(Prepare + "btnStateTeamCaption/manageBtn");
            game.RunUntil(() => game.Find(Team + "teamManagerContainer") != null, "members");
            TeamBattleMember[] rows = game.Find(Team + "teamManagerContainer/memberList/Grid").GetComponentsInChildren<TeamBattleMember>();
            // The reply lists two members. Row 0 is another player, with a kick button and no
            // captain mark. Row 1 is the player, shown as captain and without a kick button.
            Assert.Equal(2, rows.Length);
            Assert.Equal(new[] { "李.风.虎", "1600", "hero_002" }, new[] { Label(rows[0], "playerName"), Label(rows[0], "fightValue"), rows[0].transform.Find("icon").GetComponent<UISprite>().spriteName });
            Assert.Equal("我", Label(rows[1], "playerName"));
            Assert.Equal(new[] { false, true, true, false }, new[] { Active(rows[0], "captainShow"), Active(rows[0], "kickBtn"), Active(rows[1], "captainShow"), Active(rows[1], "kickBtn") });

            // The click is sent as an OnClick message to row 0's kick button, and that row's
            // player id 10002 must be sent.
            rows[0].transform.Find("kickBtn").gameObject.SendMessage("OnClick");
            Assert.Equal(10002, game.Sent<HPKickMember>(15009).kickPlayerId);
            game.RunUntil(() => game.Find(Team + "teamManagerContainer/memberList/Grid").GetComponentsInChildren<TeamBattleMember>().Length == 1, "member kicked");

            // Received is cleared under its lock so that the 15006 check below only sees the
            // request from the refresh click.
            lock (game.Server.Received)
            {
                game.Server.Received.Clear();
            }
            game.Click(Team + "teamManagerContainer/refreshBtn");
            Assert.NotNull(game.Sent<HPManageMember>(15006));
        }
    }

    [Fact]
    public void StateShowsOnePanelButtonsByJoinAndCaptainRoundAndOneCountdownFromPeriod()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            OpenTeamBattle(game);
            string[] panels = { "prepareContent", "fightContent", "endContent", "prepareContent/btnStateNoTeam", "prepareContent/btnStateTeamCaption", "prepareContent/btnStateTeamMember" };
            // Each triple is battleState, isJoin and isCaptain, and shown[i] flags which objects
            // in panels exist, in panels order. For example, {0,2,2} gives 100010 (prepare plus
            // captain buttons), {0,2,1} gives 100001 (member buttons), {0,1,2} gives 100100
            // (no-team buttons), and -1 gives endContent alone.
            int[][] states = { new[] { -1, 1, 2 }, new[] { 3, 2, 2 }, new[] { 0, 0, 2 }, new[] { 0, 2, 2 }, new[] { 0, 2, 1 }, new[] { 0, 1, 2 } };
            string[] shown = { "001000", "010000", "100000", "100010", "100001", "100100" };
            for (int i = 0; i < states.Length; i++)
            {
                game.Server.Push(15002, new HPTeamBattleSyncS { battleState = states[i][0], isJoin = states[i][1], isCaptain = states[i][2], period = 100 });
                game.RunUntil(() => string.Concat(System.Array.ConvertAll(panels, p => game.Find(Team + "battleContainer/" + p) != null ? "1" : "0")) == shown[i], "state " + i);
                if (i == 1)
                {
                    // In battle state 3 the fight label shows the round number, here 3.
                    Assert.Equal("第3轮战斗进行中", game.Text(Team + "battleContainer/fightContent/Sprite/Label"));
                }
            }

            // A push with period 1 restarts the countdown. Once it reads 00:00:00, 30 more frames
            // must leave it at zero, which shows a single countdown is running.
            game.Server.Push(15002, new HPTeamBattleSyncS { period = 1 });
            game.RunUntil(() => game.Text(Prepare + "leftTime") == "00:00:00", "restarted countdown");
            game.Frames(30);
            Assert.Equal("00:00:00", game.Text(Prepare + "leftTime"));
        }
    }

    /// <summary>
    /// Returns the text of the UILabel on the named child of a member row.
    /// </summary>
    private static string Label(TeamBattleMember row, string name)
    {
        return row.transform.Find(name).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// activeSelf reads only the child's own active flag, ignoring whether its parents are active.
    /// </summary>
    private static bool Active(TeamBattleMember row, string name)
    {
        return row.transform.Find(name).gameObject.activeSelf;
    }
}
