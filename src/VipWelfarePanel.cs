/*
 * VIP welfare popup. show reads the player's VIP level, builds one VipWelfareItem per VIP reward
 * id, subscribes GetAwardStatus to NAME and sends request 81201. GetAwardStatus stores the claim
 * status that GetVipWelfare checks before sending claim request 81203. OpenPayUI and OnClosed both
 * unsubscribe and hide this popup, then open the recharge popup or the activity main popup
 * respectively.
 */
using UnityEngine;
using DataAccess;
using PureMVC.Interfaces;
using Activity;
using Pay;
using Common;
public class VipWelfarePanel : KUIContent
{
	public const string NAME = "VipWelffare";
	public const string UPDATE = "VipWelffareUpdate";

	private UIGrid grid;

	public GameObject item;

	private ActivityMainItemData data;

	private int userVipLevel;

	/// <summary>
	/// Starts at 1, which GetVipWelfare treats as already claimed, so claiming is refused until
	/// GetAwardStatus stores another value; sending a claim does not change it.
	/// </summary>
	private int isGetaward = 1;

	public VipWelfarePanel()
	{

	}

	public override void Awake()
	{
		base.Awake();
		grid = transform.Find("contents/Scroll View/Grid").GetComponent<UIGrid>();
	}

	public override void show(Params param)
	{
		base.show ();
		data = param.Get("ActivityMaindata") as ActivityMainItemData;
        ModelManager.Instance.kDispatcher.AddEventListener(VipWelfarePanel.NAME, GetAwardStatus);
		userVipLevel = ModelManager.Instance.GetModel<PlayerBasicInfoModel>().getVipLevel();
		AddRewardItem();

		PacketManager.getInstance().sendProto(81201, null);

		IteraterUILabel(transform);
		grid.transform.parent.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth+1;
	}

	public void AddRewardItem()
	{
		ClearGrid(grid);
		
		// Rows are numbered from 1 as VIP levels: e.g. the third id becomes VIP 3 and is
		// highlighted when the player's level is 3, while a player at level 0 gets no highlight.
		int index = 1;
		foreach (string str in data.items)
		{
			VIPRewardData rewardData = DataManager.Instance.GetData<VIPRewardData>( int.Parse(str));
			GameObject item = NGUITools.AddChild(grid.gameObject,this.item);
			
			item.GetComponent<VipWelfareItem>().UpdateContent(rewardData,index);
			item.name = index.ToString();
			if(index == userVipLevel)
			{
				item.GetComponent<VipWelfareItem>().setVipColor();
			}

			++index;
		}
		
		grid.Reposition();
	}



	public void GetAwardStatus(KBaseEvent<string, KEventArgs> args)
	{
		isGetaward = int.Parse(args.data.Get("awardStatus").ToString());
	}

	public void GetVipWelfare()
	{
		// Level 0 is refused before the claim status is checked.
		if (userVipLevel == 0)
		{
			Params param = new Params();
			param.Set("title", DataManager.Instance.parseLanSymbol("@HintTitle"));
			param.Set("text", DataManager.Instance.parseLanSymbol("@VipLevelNotEnough"));
			
			SendNotification("ShowConfirmPanel", param);
			return;
		}
		
		if (isGetaward == 1)
		{
			
			Params param = new Params();
			param.Set("title", DataManager.Instance.parseLanSymbol("@HintTitle"));
			param.Set("text", DataManager.Instance.parseLanSymbol("@VipWelfareAlreadyReceive"));
			
			SendNotification("ShowConfirmPanel", param);
			return;
		}

		// Reached only with a level other than 0 and a status other than 1, e.g. level 2 with
		// status 0.
		PacketManager.getInstance().sendProto(81203, null);

	}

	public void OpenPayUI()
	{
        ModelManager.Instance.kDispatcher.RemoveEventListener(VipWelfarePanel.NAME, GetAwardStatus);
        UIManager.Instance.HidePop(gameObject);

        GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.RechargeView]);
        UIManager.Instance.PopUI(go);
	}
	
	public void OnClosed()
	{
		ModelManager.Instance.kDispatcher.RemoveEventListener(VipWelfarePanel.NAME, GetAwardStatus);
		UIManager.Instance.HidePop(gameObject);
		
		GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ActivityMain]);
		UIManager.Instance.PopUI(go);			
	}
	
	void ClearGrid(UIGrid grid)
	{
		while (grid.transform.childCount > 0)
		{
			Transform child = grid.transform.GetChild(0);
			child.parent = null;
			GameObject.Destroy(child.gameObject);
		}
	} 

}
