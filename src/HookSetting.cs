/*
 * Edits the player's system settings: chat blocking, map area display, music, sound, and which of
 * five equipment groups are sold automatically. init copies the values from the player model into
 * local fields and shows each toggle's sprite through changeState. Each click flips one local
 * field and redraws its sprite. confirmClick packs the fields into an HPSysSetting and sends it,
 * and nothing reaches the server before that. show subscribes to the player status event so the
 * panel rereads the model whenever it fires, and hide unsubscribes.
 */
using UnityEngine;


public class HookSetting : BaseUIContent
{
	private UIInput input;
	private int chatClose;
	private int showArea;
	private int musicOn;
	private int soundOn;
	/// <summary>
	/// Holds one entry per equipment group, each 0 or 1. init overwrites all five from the model's
	/// bit mask, with 0 meaning the group's bit is set.
	/// </summary>
	private int[] sellEquip = new int[5]{ 1, 1, 1, 1, 1 };

	private int chatCloseClickCount;
	// 点击次数


	private GameObject chatCloseObj;

	private GameObject showAreaObj;

	private GameObject musicObj;

	private GameObject soundObj;

	private GameObject equip1;

	private GameObject equip2;

	private GameObject equip3;

	private GameObject equip4;

	private GameObject equip5;

	/// <summary>
	/// 初始化
	/// </summary>
	void Awake ()
	{
		chatCloseObj = transform.Find ("down/chatClose/sprite").gameObject;
		showAreaObj = transform.Find ("down/showArea/sprite").gameObject;
		musicObj = transform.Find ("down/musicOpen/sprite").gameObject;
		soundObj = transform.Find ("down/soundOpen/sprite").gameObject;
		equip1 = transform.Find ("up/white/button/Sprite").gameObject;
		equip2 = transform.Find ("up/green/button/Sprite").gameObject;
		equip3 = transform.Find ("up/blue/button/Sprite").gameObject;
		equip4 = transform.Find ("up/purple/button/Sprite").gameObject;
		equip5 = transform.Find ("up/otherPro/button/Sprite").gameObject;
	}

	public override void show ()
	{
		ModelManager.Instance.kDispatcher.AddEventListener ("PlayerStatusCommand", this.Reflash);
		init ();
		Debug.Log ("--------------" + 100);
	}

	/// <summary>
	/// 面板初始化.
	/// </summary>
	private void init ()
	{
		PlayerBasicInfoModel basicInfoModel = ModelManager.Instance.GetModel<PlayerBasicInfoModel> ();
		chatClose = basicInfoModel.getIsChatClose ();
		showArea = basicInfoModel.getIsShowArea ();
		musicOn = basicInfoModel.getIsMusicOpen ();
		soundOn = basicInfoModel.getIsSoundOpen ();

		for (int i = 0; i < 5; i++) {
			// Bit i of the mask maps to entry i, and only bits 0 to 4 are read. For a mask of 5
			// (bits 0 and 2), the array becomes {0,1,0,1,1}.
			if ((((1 << i) & basicInfoModel.getIsSellEquip ())) > 0) {
				sellEquip [i] = 0;
			} else {
				sellEquip [i] = 1;
			}
		}

		//0为显示，对应0状态下的按钮
		changeState (chatCloseObj, chatClose);
		changeState (showAreaObj, showArea);
		changeState (musicObj, musicOn);
		changeState (soundObj, soundOn);
		changeState (equip1, sellEquip [0]);
		changeState (equip2, sellEquip [1]);
		changeState (equip3, sellEquip [2]);
		changeState (equip4, sellEquip [3]);
		changeState (equip5, sellEquip [4]);
	}

	private void Reflash (KBaseEvent<string, KEventArgs> args)
	{
		init () ;
	}


	/// <summary>
	/// 关闭面板.
	/// </summary>
	public override void hide ()
	{
		ModelManager.Instance.kDispatcher.RemoveEventListener ("PlayerStatusCommand", this.Reflash);
	}

	/// <summary>
	/// 聊天屏蔽
	/// </summary>
	public void chatCloseClick ()
	{
		clickEvent (1);
		// Only the local field changes here; the server learns of it only when confirmClick sends
		// the setting.
		changeState (chatCloseObj, chatClose);
	}

	/// <summary>
	/// 地图玩家区域显示/隐藏
	/// </summary>
	public void showAreaClick ()
	{
		clickEvent (2);
		changeState (showAreaObj, showArea);
	}

