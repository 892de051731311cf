/*
 * Single-recharge reward popup whose rows are keyed by reward id rather than by position: each row
 * is named by its id string and given the id as its index. show subscribes to NAME and UPDATE and
 * sends request 81001 with an HPAccLoginInfo message. ShowReward sets each row's state from the
 * claimable and claimed lists, and UpdateReward marks the one id just claimed. OnClosed
 * unsubscribes and reopens the activity main popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataAccess;
using PureMVC.Interfaces;
using Activity;
public class SingleRechargeWelfPanel : KUIContent
{
	public const string NAME = "SingleRecharge";
	public const string UPDATE = "SingleRechargeUpdate";

	public static  Dictionary<int,int> needRechargeCount  = new Dictionary<int, int>{ {33,100},{34,500},{35,1000} };
	
	private UILabel lastTimeValue;
	
	private UIGrid grid;
	
	public GameObject item;
	
	private ActivityMainItemData data;
	
	private int havepayday;
	
	public SingleRechargeWelfPanel()
	{
		
	}
	
	void Awake()
	{
		lastTimeValue = transform.Find("contents/items/timevalue").GetComponent<UILabel>();
		grid = transform.Find("contents/Scroll View/Grid").GetComponent<UIGrid>();
		
	}
	
	public override void show(Params param)
	{
		base.show ();
		data = param.Get("ActivityMaindata") as ActivityMainItemData;
		
		ModelManager.Instance.kDispatcher.AddEventListener(NAME, ShowReward);
		ModelManager.Instance.kDispatcher.AddEventListener(UPDATE, UpdateReward);
		
		AddRewardItem();
		
		Activity.HPAccLoginInfo proto =  new Activity.HPAccLoginInfo();
		PacketManager.getInstance().sendProto(81001, proto);
		
		IteraterUILabel(transform);
		grid.transform.parent.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth+1;
	}
	
	public void AddRewardItem()
	{
		ClearGrid(grid);

		foreach (string str in data.items)
		{
			ActivityRewardData rewardData = DataManager.Instance.GetData<ActivityRewardData>( int.Parse(str));
			GameObject item = NGUITools.AddChild(grid.gameObject,this.item);
			
			item.GetComponent<ActivityItem>().UpdateContent(rewardData,int.Parse(str),NAME);
			item.name = str;
		}
		
		grid.Reposition();
	}
	
	public void ShowReward(KBaseEvent<string, KEventArgs> args)
	{
		List<int> canGetlist = args.data.Get("canGetlist") as List<int>;
		int timevalue = int.Parse(args.data.Get("time").ToString());		
		List<int> gotlist = args.data.Get("gotlist") as List<int>;

		lastTimeValue.text = DateUtil.FormatDayHourAndMin(timevalue);
		
		// Claimed takes precedence over claimable: an id in gotlist is marked claimed, otherwise
		// an id in canGetlist becomes claimable, and any other row is left as is. E.g. gotlist
		// [33] and canGetlist [33, 34] mark 33 claimed and 34 claimable.
		foreach (string str in data.items)
		{
			if(!gotlist.Contains(int.Parse(str)))
			{
				if(canGetlist.Contains(int.Parse(str)))
				{
					Transform tran = grid.transform.FindChild(str);
					if (tran != null)
					{
						tran.GetComponent<ActivityItem>().SetIsCanGetReward(true);
					}
				}
			}
			else
			{
				Transform tran = grid.transform.FindChild(str);
				if (tran != null)
				{
					tran.GetComponent<ActivityItem>().SetIsHaveGetReward();		
				}
			}
		}	
	}
	
	public void UpdateReward(KBaseEvent<string, KEventArgs> args)
	{
		int timevalue = int.Parse(args.data.Get("time").ToString());
		// A single id, unlike the list that the login panel's UpdateReward takes.
		int gotid = int.Parse(args.data.Get("gotid").ToString());
		
		lastTimeValue.text = DateUtil.FormatDayHourAndMin(timevalue);
		
		foreach (string str in data.items)
		{
			// Only the row named by this id's original string from data.items is marked.
			if(gotid == int.Parse(str))
			{
				Transform tran = grid.transform.FindChild(str);
				tran.GetComponent<ActivityItem>().SetIsHaveGetReward();
			}
		}	
	}
	
	public void OnClosed()
	{
		ModelManager.Instance.kDispatcher.RemoveEventListener(NAME, ShowReward);
		ModelManager.Instance.kDispatcher.RemoveEventListener(UPDATE, UpdateReward);
		UIManager.Instance.HidePop(gameObject);
		
		GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ActivityMain]);
		UIManager.Instance.PopUI(go);			
	}
	
	void ClearGrid(UIGrid grid)
	{
		while (grid.transform.childCount > 0)
		{
			// Detached before the deferred Destroy so the loop sees childCount fall.
			Transform child = grid.transform.GetChild(0);
			child.parent = null;
			GameObject.Destroy(child.gameObject);
		}
	} 

}
