/*
 * Drives the game client's world code end to end: each test feeds server frames through a
 * LoopbackClient, then steps frames with GameFixture until the scene reacts, and reads back the
 * frames the client sends. Message builds a server frame as a short id followed by each field
 * encoded by its runtime type. EnterMap, Character, Task and ServerLeavesMap wrap Message for the
 * common server messages, while NextSkill and Skip read fields off client frames. Game state lives
 * in statics such as DisplayMap, Global, AfSettings, TaskManager and BuffController, so a test
 * that enters a map calls LeaveMap before it returns, and tests that change settings or lists put
 * them back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZalvaNo;

public class WorldTests
{
    [Fact]
    public void The_map_finds_a_road_around_blocked_cells_and_none_into_a_closed_room()
    {
        // Only GameFixture.Init is called here: the test sets DisplayMap's grid statics directly
        // and calls FindRoad with no LoopbackClient and no map message.
        GameFixture.Init();
        DisplayMap.mLogicWidth = 10;
        DisplayMap.mLogicHeight = 10;
        // mBlockData is indexed [x, y], and true marks a blocked cell; a fresh array starts with
        // every cell open.
        DisplayMap.mBlockData = new bool[10, 10];
        // This builds a wall down column x = 5 for y 0 to 8, leaving (5, 9) as the only gap, so
        // any road from (1, 1) to (8, 1) has to go down to row 9 and back up.
        for (int y = 0; y < 9; y++)
        {
            DisplayMap.mBlockData[5, y] = true;
        }

        List<Vector2> road = DisplayMap.FindRoad(new Vector2(1, 1), new Vector2(8, 1));
        Assert.NotNull(road);
        // The road's last cell must be the goal itself. The loop then walks the road from the
        // start and checks two things for each cell: it differs by at most one on both axes, so
        // diagonal steps count as one cell, and it is not blocked.
        Assert.Equal(new Vector2(8, 1), road[road.Count - 1]);
        Vector2 at = new Vector2(1, 1);
        foreach (Vector2 step in road)
        {
            Assert.True(Mathf.Abs(step.x - at.x) <= 1 && Mathf.Abs(step.y - at.y) <= 1, "a step is one cell");
            Assert.False(DisplayMap.mBlockData[(int)step.x, (int)step.y], "the road crosses a blocked cell");
            at = step;
        }
        // At least one step must lie in row 9, the only gap in the wall.
        Assert.Contains(road, s => s.y == 9);

        // Closing the gap makes the wall span the whole column, so the goal can't be reached and
        // FindRoad is expected to return null rather than an empty list.
        DisplayMap.mBlockData[5, 9] = true;
        Assert.Null(DisplayMap.FindRoad(new Vector2(1, 1), new Vector2(8, 1)));
    }

    [Fact]
    public void An_npc_dialog_from_the_server_opens_and_its_task_links_are_read()
    {
        GameFixture.Scene();
        XmlDataParse parse = XmlDataParse.mInstance;   // the scene's
        object opened = null;
        // The listener stores the payload of MSG_OPEN_DIALOG. It is removed in the finally block,
        // so a failing assertion can't leave it subscribed for later tests.
        System.Action<object> onOpen = p => opened = p;
        MsgDispatch.AddListener(XmlDataParse.MSG_OPEN_DIALOG, onOpen);
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // The html holds a font colour tag and an event:goto link whose colon-separated
                // fields end with the target's name, 铁匠.
                string html = "<font color='#ff0000'>去找</font><a href='event:goto:bq:20:30:铁匠'>铁匠</a>";
                // The npc id goes out as an unsigned int, the 0 as a 4-byte int, and the name and
                // the html each as zero-ended UTF-8.
                loopback.Send(Message(Cmd_s2c.cResShowNpcTalk, 7u, 0, "仓库", html));
                Assert.True(GameFixture.FramesUntil(() => opened != null));

                // The dialog event carries the html exactly as the server sent it, not a converted
                // form.
                Assert.Equal(html, opened);
                Assert.Equal("仓库", parse.mTalkNPCName);
                Assert.Equal("铁匠", parse.FindTaskTargetName(html));

                var task = new TaskData { mDesp = html };
                // HtmlPaser rewrites task.mDesp in place. The font tag turns into the [ff0000]…[-]
                // colour markup, and the link still yields its target name afterwards.
                parse.HtmlPaser(task);
                Assert.StartsWith("[ff0000]去找[-]", task.mDesp);
                Assert.Equal("铁匠", parse.FindTaskTargetName(task.mDesp));
            }
            finally
            {
                MsgDispatch.RemoveListener(XmlDataParse.MSG_OPEN_DIALOG, onOpen);
            }
        }
    }

    /// <summary>The server's map enter: the starting map "xsc" (新手村), the player at (20, 21).</summary>
    internal static void EnterMap(LoopbackClient loopback)
    {
        // The loader is created only when none exists, so one made earlier is kept.
        DisplayMap.netloaderM = DisplayMap.netloaderM ?? new ZalvaNo.InterSource.NetLoaderMaster();   // the login made it
        // The second and third fields, 20 and 21, are the player's cell. The scene test checks
        // them against the pixel position.
        loopback.Send(Message(Cmd_s2c.cNotifyEnterMap, "xsc", 20, 21, 4, 1, "xsc", "新手村", 3, 0, 0));
    }

    /// <summary>The server's character load (id 7 at 20,21; life 100 of the given most, mana 50; its VIP level): the main screen shows.</summary>
    internal static InterMsg.ByteArray Character(string name, int level = 1, int job = Global.JOB_WARRIOR, int maxHp = 100, int vip = 0)
    {
        // The name is written first. 7u goes out as an unsigned int and 0L as a 64-bit value;
        // every other argument is a 4-byte int. The id 7 is what the tests wait for in
        // DisplayMap.mTarget.mParam.
        return Message(Cmd_s2c.cBasicInfoChange, name, 7u, 20, 21, 4, 0, 0, 0, 0, 0L, level, 100, maxHp, 50, 50, 0, job, 200,
            0, 0, 0, vip, 0, 0, 0, 0, 0, 0u, 0, 0);
    }

        /// <summary>
        /// Each field is encoded by its runtime type. A string becomes its UTF-8 bytes plus a 0
        /// terminator, a uint becomes an unsigned int, a long becomes an int64, and anything else
        /// is unboxed with (int). A field therefore has to be a boxed int or an int-backed enum,
        /// because a short or byte would throw InvalidCastException. Example: Message(id, "xsc",
        /// 20) writes the short id, then 'x' 's' 'c' 0, then 20 in four bytes.
        /// </summary>
        internal static InterMsg.ByteArray Message(int id, params object[] fields)
    {
        var message = new InterMsg.ByteArray();
        message.writeShort(id);
        foreach (object field in fields)
        {
            if (field is string text)
            {
                message.writeBytes(System.Text.Encoding.UTF8.GetBytes(text));
                message.writeByte(0);
            }
            else if (field is uint id32)
            {
                message.writeUnsignedInt(id32);
            }
            else if (field is long id64)
            {
                message.writeInt64(id64);
            }
            else
            {
                message.writeInt((int)field);
            }
        }
        return message;
    }

    /// <summary>The server's leave of the map the character is in (17011): the map loading screen goes up until the next map.</summary>
    internal static void ServerLeavesMap(LoopbackClient loopback)
    {
        // With no fields the frame holds only its short id.
        InterMsg.ByteArray leave = Message(Cmd_s2c.cNotifyLeaveMap);
        leave.writeShort(0);   // a frame is read while more than its id is left
        loopback.Send(leave);
    }

    /// <summary>
    /// The wait is capped at 20 frames and its result is ignored, so the cleanup still runs when a
    /// map never finished loading.
    /// </summary>
    internal static void LeaveMap()
    {
        GameFixture.FramesUntil(() => DisplayMap.mGround == null || DisplayMap.mGround.initflag == 2, 20);   // its loading over first
        GameFixture.Frames(5);   // and its end heard
        Object.Destroy(DisplayMap.mTarget.gameObject);   // back out of the map for the tests that follow
        // mTarget is cleared so that the next test's wait on DisplayMap.mTarget != null can only
        // succeed once its own map has made a player.
        DisplayMap.mTarget = null;
    }

    [Fact]
    public void The_server_map_message_enters_the_map_its_data_is_read_and_the_minimap_names_it()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            LittleMap littleMap = GameObject.Find("UI").GetComponent<UIMsgReceive>().littleMap;
            // The label is emptied first, so the wait below passes only when the map enter writes
            // the name again.
            littleMap.Label_MapName.text = string.Empty;
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => littleMap.Label_MapName.text == "新手村", 20));
            Assert.Equal("xsc", DisplayMap.mMapName);
            // The cell (20, 21) from EnterMap gives pixels 960 and 672, at 48 pixels per cell
            // across and 32 down.
            Assert.Equal((20 * 48, 21 * 32), (DisplayMap.mTarget.mPixelPositionX, DisplayMap.mTarget.mPixelPositionY));
            LeaveMap();
        }
    }

    [Fact]
    public void Another_player_appears_on_the_map_walks_is_hurt_dies_and_goes()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid != null && DisplayMap.mTarget != null, 20));
            // The ghost's cell, 22 and 21, sits in the same field positions that the item test
            // checks against mLogicPositionX and mLogicPositionY.
            loopback.Send(Message(Cmd_s2c.cVisNotifyAppear, 55u, InterMsg.InterGhost.GHOST_TYPE_PLAYER, "Orc", 1, 1, 1, 0, 22, 21, 4, 100, 100, 0, 0, 0, 0));
            DisplayObjectPlayer orc = null;
            Assert.True(GameFixture.FramesUntil(() => (orc = DisplayMap.mLayerMid.find_object(55u) as DisplayObjectPlayer) != null, 10));
            // The client's ghost table is keyed by the id written as a decimal string.
            Assert.Equal("Orc", loopback.Client.mMap.mGhosts["55"].mName);

            // After this step message the ghost's mX must become 23, one cell on from 22.
            loopback.Send(Message(Cmd_s2c.cResStep, 23, 2, 55u, 21, 1));
            Assert.True(GameFixture.FramesUntil(() => loopback.Client.mMap.mGhosts["55"].mX == 23, 10));

            // hurt, then dead (each after the delay the server gives it)
            loopback.Send(Message(Cmd_s2c.cVisNotifyHp, 55u, 40, -60, 0, 1, 0));
            // The HP message carries the life left, 40, and the change, -60. The test checks that
            // mHp takes the 40.
            Assert.True(GameFixture.FramesUntil(() => loopback.Client.mMap.mGhosts["55"].mHp == 40, 10));
            loopback.Send(Message(Cmd_s2c.cVisNotifyDeath, 55u, 0, 0, 0, 1, 0));
            Assert.True(GameFixture.FramesUntil(() => loopback.Client.mMap.mGhosts["55"].mDead == 1, 10));
            // Death sets mHp to 0 as well as setting mDead.
            Assert.Equal(0, loopback.Client.mMap.mGhosts["55"].mHp);

            loopback.Send(Message(Cmd_s2c.cVisNotifyDisappear, 55u));
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid.find_object(55u) == null, 10));
            LeaveMap();
        }
    }

    [Fact]
    public void An_item_dropped_on_the_ground_lies_there_with_its_name()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid != null && DisplayMap.mTarget != null, 20));
            // The item definition is sent first, so the ground item with id 1001 has a definition
            // to show.
            loopback.SendItemDef(1001, "金创药", "mIconID:12");
            // The ghost type is GO_ITEM, and 1001 stands where a player's message has 1.
            loopback.Send(Message(Cmd_s2c.cVisNotifyAppear, 66u, (int)GameObjectType.GO_ITEM, "金创药", 1001, 1, 1, 0, 22, 22, 4, 100, 100, 0, 0, 0, 0));
            DisplayObjectItem item = null;
            Assert.True(GameFixture.FramesUntil(() => (item = DisplayMap.mLayerMid.find_object(66u) as DisplayObjectItem) != null, 10));
            Assert.Equal((22, 22), (item.mLogicPositionX, item.mLogicPositionY));
            LeaveMap();
        }
    }

    [Fact]
    public void Npc_windows_open_their_views_the_exp_exchange_the_timed_activity_the_activity_dungeons_and_the_limited_recharge()
    {
        GameFixture.Scene();
        // afmenu is closed before the test and again in the finally block, so the test starts and
        // ends with it shut.
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(1001, "金创药");
            EnterMap(loopback);   // the activity dungeons are offered in a map
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null, 20));
            try
            {
                // the exp exchange (165): npc#text#times left#buttons#rewards; a button talks to the npc
                loopback.Send(Message(Cmd_s2c.cResNpcTalk, 9u, 165, 0, "经验使者#兑换经验#3#兑换_dh1_#1001_2?"));
                ExperienceUIPanel exp = null;
                // The wait needs both the panel and the npc name from the text's first #-field;
                // the panel may exist before its labels are filled.
                Assert.True(GameFixture.FramesUntil(() => (exp = Object.FindObjectOfType<ExperienceUIPanel>()) != null && exp.m_lbl_npcName.text == "经验使者"));
                // The third #-field, 3, is shown in green after the remaining-exchanges label.
                Assert.Equal("[D5AB7D]剩余兑换次数：[-][00FF00]3[-]", exp.m_lbl_residue.text);
                AfButton exchange = exp.m_buttonsRoot.GetComponentInChildren<AfButton>();
                // onClick is called directly with the button's own Msg, which stands in for a
                // touch. The button built from "兑换_dh1_" carries dh1.
                exchange.onClick(0, exchange.Msg);
                InterMsg.ByteArray talk = loopback.Next(InterMsg.MsgID.MSG_NPC_TALK);
                // The client's talk frame holds the npc id 9u, then the button's text.
                Assert.Equal((9u, "dh1"), (talk.readUnsignedInt(), LoopbackClient.Text(talk)));

                // the timed activity (1, talk 0): title, text, rewards, notes, button
                loopback.Send(Message(Cmd_s2c.cResNpcTalk, 9u, 1, 0, "[panel]夺宝奇兵_x[/panel][text]每晚开启[/text][item]1001[/item][text]注意[/text][text]时间_20:00[/text][button]进入_jr[/button]?"));
                TimedActivityPanel timed = null;
                Assert.True(GameFixture.FramesUntil(() => (timed = Object.FindObjectOfType<TimedActivityPanel>()) != null && timed.title.text == "夺宝奇兵"));
                Assert.Equal(("每晚开启", "进入"), (timed.content.text, timed.buttonLable.text));
                timed.OnEnterButtonClick();
                // Skip steps over the 4-byte npc id, so the text read next is the button's event,
                // jr.
                Assert.Equal("jr", LoopbackClient.Text(Skip(loopback.Next(InterMsg.MsgID.MSG_NPC_TALK), 4)));

                // the activity dungeons (12): a row a dungeon (name_item_total_used_num_text_button_event#...)
                loopback.Send(Message(Cmd_s2c.cResNpcTalk, 9u, 12, 0, "地牢_1001_2_1_1_说明_挑战_tz#?x"));
                ActivityFBPlane plane = null;
                Assert.True(GameFixture.FramesUntil(() => (plane = Object.FindObjectOfType<ActivityFBPlane>()) != null));
                ActivityFBItem row = plane.u_grid.GetComponentInChildren<ActivityFBItem>();
                // The row's first _-field, 地牢, becomes the item name.
                Assert.Equal("地牢", row.itemUI.u_itmeName.text);
                Assert.Equal("剩余次数:    [00FF00]1[-]  次", row.itemUI.u_surplusNum.text);

                // the limited recharge activity (40): its tabs (talk 0), the first asked for; its rows (talk 1)
                loopback.Send(Message(Cmd_s2c.cResNpcTalk, 9u, 40, 0, "x$首充|5#累充|6?"));
                RechargeActivity recharge = null;
                Assert.True(GameFixture.FramesUntil(() => (recharge = Object.FindObjectOfType<RechargeActivity>()) != null));
                // Opening the recharge window makes the client ask for its first tab. The 5 read
                // third below is the number after 首充| in the tab list.
                InterMsg.ByteArray ask = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("czhd", "", "5"), (LoopbackClient.Text(ask), LoopbackClient.Text(ask), LoopbackClient.Text(ask)));
                loopback.Send(Message(Cmd_s2c.cResNpcTalk, 9u, 40, 1, "充值送礼$充100*1001&2|1001&1#充500*1001&5?"));
                // The two rows in the talk-1 text are separated by #, so exactly two RechargeRow
                // objects are expected.
                Assert.True(GameFixture.FramesUntil(() => recharge.rechargeRowTran.GetComponentsInChildren<RechargeRow>().Length == 2));
                // The title is the text before the $.
                Assert.Equal("充值送礼", recharge.labelText.text);
            }
            finally
            {
                // The windows are closed in finally, so a failed assertion still leaves no panel
                // open for the tests that follow.
                foreach (string name in new[] { "experienceuipanel", "timedactivitypanel", "activityfbplane", "afmenu" }) AFUIManager.GetInstance().Close(name);
                LeaveMap();
            }
        }
    }

    /// <summary>
    /// Skip moves the read position forward without reading and returns the same object, so a call
    /// can be chained into a read. Every caller here passes 4 to step over the npc id.
    /// </summary>
    static InterMsg.ByteArray Skip(InterMsg.ByteArray message, int bytes)
    {
        message.rpos += bytes;
        return message;
    }

    [Fact]
    public void The_main_player_dies_the_revive_panel_counts_the_free_relives_and_down_and_the_server_s_relive_closes_it()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            EnterMap(loopback);
            // The wait on mParam == 7 makes sure the character from SendCharacter is the map's
            // player before the death is sent.
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid != null && DisplayMap.mTarget != null && DisplayMap.mTarget.mParam == 7, 20));
            loopback.Send(Message(Cmd_s2c.cVisNotifyDeath, 7u, 0, 0, 0, 99, 2));   // killed by 99, two free relives
            RevivalController revive = null;
            // The inactive flag lets GetComponentInChildren find the panel even while its object
            // is hidden.
            Assert.True(GameFixture.FramesUntil(() => (revive = GameObject.Find("UI").GetComponentInChildren<RevivalController>(true)) != null, 10));
            Assert.Equal("免费[00ff00]2[-]次", revive.freeRevival.text);
            GameFixture.Frames(40);   // two seconds of the thirty
            // 30 seconds less the two that passed leaves 28.
            Assert.Equal("28[00ff00]秒[-]", revive.Label_Sce.text);
            Assert.True(Global.uiMsgReceive.IsDie);

            revive.NowRevival();   // where he fell
            // The revive request is read by its raw message id, and its first int must be 101.
            Assert.Equal(101, loopback.Next(12912).readInt());
            loopback.Send(Message(Cmd_s2c.cNotifyRelive, 7u, 1));
            // revive == null uses Unity's overloaded equality, which compares a destroyed
            // component equal to null. This wait therefore checks that the panel was destroyed and
            // the die flag cleared.
            Assert.True(GameFixture.FramesUntil(() => revive == null && !Global.uiMsgReceive.IsDie, 10));
            LeaveMap();
        }
    }

    [Fact]
    public void The_map_s_connections_stand_as_doors_and_a_life_change_moves_the_player_s_and_the_head_s_bars()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && DisplayMap.mTarget.mParam == 7, 20));
            // The fields are the map the connection leaves from, the map it leads to, that map's
            // shown name, the door's cell (24, 21), and 5, 5, 1.
            loopback.Send(Message(Cmd_s2c.cResMapConnInfo, "xsc", "bqjw", "比奇郊外", 24, 21, 5, 5, 1));
            DisplayObjectConn door = null;
            // The door appears as a DisplayObjectConn under the ground's map item object.
            Assert.True(GameFixture.FramesUntil(() => (door = DisplayMap.mGround.mMapItem.GetComponentInChildren<DisplayObjectConn>()) != null));
            Assert.Equal(("比奇郊外", 24, 21), (door.mMapconnName.text, door.mMapconnX, door.mMapconnY));

            // the character (id 7, life 100 of 200), then a blow: 50 left
            loopback.Send(Character("Hero", maxHp: 200));
            // The HP message for id 7 leaves 50 life.
            loopback.Send(Message(Cmd_s2c.cVisNotifyNpcHp, 7u, 50, 40, 0));
            LeftTopController head = Object.FindObjectOfType<LeftTopController>();
            // 50 of the 200 most gives 0.25. That value is exact in binary, so the equality with a
            // float holds.
            Assert.True(GameFixture.FramesUntil(() => head.mHpBar.value == 0.25f));
            Assert.Equal(50, DisplayMap.mTarget.mCurHp);
            LeaveMap();
        }
    }

    [Fact]
    public void A_task_s_hand_in_at_an_npc_talked_to_before_talks_to_it_again_when_the_player_comes_back()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && Global.mInterClient.mMap.mMap_ID == "xsc", 20));
            // This connection's door is at (1, 1), away from the smith at (24, 21) where the trace
            // link leads.
            loopback.Send(Message(Cmd_s2c.cResMapConnInfo, "xsc", "bqjw", "比奇郊外", 1, 1, 5, 5, 1));
            // The npc id 9 is the id the client's talk frame must carry once the player arrives.
            loopback.Send(Message(Cmd_s2c.cVisNotifyAppear, 9u, InterMsg.InterGhost.GHOST_TYPE_NPC, "铁匠", 1, 1, 1, 0, 24, 21, 4, 100, 100, 0, 0, 0, 0));
            loopback.Send(Task(TaskType.MainLine, 1, 1, "去找<a href='event:goto:xsc:24:21:铁匠'>铁匠</a>"));
            UILabel trace = null;
            Assert.True(GameFixture.FramesUntil(() => (trace = Global.uiMsgReceive._MiniTaskController._TaskLabelData.FindLabelById(TaskType.MainLine)) != null));
            // Invoking the label's onClick delegate stands in for touching the task trace, which
            // sends the player along the link.
            UIEventListener.Get(trace.gameObject).onClick(trace.gameObject);
            Assert.Equal(9u, loopback.Next(InterMsg.MsgID.MSG_NPC_TALK).readUnsignedInt());   // walked there, then talks
            // On arrival the cross-map walking flag must already be off.
            Assert.False(DisplayMap.mIsCrossAuto);
            loopback.Send(Message(Cmd_s2c.cResShowNpcTalk, 9u, 0, "铁匠", "<a href='event:talk_accept'>接受任务</a>"));
            DialogController dialog = Global.uiMsgReceive._dialogController;
            Assert.True(GameFixture.FramesUntil(() => dialog.gameObject.activeSelf));
            // SendMessage calls OnClick on the dialog object's components, as a touch on the
            // dialog would.
            dialog.SendMessage("OnClick");
            // Skip steps over the npc id to reach the link's event text.
            Assert.Equal("talk_accept", LoopbackClient.Text(Skip(loopback.Next(InterMsg.MsgID.MSG_NPC_TALK), 4)));
            Assert.True(GameFixture.FramesUntil(() => !dialog.gameObject.activeSelf));

            // the task's kill takes the player away, its hand-in brings him back: he talks to the smith again
            loopback.Send(Task(TaskType.MainLine, 2, 1, "杀死<a href='event:goto:xsc:30:25:鸡'>鸡</a>"));
            // The kill link points at (30, 25), so reaching x ≥ 28 shows the player set off; the
            // wait also needs the cross-map flag off.
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget.mLogicPositionX >= 28 && !DisplayMap.mIsCrossAuto, 20));
            loopback.Send(Task(TaskType.MainLine, 4, 1, "回复<a href='event:goto:xsc:24:21:铁匠'>铁匠</a>"));
            InterMsg.ByteArray talk = loopback.Next(InterMsg.MsgID.MSG_NPC_TALK);
            // On the hand-in state 4 the client talks to the smith, npc 9, again, this time with
            // the text 100.
            Assert.Equal((9u, "100"), (talk.readUnsignedInt(), LoopbackClient.Text(talk)));
            LeaveMap();
        }
    }

    [Fact]
    public void A_goto_link_to_another_map_walks_to_the_connection_leading_there_offers_the_fly_shoe_and_flies_or_says_no_road()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && Global.mInterClient.mMap.mMap_ID == "xsc", 20));
            // xsc leads to the outskirts (its exit at 24,21), and the outskirts lead to bq
            loopback.Send(Message(Cmd_s2c.cResMapConnInfo, "xsc", "bqjw", "比奇郊外", 24, 21, 5, 5, 1));
            // The outskirts lead on to bq, so a goto to bq from xsc has to go through the xsc door
            // at (24, 21).
            loopback.Send(Message(Cmd_s2c.cNotifyMiniMapConn, "bqjw", "bq"));
            Assert.True(GameFixture.FramesUntil(() => Global.mInterClient.mMiniMapConn.ContainsKey("bqjw")));

            XmlDataParse.mInstance.ParseLinkText("event:goto:bq:30:30:铁匠", string.Empty);
            // The walk frame is only taken off the queue; the assertions that follow check the
            // client's state.
            InterMsg.ByteArray step = loopback.Next(InterMsg.MsgID.MSG_WALK);
            Assert.True(DisplayMap.mIsCrossAuto);
            // The player starts at x 20 and must move toward the door at x 24.
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget.mLogicPositionX > 20));

            // the fly shoe is offered: it flies to the link's place
            Assert.True(GameFixture.FramesUntil(() => FlyShoeButton.Instance != null && FlyShoeButton.Instance.gameObject.activeSelf));
            Assert.Equal("[00ff16]免费使用[-]", FlyShoeButton.Instance.mFlyShoeNum.text);
            FlyShoeButton.Instance.Click_FlyButton();
            // The fly request carries the link's map as text and then its cell as two ints.
            InterMsg.ByteArray fly = loopback.Next(InterMsg.MsgID.MSG_FLY);
            Assert.Equal("bq", LoopbackClient.Text(fly));
            Assert.Equal((30, 30), (fly.readInt(), fly.readInt()));

            // a map nothing leads to
            string tip = null;
            // The listener catches the alert text. It is removed right after one frame, before any
            // assertion can fail.
            System.Action<object> onTip = p => tip = (string)p;
            MsgDispatch.AddListener(LocalMsgType.SHOWALERT, onTip);
            // No connection leads to zz, so the client should show the no-road alert instead of
            // walking.
            XmlDataParse.mInstance.ParseLinkText("event:goto:zz:1:1:无名", string.Empty);
            GameFixture.Frames(1);
            MsgDispatch.RemoveListener(LocalMsgType.SHOWALERT, onTip);
            Assert.Equal(Global.FindRoadTips2, tip);
            // Walking and the cross-map flag are stopped here, so later tests don't start
            // mid-walk.
            DisplayMap.mTarget.StopGoto();
            DisplayMap.mIsCrossAuto = false;
            LeaveMap();
        }
    }

    /// <summary>The next skill the client uses: its id and target.</summary>
    static (int, uint) NextSkill(LoopbackClient loopback)
    {
        // The client's skill frame is read in order: the skill id, two ints that are skipped, then
        // the target's unsigned id.
        InterMsg.ByteArray skill = loopback.Next(InterMsg.MsgID.MSG_USE_SKILL);
        int id = skill.readInt();
        skill.readInt();
        skill.readInt();
        return (id, skill.readUnsignedInt());
    }

    [Fact]
    public void The_hook_kills_the_monsters_in_turn_with_the_warrior_s_skills_drinks_a_potion_when_hp_runs_low_and_stops_when_a_target_is_picked()
    {
        GameFixture.Scene();
        // Both settings are saved here because the test changes them, and they are put back at its
        // end.
        bool autoHp = AfSettings.IsAutoUse_HpMdc;
        int autoHpBelow = AfSettings.AutoUse_HpMdc_persents;
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hooker", 30);   // a warrior
            loopback.Send(Message(Cmd_s2c.cResEnterMap, 100));   // the game entered: the skill tables are read
            foreach (int learned in new[] { 103, 104 })
            {
                loopback.Send(Message(Cmd_s2c.cResSkillDesp, learned, 1, 0, 0, 0, 0, 0, 5, 0));   // five mana a use
                // The skill notice follows the skill's description for each of 103 and 104, so
                // both are learned before the hook starts.
                loopback.Send(Message(Cmd_s2c.cResNotifySkill, learned, 1, 0, 0, 1, 0));
            }
            ServerLeavesMap(loopback);   // the server moves the character: it leaves the map it was in
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid != null && DisplayMap.mTarget != null && DisplayMap.mTarget.mParam == 7
                && DisplayMap.mGround.initflag == 2 && !DisplayMap.mIsStopDoingSth, 20));   // in, and free to act
            // The hook controller is taken from the Game object's message receiver, where the hook
            // button's logic lives.
            HookController hook = GameObject.Find("Game").GetComponent<GameMsgReceive>()._hookController;
            // a hen three cells away, a deer one cell away
            loopback.Send(Message(Cmd_s2c.cVisNotifyAppear, 61u, InterMsg.InterGhost.GHOST_TYPE_MONSTER, "鸡", 1, 1, 1, 0, 23, 21, 4, 100, 100, 0, 0, 0, 0));
            loopback.Send(Message(Cmd_s2c.cVisNotifyAppear, 62u, InterMsg.InterGhost.GHOST_TYPE_MONSTER, "鹿", 1, 1, 1, 0, 21, 21, 4, 100, 100, 0, 0, 0, 0));
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid.find_object(61u) != null && DisplayMap.mLayerMid.find_object(62u) != null, 10));

            hook.Hook();   // the hook button
            Assert.Equal((104, 62u), NextSkill(loopback));   // the deer beside, two monsters near: the warrior's sweep
            // An auto-fight state of 1 together with mStartAutoFight marks the hook as running.
            Assert.Equal(1, DisplayMap.mAutoFightState);
            Assert.True(DisplayMap.mStartAutoFight);

            loopback.Send(Message(Cmd_s2c.cVisNotifyDeath, 62u, 0, 0, 0, 1, 0));   // the deer dies: the hook walks to the hen and fights it
            // The walk toward the hen is only taken off the queue; the skills sent afterwards are
            // what get checked.
            loopback.Next(InterMsg.MsgID.MSG_WALK);
            (int, uint) used;
            // The loop discards skills aimed at other targets until one is aimed at the hen, 61.
            do used = NextSkill(loopback); while (used.Item2 != 61u);
            Assert.Equal(103, used.Item1);   // one monster left: the warrior's strike

            // a potion comes into the bag; then the HP falls below the setting's 60%
            loopback.SendItemDef(1001, "金创药", "mHpRecover:50");
            // The first value, 3, comes back as the first int of the client's use request, ahead
            // of the item id.
            loopback.SendItem(3, 1001, 5);
            // The hook records the potion it will drink, and that has to be set before life falls.
            Assert.True(GameFixture.FramesUntil(() => hook.UseHPItemID == 1001));
            AfSettings.IsAutoUse_HpMdc = true;
            AfSettings.AutoUse_HpMdc_persents = 60;
            // The life left drops to 10, which the hook compares with the 60 set above.
            loopback.Send(Message(Cmd_s2c.cVisNotifyNpcHp, 7u, 10, 50, 0));
            InterMsg.ByteArray use = loopback.Next(InterMsg.MsgID.MSG_BAG_USE_ITEM);
            Assert.Equal((3, 1001), (use.readInt(), use.readInt()));

            Global.uiMsgReceive.Rotary.TabClickMonster();   // the player picks a target: the hook stops
            GameFixture.Frames(1);
            // A state of 0 means the hook is off.
            Assert.Equal(0, DisplayMap.mAutoFightState);
            loopback.Send(Message(Cmd_s2c.cVisNotifyDisappear, 61u));
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid.find_object(61u) == null, 10));
            LeaveMap();
        }
        // The settings saved at the start are restored.
        AfSettings.IsAutoUse_HpMdc = autoHp;
        AfSettings.AutoUse_HpMdc_persents = autoHpBelow;
    }

    [Fact]
    public void The_server_s_tasks_are_kept_in_their_order_and_when_the_main_task_moves_on_the_player_goes_to_its_target()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && DisplayMap.mTarget.mParam == 7, 20));
            loopback.Send(Message(Cmd_s2c.cResMapConnInfo, "xsc", "bqjw", "比奇郊外", 1, 1, 5, 5, 1));
            // Tasks from earlier tests are cleared, so the count of two below covers only the
            // tasks sent here.
            TaskManager.Instance.Clear();
            // the main task (150) second in the list, a training task (154) first
            loopback.Send(Task(TaskType.MainLine, 1, 2, "去找<a href='event:goto:xsc:25:21:铁匠'>铁匠</a>"));
            // This task is sent second but carries order 1.
            loopback.Send(Task(TaskType.Lilian, 1, 1, "历练:<a href='event:goto:xsc:28:21:老兵'>老兵</a>"));
            Assert.True(GameFixture.FramesUntil(() => TaskManager.Instance.mTaskMap.Count == 2));
            // The key order follows each task's order field, not the order the messages arrived
            // in, so Lilian comes first.
            Assert.Equal(new[] { TaskType.Lilian, TaskType.MainLine }, new List<int>(TaskManager.Instance.mTaskMap.Keys));
            Assert.Contains("铁匠", TaskManager.Instance.mTaskMap[TaskType.MainLine].mDesp);

            // the main task moves on: the player sets off for its target
            loopback.Send(Task(TaskType.MainLine, 2, 2, "去找<a href='event:goto:xsc:25:21:铁匠'>铁匠</a>"));
            // Only the walk frame is awaited. The flags and the current task are checked right
            // after it.
            loopback.Next(InterMsg.MsgID.MSG_WALK);
            Assert.True(DisplayMap.mIsDoingTask);
            Assert.Equal(TaskType.MainLine, TaskManager.Instance.Current);
            Assert.Equal("铁匠", TaskManager.Instance.GetCurrentTaskTarget());
            // Walking and the task flag are reset so the trace click below starts from rest.
            DisplayMap.mTarget.StopGoto();
            DisplayMap.mIsDoingTask = false;

            // the training task's link in the trace beside the map, touched: the player goes to its npc
            UILabel training = Global.uiMsgReceive._MiniTaskController._TaskLabelData.FindLabelById(TaskType.Lilian);
            UIEventListener.Get(training.gameObject).onClick(training.gameObject);
            loopback.Next(InterMsg.MsgID.MSG_WALK);
            // The target name comes from the last field of the training task's link.
            Assert.Equal("老兵", DisplayMap.mLastFindTargetName);
            DisplayMap.mTarget.StopGoto();
            TaskManager.Instance.Clear();
            LeaveMap();
        }
    }

    /// <summary>The server's task message: id, flags, state, three params, order, name, text.</summary>
    static InterMsg.ByteArray Task(int id, int state, int order, string desp)
    {
        // The shorts are written by hand after this call, because Message writes every int field
        // as four bytes.
        InterMsg.ByteArray task = Message(Cmd_s2c.cNotifyTaskInfo, id, 0);
        task.writeShort(state);
        foreach (int param in new[] { 0, 0, 0 }) task.writeShort(param);
        task.writeInt(order);
        foreach (string text in new[] { "任务" + id, desp })
        {
            task.writeBytes(System.Text.Encoding.UTF8.GetBytes(text));
            task.writeByte(0);
        }
        return task;
    }

    [Fact]
    public void An_npc_shows_the_task_flag_the_server_gives_it_to_take_or_to_hand_in_and_none_otherwise()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid != null && DisplayMap.mTarget != null, 20));
            loopback.Send(Message(Cmd_s2c.cVisNotifyAppear, 70u, InterMsg.InterGhost.GHOST_TYPE_NPC, "铁匠", 1, 1, 1, 0, 25, 21, 4, 100, 100, 0, 0, 0, 0));
            DisplayObjectPlayer smith = null;
            Assert.True(GameFixture.FramesUntil(() => (smith = DisplayMap.mLayerMid.find_object(70u) as DisplayObjectPlayer) != null, 10));
            // Each case pairs a flag value with the sprite it should show: 1 shows taskb, 10 shows
            // taska, and 0 hides the flag.
            foreach (var (flags, sprite) in new[] { (1, "taskb"), (10, "taska"), (0, null) })
            {
                loopback.Send(Message(Cmd_s2c.cNotifySetNpcState, 70u, flags));
                Assert.True(GameFixture.FramesUntil(() => loopback.Client.mMap.mGhosts["70"].mNpcShowFlags == flags));
                // One more frame passes after the ghost data changes, so the npc's view can pick
                // up the new flag.
                GameFixture.Frames(1);
                Assert.Equal(sprite != null, smith.Npc_flags.gameObject.activeSelf);
                if (sprite != null) Assert.Equal(sprite, smith.Npc_flags.flag.spriteName);
            }
            loopback.Send(Message(Cmd_s2c.cVisNotifyDisappear, 70u));
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid.find_object(70u) == null, 10));
            LeaveMap();
        }
    }

    [Fact]
    public void A_status_on_the_main_player_shows_its_buff_icon_until_it_ends_and_one_on_another_player_shows_on_that_player()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && DisplayMap.mTarget.mParam == 7, 20));
            // Any buffs left by earlier tests are removed, so the key check starts from an empty
            // list.
            BuffController.Instance.RemoveAllBuffItem();
            loopback.Send(Message(Cmd_s2c.cNotifyStatus, 7u, 2, 10, 0));   // the magic shield, ten seconds
            Assert.True(GameFixture.FramesUntil(() => BuffController.Instance.mBuffs.ContainsKey(2)));
            Assert.Equal(("buff13", "魔法防御增强"), (BuffController.Instance.mBuffs[2].icon, BuffController.Instance.mBuffs[2].name));
            // A duration of 0 ends the status, and its buff leaves the list.
            loopback.Send(Message(Cmd_s2c.cNotifyStatus, 7u, 2, 0, 0));
            Assert.True(GameFixture.FramesUntil(() => !BuffController.Instance.mBuffs.ContainsKey(2)));

            loopback.Send(Message(Cmd_s2c.cVisNotifyAppear, 56u, InterMsg.InterGhost.GHOST_TYPE_PLAYER, "Elf", 1, 1, 1, 0, 22, 21, 4, 100, 100, 0, 0, 0, 0));
            DisplayObjectPlayer elf = null;
            Assert.True(GameFixture.FramesUntil(() => (elf = DisplayMap.mLayerMid.find_object(56u) as DisplayObjectPlayer) != null, 10));
            loopback.Send(Message(Cmd_s2c.cNotifyStatus, 56u, 1, 10, 0));   // invisible
            Assert.True(GameFixture.FramesUntil(() => elf.mAlphaColor));
            // A status on another player shows only on that player and adds nothing to the main
            // player's buff list.
            Assert.Empty(BuffController.Instance.mBuffs);
            loopback.Send(Message(Cmd_s2c.cVisNotifyDisappear, 56u));
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mLayerMid.find_object(56u) == null, 10));
            LeaveMap();
        }
    }

    [Fact]
    public void A_map_that_finishes_loading_with_the_connection_gone_sends_the_player_back_to_the_login()
    {
        GameFixture.Scene();
        // The login window is closed first, so the LoginPanel found below can only be one this
        // test opened.
        AFUIManager.GetInstance().Close("login");
        using (var loopback = new LoopbackClient())
        {
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null, 20));
            Global.mInterClient = null;   // the connection was given up meanwhile
            Object.FindObjectOfType<DisplayGround>().CloseLoading();   // as the map's load ends it
            // No LeaveMap is needed here, because the return to the login already clears
            // DisplayMap.mTarget.
            Assert.True(GameFixture.FramesUntil(() => Object.FindObjectOfType<LoginPanel>() != null && DisplayMap.mTarget == null));
        }
    }

    [Fact]
    public void Leaving_a_map_puts_up_the_map_loading_screen_until_the_next_map_is_in()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && DisplayMap.mGround.initflag == 2, 20));   // in, its own loading over
            GameFixture.Frames(5);   // and the loading screen's end heard
            CameraEffect camera = GameObject.Find("UI").GetComponent<UIMsgReceive>().GameCameraEffect;
            // Before the map is left, the camera's loading screen must be down.
            Assert.False(camera.showLoading);
            DownController.Instance.OpenSetting();   // a window, and a panel over it that hides it
            // The view-info message opens the dungeon panel over the settings window.
            loopback.SendLua(10023, 1, new PublicCopy.Msg_S_C_View_Info { nPublicCopyId = 2, strPubilcCopyName = "转生神殿", strPublicCopyExplain1 = "", strPublicCopyExplain2 = "", strItemdName = "卷轴", nParam1 = 3 });
            // The wait needs both the dungeon panel open and the full-screen shield not showing.
            Assert.True(GameFixture.FramesUntil(() => Object.FindObjectOfType<DungeonsPanel>() != null && !AfWindowMgr.Instance.FullshieldShowing()));
            ServerLeavesMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => camera.showLoading));
            // Leaving the map closes both windows, and the settings window hidden under the panel
            // is not reopened.
            Assert.Null(Object.FindObjectOfType<DungeonsPanel>());   // both closed: the hidden window does not come back
            Assert.Null(AfWindowMgr.Instance.curWindow);
            MapLoading loading = Object.FindObjectOfType<MapLoading>();
            // The map loading screen drives the same camera effect that the UI holds.
            Assert.Same(camera, loading.mCameraEffect);
            Assert.True(loading.gameObject.activeInHierarchy);

            // the next map is in: the loading screen goes and the player may act again
            EnterMap(loopback);
            // loading == null relies on Unity's destroyed-object equality, so the loading screen
            // must be destroyed. The player must also be free to act, and the map-change flag must
            // be off.
            Assert.True(GameFixture.FramesUntil(() => !camera.showLoading && loading == null && !DisplayMap.mIsStopDoingSth && !DisplayMap.ChangeMapLoading, 20));
            LeaveMap();
        }
    }
}
