/*
 * Renders one shop entry, its detail tooltip and its purchase request. One of three init methods
 * fills labels and sprites from a general shop item, an alliance-shop item or an honor-shop item,
 * and records the source in type as 1, 2 or 3. onBuyBtnClick later uses type to choose the request
 * packet. Names and descriptions come from DataManager tables, and the two helpers map quality to
 * a colour tag and a border sprite. onIconClick toggles a tooltip whose text depends on whether
 * the entry is equipment.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using netProto;

public class ShopItemDatil : KUIContent
{
    UILabel Name;
    UIButton IconBtn;
    UISprite Icon;
    UISprite IconBorder;
    UISprite GoldIcon;
    UILabel Price;
    UISprite DiscountIcon;
    /// <summary>
    /// Only the field matching type is set by an init call; the others keep whatever an earlier
    /// call left.
    /// </summary>
    private Shop.ShopItemInfo shopInfo;
    private Alliance.AllianceShopItem allianceShop;
    private HonorShop.HonorShopItem honorShop;
    UILabel ItemCount;
    UILabel ItemLv;

    UISprite InstructionBg;
    UILabel Instruction;

    private int type;//1商城商品2联盟商店物品3荣誉商店物品
    private int itemId;
    /// <summary>
    /// itemType / 10000 selects the category: 3 is a plain item and 4 is equipment. It starts at 3
    /// and only initData changes it, so alliance and honor entries get the plain-item tooltip.
    /// </summary>
    private int itemType = 3;

    public ShopItemDatil() { }

    void Awake()
    {
        base.Awake();
        Name = transform.Find("Name").GetComponent<UILabel>();
        Icon = transform.Find("Icon").GetComponent<UISprite>();
        IconBtn = transform.Find("Icon").GetComponent<UIButton>();
        IconBorder = transform.Find("IconBorder").GetComponent<UISprite>();
        GoldIcon = transform.Find("PriceIcon").GetComponent<UISprite>();
        DiscountIcon = transform.Find("DiscountIcon").GetComponent<UISprite>();
        Price = transform.Find("Price").GetComponent<UILabel>();
        ItemCount = transform.Find("ItemCount").GetComponent<UILabel>();
        ItemLv = transform.Find("ItemLv").GetComponent<UILabel>();
        InstructionBg = transform.Find("Instrustion").GetComponent<UISprite>();
        Instruction = transform.Find("Instrustion/Label").GetComponent<UILabel>();
        // The tooltip starts hidden; onIconClick toggles it.
        InstructionBg.gameObject.SetActive(false);
    }
    public void initData(Shop.ShopItemInfo _shopInfo)
    {
        type = 1;
        this.shopInfo = _shopInfo;

        itemId = shopInfo.itemId;
        // buyType 1 shows one currency icon, and any other value shows the other.
        int buyType = shopInfo.buyType;
        if (buyType == 1)
            GoldIcon.spriteName = "icon_01";
        else
            GoldIcon.spriteName = "icon_02";
        Price.text = shopInfo.buyPrice.ToString();

        itemType = shopInfo.itemType;
        // Uses integer division; for example, 30012 / 10000 is 3 and 40005 / 10000 is 4. Any other
        // category leaves the name, icon and count labels as they were.
        if (itemType / 10000 == 3)
        {
            itemData item = DataManager.Instance.GetData<itemData>(shopInfo.itemId);
            Name.text = getItemNameColor(item.quality) + item.name;
            // The sprite name is the text after the first '/' and before the first '.', so
            // "items/sword.png" gives "sword". A path with no '/' throws IndexOutOfRangeException.
            Icon.spriteName = item.icon.Split('/')[1].Split('.')[0];
            IconBtn.normalSprite = item.icon.Split('/')[1].Split('.')[0];
            IconBorder.spriteName = getIconBorder(item.quality);

            ItemLv.text = string.Empty;
            ItemCount.text = "x" + shopInfo.itemCount;
        }
        else if (itemType / 10000 == 4)
        {
            equipData equip = DataManager.Instance.GetData<equipData>(shopInfo.itemId);
            Name.text = getItemNameColor(equip.quality) + equip.name;
            Icon.spriteName = equip.icon.Split('/')[1].Split('.')[0];
            IconBtn.normalSprite = equip.icon.Split('/')[1].Split('.')[0];
            IconBorder.spriteName = getIconBorder(equip.quality);

            ItemLv.text = "Lv" + equip.level;
            ItemCount.text = string.Empty;
        }

        // Only 10, 50, 80 and 100 change the badge; 100 clears it, and any other value keeps the
        // previous sprite.
        int discount = shopInfo.buyDiscont;
        switch (discount)
        {
            case 10:
                DiscountIcon.spriteName = "img_210";
                break;
            case 50:
                DiscountIcon.spriteName = "img_209";
                break;
            case 80:
                DiscountIcon.spriteName = "img_208";
                break;
            case 100:
                DiscountIcon.spriteName = string.Empty;
                break;
        }
    }
    public void initAllianceData(Alliance.AllianceShopItem _info)
    {
        type = 2;
        this.allianceShop = _info;

        itemId = _info.id;
        GoldIcon.spriteName = string.Empty;

        // Alliance entries look up itemData by the entry's id, and ItemCount shows remTime.
        itemData item = DataManager.Instance.GetData<itemData>(_info.id);
        Name.text = getItemNameColor(item.quality) + item.name;
        Icon.spriteName = item.icon.Split('/')[1].Split('.')[0];
        IconBtn.normalSprite = item.icon.Split('/')[1].Split('.')[0];
        IconBorder.spriteName = getIconBorder(item.quality);

        ItemLv.text = string.Empty;
        DiscountIcon.spriteName = string.Empty;

        ItemCount.text = allianceShop.remTime.ToString();
        Price.text = _info.contribution + "贡献值";
    }
    public void initHonorShopData(HonorShop.HonorShopItem _info)
    {
        type = 3;
        this.honorShop = _info;
        GoldIcon.spriteName = string.Empty;

        itemId = _info.itemId;

        itemData item = DataManager.Instance.GetData<itemData>(_info.itemId);
        Name.text = getItemNameColor(item.quality) + item.name;
        Icon.spriteName = item.icon.Split('/')[1].Split('.')[0];
        IconBtn.normalSprite = item.icon.Split('/')[1].Split('.')[0];
        IconBorder.spriteName = getIconBorder(item.quality);

        ItemLv.text = string.Empty;
        DiscountIcon.spriteName = string.Empty;

        ItemCount.text = string.Empty;

        // The price text is the honor cost followed by the localised text for "@Honor".
        Price.text = _info.costHonor + DataManager.Instance.parseLanSymbol("@Honor");
    }

    public void onIconClick()
    {
        if (InstructionBg.gameObject.activeSelf)
        {
            InstructionBg.gameObject.SetActive(false);
        }
        else
        {
            InstructionBg.gameObject.SetActive(true);


            // Reached only after initData has set an equipment itemType, so shopInfo is populated
            // here.
            if (itemType / 10000 == 4)
            {
                string show = string.Empty;
                equipData item = DataManager.Instance.GetData<equipData>(shopInfo.itemId);
                int itemStar = item.star;
                int itemQ = item.quality;
                string stars = string.Empty;
                // Adds one star glyph per star level.
                for (int i = 0; i < itemStar; i++)
                {
                    stars += "★";
                }
                // equipAttr is a comma-separated list of name_value pairs. With two or more pairs,
                // the first two values print as a damage range, so "a_10,b_20" shows the "@Damage"
                // label, then "10 - 20". With a single pair, it shows the localised "@AttrName_"
                // text for the key, then "+value".
                string[] attrStr = item.equipAttr.Split(',');
                show += getItemNameColor(item.quality) + item.name + stars + "\n";
                show += "[ffffff]" +item.partName + "\n[ffffff]";

                string[] str;
                if (attrStr.Length > 1)
                {
                    str = attrStr[0].Split('_');
                    show += GetLangValue("@Damage")+ str[1];//伤害
                    str = attrStr[1].Split('_');
                    show += " - " + str[1];//伤害
                }
                else
                {
                    str = attrStr[0].Split('_');
                    show += GetLangValue("@AttrName_" + str[0]) + " +" + str[1];
                }
                show += "\n";
                // The random attribute count is quality minus one, floored at 0: quality 4 gives
                // 3, and quality 0 or 1 gives 0.
                show += "[ffff00]" + "购买后产生" + (itemQ > 1 ? itemQ - 1 : 0) + "条随机属性\n";
                if (0 < itemStar)
                {
                    show += "[ffff00]" + "星标装备生成的属性更好" + "\n";
                }
                show += "\n[ffffff]也可用于熔炼，紫装可熔出橙装，橙装可熔出神器";
                Instruction.text = show;
            }
            else
            {
                itemData item = DataManager.Instance.GetData<itemData>(itemId);
                Instruction.text = getItemNameColor(item.quality) + item.name + "\n[ffffff]" + item.desc;
            }
            // The tooltip background is sized to the label height plus 20 pixels.
            InstructionBg.height = Instruction.height + 20;
            // The GameObject name is the row's grid index set by ShopUIContent and must parse as
            // an int. Every third row (index 2, 5, 8 and so on) moves the tooltip to x -200.
            int index = int.Parse(gameObject.name);
            if ((index + 1) % 3 == 0)
            {
                InstructionBg.transform.localPosition = new Vector3(-200, 40, 0);
            }
        }
    }

    public void onBuyBtnClick()
    {
        // type 1 sends OPShopInfo with type 2 and the entry id as a string on code 10001; type 2
        // sends an alliance purchase on 9015; type 3 sends an honor purchase on 19003. Before any
        // init call, type is 0 and nothing is sent.
        if (type == 1)
        {
            //购买
            Shop.OPShopInfo info = new Shop.OPShopInfo();
            info.type = 2;
            info.itemId = shopInfo.id.ToString();
            PacketManager.getInstance().sendProto(10001, info);
        }
        else if (type == 2)
        {
            //联盟商店兑换
            Alliance.HPAllianceShopBuyC buyc = new Alliance.HPAllianceShopBuyC();
            buyc.id = allianceShop.id;
            buyc.type = allianceShop.type;

            PacketManager.getInstance().sendProto(9015, buyc);
        }
        else if (type == 3)
        {
            //荣誉商店兑换
            HonorShop.HPHonorBuy buyc = new HonorShop.HPHonorBuy();
            buyc.id = honorShop.id;
            PacketManager.getInstance().sendProto(19003, buyc);
        }
    }

    /// <summary>
    /// Qualities 0 and 1 share a border; any value outside 0–5 returns an empty string.
    /// </summary>
    private string getIconBorder(int _quality)
    {
        string border = string.Empty;
        switch (_quality)
        {
            case 0:
                border = "img_36";
                break;
            case 1:
                border = "img_36";
                break;
            case 2:
                border = "img_37";
                break;
            case 3:
                border = "img_38";
                break;
            case 4:
                border = "img_39";
                break;
            case 5:
                border = "img_40";
                break;
        }
        return border;
    }

    /// <summary>
    /// Returns an NGUI colour tag that prefixes the name; 0 and 1 both give white, and a value
    /// outside 0–5 gives an empty string, leaving the label's own colour.
    /// </summary>
    private string getItemNameColor(int _quality)
    {
        string color = string.Empty;
        switch (_quality)
        {
            case 0:
                color = "[ffffff]";
                break;
            case 1:
                color = "[ffffff]";
                break;
            case 2:
                color = "[00ff00]";
                break;
            case 3:
                color = "[009cff]";
                break;
            case 4:
                color = "[ff00ff]";
                break;
            case 5:
                color = "[ffff00]";
                break;
        }
        return color;
    }
}
