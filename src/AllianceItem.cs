/*
 * A row in the alliance list that shows one AllianceRanking and lets the player ask to join it.
 * Awake binds the button under txt/Sprite to joinAlliance, and showAlliance stores the ranking
 * entry that the join request later reads.
 */
using UnityEngine;
using DataAccess;

public class AllianceItem : MonoBehaviour
{
    UILabel allianceName;
    UILabel memSize;
    UILabel level;
    UIButton joinBtn;
    Alliance.AllianceRanking allianceItemInfo;

    void Start()
    {

    }
    void Update()
    {

    }
    void Awake()
    {
        allianceName = transform.Find("txt/allianceName").GetComponent<UILabel>();
        memSize = transform.Find("txt/memSize").GetComponent<UILabel>();
        level = transform.Find("txt/level").GetComponent<UILabel>();
        joinBtn = transform.Find("txt/Sprite").GetComponent<UIButton>();
        UIEventListener.Get(joinBtn.gameObject).onClick = delegate(GameObject go)
		{
			joinAlliance();
		};
    }

    /// <summary>
    /// Needs showAlliance to have run first; the entry's id becomes the target of a JOIN operation
    /// sent as request 9003.
    /// </summary>
    public void joinAlliance()
    {
        Alliance.HPAllianceOperC p=new Alliance.HPAllianceOperC();
		p.operType=Alliance.AllianceOpearType.JOIN;
		p.targetId=allianceItemInfo.id;
        PacketManager.getInstance().sendProto(9003,p);
    }
    public void showAlliance(Alliance.AllianceRanking allianceItemInfo)
    {
        this.allianceItemInfo = allianceItemInfo;
        allianceName.text = allianceItemInfo.name;
        // Shown as current over maximum, e.g. 12 and 30 give 12/30.
        memSize.text = allianceItemInfo.currnetPop + "/" + allianceItemInfo.maxPoj;
        level.text = allianceItemInfo.level.ToString();
    }
}
