/*
 * Holds the SDK session state as static fields and forwards init, login, logout and purchase calls
 * to the current Android activity through Unity's Java bridge. The activity handle is fetched on
 * first use. TGameSDKCallBack writes the values reported back into these fields.
 */
using UnityEngine;
using System.Collections;

public class TGameSDK : MonoBehaviour
{
	
	/// <summary>
	/// Set by TGameLogin.Start and null until that component has started, so the re_show call in
	/// Startup.logout depends on it.
	/// </summary>
	public static TGameLogin TGameLoginInc;
	public static TGameSDKCallBack TGameSDKCallBackInc;
	public static AndroidJavaObject Activity;
	//===================================================
	public static string PartnerOpenId = string.Empty;
	public static string PartnerId = "YOUR_PARTNER_ID";
	public static string Version = "1.0.0";
	public static string SdkVersion = string.Empty;
	public static string Token = "YOUR_TOKEN";
	public static string AccountId = string.Empty;
	public static string AppId = string.Empty;
	public static string AppAccountId = string.Empty;
	public static string AppSessionId = string.Empty;
	public static string SessionId = string.Empty;
	public static string UserId = string.Empty;
	public static string UserName = "TDD";
	public static string NickName = string.Empty;
	public static string SCURITYCODE = "YOUR_SECURITY_CODE";
	public static string AreaId = string.Empty;
	/// <summary>
	/// IsLogined gates TGameSDKCallBack.Logout, and Startup.logout clears both flags.
	/// </summary>
	public static bool IsLogined = false;
	public static bool IsPlatformLogined = false;
	//
	public static string MainServerURL = "http://game-api.example/api2/";
	public static string IDFA = string.Empty;
	public static string MACAddress = string.Empty;
    /// <summary>
    /// Rebuilt by TGameSDKCallBack.TokenArr: a start message replaces the table and each set
    /// message adds one entry.
    /// </summary>
    public static Hashtable TokenNode = new Hashtable();


    //===================================================
    public static void initTGameSDK()
    {
		Debug.Log ("initTGameSDK");

        // The activity is fetched on first use, so callers need no separate init step before
        // calling into Java.
        if (null == Activity)
            initActivity();

		Activity.Call ("_initTGameSDK");
    }

    public static void loginTGameSDK()
    {
        if (null == Activity)
            initActivity();

		Activity.Call ("_loginTGameSDK");

    }

    public static void logoutTGameSDK()
    {
        if (null == Activity)
            initActivity();

		Activity.Call ("_logoutTGameSDK");
    }

    public static void buyTGameSDK(string _price, string _orderId, string _amount, string _notifyurl, string _json)
    {
		if (null == Activity)
			initActivity();
		// The five purchase strings are passed in this order, and the Java method has to accept
		// the same order.
		Activity.Call ("_buyTGameSDK", _price, _orderId, _amount, _notifyurl, _json) ;
    }

//===================================================android

	public static void initActivity()
	{
		AndroidJavaClass playerClass = new AndroidJavaClass (
			                              "com.unity3d.player.UnityPlayer");
		// currentActivity is the static field Unity's player class exposes for the running
		// activity.
		Activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
	}
	public static string getIDFA(){
		return IDFA;
	}
	
	public static string getMACAddress(){
		return MACAddress;
	}


}
