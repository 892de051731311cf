/*
 * Welfare popup listing one ActivityRewardItem per id in the activity data, with each row named by
 * its id. show subscribes UpdateNeedCollectItem to UPDATAITEM, which rebuilds the whole table
 * without reading its arguments. OnClosed unsubscribes and returns to the activity main popup.
 * OpenBackpackUI instead changes scene to the bag and unsubscribes before hiding, and OpenCDkeyUI
 * opens the CD key popup without hiding this one.
 */
using UnityEngine;
using DataAccess;
using PureMVC.Interfaces;
using Activity;

public class NewPlayWelfPanel : KUIContent
{
	public const string UPDATAITEM = "UpdataNewPlayWelfItem";
	private UITable table; 	
	public GameObject item;
	private ActivityMainItemData data;
	private int havepayday;

	public NewPlayWelfPanel()
	{
		
	}
	
	void Awake()
	{
		table = transform.Find("contents/RechargeWelFareItem/Table").GetComponent<UITable>();

	}
	
	public override void show(Params param)
	{
		base.show ();
		data = param.Get("ActivityMaindata")as  ActivityMainItemData;

		ModelManager.Instance.kDispatcher.AddEventListener(UPDATAITEM, UpdateNeedCollectItem);

		AddNeedCollectItem ();

		IteraterUILabel(transform);
	}

	public void UpdateNeedCollectItem(KBaseEvent<string, KEventArgs> args)
	{
		AddNeedCollectItem ();
	}
	
	private void AddNeedCollectItem()
	{
		// Rebuilding clears the table first, so repeated updates never duplicate rows.
		ClearTable (table);		
		foreach (string str in data.items)
		{
			GameObject item = NGUITools.AddChild(table.gameObject,this.item);

			item.GetComponent<ActivityRewardItem>().InitToolItem(int.Parse(str));

			item.name = str;
		}

		table.Reposition();

	}
	
	public void OnClosed()
	{
		ModelManager.Instance.kDispatcher.RemoveEventListener(UPDATAITEM, UpdateNeedCollectItem);
		UIManager.Instance.HidePop(gameObject);
		
		GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ActivityMain]);
		UIManager.Instance.PopUI(go);			
	}
	
	void ClearTable(UITable grid)
	{
		while (grid.transform.childCount > 0)
		{
			// Children are detached before the deferred Destroy so childCount drops and the loop
			// ends.
			Transform child = grid.transform.GetChild(0);
			child.parent = null;
			GameObject.Destroy(child.gameObject);
		}
	}  

	public void OpenCDkeyUI()
	{
		GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.CDKeyUI]);
		UIManager.Instance.PopUI(go);	
	}

	public void OpenBackpackUI()
	{		
		Params param = new Params();
		param.Set("ID",MainContain.SceneType.Bag);
		SendNotification("MainContainMediator.CHANGE_SCENE", param);
		ModelManager.Instance.kDispatcher.RemoveEventListener(UPDATAITEM, UpdateNeedCollectItem);
		UIManager.Instance.HidePop(gameObject);	
	}

}
