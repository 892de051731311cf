/*
 * Starts a quick battle on the current map with opcode 11001 while free attempts remain. With none
 * left, it either asks the player to confirm buying one, whose OK callback sends opcode 11003, or
 * shows an alert once the VIP level's purchase allowance is used up.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class ShowQuickBattlePanel : BaseBattleCommand
{
	public const string NAME = "ShowQuickBattlePanel";
	
	public ShowQuickBattlePanel () : base()
	{
	}
	
	/// <summary>
	/// Diamond price of each purchase, indexed by how many have already been bought.
	/// </summary>
	private static int[] costDiamonds = new int[] {30, 50, 50, 90, 90, 120, 120, 150, 150};

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
	
		int remainingTimes = playerInfoModel.GetQuickBattleRemainingTimes ();
		int buyTimes = playerInfoModel.GetQuickBattleBoughtTimes ();
		int vipLev = playerInfoModel.getVipLevel ();
		vipPrivilegeData privilege = dataManager.GetData<vipPrivilegeData> (vipLev);
		// Purchases left equal the VIP allowance minus those already bought. For example, an
		// allowance of 5 with 2 bought leaves 3.
		int buyRestTimes = privilege.buyFastFightTimes - buyTimes;
		Params p = new Params ();
		
		if (remainingTimes <= 0)
		{
			if (buyRestTimes > 0)
			{
				// The index is capped at the last entry. For example, 3 bought costs 90, and 12
				// bought also costs the last price of 150.
				int costDiamond = costDiamonds[buyTimes > costDiamonds.Length-1 ? costDiamonds.Length-1 : buyTimes];
				string tip = GetLangValue ("@FastBuyTimeMsg");
				tip = HTMLTextParser.FillParams (tip, costDiamond.ToString(), vipLev.ToString(), buyRestTimes.ToString());
				
				p.Set ("title", GetLangValue ("@FastBuyTimeTitle"));
				p.Set ("text", tip);
				p.Set ("onOKButtonClick", (TipPanel.OKButtoClickDelegate)OnTipPanelOKButtonClick);
				SendNotification ("ShowConfirmPanel", p);
			}
			else
			{
				p.Set ("text", GetLangValue ("@FastBuyTimeNotEnough"));
				SendNotification ("ShowAlert", p);
			}
		}
		else
		{
			Battle.HPFastBattle req = new Battle.HPFastBattle ();
			req.mapId = playerInfoModel.getCurMapId ();
			packetManager.sendProto (11001, req);
		}
	}
	
	private void OnTipPanelOKButtonClick ()
	{
		Battle.HPFastBattle req = new Battle.HPFastBattle ();
		req.mapId = playerInfoModel.getCurMapId ();
		packetManager.sendProto (11003, req);
	}
}
