/*
 * Drives one row of the title list. It shows a title's name and condition, marks whether the title
 * is earned, and shows a check when its id is the selected one. Clicks toggle the selection and
 * report it to the owning ChangeTitleUIContent, which then calls refreshState on every row so only
 * the matching row shows the check.
 */
using UnityEngine;


public class changeTitleItem : MonoBehaviour
{
	public UILabel title;
	public UILabel condition;
	public Transform select;
	public Transform selectBtn;
	public Transform noOpen;

	public PlayerTitleData _data;
	private int itemId;
	//0为没选中状态
	public int currentSelect = 0;
	private ChangeTitleUIContent titleContent;

	public bool isComplete = true;
	/// <summary>
	/// 初始化
	/// </summary>
	void Awake ()
	{
		title = transform.Find ("bg/title").GetComponent<UILabel> ();
		condition = transform.Find ("Condition").GetComponent<UILabel> ();
		select = transform.Find ("select");
		selectBtn = transform.Find ("select/Sprite");
		noOpen = transform.Find ("isGet");
	}

	public PlayerTitleData GetData ()
	{
		return this._data;
	}

	public bool IsComplete ()
	{
		return this.isComplete;
	}

	/// <summary>
	///初始化 选项数据
	/// </summary>
	/// <param name="_data">称号数据</param>
	/// <param name="_isComplete">whether the player is complete the item condition</param>
	public void initItemData (PlayerTitleData _data, bool _isComplete)
	{
        
		// The owning panel is found three parents up, matching its ScrollView/Grid layout.
		titleContent = transform.parent.parent.parent.GetComponent<ChangeTitleUIContent> ();
		this._data = _data;
		this.itemId = _data.id;
		if (_isComplete) {
			select.gameObject.SetActive (true);
			noOpen.gameObject.SetActive (false);
			isComplete = true;
		} else {
			select.gameObject.SetActive (false);
			noOpen.gameObject.SetActive (true);
			isComplete = false;
		}
		title.text = _data.name;
		condition.text = _data.desc;
	}

	/// <summary>
	/// 点击选中.
	/// </summary>
	public void onSelectClick ()
	{
		Debug.Log ("----------点击了---------");
		// Clicking the already selected row clears the selection to 0; clicking any other row
		// selects its id.
		if (currentSelect == itemId) {
			selectBtn.gameObject.SetActive (false);    
			currentSelect = 0;
		} else {
			selectBtn.gameObject.SetActive (true);
			currentSelect = itemId;
		}
		//刷新标志位
		titleContent.refreshItemState (currentSelect);
	}

	/// <summary>
	/// 刷新选中状态
	/// </summary>
	/// <param name="_currentSelect">Current select.栏位</param>
	public void refreshState (int _currentSelect)
	{
		currentSelect = _currentSelect;
		if (_currentSelect == itemId) {
			selectBtn.gameObject.SetActive (true);
		} else {
			selectBtn.gameObject.SetActive (false);
		}
	}

	public void destroyItem ()
	{
		// Destroys the row 0.1 seconds later rather than at once.
		Destroy (transform.gameObject, 0.1f);
	}
}
