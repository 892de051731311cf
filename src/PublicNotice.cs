/*
 * Popup that shows one announcement. show() either puts the title and text passed in its Params
 * into the labels or, when "TYPE" is absent, requests the notice list over HTTP. The reply is
 * handled in a coroutine that fills the two labels. OnClickClose hides the popup through
 * UIManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class PublicNotice : KUIContent
{
    public UILabel content;
    public UILabel title;



    private void Awake() 
    { 
    }

    public void formWeb()
    {
        // The query value is the JSON of these fields followed by their signature, URL-escaped as
        // one string.
        Dictionary<string, string> data = new Dictionary<string,string>();
        data["version"] = "1.1.0";
        data["sdkversion"] = "1.0.1";

        data["partner_id"] = "YOUR_PARTNER_ID";
    
        //数据发送请求
        StartCoroutine(_http_request("http://notice.example/api2/public/init/?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + main_server_sign_step_1(data))));
    }

    IEnumerator _http_request(string _URL_LINK)
    {
        // Yielding the WWW suspends the coroutine until the download finishes, so the labels are
        // set on a later frame.
        WWW www = new WWW(_URL_LINK);
        yield return www;

        // Only a "0" code fills the labels, and then only from the first notice in noticelist;
        // no reply, other codes and an empty list leave the text unchanged.
        var Data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
        if (Data == null)
        {
            yield break;
        }
        string code = Data["code"].ToString();
        if ("0" == code)
        {
            Hashtable con = (Hashtable)Data["content"];
            ArrayList list = (ArrayList)con["noticelist"];
            if (list.Count == 0)
            {
                yield break;
            }
            Hashtable item = (Hashtable)list[0];
            title.text = item["title"].ToString();
            content.text = item["content"].ToString();
        }
    }

    private string main_server_sign_step_1(Dictionary<string, string> data)
    {
        // The JSON is wrapped in the sign key on both sides, uppercased as a whole and then hashed
        // with MD5.create.
        return MD5.create(("YOUR_SIGN_KEY" + MiniJSON.MiniJSON.jsonEncode(data) + "YOUR_SIGN_KEY").ToUpper());
    }

	public override void show(Params param) 
    {
        base.show(param);

        // Only the presence of "TYPE" is checked; "title" and "text" are then expected to be
        // present.
        if (param.Get("TYPE") != null)
        {
            title.text = param.Get("title").ToString();
            content.text = param.Get("text").ToString();
        }
        else
        {
            
            formWeb();
        }
	}
	
	/// <summary>
	/// Overridden empty, so base.hide() is not called here.
	/// </summary>
	public override void hide()
    { 
	}

    //－－－－－－－－－－－－－－－－－－ 点击事件响应－－－－－－－－－－－－－
    public void OnClickClose()
    {
        UIManager.Instance.HidePop(base.gameObject, true);
    }
}
