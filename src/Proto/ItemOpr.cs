// Item operation packets: the item-use request.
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
}
