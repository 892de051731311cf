/*
 * Drives the startup and login flow end to end through GameHarness. The harness starts the game,
 * and the tests wait for UI objects by hierarchy path, click them, and check what the fake server
 * and sign-in service received or sent back. Each test builds its own harness inside a using
 * block. Game state lives in static singletons such as ModelManager, TGameSDK and
 * ApplicationFacade, so tests rely on that scope and on running one at a time. Later tests go
 * further into the flow (server choice, login reply, role creation, logout, phone SDK) and use the
 * Enter and EnterMainScreen helpers to skip the earlier steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Player;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Unity appends (Clone) to the names of instantiated prefabs, so these paths match the spawned
    /// copies rather than the prefabs.
    /// </summary>
    private const string CreateRole = "CreateRoleContent(Clone)";
    private const string Notice = "Notice(Clone)/Label";

    [Fact]
    public void StartPutsManagersOnManagerShowsLoginAndServerList()
    {
        using (GameHarness game = new GameHarness())
        {
            // The server-list item appearing marks the end of sign-in, so the Manager components
            // are checked only after startup has run that far.
            game.RunUntil(() => game.Find(GameHarness.ServerItemPath) != null, "server list");

            GameObject manager = GameObject.Find("Manager");
            Assert.NotNull(manager.GetComponent<CoolTimeManager>());
            Assert.NotNull(manager.GetComponent<NetEventsDelegate>());
            Assert.NotNull(manager.GetComponent<UIManager>());
            Assert.NotNull(manager.GetComponent<NoticeManager>());
            Assert.NotNull(GameObject.Find("/UI Root/Manager/Login(Clone)"));
            Assert.Equal("测试一区服", game.Text(GameHarness.ServerItemPath + "/Label"));
        }
    }

    [Fact]
    public void SignInErrorCodeOrNoReplyShowsItsTextAsNotice()
    {
        using (GameHarness game = new GameHarness())
        {
            // The key is set before any frame runs, so sign-in ends in the sign-error notice and
            // no server list is ever created.
            TGameSDK.SCURITYCODE = "NOT_THE_KEY";
            game.RunUntil(() => game.Find("Notice(Clone)") != null && game.Text(Notice) == "渠道签名异常", "sign error notice");
            Assert.Null(game.Find("ServerList(Clone)"));
        }
        using (GameHarness game = new GameHarness())
        {
            // With the sign-in service stopped no reply arrives, and the game must show the
            // network notice instead of waiting forever.
            game.SignIn.Stop();
            game.RunUntil(() => game.Find("Notice(Clone)") != null && game.Text(Notice) == "提交错误，请检查网络连接", "network notice");
        }
    }

    [Fact]
    public void ChoosingServerStoresItAndEnteringLogsInThere()
    {
        using (GameHarness game = new GameHarness())
        {
            game.RunUntil(() => game.Find(GameHarness.ServerItemPath) != null, "server list");
            // A single click stores the choice in curServerInfo and the ServerNameKey pref, closes
            // the list and puts the name on the Login panel's server button.
            game.Click(GameHarness.ServerItemPath);

            Assert.Equal(game.Server.Port, ServerList.curServerInfo.port);
            Assert.Equal("测试一区", PlayerPrefs.GetString("ServerNameKey"));
            Assert.Equal("测试一区", game.Text("Login(Clone)/Container/ServerButton/Label"));
            Assert.Null(game.Find("ServerList(Clone)"));

            game.Click("Login(Clone)/Container/EnterButton");
            // Sent reads the packet the fake server got under the LOGIN opcode; its token and puid
            // must come from the SDK session.
            HPLogin login = game.Sent<HPLogin>((int)Opcode.LOGIN);
            Assert.Equal(TGameSDK.SessionId, login.token);
            Assert.Equal(TGameSDK.AccountId, login.puid);
        }
    }

    [Fact]
    public void DebugLoginGoesToLastChosenServerWithoutLoginPanel()
    {
        using (GameHarness game = new GameHarness())
        {
            // Debug mode plus the stored IP and port prefs make the first frame log in straight to
            // that server as test1, so no Login panel is ever created.
            InitCommand.debug = true;
            PlayerPrefs.SetString("ServerIPKey", "127.0.0.1");
            PlayerPrefs.SetInt("ServerPortKey", game.Server.Port);
            game.Frames(1);

            Assert.Equal("test1", game.Sent<HPLogin>((int)Opcode.LOGIN).puid);
            Assert.Null(game.Find("Login(Clone)"));
        }
    }

    /// <summary>
    /// Records the names of the three login notifications it registers for, in arrival order, so
    /// the test can check that each fires once and in that order.
    /// </summary>
    private class Recorder : Mediator
    {
        public readonly List<string> Names = new List<string>();

        public Recorder() : base("Recorder")
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { "UpdateUserInfo", "UpdateUserStateInfo", "LoginComplete" };
        }

        public override void HandleNotification(INotification notification)
        {
            Names.Add(notification.Name);
        }
    }

    [Fact]
    public void LoginReplyOfNewPlayerFillsModelsAndOpensRoleCreation()
    {
        using (GameHarness game = new GameHarness())
        {
            Recorder recorder = new Recorder();
            ApplicationFacade.GetInstance().RegisterMediator(recorder);
            int assembled = 0;
            // Counts UserInfoAssmebli_M events; exactly one is expected for a single login reply.
            ModelManager.Instance.AddModelListenner("UserInfoAssmebli_M", e => assembled++);
            game.Enter();
            game.RunUntil(() => game.Find(CreateRole) != null, "role creation");

            PlayerBasicInfoModel player = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
            Assert.True(player.IsInit);
            Assert.Equal(10001, player.getPlayerId());
            // The default reply table has an empty roleInfos list, so there is no main role and
            // role creation opens.
            Assert.Null(ModelManager.Instance.GetModel<RoleModel>().mainRole);
            Assert.Equal(1, assembled);
            Assert.Equal(new[] { "UpdateUserInfo", "UpdateUserStateInfo", "LoginComplete" }, recorder.Names);
            Assert.True(TGameSDK.IsLogined);
            // LoginLayer at x = 10000 is the logged-in position; after logout it goes back to 0.
            Assert.Equal(10000f, GameObject.Find("LoginLayer").transform.position.x);
            Assert.Null(game.Find("Login(Clone)"));
        }
    }

    [Fact]
    public void LoginReplyWithRoleOpensMainScreen()
    {
        // Copies the harness reply table to a temp file and replaces the empty roleInfos with one
        // level-3 role named Old, so the login reply carries an existing role.
        string table = Path.GetTempFileName();
        File.WriteAllText(table, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.txt"))
            .Replace("\"roleInfos\":[],", "\"roleInfos\":[{\"roleId\":7,\"itemId\":1,\"name\":\"Old\",\"type\":1,\"prof\":1,\"level\":3}],"));
        using (GameHarness game = new GameHarness(table))
        {
            game.Enter();
            game.RunUntil(() => game.Find("MainContain(Clone)") != null, "main screen");
            game.Frames(2);

            Assert.Equal("Old", ModelManager.Instance.GetModel<RoleModel>().RoleInfos[0].name);
            Assert.Equal("Old", game.Text("MainContain(Clone)/MainContain/Content1/MainPageView(Clone)/Head_buttons/Name/Label"));
            Assert.Null(game.Find(CreateRole));
        }
        // The table is deleted only after the harness given this path has been disposed.
        File.Delete(table);
    }

    [Fact]
    public void CreatingRoleNeedsProfessionThenSendsItAndReachesMainScreen()
    {
        using (GameHarness game = new GameHarness())
        {
            game.Enter();
            game.RunUntil(() => game.Find(CreateRole) != null, "role creation");
            game.Frames(1);
            Assert.Equal(DataManager.Instance.parseLanSymbol("@FirstGameNotice"), game.Text("PublicNotice(Clone)/Content"));

            game.Click(CreateRole + "/CreateButton");
            // With no profession chosen, the create button must send no PROTO_ROLE_CREATE within
            // the 300 wait.
            Assert.Null(game.Server.WaitFor((int)Opcode.PROTO_ROLE_CREATE, 300));

            // Child 2 of Container selects profession 2. This sets the description and job labels,
            // and later gives roleItemId 2.
            game.Click(CreateRole + "/Container/2");
            Assert.Equal(DataManager.Instance.parseLanSymbol("@DescriptionJob2"), game.Text(CreateRole + "/Container/DesLabel/Describe"));
            Assert.Equal(DataManager.Instance.parseLanSymbol("@JobKey2"), game.Text(CreateRole + "/Container/DesLabel/Word"));
            string name = game.Text(CreateRole + "/NameLabel/Label");
            // The name is random but always has three parts (surname, element, animal) from these
            // fixed sets, joined by dots.
            Assert.Matches("^[赵钱孙李周吴]\\.[云风雪月]\\.[龙虎豹鹰]$", name);

            game.Click(CreateRole + "/CreateButton");
            HPRoleCreate create = game.Sent<HPRoleCreate>((int)Opcode.PROTO_ROLE_CREATE);
            Assert.Equal(2, create.roleItemId);
            Assert.Equal(name, create.roleName);
            game.RunUntil(() => game.Find("MainContain(Clone)") != null, "main screen");
            Assert.Null(game.Find(CreateRole));
            Assert.Null(game.Find("Loading(Clone)"));
            Assert.Equal(name, ModelManager.Instance.GetModel<RoleModel>().mainRole.name);
        }
    }

    [Fact]
    public void TakenNameShowsNoticeAndKeepsRoleCreation()
    {
        using (GameHarness game = new GameHarness())
        {
            game.Enter();
            game.RunUntil(() => game.Find(CreateRole) != null, "role creation");
            // A CODE_EXIST status pushed with no request stands for a taken name. The notice must
            // appear while the creation panel stays open.
            HPRoleCreateRet taken = new HPRoleCreateRet();
            taken.status = (int)Opcode.CODE_EXIST;
            game.Server.Push((int)Opcode.PROTO_ROLE_CREATE_RET, taken);

            game.RunUntil(() => game.Text(Notice) == DataManager.Instance.parseLanSymbol("@NameAlreadyExists"), "name notice");
            Assert.NotNull(game.Find(CreateRole));
        }
    }

    [Fact]
    public void LogoutFromAccountRebuildsSceneZeroOnce()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            game.Click("MainContain(Clone)/MainContain/Content1/MainPageView(Clone)/Head_buttons/buttons_s/Account");
            game.Click("AccountView(Clone)/Buttons/Logout");
            game.RunUntil(() => game.Find(GameHarness.ServerItemPath) != null, "login again");
            Assert.NotNull(game.Find("ServerList(Clone)/Container/lastLoginList/serverScroller/Grid/ServerItem(Clone)"));

            Assert.False(TGameSDK.IsLogined);
            Assert.False(PacketManager.getInstance().IsConnected);
            Assert.Null(game.Find("MainContain(Clone)"));
            Assert.Equal(0f, GameObject.Find("LoginLayer").transform.position.x);
            GameObject startup = GameObject.Find("Startup");

            // A second SDK logout callback after the player is back at login must not rebuild
            // scene zero again. Startup staying the same object shows that it was not rebuilt.
            TGameSDK.TGameSDKCallBackInc.Logout();
            game.Frames(2);
            Assert.True(startup == GameObject.Find("Startup"));

            // The same account still has no role, so a new login reaches role creation again.
            game.Enter();
            game.RunUntil(() => ModelManager.Instance.GetModel<PlayerBasicInfoModel>().IsInit, "login reply");
            Assert.NotNull(game.Find("CreateRoleContent(Clone)"));
        }
    }

    [Fact]
    public void PhoneSdkLoginFillsTokenAndSendsTokenFormPayAnswersUnpaid()
    {
        using (GameHarness game = new GameHarness())
        {
            game.Frames(1);
            // loginTGameSDK fills the token and partner id from PhoneSdk, and exactly one sign-in
            // request may carry that openid.
            TGameSDK.loginTGameSDK();

            Assert.Equal(PhoneSdk.OpenId, TGameSDK.TokenNode["openid"]);
            Assert.Equal(PhoneSdk.PartnerId, TGameSDK.PartnerId);
            game.RunUntil(() => game.SignIn.Requests.FindAll(r => r.Value.Contains("\"openid\":\"" + PhoneSdk.OpenId + "\"")).Count == 1, "token form");

            // Each buy call appends its answer to the notice. With AnswerPaid false the first
            // answer is failure; once it is set, the label holds both answers joined by a newline.
            TGameSDK.buyTGameSDK("6", "1", "6", "url", "{}");
            Assert.Equal("支付失败", game.Text(Notice));
            PhoneSdk.AnswerPaid = true;
            TGameSDK.buyTGameSDK("6", "1", "6", "url", "{}");
            Assert.Equal("支付失败\n支付成功", game.Text(Notice));
        }
    }
}
