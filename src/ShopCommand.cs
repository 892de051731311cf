/*
 * Handles shop responses by decoding the packet body with protobuf according to its subcode.
 * Subcode 2 stores the item list and refresh count in ShopModel and dispatches SHOP_INFO. Subcode
 * 4 copies the coin-purchase figures into event args for SHOP_GOLDBUY_INFO. Decoding errors are
 * logged and not rethrown.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ProtoBuf;

public class ShopCommand : MacroCommand 
{
    public static string SHOP_INFO = "SHOP_INFO";
    public static string SHOP_GOLDBUY_INFO = "SHOP_GOLDBUY_INFO";

    /// <summary>
    /// Cost shown for the nth manual refresh; ShopUIContent caps the index at 9, so every count
    /// past ten reuses the last entry.
    /// </summary>
    public static int[] REFRESH_COST = { 50, 100, 100, 200, 200, 200, 350, 350, 350, 500 };

    public override void Execute(INotification notification)
	{
		base.Execute(notification);
		Packet packet = notification.Body as Packet;
		System.IO.Stream stream = packet.generateStream();
		int subCode = packet.getSubcode();
        try
        {
            ShopModel pModel = ModelManager.Instance.GetModel<ShopModel>();
            // Adding 10000 forms the full response code; for example, subcode 2 becomes 10002.
            // Codes not listed are ignored.
            switch (10000 + subCode)
            {
                case 10002:
                    Shop.OPShopInfoRet shopInfoRet = Serializer.Deserialize<Shop.OPShopInfoRet>(stream);
                    pModel.setShopList(shopInfoRet.shopItems);
                    pModel.setRefreshCount(shopInfoRet.refreshCount);
                    
                    ModelManager.Instance.kDispatcher.Dispach(SHOP_INFO);
                    break;
                case 10004:
                    Shop.OPBuyCoinRet buyCoinRet = Serializer.Deserialize<Shop.OPBuyCoinRet>(stream);
                    KEventArgs args = new KEventArgs();
                    args.data["coin"] = buyCoinRet.coin;
                    args.data["canBuyNums"] = buyCoinRet.canBuyNums;
                    args.data["coinNums"] = buyCoinRet.coinNums;
                    args.data["coinPrice"] = buyCoinRet.coinPrice;
                    ModelManager.Instance.kDispatcher.Dispach(SHOP_GOLDBUY_INFO, args);
                    break;
            }
        }
        catch (Exception e) { UnityEngine.Debug.LogError(e.ToString()); }
	}
    
}
