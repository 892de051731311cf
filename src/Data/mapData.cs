// One row of the map table.
using System.Collections.Generic;

public class mapData : BaseData
{
    public int id;
    public string name;
    public int level;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        name = ReadString("name");
        level = ReadInt("level");
    }

    /// <summary>
    /// Load keys map rows by this id, so GetData&lt;mapData&gt;(id) returns null for an id with no
    /// row.
    /// </summary>
    public override int getId()
    {
        return id;
    }
}
