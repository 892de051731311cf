// Role operation packets: the baptize reply.
using ProtoBuf;

namespace RoleOpr
{
    [ProtoContract]
    public class HPRoleBaptizeRet
    {
    }
}
