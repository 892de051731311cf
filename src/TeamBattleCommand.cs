/*
 * Decodes team-battle packets by opcode and forwards them as events on ModelManager's dispatcher.
 * Opcode 15002 carries the battle state and 15007 the member list, and any other opcode is
 * ignored. TeamBattleUIContent listens for both events while it is shown.
 */
using UnityEngine;

public class TeamBattleCommand : PureMVC.Patterns.MacroCommand {

    public TeamBattleCommand() {

    }


    public static string REFRESH_TAME_BATTLE = "TeamBattleRefresh";
    public static string SHOW_MEMBER = "ShowMember";

    public override void Execute(PureMVC.Interfaces.INotification notification) {
        base.Execute(notification);
        // 取出最新的数据
        Packet packet = notification.Body as Packet;

        // 解析新协议
        switch (packet.getOpcode()) {
            // 获取副本数据        
            case 15002:
                {
                    TeamBattle.HPTeamBattleSyncS dataPacket = ProtoBuf.Serializer.Deserialize<TeamBattle.HPTeamBattleSyncS>(packet.generateStream());
                    KEventArgs data = new KEventArgs();
                    // The key teamBattleInfo must match the one read in
                    // TeamBattleUIContent.onTeamInfo.
                    data.data["teamBattleInfo"] = dataPacket;
                    ModelManager.Instance.kDispatcher.Dispach(REFRESH_TAME_BATTLE, data);
                    break;
                }
            case 15007:
                {
                    TeamBattle.HPTeamMemberSyncS dataPacket = ProtoBuf.Serializer.Deserialize<TeamBattle.HPTeamMemberSyncS>(packet.generateStream());
                    KEventArgs data = new KEventArgs();
                    // Read back under memberInfo by TeamBattleUIContent.onShowMember.
                    data.data["memberInfo"] = dataPacket;
                    ModelManager.Instance.kDispatcher.Dispach(SHOW_MEMBER, data);
                    break;
                }
        }
    }
}
