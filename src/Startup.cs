/*
 * Boots the game when the scene starts and tears it down on logout. Start loads config data, sends
 * the Startup notification and listens for the logout event that TGameSDKCallBack.Logout
 * dispatches.
 */
using UnityEngine;

public class Startup : BaseUIContent
{
	public Startup()
	{

	}

	public static string logoutSrt = "Startup.logout";

	void Start()
	{
		DataManager.Instance.Load();
		ApplicationFacade.GetInstance().SendNotification("Startup");
		MessegeCenter.Instance.AddModelListenner(logoutSrt, logout);
		Debug.Log("SELF");
		SDKUtility.Instance.tokenForm();
	}

	public void gameStart(){
		DataManager.Instance.Load();
		ApplicationFacade.GetInstance().SendNotification("Startup");

	}


	public void logout (KBaseEvent<string, KEventArgs> args)
	{
		// The logout command runs while data and listeners still exist. After it, the pool, the
		// config data and the message center are cleared, the login flags are reset, the login
		// panel is moved back on screen and scene 0 is reloaded.
		ApplicationFacade.GetInstance().SendNotification("LogoutCommand");
		PoolManager.Pools.Destroy("BagEquipList");
		DataManager.Instance.Destroy();
		MessegeCenter.Instance.ResetCenter();
		TGameSDK.IsLogined = false;
		TGameSDK.IsPlatformLogined =false;
		TGameSDK.TGameLoginInc.re_show();
		Application.LoadLevel(0);
	}


}
