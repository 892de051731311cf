/*
 * Routes incoming server packets by opcode. A successful role creation swaps the creation screen
 * for the loading screen, and a name clash shows a notice. Role-list pushes, replace results and
 * baptize results are re-broadcast as ModelManager events. Basic info updates the player model and
 * refreshes the account UI. Chat messages open the chat pop with the decoded message. Opcodes not
 * listed in the switch fall through and do nothing.
 */
using Player;
using ProtoBuf;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using RoleOpr;
using UnityEngine;
using Chat;

public class RoleCommand : MacroCommand
{
    /// <summary>
    /// These two strings are the event names listeners subscribe to for baptize and replace
    /// results.
    /// </summary>
    public const string ROLE_BAPTIZE_M = "RoleCommand.ROLE_BAPTIZE_M";
    public const string ROLE_REPLACE_M = "RoleCommand.ROLE_REPLACE_M";

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // The body must be a Packet; otherwise the as-cast yields null and getOpcode throws.
        Packet packet = notification.Body as Packet;
        switch (packet.getOpcode())
        {
            // 创建角色
            case (short)Opcode.PROTO_ROLE_CREATE_RET:
                HPRoleCreateRet roleCreateRet = Serializer.Deserialize<HPRoleCreateRet>(packet.generateStream());
                Debug.Log("@@@RoleCreateStatus:" + roleCreateRet.status);
                // Status 0 means success and CODE_EXIST means the name is taken. Any other status
                // is only logged on the line above.
                if (roleCreateRet.status == 0)
                {
                    UIManager.Instance.HidePanel(UIManager.UIType.CreateRoleContent, true);
                    UIManager.Instance.ShowPanel(UIManager.UIType.Loading);
                }else if(roleCreateRet.status == (int)Opcode.CODE_EXIST){
                    NoticeManager.Instance.pushNotice(DataManager.Instance.parseLanSymbol("@NameAlreadyExists"));
                }
                break;
            case (short)Opcode.PROTO_ROLE_LIST_PUSH:
                ModelManager.Instance.Dispach(RoleModel.FIGHTING_ROLE, null);
                break;
            case (short)Opcode.PROTO_ROLE_BAPTIZE_RET:
                HPRoleBaptizeRet baptizeRet = Serializer.Deserialize<HPRoleBaptizeRet>(packet.generateStream());

                //发送事件
                KEventArgs args = new KEventArgs();
                // The whole decoded baptize reply is passed on under "PROTO_VO".
                args.Set("PROTO_VO", baptizeRet);
                ModelManager.Instance.Dispach(ROLE_BAPTIZE_M, args);
                break;
            case (short)Opcode.PROTO_ROLE_REPLACE_RET:
                ModelManager.Instance.Dispach(ROLE_REPLACE_M, null);
                break;
            case (short)Opcode.PROTO_BASIC_INFO_RET:
                // The player model is updated before REFLASH is dispatched, so listeners read the
                // new values.
                ModelManager.Instance.GetModel<PlayerBasicInfoModel>().SetPlayerInfo(Serializer.Deserialize<PlayerInfo>(packet.generateStream()));
                ModelManager.Instance.kDispatcher.Dispach(AccountUIContent.REFLASH, null);
                break;
            //接受聊天信息
            case (short)Opcode.PROTO_CHAT_MSG:
                Debug.Log("接受了聊天信息");
                HPChatMsg chat = Serializer.Deserialize<HPChatMsg>(packet.generateStream());
                GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ChatContent], false);
                Params param = new Params();
                // The decoded chat message reaches the pop under the key "chat".
                param.Set("chat",chat);
                UIManager.Instance.PopUI(go, param);
                break;
        }
    }
}
