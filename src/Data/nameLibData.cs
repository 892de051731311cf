// One row of the name library: value is a JSON array of name parts.
using System.Collections.Generic;

public class nameLibData : BaseData
{
    public int id;
    public string value;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        value = ReadString("value");
    }

    public override int getId()
    {
        return id;
    }
}
