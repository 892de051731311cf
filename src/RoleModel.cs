/*
 * Keeps the client's list of roles, one entry per roleId, and tracks the main role, which is the
 * one whose type is 1. It answers lookups by id, by profession and by equipped item. The RoleInfos
 * setter and AddRoleInfo both replace any stored entry with the same roleId, append the new one,
 * and then call refreshEquip. refreshEquip passes every nonzero equipped item id of every role to
 * EquipModel.swapEquip. Equipment is read per part from each role's equips list.
 */
using System;
using System.Collections.Generic;
using Player;
using UnityEngine;

public class RoleModel : BaseModel
{
    public static string REFRESH_ROLE = "RoleRefresh";              //替换角色的消息
    public static string FIGHTING_ROLE = "REPLACE_ROLE";           //上阵
    public const bool Is3dRole = true;

    public Player.RoleInfo mainRole;
    public List<Player.RoleInfo> roleInfos = new List<RoleInfo>(); 

    public List<Player.RoleInfo> RoleInfos 
    {
        get { return roleInfos; }
        // The setter merges rather than replaces. Each incoming role takes the place of the stored
        // role with the same roleId, or is appended, and the last incoming type-1 role becomes
        // mainRole.
        set
        {
            if (roleInfos == null) 
            {
                roleInfos = value;
            }

            //遍历角色信息
            foreach (RoleInfo info in value) 
            {
                Debug.Log("role type:" + info.type);
                if (info.type == 1) 
                {
                    mainRole = info;
                }
                //先移除同职业的role
                int idx = GetRoleIndex(info.roleId);
                if (idx != -1)
                {
                    roleInfos.RemoveAt(idx);
                }
                roleInfos.Add(info);
            }
            // Equipment is refreshed once, after all incoming roles have been merged.
            refreshEquip();
        }
    }

    public bool ContainRole(RoleInfo roleInfo) 
    {
        foreach (RoleInfo info in roleInfos) 
        {
            if (info.roleId == roleInfo.roleId)
            {
                return true;
            }
        }
        return false;
    }

    public void AddRoleInfo(RoleInfo roleInfo) 
    {
        if (roleInfo.type == 1)
        {
            mainRole = roleInfo;
        }
        //先移除同职业的role
        int idx = GetRoleIndex(roleInfo.roleId);
        if (idx != -1)
        {
            roleInfos.RemoveAt(idx);
        }
        roleInfos.Add(roleInfo);
        refreshEquip();
    }

    private void refreshEquip() 
    {
        EquipModel equipModel = ModelManager.Instance.GetModel<EquipModel>();
        foreach (RoleInfo rinfo in roleInfos) 
        {
            // Parts are walked by integer value from PART_WEAPON through PART_BOOK, so every value
            // in that numeric range is checked.
            for (int part = (int)EquipLib.Part.PART_WEAPON; part <= (int)EquipLib.Part.PART_BOOK; part++) 
            {
                long equipId = getEquipIdByPart(rinfo, part);
                // A result of 0 means the part has no item, so it is skipped.
                if (equipId > 0) 
                {
                    equipModel.swapEquip(equipId);
                }
            }
        }
    }

    public long getEquipIdByPart(RoleInfo roleInfo, int part) 
    {
        // The first equip entry with a matching part wins. A role with nothing in that part yields
        // 0.
        foreach (RoleEquip re in roleInfo.equips) 
        {
            if (re.part == part) 
            {
                return re.equipId;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first role holding equipId in any part of the range, or null if none does.
    /// Passing 0 matches the first role with any empty part, because an empty part reads as 0.
    /// </summary>
    public RoleInfo getEquipOwner(long equipId) 
    {
        foreach (RoleInfo rinfo in roleInfos) 
        {
            for (int part = (int)EquipLib.Part.PART_WEAPON; part <= (int)EquipLib.Part.PART_BOOK; part++) 
            {
                if (getEquipIdByPart(rinfo, part) == equipId) 
                {
                    return rinfo;
                }
            }
        }
        return null;
    }

    public string getNameByProfessionId(string professionId) 
    {
        Dictionary<int, BaseData> data = DataManager.Instance.GetAllData<roleData>();
        roleData _roleData = null;
        foreach (KeyValuePair<int, BaseData> p in data)
        {
            _roleData = p.Value as roleData;
            // Only the first comma-separated field is compared; for example, "3,5" matches prof 3.
            // int.Parse throws if that field is not a number.
            if (_roleData.prof == int.Parse( professionId.Split(',')[0]))
            {
                
                return _roleData.name;
            }
        }
        return string.Empty;
    }

    public string getMainRoleName()
    {
        if (mainRole != null) 
        {
            return mainRole.name;
        }
        return string.Empty;
    }

    public int GetMainRoleLevel()
    {
        // Returns 0 when no main role has been set yet.
        return mainRole != null ? mainRole.level : 0;
    }

    public int GetMainRoleProf()
    {
        return mainRole != null ? mainRole.prof : 0;
    }

    internal RoleInfo getRole(int roleId)
    {
        foreach (RoleInfo roleInfo in RoleInfos)
        {
            if (roleInfo.roleId == roleId)
            {
                return roleInfo;
            }
        }
        return null;
    }

    public int GetRoleIndex(int id) 
    {
        // Returns the first index with a matching roleId, or -1 if there is none.
        for (int i = 0; i < RoleInfos.Count; i++) 
        {
            if (RoleInfos[i].roleId == id) 
            {
                return i;
            }
        }
        return -1;
    }

    public RoleInfo getRoleByProf(int prof)
    {
        foreach (RoleInfo roleInfo in roleInfos) 
        {
            if (roleInfo.prof == prof)
            {
                return roleInfo;
            }
        }
        return null;
    }

    internal void removeEquipFromRole(RoleInfo roleInfo, long equipId)
    {
        RoleEquip re = null;
        // The loop keeps the last matching entry, and only that one entry is removed.
        foreach (RoleEquip re1 in roleInfo.equips) 
        {
            if (re1.equipId == equipId)
            {
                re = re1;
            }
        }
        if (re != null)
        {
            roleInfo.equips.Remove(re);
        }
    }
}
