using System.Collections.Generic;

/// <summary>
/// One row of a data table; DataManager hands each row in as field name to text.
/// </summary>
public class BaseData
{
    protected Dictionary<string, string> row;

    public virtual void initData(Dictionary<string, string> item)
    {
        row = item;
    }

    protected int ReadInt(string key)
    {
        string text = ReadString(key);
        int value;
        return int.TryParse(text, out value) ? value : 0;
    }

    protected string ReadString(string key)
    {
        string text;
        return row != null && row.TryGetValue(key, out text) ? text : string.Empty;
    }

    public virtual int getId()
    {
        return 0;
    }
}
