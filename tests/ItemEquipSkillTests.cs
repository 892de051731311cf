using System.Collections.Generic;
using System.Reflection;
using Consume;
using Equip;
using EquipOpr;
using Item;
using Player;
using Skill;
using UnityEngine;
using Xunit;

public class ItemEquipSkillTests
{
    private const string Notice = "Notice(Clone)/Label";

    private static T Model<T>() where T : BaseModel, new()
    {
        return ModelManager.Instance.GetModel<T>();
    }

    private static List<string> Record(params string[] types)
    {
        List<string> seen = new List<string>();
        foreach (string type in types)
        {
            ModelManager.Instance.AddModelListenner(type, e => seen.Add(e.type));
        }
        return seen;
    }

    private static GameObject Pop(string path, Params param)
    {
        GameObject go = AssetManager.GetInstances().GetGameObject(path);
        UIManager.Instance.PopUI(go, param);
        return go;
    }

    private static Params With(params object[] pairs)
    {
        Params param = new Params();
        for (int i = 0; i < pairs.Length; i += 2)
        {
            param.Set((string)pairs[i], pairs[i + 1]);
        }
        return param;
    }

    private static List<object> Sent(GameHarness game, int opcode, int count)
    {
        List<object> sent = new List<object>();
        game.RunUntil(() =>
        {
            lock (game.Server.Received)
            {
                sent = game.Server.Received.FindAll(r => r.Key == opcode).ConvertAll(r => r.Value);
            }
            return sent.Count >= count;
        }, "sent " + opcode);
        return sent;
    }

    private static RoleInfo Role(int roleId, int type, params long[] partAndEquip)
    {
        RoleInfo role = new RoleInfo { roleId = roleId, type = type, name = "R" + roleId, level = 1 };
        for (int i = 0; i < partAndEquip.Length; i += 2)
        {
            role.equips.Add(new RoleEquip { part = (int)partAndEquip[i], equipId = partAndEquip[i + 1] });
        }
        return role;
    }

    [Fact]
    public void ConsumeAppliesSpecifiedValuesUsesItemsAndEquipmentThenTellsOnce()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            Model<ItemModel>().addItem(new ItemInfo { itemId = 88003, count = 5 });
            Model<ItemModel>().addItem(new ItemInfo { itemId = 88005, count = 1 });
            Model<EquipModel>().addEquip(new EquipInfo { id = 501, equipId = 88101 });
            Model<EquipModel>().addEquip(new EquipInfo { id = 502, equipId = 88103 });
            List<string> seen = Record("ConsumCommand.ATTRIBUTE_REFRASH", EquipOprCommand.REMOVE_EQUIPS, ItemModel.REFRESH_ITEM);
            List<long> removed = null;
            ModelManager.Instance.AddModelListenner(EquipOprCommand.REMOVE_EQUIPS, e => removed = e.data.Get("equipIds") as List<long>);

            HPConsumeInfo consume = new HPConsumeInfo { attrInfo = new SyncAttrInfo { coin = 999, coinSpecified = true, level = 4, levelSpecified = true, gold = 7 } };
            consume.consumeItem.Add(new ConsumeItem { type = 8, itemId = 88003, count = 2 });
            consume.consumeItem.Add(new ConsumeItem { type = 9, id = 501 });
            consume.consumeItem.Add(new ConsumeItem { type = 8, itemId = 88005, count = 1 });
            consume.consumeItem.Add(new ConsumeItem { type = 9, id = 502 });
            consume.consumeItem.Add(new ConsumeItem { type = 3, id = 502, itemId = 88003, count = 3 });
            game.Server.Push((int)Opcode.CONSUME_INFO, consume);
            game.RunUntil(() => seen.Count == 3, "consume");

