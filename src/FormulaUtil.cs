public class FormulaUtil
{
    /// <summary>
    /// The godly attribute row of an equipment part and slot.
    /// </summary>
    public static int GetGodlyAttrIdByPart(int part, int slot)
    {
        return part * 10 + slot;
    }
}
