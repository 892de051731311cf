/*
 * Exercises items, equipment, roles and skills by pushing server packets or clicking the bag,
 * smelt and skill views, then checking labels, notices, sent packets and model state. Record
 * attaches ModelManager listeners that log event types in order and keep each event's data in
 * Args. Sent polls the server's received list for every packet of an opcode. Reset drops the
 * ModelManager instance, so listeners vanish with each test. Args is static and keeps entries from
 * earlier tests, so a key must be read only after this test's listener fired for it.
 */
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
    private const string Main = "MainContain(Clone)/MainContain/";
    private const string Row = Main + "Content4/BagView(Clone)/Scroll View/Grid/";

    private static GameHarness Enter()
    {
        GameHarness game = new GameHarness();
        game.EnterMainScreen();
        return game;
    }

    private static T Model<T>() where T : BaseModel, new()
    {
        return ModelManager.Instance.GetModel<T>();
    }

    private static readonly Dictionary<string, KEventArgs> Args = new Dictionary<string, KEventArgs>();

    /// <summary>
    /// Each listener appends the type and overwrites Args for it, so after repeated events Args
    /// holds the latest data; the returned list is what tests poll for counts and order.
    /// </summary>
    private static List<string> Record(params string[] types)
    {
        List<string> seen = new List<string>();
        foreach (string type in types)
        {
            ModelManager.Instance.AddModelListenner(type, e =>
            {
                seen.Add(e.type);
                Args[e.type] = e.data;
            });
        }
        return seen;
    }

    /// <summary>
    /// Yields every packet of the opcode received so far, oldest first, once at least count exist;
    /// the cast throws if one has another type.
    /// </summary>
    private static List<T> Sent<T>(GameHarness game, int opcode, int count)
    {
        List<T> sent = null;
        game.RunUntil(() => (sent = game.Server.Received.FindAll(r => r.Key == opcode).ConvertAll(r => (T)r.Value)).Count >= count, "sent");
        return sent;
    }

    [Fact]
    public void ConsumeAppliesSpecifiedValuesAndUsesUpGoods()
    {
        using (GameHarness game = Enter())
        {
            Model<ItemModel>().addItem(new ItemInfo { itemId = 88003, count = 5 });
            Model<EquipModel>().addEquip(new EquipInfo { id = 501, equipId = 88101 });
            Model<EquipModel>().addEquip(new EquipInfo { id = 502, equipId = 88103 });
            List<string> seen = Record("ConsumCommand.ATTRIBUTE_REFRASH", EquipOprCommand.REMOVE_EQUIPS, ItemModel.REFRESH_ITEM);

            // coin is flagged as specified and shows as 999. gold is set without its flag, so the
            // diamond label keeps its earlier 500.
            HPConsumeInfo consume = new HPConsumeInfo { attrInfo = new SyncAttrInfo { coin = 999, coinSpecified = true, gold = 7 } };
            // Rows are type, id, itemId and count. Type 8 takes 2 of item 88003, and type 9
            // removes equipment 501 and 502. The type 3 row leaves the item count alone, since 5 −
            // 2 = 3 remains.
            foreach (int[] c in new[] { new[] { 8, 0, 88003, 2 }, new[] { 9, 501, 0, 0 }, new[] { 9, 502, 0, 0 }, new[] { 3, 502, 88003, 3 } })
            {
                consume.consumeItem.Add(new ConsumeItem { type = c[0], id = c[1], itemId = c[2], count = c[3] });
            }
            game.Server.Push((int)Opcode.CONSUME_INFO, consume);
            game.RunUntil(() => seen.Count == 3, "consume");

            // Attributes refresh first, then equipment removal, then items.
            Assert.Equal(new[] { "ConsumCommand.ATTRIBUTE_REFRASH", EquipOprCommand.REMOVE_EQUIPS, ItemModel.REFRESH_ITEM }, seen);
            string head = "MainContain(Clone)/MainContain/Content1/MainPageView(Clone)/Head_buttons/info2/";
            Assert.Equal("999", game.Text(head + "gold/Sprite/Label"));
            Assert.Equal("500", game.Text(head + "diamond/Sprite/Label"));
            Assert.Equal(3, Model<ItemModel>().getItemCount(88003));
            // Both removed ids arrive together in one event's equipIds list.
            Assert.Equal(new List<long> { 501, 502 }, Args[EquipOprCommand.REMOVE_EQUIPS].Get("equipIds"));
        }
    }

    [Fact]
    public void AttributeChangeShowsGainsGreenOthersRed()
    {
        using (GameHarness game = Enter())
        {
            // Ids 3 and 4 map to the texts shown. A gain is green with a plus sign and a loss red
            // with its minus. A value left at zero is also red, with no sign.
            game.Server.Push((int)Opcode.ATTRIBUTE_CHANGE, new Attribute.AttrInfo { attribute =
                { new Attribute.Attr { attrId = 3, attrValue = 50 }, new Attribute.Attr { attrId = 4, attrValue = -30 }, new Attribute.Attr { attrId = 4 } } });

            game.RunUntil(() => game.Text(Notice) != "", "notice");
            Assert.Equal("[00ff00]防御+50\n[ff0000]生命-30\n[ff0000]生命0", game.Text(Notice));
        }
    }

    [Fact]
    public void EquipSyncMarksNewPartsAfterOneSecond()
    {
        using (GameHarness game = Enter())
        {
            // Two roles of type 2, ids 2 and 3, each wearing one piece on part 1; the count of
            // three includes the account's existing role.
            HPRoleInfoSync roles = new HPRoleInfoSync();
            foreach (int[] r in new[] { new[] { 2, 601 }, new[] { 3, 501 } })
            {
                roles.roleInfos.Add(new RoleInfo { roleId = r[0], type = 2, equips = { new RoleEquip { part = 1, equipId = r[1] } } });
            }
            game.Server.Push((int)Opcode.ROLE_INFO_SYNC, roles);
            game.RunUntil(() => Model<RoleModel>().RoleInfos.Count == 3, "roles");
            List<string> seen = Record("EquipModel.EQUIP_INFO_SYNC_M");
            HPEquipInfoSync sync = new HPEquipInfoSync();
            foreach (int[] e in new[] { new[] { 601, 88102 }, new[] { 501, 88101 }, new[] { 503, 88101 }, new[] { 502, 88103 } })
            {
                sync.equipInfos.Add(new EquipInfo { id = e[0], equipId = e[1] });
            }
            game.Server.Push((int)Opcode.EQUIP_INFO_SYNC, sync);

            string badge = "MainContain(Clone)/MainContain/FootMenu/buttons/Tab3/new_mc";
            game.RunUntil(() => seen.Count == 1, "sync event");
            // The badge must still be absent after fifteen frames and appear only once more time
            // has passed.
            game.Frames(15);
            Assert.Null(game.Find(badge));
            game.RunUntil(() => game.Find(badge) != null, "equip badge");
            EquipModel model = Model<EquipModel>();
            // Per-part values for parts 1 to 3 after the sync.
            Assert.Equal(new[] { 5, 4, 4 }, new[] { model.GetNewInfoById(1), model.GetNewInfoById(2), model.GetNewInfoById(3) });
        }
    }

    [Fact]
    public void EquipRepliesRaiseTheirEventsInOrder()
    {
        using (GameHarness game = Enter())
        {
            // Equipment 601 is worn first so the dress reply can take it off again.
            Model<EquipModel>().addEquip(new EquipInfo { id = 601, equipId = 88102 });
            Model<EquipModel>().swapEquip(601);
            List<string> seen = Record("RefreshEquipBagShow", "EquipModel.EQUIP_DRESS_M", EquipOprCommand.SELL_COMPLETE, EquipOprCommand.EQUIP_REFRASHED,
                EquipOprCommand.EXTEND_EQUIP_BAG_SIZE, EquipOprCommand.EQUIP_CREATED);

            // Six replies, three without a body, raise nine events between them.
            game.Server.Push(5002, new HPEquipDressRet { roleId = 1, offEquipId = 601 });
            game.Server.Push(5026, new HPEquipSellRet { rewards = new EquipSellRewards() });
            game.Server.Push(5016, new HPEquipSmeltInfoRet());
            game.Server.Push(5028, null);
            game.Server.Push(5022, null);
            game.Server.Push(5004, null);
            game.RunUntil(() => seen.Count == 9, "replies");

            // Types are logged as their constant values, so SELL_COMPLETE appears as SellComplete
            // and EXTEND_EQUIP_BAG_SIZE as EquipBagSize; RefreshEquipBagShow occurs four times.
            Assert.Equal("RefreshEquipBagShow EquipModel.EQUIP_DRESS_M SellComplete RefreshEquipBagShow EquipOprCommand.EQUIP_REFRASHED "
                + "EquipBagSize EquipOprCommand.EQUIP_CREATED RefreshEquipBagShow RefreshEquipBagShow", string.Join(" ", seen));
            // With 601 taken off, one equipment piece is free.
            Assert.Equal(1, Model<EquipModel>().getFreeEquipCount());
            // The smelt reply travels in the refreshed event under PROTO_VO.
            Assert.IsType<HPEquipSmeltInfoRet>(Args[EquipOprCommand.EQUIP_REFRASHED].Get("PROTO_VO"));
        }
    }

    [Fact]
    public void BagRowsUseItemsByTypeAndRedraw()
    {
        using (GameHarness game = Enter())
        {
            const string submit = "ToolUse(Clone)/bt_submit", cancel = "ToolUse(Clone)/bt_cancel";
            // Rows 88004 to 88006 are already in the bag; this sync adds 88003 and 88007.
            game.Server.Push((int)Opcode.ITEM_INFO_SYNC, new HPItemInfoSync { itemInfos = { new ItemInfo { itemId = 88003, count = 4 }, new ItemInfo { itemId = 88007, count = 1 } } });
            game.Click(Main + "FootMenu/buttons/Tab4");
            game.RunUntil(() => game.Find(Row + "88007") != null, "bag rows");
            // Each item type gets its own button text and count. 88004 composes ten, and 88006 is
            // claimed one at a time. 88005 opens one with submit or ten with the second button.
            game.Click(Row + "88004");
            Assert.Equal("合成", game.Text(submit + "/Label"));
            game.Click(submit);
            game.Click(Row + "88006");
            Assert.Equal("领取", game.Text(submit + "/Label"));
            game.Click(submit);
            game.Click(Row + "88005");
            Assert.Equal("打开一个", game.Text(submit + "/Label"));
            Assert.Equal("打开十个", game.Text(cancel + "/Label"));
            game.Click(cancel);
            game.Click(submit);
            // The four uses arrive in click order, and the counts redraw after the replies.
            Assert.Equal(new[] { "88004x10", "88006x1", "88005x10", "88005x1" },
                Sent<ItemOpr.HPItemUse>(game, 3001, 4).ConvertAll(s => s.itemId + "x" + s.itemCount));
            game.RunUntil(() => game.Text(Row + "88005/Count") == "1", "bag redraw");
            Assert.Equal(new[] { "10", "2" }, new[] { game.Text(Row + "88004/Count"), game.Text(Row + "88006/Count") });

            // Item 88003 opens the dialog without either action button.
            game.Click(Row + "88003");
            Assert.Null(game.Find(submit) ?? game.Find(cancel));
            GameObject used = game.Find("ToolUse(Clone)");
            game.Click("ToolUse(Clone)/CloseButton");
            game.Frames(1);
            Assert.Null(game.Find("ToolUse(Clone)"));
            game.Click(Row + "88007");
            // Closing destroys the dialog, so the next row builds a new one; for 88007 its submit
            // opens the book synthesis view.
            Assert.NotSame(used, game.Find("ToolUse(Clone)"));
            game.Click(submit);
            Assert.NotNull(game.Find("BookSynthesisView(Clone)"));
        }
    }

    [Fact]
    public void GemLevelUpFromBagFollowsSyncAndReplies()
    {
        using (GameHarness game = Enter())
        {
            game.Click(Main + "FootMenu/buttons/Tab4");
            game.Click(Row + "88001");
            game.Click("ToolUse(Clone)/bt_submit");
            const string gem = "GemLevelUp(Clone)/";
            // Experience and costs shown when the level-up dialog opens from item 88001.
            Assert.Equal("30/120", game.Text(gem + "cost/expLevelInfo"));
            Assert.Equal("金币1000(当前拥有：20000)\n打磨石 2个(当前拥有0)", game.Text(gem + "cost/costInfo"));

            // Syncing exp 90 and one 88003 updates the open dialog: the bar reads 90/120 and the
            // owned count of the cost material becomes 1.
            game.Server.Push((int)Opcode.ITEM_INFO_SYNC, new HPItemInfoSync { itemInfos = { new ItemInfo { itemId = 88001, count = 1, exp = 90 }, new ItemInfo { itemId = 88003, count = 1 } } });
            game.RunUntil(() => game.Text(gem + "cost/expLevelInfo") == "90/120", "item sync");
            Assert.EndsWith("(当前拥有1)", game.Text(gem + "cost/costInfo"));
            // A use reply for another item, 88005, adds no notice; a reply for 88001 without
            // levelUpItemId is reported as a failure.
            game.Server.Push(3002, new ItemOpr.HPItemUseRet { itemId = 88005 });
            game.Server.Push(3002, new ItemOpr.HPItemUseRet { itemId = 88001 });
            game.RunUntil(() => game.Text(Notice) != "", "level-up failure");
            game.Click(gem + "LevelUpButton");
            Assert.Equal(1, Sent<ItemOpr.HPItemUse>(game, 3001, 1)[0].itemCount);
            // The upgrade changes the icon to gem_2, appends the success line under the failure
            // and removes the 88001 row from the bag.
            game.RunUntil(() => game.Find(gem + "content/BagItem/Icon").GetComponent<UISprite>().spriteName == "gem_2", "level-up");
            Assert.Equal("宝石升级失败！\n宝石升级成功！", game.Text(Notice));
            Assert.Null(game.Find(Row + "88001"));

            game.Click(gem + "CloseButton");
            List<string> seen = Record(ItemModel.LEVEL_UP_SUCCESS);
            // After closing, a later level-up reply still raises LEVEL_UP_SUCCESS but neither
            // reopens the dialog nor adds to the notice.
            game.Server.Push(3002, new ItemOpr.HPItemUseRet { itemId = 88002, levelUpItemId = 88001 });
            game.RunUntil(() => seen.Count == 1, "later level-up");
            Assert.Null(game.Find("GemLevelUp(Clone)"));
            Assert.Equal("宝石升级失败！\n宝石升级成功！", game.Text(Notice));
        }
    }

    [Fact]
    public void SmeltRowsBuildOnlyWithEnoughPoints()
    {
        using (GameHarness game = Enter())
        {
            // The smelting entry on the main page asks for confirmation before opening.
            game.Click(Main + "Content1/MainPageView(Clone)/middle_buttons/Ronglian");
            game.Click("TipPanel(Clone)/OKButton");
            const string item = "SmeltView(Clone)/Scroll View/Grid/88102/";
            Assert.Equal("Lv20 神剑", game.Text(item + "LevelAndName"));
            Assert.Equal("武器", game.Text(item + "PartName"));
            Assert.Equal("伤害：300 - 400", game.Text(item + "Attribute"));
            Assert.Equal("", game.Text(item + "Godly"));
            // InitItem redraws the same row. Data for 88103 shows defence instead of a damage
            // range. A second godly attribute 7 at star level 2 adds a crit line with its
            // percentage.
            SpecialItem view = game.Find(item + "BuildButton").transform.parent.GetComponent<SpecialItem>();
            godlyEquipData godly = DataManager.Instance.GetData<godlyEquipData>(88102);
            view.InitItem(new EquipInfo { equipId = 88103 }, godly);
            Assert.Equal("防御50", game.Text(item + "Attribute"));
            view.InitItem(new EquipInfo { equipId = 88102, godlyAttrId2 = 7, starLevel2 = 2 }, godly);
            Assert.Equal("暴击+15%\n", game.Text(item + "Godly"));

            List<string> seen = Record("RefreshEquipBagShow");
            // One below the 8000 smelt points the build asks for, so confirming shows only the
            // not-enough notice. At exactly 8000 the request goes out with the row's config id.
            Model<PlayerBasicInfoModel>().setSmeltValue(7999);
            game.Click(item + "BuildButton");
            Assert.Equal("打造神装需要1000声望和8000熔炼值，确定打造吗？", game.Text("TipPanel(Clone)/Text"));
            game.Click("TipPanel(Clone)/OKButton");
            Assert.Equal("材料不足", game.Text(Notice));
            Model<PlayerBasicInfoModel>().setSmeltValue(8000);
            game.Click(item + "BuildButton");
            game.Click("TipPanel(Clone)/OKButton");
            Assert.Equal(88102, Sent<HPEquipSpecialCreate>(game, 5029, 1)[0].cfgId);
            game.RunUntil(() => seen.Count == 1, "built");
        }
    }

    [Fact]
    public void RolesKeepOneEntryAndTheirEquipment()
    {
        using (GameHarness game = Enter())
        {
            RoleModel roles = Model<RoleModel>();
            HPRoleInfoSync sync = new HPRoleInfoSync();
            // Role 2 wears 601 on part 1 and 502 on part 3; role 1 is synced again with a new
            // name.
            sync.roleInfos.Add(new RoleInfo { roleId = 2, equips = { new RoleEquip { part = 1, equipId = 601 }, new RoleEquip { part = 3, equipId = 502 } } });
            sync.roleInfos.Add(new RoleInfo { roleId = 1, type = 1, name = "New" });
            game.Server.Push((int)Opcode.ROLE_INFO_SYNC, sync);
            game.RunUntil(() => roles.mainRole.name == "New", "role sync");

            // Still two entries, role 2 before role 1, so resyncing role 1 added no duplicate.
            Assert.Equal(new[] { 2, 1 }, roles.RoleInfos.ConvertAll(r => r.roleId));
            RoleInfo mercenary = roles.RoleInfos[0];
            // A part with nothing on it yields 0.
            Assert.Equal(new long[] { 502, 0 }, new[] { roles.getEquipIdByPart(mercenary, 3), roles.getEquipIdByPart(mercenary, 2) });
            Assert.Same(mercenary, roles.getEquipOwner(601));

            // The private removal is invoked directly with a long id; afterwards no role owns 601.
            typeof(RoleModel).GetMethod("removeEquipFromRole", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(roles, new object[] { mercenary, 601L });
            Assert.Null(roles.getEquipOwner(601));
        }
    }

    [Fact]
    public void SkillSyncsFillModelAndReplaceCarried()
    {
        using (GameHarness game = Enter())
        {
            List<string> seen = Record(RoleModel.REFRESH_ROLE);
            HPSkillInfoSync infos = new HPSkillInfoSync();
            // Two skills for role 2 fill the model; each carry sync then raises REFRESH_ROLE once.
            infos.skillInfos.AddRange(new[] { new SkillInfo { id = 101, roleId = 2 }, new SkillInfo { id = 102, roleId = 2 } });
            game.Server.Push((int)Opcode.SKILL_INFO_SYNC, infos);
            game.Server.Push((int)Opcode.SKILL_SYNC, new HPSkillInfo { roleId = 2, skillId1 = { 101 } });
            game.RunUntil(() => seen.Count == 1, "carried skills");
            game.Server.Push((int)Opcode.SKILL_SYNC, new HPSkillInfo { roleId = 2, skillId1 = { 102 } });
            game.RunUntil(() => seen.Count == 2, "carried again");

            SkillModel skills = Model<SkillModel>();
            Assert.Equal(new[] { 101, 102 }, skills.getSkilsByRoleId(2).ConvertAll(s => s.id));
            // The carried list holds only the latest sync's skill, 102, while the role's skill
            // list keeps both.
            Assert.Equal(new[] { 102 }, skills.getSkillsByRoleId("s12"));
        }
    }

    [Fact]
    public void SkillBagsOpenChangeSkillUpToTheirCount()
    {
        using (GameHarness game = Enter())
        {
            const string bags = Main + "Content5/SkillView(Clone)/", grid = "ChangeSkill(Clone)/Container/Scroll/Grid/";
            // At level 1, bag 1 allows two skills, and grid entry 1 starts selected.
            game.Click(Main + "FootMenu/buttons/Tab5");
            game.Click(bags + "Bag1");
            Assert.Equal("人物等级LV1可以装备2个技能", game.Text("ChangeSkill(Clone)/Container/Desc"));
            Assert.NotNull(game.Find(grid + "1/Select"));

            // At the limit grid 2 cannot be picked. Clicking 0 frees a slot, and 2 can then be
            // picked. Saving sends skills 102 and 103 for role 1 and bag 1, and closes the dialog.
            game.Click(grid + "2");
            Assert.Null(game.Find(grid + "2/Select"));
            game.Click(grid + "0");
            game.Click(grid + "2");
            game.Click("ChangeSkill(Clone)/SaveButton");
            HPSkillCarry carry = Sent<HPSkillCarry>(game, 4001, 1)[0];
            Assert.Equal(new[] { 102, 103 }, carry.skillId);
            Assert.Equal(new[] { 1, 1 }, new[] { carry.roleId, carry.skillBagId });
            Assert.Null(game.Find("ChangeSkill(Clone)"));

            // Bag 2 stays locked until level 5: the click shows a notice and opens nothing.
            game.Click(bags + "Bag2");
            game.Frames(1);
            Assert.Equal("5级开启更换技能！", game.Text(Notice));
            Assert.Null(game.Find("ChangeSkill(Clone)"));
        }
    }
}
