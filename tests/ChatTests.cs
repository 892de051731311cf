/*
 * Checks chat from the main screen. Pushes from the game server fill ChatModel whether or not the
 * chat window is open. The main page's chat button moves to the second content page and lists the
 * stored messages. Sending puts an HPSendChat packet on the server, and its echo is appended. A
 * single chat packet instead opens a small content panel with that one message.
 */
using Chat;
using Xunit;

public class ChatTests
{
    private const string View = "ChatView(Clone)/Messages";

    /// <summary>
    /// Wraps one message in a push list, the form the chat list handler takes.
    /// </summary>
    private static HPPushChat Push(string name, string text)
    {
        HPPushChat push = new HPPushChat();
        push.chatMsg.Add(new HPChatMsg { playerName = name, chatMsg = text });
        return push;
    }

    [Fact]
    public void ChatShortcutOpensBattleTabAndChatViewWithPushedAndSentMessages()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            // A push before the window exists reaches only the model; the window stays closed.
            game.Server.Push(101, Push("甲", "你好"));
            game.RunUntil(() => ModelManager.Instance.GetModel<ChatModel>().Messages.Count == 1, "chat push");
            Assert.Null(game.Find("ChatView(Clone)"));

            game.Click("MainContain(Clone)/MainContain/Content1/MainPageView(Clone)/middle_buttons/Chat");
            Assert.NotNull(game.Find("MainContain(Clone)/MainContain/Content2"));
            Assert.Null(game.Find("MainContain(Clone)/MainContain/Content1"));
            // Each line is the player name, a full-width colon and the text.
            Assert.Equal("甲：你好", game.Text(View));

            Host.Type("ChatView(Clone)/Input", "大家好");
            game.Click("ChatView(Clone)/SendButton");
            HPSendChat sent = game.Sent<HPSendChat>(200);
            Assert.Equal("大家好", sent.chatMsg);
            Assert.Equal(0, sent.chatType);
            // The sender's own message returns from the server and is shown under 我 rather than
            // the typed name.
            game.RunUntil(() => game.Text(View) == "甲：你好\n我：大家好", "echoed message");

            ApplicationFacade.GetInstance().SendNotification(BattleNotifications.HIDE_CHAT_VIEW);
            game.Frames(1);
            Assert.Null(game.Find("ChatView(Clone)"));
            game.Server.Push(101, Push("乙", "在吗"));
            // Three messages: the first push, the echo and this one. The model keeps collecting
            // while hidden, but the window is not reopened.
            game.RunUntil(() => ModelManager.Instance.GetModel<ChatModel>().Messages.Count == 3, "chat push when closed");
            Assert.Null(game.Find("ChatView(Clone)"));
        }
    }

    [Fact]
    public void ChatMessagePacketPopsChatContentWithTheMessage()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            // Unlike a push list, a lone chat message opens its own content panel.
            game.Server.Push((int)Opcode.PROTO_CHAT_MSG, new HPChatMsg { playerName = "丙", chatMsg = "组队吗" });
            game.RunUntil(() => game.Find("ChatContent(Clone)") != null, "chat content");

            Assert.Equal("丙：组队吗", game.Text("ChatContent(Clone)/Text"));
            game.Click("ChatContent(Clone)/CloseButton");
            Assert.Null(game.Find("ChatContent(Clone)"));
        }
    }
}
