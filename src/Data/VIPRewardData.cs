// One row of the VIP reward table; rewards is written as itemType_itemId_itemCount entries separated by commas.
using System;
using System.Collections.Generic;
using Item;

public class VIPRewardData : BaseData
{
    public int id;
    public List<GameItem> rewards;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        rewards = new List<GameItem>();
        // Splits on commas, skipping empty entries, then splits each entry on underscores:
        // "1_1001_5,2_2002_3" gives two rewards, type 1 id 1001 count 5 and type 2 id 2002 count
        // 3.
        foreach (string entry in ReadString("rewards").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // An entry with fewer than three parts throws IndexOutOfRangeException, and a
            // non-numeric part makes int.Parse throw FormatException, so one bad entry fails the
            // whole row.
            string[] parts = entry.Split('_');
            GameItem reward = new GameItem();
            reward.itemType = int.Parse(parts[0]);
            reward.itemId = int.Parse(parts[1]);
            reward.itemCount = int.Parse(parts[2]);
            rewards.Add(reward);
        }
    }

    public override int getId()
    {
        return id;
    }
}
