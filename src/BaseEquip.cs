/*
 * Sets an equipment's icon sprite from its table icon path; for example, "a/sword.png" gives
 * "sword".
 */
using UnityEngine;

/// <summary>
/// An equipment's icon.
/// </summary>
public class BaseEquip : MonoBehaviour
{
    public UISprite icon;

    public void InitItem(Equip.EquipInfo equipInfo)
    {
        icon.spriteName = DataManager.Instance.GetData<equipData>(equipInfo.equipId).icon.Split('/')[1].Split('.')[0];
    }
}
