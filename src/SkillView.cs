using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skill tab: a button per skill bag of the main role (Bag1 to Bag3), each opening the change-skill
/// popup for that bag with the number of skills it holds and how many of the role's skills it carries.
/// </summary>
public class SkillView : BaseUIContent
{
    void Awake()
    {
        for (int bag = 1; bag < SkillCommand._PRE.Length; bag++)
        {
            int skillType = bag;
            UIEventListener.Get(transform.Find("Bag" + bag).gameObject).onClick = delegate(GameObject go)
            {
                OnClickBag(skillType);
            };
        }
    }

    private void OnClickBag(int skillType)
    {
        SkillModel model = GetModel<SkillModel>();
        int roleId = GetModel<RoleModel>().mainRole.roleId;
        List<int> carried = model.getSkillsByRoleId(SkillCommand._PRE[skillType] + roleId);
        Params param = new Params();
        param.Set("skiltype", skillType);
        param.Set("skillnum", carried.Count);
        param.Set("hasopennum", model.getSkilsByRoleId(roleId).FindAll(s => carried.Contains(s.id)).Count);
        GameObject popup = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ChangeSkill], false);
        UIManager.Instance.PopUI(popup, param);
    }
}
