/*
 * Instantiates the battle result panel under the first NGUI root and fills its title and text from
 * an optional Params body. The panel appears even with no body, and missing or non-string entries
 * are skipped.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class ShowBattleResult : BaseBattleCommand
{
	public const string NAME = "ShowBattleResult";
	
	private const string PANEL_PATH = "UI/Battle/Battle Result Panel";
	
	public ShowBattleResult () : base()
	{
	}

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		
		GameObject panel = assetManager.GetGameObject (PANEL_PATH, true);
		UIRoot root = UIRoot.list [0];
		panel.transform.parent = root.transform;
		// Reparenting keeps world scale, so the local scale is reset to one to match the root's
		// layout.
		panel.transform.localScale = Vector3.one;
		BattleResultPanel brp = panel.GetComponent<BattleResultPanel> ();
		
		if (null != notification.Body)
		{
			Params p = notification.Body as Params;
			string title = p.Get ("title") as string;
			string text = p.Get ("text") as string;
			
			if (null != title)
			{
				brp.SetTitle (title);
			}
			
			if (null != text)
			{
				brp.AddText (text);
			}
		}
	}
}
