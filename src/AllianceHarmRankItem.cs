/*
 * One row of the harm ranking, filled from an AllianceHarm through updateData. Awake and
 * updateData share the IsUpdate flag, so the labels are written only once both the label
 * references and the data exist, whichever arrives first.
 */
using UnityEngine;
using Alliance;

public class AllianceHarmRankItem : BaseUIContent {

	UILabel IdLabel;
	UILabel LevelLabel;
	UILabel NameLabel;
	UILabel HarmValue;
	UILabel HarmPerc;

	AllianceHarm allianceHarm;

	bool IsUpdate = false;

	void Awake()
	{
		IdLabel = transform.Find("items/txt/IdLabel").GetComponent<UILabel>();
		LevelLabel = transform.Find("items/txt/LevelLabel").GetComponent<UILabel>();
		NameLabel = transform.Find("items/txt/NameLabel").GetComponent<UILabel>();
		HarmValue = transform.Find("items/txt/HarmValue").GetComponent<UILabel>();
		HarmPerc = transform.Find("items/txt/HarmPerc").GetComponent<UILabel>();
		
		// In either order, the first of Awake and updateData only sets IsUpdate and the second
		// calls UpdateView; later updateData calls redraw directly.
		if(!IsUpdate)
		{
			IsUpdate = true;
		}
		else
		{
			UpdateView();
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void UpdateView()
	{
		IdLabel.text = allianceHarm.sort.ToString();
		LevelLabel.text = allianceHarm.level.ToString();
		NameLabel.text = allianceHarm.name.ToString();
		HarmValue.text = allianceHarm.harmValue.ToString();
		// The percent is printed as stored with a sign appended, e.g. 12 becomes 12%.
		HarmPerc.text = allianceHarm.harmPercent.ToString()+"%";
	}

	public void updateData(AllianceHarm allianceHarm)
	{
		this.allianceHarm = allianceHarm;
		if(!IsUpdate)
		{
			IsUpdate = true;
		}
		else
		{
			UpdateView();
		}
	}

}
