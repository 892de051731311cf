/*
 * Popup for using a bag item. show reads the item's type from item data and chooses which of two
 * buttons appear, with their labels, positions and the title. The click handlers switch on the
 * same type: they either send an item-use request on opcode 3001 with a count of 1 or 10 and hide,
 * or open the gem-upgrade or book-synthesis popup with the item and close this one.
 */
using UnityEngine;
using Item;
using ItemOpr;

public class ToolUse : BaseUIContent
{
    private UIButton commitBtn;
    private UIButton cancelBtn;
    private UILabel desc;
    private Item.ItemInfo itemInfo;
    private BagItem bagItem;
    private UILabel title;

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened ToolUse and is never cleared
    /// here.
    /// </summary>
    public static ToolUse Instance;

    public ToolUse()
    {
    }

    private void Start()
    {
    }

    private void Awake()
    {
        ToolUse.Instance = this;
        this.commitBtn = base.transform.Find("bt_submit").GetComponent<UIButton>();
        this.cancelBtn = base.transform.Find("bt_cancel").GetComponent<UIButton>();
        this.desc = base.transform.Find("contents/Label").GetComponent<UILabel>();
        this.bagItem = base.transform.Find("BagItem").gameObject.AddComponent<BagItem>();
		this.title = base.transform.Find("title_bg/Label").GetComponent<UILabel>();
		// The button's GameObject name is passed on, but neither handler reads it.
		UIEventListener.Get(this.commitBtn.gameObject).onClick = delegate (GameObject go){
			this.dealWithCommitBtnClick(go.name);
		};
		UIEventListener.Get(this.cancelBtn.gameObject).onClick = delegate(GameObject go)
		{
			this.dealWithCancelBtnClick(go.name);
		};
    }

    private void dealWithCancelBtnClick(string btnName)
    {
        itemData data = DataManager.Instance.GetData<itemData>(this.itemInfo.itemId);
        // Only type 8 reaches this second button, which sends a count of 10. show hides the button
        // for every other type.
        switch (data.type)
        {
            case 8:
                this.sendProto(this.itemInfo.itemId, 10);
                this.hide();
                break;
        }
    }

    private void sendProto(int itemId, int count)
    {
        ItemOpr.HPItemUse use = new ItemOpr.HPItemUse();
        use.itemId = itemId;
        use.itemCount = count;
        PacketManager.getInstance().sendProto(3001, use);
    }

    private void dealWithCommitBtnClick(string btnName)
    {
        itemData data = DataManager.Instance.GetData<itemData>(this.itemInfo.itemId);
        switch (data.type)
        {
            case 1:
                // Type 1 sends a use count of 10, while types 7 and 8 send 1.
                this.sendProto(this.itemInfo.itemId, 10);
                this.hide();
                break;

            case 7:
                this.sendProto(this.itemInfo.itemId, 1);
                this.hide();
                break;

            case 8:
                this.sendProto(this.itemInfo.itemId, 1);
                this.hide();
                break;

            // Type 2 passes the same ItemInfo under the itemInfo key, which GemLevelUp.show reads
            // before drawing.
            case 2:
            {
                Params param = new Params();
                param.Set("itemInfo", this.itemInfo);
                GameObject prefab = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.GemLevelUp], false);
                UIManager.Instance.PopUI(prefab, param);
                base.ClosePop();
                break;
            }
            // Type 14 gets the same commit label as type 1 in show, but here it opens the
            // book-synthesis popup and passes only the item id under ID.
            case 14:
            {
                Params param = new Params();
                param.Set("ID", this.itemInfo.itemId);
                GameObject target = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.BookSynthesisView], false);
                UIManager.Instance.PopUI(target, param);
                base.ClosePop();
                break;
            }
        }
    }

    private void Update()
    {
    }

    public override void show(Params param)
    {
        base.show(param);
        // itemInfo must be present under the itemInfo key. It is kept for the click handlers,
        // which look the type up again.
        this.itemInfo = (Item.ItemInfo)param.Get("itemInfo");
        itemData data = DataManager.Instance.GetData<itemData>(this.itemInfo.itemId);
        this.desc.text = data.desc;
        this.bagItem.InitItem(this.itemInfo);
        // Types 1 and 14 share a single commit button at y -55, while types 7 and 2 place it at y
        // 55.
        if (data.type == 1 || data.type == 14)
        {
            this.cancelBtn.gameObject.SetActive(false);
            this.commitBtn.gameObject.SetActive(true);
            this.commitBtn.GetComponentInChildren<UILabel>().text = "合成";
            this.title.text = data.name;
            this.commitBtn.gameObject.transform.localPosition = new UnityEngine.Vector3(0f, -55f, 0f);
        }
        else if (data.type == 7)
        {
            this.cancelBtn.gameObject.SetActive(false);
            this.commitBtn.gameObject.SetActive(true);
            this.commitBtn.GetComponentInChildren<UILabel>().text = "领取";
            this.title.text = data.name;
            this.commitBtn.gameObject.transform.localPosition = new UnityEngine.Vector3(0f, 55f, 0f);
        }
        else if (data.type == 8)
        {
            // Type 8 is the only case that shows both buttons, side by side at x -180 and 180.
            this.cancelBtn.gameObject.SetActive(true);
            this.commitBtn.gameObject.SetActive(true);
            this.commitBtn.GetComponentInChildren<UILabel>().text = "打开一个";
            this.cancelBtn.GetComponentInChildren<UILabel>().text = "打开十个";
            this.title.text = data.name;
            this.commitBtn.gameObject.transform.localPosition = new UnityEngine.Vector3(-180f, -65f, 0f);
            this.cancelBtn.gameObject.transform.localPosition = new UnityEngine.Vector3(180f, -65f, 0f);
        }
        else if (data.type == 2)
        {
            this.cancelBtn.gameObject.SetActive(false);
            this.commitBtn.gameObject.SetActive(true);
            this.commitBtn.GetComponentInChildren<UILabel>().text = "宝石升级";
            this.title.text = data.name;
            this.commitBtn.gameObject.transform.localPosition = new UnityEngine.Vector3(0f, 55f, 0f);
        }
        else
        {
            // Any other type hides both buttons and leaves the title unchanged, so it keeps the
            // text from the previous show.
            this.commitBtn.gameObject.SetActive(false);
            this.cancelBtn.gameObject.SetActive(false);
        }
    }
}
