/*
 * Shows the alliance harm ranking. show subscribes onHamrSort to REFRESH_HARM_SORT and sends
 * request 9007. onHamrSort rebuilds the grid from the harmSort list that AllianceCommand
 * dispatches. hide removes the listener that show adds.
 */
using UnityEngine;
using System.Collections.Generic;
using Alliance;
using DataAccess;
using Item;
using ProtoBuf;

public class AllianceContributionRankView : KUIContent {

	
	
	UIGrid grid;
	UILabel myHarmLabel;
	UILabel myRankLabel;
	
	public override void Awake ()
	{
		base.Awake ();
		grid = transform.Find("contents/Grid").GetComponent<UIGrid>();
		myRankLabel = transform.Find("info/myRankLabel").GetComponent<UILabel>();
		myHarmLabel = transform.Find("info/myHarmLabel").GetComponent<UILabel>();
	}
	
	public override void show ()
	{
		base.show ();
		ModelManager.Instance.AddModelListenner(AllianceCommand.REFRESH_HARM_SORT, onHamrSort);
		packetManager.sendProto(9007, new HPAllianceHarmSortC());
	}
	
	public override void hide ()
	{
		base.hide ();
		ModelManager.Instance.RemoveModelListener(AllianceCommand.REFRESH_HARM_SORT, onHamrSort);
	}
	
	void onHamrSort(KBaseEvent<string,KEventArgs> args){
		List<AllianceHarm> harms = (List<AllianceHarm>)args.data.Get("harmSort");
		
		GameObject go;
		
		AllianceHarmRankItem item;
		
		Transform trans = null;
		// Each child is detached before Destroy, which takes effect at the end of the frame;
		// without the detach childCount would not drop and the loop would never end.
		while (grid.transform.childCount > 0)
		{
			trans = grid.transform.GetChild(0);	
			trans.parent = null;
			GameObject.Destroy(trans.gameObject);
		}
		
		AllianceHarm selfInfo = null;
		foreach(AllianceHarm harm in harms){
			go = AssetManager.GetInstances().GetAsset<GameObject>("UI/Alliance/AllianceHarmRankItem");
			item = NGUITools.AddChild(grid.gameObject, go).GetComponent<AllianceHarmRankItem>();
			item.updateData(harm);
			// The player's own row is found by matching the main role's name; with duplicate names
			// the last match wins, and with no match the two labels keep their previous text.
			if(harm.name==GetModel<RoleModel>().mainRole.name){
				selfInfo = harm;
			}
		}
		
		if(selfInfo != null){
			myHarmLabel.text=selfInfo.harmValue.ToString();
			myRankLabel.text=selfInfo.sort.ToString();
		}
		
		grid.Reposition();
		
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
