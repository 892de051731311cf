using UnityEngine;

/// <summary>
/// An item's icon and count, on an object with the children Icon and Count.
/// </summary>
public class BagItem : MonoBehaviour
{
    private UISprite icon;
    private UILabel countLabel;

    private void Awake()
    {
        icon = transform.Find("Icon").GetComponent<UISprite>();
        countLabel = transform.Find("Count").GetComponent<UILabel>();
    }

    public void hideCountLabel()
    {
        countLabel.gameObject.SetActive(false);
    }

    public void InitItem(Item.ItemInfo itemInfo)
    {
        icon.spriteName = DataManager.Instance.GetData<itemData>(itemInfo.itemId).icon.Split('/')[1].Split('.')[0];
        countLabel.text = itemInfo.count.ToString();
    }
}
