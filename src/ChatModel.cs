using System.Collections.Generic;
using Chat;

/// <summary>
/// The chat messages received so far.
/// </summary>
public class ChatModel : BaseModel
{
    public List<HPChatMsg> Messages = new List<HPChatMsg>();

    public void AddMessages(List<HPChatMsg> messages)
    {
        Messages.AddRange(messages);
        ApplicationFacade.GetInstance().SendNotification(ChatNotifications.NEW_MESSAGES_PUSH, messages);
    }
}
