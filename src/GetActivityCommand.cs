/*
 * Turns activity-related server packets into dispatcher events. The notification body is read as a
 * Packet, and its opcode picks a protobuf reply type to deserialize. Selected fields are then
 * copied into a KEventArgs under fixed keys for the named event. Each handled opcode dispatches
 * once, except the open-activity sync, which sends the same arguments to two events. Opcodes not
 * listed fall through the switch without any event.
 */
using UnityEngine;
using ProtoBuf;
using Activity;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class GetActivityCommand : MacroCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		// The body must be a Packet; with any other body the cast gives null and the opcode read
		// throws.
		Packet packet = notification.Body as Packet;
		switch (packet.getOpcode()) {
		case 80002:
			HPOpenActivitySyncS info = Serializer.Deserialize<HPOpenActivitySyncS> (packet.generateStream ());
			
			var list = info.activity;
			
			Debug.Log ("GetActivity");
			KEventArgs args = new KEventArgs ();
			args.data ["list"] = list;
			ModelManager.Instance.kDispatcher.Dispach ("UpdataActivityMainItem", args);
            // Both listeners receive the same args object, so the activity list under "list" is
            // shared by the two panels.
            ModelManager.Instance.kDispatcher.Dispach(DailyGiftPanel.UPDATAITEM, args);
			
			break;
		case 80302:
			HPContinueRechargeInfoRet contirnuePay = Serializer.Deserialize<HPContinueRechargeInfoRet> (packet.generateStream ());
			
			int count = contirnuePay.continueRechargedays;
			int time = contirnuePay.surplusTime;
			var gotidlist = contirnuePay.gotAwardCfgId;
			
			KEventArgs args1 = new KEventArgs ();
			args1.data ["day"] = count;
			args1.data ["time"] = time;
			args1.data ["list"] = gotidlist;
			ModelManager.Instance.kDispatcher.Dispach ("ContinusPay", args1);
			break;
		// The award reply reuses the "time" key but sends a single id under "gotid" instead of the
		// "list" of the info reply.
		case 80304:
			HPGetContinueRechargeAwardRet finish = Serializer.Deserialize<HPGetContinueRechargeAwardRet> (packet.generateStream ());
			
			int time1 = finish.surplusTime;
			int gotid = finish.gotAwardCfgId;
			
			
			KEventArgs args2 = new KEventArgs ();
			args2.data ["time"] = time1;
			args2.data ["gotid"] = gotid;
			ModelManager.Instance.kDispatcher.Dispach ("ContinuePayUpdate", args2);
			break;
		case 81602:
			HPAccLoginInfoRet loginInfo = Serializer.Deserialize<HPAccLoginInfoRet> (packet.generateStream ());
			
			int loginCount = loginInfo.loginDays;
			int loginLeft = loginInfo.leftTime;
			var loginlist = loginInfo.gotAwardCfgId;
			
			KEventArgs args3 = new KEventArgs ();
			args3.data ["day"] = loginCount;
			args3.data ["time"] = loginLeft;
			args3.data ["list"] = loginlist;
			
			ModelManager.Instance.kDispatcher.Dispach ("LoginReward", args3);
			break;
		case 81604:
			HPAccLoginAwardsRet loginUpdate = Serializer.Deserialize<HPAccLoginAwardsRet> (packet.generateStream ());
			
			
			int loginLeftU = loginUpdate.leftTime;
			var loginlistU = loginUpdate.gotAwardCfgId;
			
			KEventArgs args4 = new KEventArgs ();
			args4.data ["time"] = loginLeftU;
			// Login award updates use the key "gotids", unlike the "list" key of the login info
			// reply, so each listener reads its event by that event's own keys.
			args4.data ["gotids"] = loginlistU;
			
			ModelManager.Instance.kDispatcher.Dispach ("LoginRewardUpdate", args4);
			break;
            
		case 81202:
			HPVipWelfareInfoRet infoRet = Serializer.Deserialize<HPVipWelfareInfoRet> (packet.generateStream ());
			
			int awardStatus = infoRet.awardStatus;
			KEventArgs arg = new KEventArgs ();
			arg.data ["awardStatus"] = awardStatus;
			// The info reply and the reward reply both raise "VipWelffare" with only awardStatus,
			// so one handler serves both.
			ModelManager.Instance.kDispatcher.Dispach ("VipWelffare", arg);
			break;
		case 81204:
			HPVipWelfareRewardRet rewardRet = Serializer.Deserialize<HPVipWelfareRewardRet> (packet.generateStream ());
			
			int rewardStatus = rewardRet.awardStatus;
			KEventArgs rewardArg = new KEventArgs ();
			rewardArg.data ["awardStatus"] = rewardStatus;
			ModelManager.Instance.kDispatcher.Dispach ("VipWelffare", rewardArg);
			break;

		case 81002:
			HPSingleRechargeInfoRet singlePay = Serializer.Deserialize<HPSingleRechargeInfoRet> (packet.generateStream ());
			var canGetlist = singlePay.canGetAwardCfgId;
			var gotlist = singlePay.gotAwardCfgId;
			int time2 = singlePay.surplusTime;
			
			KEventArgs arg3 = new KEventArgs ();
			// The single-recharge info event carries both the claimable ids and the already
			// claimed ids, plus the remaining time.
			arg3.data ["canGetlist"] = canGetlist;
			arg3.data ["time"] = time2;
			arg3.data ["gotlist"] = gotlist;
			ModelManager.Instance.kDispatcher.Dispach ("SingleRecharge", arg3);
			break;
		case 81004:
			HPSingleRechargeAwardsRet changePay = Serializer.Deserialize<HPSingleRechargeAwardsRet> (packet.generateStream ());
			
			
			int timea = changePay.surplusTime;
			var gotida = changePay.gotAwardCfgId;
			
			
			KEventArgs arga = new KEventArgs ();
			arga.data ["time"] = timea;
			// "gotid" here holds the single claimed id from the reply.
			arga.data ["gotid"] = gotida;
			ModelManager.Instance.kDispatcher.Dispach ("SingleRechargeUpdate", arga);
			break;
		}
	}
}