            Assert.Equal(new[] { "ConsumCommand.ATTRIBUTE_REFRASH", EquipOprCommand.REMOVE_EQUIPS, ItemModel.REFRESH_ITEM }, seen);
            string head = "MainContain(Clone)/MainContain/Content1/MainPageView(Clone)/Head_buttons/info2/";
            Assert.Equal("999", game.Text(head + "gold/Sprite/Label"));
            Assert.Equal("500", game.Text(head + "diamond/Sprite/Label"));
            Assert.Equal("等级：4级", game.Text(head + "levelLabel"));
            Assert.Equal(500, Model<PlayerBasicInfoModel>().getGold());
            Assert.Equal(3, Model<ItemModel>().getItemCount(88003));
            Assert.Null(Model<ItemModel>().getItemInfo(88005));
            Assert.Equal(new long[] { 501, 502 }, removed);
            Assert.Equal(0, Model<EquipModel>().getFreeEquipCount());

            HPConsumeInfo itemOnly = new HPConsumeInfo();
            itemOnly.consumeItem.Add(new ConsumeItem { type = 8, itemId = 88003, count = 1 });
            game.Server.Push((int)Opcode.CONSUME_INFO, itemOnly);
            game.RunUntil(() => seen.Count == 4, "item refresh");
            game.Frames(2);
            Assert.Equal(ItemModel.REFRESH_ITEM, seen[3]);
            Assert.Equal(4, seen.Count);
        }
    }

    [Fact]
    public void AttributeChangeShowsOneListGreenGainsRedOthers()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            Attribute.AttrInfo info = new Attribute.AttrInfo();
            info.attribute.Add(new Attribute.Attr { attrId = 3, attrValue = 50 });
            info.attribute.Add(new Attribute.Attr { attrId = 4, attrValue = -30 });
            info.attribute.Add(new Attribute.Attr { attrId = 4, attrValue = 0 });
            game.Server.Push((int)Opcode.ATTRIBUTE_CHANGE, info);

            game.RunUntil(() => game.Find("Notice(Clone)") != null && game.Text(Notice) != "", "notice");
            Assert.Equal("[00ff00]防御+50\n[ff0000]生命-30\n[ff0000]生命0", game.Text(Notice));
        }
    }

    [Fact]
    public void EquipmentSyncFillsModelThenAfterOneSecondMarksNewPartsPerRoleAndBadges()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            HPRoleInfoSync roles = new HPRoleInfoSync();
            roles.roleInfos.Add(Role(2, 2, 1, 601));
            roles.roleInfos.Add(Role(3, 2, 1, 501));
            game.Server.Push((int)Opcode.ROLE_INFO_SYNC, roles);
            game.RunUntil(() => Model<RoleModel>().RoleInfos.Count == 3, "roles");
            List<string> seen = Record("EquipModel.EQUIP_INFO_SYNC_M");
            HPEquipInfoSync sync = new HPEquipInfoSync();
            sync.equipInfos.Add(new EquipInfo { id = 601, equipId = 88102 });
            sync.equipInfos.Add(new EquipInfo { id = 501, equipId = 88101 });
            sync.equipInfos.Add(new EquipInfo { id = 503, equipId = 88101 });
            sync.equipInfos.Add(new EquipInfo { id = 502, equipId = 88103 });
            game.Server.Push((int)Opcode.EQUIP_INFO_SYNC, sync);

            game.RunUntil(() => seen.Count == 1, "sync event");
            Assert.Equal(2, Model<EquipModel>().getFreeEquipCount());
            Assert.Null(game.Find("MainContain(Clone)/MainContain/FootMenu/buttons/Tab3/new_mc"));
            game.Frames(15);
            Assert.Equal(0, Model<EquipModel>().GetNewInfoById(1));
            game.RunUntil(() => game.Find("MainContain(Clone)/MainContain/FootMenu/buttons/Tab3/new_mc") != null, "equip badge");
            Assert.NotNull(game.Find("MainContain(Clone)/MainContain/Button6/new_mc"));
            Assert.Equal(5, Model<EquipModel>().GetNewInfoById(1));
            Assert.Equal(4, Model<EquipModel>().GetNewInfoById(2));
            Assert.Equal(4, Model<EquipModel>().GetNewInfoById(3));
        }
    }

    [Fact]
    public void EquipmentRepliesUndressRefreshAndRaiseTheirEventsInOrder()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            Model<EquipModel>().addEquip(new EquipInfo { id = 601, equipId = 88102 });
            Model<EquipModel>().swapEquip(601);
            List<string> seen = Record("RefreshEquipBagShow", "EquipModel.EQUIP_DRESS_M", EquipOprCommand.SELL_COMPLETE, EquipOprCommand.EQUIP_REFRASHED,
                EquipOprCommand.EXTEND_EQUIP_BAG_SIZE, EquipOprCommand.EQUIP_CREATED);
            List<object> smelt = new List<object>();
            ModelManager.Instance.AddModelListenner(EquipOprCommand.EQUIP_REFRASHED, e => smelt.Add(e.data.Get("PROTO_VO")));

            game.Server.Push(5002, new HPEquipDressRet { roleId = 1, offEquipId = 601 });
            game.Server.Push(5026, new HPEquipSellRet { rewards = new EquipSellRewards() });
            game.Server.Push(5016, new HPEquipSmeltInfoRet());
            game.Server.Push(5018, new HPEquipSmeltInfoRet());
            game.Server.Push(5028, null);
            game.Server.Push(5022, null);
            game.Server.Push(5004, null);
            game.RunUntil(() => seen.Count == 10, "replies");

            Assert.Equal(new[] { "RefreshEquipBagShow", "EquipModel.EQUIP_DRESS_M", EquipOprCommand.SELL_COMPLETE, "RefreshEquipBagShow",
                EquipOprCommand.EQUIP_REFRASHED, EquipOprCommand.EQUIP_REFRASHED, EquipOprCommand.EXTEND_EQUIP_BAG_SIZE,
                EquipOprCommand.EQUIP_CREATED, "RefreshEquipBagShow", "RefreshEquipBagShow" }, seen);
            Assert.Equal(1, Model<EquipModel>().getFreeEquipCount());
            Assert.All(smelt, vo => Assert.IsType<HPEquipSmeltInfoRet>(vo));
        }
    }

    [Fact]
    public void ToolUseSetsButtonsByItemTypeAndSendsItsCounts()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            GameObject pop = Pop(UIManager.POP_Path[UIManager.PopName.ToolUse], With("itemInfo", new ItemInfo { itemId = 88004, count = 12 }));
            Assert.Equal("装备碎片", game.Text("ToolUse(Clone)/title_bg/Label"));
            Assert.Equal("十个可合成一件装备。", game.Text("ToolUse(Clone)/contents/Label"));
            Assert.Equal("12", game.Text("ToolUse(Clone)/BagItem/Count"));
            Assert.Equal("合成", game.Text("ToolUse(Clone)/bt_submit/Label"));
            Assert.Null(game.Find("ToolUse(Clone)/bt_cancel"));
            game.Click("ToolUse(Clone)/bt_submit");

            UIManager.Instance.PopUI(pop, With("itemInfo", new ItemInfo { itemId = 88006, count = 1 }));
            Assert.Equal("领取", game.Text("ToolUse(Clone)/bt_submit/Label"));
            game.Click("ToolUse(Clone)/bt_submit");

            UIManager.Instance.PopUI(pop, With("itemInfo", new ItemInfo { itemId = 88005, count = 20 }));
            Assert.Equal("打开一个", game.Text("ToolUse(Clone)/bt_submit/Label"));
            Assert.Equal("打开十个", game.Text("ToolUse(Clone)/bt_cancel/Label"));
            game.Click("ToolUse(Clone)/bt_cancel");
            game.Click("ToolUse(Clone)/bt_submit");
            List<object> sent = Sent(game, 3001, 4);
            Assert.Equal(new[] { "88004x10", "88006x1", "88005x10", "88005x1" },
                sent.ConvertAll(s => ((ItemOpr.HPItemUse)s).itemId + "x" + ((ItemOpr.HPItemUse)s).itemCount));

            UIManager.Instance.PopUI(pop, With("itemInfo", new ItemInfo { itemId = 88003, count = 1 }));
            Assert.Null(game.Find("ToolUse(Clone)/bt_submit"));
            Assert.Null(game.Find("ToolUse(Clone)/bt_cancel"));

            UIManager.Instance.PopUI(pop, With("itemInfo", new ItemInfo { itemId = 88007, count = 1 }));
            Assert.Equal("合成", game.Text("ToolUse(Clone)/bt_submit/Label"));
            game.Click("ToolUse(Clone)/bt_submit");
            Assert.NotNull(game.Find("BookSynthesisView(Clone)"));
            Assert.Null(game.Find("ToolUse(Clone)"));

            Pop(UIManager.POP_Path[UIManager.PopName.ToolUse], With("itemInfo", new ItemInfo { itemId = 88001, count = 1, exp = 60 }));
            Assert.Equal("宝石升级", game.Text("ToolUse(Clone)/bt_submit/Label"));
            game.Click("ToolUse(Clone)/bt_submit");
            Assert.Equal("60/120", game.Text("GemLevelUp(Clone)/cost/expLevelInfo"));
            Assert.Null(game.Find("ToolUse(Clone)"));
            Assert.Equal(4, Sent(game, 3001, 4).Count);
        }
    }

    [Fact]
    public void GemLevelUpShowsCostsSendsUpgradeAndFollowsItemEvents()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            Model<ItemModel>().addItem(new ItemInfo { itemId = 88001, count = 1, exp = 30 });
            Model<ItemModel>().addItem(new ItemInfo { itemId = 88003, count = 1 });
            GameObject pop = Pop(UIManager.POP_Path[UIManager.PopName.GemLevelUp], With("itemInfo", Model<ItemModel>().getItemInfo(88001)));
            string gem = "GemLevelUp(Clone)/";
            Assert.Equal("gem_1", game.Find(gem + "content/BagItem/Icon").GetComponent<UISprite>().spriteName);
            Assert.Null(game.Find(gem + "content/BagItem/Count"));
            Assert.Equal("30/120", game.Text(gem + "cost/expLevelInfo"));
            Assert.Equal(0.25f, game.Find(gem + "cost/Silder").GetComponent<UISlider>().value);
            Assert.Equal("金币1000(当前拥有：20000)\n打磨石 2个(当前拥有1)", game.Text(gem + "cost/costInfo"));

            game.Click(gem + "LevelUpButton");
            ItemOpr.HPItemUse use = (ItemOpr.HPItemUse)Sent(game, 3001, 1)[0];
            Assert.Equal(88001, use.itemId);
            Assert.Equal(1, use.itemCount);

            Model<ItemModel>().addItem(new ItemInfo { itemId = 88001, count = 1, exp = 90 });
            ModelManager.Instance.Dispach(ItemModel.REFRESH_ITEM, new KEventArgs());
            Assert.Equal("90/120", game.Text(gem + "cost/expLevelInfo"));
            ModelManager.Instance.Dispach(ItemModel.LEVEL_UP_FAIL, new KEventArgs());
            Assert.Equal("宝石升级失败！", game.Text(Notice));
            KEventArgs success = new KEventArgs();
            success.Set("ID", 88002);
            ModelManager.Instance.Dispach(ItemModel.LEVEL_UP_SUCCESS, success);
            Assert.Equal("宝石升级失败！\n宝石升级成功！", game.Text(Notice));
            Assert.Equal("gem_2", game.Find(gem + "content/BagItem/Icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("金币0(当前拥有：20000)\n", game.Text(gem + "cost/costInfo"));

            UIManager.Instance.HidePop(pop, true);
            ModelManager.Instance.Dispach(ItemModel.LEVEL_UP_FAIL, new KEventArgs());
            Assert.Equal("宝石升级失败！\n宝石升级成功！", game.Text(Notice));
        }
    }

    [Fact]
    public void SpecialItemShowsGodlyEquipmentAndBuildsOnlyWithEnoughPoints()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            SpecialItem item = Pop("UI/Smelt/SpecialItem", null).GetComponent<SpecialItem>();
            item.InitItem(new EquipInfo { id = 601, equipId = 88103, godlyAttrId2 = 7 }, DataManager.Instance.GetData<godlyEquipData>(88102));
            Assert.Equal("防御50", game.Text("SpecialItem(Clone)/Attribute"));
            Assert.Equal("生命+200\n", game.Text("SpecialItem(Clone)/Godly"));
            item.InitItem(new EquipInfo { id = 602, equipId = 88102, godlyAttrId2 = 7, starLevel2 = 2 }, DataManager.Instance.GetData<godlyEquipData>(88102));
            Assert.Equal("Lv20 神剑", game.Text("SpecialItem(Clone)/LevelAndName"));
            Assert.Equal("武器", game.Text("SpecialItem(Clone)/PartName"));
            Assert.Equal("伤害300 - 400", game.Text("SpecialItem(Clone)/Attribute"));
            Assert.Equal("暴击+15%\n", game.Text("SpecialItem(Clone)/Godly"));
            Assert.Equal("sword_2", game.Find("SpecialItem(Clone)/Equip/Icon").GetComponent<UISprite>().spriteName);

            Model<PlayerBasicInfoModel>().setReputationValue(1000);
            Model<PlayerBasicInfoModel>().setSmeltValue(7999);
            game.Click("SpecialItem(Clone)/BuildButton");
            Assert.Equal("打造神装", game.Text("TipPanel(Clone)/Title"));
            Assert.Equal("打造神装需要1000声望和8000熔炼值，确定打造吗？", game.Text("TipPanel(Clone)/Text"));
            game.Click("TipPanel(Clone)/OKButton");
            Assert.Equal("材料不足", game.Text(Notice));
            Assert.Null(game.Server.WaitFor(5029, 200));

            Model<PlayerBasicInfoModel>().setSmeltValue(8000);
            game.Click("SpecialItem(Clone)/BuildButton");
            game.Click("TipPanel(Clone)/OKButton");
            Assert.Equal(88102, ((HPEquipSpecialCreate)Sent(game, 5029, 1)[0]).cfgId);
        }
    }

    [Fact]
    public void RoleSyncKeepsOneEntryPerRoleFindsAndRemovesWornEquipment()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            RoleModel roles = Model<RoleModel>();
            Model<EquipModel>().addEquip(new EquipInfo { id = 601, equipId = 88102 });
            Model<EquipModel>().addEquip(new EquipInfo { id = 502, equipId = 88103 });
            Model<EquipModel>().addEquip(new EquipInfo { id = 503, equipId = 88101 });
            HPRoleInfoSync sync = new HPRoleInfoSync();
            sync.roleInfos.Add(Role(2, 2, 1, 601, 3, 502));
            sync.roleInfos.Add(Role(1, 1));
            sync.roleInfos[1].name = "New";
            game.Server.Push((int)Opcode.ROLE_INFO_SYNC, sync);
            game.RunUntil(() => roles.mainRole.name == "New", "role sync");

            Assert.Equal(new[] { 2, 1 }, roles.RoleInfos.ConvertAll(r => r.roleId));
            RoleInfo mercenary = roles.RoleInfos[0];
            Assert.Equal(502, roles.getEquipIdByPart(mercenary, 3));
            Assert.Equal(0, roles.getEquipIdByPart(mercenary, 2));
            Assert.Same(mercenary, roles.getEquipOwner(601));
            Assert.Null(roles.getEquipOwner(503));
            Assert.Equal(1, Model<EquipModel>().getFreeEquipCount());

            typeof(RoleModel).GetMethod("removeEquipFromRole", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(roles, new object[] { mercenary, 601L });
            Assert.Null(roles.getEquipOwner(601));
            Assert.Equal(502, roles.getEquipIdByPart(mercenary, 3));
        }
    }

    [Fact]
    public void SkillSyncsFillModelAndReplaceCarriedListsPerSlot()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            SkillModel skills = Model<SkillModel>();
            List<string> seen = Record(RoleModel.REFRESH_ROLE);
            HPSkillInfoSync infos = new HPSkillInfoSync();
            infos.skillInfos.Add(new SkillInfo { id = 101, roleId = 1 });
            infos.skillInfos.Add(new SkillInfo { id = 102, roleId = 1 });
            infos.skillInfos.Add(new SkillInfo { id = 201, roleId = 2 });
            game.Server.Push((int)Opcode.SKILL_INFO_SYNC, infos);
            HPSkillInfo carried = new HPSkillInfo { roleId = 1 };
            carried.skillId1.Add(101);
            carried.skillId2.Add(102);
            game.Server.Push((int)Opcode.SKILL_SYNC, carried);
            game.RunUntil(() => seen.Count == 1, "carried skills");
            carried.skillId1[0] = 102;
            carried.skillId2.Clear();
            game.Server.Push((int)Opcode.SKILL_SYNC, carried);
            game.RunUntil(() => seen.Count == 2, "carried again");

            Assert.Equal(new[] { 101, 102 }, skills.getSkilsByRoleId(1).ConvertAll(s => s.id));
            Assert.Equal(new[] { 201 }, skills.getSkilsByRoleId(2).ConvertAll(s => s.id));
            Assert.Equal(new[] { 102 }, skills.getSkillsByRoleId("s11"));
            Assert.Empty(skills.getSkillsByRoleId("s21"));
            Assert.Empty(skills.getSkillsByRoleId("s31"));
        }
    }

    [Fact]
    public void ChangeSkillMarksCarriedStopsAtAllowedNumberAndSavesCarry()
    {
        using (GameHarness game = new GameHarness())
        {
            game.EnterMainScreen();
            SkillModel skills = Model<SkillModel>();
            skills.addSkill(new SkillInfo { id = 101, roleId = 1 });
            skills.addSkill(new SkillInfo { id = 102, roleId = 1 });
            skills.addSkill(new SkillInfo { id = 103, roleId = 1 });
            skills.updataRoleSkill("s11", new List<int> { 101 });
            Pop(UIManager.POP_Path[UIManager.PopName.ChangeSkill], With("skillnum", 2, "skiltype", 1, "hasopennum", 1));
            string grid = "ChangeSkill(Clone)/Container/Scroll/Grid/";
            Assert.Equal("人物等级LV1可以装备1个技能", game.Text("ChangeSkill(Clone)/Container/Desc"));
            Assert.NotNull(game.Find(grid + "0/Select"));
            Assert.Null(game.Find(grid + "1/Select"));

            game.Click(grid + "1");
            game.Click(grid + "2");
            Assert.NotNull(game.Find(grid + "1/Select"));
            Assert.Null(game.Find(grid + "2/Select"));
            game.Click(grid + "0");
            game.Click(grid + "2");
            Assert.Null(game.Find(grid + "0/Select"));
            Assert.NotNull(game.Find(grid + "2/Select"));
            game.Click("ChangeSkill(Clone)/SaveButton");

            HPSkillCarry carry = (HPSkillCarry)Sent(game, 4001, 1)[0];
            Assert.Equal(new[] { 102, 103 }, carry.skillId);
            Assert.Equal(1, carry.roleId);
            Assert.Equal(1, carry.skillBagId);
            Assert.Null(game.Find("ChangeSkill(Clone)"));

            Pop(UIManager.POP_Path[UIManager.PopName.ChangeSkill], With("skillnum", 1, "skiltype", 2, "hasopennum", 0));
            game.Frames(1);
            Assert.Equal("5级开启更换技能！", game.Text(Notice));
            Assert.Null(game.Find("ChangeSkill(Clone)"));
        }
    }
}
