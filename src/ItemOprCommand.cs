using ItemOpr;
using ProtoBuf;
using PureMVC.Interfaces;

/// <summary>
/// The item-use reply (3002): an item that leveled up gives LEVEL_UP_SUCCESS with the new item's "ID";
/// one that can level up and did not gives LEVEL_UP_FAIL.
/// </summary>
public class ItemOprCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        Packet packet = notification.Body as Packet;
        HPItemUseRet ret = Serializer.Deserialize<HPItemUseRet>(packet.generateStream());
        if (ret.levelUpItemId > 0)
        {
            KEventArgs args = new KEventArgs();
            args.Set("ID", ret.levelUpItemId);
            modelManager.kDispatcher.Dispach(ItemModel.LEVEL_UP_SUCCESS, args);
        }
        else if (dataManager.GetData<itemData>(ret.itemId).levelUpItem > 0)
        {
            modelManager.kDispatcher.Dispach(ItemModel.LEVEL_UP_FAIL, new KEventArgs());
        }
    }
}
