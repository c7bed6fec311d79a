/*
 * Drives each shop screen end to end through a loopback connection: a test opens the screen, reads
 * the request the client sends, answers with a server message built here, and waits frames until
 * the rows appear. It then checks their labels, triggers a buy and decodes what the client sends
 * for it. Lua requests are read as a system name and message id plus a protobuf body, and NPC
 * talks as NPC 9's text through NpcTalk. Most tests close the menu window before starting and
 * again in a finally block, so a window another test left open does not change what opens.
 */
using System.Linq;
using System;
using UnityEngine;
using Xunit;
using ZalvaNo;

/// <summary>The shops' rows as the shop panels fill them, buying through the "Shop" lua system.</summary>
public class ShopTests
{
    /// <summary>
    /// Money of 50 lies between the two goods' prices of 30 and 60, so the first row can be paid
    /// for and the second must be refused.
    /// </summary>
    [Fact]
    public void The_refining_s_quick_buy_lists_the_server_s_goods_asks_to_confirm_the_price_and_buys_only_with_the_money_for_it()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // Item 5001 is defined so the rows can show it, and the 50 sent next is the balance
            // the 60-ingot good is refused against.
            loopback.SendItemDef(5001, "Potion");
            loopback.SendMoney(0, 50);
            // Both listeners record local messages as they are raised, Last being the latest; they
            // are disposed in the finally block even when an assertion fails.
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            var alert = new Heard<string>(LocalMsgType.SHOWALERT);
            try
            {
                DownController.Instance.OnDuanZao();   // the bottom menu's 锻造, whose bar has 精炼
                GameFixture.TouchBar("精炼");
                ForgeSpiritUIPanel spirit = null;
                // The assignment inside the predicate keeps the panel once it exists, since it
                // appears only after later frames.
                Assert.True(GameFixture.FramesUntil(() => (spirit = UnityEngine.Object.FindObjectOfType<ForgeSpiritUIPanel>()) != null));
                // The search includes inactive triggers, and SendMessage("OnClick") runs the
                // button's handler as a touch would.
                System.Array.Find(spirit.GetComponentsInChildren<UIEventTrigger>(true), t => t.name == "BuyGameMoneyButton").SendMessage("OnClick");   // the spirit stones' quick buy
                string system;
                int id;
                // The panel's first request is the shop's goods query of type 10, and the reply
                // sent back offers two goods of the same item that differ in id and price.
                var ask = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Notify_Item>(loopback.ReadLua("Shop", out id));
                Assert.Equal(((int)ShopProtocol.C2S_NOTIFY_ITEM, 10), (id, ask.nType));
                var goods = new Shop.Msg_S_C_Shop_Send_Item();
                goods.itemList.Add(new Shop.sShopItemInfo { nItemID = 5001, nID = 77, nPrice = 30, nCostID = 19008 });
                goods.itemList.Add(new Shop.sShopItemInfo { nItemID = 5001, nID = 78, nPrice = 60, nCostID = 19008 });
                loopback.SendLua(10006, (int)ShopProtocol.S2C_SEND_ITEM, goods);
                QuickBuyItem[] rows = null;
                // The quick-buy panel builds one row per good, so two rows mean the whole reply
                // was listed.
                Assert.True(GameFixture.FramesUntil(() => (rows = QuickBuyMgr.Instance.m_panel.m_root.GetComponentsInChildren<QuickBuyItem>()).Length == 2));

                // Buying raises a confirm window naming the price, 30元宝 for this row.
                rows[0].OnBuyButtonClick();
                GameFixture.Frames(1);
                Assert.Contains("30元宝", confirm.Last.text);
                confirm.Last.clickbutton(true);
                // The buy names the good's own id 77, not the item id 5001, with a count of 1.
                Shop.Msg_C_S_Shop_Buy buy = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Buy>(loopback.ReadLua(out system, out id));
                Assert.Equal(("Shop", (int)ShopProtocol.C2S_BUY_ITEM, 77, 1), (system, id, buy.nID, buy.nCount));

                // 60 ingots with 50: refused with the currency's name, nothing sent
                rows[1].OnBuyButtonClick();
                // One frame lets the second confirm window be raised before its yes is pressed.
                GameFixture.Frames(1);
                confirm.Last.clickbutton(true);
                GameFixture.Frames(1);
                Assert.Equal("您的元宝不足", alert.Last);
                // Silent shows that no message followed the refused buy.
                Assert.True(loopback.Silent());
            }
            finally
            {
                confirm.Dispose();
                alert.Dispose();
                // The quick-buy panel is hidden on its own, apart from the menu window closed
                // next.
                QuickBuyMgr.Instance.m_panel.gameObject.SetActive(false);
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The portable shop's goods query uses type 1, and its buy is sent at once, with no confirm
    /// window.
    /// </summary>
    [Fact]
    public void The_bag_s_portable_shop_asks_for_its_goods_lists_the_reply_and_buys_one_of_a_good()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(5002, "Scroll");
            try
            {
                DownController.Instance.OnBeiBao();   // the bottom menu's 背包
                Equip bag = null;
                Assert.True(GameFixture.FramesUntil(() => (bag = UnityEngine.Object.FindObjectOfType<Equip>()) != null));
                // The panel starts hidden, so OpenPortableShop is what shows it and sends the
                // goods query.
                Assert.False(bag.BagPortableShopPanel.activeSelf);
                bag.OpenPortableShop();
                BagPortableShop shop = bag.BagPortableShopPanel.GetComponent<BagPortableShop>();
                string system;
                int id;
                var ask = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Notify_Item>(loopback.ReadLua("Shop", out id));
                Assert.Equal(((int)ShopProtocol.C2S_NOTIFY_ITEM, 1), (id, ask.nType));

                var goods = new Shop.Msg_S_C_Shop_Send_Item();
                goods.itemList.Add(new Shop.sShopItemInfo { nID = 31, nItemID = 5002, nNum = 5, nPrice = 20, nCostID = 19007 });
                loopback.SendLua((int)LuaModuleID.LUA_MODULE_SHOP_ID, (int)ShopProtocol.S2C_SEND_ITEM, goods);
                BagPortableShopItem[] rows = null;
                // Inactive children are counted too, so the row is found even before it shows.
                Assert.True(GameFixture.FramesUntil(() => (rows = shop.Grid.GetComponentsInChildren<BagPortableShopItem>(true)).Length == 1));
                // The row shows the item's defined name, the price and the number on offer, and
                // its title sprite for this cost kind is "bangjin".
                Assert.Equal(("Scroll", "20", "5", "bangjin"), (rows[0].mItemName.text, rows[0].mItemPrice.text, rows[0].mItemNum.text, rows[0].mTitle.spriteName));
                GameFixture.Frames(5);   // its shine turns every 0.2 s
                Assert.Equal("0001", rows[0].shining.GetComponent<UISprite>().spriteName);

                rows[0].Buy();
                var buy = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Buy>(loopback.ReadLua(out system, out id));
                // As in the quick buy, the request carries the good's id 31 with a count of 1.
                Assert.Equal(((int)ShopProtocol.C2S_BUY_ITEM, 31, 1), (id, buy.nID, buy.nCount));
                bag.ClosePortableShop();
                // Closing hides the shop panel rather than destroying it.
                Assert.False(shop.gameObject.activeSelf);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// Price 20 and four bought lead to the sent text "10001||4": five Plus presses make 5 and a
    /// total of 5 × 20 = 100, and one Minus brings the count back to 4.
    /// </summary>
    [Fact]
    public void An_npc_s_buy_dialog_shows_the_good_and_its_price_counts_up_and_down_and_buys_the_chosen_number()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("toastpanel");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendItemDef(2001, "竹叶青", "mOverLay:3");
                // the campfire NPC's window (it asks for its first page), then its good: its name, currency (ingots), price
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 9u, 3, 0, "2:00,3,x,4?1"));
                // The window first asks for its first page with the text "101".
                Assert.Equal("101", NpcTalk(loopback));
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 9u, 3, 10001, "竹叶青,1,20?"));
                BuyPanel buy = null;
                // The good arrives as name, currency and price; the dialog counts as found only
                // once its name label shows the good.
                Assert.True(GameFixture.FramesUntil(() => (buy = UnityEngine.Object.FindObjectOfType<BuyPanel>()) != null && buy.namelabel.text == "竹叶青"));
                // The price label shows 20, the currency sprite is the ingot one, and the suo
                // object is inactive.
                Assert.Equal(("20", "yuanbao", false), (buy.priceLabel.text, buy.money.spriteName, buy.suo.gameObject.activeSelf));

                for (int i = 0; i < 5; i++) buy.SendMessage("Plus");
                Assert.Equal(("5", "100"), (buy.numLabel.text, buy.totalLabel.text));
                buy.SendMessage("Minus");
                buy.SureButton_Click();
                // The sent text joins the good's id 10001 and the chosen count 4 with two bars.
                Assert.Equal("10001||4", NpcTalk(loopback));
                // A buy closes the dialog.
                Assert.False(buy.gameObject.activeSelf);
            }
            finally
            {
                AFUIManager.GetInstance().Close("toastpanel");
            }
        }
    }

    /// <summary>
    /// The exchange row compares what is had with what a book takes: here 1 of the 2 required.
    /// </summary>
    [Fact]
    public void The_skill_book_shop_asks_for_its_page_lists_the_exchanges_with_what_is_had_and_exchanges_a_book()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // Opening the bookseller's menu alone makes the client ask the BookShop system for
                // page key "1" with message id 100.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResShowNpcTalk, 6u, 0, "书店老板", "要看看技能书吗?"));   // the bookseller opens his menu
                string system;
                int id;
                var ask = Global.ProtoDeserialize<BookShopPacketMsg.Msg_C_S_Book_Bhop_Type>(loopback.ReadLua(out system, out id));
                Assert.Equal(("BookShop", 100, "1"), (system, id, ask.strKey));

                var info = new BookShopPacketMsg.Msg_S_C_Book_Bhop_Info();
                info.listSkillBook.Add(new BookShopPacketMsg.sBookInfo { strSkill = "5001", strName = "6001", nNum = 2, nCount = 1 });
                loopback.SendLua((int)LuaWin.eLuaWindow_WNDShop, (int)SHOP_SYSTEM_STATE.FREEALL_SHOP_SYSTEM_BOOKSTORE_INFO, info);
                BookStoreItem row = null;
                // The row is taken once its required count shows 2, which means the reply's data
                // has been applied to it.
                Assert.True(GameFixture.FramesUntil(() => (row = AfWindowMgr.Instance.curWindow.GetComponentInChildren<BookStoreItem>()) != null && row.requireNum.text == "2"));
                Assert.Single(AfWindowMgr.Instance.curWindow.GetComponentsInChildren<BookStoreItem>());   // the row's template stays out of the list
                Assert.Contains("[FF0000]1", row.currentNum.text);   // one of the two pages it takes
                // The required item's type comes from the reply's strSkill and the target's from
                // strName, both parsed from strings.
                Assert.Equal((5001, 6001), (row.requireItem.TypeId, row.targetItem.TypeId));

                row.SendMessage("OnExchangeClick");
                var exchange = Global.ProtoDeserialize<BookShopPacketMsg.Msg_C_S_Book_Bhop_Dui_Huan>(loopback.ReadLua(out system, out id));
                // The exchange, message 101, sends the same page key with the target book's name
                // as it came in the reply.
                Assert.Equal(("BookShop", 101, "1", "6001"), (system, id, exchange.strKey, exchange.strName));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>What the client next says to NPC 9.</summary>
    static string NpcTalk(LoopbackClient loopback)
    {
        // Reads the next NPC talk the client sends; its first field must be NPC 9's id, and the
        // text after it is returned.
        InterMsg.ByteArray talk = loopback.Next(InterMsg.MsgID.MSG_NPC_TALK);
        Assert.Equal(9u, talk.readUnsignedInt());
        return LoopbackClient.Text(talk);
    }

    /// <summary>
    /// The page request follows the reply of level ranges, and a search sends the same request
    /// again with its text.
    /// </summary>
    [Fact]
    public void The_auction_house_asks_for_its_level_ranges_then_the_first_page_lists_it_buys_a_row_once_confirmed_and_searches()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            loopback.SendMoney(0, 500);
            loopback.SendItemDef(20002, "木剑", "mQuality:1");
            // the server's good of the auction house (17027, kind 2): a 木剑 under the market id 1001
            var good = new System.Collections.Generic.List<object> { 2, 0, 20002 };
            // The good's fields are 28 zeros but for a 1 at index 18, then the market id 1001 as
            // the last field, which keys the client's auction-house item table.
            good.AddRange(Enumerable.Range(0, 28).Select(i => (object)(i == 18 ? 1 : 0)));
            good.AddRange(new object[] { 0L, 0, 0, 1001L });
            loopback.Send(WorldTests.Message(Cmd_s2c.cGoodsInfoChange, good.ToArray()));
            // Waits until the client has filed the good under market id 1001.
            Assert.True(GameFixture.FramesUntil(() => loopback.Client.mMainCharacter.mItemsTypeDic_AuctionHouse.ContainsKey(1001)));
            try
            {
                DownController.Instance.ClickAuctionHouseButton();   // the bottom menu's 拍卖行
                int id;
                // Opening sends two Market notices in this order, type then tips, before any page
                // is asked for.
                loopback.ReadLua("Market", out id);
                Assert.Equal(Market.eNotifyType, id);
                loopback.ReadLua("Market", out id);
                Assert.Equal(Market.eNotifyTips, id);
                var ranges = new MarketMsg.Msg_S2C_Market_Answer_Extra_Info();
                ranges.lvList.Add(new MarketMsg.sMarketLvInfo { nType = 0, strContent = "全部" });
                ranges.lvList.Add(new MarketMsg.sMarketLvInfo { nType = 3, strContent = "50级" });
                loopback.SendLua(WindowID.WINDOW_ID_AUCTIONHOUSE, Market.eAnserType, ranges);
                var ask = Global.ProtoDeserialize<MarketMsg.Msg_C2S_Market_Notify_Main>(loopback.ReadLua("Market", out id));
                Assert.Equal((Market.eNotifyMain, 0, 0, 0, ""), (id, ask.nLevelType, ask.nPage, ask.nPageType, ask.strSearch));

                var page = new MarketMsg.Msg_S2C_Market_Answer_Main { nPage = 0, nPrePageCount = 10, nPageType = 0, strSearch = "" };
                page.marketList.Add(new MarketMsg.sMarketInfo { strMarketID = "1001", nItemID = 20002, strItemName = "木剑", nCount = 1, nPrice = 300, nRemainTime = 7200 });
                loopback.SendLua(WindowID.WINDOW_ID_AUCTIONHOUSE, Market.eAnserMain, page);   // one row: the last page
                AuctionHousePanel_Buy auction = UnityEngine.Object.FindObjectOfType<AuctionHousePanel_Buy>();
                AuctionHousePanel_ItemStruct row = null;
                // The row is found by its name ending in 木剑, since the label can carry text before
                // the name.
                Assert.True(GameFixture.FramesUntil(() => (row = auction.ItemPrefabPartent.GetComponentsInChildren<AuctionHousePanel_ItemStruct>()
                    .FirstOrDefault(r => r.namelabel.text.EndsWith("木剑"))) != null));
                // The remaining 7200 seconds show as 2小时, since 7200 / 3600 = 2 hours.
                Assert.Equal(("300", "2小时"), (row.pricenumlabel.text, row.timehavelabel.text));

                row.Btn_Buy();
                // The confirm window is waited for over frames before its yes is pressed; only
                // then is the buy read.
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                confirm.Last.clickbutton(true);
                var buy = Global.ProtoDeserialize<MarketMsg.Msg_C2S_Market_Notify_Buy>(loopback.ReadLua("Market", out id));
                Assert.Equal((Market.eNotifyBuy, "1001"), (id, buy.strMarketID));

                auction.SerachNameInput.value = "剑";
                auction.Btn_SerachClick();
                ask = Global.ProtoDeserialize<MarketMsg.Msg_C2S_Market_Notify_Main>(loopback.ReadLua("Market", out id));
                // A search resets the request to page 0 and carries the typed text.
                Assert.Equal((Market.eNotifyMain, 0, "剑"), (id, ask.nPage, ask.strSearch));
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The popup prices the missing item from the shop's good of type 1001: two of it at 88 each
    /// cost 176, and the buy names npc 7, page 20, position 3, good 11, type 1001 and count 2.
    /// </summary>
    [Fact]
    public void The_quick_buy_popup_for_a_missing_item_prices_it_from_the_shop_s_goods_and_buys_the_chosen_count()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(1001, "金创药", "mQuality:1");
            // NPC 0's talk type 69 with "1001,1?" makes the popup ask message 13200 for shop page
            // 20.
            loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 69, 0, "1001,1?"));   // the server: 金创药 is missing
            Assert.Equal(20, loopback.Next(13200).readInt());   // the quick-buy shop's goods are asked
            BuyPlugs popup = UnityEngine.Object.FindObjectOfType<BuyPlugs>();
            // the shop's goods: npc, text, page, count, goods: position, good, type, number, price kind, price, old price
            loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcGoodInfo, 7u, "", 20, 1, 3, 11, 1001, 99, 2, 88, 100));
            // Of the good's two prices, the popup shows 88, the price, not the old price of 100.
            Assert.True(GameFixture.FramesUntil(() => popup.mPriceLabel.text == "88"));
            Assert.Equal("金创药不足,在此可直接购买", popup.TipsLabel.text);

            popup.Jia_Click();
            // One Jia_Click raises the count from 1 to 2, so the total is 2 × 88 = 176.
            Assert.Equal("176", popup.mTotalPriceLabel.text);
            popup.Buy_Click();
            InterMsg.ByteArray buy = loopback.Next(InterMsg.MsgID.MSG_NPC_BUY);
            // The buy repeats the good's npc, page, position, good and type, then the chosen count
            // 2.
            Assert.Equal((7u, 20, 3, 11, 1001, 2), (buy.readUnsignedInt(), buy.readInt(), buy.readInt(), buy.readInt(), buy.readInt(), buy.readInt()));
        }
    }
}
