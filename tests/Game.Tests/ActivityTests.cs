/*
 * Drives the activity, recharge and VIP windows end to end against a LoopbackClient. Each test
 * loads the scene, opens a window from the minimap, the bottom menu or a server message, and feeds
 * it server replies through SendLua or Send. It then reads back the requests the window writes
 * with ReadLua or Next and asserts their ids and fields. GameFixture advances frames until the UI
 * shows what a reply carried, and Heard objects capture local alerts and confirm windows so a test
 * can read or answer them. In finally blocks each test disposes its listeners and closes its
 * window, so a failed assertion does not leave them open for the next test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The activity panels as the server's lua replies fill them.</summary>
public class ActivityTests
{
    /// <summary>
    /// Builds a carnival task in a given award state with 3 needed; state 0 has 1 of them and any
    /// other state has all 3, so only a state-0 row reads 1/3.
    /// </summary>
    static Qrkh.sTaskInfo Task(int id, string name, int state)
    {
        return new Qrkh.sTaskInfo { nTaskId = id, strTaskName = name, nAwardGet = state, nNeedNum = 3, nHaveNum = state == 0 ? 1 : 3, nItemId = 5001, nCound = 2 };
    }

    /// <summary>
    /// Three tasks reach the 七日狂欢 panel in award states 0, 1 and 2; the rows are reordered and
    /// labelled by state, and claiming a ready task sends its id.
    /// </summary>
    [Fact]
    public void The_carnival_tasks_come_from_the_server_taken_first_and_a_task_to_take_claims_its_award()
    {
        GameFixture.Scene();
        // Closing afmenu before anything opens keeps a window left by an earlier test out of the
        // type lookups; the finally closes it again even when an assertion throws.
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Global.uiMsgReceive.littleMap.Click7DayActivityButton();   // the minimap's 七日狂欢
                QiRiKuangHuang panel = null;
                // The panel is looked up by type on each frame until it exists; its taskGrid later
                // receives one SevenDayCzObj row per task the server sends.
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<QiRiKuangHuang>()) != null));
                var info = new Qrkh.Msg_S_C_Class_Info();
                info.TaskAllList.Add(Task(11, "Kill 3", 0));
                info.TaskAllList.Add(Task(12, "Level 30", 1));
                info.TaskAllList.Add(Task(13, "Join a guild", 2));
                // The tasks are sent in the order 11, 12, 13 under lua ids 10040 and 3; the rows
                // below come back in a different order.
                loopback.SendLua(10040, 3, info);
                SevenDayCzObj[] rows = null;
                // Passing true to GetComponentsInChildren also counts inactive rows, so the wait
                // ends once all three rows exist even if some are hidden.
                Assert.True(GameFixture.FramesUntil(() => (rows = panel.taskGrid.GetComponentsInChildren<SevenDayCzObj>(true)).Length == 3));
                // Task 12, in state 1, sorts first; 11 and 13 keep their sent order after it. The
                // labels show that 1 reads as taken, 0 as not reached and 2 as ready to claim.
                Assert.Equal(new[] { "Level 30", "Kill 3", "Join a guild" }, rows.Select(r => r.taskName.text));
                Assert.Equal(new[] { "已领取", "未达成", "领取" }, rows.Select(r => r.getButtonLabel.text));
                // rows[1] is task 11 in state 0, so the helper's 1 of 3 needed shows as 1/3.
                Assert.Equal("1/3", rows[1].progress.text);

                // rows[2] is task 13, the row whose label offers the claim.
                rows[2].GetClick();
                string system;
                int id;
                System.IO.Stream body;
                // Each pass reads one lua request and keeps its system, id and body; only the
                // first request with id 103 ends the loop.
                do
                {
                    body = loopback.ReadLua(out system, out id);   // after the panel's opening requests (100, 104...)
                }
                while (id != 103);
                // The claim goes to system qrkh and carries the clicked task's own id 13 as
                // nTypeId, not its row position.
                Assert.Equal(("qrkh", 13), (system, Global.ProtoDeserialize<Qrkh.Msg_C_S_Give_Award>(body).nTypeId));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The 超级投资 fund fills from a seven-day view. Buying goes through platform payment, which fails
    /// with an alert and sends nothing; the first day can still be claimed.
    /// </summary>
    [Fact]
    public void The_investment_fund_shows_the_server_s_days_and_price_and_buying_it_asks_the_platform_which_leaves_it_unpaid()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // Created before the buy click that raises the alert, and disposed in finally even
            // when an assertion fails.
            var alert = new Heard<string>(LocalMsgType.SHOWALERT);
            // Item 6001 is defined before the view arrives, so every day's reward item has a name
            // to show.
            loopback.SendItemDef(6001, "元宝");
            try
            {
                Global.uiMsgReceive.littleMap.ClickServerOpenFundButton();   // the minimap's 超级投资
                int id;
                // ReadLua with a system name returns the next request for that system, with its id
                // in the out parameter.
                loopback.ReadLua("OpenServerFundation", out id);
                Assert.Equal(200, id);   // the fund's view
                // nNeedPay 98 becomes the buy label ￥98, which the wait below checks to confirm
                // the view was applied.
                var view = new OpenServerFundation.Msg_S_C_OpenServerFundation_View { nNeedPay = 98, strBtn = "D", nRemainTime = 3600 };
                for (int day = 1; day <= 7; day++)
                {
                    // Day one is sent as E and the other days as D; the asserts below show E as 领取
                    // and D as 未达成. Day n rewards 100 × n of item 6001, e.g. 300 on day three.
                    var row = new OpenServerFundation.sLimitRewardsList { accu_days = day, strBtn = day == 1 ? "E" : "D" };
                    row.listItem.Add(new OpenServerFundation.sItemList { nId = 6001, nNum = 100 * day });
                    view.listLimit.Add(row);
                }
                loopback.SendLua(10042, 11, view);
                ServerOpenFundSystem fund = Object.FindObjectOfType<ServerOpenFundSystem>();
                Assert.True(GameFixture.FramesUntil(() => fund.Btn_BuyLabel.text == "￥98"));
                // The rows are read after the price shows, so they already hold the view's days;
                // Take(2) checks one row of each state.
                ServerOpenFundSystemItem[] days = fund.ItemPartent.GetComponentsInChildren<ServerOpenFundSystemItem>();
                Assert.Equal(new[] { "领取", "未达成" }, days.Take(2).Select(d => d.Btn_GetLabel.text));

                fund.Btn_BuyClick();   // the platform's payment: the stand-in never pays
                GameFixture.Frames(1);
                Assert.Equal("支付未完成", alert.Last);
                // Silent holds only if the failed payment wrote nothing to the server.
                Assert.True(loopback.Silent());
                days[0].Btn_GetClick();   // the first day's reward
                // nIndex is the day's one-based number, so the first row claims index 1.
                Assert.Equal(1, Global.ProtoDeserialize<OpenServerFundation.Msg_C_S_OpenServerFundation_GetRewards>(loopback.ReadLua("OpenServerFundation", out id)).nIndex);
            }
            finally
            {
                alert.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// A VIP-one player's bag recycling raises a confirm window. Choosing VIP two asks for the VIP
    /// info, the page draws a button per level, and claiming sends the level's gift request.
    /// </summary>
    [Fact]
    public void The_bag_s_recycling_below_vip_two_offers_the_vip_page_which_lists_the_levels_and_claims_the_level_s_gift()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(6001, "金创药");
            // vip: 1 keeps the player below VIP two, which is what makes recycling post a confirm
            // window instead of going ahead.
            loopback.SendCharacter("Hero", vip: 1);
            // Captures the confirm window's parameters; clickbutton on them answers the window as
            // the matching button would.
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                DownController.Instance.OnBeiBao();   // the bottom menu's 背包
                Equip bag = null;
                Assert.True(GameFixture.FramesUntil(() => (bag = Object.FindObjectOfType<Equip>()) != null));
                bag.GoToGoodsRecycleNpc();
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                confirm.Last.clickbutton(false);   // 开通VIP2
                // The request carries the player's current level 1 in nVipLevel under id 100.
                var ask = Global.ProtoDeserialize<VipPackageMsg.Msg_C_S_Vip_Info>(loopback.ReadLua("Vip_System", out int id));
                Assert.Equal((100, 1), (id, ask.nVipLevel));

                // nMaxLevel 3 sets how many level buttons the page draws; nNowVipLevel 1 is the
                // level the page shows and the gift request below names.
                var info = new VipPackageMsg.Msg_S_C_Vip_Info { nMaxLevel = 3, nNowVipLevel = 1, nSumPay = 30, nNextNeedPay = 100, strDepict = "经验加成", nAwardStatus = 1, nParam1 = 1, nReqVipLevel = 1 };
                info.AwardItemList.Add(new VipPackageMsg.sAwardItemInfo { nItemId = 6001, nItemCount = 2 });
                loopback.SendLua(10025, 1, info);
                VIPSystemPanel page = null;
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<VIPSystemPanel>()) != null && page.Btn_VIPLVSPartent.childCount == 4));   // levels 0 to 3
                // VIPLevel shows nNowVipLevel as text.
                Assert.Equal("1", page.VIPLevel.text);
                page.BtnAwardGetClick();
                var claim = Global.ProtoDeserialize<VipPackageMsg.Msg_C_S_Give_Award>(loopback.ReadLua("Vip_System", out id));
                // The gift claim uses id 101 and names the current level 1.
                Assert.Equal((101, 1), (id, claim.nVipLevel));
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// An owner-info message from the server opens the 全民红包 panel on its own, with no request
    /// first; opening the packet sends a request naming the packet's type.
    /// </summary>
    [Fact]
    public void A_red_packet_the_server_hands_out_opens_its_window_with_its_owner_and_opening_it_asks_for_it()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // nType 3 is the value the open request below echoes back.
                loopback.SendLua(10045, 6, new QMRedPacketMsg.Msg_S2C_RedPacket_Owner_Info { nType = 3, strPlayerName = "S1-Ann_恭喜发财", nJob = 101, nGender = 200 });
                QuanMinHongBaoPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<QuanMinHongBaoPanel>()) != null));
                // The name S1-Ann_恭喜发财 is split: the part between the dash and the underscore,
                // Ann, becomes the name, and the part after the underscore becomes the title. Job
                // 101 with gender 200 picks the icon MaleMaster, which is readable because
                // tk2dSprite keeps the last name set through SetSprite.
                Assert.Equal(("Ann", "恭喜发财", "MaleMaster"), (panel.Title_NameLabel.text, panel.TitleLabel.text, panel.Title_Ico.spriteName));
                while (!loopback.Silent()) loopback.Read();
                // The drain above reads every request already queued, so the next ReadLua sees the
                // open request rather than an earlier one.
                panel.BtnOpenClick();
                var open = Global.ProtoDeserialize<QMRedPacketMsg.Msg_C2S_QMRedPacket_Type_Info>(loopback.ReadLua("qm_red_packet", out int id));
                Assert.Equal((104, 3), (id, open.nType));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The server's VIP expiry window renews only once the player has enough ingots; a shortage
    /// only raises an alert, and a renewal sends the pay message and closes the window.
    /// </summary>
    [Fact]
    public void The_vip_expiry_alert_renews_only_with_the_ingots_and_closes()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            var alert = new Heard<string>(LocalMsgType.SHOWALERT);
            // The first renew click below must fail, since 30 ingots is half the price.
            loopback.SendMoney(0, 30);
            try
            {
                // WorldTests.Message builds a raw server message; window id 220 is carried as its
                // argument.
                loopback.Send(WorldTests.Message(Req.REQ_NOTIFY_EVERYDAY_WINDOW_ID, 220));   // the server's VIP expiry window
                VIPAlert window = null;
                Assert.True(GameFixture.FramesUntil(() => (window = Object.FindObjectOfType<VIPAlert>()) != null));
                // The renew button is the child named xufei; SendMessage("OnClick") calls the
                // handler on its components the way a UI click would.
                Transform renew = window.transform.Find("xufei");
                renew.SendMessage("OnClick");   // 30 of the 60 ingots
                Assert.True(GameFixture.FramesUntil(() => alert.Last != null));
                // The shortage raises an alert and writes nothing to the server.
                Assert.True(loopback.Silent());
                loopback.SendMoney(0, 60);
                renew.SendMessage("OnClick");
                // With 60 ingots the renewal sends MSG_VIP_TOPAY whose first int is 0, and the
                // window then closes itself.
                Assert.Equal(0, loopback.Next(InterMsg.MsgID.MSG_VIP_TOPAY).readInt());
                Assert.True(GameFixture.FramesUntil(() => Object.FindObjectOfType<VIPAlert>() == null));
            }
            finally
            {
                alert.Dispose();
                // The expiry window is its own window, so it is closed by its own name rather than
                // as afmenu.
                AFUIManager.GetInstance().Close("vipalertpanel");
            }
        }
    }

    /// <summary>
    /// The minimap's exp refining asks for an offer, shows its cost, level and uses left, and after
    /// confirmation sends the buy request.
    /// </summary>
    [Fact]
    public void The_minimap_s_exp_refining_shows_the_server_s_offer_and_buys_it_once_confirmed_with_the_ingots()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            loopback.SendMoney(0, 100);
            try
            {
                Global.uiMsgReceive.littleMap.ClickExpRefine();
                loopback.ReadLua("ExpRef", out int id);
                Assert.Equal(100, id);
                // The offer costs 20 ingots, well within the 100 sent above; nVcoin, nNewLevel and
                // nCount reach the labels as plain text.
                loopback.SendLua(10049, 100, new ExpRef.Msg_S_C_Exp_Ref_View { nVcoin = 20, nExp = 5000, nNewLevel = 31, nCount = 2, nLeftTime = 600 });
                ExpRefineUIPanel panel = null;
                // Waiting until the uses-left label reads 2 confirms the view was applied before
                // the other labels are checked.
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<ExpRefineUIPanel>()) != null && panel.m_lbl_todayResidue.text == "2"));
                Assert.Equal(("20", "31"), (panel.m_lbl_refineRequired.text, panel.m_lbl_refineLevelUp.text));
                // The refine button's onClick is a list of EventDelegates; Execute runs them all,
                // as a click would.
                EventDelegate.Execute(panel.m_btn_refine.onClick);
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                // Choosing true accepts the purchase, after which the panel sends the buy request
                // with id 101.
                confirm.Last.clickbutton(true);
                loopback.ReadLua("ExpRef", out id);
                Assert.Equal(101, id);
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("exprefineuipanel");
            }
        }
    }

    /// <summary>
    /// The first-recharge page opens on the first day not yet taken, shows that day's rewards, and
    /// CZ claims it.
    /// </summary>
    [Fact]
    public void The_minimap_s_first_recharge_shows_the_first_day_not_taken_and_claims_it_or_offers_the_recharge()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(6001, "金创药");
            try
            {
                Global.uiMsgReceive.littleMap.ClickFirstRechargeButton();
                loopback.ReadLua("FirstPay", out int id);
                Assert.Equal(200, id);
                var view = new FirstPay.Msg_S_C_FirstPay_View();
                foreach (string state in new[] { "O", "E", "D" })   // day one taken, day two to take, day three to recharge for
                {
                    var day = new FirstPay.sLimitRewardsList { strBtn = state };
                    day.listItem.Add(new FirstPay.sItemList { nId = 6001, nNum = 2 });
                    view.listLimit.Add(day);
                }
                // The view goes out under the GIFT operation's id, cast to int, with lua id 11.
                loopback.SendLua((int)OPERATION_ACTION.GIFT, 11, view);
                ShouChong page = null;
                // The page settles on day two, the first E after the O: its button reads 领取奖励 and
                // its second background shows button_charge_1.
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<ShouChong>()) != null && page.buttonLable.text == "领取奖励"));
                Assert.Equal("button_charge_1", page.LQButtonBG[1].spriteName);
                // Day two has one reward item, so exactly one EquipSpr is drawn.
                Assert.Single(page.Item.GetComponentsInChildren<EquipSpr>());
                page.CZ();
                var claim = Global.ProtoDeserialize<FirstPay.Msg_C_S_FirstPay_GetRewards>(loopback.ReadLua("FirstPay", out id));
                // CZ on a claimable day claims it: id 201 with the one-based day 2 in nIndex.
                Assert.Equal((201, 2), (id, claim.nIndex));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The recharge page shows the VIP progress from the server and eight price tiles; paying
    /// through a tile ends in the payment-failed alert.
    /// </summary>
    [Fact]
    public void The_minimap_s_recharge_shows_the_vip_progress_and_the_price_tiles_and_a_tile_asks_the_platform_which_leaves_it_unpaid()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            var alert = new Heard<string>(LocalMsgType.SHOWALERT);
            try
            {
                Global.uiMsgReceive.littleMap.Activity_CZHL();
                loopback.ReadLua("Vip_System", out int id);
                Assert.Equal(100, id);   // the player's VIP progress
                // A sum of 500 toward the next level's 1000 shows as 500/1000; the left number is
                // the current level 1 and the right is the next level, 2.
                loopback.SendLua(10025, 1, new VipPackageMsg.Msg_S_C_Vip_Info { nMaxLevel = 10, nNowVipLevel = 1, nSumPay = 500, nNextNeedPay = 1000 });
                ChongZhi page = null;
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<ChongZhi>()) != null && page.DuiHuanLvLabel.text == "500/1000"));
                Assert.Equal(("1", "2"), (page.leftVIPNum.text, page.rightVIPNum.text));
                // The reply carries no tiles, yet eight appear; the test waits for all of them
                // before picking one.
                Assert.True(GameFixture.FramesUntil(() => page.RightPanel.GetComponentsInChildren<CZPrefab>().Length == 8));
                CZPrefab tile = page.RightPanel.GetComponentsInChildren<CZPrefab>()[2];
                // The third tile shows 1200 ingots and a first-recharge bonus of the same 1200,
                // wrapped in green colour markup.
                Assert.Equal(("1200", "首充另赠 [00ff00]1200[-] 元宝"), (tile.mYuanBaoLabel.text, tile.mMoreLabel.text));
                tile.ChongZhi_Click();   // the platform's payment: the stand-in never pays
                GameFixture.Frames(1);
                Assert.Equal("支付未完成", alert.Last);
            }
            finally
            {
                alert.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// On the map, a player at VIP level 0 is offered VIP; buying needs 680 ingots, so 679 only
    /// shows a shortage notice, and 680 sends the purchase and hides the tip.
    /// </summary>
    [Fact]
    public void The_vip_welfare_offers_the_vip_to_a_player_without_it_and_buys_it_only_with_the_ingots()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                WorldTests.EnterMap(loopback);   // in the game: its VIP time counts from there
                // The player must be on the map, with DisplayMap.mTarget set, before the welfare
                // menu opens.
                Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null, 20));
                loopback.SendMoney(0, 679);
                // FullShieldWindowMsg opens afmenu straight on the VIP福利 tab.
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("VIP福利"));
                loopback.Next(16262);   // the player's VIP time
                // VIP level 0 marks the player as without VIP, so the page's button reads 立即购买.
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyVipLevel, 0));
                VIP page = null;
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<VIP>()) != null && page.mButtonFont.text == "立即购买"));
                page.mButtonFun.SendMessage("OnClick");
                // The first click only opens the tip with the price of 68; nothing is sent until
                // SureButton is clicked.
                Assert.True(page.TipPanel.activeSelf);
                Assert.Equal("仅需 [00ff00]68[-] 元即可享有尊贵VIP特权!", page.TipLabel.text);
                while (!loopback.Silent()) loopback.Read();   // the map's own requests
                page.SureButton.SendMessage("OnClick");
                // With 679 ingots, one short of the 680 that succeeds below, the tip turns into a
                // shortage notice and SureButton's functionName is rebound to Open_BMP.
                Assert.Equal(("亲!元宝不足啦，赶紧去充值吧!", "Open_BMP"), (page.TipLabel.text, page.SureButton.functionName));
                Assert.True(loopback.Silent());

                // 680 is enough to buy, while 679 above was not.
                loopback.SendMoney(0, 680);
                page.mButtonFun.SendMessage("OnClick");
                page.SureButton.SendMessage("OnClick");
                Assert.Equal(0, loopback.Next(16269).readInt());   // the VIP bought
                // A successful purchase hides the tip panel.
                Assert.False(page.TipPanel.activeSelf);
                // Leaving the map returns the world to no map for later tests; on an earlier
                // failure this line is skipped.
                WorldTests.LeaveMap();
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// Enabled windows decide which offer the gift-pack icon opens. It is 至尊会员 while 18114 is
    /// enabled, then 成长基金, whose plans can be bought, and finally 升级必备's item list.
    /// </summary>
    [Fact]
    public void The_gift_pack_icon_opens_the_first_offer_the_server_enables_the_growth_fund_buys_its_plans_and_a_gift_pack_lists_its_items()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // The message lists window ids 18114 and 18116 after its leading numbers.
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyEnableWindow, 1, 2, 0, 18114, 18116));   // 至尊会员 and 成长基金
                // mEnable_Window gains the windownid key, which holds the enabled ids as a
                // List<int>.
                Assert.True(GameFixture.FramesUntil(() => Global.mInterClient.mEnable_Window.ContainsKey("windownid")));
                Global.uiMsgReceive.littleMap.Activity_THLB();
                // The icon asks for the chosen offer's key through MSG_ICON_TALK;
                // LoopbackClient.Text reads the message's next string.
                Assert.Equal("svip", LoopbackClient.Text(loopback.Next(InterMsg.MsgID.MSG_ICON_TALK)));
                // After the # the gift list holds comma-separated id x count entries; two entries
                // draw two SevenDayItem.
                loopback.Send(WorldTests.Message(Cmd_s2c.cShowGiftList, 1, "98#40001x1,40002x2", 0));
                ZZHY offer = AfWindowMgr.Instance.curWindow.GetComponentInChildren<ZZHY>();
                Assert.True(GameFixture.FramesUntil(() => offer.Item.GetComponentsInChildren<SevenDayItem>().Length == 2));
                AFUIManager.GetInstance().Close("afmenu");

                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyEnableWindow, 0, 1, 0, 18114));   // 至尊会员 no longer
                // A message led by 0 removes the ids it lists; 18116 stays, so the foundation now
                // comes first.
                Assert.True(GameFixture.FramesUntil(() => !((List<int>)Global.mInterClient.mEnable_Window["windownid"]).Contains(18114)));
                Global.uiMsgReceive.littleMap.Activity_THLB();
                Assert.Equal("foundation", LoopbackClient.Text(loopback.Next(InterMsg.MsgID.MSG_ICON_TALK)));
                // Each plan reads state_price_return_key, with # between plans; the asserts show E
                // as buyable and D as bought.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, (int)NpcBanner.jiJinPingTaiGuanLi, 0, "E_98_980_a#D_198_2970_b#E_298_5960_c?"));
                JiJin fund = AfWindowMgr.Instance.curWindow.GetComponentInChildren<JiJin>();
                // mLab[8] shows the third plan's return over its price: 5960 / 298 = 20, shown as
                // 20倍. The first plan's 980 / 98 would be 10.
                Assert.True(GameFixture.FramesUntil(() => fund.mLab[8].text == "20倍"));
                Assert.Equal((true, false, true), (fund.E[0].activeSelf, fund.E[1].activeSelf, fund.D[1].activeSelf));
                // GouMai3 buys the third plan and sends three strings: foundation, an empty one
                // and the plan key c.
                fund.GouMai3();
                InterMsg.ByteArray buy = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("foundation", "", "c"), (LoopbackClient.Text(buy), LoopbackClient.Text(buy), LoopbackClient.Text(buy)));
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, (int)NpcBanner.jiJinPingTaiGuanLi, 1, "c?"));   // bought
                Assert.True(GameFixture.FramesUntil(() => fund.D[2].activeSelf && !fund.E[2].activeSelf));
                AFUIManager.GetInstance().Close("afmenu");

                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyEnableWindow, 1, 1, 0, 18117));   // only 升级必备
                // A message led by 1 replaces the list, so 18116 is gone and only 18117 is left.
                Assert.True(GameFixture.FramesUntil(() => !((List<int>)Global.mInterClient.mEnable_Window["windownid"]).Contains(18116)));
                Global.uiMsgReceive.littleMap.Activity_THLB();
                Assert.Equal("sjbb", LoopbackClient.Text(loopback.Next(InterMsg.MsgID.MSG_ICON_TALK)));
                // Three entries after the # draw three items.
                loopback.Send(WorldTests.Message(Cmd_s2c.cShowGiftList, 1, "sjbb.jpg#40001x1,40002x2,40003x3", 0));
                LiBaoController pack = AfWindowMgr.Instance.curWindow.GetComponentInChildren<LiBaoController>();
                Assert.True(GameFixture.FramesUntil(() => pack.Item.GetComponentsInChildren<SevenDayItem>().Length == 3));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// 七日目标 asks, in order, for the player's state, the goals' version and then the goals
    /// themselves; the page shows the days, the boxes and the countdown.
    /// </summary>
    [Fact]
    public void The_minimap_s_seven_day_goals_load_the_server_s_goals_newer_than_the_saved_ones_its_days_boxes_and_countdown()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Global.uiMsgReceive.littleMap.OpenSevenDayTarget();
                // asked reads the next icon talk, skips its first two strings and returns the
                // third, the request's code.
                System.Func<string> asked = () => { InterMsg.ByteArray ask = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK); LoopbackClient.Text(ask); LoopbackClient.Text(ask); return LoopbackClient.Text(ask); };
                Assert.Equal("102", asked());   // the player's state
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 35, 0, "1000000_0000_30@2_1#3661?"));   // day one locked, 30 points, the time left
                Assert.Equal("100", asked());   // the goals' version
                // Reply 1 carries the goals' version, 5.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 35, 1, "5?"));
                Assert.Equal("101", asked());   // newer than none saved: the goals
                // The goals arrive as title#days#boxes: days 11 and 12, each with two fields, and
                // two boxes split by @.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 35, 2, "七日目标#11_a_b_12_c_d#50,1@100,2?"));
                SevenDayTarget page = Object.FindObjectOfType<SevenDayTarget>();
                Assert.True(GameFixture.FramesUntil(() => page.mTitleLabel.text == "七日目标"));
                SDTButton[] days = page.mLButtonTran.GetComponentsInChildren<SDTButton>();
                Assert.Equal(new[] { "第1天", "第2天" }, days.Select(d => d.m_lbl_name.text));
                // Day one shows the lock the state reply set for it, and day two shows off.
                Assert.Equal(("button_lock", "button_off"), (days[0].m_spt_bg.spriteName, days[1].m_spt_bg.spriteName));
                Assert.Equal(2, page.mBoxTran.GetComponentsInChildren<SDTButton>().Length);
                // 3661 seconds is 0 days, 1 hour, 1 minute and 1 second; StartsWith leaves the
                // last digit free, since the countdown may tick before the check.
                Assert.StartsWith("[00ff00]活动倒计时: [-][ff0000]0天01:01:0", page.mTimeLabel.text);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The daily recharge shows three pay tiers from the server, the first tier's rewards and its
    /// recharge button, which switches the menu.
    /// </summary>
    [Fact]
    public void The_minimap_s_daily_recharge_shows_the_server_s_three_tiers_the_first_s_rewards_and_its_recharge_button()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendItemDef(6001, "金创药");
                loopback.SendItemDef(6002, "魔法药");
                Global.uiMsgReceive.littleMap.ClickEveryDayRechargeButton();
                loopback.ReadLua("EveryDayPay", out int id);
                Assert.Equal(200, id);
                var view = new EveryDayPay.Msg_S_C_EveryDayPay_View();
                foreach (int size in new[] { 6, 30, 98 })
                {
                    var tier = new EveryDayPay.sLimitRewardsList { nPaySize = size, strBtn = "D" };
                    tier.listItem.Add(new EveryDayPay.sItemList { nId = 6001, nNum = size });
                    view.listLimit.Add(tier);
                }
                // Only the first tier gets a second item, 6002, so it lists two rewards.
                view.listLimit[0].listItem.Add(new EveryDayPay.sItemList { nId = 6002, nNum = 1 });
                loopback.SendLua(10037, 11, view);
                DailyRecharge page = null;
                // JiaZhi[2] shows the third tier's pay size, 98.
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<DailyRecharge>()) != null && page.JiaZhi[2].text == "98"));
                Assert.Equal(2, page.Item.GetComponentsInChildren<RewardItem>().Length);   // the first tier's
                Assert.True(page.CZbutton.activeSelf && !page.tipLB.activeSelf);   // not yet recharged
                page.CZ();
                // CZ switches the open menu to 开服活动.
                Assert.True(GameFixture.FramesUntil(() => AfWindowMgr.Instance.curWindow.curMainMenu == "开服活动"));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// Each new Mrlc view restarts the activity countdown label, and the older count stops writing
    /// to it.
    /// </summary>
    [Fact]
    public void A_daily_recharge_activity_s_countdown_ticks_every_second_and_a_new_view_restarts_it()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            OpenServerAct_PayEveryDay page = null;
            try
            {
                var titles = new OpenServerActPacketMsg.Msg_S_C_Activities_Title();   // the open-server activities: the first opens
                titles.listTitle.Add(new OpenServerActPacketMsg.sTitleInfo { strTitle = "每日累充" });
                loopback.SendLua(10034, 100, titles);
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<OpenServerAct_PayEveryDay>()) != null));
                // 3661 seconds shows as 01时01分01秒, and one second later as 01时01分00秒.
                loopback.SendLua(10034, 1, new OpenServerActPacketMsg.Msg_S_C_Activities_Mrlc_Info { bCountDown = true, strActTime = "3661" });
                Assert.True(GameFixture.FramesUntil(() => page.lb_ActTime.text == "01时01分01秒"));
                Assert.True(GameFixture.FramesUntil(() => page.lb_ActTime.text == "01时01分00秒", 3));

                // A new view of 10 seconds restarts the count; it reads 9 seconds after one tick.
                loopback.SendLua(10034, 1, new OpenServerActPacketMsg.Msg_S_C_Activities_Mrlc_Info { bCountDown = true, strActTime = "10" });
                Assert.True(GameFixture.FramesUntil(() => page.lb_ActTime.text == "00时00分09秒", 3));
                // If the first countdown still ran, it would write 01时00分 values over the new one;
                // the check below holds only while the 10-second count writes alone.
                GameFixture.Frames(8, 0.2f);
                Assert.StartsWith("00时00分0", page.lb_ActTime.text);   // the old countdown no longer writes
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The daily activities list comes from the game's data. Each level label is coloured against
    /// the player's level, and the first activity's count is asked from the server.
    /// </summary>
    [Fact]
    public void The_daily_activities_list_what_the_game_s_data_holds_colour_the_level_and_ask_each_one_s_count()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // Level 30 lies between the two activities' required levels, 20 and 40.
            loopback.SendCharacter("Hero", 30);
            try
            {
                Global.uiMsgReceive.littleMap.Activity_RC();   // the minimap's daily activities
                TaskActivity list = null;
                TaskActivityObj[] rows = null;
                // No server reply fills this list; the wait ends once two rows exist.
                Assert.True(GameFixture.FramesUntil(() => (list = Object.FindObjectOfType<TaskActivity>()) != null
                    && (rows = list.ObjTran.GetComponentsInChildren<TaskActivityObj>()).Length == 2));
                Assert.Equal(new[] { "经验副本", "除魔任务" }, rows.Select(r => r.mTitle.text));
                Assert.Equal(new[] { Color.green, Color.red }, rows.Select(r => r.mLevel.color));   // level 30 of 20 and 40
                // The count request is an icon talk made of three strings.
                InterMsg.ByteArray talk = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("mrhdinfo", "", "102"), (LoopbackClient.Text(talk), LoopbackClient.Text(talk), LoopbackClient.Text(talk)));   // the first one's count
                Assert.Single(list.DownPoints);   // four a page
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
