/*
 * Takes a Packet as the notification body and branches on its opcode: login reply, role sync or
 * state sync. Any other opcode does nothing. The login branch fills the models before it sends the
 * update notifications and switches panels, so listeners and the shown panel see filled models.
 * The role sync opens the main screen only when it brings the first main role.
 */
using System.Collections.Generic;
using Player;
using ProtoBuf;
using PureMVC.Interfaces;

/// <summary>
/// The login reply and the role and state syncs: fills the player and role models, then opens role creation
/// for a player with no role, or the main screen.
/// </summary>
public class PlayerInfoCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        Packet packet = notification.Body as Packet;
        RoleModel roleModel = modelManager.GetModel<RoleModel>();
        switch (packet.getOpcode())
        {
            case (int)Opcode.LOGIN_RET:
                HPLoginRet loginRet = Serializer.Deserialize<HPLoginRet>(packet.generateStream());
                // A non-zero status shows the error text and leaves every model untouched.
                if (loginRet.status != 0)
                {
                    NoticeManager.Instance.pushNotice(dataManager.getErrorCode(loginRet.status));
                    return;
                }
                TGameSDK.IsLogined = true;
                // A missing stateInfo is replaced with an empty one, so later counter reads find
                // an object.
                playerInfoModel.StateInfo = loginRet.stateInfo ?? new HPPlayerStateSync();
                // With passMapId 5, every map with an id up to 6 is kept.
                playerInfoModel.MapList = OpenMaps(loginRet.playerInfo.passMapId);
                playerInfoModel.SetPlayerInfo(loginRet.playerInfo);
                roleModel.RoleInfos = loginRet.roleInfos;
                modelManager.Dispach("UserInfoAssmebli_M");
                SendNotification("UpdateUserInfo", loginRet.playerInfo);
                SendNotification("UpdateUserStateInfo", playerInfoModel.StateInfo);

                UIManager.Instance.HidePanel(UIManager.UIType.Login, true);
                TGameSDK.TGameLoginInc.hide();
                // mainRole is read after RoleInfos is set from the reply, so the panel choice
                // follows the new roles.
                if (roleModel.mainRole == null)
                {
                    UIManager.Instance.ShowPanel(UIManager.UIType.CreateRoleContent);
                }
                else
                {
                    UIManager.Instance.ShowPanel(UIManager.UIType.MainContain);
                }
                SendNotification("LoginComplete");
                break;
            case (int)Opcode.ROLE_INFO_SYNC:
                HPRoleInfoSync roleSync = Serializer.Deserialize<HPRoleInfoSync>(packet.generateStream());
                // This is checked before RoleInfos is replaced, so the change from no role to a
                // role can be seen. Later syncs, with a role already present, switch no panel.
                bool firstRole = roleModel.mainRole == null;
                roleModel.RoleInfos = roleSync.roleInfos;
                if (firstRole && roleModel.mainRole != null)
                {
                    UIManager.Instance.HidePanel(UIManager.UIType.Loading, true);
                    UIManager.Instance.ShowPanel(UIManager.UIType.MainContain);
                }
                break;
            case (int)Opcode.PLAYER_STATE_SYNC:
                playerInfoModel.StateInfo = Serializer.Deserialize<HPPlayerStateSync>(packet.generateStream());
                SendNotification("UpdateUserStateInfo", playerInfoModel.StateInfo);
                // The boss count is also sent on its own, under the same name that
                // UpdateBossFightTimes uses.
                SendNotification(BattleNotifications.UPDATE_CHALLENGE_BOSS_TIMES, playerInfoModel.StateInfo.bossFightTimes);
                break;
        }
    }

    /// <summary>
    /// The maps up to the one after the last passed map.
    /// </summary>
    private List<mapData> OpenMaps(int passMapId)
    {
        List<mapData> maps = new List<mapData>();
        foreach (BaseData data in dataManager.GetAllData<mapData>().Values)
        {
            // Ids are compared with passMapId + 1, so with passMapId 0 only ids up to 1 pass.
            // Order is whatever order Values yields.
            if (data.getId() <= passMapId + 1)
            {
                maps.Add(data as mapData);
            }
        }
        return maps;
    }
}
