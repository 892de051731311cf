/*
 * Runs a tabbed main screen in which each footer child "TabN" is paired with a "ContentN"
 * container and with a prefab path in tabKV keyed by tab id (index + 1). Awake registers the
 * mediator, caches the badge objects, builds the tab, toggle and content tables and subscribes to
 * equipment events. ChangeScene only turns a tab's UIToggle on. Toggle scans every tab, creates a
 * tab's view the first time it is on, and keeps lastContent as the one view shown. hide() destroys
 * every container and undoes the listeners and mediator that Awake set up.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainContain : BaseUIContent {
    /// <summary>
    /// Values start at 1 and rise by one, so each value is a tabKV key and, minus one, the index
    /// into tabs, toggles and contents; e.g. BattleId is 2, maps to "Battle/Battle View" and uses
    /// index 1.
    /// </summary>
    public enum SceneType {
        MainPageId = 1,
        BattleId,
        EquipId,
        Bag,
        Skill,
        Mercenary,
        TeamBattleId,
        ShopId,
        AllianceId,
        NoAllianceId,
        ArenaId,
        Ranking,
        TeamBattleMainId,
    };
    /// <summary>
    /// Filled in footer-child order, so index i holds "Tab(i+1)"; hide() clears it, which turns
    /// ChangeScene and Toggle into no-ops.
    /// </summary>
    private List<Transform> tabs;
    /// <summary>
    /// Keyed by the same zero-based index as tabs; each container holds the single view
    /// instantiated into it by Awake or Toggle.
    /// </summary>
    private Dictionary<int, Transform> contents;
    private Dictionary<int, Transform> views;
    /// <summary>
    /// Prefab path suffixes keyed by one-based SceneType value; every load prepends "UI/".
    /// </summary>
    private Dictionary<int, string> tabKV;
    /// <summary>
    /// Zero-based like contents; hide() uses these to detach each toggle before its container is
    /// destroyed.
    /// </summary>
    private Dictionary<int, UIToggle> toggles;

    private Transform buttons;

    private GameObject equipNewMC;
    private GameObject mercenaryNewMC;
    private GameObject bagFullMc;
    private GameObject fightMC;
    private GameObject battleButton;
    private GameObject skillButton;
    private GameObject skillButtonHint;

    /// <summary>
    /// The view currently shown; Toggle hides it when another tab's view becomes active, so only
    /// one view is shown at a time.
    /// </summary>
    public BaseUIContent lastContent;

    public MainContainMediator mediator;
	
	/// <summary>
	/// Filled at construction, before Awake runs, so the range check in ChangeScene and the prefab
	/// lookups always find the table ready.
	/// </summary>
	public MainContain(){
        Dictionary<int, string> dic = new Dictionary<int, string>();
        dic.Add((int)SceneType.MainPageId, "MainPageView");
        dic.Add((int)SceneType.BattleId, "Battle/Battle View");
        dic.Add((int)SceneType.EquipId, "Equip/EquipView");
        dic.Add((int)SceneType.Bag, "Bag/BagView");
        dic.Add((int)SceneType.Skill, "Skill/SkillView");
        dic.Add((int)SceneType.Mercenary, "Mercenary/MercenaryView");
        dic.Add((int)SceneType.TeamBattleId, "TeamBattle/TeamBattle");//组队副本战斗界面
        dic.Add((int)SceneType.ShopId, "Shop/Shop");
        dic.Add((int)SceneType.AllianceId, "Alliance/AllianceView");
        dic.Add((int)SceneType.NoAllianceId, "Alliance/NoAllianceView");
        dic.Add((int)SceneType.ArenaId, "Arena/Arena View");
        dic.Add((int)SceneType.Ranking, "Ranking/Ranking View");
        dic.Add((int)SceneType.TeamBattleMainId, "TeamBattle/TeamWorkMain");
        tabKV = dic;
	}

    void Awake() {

        mediator = new MainContainMediator(this);
        RegisterMediator(mediator, false);

        tabs = new List<Transform>();
        contents = new Dictionary<int, Transform>();
        toggles = new Dictionary<int, UIToggle>();

        // The prefab must contain this path; every later lookup of a tab's children goes through
        // it.
        buttons = this.transform.Find("MainContain/FootMenu/buttons");

        battleButton = this.transform.Find("MainContain/FootMenu/buttons/Tab2").gameObject;
        mercenaryNewMC = this.transform.Find("MainContain/Button6/new_mc").gameObject;
        equipNewMC = buttons.Find("Tab3/new_mc").gameObject;
        bagFullMc = buttons.Find("Tab4/Full_mc").gameObject;
        skillButton = buttons.Find("Tab5").gameObject;
        skillButtonHint = skillButton.transform.FindChild("new_mc").gameObject;

        fightMC = buttons.Find("Tab2/new_mc").gameObject;
        HintUtility.InitializeHint(fightMC, "FirstClickBattle");

        RoleModel roleModel = ModelManager.Instance.GetModel<RoleModel>();
        // The skill hint exists only from main role level 5, the same threshold OnSkillButtonClick
        // checks; below it the badge is forced off.
        if (roleModel.GetMainRoleLevel() >= 5)
        {
            skillButtonHint.gameObject.SetActive(true);
            HintUtility.InitializeHint(skillButtonHint, "FirstClickSkillButton");
        }
        else
        {
            skillButtonHint.gameObject.SetActive(false);
        }

        UIEventListener.Get(battleButton).onClick = OnBattleButtonClick;
        UIEventListener.Get(skillButton).onClick = OnSkillButtonClick;

        // Tab i pairs with child "Tab(i+1)" and container "Content(i+1)", so the number of footer
        // buttons sets the tab count; with five buttons, indices 0 to 4 cover Tab1 to Tab5.
        for (int i = 0; i < buttons.childCount; i++)
        {
            tabs.Add(buttons.Find("Tab" + (i + 1)));
            toggles.Add(i, tabs[i].GetComponent<UIToggle>());

            contents.Add(i, this.transform.Find("MainContain/Content" + (i + 1)));
			
			//修改：此处为临时解决方案
			if(i == 1){
				// i + 1 turns the zero-based index into the one-based tabKV key; here it resolves
				// to "UI/Battle/Battle View".
				GameObject prefab = AssetManager.GetInstances().GetAsset<GameObject>("UI/" + tabKV[i + 1]);
	            GameObject go = Instantiate(prefab) as GameObject;
	            go.transform.parent = contents[i];
	            go.transform.localPosition = new Vector3(0, 0, 0);
	            go.transform.localScale = new Vector3(1f, 1f, 1f);
			}
        }

        // These five registrations are removed one for one in hide(), so a new one added here must
        // also be removed there.
        ModelManager.Instance.AddModelListenner("EquipModel.CHECK_NEWEQUIP", OnCheckNewEquip);
        ModelManager.Instance.AddModelListenner("EquipModel.NEWEQUIP_UPDATE", OnCheckNewEquip);
        ModelManager.Instance.AddModelListenner(EquipOprCommand.REMOVE_EQUIPS, OnCheckBagState);
        ModelManager.Instance.AddModelListenner("RefreshEquipBagShow", OnCheckBagState);
        ModelManager.Instance.AddModelListenner("EquipModel.CHECK_BAGFULL", OnCheckBagState);

        // Sets the badges from the current model state instead of waiting for the first event.
        OnCheckNewEquip(null);
        OnCheckBagState(null);
    }


    public override void show()
    {
        base.show();
    }

    public override void hide()
    {
        base.hide();

        foreach (KeyValuePair<int, Transform> item in contents)
        {
            Transform contentTransform = item.Value;
            UIToggle uiToggle = toggles[item.Key];

            // Group 0 takes the toggle out of its NGUI radio group, and replacing onChange with an
            // empty list drops every handler attached to it.
            uiToggle.group = 0;
            uiToggle.onChange = new List<EventDelegate>();
            // The view gets Destroy() before its container is destroyed, so it can run its own
            // cleanup first.
            BaseUIContent content = contentTransform.GetComponentInChildren<BaseUIContent>();
            if (content != null)
            {
                content.Destroy();
            }
            Destroy(contentTransform.gameObject);
        }

        // Only tabs is cleared; since ChangeScene and Toggle stop on an empty tabs list, the
        // screen is inert until Awake runs again.
        tabs.Clear();
        ModelManager.Instance.RemoveModelListener("EquipModel.CHECK_NEWEQUIP", OnCheckNewEquip);
        ModelManager.Instance.RemoveModelListener("EquipModel.NEWEQUIP_UPDATE", OnCheckNewEquip);
        ModelManager.Instance.RemoveModelListener(EquipOprCommand.REMOVE_EQUIPS, OnCheckBagState);
        ModelManager.Instance.RemoveModelListener("RefreshEquipBagShow", OnCheckBagState);
        ModelManager.Instance.RemoveModelListener("EquipModel.CHECK_BAGFULL", OnCheckBagState);

        RemoveMediator(mediator);
    }

    void OnBattleButtonClick(GameObject go)
    {
        // Sends the same two notifications Toggle sends when a built battle tab is selected again.
        SendNotification("HideMap");
        SendNotification("HideEliteView");
    }

    void OnSkillButtonClick(GameObject go)
    {
        RoleModel roleModel = ModelManager.Instance.GetModel<RoleModel>();
        // Below level 5 the click does nothing, matching Awake, where the hint stays hidden under
        // that level.
        if (roleModel.GetMainRoleLevel() >= 5)
        {
            HintUtility.HideHint(skillButtonHint, "FirstClickSkillButton", true, GetLangValue("@SkillIntroTitle"), GetLangValue("@SkillIntroContent"));
        }
    }

    private void OnCheckBagState(KBaseEvent<string, KEventArgs> args)
    {
        EquipModel model = ModelManager.Instance.GetModel<EquipModel>();
        // The badge turns on once the free equipment count reaches the bag size; with
        // getFreeEquipCount 50 and a bag size of 50 it shows, and with 49 it hides. SetActive is
        // called only when the state actually changes.
        if (model.getFreeEquipCount() >= ModelManager.Instance.GetModel<PlayerBasicInfoModel>().getCurrentEquipBagSize())
        {
            if (!bagFullMc.activeSelf)
            {
                bagFullMc.SetActive(true);
            }
        }
        else
        {
            if (bagFullMc.activeSelf)
            {
                bagFullMc.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 检查装备是否需要提示
    /// </summary>
    /// <param name="args"></param>
    private void OnCheckNewEquip(KBaseEvent<string, KEventArgs> args)
    {
        // The main role's new-equipment value drives equipNewMC through UpdateNewEquipMC, where
        // any positive value shows the badge.
        EquipModel model = ModelManager.Instance.GetModel<EquipModel>();
        RoleModel role = ModelManager.Instance.GetModel<RoleModel>();
        int newInfo;
        //主角
        if (role.mainRole != null)
        {
            newInfo = model.GetNewInfoById(role.mainRole.roleId);
            this.UpdateNewEquipMC(newInfo);
        }
        
        //佣兵
        foreach (Player.RoleInfo roleInfo in role.RoleInfos)
        {
            // The main role is left out, so only mercenaries affect mercenaryNewMC; when there is
            // no main role, every role is checked.
            if (role.mainRole == null || roleInfo.roleId != role.mainRole.roleId)
            {
                newInfo = model.GetNewInfoById(roleInfo.roleId);
                for (int j = 0; j < MercenaryContent.EquipIDs.Length; j++)
                {
                    // Each EquipIDs entry is a one-based slot tested as bit (id - 1), because
                    // shift binds tighter than &; id 3 tests mask 4, so newInfo 6 (binary 110)
                    // matches.
                    if ((1 << (MercenaryContent.EquipIDs[j] - 1) & newInfo) > 0) //有位置就置为true
                    {
                        if (!mercenaryNewMC.activeSelf)
                        {
                            mercenaryNewMC.SetActive(true);
                        }
                        break;
                    }
                    else
                    {
                        // A slot without a new bit turns the badge off, so for a role with no
                        // match the last slot checked leaves it off; with no mercenaries or no
                        // EquipIDs the badge keeps its old state.
                        if (mercenaryNewMC.activeSelf)
                        {
                            mercenaryNewMC.SetActive(false);
                        }
                    }
                }
                // One mercenary with new equipment is enough; a later one must not turn the badge off.
                if (mercenaryNewMC.activeSelf)
                {
                    break;
                }
            }
        }
    }

    public void UpdateNewEquipMC(int newInfo)
    {
        // Zero or a negative value hides the badge.
        if (newInfo > 0)
        {
            if (!equipNewMC.activeSelf)
            {
                equipNewMC.SetActive(true);
            }
        }
        else
        {
            if (equipNewMC.activeSelf)
            {
                equipNewMC.SetActive(false);
            }
        }
    }

    public bool CheckRoleNewInfo(int newInfo)
    {
        bool result = false;
        // Reports whether any of bits 0 to 9 is set; 512 (bit 9) gives true, 1024 (bit 10 only)
        // gives false.
        for (int j = 0; j < 10; j++)
        {
            if ((1 << j & newInfo) > 0) //有位置就置为true
            {
                result = true;
                break;
            }
        }

        return result;
    }
	
	void Update () {

	}

    /// <summary>
    /// 根据静态数据进行场景切换
    /// </summary>
    /// <param name="tabId"></param>
    public void ChangeScene(int tabId)
    {
        // Ids that are not tabKV keys are logged and ignored.
        if (!tabKV.ContainsKey(tabId))
        {
            Debug.Log("切换主菜单传值错误");
            return;
        }

        // Null before Awake and empty after hide(); either way the request is dropped.
        if (tabs == null || tabs.Count == 0)
        {
            return;
        }

        // tabId is one-based, so MainPageId 1 selects tabs[0]. Turning the toggle on is the only
        // effect here, and views are swapped in Toggle.
        var toggle = tabs[tabId - 1].GetComponent<UIToggle>();

        toggle.value = true;
    }

    public void ChangeScene(Params body)
    {
        // "ID" must unbox to int; the boxed SceneType values that MainPage sends unbox to their
        // underlying int.
        int tabId = (int)body.Get("ID");

        ChangeScene(tabId);

        // "ShowChatView" is optional; when it is true the chat notification goes out after the tab
        // has been selected.
        if (body.ExistKey("ShowChatView"))
        {
            bool isShowChatView = (bool)body.Get("ShowChatView");

            if (isShowChatView)
            {
                SendNotification("ShowChatView");
            }
        }
    }

    /// <summary>
    /// 改变场景到佣兵界面
    /// </summary>
    public void OnChangeMercenaryScene()
    {
        // Reads mainRole directly, so a main role must exist; lower levels get the localized
        // notice and return without switching.
        if (this.GetModel<RoleModel>().mainRole.level < 15)
        {
            List<string> noticeList = new List<string>();
            noticeList.Add(GetLangValue("@MercenaryLevelNotEnough"));
            NoticeManager.Instance.PushNoticeList(noticeList);
            return;
        }
        // Entry needs main role level 15 or higher.
        ChangeScene((int)SceneType.Mercenary);
    }

    /// <summary>
    /// 根据TAB绑定触发实现隐藏
    /// </summary>
    /// <param name="gameobj"></param>
    public void Toggle(GameObject gameobj)
    {
        // Calls made before Awake return here.
        if (buttons == null)
        {
            return;
        }
        
        UIToggle toggle;
        // The loop is bounded by both the footer child count and tabs. Each tab whose toggle is on
        // has its container activated, and each active container whose toggle is off is
        // deactivated.
        for (int i = 0; i < buttons.childCount; i++)
        {
            if (tabs.Count <= i)
                break;
            toggle = tabs[i].GetComponent<UIToggle>();
            
            if (toggle.value)
            {
                Transform content = contents[i];
                content.gameObject.SetActive(true);
                
                // An empty container means the view was never built, so its prefab is instantiated
                // at zero local position and unit scale, at most once while the container lives.
                if (content.childCount == 0)
                {
                    GameObject prefab = AssetManager.GetInstances().GetAsset<GameObject>("UI/" + tabKV[i + 1]);
                    GameObject go = Instantiate(prefab) as GameObject;
                    go.transform.parent = content;
                    go.transform.localPosition = new Vector3(0, 0, 0);
                    go.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    // Selecting the built battle tab (index 1) again hides the map and elite views
                    // and dismisses the first-battle hint.
                    if (i == 1)
                    {
                        SendNotification("HideMap");
                        SendNotification("HideEliteView");

                        HintUtility.HideHint(fightMC, "FirstClickBattle", true, GetLangValue("@GamePlayIntroTitle"), GetLangValue("@GamePlayIntroContent"));
                    }
                }

                BaseUIContent baseUIContent = content.GetComponentInChildren<BaseUIContent>();
                // When the new view differs from the last one, the last one is hidden before the
                // new one is shown and stored; a tab without a BaseUIContent sets lastContent to
                // null.
                if (this.lastContent != null && this.lastContent != baseUIContent)
                {
                    this.lastContent.hide();
                }

                if (baseUIContent != null)
                {
                    this.lastContent = baseUIContent;
                    baseUIContent.show();
                }
                else
                {
                    this.lastContent = null;
                }

                // Equipment badges are checked again on every pass that finds a toggle on.
                OnCheckNewEquip(null);
            }
            else if (contents[i].gameObject.activeSelf)
            {
                contents[i].gameObject.SetActive(false);
            }
        }

    }
}
