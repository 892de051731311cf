/*
 * Feeds a serialized shop info reply through the facade as notification 10002 and checks that
 * ShopModel holds its items and refresh count and that SHOP_INFO fired once.
 */
using System.IO;
using Xunit;

public class ShopPacketTests
{
    [Fact]
    public void ShopInfoReplyReachesShopCommandFillsModelAndFiresEvent()
    {
        GameHarness.Reset();
        Shop.OPShopInfoRet reply = new Shop.OPShopInfoRet();
        reply.type = 1;
        reply.refreshCount = 3;
        reply.shopItems.Add(new Shop.ShopItemInfo { id = 1, itemId = 30001 });
        reply.shopItems.Add(new Shop.ShopItemInfo { id = 2, itemId = 40001 });
        MemoryStream body = new MemoryStream();
        ProtoBuf.Serializer.Serialize(body, reply);
        int fired = 0;
        KEventDispatcher<string>.CallBack listener = e => fired++;
        ModelManager.Instance.AddModelListenner(ShopCommand.SHOP_INFO, listener);

        // The listener is removed right after the send so it does not count events in later tests.
        ApplicationFacade.GetInstance().SendNotification("10002", new Packet(10002, body.ToArray()));
        ModelManager.Instance.RemoveModelListener(ShopCommand.SHOP_INFO, listener);

        ShopModel model = ModelManager.Instance.GetModel<ShopModel>();
        Assert.Equal(1, fired);
        Assert.Equal(new[] { 30001, 40001 }, model.getShopItemList().ConvertAll(i => i.itemId));
        Assert.Equal(3, model.refreshCount);
    }
}
