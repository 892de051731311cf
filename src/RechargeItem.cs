using UnityEngine;

/// <summary>
/// One product row of the recharge popup; buying orders it from the sign-in service.
/// </summary>
public class RechargeItem : MonoBehaviour
{
    private Recharge.ShopItem item;
    private UILabel nameLabel;
    private UILabel price;

    void Awake()
    {
        nameLabel = transform.Find("Name").GetComponent<UILabel>();
        price = transform.Find("Price").GetComponent<UILabel>();
    }

    public void initData(Recharge.ShopItem item)
    {
        this.item = item;
        nameLabel.text = item.name;
        price.text = "￥" + item.price;
    }

    public void onBuyClick()
    {
        SDKUtility.Instance.orderForm(item.price, item.productId);
    }
}
