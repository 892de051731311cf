/*
 * Runs the character-creation screen. Start collects six role toggles, caches the labels, decodes
 * four name pools from name-table entries 1 to 4, and shows a first-game notice. Changing the
 * selection calls ChangeDescribe, which shows the profession's description and keyword text and
 * then calls RandomName to roll a name into the name label. OnCreateRole sends the selected role
 * id and that label's text to the server. Start must run before the other methods, because they
 * all use the lists and labels it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Player;
using UnityEngine;

public class CreateRoleContent : KUIContent
{
    private List<Transform> roleGroup;
    private GameObject nameLabel;
    private UILabel DesLabel;
    private UILabel WordLabel;
    private ArrayList first_name_arr;
    private ArrayList middle_name_arr;
    private ArrayList second_name_arr1;
    private ArrayList second_name_arr2;
    void Start()
    {
        roleGroup = new List<Transform>();
        // The children are looked up as Container/1 through Container/6. GetRoleItem parses these
        // child names as role ids, so they must stay integer names.
        for (int index = 1; index <= 6; index++)
        {
            roleGroup.Add(transform.Find("Container/" + index));
        }

        nameLabel = transform.Find("NameLabel").gameObject;

        DesLabel = transform.Find("Container/DesLabel/Describe").GetComponent<UILabel>();
        WordLabel = transform.Find("Container/DesLabel/Word").GetComponent<UILabel>();

        // Each entry's value is JSON text that must decode to an array, or the cast throws.
        // Entries 1 and 2 supply the first and middle parts. Entries 3 and 4 supply the last part
        // for the two role groups.
        first_name_arr = (ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(1).value.ToString());
        middle_name_arr = (ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(2).value.ToString());
        second_name_arr1 = (ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(3).value.ToString());
        second_name_arr2 = (ArrayList)MiniJSON.MiniJSON.jsonDecode(DataManager.Instance.GetData<nameLibData>(4).value.ToString());
        GameObject go_pub = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.PublicNotice], false);
        Params p = new Params();
        p.Set("text", GetLangValue("@FirstGameNotice"));
        p.Set("title", GetLangValue("@HintTitle"));
        p.Set("TYPE", "1");
        UIManager.Instance.PopUI(go_pub, p);
    }
    public void RandomName()
    {
        int roleItem = GetRoleItem();
        if (roleItem == 0)
        {
            GetComponentInChildrenByName<UILabel>(nameLabel, "Label").text = "请选择职业";
            return;
        }

        string name = string.Empty;
        int max;
        max = first_name_arr.Count;
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count -
        // 1. An empty pool gives Range(0, 0) = 0, and indexing it throws. For example, picks "A",
        // "B" and "C" build "A.B.C".
        name = name + first_name_arr[UnityEngine.Random.Range(0, max)] + ".";
        max = middle_name_arr.Count;
        name = name + middle_name_arr[UnityEngine.Random.Range(0, max)] + ".";

        // Role ids 1 to 3 draw the last part from the third pool. Any other nonzero id, which is 4
        // to 6 here, draws from the fourth pool.
        if(roleItem == 1 || roleItem == 2 || roleItem == 3)
        {
            max = second_name_arr1.Count;
            name += second_name_arr1[UnityEngine.Random.Range(0, max)];
        }
        else
        {
            max = second_name_arr2.Count;
            name += second_name_arr2[UnityEngine.Random.Range(0, max)];
        }

        GetComponentInChildrenByName<UILabel>(nameLabel, "Label").text = name;
    }

    public void OnCreateRole()
    {
        //发包创建角色
        int roleItem = GetRoleItem();

        // The name sent is whatever text the label currently holds, usually the last RandomName
        // result.
        string name = GetComponentInChildrenByName<UILabel>(nameLabel, "Label").text;
        if (roleItem == 0)
        {
            Debug.LogError("请选择职业");
            return;
        }

        if (string.IsNullOrEmpty(name))
        {
            Debug.LogError("姓名不能为空");
            return;
        }

        HPRoleCreate roleVo = new HPRoleCreate();
        roleVo.roleItemId = roleItem;
        roleVo.roleName = name;
        PacketManager.getInstance().sendProto((int)Opcode.PROTO_ROLE_CREATE, roleVo);
    }

    private int GetRoleItem()
    {
        int roleId = 0;
        // Every toggle is scanned and the result is not cut short, so if several are on, the
        // highest-index one wins. If none is on, the result stays 0, which callers treat as "no
        // role chosen".
        for (int i = 0; i < 6; i++)
        {
            Transform trRole = roleGroup[i];

            UIToggle toggle = trRole.GetComponent<UIToggle>();

            if (toggle.value)
            {
                roleId = int.Parse(trRole.name);
            }
        }
        return roleId;
    }

    public void ChangeDescribe()
    {
        int rolerId = GetRoleItem();
        if (rolerId == 0)
        {
            return;
        }

        // The role id selects a roleData row, and that row's prof builds the language keys. For
        // example, prof 2 gives "@DescriptionJob2" and "@JobKey2".
        int roleProfession = DataManager.Instance.GetData<roleData>(rolerId).prof;

        DesLabel.text = DataManager.Instance.parseLanSymbol(
            "@DescriptionJob" + roleProfession);

        WordLabel.text = DataManager.Instance.parseLanSymbol(
            "@JobKey" + roleProfession);

        // A new name is rolled each time the selection changes, so the name matches the chosen
        // pool.
        RandomName();
    }
}
