/*
 * Holds the name string of the new-messages chat notification.
 */
using UnityEngine;

public class ChatNotifications
{
	public const string NEW_MESSAGES_PUSH = "NewMessagesPush";
}
