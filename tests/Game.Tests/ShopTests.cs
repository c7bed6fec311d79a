using System;
using UnityEngine;
using Xunit;
using ZalvaNo;

/// <summary>The shops' rows as the shop panels fill them, buying through the "Shop" lua system.</summary>
public class ShopTests
{
    [Fact]
    public void Quick_buy_asks_to_confirm_the_price_and_buys_only_with_the_money_for_it()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.Client.mItemDesp2[5001] = new InterMsg.InterItemDef { mTypeID = 5001, mName = "Potion" };
            loopback.Client.mMainCharacter.mVCoin = 50;
            QuickBuyItem quick = GameFixture.Panel<QuickBuyItem>(q => q.item = GameFixture.Panel<CommonItem>());
            GameObject go = quick.gameObject;
            ConfirmWindowParam confirm = null;
            string alert = null;
            Action<object> onConfirm = p => confirm = (ConfirmWindowParam)p;
            Action<object> onAlert = p => alert = (string)p;
            MsgDispatch.AddListener(LocalMsgType.PUBCONFIRMWINDOWS, onConfirm);
            MsgDispatch.AddListener(LocalMsgType.SHOWALERT, onAlert);
            try
            {
                quick.SetParam(5001, 77, 30, 19008, false, false, "quick-buy-test");
                quick.OnBuyButtonClick();
                GameFixture.Frames(1);
                Assert.Contains("30元宝", confirm.text);
                confirm.clickbutton(true);
                string system;
                int id;
                Shop.Msg_C_S_Shop_Buy buy = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Buy>(loopback.ReadLua(out system, out id));
                Assert.Equal(("Shop", (int)ShopProtocol.C2S_BUY_ITEM, 77, 1), (system, id, buy.nID, buy.nCount));

                // 60 ingots with 50: refused with the currency's name, nothing sent
                quick.SetParam(5001, 78, 60, 19008, false, false, "quick-buy-test");
                quick.OnBuyButtonClick();
                GameFixture.Frames(1);
                confirm.clickbutton(true);
                GameFixture.Frames(1);
                Assert.Equal("您的元宝不足", alert);
                Assert.True(loopback.Silent());
            }
            finally
            {
                MsgDispatch.RemoveListener(LocalMsgType.PUBCONFIRMWINDOWS, onConfirm);
                MsgDispatch.RemoveListener(LocalMsgType.SHOWALERT, onAlert);
                UnityEngine.Object.Destroy(go);
            }
        }
    }
}
