/*
 * Login reward popup. show builds one ActivityItem row per reward id in the activity data,
 * subscribes ShowReward and UpdateReward to the NAME and UPDATE events, and sends request 81601.
 * ShowReward then marks each row claimable or claimed by login day, and UpdateReward marks newly
 * claimed days. Rows are named by their 1-based position, which is how both handlers find the row
 * for a day. OnClosed unsubscribes, hides this popup and reopens the activity main popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataAccess;
using PureMVC.Interfaces;
using Activity;
using Common;
public class LoginRewardPanel : KUIContent
{
	public const string NAME = "LoginReward";
	public const string UPDATE = "LoginRewardUpdate";

	private UILabel lastTimeValue;
	private UILabel loginDayCount;
	private UIGrid grid;

	public GameObject item;

	private ActivityMainItemData data;

	/// <summary>
	/// Set by ShowReward and used as the bound of UpdateReward's loop, so it is 0 until ShowReward
	/// runs and UpdateReward marks nothing before then.
	/// </summary>
	private int loginDays;

	public LoginRewardPanel()
	{
	
	}

	void Awake()
	{
		lastTimeValue = transform.Find("contents/Container/timevalue").GetComponent<UILabel>();
		loginDayCount = transform.Find("contents/Container/daycount").GetComponent<UILabel>();
		grid = transform.Find("contents/Scroll View/Grid").GetComponent<UIGrid>();
	}

	public override void show(Params param)
	{
		base.show ();
		data = param.Get("ActivityMaindata") as ActivityMainItemData;
		// Added on every show and removed only in OnClosed.
		ModelManager.Instance.kDispatcher.AddEventListener(NAME, ShowReward);
		ModelManager.Instance.kDispatcher.AddEventListener(UPDATE, UpdateReward);
		AddRewardItem();

		Activity.HPAccLoginInfo proto =  new Activity.HPAccLoginInfo();
		PacketManager.getInstance().sendProto(81601, proto);

		IteraterUILabel(transform);
		// Puts the scroll view's panel one depth above this popup, e.g. 10 becomes 11, so the list
		// draws on top of it.
		grid.transform.parent.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth+1;
	}

	public void AddRewardItem()
	{
		ClearGrid(grid);

		// Each id must parse as an int or int.Parse throws; the first row is named 1, the second
		// 2, matching the day numbers the handlers use.
		int index = 1;
		foreach (string str in data.items)
		{
			ActivityRewardData rewardData = DataManager.Instance.GetData<ActivityRewardData>( int.Parse(str));
			GameObject item = NGUITools.AddChild(grid.gameObject,this.item);

			item.GetComponent<ActivityItem>().UpdateContent(rewardData,index,NAME);
			item.name = index.ToString();
			++index;
		}

		grid.Reposition();
	}

	public void ShowReward(KBaseEvent<string, KEventArgs> args)
	{
		// Values go through ToString before int.Parse, so both boxed numbers and numeric strings
		// are accepted.
		loginDays = int.Parse(args.data.Get("day").ToString());
		int timevalue = int.Parse(args.data.Get("time").ToString());		
		List<int> gotlist = args.data.Get("list") as List<int>;
		
		// E.g. 3 days gives 3 followed by the localized @Day text.
		loginDayCount.text = loginDays+DataManager.Instance.parseLanSymbol("@Day");
		
		lastTimeValue.text = DateUtil.FormatDayHourAndMin(timevalue);

		// Days run from 1 to the login-day count; unclaimed days become claimable, claimed ones are
		// marked done.
		for (int i = 1; i <= loginDays; ++i)
		{
			if (!gotlist.Contains(i))
			{
				Transform tran = grid.transform.FindChild(i.ToString());
				if (tran != null)
				{
					tran.GetComponent<ActivityItem>().SetIsCanGetReward(true);
				}
			}
			else
			{
				Transform tran = grid.transform.FindChild(i.ToString());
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
		// Only days in gotids change, to claimed; other rows keep their state.
		List<int> gotid = args.data.Get("gotids") as List<int>;

		lastTimeValue.text = DateUtil.FormatDayHourAndMin(timevalue);
		
		for (int i = 1; i <= loginDays; ++i)
		{
			if(gotid.Contains(i))
			{
				Transform tran = grid.transform.FindChild(i.ToString());
				// As in ShowReward, a day beyond the configured rows finds no child and is skipped.
				if (tran != null)
				{
					tran.GetComponent<ActivityItem>().SetIsHaveGetReward();
				}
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
			// Detached first because Destroy takes effect at frame end; otherwise childCount stays
			// the same and the loop never ends.
			Transform child = grid.transform.GetChild(0);
			child.parent = null;
			GameObject.Destroy(child.gameObject);
		}
	}  
}
