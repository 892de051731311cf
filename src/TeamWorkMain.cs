/*
 * Team-mode menu. Opening the team battle needs a main-role fight value of at least 1500, and
 * below that a notice is shown instead. Both actions switch scenes through the main container
 * mediator.
 */
using UnityEngine;

public class TeamWorkMain : BaseUIContent
{
    public TeamWorkMain()
        : base()
    {
    }

	void Start()
	{
		
	}

	void Update()
	{
		
	}

    public override void hide()
    {
        
    }

    public void openTeamBattle()
    {
        if (GetModel<RoleModel>().mainRole.fight < 1500)
        {
            NoticeManager.Instance.pushNotice(GetLangValue("@TeamBattleLimit"));
            return;
        }
        Params param = new Params();
        param.Set("ID", MainContain.SceneType.TeamBattleId);
        SendNotification("MainContainMediator.CHANGE_SCENE", param);
    }

    public void back()
    {
        Params param = new Params();
        param.Set("ID", MainContain.SceneType.MainPageId);
        SendNotification("MainContainMediator.CHANGE_SCENE", param);
    }
}
