using UnityEngine;

/// <summary>
/// An equipment's icon.
/// </summary>
public class BaseEquip : MonoBehaviour
{
    public void InitItem(Equip.EquipInfo equipInfo)
    {
    }
}
