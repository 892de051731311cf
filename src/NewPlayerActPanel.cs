/*
 * Popup that only displays its activity data. show stores the data, runs IteraterUILabel and lifts
 * the scroll view's panel one depth above this one, and OnClosed hides it and reopens the activity
 * main popup.
 */
using UnityEngine;
using DataAccess;
using PureMVC.Interfaces;
using Activity;
using Common;
public class NewPlayerActPanel : KUIContent
{	
	private UIGrid grid;

	public GameObject item;

	private ActivityMainItemData data;

	private int havepayday;

	public NewPlayerActPanel()
	{
	
	}
	
	void Awake()
	{
		grid = transform.Find("contents/Scroll View/Grid").GetComponent<UIGrid>();
	}

	public override void show(Params param)
	{
		base.show ();
		data = param.Get("ActivityMaindata") as ActivityMainItemData;
		IteraterUILabel(transform);
		grid.transform.parent.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth+1;
	}

	
	public void OnClosed()
	{
		UIManager.Instance.HidePop(gameObject);
		
		GameObject go = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ActivityMain]);
		UIManager.Instance.PopUI(go);			
	}
	

}
