/*
 * Runs at startup to make sure the shared manager components exist on the Manager object. It then
 * either opens the login panel or, when the debug flag is set, sends a login notification with
 * fixed test values.
 */
using UnityEngine;

public class InitCommand : PureMVC.Patterns.MacroCommand {

    public InitCommand() {
    }

    /// <summary>
    /// When true, Execute skips the login panel and logs in directly through LoginForDebug.
    /// </summary>
    public static bool debug = false;

    public override void Execute(PureMVC.Interfaces.INotification notification) {
        InitializeManagers();
        if (debug) {
            //测试，直接登录
            LoginForDebug();
        } else {
            UIManager.Instance.ShowPanel(UIManager.UIType.Login);
        }
    }

    protected void LoginForDebug(){
        Params param = new Params();
        param.Set("puid", "test1");
        param.Set("deviceId", "xxx");
        param.Set("platform", "x360");
        param.Set("version", "1.0");
        param.Set("token", "sdasdasd");
        SendNotification("LoginCommand", param);
    }

    /**
     * 初始化公用管理器
     */
    protected void InitializeManagers() {
        // Requires a scene object named Manager. Each component is added only while its Instance
        // is still null, so running this twice adds nothing new and NoticeManager.Init runs only
        // once.
        GameObject managers = GameObject.Find("Manager");
        if(CoolTimeManager.Instance == null) {
            CoolTimeManager.Instance = managers.AddComponent<CoolTimeManager>();
        }
        if(NetEventsDelegate.Instance == null) {
            NetEventsDelegate.Instance = managers.AddComponent<NetEventsDelegate>();
        }
        if(UIManager.Instance == null) {
            UIManager.Instance = managers.AddComponent<UIManager>();
        }
        if(NoticeManager.Instance == null) {
            NoticeManager.Instance = managers.AddComponent<NoticeManager>();
            NoticeManager.Instance.Init();
        }
    }
}
