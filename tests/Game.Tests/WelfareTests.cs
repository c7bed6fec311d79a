/*
 * Drives the welfare tabs end to end through a LoopbackClient, which captures the messages the
 * client sends and injects replies as if from the server. Each test builds the scene, closes the
 * "afmenu" window, opens a tab, reads the request that opening sent, replies with crafted data,
 * then steps frames until the rows are built before reading them. Clicks are then checked by
 * decoding the claim request they send, or by showing that nothing was sent. Shared UI state is
 * closed again in finally blocks; the CD-key test also answers HTTP posts from a local listener
 * and restores Global.server.
 */
using UnityEngine;
using Xunit;

/// <summary>The welfare tabs' rows as their tabs fill them, claiming through the "FuLi" lua system.</summary>
public class WelfareTests
{
    [Fact]
    public void The_minimap_s_sign_in_shows_the_days_from_the_server_claims_the_day_to_take_and_the_total_s_reward()
    {
        // Closing the menu first means the test starts with no window left open by an earlier
        // test.
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // Asks for the sign-in data; the request carries three strings, read back below in
                // order.
                Global.uiMsgReceive.littleMap.Activity_FuLi();
                InterMsg.ByteArray ask = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                // LoopbackClient.Text consumes the next string of the message on each call, and
                // tuple elements are evaluated left to right, so the three calls read the fields
                // in order.
                Assert.Equal(("meiriqiandao", "", "100"), (LoopbackClient.Text(ask), LoopbackClient.Text(ask), LoopbackClient.Text(ask)));
                // two days signed: day one taken, day two to take, day three not yet (double for VIP)
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 43, 0, "x_2#1_0_6001_10_q1_y:2_0_6002_5_q2_k:3_0_6003_1_q3_w_1?"));
                SignIn page = null;
                // FramesUntil steps frames until the condition holds; the assignment inside keeps
                // the found page for the later asserts, and waiting for all three items keeps the
                // test from reading half-built rows.
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<SignIn>()) != null && page.mItemsTran.GetComponentsInChildren<SevenDayItem>().Length == 3));
                SevenDayItem[] days = page.mItemsTran.GetComponentsInChildren<SevenDayItem>();
                Assert.Equal(new[] { "第1天", "第2天", "第3天" }, System.Array.ConvertAll(days, d => d.Day.text));
                // Day one shows its tick, day two does not, and day three shows its double mark.
                Assert.Equal((true, false, true), (days[0].Gou.activeSelf, days[1].Gou.activeSelf, days[2].Double.activeSelf));
                // Calling onClick directly acts as a tap. The claim then sends "q2", the code
                // carried by the second day's segment of the reply above.
                UIEventListener.Get(days[1].gameObject).onClick(days[1].gameObject);   // the day to take
                ask = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("meiriqiandao", "", "q2"), (LoopbackClient.Text(ask), LoopbackClient.Text(ask), LoopbackClient.Text(ask)));

                // A second reply on the same talk carries the total's label and the code "total2"
                // that the claim button must send.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 43, 3, "累计2天#E#total2#6001x1?"));   // the total's reward to take
                Assert.True(GameFixture.FramesUntil(() => page.LQButtonBG.gameObject.activeSelf && page.PercentLabel.text == "累计2天"));
                // Sends the total's code rather than a day's.
                page.LingQu_Click();
                ask = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("meiriqiandao", "", "total2"), (LoopbackClient.Text(ask), LoopbackClient.Text(ask), LoopbackClient.Text(ask)));
            }
            finally
            {
                // Runs even when an assert fails, so later tests do not find the menu open.
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>Opens the minimap's welfare hall and touches a row of its bar.</summary>
    static void Welfare(string row)
    {
        // Callers then read the lua request that touching the row sent.
        Global.uiMsgReceive.littleMap.ClickRewaredHallButton();
        GameFixture.TouchBar(row);
    }

    [Fact]
    public void The_welfare_hall_opens_its_first_row_and_lists_its_rows_the_activity_points_fill_the_boxes_a_box_to_take_is_claimed_and_a_row_flies_to_its_activity()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Global.uiMsgReceive.littleMap.ClickRewaredHallButton();
                // One frame lets the hall open before curWindow is read.
                GameFixture.Frames(1);
                AfWindow hall = AfWindowMgr.Instance.curWindow;
                Assert.Equal("七日登录", hall.curMainMenu);   // the first row, open to all, a plain page
                // Bar returns the hall's row names in display order; all eight rows are expected.
                Assert.Equal(new[] { "七日登录", "签到奖励", "在线奖励", "等级礼包", "超值理财", "活跃度", "离线奖励", "激活码兑换" }, UIManagerTests.Bar(hall));
                // SendMessage("OnClick") runs the button's handler as a tap would.
                hall.GetBtnTransform("活跃度").gameObject.SendMessage("OnClick");
                // ReadLua returns the next lua message of the named system and gives its id.
                loopback.ReadLua("FuLi", out int id);
                Assert.Equal(701, id);   // the activity points
                // 50 points against box thresholds 20, 40, 60, 80 and 100; box 1 has state 2, box
                // 2 state 1, the rest 0.
                var view = new FuLiPackageMsg.Msg_S_C_View_Info { nNowHavePoint = 50 };
                view.ActivityList.Add(new FuLiPackageMsg.sActivityInfo { strName = "击杀BOSS", nHaveCount = 3, nNeedCount = 3, nGivePoint = 10 });
                view.ActivityList.Add(new FuLiPackageMsg.sActivityInfo { strName = "强化装备", nHaveCount = 1, nNeedCount = 5, nGivePoint = 20, nJoinType = 2, strMainTitle = "铁匠" });
                for (int box = 1; box <= 5; box++)
                    view.AwardList.Add(new FuLiPackageMsg.sAwardSendInfo { nBoxId = box, nNeedPoint = 20 * box, nBoxState = box == 1 ? 2 : box == 2 ? 1 : 0, nItemId = 6000 + box });
                loopback.SendLua(10027, 71, view);
                WelfareSystem_ActivityValueSystem page = null;
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<WelfareSystem_ActivityValueSystem>()) != null && page.CurActivityValueLabel.text == "50"));
                // 50 lies halfway between the 40 and 60 thresholds; the 3 compares to three
                // decimal places.
                Assert.Equal(0.445f, page.BoxProgress.fillAmount, 3);   // two boxes passed, half way to the third
                // The second label comes from its 40-point need; box 1 (state 2) shows "bx_ui_6"
                // and box 2 (state 1) shows its get effect.
                Assert.Equal(("40活跃", "bx_ui_6", true), (page.BoxLabels[1].text, page.Boxs[0].spriteName, page.BoxAwardGetEffect[1].activeSelf));
                WelfareSystem_ActivityValueSystem_Item[] rows = page.ItemPartent.GetComponentsInChildren<WelfareSystem_ActivityValueSystem_Item>();
                // "强化装备" (1 of 5) comes before "击杀BOSS" (3 of 3) even though it was added second.
                Assert.Equal(new[] { "强化装备", "击杀BOSS" }, System.Array.ConvertAll(rows, r => r.TitleLabel.text));   // the unfinished first

                // Boxs[1] is box 2, so the claim must carry nBoxId 2 under request 702.
                UIEventListener.Get(page.Boxs[1].gameObject).onClick(page.Boxs[1].gameObject);
                // ReadLua also returns the body, which ProtoDeserialize decodes into the claim.
                var claim = Global.ProtoDeserialize<FuLiPackageMsg.Msg_C_S_Give_Award>(loopback.ReadLua("FuLi", out id));
                Assert.Equal((702, 2), (id, claim.nBoxId));
                loopback.SendLua(10027, 72, new FuLiPackageMsg.Msg_S_C_Award_Success { nBoxId = 2 });
                // The success reply alone turns box 2's sprite to "bx_ui_7".
                Assert.True(GameFixture.FramesUntil(() => page.Boxs[1].spriteName == "bx_ui_7"));

                // rows[0] is "强化装备", whose strMainTitle "铁匠" must come back as the flight's name
                // on the "Common" system.
                rows[0].Btn_GOClick();   // the way there: a flight to it
                Assert.Equal("铁匠", Global.ProtoDeserialize<Common.Msg_C_S_Fly_To>(loopback.ReadLua("Common", out id)).strFlyName);
                Assert.Equal(104, id);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_welfare_hall_s_online_rewards_show_the_server_s_times_and_claim_the_one_reached()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // Defines item 5001 before the rows that list it are built.
            loopback.SendItemDef(5001, "金创药");
            try
            {
                Welfare("在线奖励");
                loopback.ReadLua("FuLi", out int id);
                Assert.Equal(301, id);   // the online rewards
                // 40 online minutes: the 30-minute award carries "E" and the 60-minute one "D".
                var view = new FuLiPackageMsg.Msg_S_C_Online_View { nOnlineTime = 40 };
                foreach (var (minutes, state) in new[] { (30, "E"), (60, "D") })
                {
                    var award = new FuLiPackageMsg.sOnLineAwardsList { nTime = minutes, strBtn = state };
                    award.listItem.Add(new FuLiPackageMsg.sOnLineItemList { nId = 5001, nNum = 1 });
                    view.listLimit.Add(award);
                }
                loopback.SendLua(10027, 31, view);
                WelfareSystem_OnLineSystem_Item[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = Object.FindObjectOfType<WelfareSystem_OnLineSystem>()?.ItemPartent.GetComponentsInChildren<WelfareSystem_OnLineSystem_Item>()) != null && rows.Length == 2));
                // The reached row shows its get button; the unreached one shows the incomplete
                // mark.
                Assert.Equal(("在线30分钟", true, "icon_incomplete"), (rows[0].OnLineTimeLabel.text, rows[0].Btn_AwardGet.activeSelf, rows[1].AwardMark.spriteName));
                rows[1].Btn_AwardGetClick();   // not reached: nothing asked
                // Silent confirms the click sent no message at all.
                Assert.True(loopback.Silent());
                rows[0].Btn_AwardGetClick();
                var claim = Global.ProtoDeserialize<FuLiPackageMsg.Msg_C_S_FuLi_Online_LingQu>(loopback.ReadLua("FuLi", out id));
                // nIndex 0 is the clicked row's place in the list.
                Assert.Equal((302, 0), (id, claim.nIndex));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_welfare_hall_s_fund_shows_its_rewards_by_level_and_claims_the_one_reached()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Welfare("超值理财");
                loopback.ReadLua("FuLi", out int id);
                Assert.Equal(401, id);   // the fund
                var view = new FuLiPackageMsg.Msg_S_C_Fund_View();
                // The first reward is keyed by level 40; the second by reborn level 2 with no
                // level set.
                view.listLimit.Add(new FuLiPackageMsg.sFundAwardsList { nLevel = 40, nNum = 12000, strBtn = "E" });
                view.listLimit.Add(new FuLiPackageMsg.sFundAwardsList { nRebornLevel = 2, nNum = 0, strBtn = "D" });
                loopback.SendLua(10027, 41, view);
                WelfareSystem_FinancingSystem_Item[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = Object.FindObjectOfType<WelfareSystem_FinancingSystem>()?.ItemPartent.GetComponentsInChildren<WelfareSystem_FinancingSystem_Item>()) != null && rows.Length == 2));
                // 12000 is shown with a thousands separator, and the condition text follows
                // whichever of level or reborn level is set.
                Assert.Equal(("12,000", "达到40级", "达到2转", "icon_incomplete"), (rows[0].NumLabel.text, rows[0].tiaojianLabel.text, rows[1].tiaojianLabel.text, rows[1].AwardMark.spriteName));
                rows[1].BtnAwardGetClick();   // not reached: nothing asked
                Assert.True(loopback.Silent());
                rows[0].BtnAwardGetClick();
                var claim = Global.ProtoDeserialize<FuLiPackageMsg.Msg_C_S_FuLi_Fund_LingQu>(loopback.ReadLua("FuLi", out id));
                Assert.Equal((402, 0), (id, claim.nIndex));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_welfare_hall_s_level_gifts_show_the_server_s_gifts_and_claim_by_index_only_the_one_to_take()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(5001, "金创药");
            try
            {
                Welfare("等级礼包");
                string system;
                int id;
                // This overload also returns the system name, checked next with the id.
                loopback.ReadLua(out system, out id);
                Assert.Equal(("FuLi", 501), (system, id));   // the level gifts
                var view = new FuLiPackageMsg.Msg_S_C_LevelFuLi_Send_Item();
                var gift = new FuLiPackageMsg.sLevelFuLiList { nLevel = 30, strBtn = "E" };
                // A bound item (bBind 1) should show its Lock; the gift has one item, so the row's
                // second slot stays hidden.
                gift.listItem.Add(new FuLiPackageMsg.sRewardsItemList { nId = 5001, nNum = 2, bBind = 1 });
                view.listLimit.Add(gift);
                // State "O" shows the complete mark and no button; clicking it below must send
                // nothing.
                view.listLimit.Add(new FuLiPackageMsg.sLevelFuLiList { nRebornLevel = 1, strBtn = "O" });
                loopback.SendLua(10027, 51, view);
                WelfareSystem_LevelAwardSystem tab = null;
                WelfareSystem_LevelAwardSystem_Item[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (tab = Object.FindObjectOfType<WelfareSystem_LevelAwardSystem>()) != null
                    && (rows = tab.ItemPartent.GetComponentsInChildren<WelfareSystem_LevelAwardSystem_Item>()).Length == 2));
                Assert.Equal(("30级", 5001, true, false), (rows[0].CheckDayLabel.text, rows[0].Items[0].id, rows[0].Items[0].Lock.activeSelf, rows[0].Items[1].gameObject.activeSelf));
                Assert.Equal(("1转", false, "icon_complete"), (rows[1].CheckDayLabel.text, rows[1].BtnGetAward.activeSelf, rows[1].GetAwardMark.spriteName));

                rows[0].BtnAwardGetClick();
                var claim = Global.ProtoDeserialize<FuLiPackageMsg.Msg_C_S_Level_FuLi_LingQu>(loopback.ReadLua(out system, out id));
                Assert.Equal(("FuLi", 502, 0), (system, id, claim.nIndex));
                rows[1].BtnAwardGetClick();   // taken: nothing asked
                Assert.True(loopback.Silent());
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void A_cd_key_is_refused_when_empty_and_else_posted_with_the_name_and_server_and_a_used_one_shows_the_reply_s_message_a_good_one_refreshes_the_gifts()
    {
        GameFixture.Scene();
        int port;
        // Binding to port 0 lets the OS pick a free port, which is released and then used for the
        // HTTP listener.
        using (var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0)) { probe.Start(); port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port; probe.Stop(); }
        var web = new System.Net.HttpListener();
        web.Prefixes.Add("http://127.0.0.1:" + port + "/");
        web.Start();
        var posted = new System.Collections.Generic.List<string>();
        // The first reply, wrapped in ok(...), has code 0 and the message to show; the second has
        // code 1 and an empty message.
        var replies = new System.Collections.Generic.Queue<string>(new[] { "ok({\"code\":0,\"msg\":\"激活码已使用\"})", "{\"code\":1,\"msg\":\"\"}" });
        System.Threading.Tasks.Task.Run(() =>
        {
            // The loop serves requests until both gift replies are used; any other path gets an
            // empty body and does not use up a reply.
            while (web.IsListening && replies.Count > 0)
            {
                System.Net.HttpListenerContext ctx = web.GetContext();
                bool gift = ctx.Request.Url.AbsolutePath.EndsWith("/gift");   // (the login's account check asks the same host)
                // Records path and form body, so the post can be checked after the click.
                if (gift) posted.Add(ctx.Request.Url.AbsolutePath + " " + new System.IO.StreamReader(ctx.Request.InputStream).ReadToEnd());
                byte[] body = System.Text.Encoding.UTF8.GetBytes(gift ? replies.Dequeue() : string.Empty);
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        });
        string server = Global.server;
        // The gift post is expected on /client/gift of this same host, as the check on posted[0]
        // shows.
        Global.server = "http://127.0.0.1:" + port + "/client/login";
        // "s1" must come back as serverid in the post.
        DisplayMap.mServerId = "s1";
        string tip = null;
        System.Action<object> onTip = p => tip = (string)p;
        // The listener keeps the last alert text, so each click's prompt can be checked.
        ZalvaNo.MsgDispatch.AddListener(LocalMsgType.SHOWALERT, onTip);
        AFUIManager.GetInstance().Close("afmenu");
        Jihuoma key = null;
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Welfare("激活码兑换");   // the welfare hall's CD-key
                Assert.True(GameFixture.FramesUntil(() => (key = Object.FindObjectOfType<Jihuoma>()) != null));
                // Supplies the name "Hero" that the post must carry.
                loopback.SendCharacter("Hero");
                GameFixture.Frames(1);
                UIEventListener.Get(key.jihuoBtn).onClick(key.jihuoBtn);
                GameFixture.Frames(1);
                // An empty input only raises this prompt; nothing is posted.
                Assert.Equal("请输入激活码", tip);
                Assert.Empty(posted);

                // The spaces around the key must be trimmed: the post carries "USED1".
                key.uiInput.value = " USED1 ";
                UIEventListener.Get(key.jihuoBtn).onClick(key.jihuoBtn);
                Assert.True(GameFixture.FramesUntil(() => tip == "激活码已使用"));
                // UnescapeDataString decodes the form-encoded body before it is compared.
                Assert.Equal("/client/gift name=Hero&code=USED1&serverid=s1", System.Uri.UnescapeDataString(posted[0]));

                key.uiInput.value = "GOOD1";
                UIEventListener.Get(key.jihuoBtn).onClick(key.jihuoBtn);
                // The code 1 reply makes the client ask for the gift list again with message
                // 15216.
                loopback.Next(15216);   // the list asked again
            }
            finally
            {
                // Restores the alert listener, server address and HTTP listener even when an
                // assert fails, since later tests share them.
                ZalvaNo.MsgDispatch.RemoveListener(LocalMsgType.SHOWALERT, onTip);
                Global.server = server;
                web.Close();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
