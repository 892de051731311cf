/*
 * One row of the team member list. Awake finds the row's child widgets by name and wires the kick
 * button, and InitItem fills the row from a member record.
 */
using UnityEngine;

public class TeamBattleMember : MonoBehaviour
{
    private UISprite icon;
    private UILabel playerName;
    private UILabel fightValue;
    private UIButton kickBtn;
    private UILabel captainShow;
    private TeamBattle.MemberInfo memberInfo;

    public TeamBattleMember()
        : base()
    {
    }

    void Awake()
    {
        icon = this.transform.Find("icon").GetComponent<UISprite>();
        playerName = this.transform.Find("playerName").GetComponent<UILabel>();
        fightValue = this.transform.Find("fightValue").GetComponent<UILabel>();
        kickBtn = this.transform.Find("kickBtn").GetComponent<UIButton>();
        captainShow = this.transform.Find("captainShow").GetComponent<UILabel>();
        // The click reads memberInfo when it happens, so the kick targets whichever member the
        // latest InitItem set; a click before any InitItem would read null.
        UIEventListener.Get(kickBtn.gameObject).onClick = delegate(GameObject go) {
            TeamBattle.HPKickMember msg = new TeamBattle.HPKickMember();
            msg.kickPlayerId = memberInfo.playerId;
            PacketManager.getInstance().sendProto(15009, msg);
        };
    }

    public void InitItem(TeamBattle.MemberInfo memberInfo)
    {
        this.memberInfo = memberInfo;
        roleData data = DataManager.Instance.GetData<roleData>(memberInfo.roleCfgId);
        // The sprite name is the fixed prefix plus the role id, so id 3 gives hero_003 and id 12
        // gives hero_0012.
        icon.spriteName = "hero_00" + data.id;
        playerName.text = memberInfo.playerName;
        fightValue.text = memberInfo.fightValue.ToString();
        // isCaptain 2 marks the captain: that row shows the captain label and hides its kick
        // button.
        if (memberInfo.isCaptain == 2)
        {
            captainShow.gameObject.SetActive(true);
            kickBtn.gameObject.SetActive(false);
        }
        else
        {
            captainShow.gameObject.SetActive(false);
            kickBtn.gameObject.SetActive(true);
        }
    }
}
