using System.Collections.Generic;
using Chat;
using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// Opens the chat view on "ShowChatView", closes it on "HideChatView", and fills it with the chat model's
/// messages when it opens and on each message push.
/// </summary>
public class ChatViewCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GameObject view = GameObject.Find("/UI Root/Manager/ChatView(Clone)");
        if (notification.Name == BattleNotifications.HIDE_CHAT_VIEW)
        {
            if (view != null)
            {
                UIManager.Instance.HidePop(view, true);
            }
            return;
        }
        if (view == null)
        {
            if (notification.Name != BattleNotifications.SHOW_CHAT_VIEW)
            {
                return;
            }
            view = assetManager.GetGameObject("UI/Chat/ChatView");
            UIManager.Instance.PopUI(view);
        }
        List<string> lines = new List<string>();
        foreach (HPChatMsg msg in modelManager.GetModel<ChatModel>().Messages)
        {
            lines.Add(msg.playerName + "：" + msg.chatMsg);
        }
        view.transform.Find("Messages").GetComponent<UILabel>().text = string.Join("\n", lines);
    }
}
