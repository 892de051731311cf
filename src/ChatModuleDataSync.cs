/*
 * Receives chat packets and, for opcode 101, decodes a pushed chat batch and appends its messages
 * to the chat model. The model is fetched from the model manager on each access, and other opcodes
 * are ignored.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.IO;
using ProtoBuf;
using Chat;

public class ChatModuleDataSync : BaseCommand
{
	public ChatModuleDataSync () : base()
	{
	}
	
	private ChatModel chatModel
	{
		get
		{
			return modelManager.GetModel<ChatModel> ();
		}
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Packet p = notification.Body as Packet;
		Stream stream = p.generateStream ();
		int opcode = p.getOpcode ();
		
		switch (opcode)
		{
		case 101:
			ChatMessagesPushHandler (stream);
			break;
		default:
			break;
		}
	}
	
	private void ChatMessagesPushHandler (Stream stream)
	{
		HPPushChat push = Serializer.Deserialize<HPPushChat> (stream);
		chatModel.AddMessages (push.chatMsg);
	}
}
