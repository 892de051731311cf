/*
 * Popup for creating an alliance: onCreatebtn checks the role level, sends request 9001 with the
 * typed name and closes the popup.
 */
using UnityEngine;

public class AllianceCreateUIContent : BaseUIContent {

	private UIInput allianceName;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void Awake()
	{
		allianceName=transform.Find("txt/allianceName").GetComponent<UIInput>();
	}

	public void onCreatebtn()
	{
        // Level 17 or below shows the localized notice with 18 as its parameter and sends nothing;
        // level 18 proceeds.
        if (GetModel<RoleModel>().mainRole.level < 18)
        {
            NoticeManager.Instance.pushNotice(GetLangValueByParams("@GuildCreateLevel", new string[] { "18" }));
            return;
        }
		Alliance.HPAllianceCreateC p=new Alliance.HPAllianceCreateC();
		p.name = allianceName.text;
		PacketManager.getInstance().sendProto(9001,p);
		ClosePop();
	}
	
}
