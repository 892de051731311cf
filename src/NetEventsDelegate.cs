using UnityEngine;

/// <summary>
/// On the main thread, hands each packet that arrived to ApplicationFacade as the notification named by its opcode.
/// </summary>
public class NetEventsDelegate : MonoBehaviour
{
    public static NetEventsDelegate Instance;

    void Update()
    {
        Packet packet;
        while (PacketManager.getInstance().TryReceive(out packet))
        {
            ApplicationFacade.GetInstance().SendNotification(packet.getOpcode().ToString(), packet);
        }
    }
}
