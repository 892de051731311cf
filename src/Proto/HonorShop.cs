// Honor shop packets: one shop item and the buy request.
using ProtoBuf;

namespace HonorShop
{
    [ProtoContract]
    public class HonorShopItem
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int itemId;
        [ProtoMember(3)]
        public int costHonor;
    }

    [ProtoContract]
    public class HPHonorBuy
    {
        [ProtoMember(1)]
        public int id;
    }
}
