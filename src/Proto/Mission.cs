// Mission packets: the mission list and one mission.
using System.Collections.Generic;
using ProtoBuf;

namespace Mission
{
    [ProtoContract]
    public class HPMissionInfo
    {
        [ProtoMember(1)]
        public bool tag;
    }

    [ProtoContract]
    public class HPMissionListS
    {
        [ProtoMember(1)]
        public List<HPMissionInfo> infos = new List<HPMissionInfo>();
    }
}
