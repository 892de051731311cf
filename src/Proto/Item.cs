// Item packets: one owned item and one reward item.
using ProtoBuf;

namespace Item
{
    [ProtoContract]
    public class ItemInfo
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int itemId;
        [ProtoMember(3)]
        public int count;
        [ProtoMember(4)]
        public int exp;
    }

    [ProtoContract]
    public class GameItem
    {
        [ProtoMember(1)]
        public int itemType;
        [ProtoMember(2)]
        public int itemId;
        [ProtoMember(3)]
        public int itemCount;
    }
}
