using UnityEngine;

/// <summary>
/// The login panel: the chosen server's name, the server list popup and the enter button.
/// </summary>
public class LoginUIContent : KUIContent
{
    public const string SelectItem = "LoginUIContent.SelectItem";

    private UILabel serverName;
    private KEventArgs serverList;

    public override void Awake()
    {
        base.Awake();
        serverName = transform.Find("Container/ServerButton/Label").GetComponent<UILabel>();
    }

    public override void show()
    {
        serverName.text = PlayerPrefs.GetString("ServerNameKey");
        MessegeCenter.Instance.AddModelListenner(SelectItem, OnSelectItem);
    }

    public override void hide()
    {
        MessegeCenter.Instance.RemoveModelListener(SelectItem, OnSelectItem);
    }

    private void OnSelectItem(KBaseEvent<string, KEventArgs> args)
    {
        serverName.text = args.data.Get("serverName").ToString();
    }

    /// <summary>
    /// Keeps the sign-in service's server list and shows it.
    /// </summary>
    public void OnServerListRet(KEventArgs args)
    {
        serverList = args;
        OnServerButtonClick();
    }

    public void OnServerButtonClick()
    {
        if (serverList != null)
        {
            GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ServerList]);
            UIManager.Instance.PopUI(go, serverList);
        }
    }

    /// <summary>
    /// Logs in to the chosen server with the sign-in service's session.
    /// </summary>
    public void OnEnterClick()
    {
        Params param = new Params();
        param.Set("puid", TGameSDK.AccountId);
        param.Set("deviceId", TGameSDK.getMACAddress());
        param.Set("platform", TGameSDK.PartnerId);
        param.Set("version", TGameSDK.Version);
        param.Set("token", TGameSDK.SessionId);
        SendNotification("LoginCommand", param);
    }
}
