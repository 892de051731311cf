/*
 * Shows a hint object once per player id. It remembers, in PlayerPrefs under the given key, the id
 * of the last player who dismissed the hint.
 */
using UnityEngine;
using PureMVC.Patterns;

public sealed class HintUtility
{
	public static void InitializeHint (GameObject hintObj, string key)
	{
		var model = ModelManager.Instance.GetModel<PlayerBasicInfoModel> ();
		var playId = PlayerPrefs.GetString (key);
		// Until HideHint stores this player's id, the stored string differs and the hint stays
		// visible.
		if (model.getPlayerId ().ToString() == playId) {
			GameUtil.UpdateActive2Object (hintObj, false);
		} else {
			GameUtil.UpdateActive2Object (hintObj, true);
		}
	}

	public static void HideHint (GameObject hintObj, string key, bool showTip = false, string tipTitle = "", string tipText = "")
	{
		var model = ModelManager.Instance.GetModel<PlayerBasicInfoModel> ();
		var playId = PlayerPrefs.GetString (key);
		// Acts only the first time per player id; later calls with the same key and id change
		// nothing and send no tip.
		if (playId != model.getPlayerId ().ToString()) {
			GameUtil.UpdateActive2Object (hintObj, false); 
			PlayerPrefs.SetString (key, model.getPlayerId().ToString());
			if(showTip)
			{
				Params param = new Params();
				param.Set("title",tipTitle);
                param.Set("text",tipText);
                Facade.Instance.SendNotification("ShowTipPanel",param);
			}
		}
	}
}
