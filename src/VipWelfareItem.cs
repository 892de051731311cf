/*
 * One VIP level row. UpdateContent stores the reward data, labels the row VIP with the given level
 * and adds a reward child for each GameItem, converting it to an ItemInfo that ActivityRewardItem
 * can display.
 */
using UnityEngine;
using DataAccess;
using PureMVC.Interfaces;
using Activity;
using Item;

public class VipWelfareItem : KUIContent
{
	private UIGrid rewardTable;  
	
	public GameObject rewardItem;
	
	public VIPRewardData data;

	private UILabel vipLevel;
	
	public VipWelfareItem()
	{

	}
	
	void Awake()
	{
		rewardTable = transform.Find("Table").GetComponent<UIGrid>();		
		vipLevel = transform.Find("Label").GetComponent<UILabel>();


	}
	
	public void UpdateContent(VIPRewardData vo,int index)
	{
		data = vo;
		// E.g. index 3 gives VIP 3.
		vipLevel.text = "VIP "+index;
		AddGiftItem();
	}

	public void setVipColor()
	{
		vipLevel.color = new Color(255, 255, 0, 255);
	}
	
	public void AddGiftItem()
	{	
		// Children are only added here, so each further UpdateContent call appends another full
		// set of rewards.
		foreach(GameItem gameItem in data.rewards)
		{	
			GameObject item = NGUITools.AddChild(rewardTable.gameObject,rewardItem);
			Item.ItemInfo itemInfo =  new Item.ItemInfo();
			itemInfo.id = 99999;
			itemInfo.itemId = gameItem.itemId;
			itemInfo.count = gameItem.itemCount;
			item.GetComponent<ActivityRewardItem>().InitItem(itemInfo,gameItem.itemType);
			item.name = gameItem.itemId.ToString();
		}
		
		rewardTable.Reposition();
	}
	
}
