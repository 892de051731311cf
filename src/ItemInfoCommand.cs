using Item;
using ProtoBuf;
using PureMVC.Interfaces;

/// <summary>
/// The item sync: adds each item to ItemModel, then tells the item views to redraw.
/// </summary>
public class ItemInfoCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        Packet packet = notification.Body as Packet;
        HPItemInfoSync msg = Serializer.Deserialize<HPItemInfoSync>(packet.generateStream());
        ItemModel model = modelManager.GetModel<ItemModel>();
        foreach (ItemInfo item in msg.itemInfos)
        {
            model.addItem(item);
        }
        modelManager.kDispatcher.Dispach(ItemModel.REFRESH_ITEM, new KEventArgs());
    }
}
