// One row of the godly equipment table.
using System.Collections.Generic;

public class godlyEquipData : BaseData
{
    public int id;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
    }

    public override int getId()
    {
        return id;
    }
}
