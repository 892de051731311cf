/*
 * Sends a sweep-boss request on opcode 11007 for the mapId in the notification's Params, which
 * must hold it as a boxed int.
 */
using UnityEngine;
using PureMVC.Interfaces;
using Battle;

public class SweepBoss : BaseBattleCommand
{
	public const string NAME = "SweepBoss";
	
	public SweepBoss () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Params p = notification.Body as Params;
		HPBossWipe request = new HPBossWipe ();
		request.mapId = (int)p.Get ("mapId");
		packetManager.sendProto (11007, request);
	}
}
