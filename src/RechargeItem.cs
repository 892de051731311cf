using UnityEngine;

/// <summary>
/// One product row of the recharge popup.
/// </summary>
public class RechargeItem : MonoBehaviour
{
    public void initData(Recharge.ShopItem item)
    {
    }
}
