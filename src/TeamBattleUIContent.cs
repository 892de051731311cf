/*
 * Drives the team-battle screen. show registers for the two TeamBattleCommand events and requests
 * the current state. Battle-state packets rebuild the battle panel through refresh, and member
 * packets switch to the team-manager panel through showManagerView. A CoolTimeManager countdown
 * updates the remaining-time label, and hide removes it together with both listeners. Member rows
 * come from a fixed pool of ten built in Awake, so rows are never created or destroyed later.
 */
using UnityEngine;
using System.Collections.Generic;
public class TeamBattleUIContent : KUIContent
{
    private UILabel leftTime;
    private UIWidget teamManagerContainer;
    private UIWidget battleContainer;
    private UIWidget prepareContent;
    private UIWidget fightContent;
    private UIWidget endContent;
    private UIWidget btnStateNoTeam;
    private UIWidget btnStateTeamCaption;
    private UIWidget btnStateTeamMember;
    private UIGrid memberListGrid;
    private UILabel roundShow;
    /// <summary>
    /// Holds the last packet passed to refresh.
    /// </summary>
    private TeamBattle.HPTeamBattleSyncS battleInfo;
    /// <summary>
    /// Row prefab that Awake clones ten times, so it must be assigned before Awake runs.
    /// </summary>
    public GameObject ItemPrefab;

    /// <summary>
    /// Pool of ten rows made in Awake. showManagerView fills them by index, so it can show at most
    /// ten members.
    /// </summary>
    private List<TeamBattleMember> memberShowItemList = new List<TeamBattleMember>();

    public TeamBattleUIContent()
        : base()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public override void Awake()
    {
        base.Awake();
        // Paths are relative to this object and must match the prefab layout; a missing child
        // makes Find return null and the GetComponent call throw.
        battleContainer = this.transform.Find("battleContainer").GetComponent<UIWidget>();
        teamManagerContainer = this.transform.Find("teamManagerContainer").GetComponent<UIWidget>();
        prepareContent = this.transform.Find("battleContainer/prepareContent").GetComponent<UIWidget>();
        fightContent = this.transform.Find("battleContainer/fightContent").GetComponent<UIWidget>();
        endContent = this.transform.Find("battleContainer/endContent").GetComponent<UIWidget>();
        roundShow = this.transform.Find("battleContainer/fightContent/Sprite/Label").GetComponent<UILabel>();
        leftTime = this.transform.Find("battleContainer/prepareContent/leftTime").GetComponent<UILabel>();
        btnStateNoTeam = this.transform.Find("battleContainer/prepareContent/btnStateNoTeam").GetComponent<UIWidget>();
        btnStateTeamCaption = this.transform.Find("battleContainer/prepareContent/btnStateTeamCaption").GetComponent<UIWidget>();
        btnStateTeamMember = this.transform.Find("battleContainer/prepareContent/btnStateTeamMember").GetComponent<UIWidget>();
        memberListGrid = this.transform.Find("teamManagerContainer/memberList/Grid").GetComponent<UIGrid>();
        // Each row gets a TeamBattleMember added at runtime and starts hidden. The grid is laid
        // out once, after all ten rows exist.
        for (int i = 0; i < 10; i++)
        {
            GameObject go = NGUITools.AddChild(memberListGrid.gameObject, ItemPrefab);
            TeamBattleMember item = go.AddComponent<TeamBattleMember>();
            item.gameObject.SetActive(false);
            memberShowItemList.Add(item);
        }
        memberListGrid.Reposition();
    }

    private void hideAllMember()
    {
        foreach(TeamBattleMember member in memberShowItemList)
        {
            member.gameObject.SetActive(false);
        }
    }

    public override void show()
    {
        base.show();
        // Listeners are added before the request is sent so the reply event is not missed. hide
        // removes the same two listeners.
        ModelManager.Instance.kDispatcher.AddEventListener(TeamBattleCommand.REFRESH_TAME_BATTLE, onTeamInfo);
        ModelManager.Instance.kDispatcher.AddEventListener(TeamBattleCommand.SHOW_MEMBER, onShowMember);
        PacketManager.getInstance().sendProto(15001, new TeamBattle.HPTeamBattleInfo());
    }

    void onTeamInfo(KBaseEvent<string, KEventArgs> args)
    {
        refresh((TeamBattle.HPTeamBattleSyncS)args.data.Get("teamBattleInfo"));
    }

    void onShowMember(KBaseEvent<string, KEventArgs> args)
    {
        TeamBattle.HPTeamMemberSyncS member = (TeamBattle.HPTeamMemberSyncS)args.data.Get("memberInfo");
        showManagerView(member.memberInfo);
    }

    public void createTeam()
    {
        Params param = new Params();
        param.Set("text", "是否花费50钻石创建队伍");
        param.Set("onOKButtonClick", new TipPanel.OKButtoClickDelegate(OnTipOKButtonClick));
        // The confirm panel calls OnTipOKButtonClick on OK, and only then is the create request
        // sent.
        SendNotification("ShowConfirmPanel", param);
    }

