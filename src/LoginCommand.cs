using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// Connects to the server chosen in the server list, or else the one chosen last time, and sends the login.
/// </summary>
public class LoginCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        Params param = notification.Body as Params;
        ServerItemInfo server = ServerList.curServerInfo;
        string host = server != null ? server.serverIp : PlayerPrefs.GetString("ServerIPKey");
        int port = server != null ? server.port : PlayerPrefs.GetInt("ServerPortKey");
        packetManager.Connect(host, port);

        Player.HPLogin login = new Player.HPLogin();
        login.puid = param.Get("puid") as string;
        login.deviceId = param.Get("deviceId") as string;
        login.platform = param.Get("platform") as string;
        login.version = param.Get("version") as string;
        login.token = param.Get("token") as string;
        packetManager.sendProto((int)Opcode.LOGIN, login);
    }
}
