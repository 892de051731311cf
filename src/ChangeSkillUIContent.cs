/*
 * Shows a popup where the main role picks which learned skills to carry in one skill slot, then
 * sends the choice. show reads the slot limit, slot type and already-chosen count from its params,
 * subscribes to SKILL_CHANGE_SELECT and builds one SkillItem row per learned skill, reusing rows
 * already in itemList. Each selection event moves the hasOpenNum counter within 0..skillNum and
 * then re-applies the lock state to every row. onSaveBtnClick gathers the toggled rows into an
 * HPSkillCarry packet and closes the popup, and hide unsubscribes and drops the row list.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using netProto;

public class ChangeSkillUIContent : KUIContent
{
    /// <summary>
    /// Rows under skillGrid; row i shows the i-th learned skill, and i is also the index that
    /// selection events carry back.
    /// </summary>
    List<SkillItem> itemList;
    public GameObject skillGrid;
    public GameObject skillItemObj;
    public UIPanel scrollPanel;

    /// <summary>
    /// Maximum number of skills that can be chosen for this slot.
    /// </summary>
    private int skillNum;
    /// <summary>
    /// SkillType value of the slot being edited; it is also sent as skillBagId on save.
    /// </summary>
    private int skillType;
    /// <summary>
    /// Number of skills currently chosen; onChangeSkillSelect keeps it between 0 and skillNum.
    /// </summary>
    private int hasOpenNum;

    UILabel changeDesc;
    RoleModel rolemodel;

    public ChangeSkillUIContent() { }

    void Awake()
    {
        base.Awake();
        changeDesc = transform.Find("Container/Desc").GetComponent<UILabel>();
    }

    public override void show(Params param)
    {
        base.show(param);

        if (itemList == null)
        {
            itemList = new List<SkillItem>();
        }
        // The key strings must match the ones the caller sets, including the spelling "skiltype".
        skillNum = (int)param.Get("skillnum");
        skillType = (int)param.Get("skiltype");
        hasOpenNum = (int)param.Get("hasopennum");
        // Paired with the RemoveEventListener in hide.
        ModelManager.Instance.kDispatcher.AddEventListener(SkillCommand.SKILL_CHANGE_SELECT, onChangeSkillSelect);
        init();
    }

    public override void hide()
    {
        ModelManager.Instance.kDispatcher.RemoveEventListener(SkillCommand.SKILL_CHANGE_SELECT, onChangeSkillSelect);
        // show allocates a new list afterwards, so the next init creates new row objects instead
        // of reusing these.
        itemList.Clear();
        itemList = null;
    }

    private void init()
    {
        SkillModel pModel = ModelManager.Instance.GetModel<SkillModel>();
        rolemodel = ModelManager.Instance.GetModel<RoleModel>();

        // Every skill the main role owns; one row is built per entry.
        List<Skill.SkillInfo> currentskillItemList = pModel.getSkilsByRoleId(rolemodel.mainRole.roleId);
        List<int> equitSkillList = null;

        // Equipped ids for a slot are stored in SkillModel under the slot prefix from
        // SkillCommand._PRE joined with the role id; for example, prefix "s1" and roleId 1001 give
        // the key "s11001".
        switch (skillType)
        {
            case (int)SkillType.zhudong:
                equitSkillList = pModel.getSkillsByRoleId(SkillCommand._PRE[(int)SkillType.zhudong] + rolemodel.mainRole.roleId);
                break;
            case (int)SkillType.beidong1:
                equitSkillList = pModel.getSkillsByRoleId(SkillCommand._PRE[(int)SkillType.beidong1] + rolemodel.mainRole.roleId);
                break;
            case (int)SkillType.beidong2:
                equitSkillList = pModel.getSkillsByRoleId(SkillCommand._PRE[(int)SkillType.beidong2] + rolemodel.mainRole.roleId);
                break;
        }

        SkillItem skillItem;
        GameObject obj;
        // Rows up to the existing count are reused; any beyond it are instantiated from
        // skillItemObj and named by their index.
        int currentItemNum = currentskillItemList.Count;
        int itemListCount = itemList.Count;
        for (int i = 0; i < currentItemNum; i++)
        {
            if (i < itemListCount)
            {
                skillItem = itemList[i];
            }
            else
            {
                obj = NGUITools.AddChild(skillGrid.gameObject, skillItemObj);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.name = i.ToString();

                skillItem = obj.GetComponent<SkillItem>();
                itemList.Add(skillItem);
            }

            // A row starts checked when its skill id appears in the slot's equipped list.
            bool isChange = false;
            for (int j = 0; j < equitSkillList.Count; j++)
            {
                if (currentskillItemList[i].id == equitSkillList[j])
                {
                    isChange = true;
                    break;
                }
            }
           
            skillItem.initChangeSkillData(currentskillItemList[i], isChange, rolemodel.mainRole.level, i);
            // When the chosen count already equals the limit, every row gets false as the first
            // argument; otherwise every row gets true.
            if (hasOpenNum == skillNum)
            {
                skillItem.setChangeItemStatus(false, true);
            }
            else
            {
                skillItem.setChangeItemStatus(true, true);
            }
        }

        // The label reports the role level and how many skills are currently equipped in this
        // slot.
        changeDesc.text = "人物等级LV" + rolemodel.mainRole.level + "可以装备" + equitSkillList.Count + "个技能";

        // If nothing is equipped in the slot, a notice says skill changing opens at level 5 and
        // the popup closes straight away.
        if(equitSkillList.Count==0)
        {
            NoticeManager.Instance.PushNoticeList(new List<string>{"5级开启更换技能！"});
            onClose();
        }

        // Keeps the scroll panel drawn one depth above this popup's own panel.
        scrollPanel.depth = transform.GetComponent<UIPanel>().depth + 1;
    }

    /// <summary>
    /// The event data carries the row index and the new toggle state. Selecting counts up only
    /// while below skillNum, and deselecting counts down only while above 0; outside those bounds
    /// the clicked row is left unchanged. For example, with skillNum 2 and hasOpenNum 1, a select
    /// raises the count to 2 and the loop below then passes false to every row.
    /// </summary>
    private void onChangeSkillSelect(KBaseEvent<string, KEventArgs> args)
    {
        int index = (int)args.data.Get("index");
        bool status = (bool)args.data.Get("status");
        if (status)
        {
            if (hasOpenNum < skillNum)
            {
                hasOpenNum++;
                itemList[index].setChangeItemStatus(status, false);
            }
        }
        else
        {
            if (hasOpenNum > 0)
            {
                hasOpenNum--;
                itemList[index].setChangeItemStatus(status, false);
            }
        }

        // Re-applies the same lock rule that init uses, now with the updated count.
        int itemCount = itemList.Count;
        for (int i = 0; i < itemCount; i++)
        {
            if (hasOpenNum == skillNum)
            {
                itemList[i].setChangeItemStatus(false, true);
            }
            else
            {
                itemList[i].setChangeItemStatus(true, true);
            }
        }
    }

    /// <summary>
    /// Sends the ids of every row whose changeToggle is set, together with the role id and slot
    /// type, as protocol 4001, then closes without waiting for a reply.
    /// </summary>
    public void onSaveBtnClick()
    {
        int itemCount = itemList.Count;
        Skill.HPSkillCarry hpSkill = new Skill.HPSkillCarry();
        for(int i = 0; i<itemCount; i++)
        {
            if (itemList[i].changeToggle)
            {
                hpSkill.skillId.Add(itemList[i].skillInfo.id);
            }
        }
        hpSkill.roleId = rolemodel.mainRole.roleId;
        hpSkill.skillBagId = skillType;
        PacketManager.getInstance().sendProto(4001, hpSkill);

        onClose();
    }

    public void onClose()
    {
        UIManager.Instance.HidePop(this.gameObject, true);
    }
}
