/*
 * Holds the latest shop item list and manual refresh count stored by ShopCommand, which
 * ShopUIContent reads.
 */
using System.Collections.Generic;

public class ShopModel : BaseModel
{
    private List<Shop.ShopItemInfo> currentShopItems = new List<Shop.ShopItemInfo>();

    public int refreshCount;

    public void setShopList(List<Shop.ShopItemInfo> list)
    {
        currentShopItems = list;
    }

    public List<Shop.ShopItemInfo> getShopItemList()
    {
        return currentShopItems;
    }

    public void setRefreshCount(int count)
    {
        refreshCount = count;
    }
}
