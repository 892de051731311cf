// Skill packets: the skill list, carried skills per bag and the carry request.
using System.Collections.Generic;
using ProtoBuf;

namespace Skill
{
    [ProtoContract]
    public class SkillInfo
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int roleId;
    }

    [ProtoContract]
    public class HPSkillInfoSync
    {
        [ProtoMember(1)]
        public List<SkillInfo> skillInfos = new List<SkillInfo>();
    }

    [ProtoContract]
    public class HPSkillInfo
    {
        [ProtoMember(1)]
        public int roleId;
        /// <summary>
        /// There is one list per skill bag, numbered 1 to 3. SkillModel keys carried skills by slot
        /// and role, such as "s1" + role id.
        /// </summary>
        [ProtoMember(2)]
        public List<int> skillId1 = new List<int>();
        [ProtoMember(3)]
        public List<int> skillId2 = new List<int>();
        [ProtoMember(4)]
        public List<int> skillId3 = new List<int>();
    }

    [ProtoContract]
    public class HPSkillCarry
    {
        [ProtoMember(1)]
        public int roleId;
        /// <summary>
        /// This picks the bag that skillId replaces.
        /// </summary>
        [ProtoMember(2)]
        public int skillBagId;
        [ProtoMember(3)]
        public List<int> skillId = new List<int>();
    }
}
