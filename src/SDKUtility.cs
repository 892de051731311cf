/*
 * Talks to the SDK main server over HTTP GET. Each Form method builds a string dictionary,
 * JSON-encodes it, appends its MD5 signature, URL-escapes the result and sends it as the code
 * query parameter. A coroutine then waits for the reply and reads its code field. At login,
 * tokenForm's reply stores the session, account and user name in TGameSDK and chains to
 * serverListForm, whose reply goes to the login screen. The later order, new-user and invite-card
 * requests resend those stored values. A nonzero code is looked up as error text and shown as a
 * notice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chat;
using MiniJSON;
using ProtoBuf;
using UnityEngine;

public class SDKUtility : MonoBehaviour
{
    public const string SDK_SERVERLIST = "SDKUtility.SDK_SERVERLIST";
    
    static SDKUtility instance = null;

    public static SDKUtility Instance
    {

        get
        {
            // Created on first access. The static field then holds the component, so later calls
            // return the same object.
            if (instance == null)
            {

                var gameObject = new GameObject("SDKUtility");

                // The component is added by its type name and then fetched to fill the static
                // field. This gives the coroutines a MonoBehaviour to run on.
                gameObject.AddComponent("SDKUtility");

                instance = gameObject.GetComponent<SDKUtility>();
            }
            return instance;
        }
    }

    private IEnumerator postNotice(string _URL_LINK)
    {

        WWW www = new WWW(_URL_LINK);  //url 下载。  
        yield return www;
        Hashtable data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);

    }

    public void noticeForm() {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("version", TGameSDK.Version);
        data.Add("sdkversion", TGameSDK.SdkVersion);
        data.Add("partner_id", TGameSDK.PartnerId);
        // The URL is built as base + path + "?code=" + escape(json + signature). The signature
        // follows the JSON directly, with no separator.
        StartCoroutine(postNotice(TGameSDK.MainServerURL + "public/init/?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
    }


    public  void tokenForm()
    {
        print("tokenForm---------------");
            Dictionary<string, string> postdata = new Dictionary<string, string>();

            Debug.Log(TGameSDK.PartnerOpenId+"   "+TGameSDK.PartnerId);
        // Every TokenNode entry is copied as a string pair. partner_id is written afterwards, so
        // it overrides any entry with the same key.
        foreach (DictionaryEntry d in TGameSDK.TokenNode)
        {
            Debug.Log("tokenform  ke:" + d.Key.ToString());
            postdata[d.Key.ToString()] = d.Value.ToString();
        }
        postdata["partner_id"] = TGameSDK.PartnerId;
        Debug.Log("mainserverurl:");
        Debug.Log(TGameSDK.MainServerURL);
        StartCoroutine(postTokenToMainServer(TGameSDK.MainServerURL + "public/token/?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(postdata) + sig(postdata))));


    }

    /**
     * code值定义
		
	4 => PARAM_SIGN , 新进渠道 SIGN 异常
	3 => SERVER_SIGN, server退出登录即 正确的sessionid + 正确的uid + 错误的 sessionid 表现为server退出登录 返回
	2 => SERVER_ERROR , 提千接口出错 新进线 审核码
	1 => PARAM_ERROR, 参数异常  新进渠道  校检参数异常 
	0 => OK , 正确
	-1 => ERROR, server退出登录,服务器 连接出错
	-2 => TOKEN_ERROR, 第二次访问 Sdk Server token 错误 表现为返回登录界面
	-3 => SIGN_ERROR, 有些官方 Token校检错误
	-4 => PARTNER_ERROR, 渠道 错误 
	-5 => POST_ERROR, 提交错误(正是在验证的时候发生的) 如果没有 Sdk Server只是还未上线，检查网络连接 不要向客服提交方式
	-6 => TOO_MANY_LOGIN, 登陆太多，后面如果接入 用户mid标志唯一
	-7 => SDK_VERSION_ERROR, Sdk版本过低要求更新
	-8 => GAME_RUNNING, 游戏服务器升级维护中
	-9 => CHANNEL_CHECK_PARAM_ERROR, 渠道 防沉迷检查参数错误,,单机游戏则不验证
	-10 => CHANNEL_CHECK_SIGN_ERROR, 渠道 防沉迷检查Sign错误,单机游戏则不验证
	-11 => GAME_SERVER_ERROR,游戏服务器 错误 通知客服
	-12 => CLIENT_PARAM_ERROR,客户端算法出错,通知客户端
		*/
    public IEnumerator postTokenToMainServer(string _url) {
        // Only the part before '?' is logged, which keeps the signed payload out of the log.
        Debug.Log("_ss" + _url.Split('?')[0]);
        WWW www = new WWW(_url);  //url 下载。  
        yield return www;
        Hashtable data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
        // The code is compared in its string form. Any code other than "0", including -5 for a
        // missing reply, takes the error branch.
        String code = replyCode(data);
        if (code == "0")
        {
            Hashtable content = (Hashtable)data["content"];
            // These three values are what serverListForm, orderForm, newUserForm and invitecard
            // send back later.
            TGameSDK.SessionId = content["sessionid"].ToString();
            TGameSDK.AccountId = content["account_id"].ToString();
            TGameSDK.UserName = content["username"].ToString();

            Debug.Log("SessionId received");
            Debug.Log("AccountId:" + TGameSDK.AccountId);
            // The server-list request is chained only after a successful token reply, because it
            // needs the session just stored.
            serverListForm();
        }
        else{
            // The code text is parsed to an int to look up its error text; for example, "-5" looks
            // up entry -5. A non-integer code makes int.Parse throw.
            string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
            NoticeManager.Instance.PushNoticeList(new List<string>() { errorCodeStr });
        }
    }

    public void serverListForm()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();

        data["account_id"] = TGameSDK.AccountId;
        data["sessionid"] = TGameSDK.SessionId;

        StartCoroutine(postServerList(TGameSDK.MainServerURL + "user/list?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));

    }

    public  IEnumerator postServerList(string _url)
    {
        WWW www = new WWW(_url);  //url 下载。  
        yield return www;
        Hashtable serverData = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
        Debug.Log("postServerList");
        Debug.Log(www.text);
        String code = replyCode(serverData);
        if (code == "0")
        {
            KEventArgs args = new KEventArgs();

            args.Set("serverlist", serverData);
            // The server list goes straight to the LoginUIContent found by an absolute scene path.
            // The lookup fails if that object is not in the scene.
            GameObject.Find("/UI Root/Manager/Login(Clone)").GetComponent<LoginUIContent>().OnServerListRet(args);
        }
        else {
            string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
            NoticeManager.Instance.PushNoticeList(new List<string>() { errorCodeStr });
            Debug.Log("------postServerList-----errorcode-------" + code);
        }
    }

    public void orderForm(int num, string productId)
    {
        Debug.Log("-------orderForm--------");
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["account_id"] = TGameSDK.AccountId;
        data["nums"] = num.ToString();
        data["sessionid"] = TGameSDK.SessionId;
        data["user_id"] = TGameSDK.UserId;
        data["area_id"] = TGameSDK.AreaId;
        data["product_id"] = productId;
        // area_id comes from TGameSDK.AreaId, which ServerItem.chooseServer sets to the chosen
        // server's id.
        StartCoroutine(postOrder(TGameSDK.MainServerURL + "order/create?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));

    }

    public  IEnumerator postOrder(string _url)
    {
        WWW www = new WWW(_url);  //url 下载。  
        Debug.Log("postOrder url :" + _url.Split('?')[0]);
        yield return www;
        Hashtable data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);

        String code = replyCode(data);
        Debug.Log("----receive order data------" + www.text);
        if (code == "0")
        {
            Hashtable content = (Hashtable)data["content"];
            Hashtable orderinfo = (Hashtable)content["orderinfo"];
            // Each orderinfo field must be present, since calling ToString on a missing key
            // throws. selfPay is given the order id, amount and title.
            String price = orderinfo["price"].ToString();
            String orderId = orderinfo["id"].ToString();
            String amount = orderinfo["amount"].ToString();
            String notifyUrl = orderinfo["notifyurl"].ToString();
            String title = orderinfo["title"].ToString();
            Debug.Log("SelfSDKPay");
			SelfSDKPay.Instance.selfPay(orderId,amount,title);

        }
        else{
            string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
            NoticeManager.Instance.PushNoticeList(new List<string>() { errorCodeStr });
            Debug.Log("------postorder-----errorcode-------" + code);
        }
    }

    public  void newUserForm()
    {

        Debug.Log("----------newUserForm----------");
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["account_id"] = TGameSDK.AccountId;
        data["sessionid"] = TGameSDK.SessionId;
        data["user_id"] = TGameSDK.UserId;
        data["nickname"] = TGameSDK.NickName;
        data["area_id"] = TGameSDK.AreaId;
        StartCoroutine(postNewUser(TGameSDK.MainServerURL + "user/upload?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));

    }

    public  IEnumerator postNewUser(string _url)
    {
        WWW www = new WWW(_url);  //url 下载。  
        yield return www;
        Hashtable data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
        String code = replyCode(data);
        if (code == "0")
        {

        }
        else{
        }
    }

    /// <summary>
    /// The reply's code; no reply, or one that is not JSON, counts as POST_ERROR (-5).
    /// </summary>
    private static string replyCode(Hashtable data)
    {
        return data == null ? "-5" : data["code"].ToString();
    }

    public string sig(Dictionary< string, string> data)
    {
        // The joined text is uppercased before hashing, so the JSON values are signed in
        // uppercase. The same dictionary is encoded again here, so the signed JSON matches the
        // JSON sent beside it as long as the dictionary is not changed in between.
        return MD5.create((TGameSDK.SCURITYCODE + MiniJSON.MiniJSON.jsonEncode(data) + TGameSDK.SCURITYCODE).ToUpper());
    }

    public  void betacodeForm(string code)
    {

        Dictionary<string, string> data = new Dictionary<string, string>();
        data["code"] = code;
        // The beta code is sent inside the signed payload under the key "code", which is also the
        // name of the query parameter.
        StartCoroutine(postBetacode(TGameSDK.MainServerURL + "public/betacode?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));

    }

    public  IEnumerator postBetacode(string _url)
    {
        WWW www = new WWW(_url);  //url 下载。  

        yield return www;

        Hashtable data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);

    }

    public void invitecard(string cardid)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["account_id"] = TGameSDK.AccountId;
        data["cardid"] = cardid;
        data["sessionid"] = TGameSDK.SessionId;
        data["user_id"] = TGameSDK.UserId;
        data["area_id"] = TGameSDK.AreaId;
        StartCoroutine(postInvitecard(TGameSDK.MainServerURL + "invitecard/consume?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));

    }

    public IEnumerator postInvitecard(string _url)
    {
        // As with the token request, only the URL before '?' is logged.
        Debug.Log(_url.Split('?')[0]);
        WWW www = new WWW(_url);  //url 下载。  
        yield return www;
        Hashtable data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
        Debug.Log("postInvitecard");
        Debug.Log(www.text);
        String code = replyCode(data);
        if (code == "0")
        {
            KEventArgs args = new KEventArgs();
            Hashtable content = (Hashtable)data["content"];
            // The reply's rewards are forwarded unchanged under DailyGiftPanel.CDKey to both the
            // MessegeCenter and the ModelManager dispatcher.
            args.Set("rewards", content["rewards"]);
            MessegeCenter.Instance.Dispach(DailyGiftPanel.CDKey, args);
            ModelManager.Instance.kDispatcher.Dispach(DailyGiftPanel.CDKey, args);
            Debug.Log(www.text);
        }
        else
        {
            string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
            NoticeManager.Instance.PushNoticeList(new List<string>() { errorCodeStr });
        }
    }
}
