/*
 * Sends a chat message on opcode 200, using the message text and chat type from the notification's
 * Params. chatType must be stored as a boxed int for the cast.
 */
using UnityEngine;
using PureMVC.Interfaces;
using ProtoBuf;
using Chat;

public class SendChatMessage : BaseCommand
{
	public const string NAME = "SendChatMessage";
	
	public SendChatMessage () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Params p = notification.Body as Params;
		
		HPSendChat send = new HPSendChat ();
		send.chatMsg = p.Get ("message") as string;
		send.chatType = (int)p.Get ("chatType");
		packetManager.sendProto (200, send);
	}
}
