// Player title packets: the chosen title.
using ProtoBuf;

namespace PlayerTitle
{
    [ProtoContract]
    public class ChooseTitleId
    {
        [ProtoMember(1)]
        public int titleId;
    }
}
