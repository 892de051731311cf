// Item packets: one owned item, the sync of owned items and one reward item.
using System.Collections.Generic;
using ProtoBuf;

namespace Item
{
    [ProtoContract]
    public class ItemInfo
    {
        /// <summary>
        /// The id is an int here, while equipment ids are long.
        /// </summary>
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
    public class HPItemInfoSync
    {
        [ProtoMember(1)]
        public List<ItemInfo> itemInfos = new List<ItemInfo>();
    }

    /// <summary>
    /// Unlike ItemInfo, this carries a type alongside the item id and count.
    /// </summary>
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
