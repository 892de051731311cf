using System.Collections.Generic;
using Skill;

/// <summary>
/// The skills of each role, and the skills carried per slot type and role ("s1" + role id, ...).
/// </summary>
public class SkillModel : BaseModel
{
    private Dictionary<int, List<SkillInfo>> skills = new Dictionary<int, List<SkillInfo>>();
    private Dictionary<string, List<int>> carried = new Dictionary<string, List<int>>();

    public void addSkill(SkillInfo info)
    {
        List<SkillInfo> list = getSkilsByRoleId(info.roleId);
        // Any entry with the same id is dropped first, so each role holds one entry per skill id
        // and the newest comes last.
        list.RemoveAll(s => s.id == info.id);
        list.Add(info);
    }

    public List<SkillInfo> getSkilsByRoleId(int roleId)
    {
        List<SkillInfo> list;
        // The empty list is stored, so callers get the live list and even a lookup adds a role
        // entry.
        if (!skills.TryGetValue(roleId, out list))
        {
            list = new List<SkillInfo>();
            skills[roleId] = list;
        }
        return list;
    }

    public List<int> getSkillsByRoleId(string key)
    {
        List<int> list;
        // A missing key returns a new list that is not stored, so additions to it are lost.
        return carried.TryGetValue(key, out list) ? list : new List<int>();
    }

    public void updataRoleSkill(string key, List<int> skillIds)
    {
        // The caller's list is kept by reference, so later changes to it show here.
        carried[key] = skillIds;
    }
}
