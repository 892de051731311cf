// One row of the role level table: id is the level, exp the exp needed at it.
using System.Collections.Generic;

public class roleLevelExpData : BaseData
{
    public int id;
    public int exp;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        exp = ReadInt("exp");
    }

    public override int getId()
    {
        return id;
    }
}
