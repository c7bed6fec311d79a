/*
 * Drives the forging, bag, depot, compose, recycling, soul stone and paper doll windows end to end
 * against a LoopbackClient. Each test builds the scene and feeds the client item definitions,
 * items, money and character data as if from the server. It then opens a window through the bottom
 * menu, the bag tip, a menu message or a server message, presses its controls and checks what the
 * client sends. Requests to Lua modules are read with ReadLua by module name and sub id and
 * decoded with Global.ProtoDeserialize; binary messages are read with Next as a ByteArray, field
 * by field. Server replies go in through SendLua or Send, and GameFixture.FramesUntil waits for
 * the UI to show them; "afmenu" is closed before each test and again in finally, even when an
 * assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrayEquiptMsg;
using UnityEngine;
using Xunit;
using ZalvaNo;

/// <summary>The forging panels' rules, with the requests they send to the server.</summary>
public class ForgeTests
{
    /// <summary>
    /// Builds a property list with the single property 生命 at the given value; the smart wash dialog
    /// compares such lists, so Hp(20) counts as better than Hp(5) and Hp(90) sets the best.
    /// </summary>
    static List<EquipProperty> Hp(int value)
    {
        return new List<EquipProperty> { new EquipProperty("生命", value, 100) };
    }

    [Fact]
    public void Washing_from_the_bag_tip_asks_the_item_s_best_properties_washes_with_the_chosen_material_and_smart_washing_repeats_until_better()
    {
        // Every test starts from a fresh scene with "afmenu" closed, then connects a
        // LoopbackClient that is disposed at the end of the using block.
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // The sword at bag position 2 is the item washed; three of the ordinary material 6001
            // at position 1 are enough for the two a wash needs.
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItem(2, 20002);
            loopback.SendWashing(2, 20002, 0, 5);
            loopback.SendItem(1, 6001, 3);
            // Heard records every SHOWALERT message, its Last holding the latest; it is disposed
            // in finally so it stops listening.
            var alert = new Heard<string>(LocalMsgType.SHOWALERT);
            try
            {
                BagTipButton(2, "PrayButton");
                ForgeXiLianUIPanel panel = null;
                // The panel is opened by the tip's button and shows up some frames later, hence
                // the wait.
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<ForgeXiLianUIPanel>()) != null));
                // Searches every descendant, inactive ones included, and takes the first of the
                // name; it throws if none matches.
                Transform Child(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
                string system;
                int id;
                // The first request on opening is 108 for the picked position 2; the foreach then
                // shows 100, 106 and 107 follow in that order.
                var best = Global.ProtoDeserialize<Msg_C_S_Pray_Equipt_Arrt_Max>(loopback.ReadLua("PrayEquipt", out id));
                Assert.Equal((108, 2), (id, best.nPos));   // the picked item's best
                foreach (int opening in new[] { 100, 106, 107 })   // the materials and the two helps
                {
                    loopback.ReadLua("PrayEquipt", out id);
                    Assert.Equal(opening, id);
                }
                // The server's answer to 108: one property row with its lowest and highest value.
                var highest = new Msg_S_C_Pray_Equipt_Arrt_Info();
                highest.sArrtInfo.Add(new sForgeItemInfo { strAttrName = "3", nAttrMinValue = 5, nAttrMaxValue = 9 });
                loopback.SendLua(10052, 108, highest);
                // The materials answer asks 2 of 6001 and 1 of 6002; with 3 of 6001 carried, the
                // first material slot turns enough.
                loopback.SendLua(10052, 100, new Msg_S_C_Pray_Equipt { nOrdinaryMaterialsID = 6001, nOrdinaryMaterialsNun = 2, nAdvancedMaterialsID = 6002, nAdvancedMaterialsIDNun = 1 });
                Assert.True(GameFixture.FramesUntil(() => Child("MaterialItem0").GetComponent<CommonItemWithNum>().IsEnough));
                // Read only after the materials answer has been shown, the next request is 109.
                loopback.ReadLua("PrayEquipt", out id);
                Assert.Equal(109, id);   // then its washed properties not saved yet
                // With the first material's toggle on and enough of it carried, the wash goes out
                // as 101 for position 2 with nType 1 and bBuy false.
                Child("MaterialSelect0").GetComponent<UIToggle>().value = true;
                EventDelegate.Execute(Child("XilianButton").GetComponent<UIButton>().onClick);
                var wash = Global.ProtoDeserialize<Msg_C_S_Pray_Equipt>(loopback.ReadLua("PrayEquipt", out id));
                Assert.Equal((101, 2, 1, false), (id, wash.nPos, wash.nType, wash.bBuy));

                // the smart wash's rules: again while not better, saved when better, stopped without material
                ForgeXiLianSmartDialog dialog = Child("SmartDialog").GetComponent<ForgeXiLianSmartDialog>();
                // The dialog is fed directly from here on: the item from the main character's
                // items under key 2, its materials and its best properties.
                dialog.SetItem(loopback.Client.mMainCharacter.mItems[2] as InterMsg.InterItem);
                // The same needs as the materials answer: 6001 wanting 2 and 6002 wanting 1.
                dialog.SetMate(new[] { 6001, 2, 6002, 1 });
                dialog.SetBestProps(Hp(90));
                // Starting sends a wash at once; this ReadLua form returns whichever module's
                // request came next, so the module name is checked too.
                dialog.StartAutoPray();
                var pray = Global.ProtoDeserialize<Msg_C_S_Pray_Equipt>(loopback.ReadLua(out system, out id));
                Assert.Equal(("PrayEquipt", 101, 2, 1), (system, id, pray.nPos, pray.nType));

                dialog.SetProps(Hp(10), Hp(5));    // worse: again
                // Decoding this next request shows that the worse result was answered by another
                // wash.
                Global.ProtoDeserialize<Msg_C_S_Pray_Equipt>(loopback.ReadLua(out system, out id));
                Assert.Equal(101, id);
                dialog.SetProps(Hp(10), Hp(20));   // better: to be saved, no refining
                // A better result only marks the dialog for saving; nothing goes out until
                // CheckAndSave, which sends 102.
                Assert.True(dialog.NeedAutoSave);
                Assert.True(loopback.Silent());
                dialog.CheckAndSave();
                Global.ProtoDeserialize<Msg_C_S_Pray_Equipt_Arrt_Save>(loopback.ReadLua(out system, out id));
                Assert.Equal(102, id);

                // saved but not the best: on, now with one ordinary material short of two, stopped with the alert
                loopback.SendItem(1, 6001, 1);
                // 20 is saved but still below the best of 90, so the dialog would wash again; with
                // material short it raises the alert instead and sends nothing.
                dialog.SetCurrentProps(Hp(20));
                dialog.OnSaveResp();
                // The frame lets the alert message reach the Heard recorder.
                GameFixture.Frames(1);
                Assert.Equal("材料不足", alert.Last);
                Assert.True(loopback.Silent());
            }
            finally
            {
                // Disposing stops the recorder; afmenu is closed even when an assertion failed.
                alert.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_bag_shows_the_carried_items_and_its_tip_destroys_or_drops_the_picked_one_once_confirmed_and_sorting_asks_the_server()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // Records each confirm window's parameters; clickbutton(true) on the last one stands
            // for the player's yes.
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            loopback.SendCharacter("Hero");
            loopback.SendItemDef(1001, "金创药", "mQuality:1", "mOverLay:20", "mDesp:恢复生命");
            loopback.SendItemDef(20002, "木剑", "mQuality:1");
            // A pile of five at position 0 and a sword at 1; the copy at 1005 is in the depot, so
            // the bag shows exactly two slots.
            loopback.SendItem(0, 1001, 5);
            loopback.SendItem(1, 20002);
            loopback.SendItem(1005, 20002);   // in the depot
            try
            {
                DownController.Instance.OnBeiBao();   // the bottom menu's 背包
                Equip bag = null;
                EquipSpr[] shown = null;
                // Waits for the bag window and for its two carried items to be drawn.
                Assert.True(GameFixture.FramesUntil(() => (bag = UnityEngine.Object.FindObjectOfType<Equip>()) != null
                    && (shown = bag.ItemParent.GetComponentsInChildren<EquipSpr>()).Length == 2));
                ItemTipPanel tip = ItemTipPanel.Instance;

                // Touching the pile opens its tip, where the split button is active because the
                // slot holds more than one.
                GameFixture.Touch(Array.Find(shown, s => s.it.mPosition == 0).gameObject);
                Assert.Contains(tip.ButtonArr, b => b.name.EndsWith("_DivideButton") && b.gameObject.activeSelf);   // a pile splits
                tip.ButtonArr.Find(b => b.name.EndsWith("_DestroyButton")).SendMessage("OnClick");
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                confirm.Last.clickbutton(true);
                // Once confirmed, destroying sends the position and then the item id: 0 and 1001.
                InterMsg.ByteArray sent = loopback.Next(InterMsg.MsgID.MSG_DESTROY_ITEM);
                Assert.Equal((0, 1001), (sent.readInt(), sent.readInt()));

                // Cleared so that the next wait sees the drop's own confirm window rather than the
                // destroy's.
                confirm.Last = null;
                GameFixture.Touch(Array.Find(shown, s => s.it.mPosition == 1).gameObject);
                tip.ButtonArr.Find(b => b.name.EndsWith("_DiscardButton")).SendMessage("OnClick");
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                confirm.Last.clickbutton(true);
                // Dropping sends position 1 and item 20002 the same way.
                sent = loopback.Next(InterMsg.MsgID.MSG_DROP_ITEM);
                Assert.Equal((1, 20002), (sent.readInt(), sent.readInt()));

                bag.Arrange();
                // Sorting sends MSG_BAG_SORT whose first int is 0.
                Assert.Equal(0, loopback.Next(InterMsg.MsgID.MSG_BAG_SORT).readInt());
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void Strengthening_from_the_bottom_menu_lists_the_worn_equipment_shows_the_picked_one_s_next_level_strengthens_it_and_quick_buys_gold()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            // Position -1 is a worn slot; only this item appears in the strengthening list, which
            // Single checks.
            loopback.SendItem(-1, 20002, maxUpgrade: 5);   // worn
            loopback.SendMoney(1000, 0);
            try
            {
                DownController.Instance.OnDuanZao();   // 锻造
                StrengthenUIPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<StrengthenUIPanel>()) != null));
                Transform Child(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
                ForgeItem worn = Child("ItemRoot").GetComponentsInChildren<ForgeItem>().Single();
                // Picking the worn item asks its strengthening info with sub id 100 and nPos -1.
                worn.SendMessage("OnClick");
                int id;
                var ask = Global.ProtoDeserialize<EquipForge.Msg_C_S_Forge_Notify_Streng_Info>(loopback.ReadLua("EquipForge", out id));
                Assert.Equal((100, -1), (id, ask.nPos));

                // nSuccessRate 8000 is shown as "80%", the rate divided by 100.
                var info = new EquipForge.Msg_S_C_Forge_Update_Streng_Info { nPos = -1, nCurLevel = 1, nMaxUpCount = 5, nSuccessRate = 8000, nCostItem = 19000, nCostCount = 100 };
                info.curAttrList.Add(new EquipForge.sForgeItemInfo { strAttrName = "3", nAttrMinValue = 10, nAttrMaxValue = 20 });
                info.nextAttrList.Add(new EquipForge.sForgeItemInfo { strAttrName = "3", nAttrMinValue = 12, nAttrMaxValue = 24 });
                loopback.SendLua(10009, 100, info);
                Assert.True(GameFixture.FramesUntil(() => Child("SuccessRate").GetComponent<UILabel>().text == "80%"));
                EquipPropsBox props = Child("PropertiesBox").GetComponent<EquipPropsBox>();
                // Property "3" is shown as 物理攻击 with the next level's range written min-max:
                // 12-24.
                Assert.Equal(("物理攻击", "12-24"), (props.nextPropObjs[0].GetComponent<UILabel>().text, props.nextPropObjs[0].transform.Find("Value").GetComponent<UILabel>().text));

                EventDelegate.Execute(Child("StrengthenButton").GetComponent<UIEventTrigger>().onClick);
                var strengthen = Global.ProtoDeserialize<EquipForge.Msg_C_S_Forge_Notify_Do_Streng>(loopback.ReadLua("EquipForge", out id));
                // Strengthening sends 101 for the same position with bCostBySure false.
                Assert.Equal((101, -1, false), (id, strengthen.nPos, strengthen.bCostBySure));

                // gold short: the quick buy asks the shop's gold goods and shows them
                EventDelegate.Execute(Child("BuyGameMoneyButton").GetComponent<UIEventTrigger>().onClick);
                var goods = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Notify_Item>(loopback.ReadLua("Shop", out id));
                // The quick buy asks the Shop module for its gold goods, its nType being MT_GOLD.
                Assert.Equal(((int)ShopProtocol.C2S_NOTIFY_ITEM, (int)StoreInfo.MONEY_TYPE.MT_GOLD), (id, goods.nType));
                var reply = new Shop.Msg_S_C_Shop_Send_Item();
                reply.itemList.Add(new Shop.sShopItemInfo { nID = 8, nItemID = 20002, nPrice = 50, nCostID = 19008 });
                loopback.SendLua((int)LuaModuleID.LUA_MODULE_SHOP_ID, (int)ShopProtocol.S2C_SEND_ITEM, reply);
                QuickBuyUIPanel quick = QuickBuyMgr.Instance.m_panel;
                // The shop's answer of one good fills the quick buy panel with a single entry
                // priced "50".
                Assert.True(GameFixture.FramesUntil(() => quick.gameObject.activeInHierarchy && quick.m_root.GetComponentsInChildren<QuickBuyItem>().Length == 1));
                Assert.Equal("50", quick.m_root.GetComponentInChildren<QuickBuyItem>().m_lbl_price.text);
            }
            finally
            {
                // The quick buy panel is hidden by hand here, alongside closing afmenu.
                QuickBuyMgr.Instance.m_panel.gameObject.SetActive(false);
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>The bag's window with its tip on a bag item, and the tip's button of this name pressed.</summary>
    static void BagTipButton(int position, string button)
    {
        // Opens the bag and waits until the current window's bag shows a slot at the given
        // position.
        DownController.Instance.OnBeiBao();   // the bottom menu's 背包
        Equip bag = null;
        EquipSpr slot = null;
        Assert.True(GameFixture.FramesUntil(() => (bag = AfWindowMgr.Instance.curWindow.GetComponentInChildren<Equip>()) != null
            && (slot = bag.ItemParent.GetComponentsInChildren<EquipSpr>().FirstOrDefault(s => s.it.mPosition == position)) != null));
        GameFixture.Touch(slot.gameObject);
        // Tip buttons are named with a "_" and the button name at the end; only an active one is
        // pressed.
        ItemTipPanel.Instance.ButtonArr.Find(b => b.name.EndsWith("_" + button) && b.gameObject.activeSelf).SendMessage("OnClick");
    }

    [Fact]
    public void Refining_from_the_bag_tip_asks_the_item_s_next_level_and_pours_spirit_into_it()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            // maxSpirit 5 gives the bag item room to be refined.
            loopback.SendItem(2, 20002, maxSpirit: 5);
            try
            {
                BagTipButton(2, "RefineButton");
                int id;
                ForgeSpiritUIPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<ForgeSpiritUIPanel>()) != null));
                // Opening from the tip asks 301 for position 2 first, then 300.
                var ask = Global.ProtoDeserialize<EquipForge.Msg_C_S_Mana_Notify_Info>(loopback.ReadLua("EquipForge", out id));
                Assert.Equal((301, 2), (id, ask.nPos));   // the picked item, its page the bag's
                loopback.ReadLua("EquipForge", out id);
                Assert.Equal(300, id);   // the spirit had
                // Level 0 of 5 costing 10; property "1" comes out as 物理防御 in the next level's row.
                var info = new EquipForge.Msg_S_C_Mana_Update_Info { nCurLevel = 0, nMaxLevel = 5, nCost = 10 };
                info.curAttrList.Add(new EquipForge.sForgeItemInfo { strAttrName = "1", nAttrMinValue = 1, nAttrMaxValue = 2 });
                info.nextAttrList.Add(new EquipForge.sForgeItemInfo { strAttrName = "1", nAttrMinValue = 2, nAttrMaxValue = 3 });
                loopback.SendLua(10009, 301, info);
                Transform Child(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
                // The level label turns active once the info has been shown.
                Assert.True(GameFixture.FramesUntil(() => Child("LevelLabel").gameObject.activeSelf));
                Assert.Equal("物理防御", Child("PropertiesBox").GetComponent<EquipPropsBox>().nextPropObjs[0].GetComponent<UILabel>().text);

                EventDelegate.Execute(Child("SpiritButton").GetComponent<UIEventTrigger>().onClick);
                var pour = Global.ProtoDeserialize<EquipForge.Msg_C_S_Mana_Recover_Notify_Info>(loopback.ReadLua("EquipForge", out id));
                // Pouring spirit sends 302 for the same bag position.
                Assert.Equal((302, 2), (id, pour.nPos));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_forge_menu_s_strengthening_transfer_moves_a_worn_item_s_levels_to_a_bag_item_at_the_server_s_price()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItem(-1, 20002, maxUpgrade: 5);
            // The worn copy at -1 is strengthened; the copy at bag position 2 is the target.
            loopback.SendStrengthening(-1, 20002, 3, 5);   // worn, strengthened
            loopback.SendItem(2, 20002, maxUpgrade: 5);
            loopback.SendMoney(1000, 0);
            try
            {
                DownController.Instance.OnDuanZao();
                Assert.True(GameFixture.FramesUntil(() => UnityEngine.Object.FindObjectOfType<StrengthenUIPanel>() != null));
                // TouchBar switches the forge window's tab by its label.
                GameFixture.TouchBar("强化转移");
                StrengthenChangeUIPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<StrengthenChangeUIPanel>()) != null));
                Transform Child(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
                // The first list holds only the worn item; PackageButton switches it to the bag,
                // whose only item is then picked.
                Child("ItemRoot").GetComponentsInChildren<ForgeItem>().Single().SendMessage("OnClick");   // the source
                EventDelegate.Execute(Child("PackageButton").GetComponent<UIEventTrigger>().onClick);
                Child("ItemRoot").GetComponentsInChildren<ForgeItem>().Single().SendMessage("OnClick");   // the target
                int id;
                var ask = Global.ProtoDeserialize<EquipForge.Msg_C_S_Forge_Notify_Trans_Info>(loopback.ReadLua("EquipForge", out id));
                // Only once both are picked does the client ask 200 for the price, from -1 to 2.
                Assert.Equal((200, -1, 2), (id, ask.nFromPos, ask.nToPos));
                loopback.SendLua(10009, 200, new EquipForge.Msg_S_C_Forge_Answer_Trans_Info { nCostItem = 19000, nCostCount = 300 });
                // The server's price of 300 of item 19000 shows in the label, which only has to
                // end with "300".
                Assert.True(GameFixture.FramesUntil(() => Child("RequireGameMoneyBind").GetComponent<UILabel>().text.EndsWith("300")));

                EventDelegate.Execute(Child("ChangeButton").GetComponent<UIEventTrigger>().onClick);
                var change = Global.ProtoDeserialize<EquipForge.Msg_C_S_Forge_Notify_Do_Trans>(loopback.ReadLua("EquipForge", out id));
                // Transferring sends 201 with the same two positions.
                Assert.Equal((201, -1, 2), (id, change.nFromPos, change.nToPos));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_forge_menu_s_spirit_retrieval_lists_the_refined_equipment_tells_the_spirit_it_gives_back_and_retrieves_it()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItem(-1, 20002);
            // Only the worn copy at -1 is refined; the one at -2 is not, so the list holds a
            // single item.
            loopback.SendRefining(-1, 20002, 2);   // worn, refined
            loopback.SendItem(-2, 20002);
            try
            {
                DownController.Instance.OnDuanZao();   // the bottom menu's 锻造, whose bar has 精炼
                GameFixture.TouchBar("精炼");
                Assert.True(GameFixture.FramesUntil(() => UnityEngine.Object.FindObjectOfType<ForgeSpiritUIPanel>() != null));
                GameFixture.TouchBar("精炼回收");
                ForgeSpiritRetrieveUIPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<ForgeSpiritRetrieveUIPanel>()) != null));
                Transform Child(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
                ForgeItem refined = Child("ItemRoot").GetComponentsInChildren<ForgeItem>().Single();
                Assert.Equal(-1, refined.Item.mPosition);
                refined.SendMessage("OnClick");
                int id;
                EquipForge.Msg_C_S_Mana_Recover_Notify_Info ask;
                // Skips any other EquipForge requests until the 400 one, decoding each with this
                // type whatever its id.
                do ask = Global.ProtoDeserialize<EquipForge.Msg_C_S_Mana_Recover_Notify_Info>(loopback.ReadLua("EquipForge", out id));
                while (id != 400);
                Assert.Equal(-1, ask.nPos);
                loopback.SendLua(10009, 400, new EquipForge.Msg_S_C_Mana_Recover_Answer_Info { nRecoverValue = 50 });
                // The server's recover value of 50 is shown as the spirit given back.
                Assert.True(GameFixture.FramesUntil(() => Child("SpiritGain").GetComponent<UILabel>().text == "50"));

                EventDelegate.Execute(Child("RetrieveButton").GetComponent<UIEventTrigger>().onClick);
                var retrieve = Global.ProtoDeserialize<EquipForge.Msg_C_S_Mana_Recover_Notify_Do>(loopback.ReadLua("EquipForge", out id));
                // Retrieving sends 401 for the worn position.
                Assert.Equal((401, -1), (id, retrieve.nPos));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_forge_menu_s_wash_transfer_prices_a_washed_item_s_transfer_to_a_like_unwashed_one_and_transfers()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItem(-1, 20002);
            // The worn copy is the washed source; the bag copy at 2 is the target.
            loopback.SendWashing(-1, 20002, 1, 0, 3, 6);   // worn, washed
            loopback.SendItem(2, 20002);
            loopback.SendWashing(2, 20002, 0, 5);
            loopback.SendMoney(1000, 0);
            try
            {
                DownController.Instance.OnDuanZao();   // the bottom menu's 锻造, whose bar has 洗炼
                GameFixture.TouchBar("洗炼");
                Assert.True(GameFixture.FramesUntil(() => UnityEngine.Object.FindObjectOfType<ForgeXiLianUIPanel>() != null));
                GameFixture.TouchBar("洗炼转移");
                ForgeXilianChangeUIPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<ForgeXilianChangeUIPanel>()) != null));
                Transform Child(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
                Child("ItemRoot").GetComponentsInChildren<ForgeItem>().Single().SendMessage("OnClick");   // the washed source
                int id;
                Msg_C_S_Pray_Equipt_Arrt_Shift_Info price;
                // Skips other PrayEquipt requests until the price request 110 for the source at
                // -1.
                do price = Global.ProtoDeserialize<Msg_C_S_Pray_Equipt_Arrt_Shift_Info>(loopback.ReadLua("PrayEquipt", out id));
                while (id != 110);
                Assert.Equal(-1, price.nPos);
                var cost = new Msg_S_C_Pray_Equipt_Arrt_Shift_Info();
                cost.sNeedInfo.Add(new sNeedItemInfo { nItemId = 19000, nItemNum = 200 });
                loopback.SendLua(10052, 110, cost);
                // The needed 200 of item 19000 shows in the money label.
                Assert.True(GameFixture.FramesUntil(() => Child("RequireMoney").GetComponent<UILabel>().text == "200"));

                EventDelegate.Execute(Child("PackageButton").GetComponent<UIEventTrigger>().onClick);
                Child("ItemRoot").GetComponentsInChildren<ForgeItem>().Single().SendMessage("OnClick");   // the target
                // Picking the target asks its best properties with 108 for position 2.
                Assert.Equal(2, Global.ProtoDeserialize<Msg_C_S_Pray_Equipt_Arrt_Max>(loopback.ReadLua("PrayEquipt", out id)).nPos);
                Assert.Equal(108, id);
                EventDelegate.Execute(Child("TransferButton").GetComponent<UIButton>().onClick);
                var transfer = Global.ProtoDeserialize<Msg_C_S_Pray_Equipt_Arrt_Shift>(loopback.ReadLua("PrayEquipt", out id));
                // Transferring sends 103 with the source at -1 and the target at 2.
                Assert.Equal((103, -1, 2), (id, transfer.nPos, transfer.nShiftPos));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_depot_keeper_s_window_puts_a_bag_item_in_takes_a_depot_item_out_and_unlocks_slots_up_to_the_picked_lock()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItemDef(19003, "仓库锁", "mPrice:10");
            loopback.SendItem(1, 20002);
            // Depot slots start at 1000: the sword at 1000 and locks at 1003 and 1005, so the
            // depot shows three slots and the bag one.
            loopback.SendItem(1000, 20002);
            loopback.SendItem(1003, 19003);   // the first lock
            loopback.SendItem(1005, 19003);
            try
            {
                // An NPC talk whose title is 仓库 opens the depot window.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResShowNpcTalk, 5u, 0, "仓库", "你要存放物品吗?"));   // the depot keeper
                WarehousePanel window = null;
                Assert.True(GameFixture.FramesUntil(() => (window = UnityEngine.Object.FindObjectOfType<WarehousePanel>()) != null));
                Equip depot = window.transform.Find("Depot").GetComponent<Equip>(), bag = window.transform.Find("DepotBag").GetComponent<Equip>();
                EquipSpr Slot(Equip of, int position) => of.ItemParent.GetComponentsInChildren<EquipSpr>().First(e => e.it.mPosition == position);
                Assert.True(GameFixture.FramesUntil(() => depot.ItemParent.GetComponentsInChildren<EquipSpr>().Length == 3 && bag.ItemParent.GetComponentsInChildren<EquipSpr>().Length == 1));
                ItemTipPanel tip = ItemTipPanel.Instance;

                GameFixture.Touch(Slot(bag, 1).gameObject);
                // Putting in moves bag position 1 to 1001, as 1000 is taken.
                tip.ButtonArr.Find(b => b.name.EndsWith("_PutToDepotButton") && b.gameObject.activeSelf).SendMessage("OnClick");
                InterMsg.ByteArray move = loopback.Next(InterMsg.MsgID.MSG_BAG_POSITION_EXCHANGE);
                Assert.Equal((1, 1001), (move.readInt(), move.readInt()));   // the first free depot slot

                GameFixture.Touch(Slot(depot, 1000).gameObject);
                // Taking out moves depot position 1000 to bag position 0, which is free.
                tip.ButtonArr.Find(b => b.name.EndsWith("_PutToEquipButton") && b.gameObject.activeSelf).SendMessage("OnClick");
                move = loopback.Next(InterMsg.MsgID.MSG_BAG_POSITION_EXCHANGE);
                Assert.Equal((1000, 0), (move.readInt(), move.readInt()));

                GameFixture.Touch(Slot(depot, 1005).gameObject);   // a lock: the unlock dialog, up to it from the first lock
                DepotBuyPanel unlock = depot.DepotBuyTipPanel.GetComponent<DepotBuyPanel>();
                Assert.True(unlock.gameObject.activeSelf);
                // From the first lock at 1003 up to the picked one at 1005 is 3 slots, at the
                // lock's price of 10 each: 30.
                Assert.Equal(("3", "30"), (unlock.OpenLockNumLable.text, unlock.ConsumeMoneyLable.text));
                unlock.SureClick();
                // Confirming asks the server for 3 more depot slots.
                Assert.Equal(3, loopback.Next(InterMsg.MsgID.MSG_ADD_DEPOT_SLOT).readInt());
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_bag_s_recycling_at_vip_two_picks_the_other_jobs_unstrengthened_equipment_and_recycles_it_once_confirmed()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // The magic sword's recycle gives two parts, 500 and 20, both of which appear in the
            // confirm text.
            loopback.SendItemDef(20002, "木剑", $"mNeedType:{Global.JOB_MAGICOR}", "mRecycle:19001;500|19007;20");
            loopback.SendItemDef(20003, "铁剑", $"mNeedType:{Global.JOB_WARRIOR}", "mRecycle:19001;800");
            // Three bag items: a plain copy at 1, a strengthened copy at 2 and a warrior sword at
            // 3; the worn sword at -4 is not listed, so the bag root shows three.
            loopback.SendItem(1, 20002);
            loopback.SendItem(2, 20002);
            loopback.SendStrengthening(2, 20002, 3, 0);   // strengthened
            loopback.SendItem(3, 20003);   // the own job's
            loopback.SendItem(-4, 20003);   // the worn weapon: none higher is recycled
            // The character is sent after the items, at vip 2.
            loopback.SendCharacter("Hero", vip: 2);
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                DownController.Instance.OnBeiBao();   // the bottom menu's 背包
                Equip bag = null;
                Assert.True(GameFixture.FramesUntil(() => (bag = UnityEngine.Object.FindObjectOfType<Equip>()) != null));
                bag.GoToGoodsRecycleNpc();
                EquipmentRecycleUIPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<EquipmentRecycleUIPanel>()) != null
                    && panel._packageItemRoot.GetComponentsInChildren<EquipSpr>().Length == 3));
                panel.OnOneKeyPickClick();
                // One-key picking takes only position 1: position 2 is strengthened and position 3
                // is the own job's.
                Assert.Equal(new[] { 1 }, panel._recycleItemRoot.GetComponentsInChildren<EquipSpr>().Select(e => e.it.mPosition));
                panel.OnRecycleButtonClick();
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                Assert.Contains("经      验x500", confirm.Last.text);   // what the picked gives
                Assert.Contains("绑定金币x20", confirm.Last.text);
                confirm.Last.clickbutton(true);
                var recycle = Global.ProtoDeserialize<ItemCommonMsg.Msg_C_S_Item_Common_Notify_Recycle>(loopback.ReadLua("ItemCommonMsg", out int id));
                // Once confirmed, the ItemCommonMsg request 100 lists only position 1.
                Assert.Equal((100, "1"), (id, string.Join(",", recycle.posList)));
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_server_s_compose_view_opens_composing_lists_the_kind_s_targets_prices_the_picked_one_and_composes_it()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItemDef(20003, "铁剑");
            loopback.SendMoney(1000, 0);
            try
            {
                var view = new Compose.Msg_S_C_Compose_View();
                var kind = new Compose.sComposType { strType = "武器" };
                kind.composLevelList.Add(new Compose.sComposLevel { strLevel = "40级" });
                view.ComposeTpyeList.Add(kind);
                // A compose view from the server opens the compose window with its one kind and
                // level.
                loopback.SendLua(10016, 1, view);   // the compose NPC's view
                HeChengSyatemPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<HeChengSyatemPanel>()) != null));
                int id;
                Compose.Msg_C_S_Compose_Equip_List list;
                // Skips other Compose requests until 102, which asks the targets of the first kind
                // and level.
                do list = Global.ProtoDeserialize<Compose.Msg_C_S_Compose_Equip_List>(loopback.ReadLua("Compose", out id));
                while (id != 102);
                Assert.Equal(("武器", "40级"), (list.strType, list.strLevel));   // the first kind and level's targets

                var targets = new Compose.Msg_S_C_Compose_List { bActivate = true };
                targets.equipIDList.Add(new Compose.sComposEquipId { nId = 20002 });
                targets.equipIDList.Add(new Compose.sComposEquipId { nId = 20003 });
                loopback.SendLua(10016, 2, targets);
                Transform row = null;
                // Target rows are named by index from 0, so row "1" holds the second target, 铁剑.
                Assert.True(GameFixture.FramesUntil(() => (row = panel.TargetItemGridPartent.Find("1")) != null && row.gameObject.activeSelf));
                Assert.EndsWith("铁剑", row.Find("name").GetComponent<UILabel>().text);
                UIEventListener.Get(row.Find("bg").gameObject).onClick(row.Find("bg").gameObject);   // pick the second
                Compose.Msg_C_S_Compose_Equip_Info ask;
                do ask = Global.ProtoDeserialize<Compose.Msg_C_S_Compose_Equip_Info>(loopback.ReadLua("Compose", out id));
                while (id != 104 || ask.nID != 20003);
                loopback.SendLua(10016, 5, new Compose.Msg_S_C_Compos_Equip_Info { nID = 20003, nNeedID = 20002, nNeedNum = 2, nNeedMoneyTpye = 1, nNeedMoney = 100 });
                // The price of 100 is shown once the server answers.
                Assert.True(GameFixture.FramesUntil(() => panel.MoneyNeedLabel.text.Contains("100")));

                panel.Btn_ComposeClick();
                Compose.Msg_C_S_Compose_Equip compose;
                do compose = Global.ProtoDeserialize<Compose.Msg_C_S_Compose_Equip>(loopback.ReadLua("Compose", out id));
                while (id != 103);
                // Composing sends 103 with the picked level and target id.
                Assert.Equal(("40级", 20003), (compose.strLevel, compose.nID));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_bag_tip_splits_a_pile_and_uses_all_at_once_by_the_number_chosen_and_opens_an_equipment_gift_box_to_choose_from()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // 1001 piles up to 20; 1501 is a gift box of SubType 16, from which one item is
            // chosen.
            loopback.SendItemDef(1001, "金创药", "mOverLay:20", "mDoAction:2", "mDesp:恢复生命");
            loopback.SendItemDef(1501, "装备礼盒", "mDesp:任选一件", "SubType:16");   // choose one of
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItemDef(20003, "铁剑");
            loopback.SendItem(0, 1001, 5);
            loopback.SendItem(1, 1501);
            try
            {
                BagTipButton(0, "DivideButton");
                SelectNumberPanel number = null;
                Assert.True(GameFixture.FramesUntil(() => (number = UnityEngine.Object.FindObjectOfType<SelectNumberPanel>()) != null));
                number.OnAdd();
                // One press of add, and the split asks to part 2 off position 0.
                number.OnEnter();
                InterMsg.ByteArray divide = loopback.Next(InterMsg.MsgID.MSG_DIV_PART_ITEM);
                Assert.Equal((0, 2), (divide.readInt(), divide.readInt()));

                AFUIManager.GetInstance().Close("afmenu");
                BagTipButton(0, "UseButton");   // a pile used at once: all five unless fewer are chosen
                // Using a pile opens the number panel titled 一键使用, starting at all five.
                Assert.True(GameFixture.FramesUntil(() => (number = UnityEngine.Object.FindObjectOfType<SelectNumberPanel>()) != null && number.title.text == "一键使用"));
                number.OnCut();
                number.OnEnter();
                InterMsg.ByteArray use = loopback.Next(InterMsg.MsgID.MSG_BAG_USE_ITEM);
                // One cut leaves 5 - 1 = 4, sent with the position and item id.
                Assert.Equal((0, 1001, 4), (use.readInt(), use.readInt(), use.readInt()));

                AFUIManager.GetInstance().Close("afmenu");
                BagTipButton(1, "UseButton");
                // The gift box is used at once, without a number panel.
                use = loopback.Next(InterMsg.MsgID.MSG_BAG_USE_ITEM);
                Assert.Equal((1, 1501), (use.readInt(), use.readInt()));
                var choice = new ItemCommonMsg.Msg_S_C_Optional_Info { nMaxCount = 1 };
                choice.itemlist.Add(new ItemCommonMsg.sItemCommonInfo { nItemID = 20002 });
                choice.itemlist.Add(new ItemCommonMsg.sItemCommonInfo { nItemID = 20003 });
                // The server's choice of two items with nMaxCount 1 opens the box window with two
                // entries.
                loopback.SendLua(10022, 2, choice);
                EquipCanSelectLibaoPanel box = null;
                Assert.True(GameFixture.FramesUntil(() => (box = UnityEngine.Object.FindObjectOfType<EquipCanSelectLibaoPanel>()) != null
                    && box.ItemPartent.GetComponentsInChildren<EquipCanSelectLibaoPanel_Item>().Length == 2));
                box.Btn_SelectClick(1, false);
                // Choosing the second item fills the single allowed choice: "1/1".
                Assert.Contains("1/1", box.SelectStateLabel.text);
                box.Btn_ExchangeClick();
                var chosen = Global.ProtoDeserialize<ItemCommonMsg.Msg_C_S_Get_Choise>(loopback.ReadLua("ItemCommonMsg", out int id));
                // Exchanging sends 101 with the one chosen id, 20003.
                Assert.Equal((101, 20003), (id, chosen.itemlist.Single().nItemID));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void Advancing_from_the_forge_menu_takes_the_picked_main_equipment_fills_four_like_ones_and_fuses_them()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑", "mCanFusion:1");
            // Five fusable copies at bag positions 0 to 4.
            for (int position = 0; position < 5; position++) loopback.SendItem(position, 20002);
            try
            {
                // The advancing window is opened directly through afmenu with the 炼器 page.
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("炼器"));
                JinJie panel = null;
                SevenDayItem[] listed = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<JinJie>()) != null
                    && (listed = panel.RightItemsTran.GetComponentsInChildren<SevenDayItem>()).Length == 5));
                UIEventListener.Get(listed[0].gameObject).onClick(listed[0].gameObject);   // the main equipment
                panel.OneKey_Click();   // four like ones
                panel.JinJie_Click();
                InterMsg.ByteArray fuse = loopback.Next(InterMsg.MsgID.MSG_SUPER_EQUIP_COMPOSITE);
                int[] positions = { fuse.readInt(), fuse.readInt(), fuse.readInt(), fuse.readInt(), fuse.readInt() };
                Assert.Equal(new[] { 0, 1, 2, 3, 4 }, positions.OrderBy(p => p));
                // The fusion message carries all five positions in some order, with the picked
                // main equipment first.
                Assert.Equal(listed[0].Pos, positions[0]);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void Decomposing_sends_the_picked_bag_equipment_shows_what_it_gives_and_empties_the_slots_on_success()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑", "mDecomposeGet:6001;1");
            loopback.SendItemDef(30001, "布衣", "mDecomposeGet:6001;1|6002;1");
            loopback.SendItemDef(6001, "洗炼石");
            loopback.SendItemDef(6002, "极品洗炼石");
            loopback.SendItem(3, 20002);
            loopback.SendItem(4, 30001);
            // The worn copy at -4 is left out of the bag list, which holds only 3 and 4.
            loopback.SendItem(-4, 20002);   // worn
            try
            {
                DownController.Instance.OnBeiBao();   // the bottom menu's 背包, then the bag's one-key decomposing
                Equip carried = null;
                Assert.True(GameFixture.FramesUntil(() => (carried = UnityEngine.Object.FindObjectOfType<Equip>()) != null));
                carried.OneKeyBreakDownClick();
                // The decompose window appears a frame after one-key decomposing.
                GameFixture.Frames(1);
                DecomposeUIPanel panel = UnityEngine.Object.FindObjectOfType<DecomposeUIPanel>();
                Transform Child(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
                EventDelegate.Execute(Child("PackageButton").GetComponent<UIEventTrigger>().onClick);
                ForgeItem[] bag = Child("ItemRoot").GetComponentsInChildren<ForgeItem>();
                Assert.Equal(new[] { 3, 4 }, bag.Select(b => b.Item.mPosition).OrderBy(p => p));
                foreach (ForgeItem item in bag) item.SendMessage("OnClick");
                // Three reward entries (6001 from each item and 6002 from the cloth) are shown by
                // item id as two stones.
                Assert.Equal(2, Child("RewardItemRoot").GetComponentsInChildren<CommonItem>().Length);   // the two stones

                EventDelegate.Execute(Child("DecomposeButton").GetComponent<UIButton>().onClick);
                var sent = Global.ProtoDeserialize<ItemCommonMsg.Msg_C_S_Item_Common_Notify_Decompose>(loopback.ReadLua("ItemCommonMsg", out int id));
                Assert.Equal(104, id);
                // Decomposing sends 104 with both picked positions.
                Assert.Equal(new[] { 3, 4 }, sent.posList.OrderBy(p => p));

                // Item id 0 empties the two slots, and the 10022/4 answer then clears the picked
                // items and the rewards.
                loopback.SendItem(3, 0);
                loopback.SendItem(4, 0);
                loopback.SendLua(10022, 4, new ItemCommonMsg.Msg_C_S_Item_Common_Notify_Decompose());   // done
                Assert.True(GameFixture.FramesUntil(() => Child("DecpItemsRoot").GetComponentsInChildren<CommonItem>().All(c => c.Item == null)));
                Assert.Empty(Child("RewardItemRoot").GetComponentsInChildren<CommonItem>());
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void A_recommended_item_popup_from_the_server_offers_its_two_items_and_uses_the_carried_one()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(1001, "金创药");
            loopback.SendItemDef(1002, "魔法药");
            // Two of 1002 are carried at position 6; no 1001 is carried.
            loopback.SendItem(6, 1002, 2);
            try
            {
                // title#text#left_guide,right_guide
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 111, 500, "补给#生命不足#1001_no,1002_no?"));
                ItemRecommendPanel popup = null;
                Assert.True(GameFixture.FramesUntil(() => (popup = UnityEngine.Object.FindObjectOfType<ItemRecommendPanel>()) != null));
                Assert.Equal(("补给", "金创药", "魔法药"), (popup.labelTitle.text, popup.itemNameLeft.text, popup.itemNameRight.text));
                // The left action buys and uses, because 1001 isn't carried; the right action only
                // uses.
                Assert.Equal(("购买并使用", "使用"), (popup.labelActionLeft.text, popup.labelActionRight.text));   // only the second is carried
                // The client asks the shop with message 13200, whose first int is 20; the reply
                // below carries the same 20.
                Assert.Equal(20, loopback.Next(13200).readInt());   // the first's price is asked of the shop
                // the shop's goods: npc, text, page, count, goods: position, good, type, number, price kind, price, old price
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcGoodInfo, 0u, "", 20, 1, 0, 1, 1001, 99, 2, 88, 100));
                // Of the price 88 and the old price 100 in the reply, the left cost shows 88.
                Assert.True(GameFixture.FramesUntil(() => popup.labelCostLeft.text == "88"));

                popup.OnRightAction();
                InterMsg.ByteArray used = loopback.Next(InterMsg.MsgID.MSG_BAG_USE_ITEM);
                // Using the carried item sends position 6, item 1002 and a count of 1, after which
                // the popup closes.
                Assert.Equal((6, 1002, 1), (used.readInt(), used.readInt(), used.readInt()));
                Assert.True(GameFixture.FramesUntil(() => UnityEngine.Object.FindObjectOfType<ItemRecommendPanel>() == null));
            }
            finally
            {
                // Only this popup's window is closed here, as the test doesn't open afmenu.
                AFUIManager.GetInstance().Close("itemrecommendpanel");
            }
        }
    }

    [Fact]
    public void Once_the_game_is_entered_a_soul_stone_s_tip_shows_its_property_and_what_devouring_it_gives()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(130102, "2级攻击魂石", $"mDesp:{string.Empty}");
            // Entering a map loads the tables, which the wait on InterGemDef.IsLoaded checks.
            loopback.Send(WorldTests.Message(Cmd_s2c.cResEnterMap, 100));   // the game entered: the tables are read
            Assert.True(GameFixture.FramesUntil(() => InterMsg.InterGemDef.IsLoaded));
            ItemTipPanel tip = ItemTipPanel.Instance;
            // The tip is built from the item id alone, with no item object.
            tip.Init(null, 130102);
            // The property line is built with EquipProperty's own ToString, so it keeps whatever
            // format that class writes.
            Assert.StartsWith(new EquipProperty("攻击", 10, 20).ToString(), tip.propTip.introduce.text);   // level 2: 10-20
            Assert.Contains("吞噬可获得[00ff00]30[-]点攻击魂石经验", tip.propTip.introduce.text);
            // The tip is closed by hand, as no afmenu was opened.
            tip.CloseTip();
        }
    }

    [Fact]
    public void The_server_s_suit_marks_show_on_the_paper_doll_and_a_pressed_mark_describes_its_set()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            try
            {
                DownController.Instance.OnBeiBao();   // the bottom menu's 背包
                PlayEquipmentPanel doll = null;
                Assert.True(GameFixture.FramesUntil(() => (doll = UnityEngine.Object.FindObjectOfType<PlayEquipmentPanel>()) != null));
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifySuitSetSign, 20300));   // the saint set, god level 3
                // The one server value names the two marks "200" and "3".
                Assert.True(GameFixture.FramesUntil(() => doll.suitMark1.name == "200" && doll.suitMark2.name == "3"));
                ShowSuitAttribute mark = doll.suitMark1.GetComponent<ShowSuitAttribute>();
                mark.SendMessage("OnPress", true);
                // Pressing a mark shows its description, whose text starts with the set's name and
                // its activated tag.
                Assert.True(mark.mDesp.activeSelf);
                Assert.StartsWith("圣者套装  [00ff00][已激活]\n", mark.mDespContent.text);
                doll.suitMark2.SendMessage("OnPress", true);
                Assert.StartsWith("神装三阶", doll.suitMark2.GetComponent<ShowSuitAttribute>().mDespContent.text);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_bag_s_paper_doll_shows_the_worn_equipment_in_their_slots_and_a_slot_s_tip_takes_it_off()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            loopback.SendItemDef(20002, "木剑", $"mDesp:{string.Empty}");
            loopback.SendItemDef(30001, "布衣", $"mDesp:{string.Empty}");
            loopback.SendItem(-4, 20002);   // the weapon
            loopback.SendItem(-6, 30001);   // the clothing
            try
            {
                DownController.Instance.OnBeiBao();   // the bottom menu's 背包
                PlayEquipmentPanel doll = null;
                Assert.True(GameFixture.FramesUntil(() => (doll = UnityEngine.Object.FindObjectOfType<PlayEquipmentPanel>()) != null));
                GameFixture.Frames(1);
                // Each paper doll slot holds the worn position it shows; the empty hat slot holds
                // 0.
                Assert.Equal((-4, -6, 0), (doll.WeaponIcon.buttonPos, doll.ClothingIcon.buttonPos, doll.HatIcon.buttonPos));

                // A frame passes after the click so that the tip is built before its button is
                // looked up.
                doll.WeaponIcon.SendMessage("OnClick");   // a touch on the worn weapon
                GameFixture.Frames(1);
                ItemTipPanel.Instance.ButtonArr.Find(b => b.name.EndsWith("_ResurrectionButton")).SendMessage("OnClick");
                // Taking off sends the worn weapon's position, -4.
                Assert.Equal(-4, loopback.Next(InterMsg.MsgID.MSG_UNDRESS_ITEM).readInt());
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_soul_stone_panel_asks_the_worn_weapon_s_stones_lists_the_bag_s_and_insets_the_chosen_one_there()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItemDef(130101, "1级攻击魂石");
            loopback.SendItem(-4, 20002);   // the weapon
            loopback.SendItem(5, 130101, 1);
            try
            {
                DownController.Instance.OnJueSe();   // the bottom menu's 角色, then its bar's 魂石
                GameFixture.TouchBar("魂石");
                int id;
                // The soul stone tab first asks the worn weapon's stones, C_S_Gem_Stone_Exp for
                // -4, then C_S_Gem_Stone.
                Assert.Equal(-4, Global.ProtoDeserialize<GemStoneMsg.Msg_C_S_Gem_Stone_Pos_Exp>(loopback.ReadLua("GemStone", out id)).nPos);   // the weapon's stones
                Assert.Equal(SubMsgType.C_S_Gem_Stone_Exp, id);
                loopback.ReadLua("GemStone", out id);
                Assert.Equal(SubMsgType.C_S_Gem_Stone, id);   // the panel's base info
                GemUIPanel panel = UnityEngine.Object.FindObjectOfType<GemUIPanel>();
                // Of the bag's slots only one holds an item, the stone at 5.
                Assert.Equal(5, panel.m_packsackRoot.GetComponentsInChildren<CommonItemPro>().Single(i => i.Item != null).Item.mPosition);

                panel.OnGemInsetClick(100);
                panel.m_go_dialog.SelectGem(5);
                panel.m_go_dialog.Confirm();
                var inset = Global.ProtoDeserialize<GemStoneMsg.Msg_C_S_Gem_Stone_Set>(loopback.ReadLua("GemStone", out id));
                // The 100 passed to OnGemInsetClick comes back as nType, with the weapon at -4 and
                // the stone at 5.
                Assert.Equal((SubMsgType.C_S_Gem_Stone_Set, -4, 100, 5), (id, inset.nPosSet, inset.nType, inset.nPos));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
