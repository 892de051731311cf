/*
 * Fills the account panel with the main role's name, selected title, VIP level, signature, icon
 * and stats, read from the role and player models and from the title and level-experience tables.
 * show looks up the child widgets, subscribes to the refresh event and fills the panel, and hide
 * unsubscribes. Each refresh event refills the panel through the same init. The button handlers
 * open the signature, title and VIP pop-ups, send a notification for the hook settings panel, show
 * or hide the tips node, or close the panel.
 */
using System.Collections.Generic;
using UnityEngine;


public class AccountUIContent : KUIContent
{
	public const string REFLASH = "AccountUIContentReflash";
	private UILabel roleName;
	private UILabel vipLv;
	private UILabel signature;
	private UILabel roleName13;
	private UISprite roleIcon;
	private UILabel roleLabel;
	private Player.RoleInfo roleInfo;
	private Transform tipsPanel;

	public AccountUIContent ()
	{

	}

	void Awake ()
	{
		base.Awake ();
	}

	public override void show ()
	{
		roleName = transform.Find ("RoleInfo/Name").GetComponent<UILabel> ();
		vipLv = transform.Find ("RoleInfo/VipLv").GetComponent<UILabel> ();
		signature = transform.Find ("RoleInfo/Signature").GetComponent<UILabel> ();
		roleIcon = transform.Find ("RoleInfo/roleIcon/hero1").GetComponent<UISprite> ();
		roleLabel = transform.Find ("RoleInfo/Label").GetComponent<UILabel> ();
		tipsPanel = transform.Find ("AccountTips");
		// The literal equals REFLASH. hide removes the listener under the same name and handler,
		// so events stop reaching this panel once it is hidden.
		ModelManager.Instance.kDispatcher.AddEventListener ("AccountUIContentReflash", this.Reflash);
		init ();
	}

	public override void hide ()
	{
		ModelManager.Instance.kDispatcher.RemoveEventListener ("AccountUIContentReflash", this.Reflash);
	}

	private void Reflash (KBaseEvent<string, KEventArgs> args)
	{
		init ();
	}

	//初始化面板信息
	private void init ()
	{
		var modelRole = ModelManager.Instance.GetModel<RoleModel> ();
		var playerModel = ModelManager.Instance.GetModel<PlayerBasicInfoModel> ();
		signature.text = playerModel.getSignature ();

		//不改变 base模型的称号，ChangeTitleUIContent模块中初始化之后选中状态安随之改变，模型中的字段选择方式发生变化
		var model = ModelManager.Instance.GetModel<PlayerBasicInfoModel> ();
		int currentTitle = model.SelectedTitle;
		Dictionary<int,BaseData> titleData = DataManager.Instance.GetAllData<PlayerTitleData> ();
		string title = string.Empty;
		int titleType = 0;
		// Scans the whole title table for the entry whose id equals SelectedTitle. When none
		// matches, for example when the selected title is 0, title stays empty and only the name
		// is shown.
		foreach (KeyValuePair<int, BaseData> item in titleData) {
			PlayerTitleData data = (item.Value as PlayerTitleData);
			if (currentTitle == data.id) {
				titleType = data.type;
				// Types 1 to 3 prefix the name with an NGUI color tag; any other type leaves title
				// empty.
				switch (titleType) {
				case 3:
					title = "[ffab00]" + data.name;
					break;
				case 2:
					title = "[fb00ff]" + data.name;
					break;
				case 1:
					title = "[00b5ff]" + data.name;
					break;
				}

			}
		}


		roleName.text = modelRole.getMainRoleName () + "    " + title;
		roleInfo = modelRole.mainRole;
		vipLv.text = "VIP " + playerModel.getVipLevel ();
		Debug.Log ("-------------职业ID--------------------" + roleInfo.itemId);
		// The sprite name is built from the role's itemId, so an itemId of 3 gives "hero_003".
		roleIcon.spriteName = "hero_00" + roleInfo.itemId;
		// Shows the current exp against the exp stored in the roleLevelExpData row keyed by the
		// role's current level, as in "120/500". The profession name is looked up by the prof
		// number turned into a string.
		roleLabel.text = "我的ID："
			+ playerModel.getPlayerId () + "\n职    业："
			+ modelRole.getNameByProfessionId (roleInfo.prof + string.Empty) + "\n等    级："
			+ roleInfo.level + "级" + "\n经    验："
			+ roleInfo.exp + "/" + DataManager.Instance.GetData<roleLevelExpData> (roleInfo.level).exp + "\nVIP等级："
			+ playerModel.getVipLevel ();


	}

	public void onShowTipsClick ()
	{
		tipsPanel.gameObject.SetActive (true);
	}

	public void onCloseTipsClick ()
	{
		tipsPanel.gameObject.SetActive (false);
	}

	/// <summary>
	///签名设置
	/// </summary>
	public void onChangeSiginClick ()
	{
		GameObject go = AssetManager.GetInstances ().GetGameObject (UIManager.POP_Path [UIManager.PopName.ChangeSigin], false);
		UIManager.Instance.PopUI (go, null);
	}

	/// <summary>
	/// 称号设置
	/// </summary>
	public void onChangeTitleClick ()
	{
		GameObject go = AssetManager.GetInstances ().GetGameObject (UIManager.POP_Path [UIManager.PopName.ChangeTitle], false);
		UIManager.Instance.PopUI (go, null);
	}

	/// <summary>
	/// 挂机设置
	/// </summary>
	public void onHookSettingClick ()
	{
		SendNotification ("ShowSetupPanel");
	}

	/// <summary>
	/// VIP特权点击
	/// </summary>
	public void onVIPContentClick ()
	{
		GameObject go = AssetManager.GetInstances ().GetGameObject (UIManager.POP_Path [UIManager.PopName.VIPContent], false);
		UIManager.Instance.PopUI (go, null);
	}

	public void Logout ()
	{
		// Closes this pop-up before handing logout to the SDK callback.
		UIManager.Instance.HidePop (this.gameObject, true);
		TGameSDK.TGameSDKCallBackInc.Logout ();

	}

	public void onClose ()
	{
		UIManager.Instance.HidePop (gameObject, true);
	}

}
