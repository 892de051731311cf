// One row of the equipment table.
using System.Collections.Generic;

public class equipData : BaseData
{
    public int id;
    public string name;
    public string icon;
    public int level;
    public int part;
    public string partName;
    public int quality;
    public int star;
    public string equipAttr;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        name = ReadString("name");
        icon = ReadString("icon");
        level = ReadInt("level");
        // EquipModel.CheckNewEquip sets bit part - 1 for this row, so part 3 sets the value 4. It
        // also compares level with the level of the equipment worn there.
        part = ReadInt("part");
        partName = ReadString("partName");
        quality = ReadInt("quality");
        star = ReadInt("star");
        equipAttr = ReadString("equipAttr");
    }

    /// <summary>
    /// Load keys equipment rows by this id, the value that EquipInfo.equipId is looked up with.
    /// </summary>
    public override int getId()
    {
        return id;
    }
}