    public void joinTeam()
    {
        TeamBattle.HPJoinTeam msg = new TeamBattle.HPJoinTeam();
        PacketManager.getInstance().sendProto(15003, msg);
    }

    public void cancelTeam()
    {
        TeamBattle.HPUndoSignUp msg = new TeamBattle.HPUndoSignUp();
        PacketManager.getInstance().sendProto(15004, msg);
    }

    private void OnTipOKButtonClick()
    {
        TeamBattle.HPCreateTeam msg = new TeamBattle.HPCreateTeam();
        PacketManager.getInstance().sendProto(15005, msg);
    }

    public void kickTeamMember()
    {
        TeamBattle.HPKickMember msg = new TeamBattle.HPKickMember();
        msg.kickPlayerId = 1;
        PacketManager.getInstance().sendProto(15009, msg);
    }

    public void manageTeam()
    {
        TeamBattle.HPManageMember msg = new TeamBattle.HPManageMember();
        PacketManager.getInstance().sendProto(15006, msg);
    }

    /// <summary>
    /// Shows the battle panel and one of its three sub-panels, chosen by battleState: -1 shows the
    /// end view, 0 shows the prepare view with its buttons, and any other value shows the fight
    /// view with that round number, so 2 shows round 2.
    /// </summary>
    public void refresh(TeamBattle.HPTeamBattleSyncS battleInfo)
    {
        teamManagerContainer.gameObject.SetActive(false);
        battleContainer.gameObject.SetActive(true);
        // The countdown tied to onCoolTime is deleted before it is added again from
        // battleInfo.period at the end, so repeated refreshes do not register it twice.
        CoolTimeManager.Instance.deleteCoolTime(onCoolTime);
        this.battleInfo = battleInfo;
        prepareContent.gameObject.SetActive(false);
        fightContent.gameObject.SetActive(false);
        endContent.gameObject.SetActive(false);
        if (battleInfo.battleState == -1)
        {
            endContent.gameObject.SetActive(true);
        }
        else if (battleInfo.battleState == 0)
        {
            prepareContent.gameObject.SetActive(true);
            btnStateNoTeam.gameObject.SetActive(false);
            btnStateTeamCaption.gameObject.SetActive(false);
            btnStateTeamMember.gameObject.SetActive(false);
            // isJoin 1 shows the no-team buttons. isJoin 2 shows the captain buttons when
            // isCaptain is 2 and the member buttons otherwise. Any other isJoin leaves all three
            // hidden.
            if (battleInfo.isJoin == 1)
            {
                btnStateNoTeam.gameObject.SetActive(true);
            }
            else if (battleInfo.isJoin == 2)
            {
                if (battleInfo.isCaptain == 2)
                {
                    btnStateTeamCaption.gameObject.SetActive(true);
                }
                else
                {
                    btnStateTeamMember.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            fightContent.gameObject.SetActive(true);
            roundShow.text = "第" + battleInfo.battleState + "轮战斗进行中";
        }
        CoolTimeManager.Instance.addsCoolTime(battleInfo.period, onCoolTime);
    }

    /// <summary>
    /// leftTime is truncated to whole seconds before formatting, so 3725.6 becomes 3725. Once the
    /// timer is over, the label keeps its last text.
    /// </summary>
    private void onCoolTime(bool isOver, float leftTime)
    {
        if (!isOver)
        {
            this.leftTime.text = DateUtil.FormatHourAndMinAndSec((int)leftTime);
        }
    }

    public override void hide()
    {
        // Removes the countdown and both listeners added in show, so events sent while the screen
        // is hidden do not update this view.
        CoolTimeManager.Instance.deleteCoolTime(onCoolTime);
        ModelManager.Instance.kDispatcher.RemoveEventListener(TeamBattleCommand.REFRESH_TAME_BATTLE, onTeamInfo);
        ModelManager.Instance.kDispatcher.RemoveEventListener(TeamBattleCommand.SHOW_MEMBER, onShowMember);
    }

    private void showManagerView(List<TeamBattle.MemberInfo> memberInfos)
    {
        battleContainer.gameObject.SetActive(false);
        teamManagerContainer.gameObject.SetActive(true);
        // All rows are hidden first, then the first memberInfos.Count rows are shown and filled in
        // order, so rows left over from a longer previous list stay hidden.
        hideAllMember();
        for(int i = 0; i < memberInfos.Count; i++)
        {
            TeamBattle.MemberInfo info = memberInfos[i];
            TeamBattleMember memberItem = memberShowItemList[i];
            memberItem.gameObject.SetActive(true);
            memberItem.InitItem(info);
        }
        // Reposition lays the grid out again after the set of active rows changes.
        memberListGrid.Reposition();
    }

    public void RefrashManagerView()
    {
        TeamBattle.HPRefreshMember msg = new TeamBattle.HPRefreshMember();

        PacketManager.getInstance().sendProto(15006, msg);
    }

    public void refreshSingleItem(UIWidget memberItem)
    {
    }
}
