/*
 * Handles incoming alliance packets. Execute reads the opcode of the Packet in the notification
 * body and deserializes the matching protobuf message. It then stores the message in
 * AllianceModel, forwards part of it to listeners through kDispatcher events named by the static
 * strings below, or asks MainContainMediator to change scene. Listeners read the payload from
 * KEventArgs.data under fixed keys, so a key renamed here must also change in the listener.
 * Packets with an unhandled opcode are only logged.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ProtoBuf;
using Alliance;

public class AllianceCommand: MacroCommand
{
    public static string CAN_JOIN_LIST_REFERSH = "JoinRefreshList";
public static string JOIN_LIST_REFERSH = "JoinRefreshList";
public static string RANK_LIST_REFERSH = "RankRefreshList";

public static string REFRESH_ALLIANCE_VIEW  = "RefreshAllianceView";
public static string BOSS_HARM  = "BossHarm";
public static string MEMBER_LIST_REFERSH  = "AllianceCommand.MEMBER_LIST_REFERSH";
public static string ALLIANCE_SHOP_LIST  = "ALLIANCE_SHOP_LIST";
public static string REFRESH_HARM_SORT  = "RefreshHarmSort";

	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// The body must be a Packet; otherwise the as-cast yields null and the first getOpcode
		// call throws.
		Packet p=notification.Body as Packet;
		AllianceModel model = ModelManager.Instance.GetModel<AllianceModel>();
		Debug.Log("------------------------->"+p.getOpcode());
		switch(p.getOpcode()){
		case 9021:
			HPAllianceEnterS enterS = ProtoBuf.Serializer.Deserialize<HPAllianceEnterS>(p.generateStream());
			// HasAlliance and MyMemberInfo come only from this message, separately from the
			// alliance info that IsHaveAlliance checks.
			model.HasAlliance = enterS.hasAlliance;
			model.MyMemberInfo = enterS.myInfo;		

			if(!model.HasAlliance)
			{	
				Params param  = new Params();
				param.Set("ID", MainContain.SceneType.NoAllianceId);
				SendNotification("MainContainMediator.CHANGE_SCENE", param);
			}

			// Dispatched whether or not the scene changed above.
			ModelManager.Instance.kDispatcher.Dispach(REFRESH_ALLIANCE_VIEW);
			break;
		case 9002:
			HPAllianceInfoS allianceInfo=ProtoBuf.Serializer.Deserialize<HPAllianceInfoS>(p.generateStream());
			model.setAllianceInfo(allianceInfo);
			// GetMyAllianceInfo returns the object just stored, so the scene depends on whether
			// deserialization produced an object; the refresh event fires only on the alliance
			// branch.
			if (model.GetMyAllianceInfo() != null) {
				Params param = new Params();
				param.Set("ID", MainContain.SceneType.AllianceId);
				SendNotification("MainContainMediator.CHANGE_SCENE", param);
				
				ModelManager.Instance.kDispatcher.Dispach(REFRESH_ALLIANCE_VIEW);
			} else {
				Params param = new Params();
				param.Set("ID", MainContain.SceneType.NoAllianceId);
				SendNotification("MainContainMediator.CHANGE_SCENE", param);
			}
			break;
		case 9017:
			HPAllianceJoinListS joinList = ProtoBuf.Serializer.Deserialize<HPAllianceJoinListS>(p.generateStream());
			// Switch sections share one scope, so arg declared here is reassigned, not redeclared,
			// by later cases; moving or deleting this case breaks them.
			KEventArgs arg = new KEventArgs();
			// The whole message goes under refreshList, while the other cases pass a single field
			// of theirs.
			arg.data["refreshList"] = joinList;
			ModelManager.Instance.kDispatcher.Dispach(CAN_JOIN_LIST_REFERSH, arg);
			break;
		case 9006:
			HPAllianceMemberS memberS=ProtoBuf.Serializer.Deserialize<HPAllianceMemberS>(p.generateStream());
			model.setAllianceMembers(memberS.memberList);
			// Listeners read member data from the model, not the event; this event goes through
			// ModelManager.Instance.Dispach with null arguments rather than through kDispatcher.
			ModelManager.Instance.Dispach(MEMBER_LIST_REFERSH, null);
			break;
		case 9019:
			HPAllianceRankingS rankingS=ProtoBuf.Serializer.Deserialize<HPAllianceRankingS>(p.generateStream());
			arg = new KEventArgs();
			arg.data["rankList"] = rankingS.rankings; 
			ModelManager.Instance.kDispatcher.Dispach(RANK_LIST_REFERSH, arg);
			break;
		case 9022:
			HPAllianceBossHarmS bossHarm=ProtoBuf.Serializer.Deserialize<HPAllianceBossHarmS>(p.generateStream());
			arg = new KEventArgs();
			arg.data["harm"] = bossHarm.value;
			ModelManager.Instance.kDispatcher.Dispach(BOSS_HARM, arg);
			break;
		case 9014:
			HPAllianceShopS shopS=ProtoBuf.Serializer.Deserialize<HPAllianceShopS>(p.generateStream());
			arg = new KEventArgs();
			arg.data["items"] = shopS.items;
			ModelManager.Instance.kDispatcher.Dispach(ALLIANCE_SHOP_LIST, arg);
			break;
        case 9008:
            HPAllianceHarmSortS harmsort = ProtoBuf.Serializer.Deserialize<HPAllianceHarmSortS>(p.generateStream());
            arg = new KEventArgs();
            arg.data["harmSort"] = harmsort.harms;
            ModelManager.Instance.kDispatcher.Dispach(REFRESH_HARM_SORT, arg);
            break;
		case 9004:
			// No message body is read; the packet alone moves the player to the no-alliance scene.
			Params switchScene  = new Params();
			switchScene.Set("ID", MainContain.SceneType.NoAllianceId);
			SendNotification("MainContainMediator.CHANGE_SCENE", switchScene);

			break;
		}
	}
}
