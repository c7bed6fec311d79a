using System;
using System.Collections.Generic;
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
            string alert = null;
            Action<object> onAlert = p => alert = (string)p;
            MsgDispatch.AddListener(LocalMsgType.SHOWALERT, onAlert);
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
                Assert.Equal("材料不足", alert);
                Assert.True(loopback.Silent());
            }
            finally
            {
                MsgDispatch.RemoveListener(LocalMsgType.SHOWALERT, onAlert);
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
            ConfirmWindowParam confirm = null;
            Action<object> onConfirm = p => confirm = (ConfirmWindowParam)p;
            MsgDispatch.AddListener(LocalMsgType.PUBCONFIRMWINDOWS, onConfirm);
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
                Assert.True(GameFixture.FramesUntil(() => confirm != null));
                confirm.clickbutton(true);
                InterMsg.ByteArray sent = loopback.Next(InterMsg.MsgID.MSG_DESTROY_ITEM);
                Assert.Equal((0, 1001), (sent.readInt(), sent.readInt()));

                confirm = null;
                bag.showPanel(Array.Find(shown, s => s.it.mPosition == 1).gameObject);
                GameFixture.Frames(1);
                tip.ButtonArr.Find(b => b.name.EndsWith("_DiscardButton")).SendMessage("OnClick");
                Assert.True(GameFixture.FramesUntil(() => confirm != null));
                confirm.clickbutton(true);
                sent = loopback.Next(InterMsg.MsgID.MSG_DROP_ITEM);
                Assert.Equal((1, 20002), (sent.readInt(), sent.readInt()));

                bag.Arrange();
                Assert.Equal(0, loopback.Next(InterMsg.MsgID.MSG_BAG_SORT).readInt());
            }
            finally
            {
                MsgDispatch.RemoveListener(LocalMsgType.PUBCONFIRMWINDOWS, onConfirm);
                items.Clear();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
