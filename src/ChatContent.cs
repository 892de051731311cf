using Chat;

/// <summary>
/// Popup with one chat message, Params "chat".
/// </summary>
public class ChatContent : BaseUIContent
{
    public override void show(Params param)
    {
        HPChatMsg chat = (HPChatMsg)param.Get("chat");
        transform.Find("Text").GetComponent<UILabel>().text = chat.playerName + "：" + chat.chatMsg;
    }
}
