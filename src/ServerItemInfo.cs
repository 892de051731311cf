/// <summary>
/// Holds one server entry's name, id as text, IP address and port.
/// </summary>
public class ServerItemInfo
{
    public string serverName;
    public string serverId;
    public string serverIp;
    public int port;

}
