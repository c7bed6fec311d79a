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
    static List<EquipProperty> Hp(int value)
    {
        return new List<EquipProperty> { new EquipProperty("生命", value, 100) };
    }

    [Fact]
    public void Smart_refining_refines_again_until_the_properties_are_better_and_stops_without_material()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.Client.mMainCharacter.mItems[1] = new InterMsg.InterItem { mTypeID = 6001, mPosition = 0, mZipNum = 3 };
            var go = new GameObject("SmartDialog");
            var dialog = go.AddComponent<ForgeXiLianSmartDialog>();
            dialog.m_equip = go.AddComponent<CommonItem>();
            Resources.BlankArt(dialog);
            Resources.BlankArt(dialog.m_equip);
            var alert = new Heard<string>(LocalMsgType.SHOWALERT);
            try
            {
                dialog.SetItem(new InterMsg.InterItem { mTypeID = 7001, mPosition = -3 });
                dialog.SetMate(new[] { 6001, 2, 6002, 1 });
                dialog.SetBestProps(Hp(90));
                string system;
                int id;

                dialog.StartAutoPray();
                var pray = Global.ProtoDeserialize<Msg_C_S_Pray_Equipt>(loopback.ReadLua(out system, out id));
                Assert.Equal(("PrayEquipt", 101, -3, 1), (system, id, pray.nPos, pray.nType));

                dialog.SetProps(Hp(10), Hp(5));    // worse: again
                Global.ProtoDeserialize<Msg_C_S_Pray_Equipt>(loopback.ReadLua(out system, out id));
                Assert.Equal(101, id);
                dialog.SetProps(Hp(10), Hp(20));   // better: to be saved, no refining
                Assert.True(dialog.NeedAutoSave);
                Assert.True(loopback.Silent());
                dialog.CheckAndSave();
                Global.ProtoDeserialize<Msg_C_S_Pray_Equipt_Arrt_Save>(loopback.ReadLua(out system, out id));
                Assert.Equal(102, id);

                // saved but not the best: on, now with one ordinary material short of two, stopped with the alert
                ((InterMsg.InterItem)loopback.Client.mMainCharacter.mItems[1]).mZipNum = 1;
                dialog.SetCurrentProps(Hp(20));
                dialog.OnSaveResp();
                GameFixture.Frames(1);
                Assert.Equal("材料不足", alert.Last);
                Assert.True(loopback.Silent());
            }
            finally
            {
                alert.Dispose();
                loopback.Client.mMainCharacter.mItems.Remove(1);
                UnityEngine.Object.Destroy(go);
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
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            loopback.Client.mMainCharacter.mName = "Hero";
            var items = loopback.Client.mMainCharacter.mItems;
            loopback.Client.mItemDesp2[1001] = new InterMsg.InterItemDef { mTypeID = 1001, mName = "金创药", mQuality = 1, mOverLay = 20, mDesp = "恢复生命" };
            loopback.Client.mItemDesp2[20002] = new InterMsg.InterItemDef { mTypeID = 20002, mName = "木剑", mQuality = 1 };
            items[0] = new InterMsg.InterItem { mTypeID = 1001, mPosition = 0, mZipNum = 5 };
            items[1] = new InterMsg.InterItem { mTypeID = 20002, mPosition = 1 };
            items[2] = new InterMsg.InterItem { mTypeID = 20002, mPosition = 1005 };   // in the depot
            try
            {
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("背包"));
                Equip bag = null;
                EquipSpr[] shown = null;
                Assert.True(GameFixture.FramesUntil(() => (bag = UnityEngine.Object.FindObjectOfType<Equip>()) != null
                    && (shown = bag.ItemParent.GetComponentsInChildren<EquipSpr>()).Length == 2));
                ItemTipPanel tip = ItemTipPanel.Instance;

                bag.showPanel(Array.Find(shown, s => s.it.mPosition == 0).gameObject);
                GameFixture.Frames(1);
                Assert.Contains(tip.ButtonArr, b => b.name.EndsWith("_DivideButton") && b.gameObject.activeSelf);   // a pile splits
                tip.ButtonArr.Find(b => b.name.EndsWith("_DestroyButton")).SendMessage("OnClick");
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                confirm.Last.clickbutton(true);
                InterMsg.ByteArray sent = loopback.Next(InterMsg.MsgID.MSG_DESTROY_ITEM);
                Assert.Equal((0, 1001), (sent.readInt(), sent.readInt()));

                confirm.Last = null;
                bag.showPanel(Array.Find(shown, s => s.it.mPosition == 1).gameObject);
                GameFixture.Frames(1);
                tip.ButtonArr.Find(b => b.name.EndsWith("_DiscardButton")).SendMessage("OnClick");
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                confirm.Last.clickbutton(true);
                sent = loopback.Next(InterMsg.MsgID.MSG_DROP_ITEM);
                Assert.Equal((1, 20002), (sent.readInt(), sent.readInt()));

                bag.Arrange();
                Assert.Equal(0, loopback.Next(InterMsg.MsgID.MSG_BAG_SORT).readInt());
            }
            finally
            {
                confirm.Dispose();
                items.Clear();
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
            var defs = loopback.Client.mItemDesp2;
            defs[20002] = new InterMsg.InterItemDef { mTypeID = 20002, mName = "木剑", mDecomposeGet = "6001;1" };
            defs[30001] = new InterMsg.InterItemDef { mTypeID = 30001, mName = "布衣", mDecomposeGet = "6001;1|6002;1" };
            defs[6001] = new InterMsg.InterItemDef { mTypeID = 6001, mName = "洗炼石" };
            defs[6002] = new InterMsg.InterItemDef { mTypeID = 6002, mName = "极品洗炼石" };
            var items = loopback.Client.mMainCharacter.mItems;
            items[3] = new InterMsg.InterItem { mTypeID = 20002, mPosition = 3 };
            items[4] = new InterMsg.InterItem { mTypeID = 30001, mPosition = 4 };
            items[-4] = new InterMsg.InterItem { mTypeID = 20002, mPosition = -4 };   // worn
            try
            {
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("装备分解"));
                GameFixture.Frames(1);
                DecomposeUIPanel panel = UnityEngine.Object.FindObjectOfType<DecomposeUIPanel>();
                Transform Child(string name) => panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
                EventDelegate.Execute(Child("PackageButton").GetComponent<UIEventTrigger>().onClick);
                ForgeItem[] bag = Child("ItemRoot").GetComponentsInChildren<ForgeItem>();
                Assert.Equal(new[] { 3, 4 }, bag.Select(b => b.Item.mPosition).OrderBy(p => p));
                foreach (ForgeItem item in bag) item.SendMessage("OnClick");
                Assert.Equal(2, Child("RewardItemRoot").GetComponentsInChildren<CommonItem>().Length);   // the two stones

                EventDelegate.Execute(Child("DecomposeButton").GetComponent<UIButton>().onClick);
                var sent = Global.ProtoDeserialize<ItemCommonMsg.Msg_C_S_Item_Common_Notify_Decompose>(loopback.ReadLua("ItemCommonMsg", out int id));
                Assert.Equal(104, id);
                Assert.Equal(new[] { 3, 4 }, sent.posList.OrderBy(p => p));

                items.Remove(3);
                items.Remove(4);
                loopback.SendLua(10022, 4, new ItemCommonMsg.Msg_C_S_Item_Common_Notify_Decompose());   // done
                Assert.True(GameFixture.FramesUntil(() => Child("DecpItemsRoot").GetComponentsInChildren<CommonItem>().All(c => c.Item == null)));
                Assert.Empty(Child("RewardItemRoot").GetComponentsInChildren<CommonItem>());
            }
            finally
            {
                items.Clear();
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
            var defs = loopback.Client.mItemDesp2;
            defs[1001] = new InterMsg.InterItemDef { mTypeID = 1001, mName = "金创药" };
            defs[1002] = new InterMsg.InterItemDef { mTypeID = 1002, mName = "魔法药" };
            var items = loopback.Client.mMainCharacter.mItems;
            items[6] = new InterMsg.InterItem { mTypeID = 1002, mPosition = 6, mZipNum = 2 };
            try
            {
                // title#text#left_guide,right_guide
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 111, 500, "补给#生命不足#1001_no,1002_no?"));
                ItemRecommendPanel popup = null;
                Assert.True(GameFixture.FramesUntil(() => (popup = UnityEngine.Object.FindObjectOfType<ItemRecommendPanel>()) != null));
                Assert.Equal(("补给", "金创药", "魔法药"), (popup.labelTitle.text, popup.itemNameLeft.text, popup.itemNameRight.text));
                Assert.Equal(("购买并使用", "使用"), (popup.labelActionLeft.text, popup.labelActionRight.text));   // only the second is carried
                Assert.Equal(20, loopback.Next(13200).readInt());   // the first's price is asked of the shop
                // the shop's goods: npc, text, page, count, goods: position, good, type, number, price kind, price, old price
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcGoodInfo, 0u, "", 20, 1, 0, 1, 1001, 99, 2, 88, 100));
                Assert.True(GameFixture.FramesUntil(() => popup.labelCostLeft.text == "88"));

                popup.OnRightAction();
                InterMsg.ByteArray used = loopback.Next(InterMsg.MsgID.MSG_BAG_USE_ITEM);
                Assert.Equal((6, 1002, 1), (used.readInt(), used.readInt(), used.readInt()));
                Assert.True(GameFixture.FramesUntil(() => UnityEngine.Object.FindObjectOfType<ItemRecommendPanel>() == null));
            }
            finally
            {
                items.Clear();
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
            loopback.Client.mItemDesp2[130102] = new InterMsg.InterItemDef { mTypeID = 130102, mName = "2级攻击魂石", mDesp = string.Empty };
            loopback.Send(WorldTests.Message(Cmd_s2c.cResEnterMap, 100));   // the game entered: the tables are read
            Assert.True(GameFixture.FramesUntil(() => InterMsg.InterGemDef.IsLoaded));
            ItemTipPanel tip = ItemTipPanel.Instance;
            tip.Init(null, 130102);
            Assert.StartsWith(new EquipProperty("攻击", 10, 20).ToString(), tip.propTip.introduce.text);   // level 2: 10-20
            Assert.Contains("吞噬可获得[00ff00]30[-]点攻击魂石经验", tip.propTip.introduce.text);
            tip.CloseTip();
        }
    }

    [Fact]
    public void The_bag_s_paper_doll_shows_the_worn_equipment_in_their_slots_and_a_slot_s_tip_takes_it_off()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.Client.mMainCharacter.mName = "Hero";
            loopback.Client.mItemDesp2[20002] = new InterMsg.InterItemDef { mTypeID = 20002, mName = "木剑", mDesp = string.Empty };
            loopback.Client.mItemDesp2[30001] = new InterMsg.InterItemDef { mTypeID = 30001, mName = "布衣", mDesp = string.Empty };
            var items = loopback.Client.mMainCharacter.mItems;
            items[-4] = new InterMsg.InterItem { mTypeID = 20002, mPosition = -4 };   // the weapon
            items[-6] = new InterMsg.InterItem { mTypeID = 30001, mPosition = -6 };   // the clothing
            try
            {
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("背包"));
                PlayEquipmentPanel doll = null;
                Assert.True(GameFixture.FramesUntil(() => (doll = UnityEngine.Object.FindObjectOfType<PlayEquipmentPanel>()) != null));
                GameFixture.Frames(1);
                Assert.Equal((-4, -6, 0), (doll.WeaponIcon.buttonPos, doll.ClothingIcon.buttonPos, doll.HatIcon.buttonPos));

                doll.ShowPanel(doll.WeaponIcon);
                GameFixture.Frames(1);
                ItemTipPanel.Instance.ButtonArr.Find(b => b.name.EndsWith("_ResurrectionButton")).SendMessage("OnClick");
                Assert.Equal(-4, loopback.Next(InterMsg.MsgID.MSG_UNDRESS_ITEM).readInt());
            }
            finally
            {
                items.Clear();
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
            loopback.Client.mItemDesp2[20002] = new InterMsg.InterItemDef { mTypeID = 20002, mName = "木剑" };
            loopback.Client.mItemDesp2[130101] = new InterMsg.InterItemDef { mTypeID = 130101, mName = "1级攻击魂石" };
            var items = loopback.Client.mMainCharacter.mItems;
            items[-4] = new InterMsg.InterItem { mTypeID = 20002, mPosition = -4 };   // the weapon
            items[5] = new InterMsg.InterItem { mTypeID = 130101, mPosition = 5, mZipNum = 1 };
            try
            {
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("魂石"));
                int id;
                Assert.Equal(-4, Global.ProtoDeserialize<GemStoneMsg.Msg_C_S_Gem_Stone_Pos_Exp>(loopback.ReadLua("GemStone", out id)).nPos);   // the weapon's stones
                Assert.Equal(SubMsgType.C_S_Gem_Stone_Exp, id);
                loopback.ReadLua("GemStone", out id);
                Assert.Equal(SubMsgType.C_S_Gem_Stone, id);   // the panel's base info
                GemUIPanel panel = UnityEngine.Object.FindObjectOfType<GemUIPanel>();
                Assert.Equal(5, panel.m_packsackRoot.GetComponentsInChildren<CommonItemPro>().Single(i => i.Item != null).Item.mPosition);

                panel.OnGemInsetClick(100);
                panel.m_go_dialog.SelectGem(5);
                panel.m_go_dialog.Confirm();
                var inset = Global.ProtoDeserialize<GemStoneMsg.Msg_C_S_Gem_Stone_Set>(loopback.ReadLua("GemStone", out id));
                Assert.Equal((SubMsgType.C_S_Gem_Stone_Set, -4, 100, 5), (id, inset.nPosSet, inset.nType, inset.nPos));
            }
            finally
            {
                items.Clear();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
