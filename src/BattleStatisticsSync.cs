/*
 * Decodes a map-statistics packet and hands it to the battle view mediator. When that mediator is
 * not registered, the decoded data is dropped.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.IO;
using ProtoBuf;
using Battle;

public class BattleStatisticsSync : BaseBattleCommand
{
	public const string NAME = "BattleStatisticsSync";
	
	public BattleStatisticsSync () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Packet p = notification.Body as Packet;
		Stream stream = p.generateStream ();
		HPMapStatisticsSync stat = Serializer.Deserialize<HPMapStatisticsSync> (stream);
		
		if (null != battleViewMediator)
		{
			battleViewMediator.SetBattleStatData (stat);
		}
	}
}
