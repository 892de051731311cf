using UnityEngine;

/// <summary>
/// One skill row of the change-skill popup.
/// </summary>
public class SkillItem : MonoBehaviour
{
    public bool changeToggle;
    public Skill.SkillInfo skillInfo;

    public void initChangeSkillData(Skill.SkillInfo info, bool isChange, int level, int index)
    {
        skillInfo = info;
        changeToggle = isChange;
    }

    public void setChangeItemStatus(bool status, bool isAll)
    {
    }
}
