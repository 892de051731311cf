/*
 * Shows the battle statistics display through the battle view mediator, and does nothing when that
 * mediator is not registered.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class ShowBattleStat : BaseBattleCommand
{
	public const string NAME = "ShowBattleStat";
	
	public ShowBattleStat () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		
		if (null != battleViewMediator)
		{
			battleViewMediator.ShowBattleStat ();
		}
	}
}
