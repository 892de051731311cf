/*
 * Handles an incoming battle-info packet by decoding its body as a protobuf BattleInfo, storing it
 * in the battle model and setting the model's waiting time to 1.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.IO;
using ProtoBuf;
using Battle;

public class BattleInfoSync : BaseBattleCommand
{
	public BattleInfoSync () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Packet p = notification.Body as Packet;
		Stream stream = p.generateStream ();
		Debug.Log ("BattleStream length:" + stream.Length + ", position:" + stream.Position);
		BattleInfo battleInfo = Serializer.Deserialize<BattleInfo> (stream);
		
		if (null == battleInfo)
		{
			return;
		}
		
		// Any battle type other than 1 replaces the stored list, while type 1 entries are appended
		// to whatever is already held.
		if (battleInfo.battleType != 1 && battleModel.NumBattleInfoList () > 0)
		{
			battleModel.ClearBattleInfoList ();
		}
		
		battleModel.AddBattleInfo (battleInfo);
		battleModel.waitingBattleTime = 1;
	}
}
