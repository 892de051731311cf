using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// "ShowConfirmPanel", "ShowAlert" and "ShowTipPanel" open the tip panel with their Params; a confirmation adds cancel.
/// </summary>
public class ShowTipPanelCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        Params param = notification.Body as Params;
        if (notification.Name == "ShowConfirmPanel")
        {
            param.Set("confirm", true);
        }
        GameObject go = assetManager.GetGameObject(UIManager.POP_Path[UIManager.PopName.TipPanel]);
        UIManager.Instance.PopUI(go, param);
    }
}
