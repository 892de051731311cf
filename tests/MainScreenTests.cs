/*
 * Drives the main screen through a GameHarness that enters the game, clicks UI paths, pushes
 * server packets and reads back labels, badges and sent messages. The path constants build the
 * object paths each test clicks and checks. Helpers send facade notifications, resolve language
 * keys, reach the shared player info and check dispatcher listeners. Each test opens its own
 * harness in a using block, sets model fields or PlayerPrefs before the UI reads them, then
 * asserts on the resulting objects and outgoing messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Consume;
using Equip;
using Mission;
using Player;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

public class MainScreenTests
{
    private const string Main = "MainContain(Clone)/MainContain/";
    private const string Tabs = Main + "FootMenu/buttons/";
    private const string Page = Main + "Content1/MainPageView(Clone)/";
    private const string Heads = Page + "Head_buttons/";
    private const string Btns = Heads + "buttons_s/";
    private const string Account = "AccountView(Clone)/";
    private const string Tip = "TipPanel(Clone)/";
    private const string Hook = "HookSetting(Clone)/";

    /// <summary>
    /// Records the name of each HideMap, HideEliteView and ShowChatView notification it receives.
    /// Its constructor registers it with the facade, so a test gets recordings from the moment it
    /// creates one.
    /// </summary>
    private class Heard : Mediator
    {
        public readonly List<string> Names = new List<string>();

        public Heard() : base("Heard")
        {
            ApplicationFacade.GetInstance().RegisterMediator(this);
        }

        public override IList<string> ListNotificationInterests()
        {
            return new[] { "HideMap", "HideEliteView", "ShowChatView" };
        }

        public override void HandleNotification(INotification notification)
        {
            Names.Add(notification.Name);
        }
    }

    /// <summary>
    /// Resolves a language key through DataManager, so assertions compare against the same
    /// localized text the UI uses.
    /// </summary>
    private static string Lang(string key)
    {
        return DataManager.Instance.parseLanSymbol(key);
    }

    /// <summary>
    /// Reads the shared PlayerInfo on every access, so a test's field writes reach the UI the next
    /// time a view refreshes.
    /// </summary>
    private static PlayerInfo Info
    {
        get { return ModelManager.Instance.GetModel<PlayerBasicInfoModel>().PlayerInfoData; }
    }

    /// <summary>
    /// Asks MainContainMediator to switch content by numeric ID, the same way a tab tap does but
    /// without touching the tab buttons.
    /// </summary>
    private static void Change(int id)
    {
        Params body = new Params();
        body.Set("ID", id);
        ApplicationFacade.GetInstance().SendNotification(MainContainMediator.CHANGE_SCENE, body);
    }

    private static GameHarness Enter()
    {
        GameHarness game = new GameHarness();
        game.EnterMainScreen();
        return game;
    }

    /// <summary>
    /// Builds a CallBack delegate for the named method on the target and asks the dispatcher
    /// whether that listener is registered. Delegate.CreateDelegate throws if the method is missing
    /// or its signature does not match CallBack.
    /// </summary>
    private static bool Listens(string type, object target, string method)
    {
        return ModelManager.Instance.kDispatcher.HasEventListener(type, (KEventDispatcher<string>.CallBack)Delegate.CreateDelegate(typeof(KEventDispatcher<string>.CallBack), target, method));
    }

    /// <summary>
    /// Opens the account popup from the header, then taps one of its buttons.
    /// </summary>
    private static void OpenFromAccount(GameHarness game, string button)
    {
        game.Click(Btns + "Account");
        game.Click(Account + "Buttons/" + button);
    }

    /// <summary>
    /// Returns to the main page tab first so the page buttons exist, then taps the given path under
    /// the page.
    /// </summary>
    private static void Shortcut(GameHarness game, string button)
    {
        game.Click(Tabs + "Tab1");
        game.Click(Page + button);
    }

    [Fact]
    public void TabsBuildOnceSwitchByIdAndBattleTapHidesMap()
    {
        using (GameHarness game = Enter())
        {
            Heard heard = new Heard();
            // Switching to tab 8 builds its content and removes Content1.
            game.Click(Tabs + "Tab8");
            Assert.NotNull(game.Find(Main + "Content8/Shop(Clone)"));
            Assert.Null(game.Find(Main + "Content1"));

            Change(12);
            // ID 99 has no content, so Content12 must still be the one shown. Neither switch may
            // raise any of the recorded notifications.
            Change(99);
            Assert.NotNull(game.Find(Main + "Content12/Ranking View(Clone)"));
            Assert.Empty(heard.Names);

            Assert.NotNull(game.Find(Tabs + "Tab2/new_mc"));
            Change(2);
            // Switching to the battle tab raises HideMap then HideEliteView, clears the tab's
            // badge and shows the intro tip.
            Assert.Equal(new[] { "HideMap", "HideEliteView" }, heard.Names);
            Assert.Null(game.Find(Tabs + "Tab2/new_mc"));
            Assert.Equal(Lang("@GamePlayIntroTitle"), game.Text(Tip + "Title"));
            game.Click(Tabs + "Tab2");
            // Tapping the battle tab again raises the same two notifications, so the count goes
            // from 2 to 4.
            Assert.Equal(4, heard.Names.Count);

            // At the player's starting level this button only shows a notice.
            game.Click(Main + "Button6");
            Assert.Equal(Lang("@MercenaryLevelNotEnough"), game.Text("Notice(Clone)/Label"));
        }
    }

    [Fact]
    public void BadgesFollowNewEquipmentAndFullBag()
    {
        using (GameHarness game = Enter())
        {
            EquipModel equips = ModelManager.Instance.GetModel<EquipModel>();
            // With room for 2, pushing 3 pieces fills the bag, which the Tab4 badge reports.
            Info.equipBagSize = 2;
            HPEquipInfoSync sync = new HPEquipInfoSync();
            sync.equipInfos.AddRange(new[] { new EquipInfo { id = 1, equipId = 20101 }, new EquipInfo { id = 2, equipId = 20102 }, new EquipInfo { id = 3, equipId = 20102 } });
            game.Server.Push((int)Opcode.EQUIP_INFO_SYNC, sync);
            game.RunUntil(() => game.Find(Tabs + "Tab4/Full_mc") != null, "bag full");
            // Mercenary 2 wears equipment 1, so that piece is in use while the check runs.
            RoleInfo mercenary = new RoleInfo { roleId = 2, type = 2, equips = { new RoleEquip { part = 1, equipId = 1 } } };
            ModelManager.Instance.GetModel<RoleModel>().AddRoleInfo(mercenary);

            equips.CheckNewEquip();
            Assert.NotNull(game.Find(Tabs + "Tab3/new_mc"));
            Assert.Null(game.Find(Main + "Button6/new_mc"));
            // Removing the worn piece lets the next check badge Button6, and a second mercenary
            // wearing piece 2 keeps the badge.
            equips.removeEquip(1);
            equips.CheckNewEquip();
            Assert.NotNull(game.Find(Main + "Button6/new_mc"));
            ModelManager.Instance.GetModel<RoleModel>().AddRoleInfo(new RoleInfo { roleId = 3, type = 2, equips = { new RoleEquip { part = 1, equipId = 2 } } });
            equips.CheckNewEquip();
            Assert.NotNull(game.Find(Main + "Button6/new_mc"));

            Assert.NotNull(game.Find(Tabs + "Tab4/Full_mc"));
            // Swapping out a piece and forcing a bag refresh drops the count to 2 of 2; the full
            // badge must then disappear.
            equips.swapEquip(2);
            ModelManager.Instance.Dispach("RefreshEquipBagShow");
            Assert.Null(game.Find(Tabs + "Tab4/Full_mc"));
        }
    }

    [Fact]
    public void HeaderFollowsAttributeMissionAndMailEvents()
    {
        using (GameHarness game = Enter())
        {
            // Each field needs its Specified flag set or protobuf-net leaves it out of the
            // message.
            SyncAttrInfo attr = new SyncAttrInfo { gold = 600, goldSpecified = true, level = 2, levelSpecified = true, exp = 100, expSpecified = true };
            game.Server.Push((int)Opcode.CONSUME_INFO, new HPConsumeInfo { attrInfo = attr });
            game.RunUntil(() => game.Text(Heads + "info2/levelLabel") == "等级：2级", "refresh");
            // The gold value is shown in the label under the diamond object.
            Assert.Equal("600", game.Text(Heads + "info2/diamond/Sprite/Label"));
            Assert.Equal(0.25f, game.Find(Heads + "info2/exp/bg").GetComponent<UISlider>().value);

            HPMissionListS missions = new HPMissionListS();
            missions.infos.Add(new HPMissionInfo());
            // Only the second mission has tag set, so the gift badge follows that entry. Pushing
            // the list again without it must clear the badge.
            missions.infos.Add(new HPMissionInfo { tag = true });
            game.Server.Push((int)Opcode.MISSION_LIST, missions);
            game.RunUntil(() => game.Find(Btns + "Gift/new_mc") != null, "gift");
            missions.infos.RemoveAt(1);
            game.Server.Push((int)Opcode.MISSION_LIST, missions);
            game.RunUntil(() => game.Find(Btns + "Gift/new_mc") == null, "gift off");

            // A refresh with no mail must leave the mail badge hidden.
            ModelManager.Instance.Dispach(MailModel.MAIL_REFRESH);
            Assert.Null(game.Find(Btns + "youjian/new_mc"));
        }
    }

    [Fact]
    public void ShortcutsOpenPopupsAndTabs()
    {
        using (GameHarness game = Enter())
        {
            Heard heard = new Heard();
            // Pairs of button path and the popup it opens. The first four buttons sit under
            // Head_buttons, so the i < 8 test adds that prefix for indices 0 to 6 and leaves the
            // Ronglian entry at index 8 without it.
            string[] popups = { "buttons_s/youjian", "MailView", "buttons_s/Gift", "DailyGiftUI", "buttons_s/Activity", "ActivityMain",
                "buttons_s/Recharge", "RechargeView", "middle_buttons/Ronglian", "SmeltView" };
            for (int i = 0; i < popups.Length; i += 2)
            {
                Shortcut(game, (i < 8 ? "Head_buttons/" : string.Empty) + popups[i]);
                Assert.NotNull(game.Find(popups[i + 1] + "(Clone)"));
            }

            // With the starting fight value the arena button only shows a notice. Setting fight to
            // 1000 lets the arena tab open.
            Shortcut(game, "middle_buttons/Arena");
            Assert.Equal(Lang("@AreaFightValue"), game.Text("Notice(Clone)/Label"));
            ModelManager.Instance.GetModel<RoleModel>().mainRole.fight = 1000;
            // Pairs of page button and the content object it must build. The Chat button opens the
            // battle content and also raises ShowChatView.
            string[] tabs = { "Arena", "Content11/Arena View", "Shop", "Content8/Shop", "teamwork", "Content13/TeamWorkMain",
                "Ranking", "Content12/Ranking View", "Chat", "Content2/Battle View" };
            for (int i = 0; i < tabs.Length; i += 2)
            {
                Shortcut(game, "middle_buttons/" + tabs[i]);
                Assert.NotNull(game.Find(Main + tabs[i + 1] + "(Clone)"));
            }
            Assert.Contains("ShowChatView", heard.Names);

            Shortcut(game, "middle_buttons/Alliance");
            // The alliance button sends message 9020 instead of opening a view.
            Assert.NotNull(game.Sent<Alliance.HPAllianceEnterC>(9020));
        }
    }

    [Fact]
    public void HintsShowUntilPlayersFirstTap()
    {
        // Runs the harness on a copy of replies.txt where each "level":1 entry becomes "level":5,
        // then deletes the copy after the harness is disposed.
        string table = Path.GetTempFileName();
        File.WriteAllText(table, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.txt")).Replace("\"level\":1,", "\"level\":5,"));
        using (GameHarness game = new GameHarness(table))
        {
            // The stored values must be in place before entering. 10001 is the value a tap writes,
            // so the notice counts as already tapped; 42 does not match, so the smelt badge stays.
            PlayerPrefs.SetString("FirstClickNotice", "10001");
            PlayerPrefs.SetString("FirstClickSmelt", "42");
            game.EnterMainScreen();
            Assert.Null(game.Find(Btns + "PublicNoticeBtn/new_mc"));
            Assert.NotNull(game.Find(Page + "middle_buttons/Ronglian/new_mc"));
            Assert.NotNull(game.Find(Tabs + "Tab5/new_mc"));

            game.Click(Tabs + "Tab5");
            Assert.Null(game.Find(Tabs + "Tab5/new_mc"));
            // The first tap on tab 5 stores 10001, hides the badge and shows the skill intro.
            Assert.Equal("10001", PlayerPrefs.GetString("FirstClickSkillButton"));
            Assert.Equal(Lang("@SkillIntroContent"), game.Text(Tip + "Text"));
            game.Click(Tip + "OKButton");
            game.Click(Tabs + "Tab1");
            // After the tip is closed, a second visit to tab 5 must not show it again.
            game.Click(Tabs + "Tab5");
            Assert.Null(game.Find("TipPanel(Clone)"));
        }
        File.Delete(table);
    }

    [Fact]
    public void TipPanelCancelOnlyOnConfirmOkRunsDelegate()
    {
        // Runs without entering the main screen; one frame lets the harness start before
        // notifications are sent.
        using (GameHarness game = new GameHarness())
        {
            game.Frames(1);
            int ran = 0;
            Params confirm = new Params();
            confirm.Set("title", "T");
            confirm.Set("onOKButtonClick", (TipPanel.OKButtoClickDelegate)(() => ran++));
            ApplicationFacade.GetInstance().SendNotification("ShowConfirmPanel", confirm);
            Assert.Equal("T", game.Text(Tip + "Title"));
            // Cancel must close the panel without calling the delegate, so after Cancel then OK
            // the counter is 1.
            game.Click(Tip + "CancelButton");
            ApplicationFacade.GetInstance().SendNotification("ShowConfirmPanel", confirm);
            game.Click(Tip + "OKButton");
            Assert.Equal(1, ran);
            Assert.Null(game.Find("TipPanel(Clone)"));

            Params alert = new Params();
            alert.Set("text", "Y");
            // An alert takes only text, gets the default hint title and has no cancel button.
            ApplicationFacade.GetInstance().SendNotification("ShowAlert", alert);
            Assert.Equal(Lang("@HintTitle"), game.Text(Tip + "Title"));
            Assert.Null(game.Find(Tip + "CancelButton"));
        }
    }

    [Fact]
    public void PublicNoticeFetchesFirstNotice()
    {
        using (GameHarness game = Enter())
        {
            // The notice popup is shown on entry, so it is closed first; the button tap must
            // reopen it without a tip panel.
            game.Click("PublicNotice(Clone)/CloseButton");
            game.Click(Btns + "PublicNoticeBtn");
            Assert.Null(game.Find(Btns + "PublicNoticeBtn/new_mc"));
            Assert.Null(game.Find("TipPanel(Clone)"));
            // The content arrives from the sign-in service later, so the test waits for it before
            // checking the title.
            game.RunUntil(() => game.Text("PublicNotice(Clone)/Content") == game.SignIn.NoticeText, "notice");
            Assert.Equal(game.SignIn.NoticeTitle, game.Text("PublicNotice(Clone)/Title"));
        }
    }

    [Fact]
    public void AccountShowsRoleRedrawsAndSendsSignature()
    {
        using (GameHarness game = Enter())
        {
            // Title 3 adds colored title text after the name. Title 0 leaves only the name and
            // four spaces after the REFLASH event.
            Info.titleId = 3;
            Info.signature = "S";
            game.Click(Btns + "Account");
            string name = ModelManager.Instance.GetModel<RoleModel>().mainRole.name;
            Assert.Equal(name + "    [ffab00]威震天下", game.Text(Account + "RoleInfo/Name"));
            Assert.Equal("S", game.Text(Account + "RoleInfo/Signature"));
            Assert.Equal("我的ID：10001\n职    业：战士\n等    级：1级\n经    验：0/100\nVIP等级：1", game.Text(Account + "RoleInfo/Label"));
            game.Click(Account + "Buttons/Tips");
            game.Click(Account + "AccountTips/CloseButton");
            Assert.Null(game.Find(Account + "AccountTips"));

            Info.titleId = 0;
            Info.vipLevel = 2;
            ModelManager.Instance.Dispach(AccountUIContent.REFLASH);
            Assert.Equal(name + "    ", game.Text(Account + "RoleInfo/Name"));
            Assert.Equal("VIP 2", game.Text(Account + "RoleInfo/VipLv"));

            game.Click(Account + "Buttons/Signature");
            // Host.Type enters the text into the input before OK reads it. OK sends message 6011
            // and closes the popup; the label only changes once the reply arrives, hence the wait.
            Host.Type("ChangeSigin(Clone)/txt/Input", "你好");
            game.Click("ChangeSigin(Clone)/OKButton");
            Assert.Equal("你好", game.Sent<HPChangeSignature>(6011).signature);
            Assert.Null(game.Find("ChangeSigin(Clone)"));
            game.RunUntil(() => game.Text(Account + "RoleInfo/Signature") == "你好", "128");
        }
    }

    [Fact]
    public void TitlesSortEarnedFirstThenByType()
    {
        using (GameHarness game = Enter())
        {
            // The player owns titles 1 and 2 and has 1 chosen. The expected order puts these two
            // first, 2 before 1, then unowned 3 and 17.
            Info.titles.AddRange(new[] { 1, 2 });
            Info.titleId = 1;
            OpenFromAccount(game, "Title");
            changeTitleItem[] items = game.Find("ChangeTitle(Clone)/ScrollView/Grid").GetComponentsInChildren<changeTitleItem>();
            // Lists the IDs whose tick is visible, read again on each call.
            Func<int[]> ticked = () => items.Where(i => i.selectBtn.gameObject.activeSelf).Select(i => i.GetData().id).ToArray();
            Assert.Equal(new[] { 2, 1, 3, 17 }, items.Take(4).Select(i => i.GetData().id));
            Assert.Equal(new[] { true, true, false, false }, items.Take(4).Select(i => i.select.gameObject.activeSelf));
            Assert.Equal(new[] { 1 }, ticked());

            // Starting from [1], tapping item 0 (title 2) moves the tick to it; tapping it again
            // clears all ticks. Tapping 2 then 1 leaves only 1, so at most one title is ticked.
            items[0].select.SendMessage("OnClick");
            Assert.Equal(new[] { 2 }, ticked());
            items[0].select.SendMessage("OnClick");
            Assert.Empty(ticked());
            items[0].select.SendMessage("OnClick");
            items[1].select.SendMessage("OnClick");
            Assert.Equal(new[] { 1 }, ticked());
            items[0].select.SendMessage("OnClick");
            Assert.Equal(new[] { 2 }, ticked());
            ChangeTitleUIContent popup = game.Find("ChangeTitle(Clone)").GetComponent<ChangeTitleUIContent>();
            // OK must unregister the popup's OnTitleSync listener, store title 2 and send it in
            // message 206.
            game.Click("ChangeTitle(Clone)/OKButton");
            Assert.False(Listens("PLAYERTITLE_SYN_M", popup, "OnTitleSync"));
            Assert.Equal(2, Info.titleId);
            Assert.Equal(2, game.Sent<PlayerTitle.ChooseTitleId>(206).titleId);
        }
    }

    [Fact]
    public void HookSettingSendsRebuiltSellMask()
    {
        using (GameHarness game = Enter())
        {
            // The mask 5 is read as white and blue, so bits 1, 2, 4 and 8 match white, green, blue
            // and purple.
            Info.sellEquip = 5;
            OpenFromAccount(game, "HookSetting");
            string[] sells = { "white", "green", "blue", "purple", "otherPro" };
            Assert.Equal(new[] { true, false, true, false, false }, sells.Select(s => game.Find(Hook + "up/" + s + "/button/Sprite") != null));

            // Toggling white off and purple on gives 4 + 8 = 12, the value sent and later stored
            // from the reply.
            game.Click(Hook + "up/white/button");
            game.Click(Hook + "up/purple/button");
            game.Click(Hook + "down/chatClose");
            game.Click(Hook + "down/musicOpen");
            HookSetting popup = game.Find("HookSetting(Clone)").GetComponent<HookSetting>();
            game.Click(Hook + "OKButton");
            Assert.False(Listens("PlayerStatusCommand", popup, "Reflash"));
            HPSysSetting sent = game.Sent<HPSysSetting>(201);
            // Fields in the order autoSellEquip, chatClose, musicOn, soundOn, showArea, wipeBoss.
            Assert.Equal(new[] { 12, 1, 0, 1, 1, 1 }, new[] { sent.autoSellEquip, sent.chatClose, sent.musicOn, sent.soundOn, sent.showArea, sent.wipeBoss });
            game.RunUntil(() => Info.sellEquip == 12, "202");
            // Reopening the popup rebuilds it from the stored mask 12, so only blue and purple are
            // ticked.
            game.Click(Account + "Buttons/HookSetting");
            Assert.Equal(new[] { false, false, true, true, false }, sells.Select(s => game.Find(Hook + "up/" + s + "/button/Sprite") != null));
            Assert.NotNull(game.Find(Hook + "down/musicOpen/sprite"));
        }
    }

    [Fact]
    public void VipPagesStopAtZeroAndFifteen()
    {
        using (GameHarness game = Enter())
        {
            OpenFromAccount(game, "VIP");
            const string Vip = "VIPContent(Clone)/";
            Assert.Equal("再充值[ffab00]200钻石[ffffff]即可成为[ffab00]VIP2", game.Text(Vip + "midel/VIPLabel1"));
            Assert.Equal(0.6f, game.Find(Vip + "midel/progress/progressBar").transform.localScale.x);
            // The player starts at VIP1. Two Previous taps stop at page 0, and 16 Next taps from 0
            // stop at 15; one Previous then gives 14.
            game.Click(Vip + "down/PreviousButton");
            game.Click(Vip + "down/PreviousButton");
            Assert.Equal("VIP0等级特权", game.Text(Vip + "down/VIPLabel4"));
            for (int i = 0; i < 16; i++)
            {
                game.Click(Vip + "down/NextButton");
            }
            Assert.Equal("VIP15等级特权", game.Text(Vip + "down/VIPLabel4"));
            game.Click(Vip + "down/PreviousButton");
            Assert.Equal("VIP14等级特权", game.Text(Vip + "down/VIPLabel4"));
            game.Click(Vip + "RechargeButton");
            Assert.NotNull(game.Find("RechargeView(Clone)"));

            // At level 15 the popup shows the max-level text and a full bar.
            Info.vipLevel = 15;
            game.Click(Account + "Buttons/VIP");
            Assert.Equal("VIP等级已达到最大等级", game.Text(Vip + "midel/VIPLabel1"));
            Assert.Equal("VIP15", game.Text(Vip + "up/VIPLevel"));
            Assert.Equal(1f, game.Find(Vip + "midel/progress/progressBar").transform.localScale.x);
        }
    }
}
