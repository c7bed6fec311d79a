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
}
