/*
 * Shows the sweep-boss result panel under the first NGUI root and adds one line of text from the
 * HPBossWipeRet body, filled into fight-log template 45 or 46.
 */
using UnityEngine;
using PureMVC.Interfaces;
using Battle;

public class ShowSweepBossResult : BaseBattleCommand
{
	public const string NAME = "ShowSweepBossResult";
	
	private const string PANEL_PATH = "UI/Battle/Sweep Boss Result Panel";
	
	public ShowSweepBossResult () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		HPBossWipeRet retVal = notification.Body as Battle.HPBossWipeRet;
		// The panel is created before the body is checked, so a null body still shows it with no
		// text.
		GameObject panel = assetManager.GetGameObject (PANEL_PATH, true);
		UIRoot root = UIRoot.list [0];
		panel.transform.parent = root.transform;
		panel.transform.localScale = Vector3.one;
		BattleResultPanel brp = panel.GetComponent<BattleResultPanel> ();
		
		if (null != notification.Body)
		{
			string text = string.Empty;
			// Template 46 adds the from and to levels and is used only when the packet carries
			// both level fields. Otherwise template 45 shows only exp and coin.
			if (retVal.fromLevelSpecified && retVal.upToLevelSpecified)
			{
				text = battleActionParser.GetFightLogConfigText (46, retVal.award.exp.ToString (), retVal.fromLevel.ToString (),
				                                         retVal.upToLevel.ToString (), retVal.award.coin.ToString ());
			}
			else
			{
				text = battleActionParser.GetFightLogConfigText (45, retVal.award.exp.ToString (), retVal.award.coin.ToString ());
			}
			brp.AddText (text);
		}
	}
}
