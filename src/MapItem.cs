/*
 * UI cell for one map in the battle map list. Awake looks up its child widgets by name. SetMapData
 * fills the sprite and labels from a mapData, then sets the selection, the new-map text and which
 * boss buttons show. The click handlers send battle or sweep notifications that carry the stored
 * map id. SetMapData must first be called with non-null data, because a null call and every click
 * read the stored data.
 */
using UnityEngine;

public class MapItem : BaseUIContent
{
	private UISprite backgroundImage;
	private UILabel fightingLabel;
	private UIButton challengeBossButton;
	private UIButton sweepBossButton;

	private UISprite background;
	private UIButton backgroundButton;
	private UILabel nameLabel;
	private UILabel levelsLabel;
	
	private mapData data;
	public mapData Data
	{
		get { return data; }
	}

	/// <summary>
	/// Reads the VIP level from the player model on each access and returns 0 when the model is
	/// missing, which the code below treats as non-VIP.
	/// </summary>
	private int VipLevel
	{
		get
		{
			PlayerBasicInfoModel bModel = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
			if (bModel != null)
			{
				return bModel.getVipLevel();
			}
			return 0;
		}
	}

	/// <summary>
	/// Child names must match the prefab exactly, since a missing child makes FindChild return null
	/// and the following GetComponent call throw; background and backgroundButton come from the
	/// same child.
	/// </summary>
	void Awake()
	{
		Transform trans = transform;
		
		backgroundImage = trans.GetComponent<UISprite>();
		fightingLabel = trans.FindChild("Fighting Label").GetComponent<UILabel>();
		challengeBossButton = trans.FindChild("Challenge Boss Button").GetComponent<UIButton>();
		sweepBossButton = trans.FindChild("Sweep Boss Button").GetComponent<UIButton>();
		
		background = trans.FindChild("Background").GetComponent<UISprite>();
		backgroundButton = trans.FindChild("Background").GetComponent<UIButton>();
		nameLabel = background.transform.FindChild("Name Label").GetComponent<UILabel>();
		levelsLabel = background.transform.FindChild("Levels Label").GetComponent<UILabel>();
		
		HideSweepBossButton();
		fightingLabel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A selected item uses sprite "img_236a" and shows the fighting label; the label text is set
	/// even while hidden, and SetNewMap may overwrite it later.
	/// </summary>
	public void SetSelected(bool value)
	{
		string sprite = "img_236";
		bool showFightingLabel = false;
		if (value)
		{
			sprite = "img_236a";
			showFightingLabel = true;
		}
		backgroundImage.spriteName = sprite;
		fightingLabel.gameObject.SetActive(showFightingLabel);
		fightingLabel.text = GetLangValue("@BattleInTheMap");
	}
	/// <summary>
	/// Writes the new-map text only when the label is hidden, so a map that is both current and
	/// newest keeps its fighting text.
	/// </summary>
	public void SetNewMap()
	{
		if (!fightingLabel.gameObject.activeSelf)
		{
			fightingLabel.gameObject.SetActive(true);
			fightingLabel.text = GetLangValue("@NewMap");
		}
	}
	
	public void SetMapData(mapData data, int currentMapId, int newMapId)
	{
		if (data != null)
		{
			this.data = data;
			// Pads the id to three digits after "map_", for example id 7 gives "map_007" and id
			// 12 gives "map_012".
			background.spriteName = "map_0" + (data.id < 10 ? "0" + data.id.ToString() : data.id.ToString());
			backgroundButton.normalSprite = background.spriteName;
			
			nameLabel.text = data.name;
			levelsLabel.text = "怪物等级 LV" + data.level;
		}
		
		// Runs even when the argument is null, using the previously stored data; MapView relies on
		// this to refresh selection without passing the data again.
		SetSelected(this.data.id == currentMapId);
		if (this.data.id == newMapId)
		{
			SetNewMap();
		}
		
		// VIP players can challenge the newest map and sweep the others; non-VIP players can only
		// challenge. The newest map hides a sweep button shown while it was an older map.
		if (VipLevel >= 1)
		{
			if (this.data.id == newMapId)
			{
				challengeBossButton.gameObject.SetActive(true);
				sweepBossButton.gameObject.SetActive(false);
			}
			else
			{
				// In this branch the challenge button keeps whatever visibility it had before.
				sweepBossButton.gameObject.SetActive(true);
			}
		}
		else
		{
			challengeBossButton.gameObject.SetActive(true);
			sweepBossButton.gameObject.SetActive(false);
		}
	}
	
	public void ShowSweepBossButton()
	{
		sweepBossButton.gameObject.SetActive(true);
	}
	public void HideSweepBossButton()
	{
		sweepBossButton.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Sends battleType 2 with the map id as battleArgs, while a background click sends battleType
	/// 1 with the same id.
	/// </summary>
	public void OnChallengeBossButtonClick()
	{
		Params param = new Params();
		param.Set("battleType", 2);
		param.Set("battleArgs", data.id);
		SendNotification("RequestBattle", param);
	}
	public void OnSweepBossButtonClick()
	{
		Params param = new Params();
		param.Set("mapId", data.id);
		SendNotification("SweepBoss", param);
	}
	
	public void OnBackgroundClick()
	{
		Params param = new Params();
		param.Set("battleType", 1);
		param.Set("battleArgs", data.id);
		SendNotification("RequestBattle", param);
	}
}
