// System packets: the error code.
using ProtoBuf;

namespace SysProtocol
{
    [ProtoContract]
    public class HPErrorCode
    {
        [ProtoMember(1)]
        public int errCode;
    }
}
