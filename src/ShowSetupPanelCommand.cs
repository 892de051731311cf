using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// "ShowSetupPanel" opens the hook-setting popup.
/// </summary>
public class ShowSetupPanelCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        GameObject go = assetManager.GetGameObject(UIManager.POP_Path[UIManager.PopName.HookSetting]);
        UIManager.Instance.PopUI(go);
    }
}
