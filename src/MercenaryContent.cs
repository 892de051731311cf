/// <summary>
/// The mercenary tab.
/// </summary>
public class MercenaryContent : BaseUIContent
{
    /// <summary>
    /// The equipment parts a mercenary wears.
    /// </summary>
    public static int[] EquipIDs = { 1, 2, 3, 4, 5, 6, 7, 8 };
}
