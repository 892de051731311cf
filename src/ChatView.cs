/// <summary>
/// The chat view: its send button sends the typed text with the chat type of the messages it shows.
/// </summary>
public class ChatView : BaseUIContent
{
    /// <summary>
    /// The chat type of the messages this view shows (an inspector value).
    /// </summary>
    public int chatType;

    public void OnClickSend()
    {
        Params message = new Params();
        message.Set("message", transform.Find("Input").GetComponent<UIInput>().value);
        message.Set("chatType", chatType);
        SendNotification(SendChatMessage.NAME, message);
    }
}
