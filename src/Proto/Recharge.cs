// Recharge packets: the recharge shop list and one product.
using System.Collections.Generic;
using ProtoBuf;

namespace Recharge
{
    [ProtoContract]
    public class HPRechargeInfoRet
    {
        /// <summary>
        /// The recharge command passes this list as-is under the "items" key.
        /// </summary>
        [ProtoMember(1)]
        public List<ShopItem> items = new List<ShopItem>();
    }

    [ProtoContract]
    public class ShopItem
    {
        [ProtoMember(1)]
        public int id;
        /// <summary>
        /// productId is a string, separate from the int id.
        /// </summary>
        [ProtoMember(2)]
        public string productId;
        [ProtoMember(3)]
        public string name;
        [ProtoMember(4)]
        public int price;
        [ProtoMember(5)]
        public int gold;
    }
}
