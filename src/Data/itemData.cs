// One row of the item table, with the upgrade cost of items that level up.
using System.Collections.Generic;

public class itemData : BaseData
{
    public int id;
    public string name;
    public string desc;
    public string icon;
    public int type;
    public int quality;
    public int levelUpItem;
    public int levelUpCostCoins;
    public int levelUpCostExpMax;
    public int levelUpItemId;
    public int levelUpItemCount;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        name = ReadString("name");
        desc = ReadString("desc");
        icon = ReadString("icon");
        type = ReadInt("type");
        quality = ReadInt("quality");
        // ItemOprCommand treats levelUpItem > 0 as an item that can level up: a use reply with no
        // new level-up item id then dispatches ItemModel.LEVEL_UP_FAIL.
        levelUpItem = ReadInt("levelUpItem");
        levelUpCostCoins = ReadInt("levelUpCostCoins");
        levelUpCostExpMax = ReadInt("levelUpCostExpMax");
        // levelUpItemId and levelUpItemCount are read as two separate integer columns.
        levelUpItemId = ReadInt("levelUpItemId");
        levelUpItemCount = ReadInt("levelUpItemCount");
    }

    /// <summary>
    /// The getters return the stored level-up fields unchanged, just as initData read them.
    /// </summary>
    public int getLevelUpCostCoins()
    {
        return levelUpCostCoins;
    }

    public int getLevelUpCostExpMax()
    {
        return levelUpCostExpMax;
    }

    public int getLevelUpItemId()
    {
        return levelUpItemId;
    }

    public int getLevelUpItemCount()
    {
        return levelUpItemCount;
    }

    /// <summary>
    /// Load keys items by this id, and ItemOprCommand finds the used item's row by it.
    /// </summary>
    public override int getId()
    {
        return id;
    }
}
