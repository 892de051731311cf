/*
 * Sends a battle request on opcode 204 built from the battleType and battleArgs entries in the
 * notification's Params. It then hides the map view when its mediator is registered.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class RequestBattle : BaseBattleCommand
{
	public const string NAME = "RequestBattle";
	
	public RequestBattle () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Params p = notification.Body as Params;
		
		Battle.HPBattleRequest battleRequest = new Battle.HPBattleRequest ();
		battleRequest.battleType = (int)p.Get ("battleType");
		battleRequest.battleArgs = (int)p.Get ("battleArgs");
		
		PacketManager.getInstance ().sendProto (204, battleRequest);
		
		if (null != mapViewMediator)
		{
			mapViewMediator.HideView ();
		}
	}
}
