/*
 * One row of the role table. initData reads each named column into a field, and getId returns the
 * id column as the row key that CreateRoleContent and RoleModel look up.
 */
using System.Collections.Generic;

public class roleData : BaseData
{
    public int id;
    public int prof;
    public int level;
    public int exp;
    public string name;
    public string skills;
    public string pic;
    public string icon;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        prof = ReadInt("prof");
        level = ReadInt("level");
        exp = ReadInt("exp");
        name = ReadString("name");
        skills = ReadString("skills");
        pic = ReadString("pic");
        icon = ReadString("icon");
    }

    public override int getId()
    {
        return id;
    }
}
