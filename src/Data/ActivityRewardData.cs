// One row of the activity reward table.
using System.Collections.Generic;

public class ActivityRewardData : BaseData
{
    public int id;
    public string name;
    public string desc;
    public string rewards;

    /// <summary>
    /// Runs base.initData with the row before reading any column.
    /// </summary>
    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        name = ReadString("name");
        desc = ReadString("desc");
        rewards = ReadString("rewards");
    }

    /// <summary>
    /// DataManager.Load keys rows by this id, so a later duplicate id replaces the earlier row.
    /// </summary>
    public override int getId()
    {
        return id;
    }
}
