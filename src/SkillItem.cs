using UnityEngine;

/// <summary>
/// One skill row of the change-skill popup: a tap asks the popup to select or drop the skill.
/// </summary>
public class SkillItem : MonoBehaviour
{
    public bool changeToggle;
    public Skill.SkillInfo skillInfo;
    public UIButton selectButton;
    public GameObject selectMark;

    private int index;

    public void initChangeSkillData(Skill.SkillInfo info, bool isChange, int level, int index)
    {
        skillInfo = info;
        this.index = index;
        setChangeItemStatus(isChange, false);
    }

    /// <summary>
    /// With isAll, status says whether more skills may be selected (a selected row can always be dropped);
    /// else it selects or drops this row.
    /// </summary>
    public void setChangeItemStatus(bool status, bool isAll)
    {
        if (isAll)
        {
            selectButton.isEnabled = status || changeToggle;
        }
        else
        {
            changeToggle = status;
            selectMark.SetActive(status);
        }
    }

    public void OnSelectClick()
    {
        KEventArgs args = new KEventArgs();
        args.Set("index", index);
        args.Set("status", !changeToggle);
        ModelManager.Instance.kDispatcher.Dispach(SkillCommand.SKILL_CHANGE_SELECT, args);
    }
}
