// Attribute packets: the list of attribute changes shown as notices.
using System.Collections.Generic;
using ProtoBuf;

namespace Attribute
{
    [ProtoContract]
    public class Attr
    {
        [ProtoMember(1)]
        public int attrId;
        [ProtoMember(2)]
        public int attrValue;
    }

    [ProtoContract]
    public class AttrInfo
    {
        [ProtoMember(1)]
        public List<Attr> attribute = new List<Attr>();
    }
}
