/*
 * Shows one special-build equipment entry in a list and sends the build request for it. InitItem
 * must run first: it stores the equipment info and the config row that the build handler and the
 * godly-attribute line read later. Pressing build opens a confirm panel, and its OK callback
 * checks the player's reputation and smelt values before sending the request.
 */
using UnityEngine;

public class SpecialItem : KUIContent {

    public BaseEquip equipItem;
    public UILabel levelAndNameLabel;
    public UILabel attributeLabel;
    public UILabel godlyLabel;
    public UILabel partNameLabel;

    private Equip.EquipInfo equipInfo;
    private godlyEquipData data;
		
    public SpecialItem() {
    }

    public void OnSpecialBuilding() {
        Params param = new Params();
        param.Set("title", GetLangValue("@SpecialBuildEquip_Title"));
        // The 1000 and 8000 shown in the message must match the thresholds checked in
        // OnTipOKButtonClick.
        param.Set("text", GetLangValueByParams("@SpecialBuildEquip_Msg", new string[] { "1000", "8000" }));
        param.Set("onOKButtonClick", new TipPanel.OKButtoClickDelegate(OnTipOKButtonClick));
        ApplicationFacade.GetInstance().SendNotification("ShowConfirmPanel", param);
    }

    private void OnTipOKButtonClick() {
        PlayerBasicInfoModel model = GetModel<PlayerBasicInfoModel>();
        if (model.getReputationValue() < 1000 || model.getSmeltValue() < 8000) {
            NoticeManager.Instance.pushNotice(GetLangValue("@LackItem"));
            return;
        }
        EquipOpr.HPEquipSpecialCreate hp = new EquipOpr.HPEquipSpecialCreate();
        // data is the godlyEquipData passed to InitItem, so InitItem has to run before the confirm
        // callback can fire.
        hp.cfgId = data.id;
        PacketManager.getInstance().sendProto(5029, hp);
    }

    public override void Awake() {
        base.Awake();
    }

    public void InitItem(Equip.EquipInfo equipInfo, godlyEquipData gdata) {
        this.equipInfo = equipInfo;
        this.data = gdata;
        equipItem.InitItem(equipInfo);
        equipData data = dataManager.GetData<equipData>(equipInfo.equipId);
        this.levelAndNameLabel.text = GetLangValueByParams(
            "@LevelName",
            new string[]{
                data.level.ToString(),
                data.name
            });
        partNameLabel.text = dataManager.getVar("equipPart" + data.part);
        // equipAttr is a comma-separated list of id_value pairs. With two or more entries, the
        // first two values are shown as a damage range, so 1_100,2_150 gives the damage label
        // followed by 100 - 150. A single entry uses its own attribute name and value instead.
        string[] attrStrLt = data.equipAttr.Split(",".ToCharArray()[0]);
        if (attrStrLt.Length > 1) {
            string[] oneAttrLt = attrStrLt[0].Split("_".ToCharArray()[0]);
            attributeLabel.text = GetLangValue("@Damage") + oneAttrLt[1];
            oneAttrLt = attrStrLt[1].Split("_".ToCharArray()[0]);
            attributeLabel.text += " - " + oneAttrLt[1];
        } else {
            string[] oneAttrLt = attrStrLt[0].Split("_".ToCharArray()[0]);
            attributeLabel.text = GetLangValue("@AttrName_" + oneAttrLt[0]) + oneAttrLt[1];
        }
        UpdateGodlyInfo();
    }

    private void UpdateGodlyInfo() {
        int level = 1;
        // The godly line is written only when a second godly attribute exists; otherwise
        // godlyLabel keeps whatever text it already had.
        if (equipInfo.godlyAttrId2 != 0) {
            level = equipInfo.starLevel2 > 0 ? equipInfo.starLevel2 : 1;
            equipData equipData = dataManager.GetData<equipData>(equipInfo.equipId);
            godlyAttrData attrData = dataManager.GetData<godlyAttrData>(FormulaUtil.GetGodlyAttrIdByPart(equipData.part, 2));
            this.godlyLabel.text = GetLangValue("@AttrName_" + attrData.attrType) + "+" + GameUtil.GetGodlyAttrNum(attrData.basicArtrType, attrData.attrShowType) + "\n";
        }
    }
}
