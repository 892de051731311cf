using System;
using PureMVC.Interfaces;

/// <summary>
/// Closes the connection and the open panels, so that their listeners and mediators go with them, and empties
/// the models.
/// </summary>
public class LogoutCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        packetManager.Close();
        foreach (UIManager.UIType type in Enum.GetValues(typeof(UIManager.UIType)))
        {
            UIManager.Instance.HidePanel(type, true);
        }
        modelManager.ClearModels();
    }
}
