/*
 * Drives the dungeon and activity panels end to end. Each test builds a fresh scene and feeds the
 * client server messages through a LoopbackClient: raw commands go through WorldTests.Message, and
 * lua systems through SendLua with protobuf bodies. It then waits with GameFixture.FramesUntil for
 * the panel to appear and fill, asserts on its widgets, and reads back what the panel sent.
 * Listeners (Heard, MsgDispatch) are made before the message they must catch is sent. The finally
 * blocks close the windows, dispose the listeners and reset static state such as
 * OfflineHookSystem, DisplayMap and XmlDataParse, so the next test starts from the same scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The dungeon panels as the server's lua replies fill them.</summary>
public class DungeonTests
{
    [Fact]
    public void The_offline_hook_places_come_from_the_server_with_its_choice_and_only_open_places_can_be_chosen()
    {
        GameFixture.Scene();
        // Closing afmenu before the test and again in finally means FindObjectOfType finds only a
        // panel this test opened.
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendLua(10051, 104, "");   // the server's: offline rewards wait
                OfflineHookUIPanel panel = null;
                // The assignment inside the lambda keeps the found panel for the asserts below;
                // FramesUntil returns whether the condition came true within the frames it runs.
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<OfflineHookUIPanel>()) != null));
                Assert.True(OfflineHookSystem.HasRewards);
                // nIndex 2 selects the second item (index 1 in the asserts below), so the server's
                // choice counts from 1.
                var view = new LxgjMsg.Msg_S_C_Lxgj_View { nIndex = 2 };
                view.roomInfoList.Add(new LxgjMsg.sLgfInfo { strName = "Cave", bCanIn = true, strOpenStr = "", strAwardStr = "exp" });
                view.roomInfoList.Add(new LxgjMsg.sLgfInfo { strName = "Temple", bCanIn = true, strOpenStr = "", strAwardStr = "exp" });
                view.roomInfoList.Add(new LxgjMsg.sLgfInfo { strName = "Abyss", bCanIn = false, strOpenStr = "Lv 60", strAwardStr = "exp" });
                loopback.SendLua(10051, 100, view);
                OfflineHookItem[] items = null;
                // Waits for exactly three rows, one per roomInfoList entry, in the order they were
                // sent.
                Assert.True(GameFixture.FramesUntil(() => (items = panel.m_hookItemRoot.GetComponentsInChildren<OfflineHookItem>()).Length == 3));
                Assert.Equal(new[] { "Cave", "Temple", "Abyss" }, items.Select(i => i.m_lbl_name.text));
                Assert.Equal("Lv 60", items[2].m_lbl_condition.text);
                // Abyss has bCanIn false, so its strOpenStr shows as the condition and its lock
                // object is active.
                Assert.True(items[2].m_lock.activeSelf);
                Assert.Equal(new[] { false, true, false }, items.Select(i => i.m_select.activeSelf));

                // A click on the locked Abyss leaves the selection on Temple; a click on the open
                // Cave then moves it there, with one item selected in each case.
                items[2].gameObject.SendMessage("OnClick");
                Assert.Equal(new[] { false, true, false }, items.Select(i => i.m_select.activeSelf));
                items[0].gameObject.SendMessage("OnClick");
                Assert.Equal(new[] { true, false, false }, items.Select(i => i.m_select.activeSelf));
            }
            finally
            {
                // HasRewards is read from the type itself, so the system is cleared here to keep
                // it from carrying over to later tests.
                OfflineHookSystem.Clear();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_tower_shows_its_floors_from_the_server_passed_current_and_locked_and_asks_for_the_ranking()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 2002, 0, ""));   // the tower keeper's window
                TowerUIPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<TowerUIPanel>()) != null));
                // nTongTianTaCengShu 6 is the floor reached and nUnlockFloor 10 the target, so the
                // title's remaining count is 10 - 6 = 4.
                var view = new TongTianTa.Msg_S_C_TongTianTa_View { nTongTianTaCengShu = 6, nFreeSaoDangTimes = 1, nType = -4, nUnlockFloor = 10 };
                loopback.SendLua((int)UIWindowID.TANGTIAN, MSG.MSG_TONGTIANTA_VIEW, view);
                // The four layers start one below the floor reached: 6 - 1 = 5, so they show 5 to
                // 8.
                Assert.True(GameFixture.FramesUntil(() => panel.m_layers[0].Layer == 5));
                Assert.Equal(new[] { 5, 6, 7, 8 }, panel.m_layers.Select(l => l.Layer));
                // floor 6 reached: 5 and 6 passed, 7 the one to climb, 8 locked
                Assert.Equal(new[] { TowerUILayer.State.Pass, TowerUILayer.State.Pass, TowerUILayer.State.Curr, TowerUILayer.State.Lock },
                    panel.m_layers.Select(l => l.CurState));
                Assert.True(panel.m_btn_wipe.gameObject.activeSelf);   // a free sweep left: sweep, not challenge
                Assert.False(panel.m_btn_challenge.gameObject.activeSelf);
                Assert.Equal("通关第10层（还差4层）", panel.m_openGemPanelTitle.text);
                string system;
                int id;
                loopback.ReadLua(out system, out id);   // the panel's opening asked for the view
                // The view request is read before the ranking request, which checks the order the
                // panel sends them in.
                Assert.Equal((TowerSystem.SYSTEM, TowerSystem.REQ_VIEW_INFO), (system, id));
                loopback.ReadLua(out system, out id);
                Assert.Equal((TowerSystem.SYSTEM, TowerSystem.REQ_RANK_INFO), (system, id));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_spirit_hall_keeper_s_window_shows_the_floors_passed_and_the_spirits_and_sends_no_one_from_afar()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // Made before anything is sent so it records the alert that GotoTheFb raises.
            var alert = new Heard<string>(LocalMsgType.SHOWALERT);
            try
            {
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 9u, 8, 0, "0_0_12_300?"));   // its window: floors passed 12, spirit 300
                SpriteTower panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<SpriteTower>()) != null));
                // The talk text splits on underscores, so its third and fourth parts give floors
                // 12 and spirit 300; mSrcid takes the 9 sent as the talk's first id.
                Assert.Equal(("12", "300", 9), (panel.mTongguanLabel.text, panel.mSpriteLabel.text, panel.mSrcid));
                panel.GotoTheFb();   // no entry NPC near
                Assert.True(GameFixture.FramesUntil(() => alert.Last != null));
                Assert.Equal("少侠，您离入口NPC太远了！", alert.Last);
            }
            finally
            {
                // Disposing the listener stops it recording alerts for later tests.
                alert.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_night_battle_s_result_shows_the_own_rank_and_score_the_ranking_and_the_time_to_leave()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // nOutTime 30 first shows as 30秒 and then counts down on the client.
                var result = new Copy.Msg_S_C_Copy_Yzbl_Result { nSelfRank = 2, nSelfScore = 80, nOutTime = 30 };
                result.rankList.Add(new Copy.sCopyMsgYzblRankInfo { nRank = 1, strPlayerName = "Ann", nLevel = 50, nJob = 100, nScore = 120 });
                result.rankList.Add(new Copy.sCopyMsgYzblRankInfo { nRank = 2, strPlayerName = "Hero", nLevel = 45, nJob = 101, nScore = 80 });
                loopback.SendLua(10002, 6, result);
                FightDragonCityOnNight panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<FightDragonCityOnNight>()) != null));
                Assert.Equal(("2", "80", "30秒"), (panel.mMyRankingLab.text, panel.mMyIntergralLab.text, panel.mLeftTimeLab.text));
                // One RankList row is made per rankList entry.
                Assert.Equal(2, panel.mGrid.GetComponentsInChildren<RankList>().Length);
                // The label must reach 29秒 within three frames of the fixture's clock.
                Assert.True(GameFixture.FramesUntil(() => panel.mLeftTimeLab.text == "29秒", 3));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_camp_war_s_board_shows_the_camps_points_ranked_and_goes_when_the_board_is_cleared()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // one point a camp; the camps' scores; each point's holder and score
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNotifyBlackBoard, 0, "阵营战", "1_100_200#Ann_30#Bob_50"));
                ZYZ board = null;
                // The condition also needs oCampNum to read 1, the count at the head of the board
                // text, so the asserts below see a filled board and not just a created one.
                Assert.True(GameFixture.FramesUntil(() => (board = Object.FindObjectOfType<ZYZ>()) != null && board.oCampNum.text == "1"));
                // Bob's 50 is higher than Ann's 30, so Bob comes first, numbered from 1.
                Assert.Equal(new[] { "1.Bob", "2.Ann" }, board.oCampTran.GetComponentsInChildren<ZYZParam>().Select(p => p.Name.text));   // by score

                // An empty title and text clear the board, which removes the ZYZ object.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNotifyBlackBoard, 0, "", ""));
                Assert.True(GameFixture.FramesUntil(() => Object.FindObjectOfType<ZYZ>() == null));
            }
            finally
            {
                AFUIManager.GetInstance().Close("zyzpanel");
            }
        }
    }

    [Fact]
    public void The_demon_slayer_task_shows_the_server_s_view_its_price_coloured_by_the_money_and_its_rewards()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            // SendMoney(0, 100) sets the amount the price is compared with: 100 covers the view's
            // nVcoin of 50, so the price shows green ([00FF00]).
            loopback.SendMoney(0, 100);
            DemonSlayerUIPanel panel = null;
            try
            {
                loopback.Send(WorldTests.Message(Cmd_s2c.cResShowNpcTalk, 9u, 0, "除魔使者", "hi"));   // the demon slayer NPC's talk
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<DemonSlayerUIPanel>()) != null));
                var view = new XycmPackageMsg.Msg_S_C_Cycm_View { nTaskStar = 3, nSubCount = 2, nVcoin = 50, nMoney = 10, stTastDesp = "Kill demons" };
                view.listReward.Add(new GoldTask.sRewardList { nItemID = 5001, nNum = 3 });
                view.listReward.Add(new GoldTask.sRewardList { nItemID = 5002, nNum = 1 });
                loopback.SendLua(WindowID.WINDOW_ID_FUNCTION, 1, view);
                // nSubCount 2 shows as the remaining count; waiting for it means the view has been
                // applied.
                Assert.True(GameFixture.FramesUntil(() => panel.m_lbl_residueNum.text == "2"));
                Assert.Equal("[00FF00]消耗元宝：50", panel.m_lbl_buyMissionRequire.text);
                Assert.Equal(2, panel.m_rewardRoot.GetComponentsInChildren<CommonRewardItem>(true).Length);

                loopback.SendMoney(0, 10);   // now short of the price: red, and no alert
                // Made only now so it records alerts from the second view alone; Last stays null
                // if none come.
                var alert = new Heard<string>(LocalMsgType.SHOWALERT);
                loopback.SendLua(WindowID.WINDOW_ID_FUNCTION, 1, view);
                Assert.True(GameFixture.FramesUntil(() => panel.m_lbl_buyMissionRequire.text == "[FF0000]消耗元宝：50"));
                // One more frame lets any alert that follows the label change arrive before the
                // listener is disposed.
                GameFixture.Frames(1);
                alert.Dispose();
                Assert.Null(alert.Last);
            }
            finally
            {
                AFUIManager.GetInstance().Close("demonslayerpanel");
            }
        }
    }

    [Fact]
    public void The_dungeon_countdown_shows_the_time_left_tells_the_task_bar_and_closes_when_the_server_says_zero()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            // FBTimeParam is a value type, so the nullable records whether any UPDATE_FB_TIME
            // message came at all.
            FBCOUNTTIME.FBTimeParam? told = null;
            System.Action<object> onTime = p => told = (FBCOUNTTIME.FBTimeParam)p;
            // Added before the countdown message so its first update is caught; it is removed in
            // finally.
            ZalvaNo.MsgDispatch.AddListener(LocalMsgType.UPDATE_FB_TIME, onTime);
            try
            {
                WorldTests.EnterMap(loopback);   // the countdown sits on the main screen, shown in the game
                Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && Global.uiMsgReceive._GamePanelController.isActiveAndEnabled, 20));
                // A time of 125 seconds shows as 02:05, minutes and seconds.
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyCountBonus, 1, 125, "副本倒计时"));
                FBCOUNTTIME countdown = null;
                Assert.True(GameFixture.FramesUntil(() => (countdown = Object.FindObjectOfType<FBCOUNTTIME>()) != null && told != null));
                Assert.Equal("02:05", countdown.mTime.text);
                Assert.Equal(("02:05", 1f), (told.Value.text, told.Value.value));
                // Forty frames of 0.05 s make 2 s, so 02:05 drops to 02:03.
                GameFixture.Frames(40, 0.05f);   // two seconds on
                Assert.Equal("02:03", countdown.mTime.text);

                // A time of 0 closes the countdown window.
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyCountBonus, 1, 0, ""));
                Assert.True(GameFixture.FramesUntil(() => Object.FindObjectOfType<FBCOUNTTIME>() == null));
                // Leaves the map entered above, so later tests do not start inside it.
                WorldTests.LeaveMap();
            }
            finally
            {
                ZalvaNo.MsgDispatch.RemoveListener(LocalMsgType.UPDATE_FB_TIME, onTime);
                AFUIManager.GetInstance().Close("fbcounttime");
            }
        }
    }

    [Fact]
    public void The_rebirth_temple_s_entry_marks_the_floor_the_server_allows_and_the_cattle_defence_s_reward_lists_its_multiples()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("dungeonspanel");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // public dungeon 2, the rebirth temple, entered at floor 3
                loopback.SendLua(10023, 1, new PublicCopy.Msg_S_C_View_Info { nPublicCopyId = 2, strPubilcCopyName = "转生神殿", strPublicCopyExplain1 = "", strPublicCopyExplain2 = "", strItemdName = "卷轴", nParam1 = 3 });
                DungeonsPanel panel = null;
                // Index 2 is the third floor, the one nParam1 3 names, so its check mark is the
                // one set to select_1.
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<DungeonsPanel>()) != null && panel.checkMark[2].spriteName == "select_1"));
                // The entry limit of the allowed floor is coloured green.
                Assert.StartsWith("[00ff00]", panel.enterLimit[2].text);
                Assert.Equal("转生神殿", panel.mFBName.text);
                // Closed before the next message so the DungeonsPanel found below is the one the
                // cattle award opens.
                AFUIManager.GetInstance().Close("dungeonspanel");

                // the cattle defence's reward: a row a multiple, its price kept for the claim
                var award = new DefenseCattle.Msg_S_C_GetAward { nType = 1, nTotalVal = 900, nLostVal = 100 };
                award.lstAwardData.Add(new DefenseCattle.sAwardData { nMul = 1, strVal = "900", strGold = "免费", nGold = 0 });
                award.lstAwardData.Add(new DefenseCattle.sAwardData { nMul = 2, strVal = "1800", strGold = "20元宝", nGold = 20 });
                loopback.SendLua(10003, 2, award);
                // The second row joins nMul, strVal and strGold into 2倍经验:1800  20元宝.
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<DungeonsPanel>()) != null && panel.mExperienceLabelList[1].text == "2倍经验:1800  20元宝"));
                // Only two award rows were sent, so the third row's parent stays hidden.
                Assert.False(panel.mExperienceLabelPartentList[2].activeSelf);
            }
            finally
            {
                AFUIManager.GetInstance().Close("dungeonspanel");
            }
        }
    }

    [Fact]
    public void The_daily_dungeons_come_from_the_server_a_picked_one_shows_its_details_and_rewards_and_enters()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("dungeonspanel");
        using (var loopback = new LoopbackClient())
        {
            // Level 30 is what the rows' level limits are compared with: 20 is within it, 40 is
            // not.
            loopback.SendCharacter("Hero", 30);
            loopback.SendItemDef(6001, "洗炼石");
            try
            {
                var list = new DailyCopy.Msg_S_C_CopyInfoList();
                list.copyInfoList.Add(new DailyCopy.sCopyInfo { strCopyId = "fb1", strAwardName = "经验", nLevel = 20, nLeftTimes = 2, strCopyName = "经验副本" });
                list.copyInfoList.Add(new DailyCopy.sCopyInfo { strCopyId = "fb2", strAwardName = "金币", nLevel = 40, nLeftTimes = 0, strCopyName = "金币副本" });
                DownController.Instance.OnBeiBao();   // the list comes over the bag, which it hides
                // The bag window is kept so that its hiding and its return can be checked around
                // the dungeon panel.
                AfWindow bag = AfWindowMgr.Instance.curWindow;
                loopback.SendLua(10010, 1, list);
                DungeonsPanel panel = null;
                FBList[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<DungeonsPanel>()) != null
                    && (rows = panel.mGrid.GetComponentsInChildren<FBList>()).Length == 2));
                Assert.False(bag.gameObject.activeSelf);
                Assert.Equal(new[] { "20级", "[ff0000]40[-]级" }, rows.Select(r => r.mLevelLimitLab.text));   // too high for level 30 in red
                // nLeftTimes 0 is shown in red, as the level limit above it is.
                Assert.Equal("剩余次数：[ff0000]0[-]次", rows[1].mLeftTimesLab.text);

                // Clicking a row sends DailyCopy a detail request that carries that row's
                // strCopyId.
                rows[0].FBClick();
                int id;
                Assert.Equal("fb1", Global.ProtoDeserialize<DailyCopy.Msg_C_S_GetCopyDetailInfo>(loopback.ReadLua("DailyCopy", out id)).strCopyId);
                var detail = new DailyCopy.Msg_S_C_CopyDetailInfo { strCopyId = "fb1", nLeftTimes = 2, nLimitTime = 600, strCostItemName = "副本卷轴", nCostItemCount = 1, nHadItemCount = 3 };
                detail.awardItemList.Add(new DailyCopy.sAwardItem { nItemId = 6001, nCount = 5 });
                loopback.SendLua(10010, 2, detail);
                // nLimitTime 600 seconds shows as 10分钟.
                Assert.True(GameFixture.FramesUntil(() => panel.mLimitTimeLab.text == "10分钟"));
                // The tip joins the cost item's name, nCostItemCount 1 and nHadItemCount 3.
                Assert.Equal("消耗副本卷轴:1个（拥有3个）", panel.mPropTips.text);
                Assert.Single(panel.mRewardGrid.GetComponentsInChildren<RewardItem>());

                // Entering goes to CopySystem rather than DailyCopy, with the id MSG_ENTER_COPY.
                panel.OnEnterFBButtonClick();
                Assert.Equal("fb1", Global.ProtoDeserialize<Copy.Msg_C_S_EnterCopy>(loopback.ReadLua("CopySystem", out id)).strCopyId);
                Assert.Equal(ClientSide.MSG_ENTER_COPY, id);
                AFUIManager.GetInstance().Close("dungeonspanel");
                Assert.True(bag.gameObject.activeSelf && bag.curMainMenu == "背包");   // the bag comes back
            }
            finally
            {
                AFUIManager.GetInstance().Close("dungeonspanel");
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void In_a_dungeon_the_task_panel_shows_the_entry_s_rewards_and_time_follows_the_kills_and_its_exit_leaves_once_confirmed()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(6001, "金创药");
            loopback.SendItemDef(6002, "魔法药");
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            FBTaskPanel panel = FBTaskPanel.Instance;   // the main screen's, as the start makes it
            try
            {
                // nLeftTime 300 seconds shows as 05:00.
                var enter = new DailyCopy.Msg_S_C_EnterInfo { nLeftTime = 300 };
                enter.awardItemList.Add(new DailyCopy.sAwardItem { nItemId = 6001, nCount = 2 });
                loopback.SendLua(10010, 3, enter);
                Assert.True(GameFixture.FramesUntil(() => panel.mRewardFBContent.activeSelf && panel.timeLabel.text == "05:00"));
                Assert.Single(panel.widgetGrid.GetComponentsInChildren<RewardItem>());
                Assert.False(Global.uiMsgReceive._MiniTaskController.gameObject.activeSelf);   // the task trace makes room

                // strProcess is appended after 击败小怪.
                loopback.SendLua(10010, 4, new DailyCopy.Msg_S_C_UpdateProccess { strProcess = "(3/10)" });
                Assert.True(GameFixture.FramesUntil(() => panel.killMonster.text == "击败小怪(3/10)"));

                // the server's text lines (window 111, talk 1000): a line, a progress bar and a row of items; talk 1001 the first anew
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 111, 1000, "击杀:3/10#[pb]进度,%,30[-]#[item]奖励:6001,6002[-]?"));
                FBTaskLabel line = null;
                Assert.True(GameFixture.FramesUntil(() => (line = panel.widgetGrid.GetComponentInChildren<FBTaskLabel>()) != null));
                FBTaskProgressBar bar = panel.widgetGrid.GetComponentInChildren<FBTaskProgressBar>();
                FBTaskItemRow row = panel.widgetGrid.GetComponentInChildren<FBTaskItemRow>();
                // Text before a colon is wrapped in [deb608] and [-]; a [pb] part splits on commas
                // into its description, unit and value, shown as 30%.
                Assert.Equal(("[deb608]击杀:[-]3/10", "[deb608]进度[-]", "30%"), (line.label.text, bar.labelDesc.text, bar.labelProgress.text));
                Assert.Equal(("[deb608]奖励:[-]", 2), (row.labelTitle.text, row.itemGrid.GetComponentsInChildren<RewardItem>().Length));
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 111, 1001, "击杀:5/10?"));
                // The line object held from before is the one whose text changes to 5/10.
                Assert.True(GameFixture.FramesUntil(() => line.label.text == "[deb608]击杀:[-]5/10"));

                panel.transform.Find("ExitButton").SendMessage("OnClick");
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                // Confirming the dialog sends CopySystem message 300.
                confirm.Last.clickbutton(true);
                loopback.ReadLua("CopySystem", out int id);
                Assert.Equal(300, id);
            }
            finally
            {
                confirm.Dispose();
                // These are the main screen's own objects, not a window that Close would remove,
                // so they are put back by hand.
                panel.mRewardFBContent.SetActive(false);
                Global.uiMsgReceive._MiniTaskController.gameObject.SetActive(true);
            }
        }
    }

    [Fact]
    public void A_tower_challenge_lost_shows_the_failure_tip_without_title_or_rewards_and_its_button_leaves_the_tower()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendLua(10054, 15, new TongTianTa.Msg_S_C_TongTianTaSuccessChallenge());   // the loss (its body unread)
                FBStatistics results = null;
                // Waits until the results window is open with its tower part active.
                Assert.True(GameFixture.FramesUntil(() => (results = Object.FindObjectOfType<FBStatistics>()) != null && results.towerPanel.gameObject.activeSelf));
                Assert.True(results.towerPanel.m_failedTips.activeSelf);
                Assert.False(results.towerPanel.m_rewardRoot.gameObject.activeSelf);
                // The Title child is hidden for a loss.
                Assert.False(results.transform.Find("Title").gameObject.activeSelf);
                results.towerPanel.m_button0.SendMessage("OnClick");   // its one button: leave
                // The click on the button sends TowerSystem.REQ_LEAVE.
                loopback.ReadLua(TowerSystem.SYSTEM, out int id);
                Assert.Equal(TowerSystem.REQ_LEAVE, id);
            }
            finally
            {
                XmlDataParse.BeginPickUp = false;   // the result's pick-up, which leaving ends
                AFUIManager.GetInstance().Close("fbstatistics");
            }
        }
    }

    [Fact]
    public void A_dungeon_won_shows_its_results_and_rewards_and_claims_them_once_or_double_only_with_the_ingots()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(6001, "金创药");
            // 5 ingots against the win's nDoubleCost of 10 are too few for a double claim.
            loopback.SendMoney(0, 5);
            try
            {
                var win = new DailyCopy.Msg_S_C_Win { nLeftTime = 20, nDoubleCost = 10 };
                win.awardItemList.Add(new DailyCopy.sAwardItem { nItemId = 6001, nCount = 3 });
                loopback.SendLua(10010, 5, win);
                FBStatistics results = null;
                // NeedVcoinLab showing 10 means the win message has been applied.
                Assert.True(GameFixture.FramesUntil(() => (results = Object.FindObjectOfType<FBStatistics>()) != null && results.NeedVcoinLab.text == "10"));
                Assert.Single(results.TopItem.GetComponentsInChildren<RewardItem>());

                results.Button2.SendMessage("OnClick");   // double: 5 ingots of 10, nothing asked
                // Silent being true means the double click sent nothing.
                Assert.True(loopback.Silent());
                // Button1 claims once: DailyCopy message 200 with nMul 1, after which the results
                // window closes.
                results.Button1.SendMessage("OnClick");
                var claim = Global.ProtoDeserialize<DailyCopy.Msg_C_S_GetAward>(loopback.ReadLua("DailyCopy", out int id));
                Assert.Equal((200, 1), (id, claim.nMul));
                Assert.True(GameFixture.FramesUntil(() => Object.FindObjectOfType<FBStatistics>() == null));
            }
            finally
            {
                XmlDataParse.BeginPickUp = false;   // the win's pick-up, which leaving the dungeon ends (the hook waits for it)
                AFUIManager.GetInstance().Close("fbstatistics");
            }
        }
    }

    [Fact]
    public void The_battle_s_start_countdown_counts_five_seconds_down_and_goes()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendLua(10002, 9, "");   // the battle about to start
                PKCOUNTTIME countdown = null;
                // Waits for the counter's sprite to read yezhan_artfont_4, then for the countdown
                // to remove itself with no further message.
                Assert.True(GameFixture.FramesUntil(() => (countdown = Object.FindObjectOfType<PKCOUNTTIME>()) != null && countdown.mTimeCounter.spriteName == "yezhan_artfont_4"));
                Assert.True(GameFixture.FramesUntil(() => Object.FindObjectOfType<PKCOUNTTIME>() == null));
            }
            finally
            {
                AFUIManager.GetInstance().Close("pkcounttime");
            }
        }
    }

    [Fact]
    public void A_dungeon_s_choice_tip_shows_its_two_answers_and_the_chosen_one_is_said_to_the_server()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // window 111, talk 1: a choice (its left and right events and labels, no time limit)
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 111, 1, "0#0#stay#留下#fight#迎战#?"));
                UniversalFBTip tip = null;
                // Waiting for the right label's text means the whole tip has been filled.
                Assert.True(GameFixture.FramesUntil(() => (tip = Object.FindObjectOfType<UniversalFBTip>()) != null && tip.mCheckRight.text == "迎战"));
                Assert.Equal("留下", tip.mCheckLeft.text);
                tip.OnRightBtnClick();
                InterMsg.ByteArray said = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                // The icon-talk message holds three strings, read in turn: client_panel, an empty
                // one, and the right answer's event fight.
                Assert.Equal(("client_panel", "", "fight"), (LoopbackClient.Text(said), LoopbackClient.Text(said), LoopbackClient.Text(said)));
            }
            finally
            {
                AFUIManager.GetInstance().Close("universalfbtip1");
                // The auto-fight state and the target search are static on DisplayMap and are
                // reset so later tests start with them off.
                DisplayMap.mAutoFightState = 0;
                DisplayMap.mStartFindTarget = false;
            }
        }
    }

    [Fact]
    public void The_treasure_dig_s_warehouse_shows_the_depot_s_items_on_its_pages_and_takes_one_out_to_the_bag()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20002, "木剑");
            loopback.SendItem(2000, 20002);   // the dig's depot
            // A second sword at position 0 fills the bag's first place, so the free place the move
            // targets is 1.
            loopback.SendItem(0, 20002);
            try
            {
                Global.uiMsgReceive.littleMap.ClickTreasureHuntButton();   // the minimap's 寻宝
                Treasure_troveSystemPanel dig = null;
                Assert.True(GameFixture.FramesUntil(() => (dig = Object.FindObjectOfType<Treasure_troveSystemPanel>()) != null));
                dig.Btn_House();   // 寻宝仓库
                Treasure_troveSystemWarehouse house = dig.Treasure_troveHouse.GetComponent<Treasure_troveSystemWarehouse>();
                WarehouseItemStruct slot = null;
                // ItemsPartent[1] is the page the depot item lands on; its first slot must carry
                // position 2000 and item 20002.
                Assert.True(GameFixture.FramesUntil(() => (slot = house.ItemsPartent[1].Items[0]) != null && slot.pos == 2000));
                Assert.Equal((20002, true, false), (slot.id, slot.equipspr.gameObject.activeSelf, house.ItemsPartent[1].Items[1].equipspr.gameObject.activeSelf));
                // The page holds 25 slots whether they are filled or empty.
                Assert.Equal(25, house.ItemsPartent[1].ItemPartent.childCount);

                slot.transform.Find("Btn").gameObject.SendMessage("OnClick");   // its tip, whose button takes it out to the bag's first free place
                // One frame lets the tip open before its buttons are searched.
                GameFixture.Frames(1);
                // Finds the active button whose name ends in _PutToEquipButton among the tip's
                // buttons.
                ItemTipPanel.Instance.ButtonArr.Find(b => b.name.EndsWith("_PutToEquipButton") && b.gameObject.activeSelf).SendMessage("OnClick");
                InterMsg.ByteArray move = loopback.Next(InterMsg.MsgID.MSG_BAG_POSITION_EXCHANGE);
                Assert.Equal((2000, 1), (move.readInt(), move.readInt()));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_minimap_s_king_war_shows_the_server_s_two_rewards_and_claims_the_one_to_take()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(6001, "金砖");
            try
            {
                Global.uiMsgReceive.littleMap.ClickEmperorActivityButton();
                HuangchengJiangli rewards = null;
                Assert.True(GameFixture.FramesUntil(() => (rewards = Object.FindObjectOfType<HuangchengJiangli>()) != null));
                // the king's reward to take (two gold bricks), the members' taken
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, (int)E_NPCWINDOWID.E_NPCWIN_MISC, 1, "k1_E#6001_2:k2_O#6001_1?"));
                // Waits for the first count to read 2, the 6001_2 of k1.
                Assert.True(GameFixture.FramesUntil(() => rewards.shuliangUp[0].text == "2"));
                // k1 is marked E and k2 O: the first item shows, the second is hidden and
                // yilingqu2 marks the members' reward as taken.
                Assert.Equal((true, false, true), (rewards.upItemList[0].gameObject.activeSelf, rewards.upItemList[1].gameObject.activeSelf, rewards.yilingqu2.activeSelf));
                Assert.Equal("lvanniu", rewards.lingquBtn1.spriteName);
                rewards.LingquBtn1Click();
                InterMsg.ByteArray claim = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                // The claim sends WarKing, an empty string and the reward key k1.
                Assert.Equal(("WarKing", "", "k1"), (LoopbackClient.Text(claim), LoopbackClient.Text(claim), LoopbackClient.Text(claim)));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_treasure_dig_s_points_exchange_lists_the_server_s_goods_and_exchanges_the_picked_one()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(6001, "屠龙");
            try
            {
                Global.uiMsgReceive.littleMap.ClickTreasureHuntButton();   // the minimap's 寻宝
                Treasure_troveSystemPanel dig = null;
                Assert.True(GameFixture.FramesUntil(() => (dig = Object.FindObjectOfType<Treasure_troveSystemPanel>()) != null));
                dig.Btn_EXChange();   // 积分兑换
                Treasure_troveIntegralExchange exchange = null;
                Assert.True(GameFixture.FramesUntil(() => (exchange = Object.FindObjectOfType<Treasure_troveIntegralExchange>()) != null));
                var goods = new TreasureMsg.Msg_S_C_Treasure_Answer_Goods();
                goods.goodsList.Add(new TreasureMsg.sTreasureGoodsInfo { nIndex = 7, nItemID = 6001, nCostItemID = 0, nCostItemName = "", nCostScore = 100 });
                loopback.SendLua(10024, 203, goods);
                Transform button = null;
                // The first goods entry becomes child 0, whose Btn_Exchange exists once the list
                // is built.
                Assert.True(GameFixture.FramesUntil(() => (button = exchange.ItemPartent.Find("0/Btn_Exchange")) != null));
                while (!loopback.Silent()) loopback.Read();
                // The messages sent while the window opened are drained first, so that the read
                // below is the exchange; the click goes through the UIEventListener handler the
                // button was given.
                UIEventListener.Get(button.gameObject).onClick(button.gameObject);
                var ask = Global.ProtoDeserialize<TreasureMsg.Msg_C_S_Treasure_Notify_Exchange>(loopback.ReadLua("TreasureMsg", out int id));
                // The request carries nIndex 7, the server's index, not the row's position 0.
                Assert.Equal((202, 7), (id, ask.nIndex));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_boss_window_s_points_tab_shows_the_server_s_beasts_holes_and_points_pages_through_them_and_exchanges()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Global.uiMsgReceive.littleMap.ClickBossButton();   // the minimap's BOSS, then its BOSS积分 tab
                GameFixture.Frames(1);
                // The fourth top tab (index 3) is BOSS积分.
                AfWindowMgr.Instance.curWindow.GetComponentInChildren<BossUIPanel>().m_topTabRoot.GetComponentsInChildren<BossButton>()[3].SendMessage("OnClick");
                int id;
                // Reads Boss messages until id 107 or until none is left, so the points view is
                // known to have been asked for.
                while (loopback.ReadLua("Boss", out id) != null && id != 107) { }
                // the second beast at level 3, 40 points had of 100
                loopback.SendLua(10021, 7, new Boss.Msg_S_C_Open_Boss_Grade { nClassId = 2, nMinId = 3, nLevel = 1, nHaveGrade = 40, nNeedGrade = 100, nShopType = 9 });
                BossPointsUIPanel page = Object.FindObjectOfType<BossPointsUIPanel>();
                Assert.True(GameFixture.FramesUntil(() => page.m_lbl_currentPoints.text == "40"));
                Assert.Equal(4, page.m_holeTrans.Count(h => h.enabled));   // its level's three holes lit, the next one to light
                Assert.True(page.m_btn_pre.GetComponent<BoxCollider>().enabled);
                EventDelegate.Execute(page.m_btn_pre.onClick);   // back to the first, full
                // On the first page the previous button's collider is off, and all 12 holes of
                // that full page are lit.
                Assert.False(page.m_btn_pre.GetComponent<BoxCollider>().enabled);
                Assert.Equal(12, page.m_holeTrans.Count(h => h.enabled));

                while (!loopback.Silent()) loopback.Read();
                // The messages left from opening the tab are drained before this, so the next Boss
                // message read is the exchange, id 108.
                EventDelegate.Execute(page.m_btn_exchangePoints.onClick);
                loopback.ReadLua("Boss", out id);
                Assert.Equal(108, id);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_boss_window_lists_the_killable_wild_bosses_shows_the_first_one_s_drops_and_flies_to_its_map()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Global.uiMsgReceive.littleMap.ClickBossButton();   // the minimap's BOSS
                int id;
                loopback.ReadLua("Boss", out id);
                Assert.Equal(100, id);   // the wild bosses
                var list = new Boss.Msg_S_C_Boss_List();
                list.bosslist.Add(new Boss.sBossInfo { nID = 1, nBossId = 501, strBossName = "沃玛教主", nLevel = 40, nHaveBoss = 0 });
                list.bosslist.Add(new Boss.sBossInfo { nID = 2, nBossId = 502, strBossName = "祖玛教主", nLevel = 50, nHaveBoss = 1 });
                loopback.SendLua(10021, 1, list);
                // nHaveBoss 1 marks the one boss still up; its row, nID 2, is chosen on its own
                // and its details are asked for with id 101.
                Assert.Equal(2, Global.ProtoDeserialize<Boss.Msg_C_S_Choise_Boss>(loopback.ReadLua("Boss", out id)).nID);   // the first killable one
                Assert.Equal(101, id);
                BossNormalUIPanel page = Object.FindObjectOfType<BossNormalUIPanel>();
                Assert.Equal(new[] { "祖玛教主" }, page.m_bossItemRoot.GetComponentsInChildren<BossItem>().Select(b => b.m_name));   // the killed one hidden

                var detail = new Boss.Msg_S_C_Boss_Info { nBossId = 502, strName = "祖玛教主" };
                detail.dropList.Add(new Boss.sBossDrop { nItemId = 6001 });
                detail.updatemap.Add(new Boss.sBossUpdateMap { strMapName = "祖玛寺庙", nHaveBoss = 1 });
                detail.updatemap.Add(new Boss.sBossUpdateMap { strMapName = "石墓", nHaveBoss = 0 });
                loopback.SendLua(10021, 2, detail);
                Assert.True(GameFixture.FramesUntil(() => page.m_locationButtons[0].mName.text == "祖玛寺庙"));   // the maps it is on now
                Assert.False(page.m_locationButtons[1].gameObject.activeSelf);   // no boss there now
                Assert.Single(page.m_rewardItemRoot.GetComponentsInChildren<CommonRewardItem>());

                page.m_locationButtons[0].SendMessage("OnClick");
                // Clicking the location button sends Common's fly-to request with that map's name.
                Assert.Equal("祖玛寺庙", Global.ProtoDeserialize<Common.Msg_C_S_Fly_To>(loopback.ReadLua("Common", out id)).strFlyName);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_treasure_dig_shows_the_server_s_prices_and_prizes_draws_once_with_the_money_offers_a_recharge_without_it_and_logs_the_server_s_finds()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // Made before anything is sent so it catches the recharge dialog opened by the
            // ten-draw.
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            loopback.SendMoney(0, 500);
            try
            {
                Global.uiMsgReceive.littleMap.ClickTreasureHuntButton();   // the minimap's 寻宝
                InterMsg.ByteArray talk = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("TreasureDig", "", "100"), (LoopbackClient.Text(talk), LoopbackClient.Text(talk), LoopbackClient.Text(talk)));   // the prices and prizes
                // map id_price once_maps once_price five_maps five_price ten_maps ten; the prizes
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 54, 0, "19001_100_1_450_5_900_10;6001_6002?"));
                Treasure_troveSystemPanel dig = Object.FindObjectOfType<Treasure_troveSystemPanel>();
                // The once-price showing 100 in [FFCD00] means the panel has read the reply.
                Assert.True(GameFixture.FramesUntil(() => dig.MoneyNeed_OneLabel.text.StartsWith("[FFCD00]100")));
                // Only two prizes were sent, so the other two slots keep id 0.
                Assert.Equal(new[] { 6001, 6002, 0, 0 }, dig.RandomItems.Select(r => r.id));

                dig.Btn_BuyOneClick();   // no treasure map: paid with 100 of the 500
                talk = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("TreasureDig", "", "OneTimeEquip"), (LoopbackClient.Text(talk), LoopbackClient.Text(talk), LoopbackClient.Text(talk)));
                GameFixture.Frames(15);   // the draw's pause
                dig.Btn_BuyTenClick();   // 900 is more than there is
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                Assert.Equal("充值", confirm.Last.enterTitle);
                // Nothing is sent to the server when the money is short for the draw.
                Assert.True(loopback.Silent());

                // the server's log: a line a find
                loopback.SendItemDef(6001, "屠龙");
                var log = new TreasureMsg.Msg_S_C_Treasure_Answer_Log();
                log.serverLogList.Add(new TreasureMsg.sTreasureLogInfo { strPlayerName = "Ann", nItemID = 6001, strItemName = "屠龙" });
                loopback.SendLua(10024, (int)TreasureMsg.MsgID.MsgID_GetLogInfo, log);
                // Any label in the log that holds both the player's name and the item's name
                // passes.
                Assert.True(GameFixture.FramesUntil(() => dig.ServerLogPartent.GetComponentsInChildren<UILabel>().Any(l => l.text.Contains("Ann") && l.text.Contains("屠龙"))));
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
