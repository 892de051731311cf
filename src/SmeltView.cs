using UnityEngine;

/// <summary>
/// The smelt popup: one SpecialItem row per godly equipment of the table, showing the equipment of that id.
/// </summary>
public class SmeltView : BaseUIContent
{
    public GameObject item;

    public override void show()
    {
        UIGrid grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        foreach (godlyEquipData data in dataManager.GetAllData<godlyEquipData>().Values)
        {
            GameObject row = NGUITools.AddChild(grid.gameObject, item);
            row.name = data.id.ToString();
            Equip.EquipInfo equip = new Equip.EquipInfo();
            equip.equipId = data.id;
            row.GetComponent<SpecialItem>().InitItem(equip, data);
        }
        grid.Reposition();
    }
}
