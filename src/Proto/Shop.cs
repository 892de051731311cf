// Shop packets: shop list, buying items and buying coins.
using System.Collections.Generic;
using ProtoBuf;

namespace Shop
{
    [ProtoContract]
    public class OPShopInfo
    {
        [ProtoMember(1)]
        public int type;
        /// <summary>
        /// itemId is a string here, but an int in ShopItemInfo.
        /// </summary>
        [ProtoMember(2)]
        public string itemId;
    }

    [ProtoContract]
    public class OPShopInfoRet
    {
        [ProtoMember(1)]
        public int type;
        [ProtoMember(2)]
        public int refreshCount;
        /// <summary>
        /// The entries for the requested shop type. The list is empty, not null, when none are
        /// sent.
        /// </summary>
        [ProtoMember(3)]
        public List<ShopItemInfo> shopItems = new List<ShopItemInfo>();
    }

    [ProtoContract]
    public class ShopItemInfo
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int itemId;
        [ProtoMember(3)]
        public int itemType;
        [ProtoMember(4)]
        public int itemCount;
        [ProtoMember(5)]
        public int buyType;
        [ProtoMember(6)]
        public int buyPrice;
        [ProtoMember(7)]
        public int buyDiscont;
    }

    [ProtoContract]
    public class OPBuyCoin
    {
        [ProtoMember(1)]
        public int type;
    }

    [ProtoContract]
    public class OPBuyCoinRet
    {
        [ProtoMember(1)]
        public int coin;
        [ProtoMember(2)]
        public int canBuyNums;
        /// <summary>
        /// The count available and the per-unit price come back together with the new coin total.
        /// </summary>
        [ProtoMember(3)]
        public int coinNums;
        [ProtoMember(4)]
        public int coinPrice;
    }
}
