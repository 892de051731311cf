/*
 * Sets up the game's PureMVC facade as a single shared instance and fills its controller with
 * commands. Some commands are keyed by notification names. Most are keyed by a packet opcode
 * written as decimal text, so a notification sent under that text runs the command registered for
 * it. Several opcodes often share one command class. The controller is filled while the facade is
 * being constructed, so the first GetInstance call builds the whole table.
 */
using System;
using PureMVC.Patterns;

/// <summary>
/// The game's facade: a command for each notification name, and for each packet the command registered
/// under its opcode.
/// </summary>
public class ApplicationFacade : Facade
{
    /// <summary>
    /// The Facade base constructor stores the new object in m_instance, so the cast below succeeds
    /// once the object exists.
    /// </summary>
    public static ApplicationFacade GetInstance()
    {
        if (!(m_instance is ApplicationFacade))
        {
            new ApplicationFacade();
        }
        return (ApplicationFacade)m_instance;
    }

    /// <summary>
    /// The PureMVC Facade base calls this during construction, before GetInstance returns.
    /// </summary>
    protected override void InitializeController()
    {
        RegisterCommand("Startup", typeof(InitCommand));
        RegisterCommand("LoginCommand", typeof(LoginCommand));
        RegisterCommand("LogoutCommand", typeof(LogoutCommand));
        // One command class can stand under several names; these three notifications all run
        // ShowTipPanelCommand.
        RegisterCommand("ShowConfirmPanel", typeof(ShowTipPanelCommand));
        RegisterCommand("ShowAlert", typeof(ShowTipPanelCommand));
        RegisterCommand("ShowTipPanel", typeof(ShowTipPanelCommand));
        RegisterCommand(RequestBattle.NAME, typeof(RequestBattle));
        RegisterCommand(SweepBoss.NAME, typeof(SweepBoss));
        RegisterCommand(BuyEliteFightTimes.NAME, typeof(BuyEliteFightTimes));
        RegisterCommand(ShowBattleResult.NAME, typeof(ShowBattleResult));
        RegisterCommand(ShowSweepBossResult.NAME, typeof(ShowSweepBossResult));
        RegisterCommand(ShowBattleStat.NAME, typeof(ShowBattleStat));
        RegisterCommand(HideBattleStat.NAME, typeof(HideBattleStat));
        RegisterCommand(ShowQuickBattlePanel.NAME, typeof(ShowQuickBattlePanel));
        RegisterCommand(SendChatMessage.NAME, typeof(SendChatMessage));

        // Each opcode is registered under its decimal text; for example, 10002 puts ShopCommand
        // under the name "10002".
        RegisterPackets(typeof(ShopCommand), 10002, 10004);
        RegisterPackets(typeof(AllianceCommand), 9002, 9004, 9006, 9008, 9014, 9017, 9019, 9021, 9022);
        RegisterPackets(typeof(EquipOprCommand), 5002, 5004, 5006, 5008, 5010, 5012, 5014, 5016, 5018, 5020, 5022, 5024, 5026, 5028, 5030, 5032);
        RegisterPackets(typeof(GetActivityCommand), 80002, 80302, 80304, 81002, 81004, 81202, 81204, 81602, 81604);
        RegisterPackets(typeof(TeamBattleCommand), 15002, 15007);
        RegisterPackets(typeof(BattleModuleDataSync), 112, 11002, 11006, 11008, 11010);
        RegisterPackets(typeof(ChatModuleDataSync), 101);
        // The Opcode values are cast to int so they take the same decimal-text form as the literal
        // opcodes above.
        RegisterPackets(typeof(RoleCommand), (int)Opcode.PROTO_ROLE_CREATE_RET, (int)Opcode.PROTO_ROLE_LIST_PUSH, (int)Opcode.PROTO_ROLE_BAPTIZE_RET,
            (int)Opcode.PROTO_ROLE_REPLACE_RET, (int)Opcode.PROTO_BASIC_INFO_RET, (int)Opcode.PROTO_CHAT_MSG);
        RegisterPackets(typeof(PlayerInfoCommand), (int)Opcode.LOGIN_RET, (int)Opcode.ROLE_INFO_SYNC, (int)Opcode.PLAYER_STATE_SYNC);
        RegisterPackets(typeof(PlayerStatusCommand), 202);
        RegisterPackets(typeof(ErrorCodeCommand), (int)Opcode.ERROR_CODE);
        RegisterPackets(typeof(ConsumCommand), (int)Opcode.CONSUME_INFO);
        RegisterPackets(typeof(AttributeChangeCommand), (int)Opcode.ATTRIBUTE_CHANGE);
        RegisterPackets(typeof(EquipInfoCommand), (int)Opcode.EQUIP_INFO_SYNC);
        RegisterPackets(typeof(ItemInfoCommand), (int)Opcode.ITEM_INFO_SYNC);
        RegisterPackets(typeof(ItemOprCommand), 3002);
        RegisterPackets(typeof(MissionCommand), (int)Opcode.MISSION_LIST);
        RegisterPackets(typeof(SkillCommand), (int)Opcode.SKILL_INFO_SYNC);
        RegisterPackets(typeof(SkillSyncCommand), (int)Opcode.SKILL_SYNC);
        RegisterPackets(typeof(ContinuePayCommand), (int)Opcode.CONTINUE_PAY);
        RegisterPackets(typeof(BattleInfoSync), (int)Opcode.BATTLE_INFO);
        RegisterPackets(typeof(RequestBattleResponse), (int)Opcode.BATTLE_NEXT_INFO);
        RegisterPackets(typeof(BattleStatisticsSync), (int)Opcode.MAP_STATISTICS);
        RegisterPackets(typeof(RechargeCommand), (int)Opcode.RECHARGE_INFO_RET);
        // ChatViewCommand stands under three notification names.
        RegisterCommand(BattleNotifications.SHOW_CHAT_VIEW, typeof(ChatViewCommand));
        RegisterCommand(BattleNotifications.HIDE_CHAT_VIEW, typeof(ChatViewCommand));
        RegisterCommand(ChatNotifications.NEW_MESSAGES_PUSH, typeof(ChatViewCommand));
        RegisterCommand("ShowSetupPanel", typeof(ShowSetupPanelCommand));
    }

    /// <summary>
    /// Registers commandType once for each opcode given; with no opcodes it registers nothing.
    /// </summary>
    private void RegisterPackets(Type commandType, params int[] opcodes)
    {
        foreach (int opcode in opcodes)
        {
            RegisterCommand(opcode.ToString(), commandType);
        }
    }
}
