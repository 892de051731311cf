/*
 * Deserializes the mission list from the packet and dispatches it under the "itemlist" key. On the
 * first run in the process, it may also pop the daily gift window.
 */
using UnityEngine;
using Mission;
using ProtoBuf;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MissionCommand : MacroCommand
{
    /// <summary>
    /// 是否已经弹出过每日礼包界面
    /// </summary>
    public static bool IsPop = false;
    /// <summary>
    /// Execute the specified notification.
    /// </summary>
    /// <param name="notification">Notification.</param>
    public override void Execute(INotification notification)
    {
        base.Execute (notification);
        Packet packet = notification.Body as Packet;
        HPMissionListS info = Serializer.Deserialize<HPMissionListS> (packet.generateStream ());

        var list = info.infos;
        KEventArgs args = new KEventArgs ();
        args.data ["itemlist"] = list;

        ModelManager.Instance.kDispatcher.Dispach (DailyGiftPanel.MissionUpdata, args);

        // IsPop is static and set before the scan, so only the first mission list is checked. If
        // none of its entries has tag set, the window is not popped later either, and at most one
        // window opens.
        if (!IsPop) {
            IsPop = true;
            foreach (var item in list) {
                if (item.tag) {
                    GameObject go = AssetManager.GetInstances ().GetGameObject (UIManager.POP_Path [UIManager.PopName.DailyGiftUI], false);
                    UIManager.Instance.PopUI (go, null);
                    break;
                }
            }
        }
    }
}
