/*
 * Battle map list panel. The constructor finds its widgets, creates and registers a
 * MapViewMediator that may fill the list at once, and wires the buy button. AddMapItems rebuilds
 * the table with one MapItem per map followed by a tip object. Show repositions the table and
 * scrolls to the end. Player and state info arrive through setters, and the buy button builds a
 * confirm dialog from them whose OK action sends a buy request with times set to 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapView : AbstractBattleGameObject
{
	private const string MAP_ITEM_PATH = "UI/Battle/Map Item";
	private const string MAP_ITEM_TIP_PATH = "UI/Battle/Map Item Tip";

	private Player.PlayerInfo playerInfo;
	private Player.HPPlayerStateSync playerStateInfo;

	private UIScrollView mapScrollView;
	private UITable mapItemsTable;
	private GameObject mapItemTipObj;
	private GameObject mapItemTipObjLeftIcon;
	private GameObject mapItemTipObjRightIcon;

	private UILabel mapTipLabel;
	private UILabel timesLabel;
	private UIButton buyButton;

	MapViewMediator mediator;
	public MapViewMediator ViewMediator
	{
		get { return mediator; }
	}

	public MapView(Transform trans) : base(trans)
	{
		mapScrollView = trans.FindChild("Content/Scroll Panel").GetComponent<UIScrollView>();
		mapItemsTable = mapScrollView.transform.FindChild("Table").GetComponent<UITable>();
		mapTipLabel = trans.FindChild("Tip Label").GetComponent<UILabel>();
		timesLabel = trans.FindChild("Bottom/Times Label").GetComponent<UILabel>();
		buyButton = trans.FindChild("Bottom/Buy Button").GetComponent<UIButton>();


		// Widgets must already be found here, because the mediator's constructor can call back
		// into AddMapItems, which uses mapItemsTable.
		mediator = new MapViewMediator(this);
		RegisterMediator(mediator);

		// Picks up player info already loaded in the model; later values arrive through
		// SetPlayerInfo.
		if (playerInfo == null && ModelManager.Instance.GetModel<PlayerBasicInfoModel>().PlayerInfoData != null)
		{
			playerInfo = ModelManager.Instance.GetModel<PlayerBasicInfoModel>().PlayerInfoData;
		}

		UIEventListener.Get(buyButton.gameObject).onClick = OnBuyButtonClick;
	}

	public void AddMapItems(List<mapData> list, int currentMapId, int newMapId)
	{
		// Unity defers Destroy to the end of the frame, so the old children still sit under the
		// table while the new ones are added.
		ClearItems();
		
		foreach (mapData data in list)
		{
			GameObject objMapItem = AssetManager.GetInstances().GetGameObject(MAP_ITEM_PATH, false);
			// Parented under the table so UITable lays it out; the scale is reset to 1 because
			// assigning a parent keeps the world scale.
			objMapItem.transform.parent = mapItemsTable.transform;
			objMapItem.transform.localScale = new Vector3(1f, 1f, 1f);
			MapItem mapItem = objMapItem.GetComponent<MapItem>();
			if (mapItem != null)
			{
				mapItem.SetMapData(data, currentMapId, newMapId);
			}
		}

		// The tip object is created after all map items, and Show hides its two icons again.
		mapItemTipObj = AssetManager.GetInstances().GetGameObject(MAP_ITEM_TIP_PATH, false);
		mapItemTipObjLeftIcon = mapItemTipObj.transform.FindChild("Left Icon").gameObject;
		mapItemTipObjRightIcon = mapItemTipObj.transform.FindChild("Right Icon").gameObject;
		mapItemTipObj.transform.parent = mapItemsTable.transform;
		mapItemTipObj.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	private void ShowTipItemIcons()
	{
		if (mapItemTipObjLeftIcon != null)
		{
			mapItemTipObjLeftIcon.SetActive(true);
		}
		if (mapItemTipObjRightIcon != null)
		{
			mapItemTipObjRightIcon.SetActive(true);
		}
	}
	/// <summary>
	/// The null checks cover Show being called before AddMapItems has created the tip object.
	/// </summary>
	private void HideTipItemIcons()
	{
		if (mapItemTipObjLeftIcon != null)
		{
			mapItemTipObjLeftIcon.SetActive(false);
		}
		if (mapItemTipObjRightIcon != null)
		{
			mapItemTipObjRightIcon.SetActive(false);
		}
	}

	public void ClearItems()
	{
		foreach (Transform child in mapItemsTable.transform)
		{
			GameObject.Destroy(child.gameObject);
		}
	}
	
	public override void Show()
	{
		base.Show();
		mapTipLabel.text = GetLangValue("@MapExplain");
		HideTipItemIcons();
		mapItemsTable.Reposition();
		mapScrollView.ResetPosition();
		ScrollToEnd();
	}
	
	/// <summary>
	/// When a scroll bar exists and the content can move, jumps to the end (value 1); otherwise it
	/// sets any bar to 0 and resets the scroll position again after a 0.1 second delay.
	/// </summary>
	public void ScrollToEnd()
	{
		if (mapScrollView.verticalScrollBar != null && mapScrollView.shouldMove)
		{
			mapScrollView.verticalScrollBar.value = 1f;
		}
		else
		{
			if (mapScrollView.verticalScrollBar != null)
			{
				mapScrollView.verticalScrollBar.value = 0f;
			}
			CoolTimeManager.Instance.addsCoolTime(0.1f, UpdateMapListCallback);
		}
	}
	/// <summary>
	/// When the timer ends, deletes its own cool-time entry and then resets the scroll position.
	/// </summary>
	private void UpdateMapListCallback(bool isOver, float leftTime)
	{
		if (isOver)
		{
			CoolTimeManager.Instance.deleteCoolTime(UpdateMapListCallback);
			mapScrollView.ResetPosition();
		}
	}
	
	/// <summary>
	/// Passes null data so that each item keeps its stored map and only recomputes selection,
	/// new-map text and buttons; children without a MapItem or its data are skipped.
	/// </summary>
	public void ShowSelected(int currentMapId, int newMapId)
	{
		foreach (Transform child in mapItemsTable.transform)
		{
			MapItem mapItem = child.GetComponent<MapItem>();
			if (mapItem != null && mapItem.Data != null)
			{
				mapItem.SetMapData(null, currentMapId, newMapId);
			}
		}
	}
	
	public void ShowTimes(int times)
	{
		// "[00ff00]" is a colour tag that shows the count in green.
		timesLabel.text = GetLangValue("@TodayYouCanChallenge") + " [00ff00]" + times.ToString();
	}

	/// <summary>
	/// Cost by purchase number: 50 for the first, 100 for the second and third, 200 for the fourth;
	/// buyBossCountCost reuses the last entry beyond that.
	/// </summary>
	private static List<int> BUY_BOSS_COUNT_COST = new List<int>{50, 100, 100, 200};

	public void SetPlayerInfo(Player.PlayerInfo info)
	{
		if (info != null) 
			playerInfo = info;
	}

	public void SetPlayerStateInfo(Player.HPPlayerStateSync stateInfo)
	{
		if (stateInfo != null)
			playerStateInfo = stateInfo;
	}

	/// <summary>
	/// Does nothing until player info is known, and playerStateInfo must already be set because it
	/// is read without a check. The dialog fills four slots: next purchase number, its cost, VIP
	/// level and remaining purchases. Example: with 1 purchase made and canBuyBossCount 3, it shows
	/// purchase 2, cost 100 and 2 remaining.
	/// </summary>
	private void OnBuyButtonClick(GameObject go)
	{
		if (null != playerInfo) {
			vipPrivilegeData vpd = this.dataManager.GetData<vipPrivilegeData>(playerInfo.vipLevel);

			string tpl = GetLangValue("@MapBuyTimeMsg");
			string text = HTMLTextParser.FillParams(tpl, new string[] {
				(playerStateInfo.bossFightBuyTimes + 1).ToString() ,
				buyBossCountCost(playerStateInfo.bossFightBuyTimes + 1).ToString() ,
				playerInfo.vipLevel.ToString() ,
				(vpd.canBuyBossCount - playerStateInfo.bossFightBuyTimes).ToString() 
			});
			
			Params param = new Params();
			param.Set("title", GetLangValue("@ArenaPurchaseTimesTitle"));
			param.Set("text", text);
			param.Set("onOKButtonClick", new TipPanel.OKButtoClickDelegate(BuyBossCount));
			SendNotification("ShowConfirmPanel", param);
		}
	}
	/// <summary>
	/// Sends a single purchase with opcode 11005 and leaves the view unchanged.
	/// </summary>
	private void BuyBossCount()
	{
		Battle.HPBuyBossFightTimes tmsg = new Battle.HPBuyBossFightTimes ();
		tmsg.times = 1;
		packetManager.sendProto (11005, tmsg);		
	}

	/// <summary>
	/// times is 1-based. Example: times 2 reads index 1 and gives 100, while times 6 exceeds the 4
	/// entries and gives the last one, 200. A times value of 0 or less indexes out of range.
	/// </summary>
	private int buyBossCountCost(int times)
	{
		int cost = 0;
		if (times > BUY_BOSS_COUNT_COST.Count)
		{
			cost = BUY_BOSS_COUNT_COST[BUY_BOSS_COUNT_COST.Count - 1];
		}
		else
		{
			cost = BUY_BOSS_COUNT_COST[times - 1];
		}
		return cost;
	}
}
