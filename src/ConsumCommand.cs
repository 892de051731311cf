/*
 * Applies a consume packet from the server to the client models. Changed player attributes are
 * copied into PlayerBasicInfoModel and RoleModel. Consumed items and equipment are then removed
 * from their models. Listeners are told through events: one attribute refresh after all fields are
 * set, and one event each for the equipment and item removals after the whole list is processed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConsumCommand : PureMVC.Patterns.MacroCommand{
	public ConsumCommand(){

	}
	
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{		
		Debug.Log("ConsumCommand");
		base.Execute (notification);
		Packet packet = notification.Body as Packet;
		Consume.HPConsumeInfo consumeInfo = ProtoBuf.Serializer.Deserialize<Consume.HPConsumeInfo>(packet.generateStream());

		//属性变化提示
		PlayerBasicInfoModel basicModel = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
		RoleModel roleModel = ModelManager.Instance.GetModel<RoleModel>();
		if(consumeInfo.attrInfo != null)
		{
			// Only fields the packet marks as specified are written, so a field the packet leaves
			// out keeps its current value instead of being zeroed.
			if(consumeInfo.attrInfo.goldSpecified)
				basicModel.setGold(consumeInfo.attrInfo.gold);
			if(consumeInfo.attrInfo.coinSpecified)
				basicModel.setCoin(consumeInfo.attrInfo.coin);
			if(consumeInfo.attrInfo.levelSpecified)
				roleModel.mainRole.level = consumeInfo.attrInfo.level;
			if(consumeInfo.attrInfo.expSpecified)
				roleModel.mainRole.exp = consumeInfo.attrInfo.exp;
			if(consumeInfo.attrInfo.vipLevelSpecified)
				basicModel.setVipLevel(consumeInfo.attrInfo.vipLevel);
			if(consumeInfo.attrInfo.smeltValueSpecified)
				basicModel.setSmeltValue(consumeInfo.attrInfo.smeltValue);
			if(consumeInfo.attrInfo.contributionSpecified)
				basicModel.setContribution(consumeInfo.attrInfo.contribution);
			if(consumeInfo.attrInfo.honorValueSpecified)
				basicModel.setHonorValue(consumeInfo.attrInfo.honorValue);
			if(consumeInfo.attrInfo.reputationValueSpecified)
				basicModel.setReputationValue(consumeInfo.attrInfo.reputationValue);

			// Dispatched once, after every present field is written, so listeners see a consistent
			// set of values.
			ModelManager.Instance.Dispach("ConsumCommand.ATTRIBUTE_REFRASH", null);
		}
		//消耗提示
		List<long> equipIds = new List<long>();
		List<int> itemIds = new List<int>();
		if(consumeInfo.consumeItem.Count > 0)
		{
			foreach(Consume.ConsumeItem item in consumeInfo.consumeItem)
			{
				// Type 8 entries reduce an item stack by itemId and count. Type 9 entries remove
				// one piece of equipment by its id. Any other type is skipped.
				switch(item.type)
				{
				case 8:
					ItemModel itemModel = ModelManager.Instance.GetModel<ItemModel>();
					itemModel.consumeItem(item.itemId, item.count);
					itemIds.Add(item.itemId);
					break;
					//消耗装备
				case 9:
					EquipModel equipModel = ModelManager.Instance.GetModel<EquipModel>();
					equipModel.removeEquip(item.id);
					equipIds.Add(item.id);
					break;
				}
			}	
		}
		// Equipment ids are batched so that one REMOVE_EQUIPS event carries them all instead of
		// one event per piece.
		if(equipIds.Count > 0)
		{
			KEventArgs msg = new KEventArgs();
			msg.Set<List<long>>("equipIds", equipIds);
			ModelManager.Instance.kDispatcher.Dispach(EquipOprCommand.REMOVE_EQUIPS, msg);
		}
		if(itemIds.Count > 0)
		{
			KEventArgs msg = new KEventArgs();
			ModelManager.Instance.kDispatcher.Dispach(ItemModel.REFRESH_ITEM, msg);
		}
	}
}
