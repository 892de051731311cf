// One row of the player title table.
using System.Collections.Generic;

public class PlayerTitleData : BaseData
{
    public int id;
    public string name;
    public string desc;
    public int type;

    /// <summary>
    /// Fills the fields from one parsed row, after base.initData has taken the row.
    /// </summary>
    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        name = ReadString("name");
        desc = ReadString("desc");
        type = ReadInt("type");
    }

    /// <summary>
    /// DataManager.Load stores each row under this value, and GetData&lt;PlayerTitleData&gt;(id)
    /// looks it up by it.
    /// </summary>
    public override int getId()
    {
        return id;
    }
}
