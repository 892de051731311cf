/*
 * Decodes the next-battle info packet and, only for battle types 2 and 3, sends the CHALLENGE_BOSS
 * notification carrying the info's name. Every other type is ignored.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.IO;
using ProtoBuf;
using Battle;

public class RequestBattleResponse : BaseBattleCommand
{
	public RequestBattleResponse () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Packet p = notification.Body as Packet;
		Stream stream = p.generateStream ();
		HPBattleNextInfo info = Serializer.Deserialize<HPBattleNextInfo> (stream);
		
		switch (info.battleType)
		{
		case 2:
		case 3:
			SendNotification (BattleNotifications.CHALLENGE_BOSS, info.name);
			break;
		default:
			break;
		}
	}
}
