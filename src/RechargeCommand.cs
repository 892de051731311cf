using PureMVC.Interfaces;
using PureMVC.Patterns;
using ProtoBuf;

/// <summary>
/// Hands the recharge products to the recharge popup.
/// </summary>
public class RechargeCommand : MacroCommand
{
    public const string RECHARGE_INFO = "RechargeCommand.RECHARGE_INFO";

    public override void Execute(INotification notification)
    {
        // The MacroCommand base runs any added subcommands before the packet is read.
        base.Execute(notification);
        Packet packet = notification.Body as Packet;
        Recharge.HPRechargeInfoRet info = Serializer.Deserialize<Recharge.HPRechargeInfoRet>(packet.generateStream());
        KEventArgs args = new KEventArgs();
        // The list is never null, because the proto field is initialised.
        args.Set("items", info.items);
        // This is dispatched through kDispatcher, not as a PureMVC notification.
        ModelManager.Instance.kDispatcher.Dispach(RECHARGE_INFO, args);
    }
}
