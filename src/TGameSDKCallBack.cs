/*
 * Receives string messages from the SDK side and copies most of them into TGameSDK's static
 * fields. Logout and the purchase results become a game event or a notice instead. Start registers
 * this instance in TGameSDK.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
public class TGameSDKCallBack : MonoBehaviour {


	static Dictionary<string, int> df;
	
	public void Start () {
		TGameSDK.TGameSDKCallBackInc = this;
	}
    public void TokenArr(string msg){
		// Messages are fields joined by a fixed separator. start clears TokenNode, set adds one
		// key and value, and done does nothing. For example, set, uid and 42 joined by the
		// separator store TokenNode[uid] = 42. Hashtable.Add throws if the key is already present,
		// so each key may appear only once between start messages.
		string[] strBox = Regex.Split(msg,"IUU1024IUU");
        switch (strBox[0]) {
		case "set" :{
					Debug.Log("0:"+strBox[0]+"1:"+strBox[1]);
					TGameSDK.TokenNode.Add(strBox[1],strBox[2]);
					break;
				}
			case "done" :break;
			case "start" :TGameSDK.TokenNode = new Hashtable();break;
        }
    }
	public void Token(string _v){
		TGameSDK.Token = _v;
		Debug.Log("Token:");
	}
	public void PartnerId(string _v){
		TGameSDK.PartnerId = _v;
		Debug.Log("PartnerId:");
		Debug.Log(TGameSDK.PartnerId);
		// Receiving the partner id runs the token form again, as Startup.Start does.
		SDKUtility.Instance.tokenForm();
	}
	public void PF(string _v){
		// Writes PartnerId, the same field the PartnerId message writes, so whichever message
		// arrives last wins.
		TGameSDK.PartnerId = _v;
		Debug.Log("PF:");
		Debug.Log(TGameSDK.PartnerId);
	}
	public void OpenId(string _v){
		TGameSDK.PartnerOpenId = _v;
		Debug.Log("OpenId:");
		Debug.Log(TGameSDK.PartnerOpenId);
	}
	public void MainServerURL(string _v){
		TGameSDK.MainServerURL = _v;
		Debug.Log("MainServerURL:");
		Debug.Log(TGameSDK.MainServerURL);
	}
	public void SdkVersion(string _v){
		TGameSDK.SdkVersion = _v;
		Debug.Log("SdkVersion:");
		Debug.Log(TGameSDK.SdkVersion);
	}
	public void Version(string _v){
		TGameSDK.Version = _v;
		Debug.Log("Version:");
		Debug.Log(TGameSDK.Version);
	}
	public void PartnerOpenId(string _v){
		TGameSDK.PartnerOpenId = _v;
		Debug.Log("PartnerOpenId:");
		Debug.Log(TGameSDK.PartnerOpenId);
	}
	
	public void Logout() {
		// The flag is cleared before the event is dispatched, so a repeated Logout message does
		// not run Startup.logout twice.
		if (TGameSDK.IsLogined) {
			Debug.Log ("TGameSDKCallBack.Logout");
			TGameSDK.IsLogined = false;
			KEventArgs args = new KEventArgs();
			MessegeCenter.Instance.Dispach(Startup.logoutSrt, args);
		}
	}
	
	public void PurchasedSuccess() {
		Debug.Log ("PurchasedSuccess");
		NoticeManager.Instance.PushNoticeList(new List<string>() { "支付成功" });
	}
	
	public void PurchasedFail() {
		
		NoticeManager.Instance.PushNoticeList(new List<string>() { "支付失败" });
		Debug.Log ("PurchasedFail");
	}
	
	public void VersionCode(string _v){
		Debug.Log ("VersionCode");
	}
}
