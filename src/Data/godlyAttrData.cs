// One row of the godly attribute table.
using System.Collections.Generic;

public class godlyAttrData : BaseData
{
    /// <summary>
    /// Rows are looked up through FormulaUtil.GetGodlyAttrIdByPart, part * 10 + slot, so part 3
    /// slot 2 is id 32.
    /// </summary>
    public int id;
    public int attrType;
    public int basicArtrType;
    /// <summary>
    /// GameUtil.GetGodlyAttrNum appends "%" when this is 2.
    /// </summary>
    public int attrShowType;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        attrType = ReadInt("attrType");
        basicArtrType = ReadInt("basicArtrType");
        attrShowType = ReadInt("attrShowType");
    }

    public override int getId()
    {
        return id;
    }
}
