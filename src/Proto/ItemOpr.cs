// Item operation packets: the item-use request and its reply.
using ProtoBuf;

namespace ItemOpr
{
    [ProtoContract]
    public class HPItemUse
    {
        [ProtoMember(1)]
        public int itemId;
        [ProtoMember(2)]
        public int itemCount;
    }

    /// <summary>
    /// levelUpItemId is the item that the used one became, 0 when it did not level up.
    /// </summary>
    [ProtoContract]
    public class HPItemUseRet
    {
        [ProtoMember(1)]
        public int itemId;
        [ProtoMember(2)]
        public int levelUpItemId;
    }
}
