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
        ModelManager.Instance.Dispach("EquipModel.CHECK_BAGFULL");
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

    /// <summary>
    /// For each role, sets bit part - 1 when the bag holds equipment of that part of a higher level than the
    /// role wears there, or the role wears nothing there; then tells the badges. True when any bit is set.
    /// </summary>
    public bool CheckNewEquip()
    {
        RoleModel roleModel = ModelManager.Instance.GetModel<RoleModel>();
        bool hasNew = false;
        foreach (Player.RoleInfo role in roleModel.RoleInfos)
        {
            int newInfo = 0;
            foreach (EquipInfo equip in equips.Values)
            {
                equipData data = DataManager.Instance.GetData<equipData>(equip.equipId);
                EquipInfo worn;
                if (!dressed.Contains(equip.id) && (!equips.TryGetValue(roleModel.getEquipIdByPart(role, data.part), out worn)
                    || DataManager.Instance.GetData<equipData>(worn.equipId).level < data.level))
                {
                    newInfo |= 1 << (data.part - 1);
                }
            }
            newInfos[role.roleId] = newInfo;
            hasNew = hasNew || newInfo != 0;
        }
        ModelManager.Instance.Dispach("EquipModel.NEWEQUIP_UPDATE");
        return hasNew;
    }
}
