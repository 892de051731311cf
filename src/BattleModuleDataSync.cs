/*
 * Routes battle-related server packets by opcode to handlers that decode each protobuf body.
 * Purchase replies update fight counts in the player model, and a sweep reply is forwarded as a
 * ShowSweepBossResult notification. Quick and offline battle results become a text report, sent as
 * ShowBattleResult with a title and text. That report is assembled from numbered fight-log
 * templates filled with counts, map name, exp, coin and drops. Opcodes not listed in the switch
 * are ignored.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.IO;
using ProtoBuf;
using Battle;

public class BattleModuleDataSync : BaseBattleCommand
{
	public BattleModuleDataSync () : base()
	{
	}
	
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Packet p = notification.Body as Packet;
		Stream stream = p.generateStream ();
		
		// The stream is created before the opcode is known, so every handler reads from its start.
		switch (p.getOpcode ())
		{
		case 11006:
			BuyBossFightTimesHandler(stream);
			break;
		case 11002:
			QuickBattleResultHandler(stream);
			break;
		case 112:
			OfflineBattleResultHandler(stream);
			break;
		case 11008:
			SweepBossHandler(stream);
			break;
		case 11010:
			BuyEliteFightTimesHandler(stream);
			break;
		default:
			break;
		}
	}
	
	private void BuyEliteFightTimesHandler (Stream stream)
	{
		HPBuyEliteFightTimesRet ret = Serializer.Deserialize<HPBuyEliteFightTimesRet> (stream);
		// Both the remaining elite fights and the number already bought are written in one call.
		playerInfoModel.UpdateEliteTimes (ret.eliteFightTimes, ret.eliteFightBuyTimes);
	}
	
	private void SweepBossHandler (Stream stream)
	{
		HPBossWipeRet ret = Serializer.Deserialize<HPBossWipeRet> (stream);
		SendNotification ("ShowSweepBossResult", ret);
	}
	
	private void BuyBossFightTimesHandler (Stream stream)
	{
		HPBuyBossFightTimesRet ret = Serializer.Deserialize<HPBuyBossFightTimesRet> (stream);
		playerInfoModel.UpdateBossFightTimes (ret.bossFightTimes);
		playerInfoModel.UpdateBossFightBuyTimes (ret.bossFightBuyTimes);
	}
	
	private void QuickBattleResultHandler(Stream stream)
	{
		HPFastBattleRet ret = Serializer.Deserialize<HPFastBattleRet> (stream);
		
		// A reply without a result body shows nothing, rather than an empty report.
		if (null != ret && null != ret.result)
		{
			Params p = new Params ();
			p.Set ("title", "快速战斗结果");
			p.Set ("text", ParseOfflineResult (ret.result));
			SendNotification ("ShowBattleResult", p);
		}
	}
	
	private void OfflineBattleResultHandler(Stream stream)
	{
		HPOfflineAccount result = Serializer.Deserialize<HPOfflineAccount> (stream);
		
		if (null != result && null != result.result)
		{
			Params p = new Params ();
			p.Set ("title", "离线战斗报告");
			p.Set ("text", ParseOfflineResult (result.result));
			SendNotification ("ShowBattleResult", p);
		}
	}
	
	/// <summary>
	/// Builds the report as one string, with one line per equipment drop and per treasure appended
	/// to a headline. For example, 3 wins and 1 loss in 125 seconds gives a total count of 4 and a
	/// formatted time.
	/// </summary>
	private string ParseOfflineResult (OfflineResult result)
	{
		string s = string.Empty;
		// The map entry supplies the map name for the headline, so a mapId with no data entry
		// fails here.
		mapData mapInfo = dataManager.GetData<mapData> (result.mapId);
		string sTime, sTimes;
		int templateId;
		string sName;
		itemData item;
		
		int times = result.winTimes + result.loseTimes;
		sTimes = times.ToString ();
		sTime = DateUtil.FormatHourAndMinAndSecCN (result.useTime);
	
		// Template 12 adds the from and to levels and is used only when both are nonzero. For
		// example, fromLevel 5 with upToLevel 0 falls through to template 11.
		if (result.fromLevel != 0 && result.upToLevel != 0)
		{
			s = battleActionParser.GetFightLogConfigText (12, sTime, mapInfo.name, sTimes, result.winTimes.ToString (), result.loseTimes.ToString (), result.award.exp.ToString (), result.fromLevel.ToString (), result.upToLevel.ToString (), result.award.coin.ToString ());
		}
		else
		{
			s = battleActionParser.GetFightLogConfigText (11, sTime, mapInfo.name, sTimes, result.winTimes.ToString (), result.loseTimes.ToString (), result.award.exp.ToString (), result.award.coin.ToString ());
		}
		
		#region   掉落信息
		// templateId carries over between iterations, so an unlisted quality or treasure id
		// reuses the previous template.
		templateId = 0;
		// Without a drop record only template 25 is appended, and unlike the drop lines it gets no
		// trailing newline.
		if (result.award.drop != null)
		{
			
			foreach (DropAward.Equip equip in result.award.drop.equip)
			{
				// Qualities 1 to 5 map to templates 13 to 17 in order.
				switch (equip.quality)
				{
				case 1:
					templateId = 13;
					break;
				case 2:
					templateId = 14;
					break;
				case 3:
					templateId = 15;
					break;
				case 4:
					templateId = 16;
					break;
				case 5:
					templateId = 17;
					break; 
				}
				
				// Each equipment entry adds one line with its count, plus a second line when it
				// also carries a sell value.
				s = s + battleActionParser.GetFightLogConfigText (templateId, equip.count.ToString ()) + "\n";
				
				if (equip.sellCoin > 0)
				{
					s = s + battleActionParser.GetFightLogConfigText (18, equip.sellCoin.ToString ()) + "\n";
				}
			}
			
			foreach (DropAward.Treasure treasure in result.award.drop.treasure)
			{
				sName = string.Empty;
				// The name list is rebuilt from the whole item drop list for each treasure and
				// joined with no separator. For example, two drops give "A*2B*1".
				foreach (DropAward.Item drop in result.award.drop.item)
				{
					item = dataManager.GetData<itemData> (drop.itemId);
					sName = sName + item.name + "*" + drop.itemCount.ToString ();
				} 
				
				// State 2 selects templates 19 to 21 for treasure ids 40001 to 40003, and any
				// other state selects 22 to 24.
				if (treasure.state == 2)
				{
					if (treasure.itemId == 40001)
					{
						templateId = 19;
					}
					else if (treasure.itemId == 40002)
					{
						templateId = 20;
					}
					else if (treasure.itemId == 40003)
					{
						templateId = 21;
					}
				}
				else
				{
					if (treasure.itemId == 40001)
					{
						templateId = 22;
					}
					else if (treasure.itemId == 40002)
					{
						templateId = 23;
					}
					else if (treasure.itemId == 40003)
					{
						templateId = 24;
					}
				}
				
				s = s + battleActionParser.GetFightLogConfigText (templateId, sName) + "\n";
			}
		}
		else
		{
			s += battleActionParser.GetFightLogConfigText (25);
		}
		#endregion
		
		return s;
	}
}