	/// <summary>
	/// 开启背景音乐
	/// </summary>
	public void musicOpenClick ()
	{
		clickEvent (3);
		changeState (musicObj, musicOn);
	}

	/// <summary>
	/// 开启游戏音效
	/// </summary>
	public void soundOpenClick ()
	{
		clickEvent (4);
		changeState (soundObj, soundOn);
	}

	public void sellWhiteEquip ()
	{
		clickEquipEvent (0);
		changeState (equip1, sellEquip [0]);
	}

	public void sellGreenEquip ()
	{
		clickEquipEvent (1);
		changeState (equip2, sellEquip [1]);
	}

	public void sellBlueEquip ()
	{
		clickEquipEvent (2);
		changeState (equip3, sellEquip [2]);
	}

	public void sellPurpleEquip ()
	{
		clickEquipEvent (3);
		changeState (equip4, sellEquip [3]);
	}

	public void sellOtherProEquip ()
	{
		clickEquipEvent (4);
		changeState (equip5, sellEquip [4]);
	}

	/// <summary>
	/// 确定设置发送.
	/// </summary>
	public  void confirmClick ()
	{
		Player.HPSysSetting setting = new Player.HPSysSetting ();
		setting.autoSellEquip =getAutoSellEquip() ;
		setting.chatClose = chatClose;
		// wipeBoss is always sent as 1, whatever the model holds.
		setting.wipeBoss = 1; 
		setting.musicOn = musicOn;
		setting.soundOn = soundOn;
		setting.showArea = showArea;
        PacketManager.getInstance().sendProto(201, setting);
		onClose ();
	}

	/// <summary>
	/// 取消界面.
	/// </summary>
	public  void CancelClick ()
	{
		onClose ();
	}

	/// <summary>
	/// 关闭面板.
	/// </summary>
	public void onClose ()
	{
		UIManager.Instance.HidePop (gameObject, true);
	}


	/// <summary>
	/// 切换设置状态：1 聊天屏蔽，2 地图玩家区域，3 背景音乐，4 游戏音效
	/// </summary>
	///<param name="_state">整数 1,2,3,4</param>
	public void clickEvent (int _state)
	{  
		// Each case flips a field between 0 and 1, and any value other than 1 becomes 1. Numbers
		// outside 1 to 4 change nothing.
		switch (_state) {
		case 1:
			if (chatClose == 1) {
				chatClose = 0;
			} else {
				chatClose = 1;
			}
			break;
		case 2:
			if (showArea == 1) {
				showArea = 0;
			} else {
				showArea = 1;
			}
			break;
		case 3:
			if (musicOn == 1) {
				musicOn = 0;
			} else {
				musicOn = 1;
			}
			break;
		case 4:
			if (soundOn == 1) {
				soundOn = 0;
			} else {
				soundOn = 1;
			}
			break;
		}
	}

	/// <summary>
	/// _index must be 0 to 4, the size of sellEquip; other values throw an out-of-range exception.
	/// </summary>
	public void clickEquipEvent (int _index)
	{
		if (sellEquip [_index] == 1) {
			sellEquip [_index] = 0;
		} else {
			sellEquip [_index] = 1;
		}
	}

	/// <summary>
	/// 更新面板显示
	/// </summary>
	/// <param name='_gameGbject'>
	/// _game gbject.
	/// </param>
	/// <param name='_state'>
	/// _state.
	/// </param>
	public void changeState (GameObject _gameGbject, int _state)
	{
		// The sprite is visible only for state 0; any nonzero state hides it.
		if (_state == 0) {
			_gameGbject.SetActive (true);
		} else {
			_gameGbject.SetActive (false); 
		}
	}

	/// <summary>
	/// 获得自动出售装备设置（位运算）
	/// </summary>
	private int getAutoSellEquip ()
	{
		// Inverts init's decoding: each entry of 0 sets bit i, and each 1 leaves the mask
		// unchanged. So {0,1,0,1,1} gives 1 | 4 = 5, and a mask read by init comes back unchanged
		// for bits 0 to 4.
		int autoSellEquipVar = 0;
		for (int i = 0; i < 5; i++) {
			if (sellEquip [i] == 1) {
				autoSellEquipVar = autoSellEquipVar | 0;

			} else {
				autoSellEquipVar = autoSellEquipVar | (1 << i);
			}

		}
		return autoSellEquipVar;
	}

}
