using Player;
using ProtoBuf;
using PureMVC.Interfaces;

/// <summary>
/// The settings reply: stores the settings in the player's record, then tells the settings popup to redraw.
/// </summary>
public class PlayerStatusCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        Packet packet = notification.Body as Packet;
        HPSysSetting setting = Serializer.Deserialize<HPSysSetting>(packet.generateStream());
        PlayerInfo info = playerInfoModel.PlayerInfoData;
        info.sellEquip = setting.autoSellEquip;
        info.chatClose = setting.chatClose;
        info.showArea = setting.showArea;
        info.musicOn = setting.musicOn;
        info.soundOn = setting.soundOn;
        modelManager.Dispach("PlayerStatusCommand");
    }
}
