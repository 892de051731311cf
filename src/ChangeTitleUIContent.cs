/*
 * Lists every title from the title table in a sorted grid, marks the ones the player has earned,
 * and lets one be chosen and sent to the server. show registers the title-sync listener and builds
 * the list. init reads the earned ids and the current selection from the player model, and
 * listScrollViewItem creates one changeTitleItem per table row. Items report clicks back through
 * refreshItemState, which pushes the chosen id to every item, and confirmClick sends that id and
 * writes it into the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChangeTitleUIContent : BaseUIContent
{

	public GameObject titleItem1;
	public GameObject titleItem2;
	public GameObject titleItem3;

	public Transform titleGrid;
	public UIPanel scrollPanel;

	public int selectTitleId;

	private UILabel topText;

	private List<int> titleList = new List<int> ();

	private List<GameObject> itemList = new List<GameObject> ();

	public List<changeTitleItem> itemScripts = new List<changeTitleItem> ();

	/// <summary>
	/// 初始化
	/// </summary>
	// Use this for initialization
	void Awake ()
	{
		titleGrid = transform.Find ("ScrollView/Grid");
		scrollPanel = transform.Find ("ScrollView").GetComponent<UIPanel> ();
		topText = transform.Find ("bg1/Label").GetComponent<UILabel> ();

		UIGrid uiGrid = titleGrid.GetComponent<UIGrid> ();
		uiGrid.onCustomSort = OnSort;
	}

	//UIGrid 排序方式
	private int OnSort (Transform x, Transform y)
	{
		// Earned titles sort before unearned ones; within the same state a higher type comes
		// first, and equal types compare as 0. For example, an earned type-1 item precedes an
		// unearned type-3 one, while two earned items of types 3 and 1 order as 3 then 1.
		changeTitleItem xItem = x.GetComponent<changeTitleItem> ();
		changeTitleItem yItem = y.GetComponent<changeTitleItem> ();

		if (xItem.IsComplete ()) {
			if (!yItem.IsComplete ()) {
				return -1;
			}
		} else if (!xItem.IsComplete ()) {
			if (yItem.IsComplete ()) {
				return 1;
			}
		}

		if (xItem.GetData ().type > yItem.GetData ().type) {
			return -1;
		} else if (xItem.GetData ().type < yItem.GetData ().type) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// 显示面板.
	/// </summary>
	public override void show ()
	{
		ModelManager.Instance.AddModelListenner ("PLAYERTITLE_SYN_M", OnTitleSync);
		transform.localPosition = new Vector3 (0f, 30.0f, 0);
		//获得数据
		init ();
	}


	/// <summary>
	/// 玩家称号数据同步.栏位
	/// </summary>
	/// <param name="args">Arguments.</param>
	private void OnTitleSync (KBaseEvent<string, KEventArgs> args)
	{
		PlayerBasicInfoModel pbaiModel = ModelManager.Instance.GetModel<PlayerBasicInfoModel> ();
		// Whatever is selected in the panel when the sync event arrives becomes the model's
		// SelectedTitle, replacing the value the model held.
		pbaiModel.SelectedTitle = selectTitleId;
	}

	/// <summary>
	/// 关闭面板.
	/// </summary>
	public override void hide ()
	{
		ModelManager.Instance.RemoveModelListener ("PLAYERTITLE_SYN_M", OnTitleSync);
	}

	/// <summary>
	/// 初始化操作.
	/// </summary>
	private void init ()
	{
		PlayerBasicInfoModel pbi = ModelManager.Instance.GetModel<PlayerBasicInfoModel> ();
		titleList = pbi.TitleList;
		selectTitleId = pbi.SelectedTitle;

		Debug.Log ("---------select----------" + selectTitleId);

		// The unearned count is the number of titles in the table minus the number of earned titles.
		topText.text = "我的称号已达成：" + titleList.Count + "个：（未达成：" + (DataManager.Instance.GetAllData<PlayerTitleData> ().Count - titleList.Count) + "个)";
		listScrollViewItem ();
	}


	/// <summary>
	/// 列出所有称号
	/// </summary>
	public void listScrollViewItem ()
	{
		Dictionary<int,BaseData> titleDictionary = DataManager.Instance.GetAllData<PlayerTitleData> ();
		foreach (KeyValuePair<int, BaseData> item in titleDictionary) {
			PlayerTitleData data = (item.Value as PlayerTitleData);
			GameObject itemTitle;

			// Types 3, 2 and 1 pick titleItem1, titleItem2 and titleItem3. Any other type still
			// gets titleItem1, so the row is listed, and an error is logged.
			if (data.type == 3) {
				itemTitle = NGUITools.AddChild (titleGrid.gameObject, titleItem1);
			} else if (data.type == 2) {//金
				itemTitle = NGUITools.AddChild (titleGrid.gameObject, titleItem2);
			} else if (data.type == 1) {//蓝
				itemTitle = NGUITools.AddChild (titleGrid.gameObject, titleItem3);
			} else {
				itemTitle = NGUITools.AddChild (titleGrid.gameObject, titleItem1);
				Debug.LogError ("no this type");
			}

			itemTitle.transform.localScale = new Vector3 (1, 1, 1);

			changeTitleItem titleScript = itemTitle.GetComponent<changeTitleItem> ();
			itemScripts.Add (titleScript);
			// An item counts as earned only when its id is in the player's TitleList.
			if (titleList.Contains (data.id)) {//为从服务器获取的已经完成的称号id
				titleScript.initItemData (data, true);
			} else {
				titleScript.initItemData (data, false);
			}
		}

		// Runs after all items exist, so every one of them receives the starting selection.
		refreshItemState (selectTitleId);

		UIPanel parentPanel = this.transform.GetComponent<UIPanel> ();
		// Keeps the scroll view's panel one depth above this panel so the list draws over it.
		scrollPanel.depth = parentPanel.depth + 1;

	}

	/// <summary>
	/// 刷新选中状态
	/// </summary>
	public void refreshItemState (int _currentSelect)
	{
		//item id 等于0表示没有选择
		selectTitleId = _currentSelect;
		foreach (changeTitleItem item in itemScripts) {
			item.refreshState (_currentSelect);
		}

	}

	/// <summary>
	/// 确定 选择称号.
	/// </summary>
	public void confirmClick ()
	{
		PlayerTitle.ChooseTitleId msg = new PlayerTitle.ChooseTitleId ();
		msg.titleId = selectTitleId;
        PacketManager.getInstance().sendProto(206, msg);
		//直接更新，不再等服务器.不然有意外。

        PlayerBasicInfoModel model = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        model.SelectedTitle = selectTitleId;

		onClose ();
	}

	/// <summary>
	/// 关闭面板.
	/// </summary>
	public void onClose ()
	{
		UIManager.Instance.HidePop (gameObject, true);
	}


}
