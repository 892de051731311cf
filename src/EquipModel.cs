using System.Collections.Generic;
using Equip;

/// <summary>
/// The player's equipment by id, which of it is worn, and per role a bitmask of the parts with new equipment.
/// </summary>
public class EquipModel : BaseModel
{
    private Dictionary<long, EquipInfo> equips = new Dictionary<long, EquipInfo>();
    private HashSet<long> dressed = new HashSet<long>();
    private Dictionary<int, int> newInfos = new Dictionary<int, int>();

    public void addEquip(EquipInfo equip)
    {
        equips[equip.id] = equip;
    }

    public void removeEquip(long equipId)
    {
        equips.Remove(equipId);
        dressed.Remove(equipId);
    }

    /// <summary>
    /// Marks the equipment as worn.
    /// </summary>
    public void swapEquip(long equipId)
    {
        dressed.Add(equipId);
    }

    public void unDressEquip(long equipId)
    {
        dressed.Remove(equipId);
    }

    /// <summary>
    /// The equipment in the bag, not worn.
    /// </summary>
    public int getFreeEquipCount()
    {
        int count = 0;
        foreach (long equipId in equips.Keys)
        {
            if (!dressed.Contains(equipId))
            {
                count++;
            }
        }
        return count;
    }

    public int GetNewInfoById(int roleId)
    {
        int newInfo;
        return newInfos.TryGetValue(roleId, out newInfo) ? newInfo : 0;
    }

    public bool CheckNewEquip()
    {
        return false;
    }
}
