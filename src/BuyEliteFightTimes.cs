/*
 * Sends a request on opcode 11009 to buy elite fights, with the count fixed at one per request.
 */
using UnityEngine;
using PureMVC.Interfaces;
using Battle;

public class BuyEliteFightTimes : BaseCommand
{
	public const string NAME = "BuyEliteFightTimes";
	
	public BuyEliteFightTimes () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		HPBuyEliteFightTimes req = new HPBuyEliteFightTimes ();
		req.times = 1;
		packetManager.sendProto (11009, req);
	}
}
