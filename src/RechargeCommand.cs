using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Hands the recharge products to the recharge popup.
/// </summary>
public class RechargeCommand : MacroCommand
{
    public const string RECHARGE_INFO = "RechargeCommand.RECHARGE_INFO";

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
    }
}
