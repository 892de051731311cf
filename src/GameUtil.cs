using UnityEngine;

public class GameUtil
{
    /// <summary>
    /// Sets the object's active flag only when it changes.
    /// </summary>
    public static void UpdateActive2Object(GameObject go, bool active)
    {
        if (go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// The value shown for a godly attribute; show type 2 is a percentage.
    /// </summary>
    public static string GetGodlyAttrNum(int basicAttrType, int attrShowType)
    {
        return attrShowType == 2 ? basicAttrType + "%" : basicAttrType.ToString();
    }
}
