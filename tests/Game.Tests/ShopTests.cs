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

    [Fact]
    public void The_portable_shop_asks_for_its_goods_lists_the_reply_and_buys_one_of_a_good()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.Client.mItemDesp2[5002] = new InterMsg.InterItemDef { mTypeID = 5002, mName = "Scroll" };
            BagPortableShop shop = GameFixture.Panel<BagPortableShop>(s => s.Res_BuyItem = GameFixture.Panel<BagPortableShopItem>().gameObject);
            try
            {
                string system;
                int id;
                var ask = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Notify_Item>(loopback.ReadLua(out system, out id));
                Assert.Equal(("Shop", (int)ShopProtocol.C2S_NOTIFY_ITEM, 1), (system, id, ask.nType));

                var goods = new Shop.Msg_S_C_Shop_Send_Item();
                goods.itemList.Add(new Shop.sShopItemInfo { nID = 31, nItemID = 5002, nNum = 5, nPrice = 20, nCostID = 19007 });
                loopback.SendLua((int)LuaModuleID.LUA_MODULE_SHOP_ID, (int)ShopProtocol.S2C_SEND_ITEM, goods);
                BagPortableShopItem[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = shop.Grid.GetComponentsInChildren<BagPortableShopItem>(true)).Length == 1));
                Assert.Equal(("Scroll", "20", "5", "bangjin"), (rows[0].mItemName.text, rows[0].mItemPrice.text, rows[0].mItemNum.text, rows[0].mTitle.spriteName));

                rows[0].Buy();
                var buy = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Buy>(loopback.ReadLua(out system, out id));
                Assert.Equal(((int)ShopProtocol.C2S_BUY_ITEM, 31, 1), (id, buy.nID, buy.nCount));
            }
            finally
            {
                UnityEngine.Object.Destroy(shop.gameObject);
            }
        }
    }
}
