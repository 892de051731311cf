using System.Collections.Generic;

/// <summary>
/// Named values handed between views and commands.
/// </summary>
public class Params
{
    public Dictionary<string, object> data = new Dictionary<string, object>();

    public void Set<T>(string key, T value)
    {
        data[key] = value;
    }

    /// <summary>
    /// Null when the key was never set.
    /// </summary>
    public object Get(string key)
    {
        object value;
        return data.TryGetValue(key, out value) ? value : null;
    }

    public bool ExistKey(string key)
    {
        return data.ContainsKey(key);
    }
}
