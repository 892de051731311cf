/// <summary>
/// Equipment parts, from the weapon to the book.
/// </summary>
public class EquipLib
{
    public enum Part
    {
        PART_WEAPON = 1,
        PART_HELMET,
        PART_ARMOR,
        PART_GLOVE,
        PART_SHOES,
        PART_NECKLACE,
        PART_RING,
        PART_BOOK,
    }
}
