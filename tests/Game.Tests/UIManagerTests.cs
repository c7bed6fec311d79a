/*
 * Exercises the UI layer through its public entry points: AFUIManager opening and closing panels
 * by name, the menu window's bar and pages, the red-point tree, the item tip, floating money tips,
 * the help popup, the guide and the toast NPC's window. Tests that need server data send it
 * through a loopback connection and read back what the client asks for; others call the panels
 * directly. Where a panel's change shows only after Unity updates, GameFixture.Frames or
 * FramesUntil advances frames before the check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UIManagerTests
{
    [Fact]
    public void A_panel_opens_by_name_under_the_UI_root_and_closes()
    {
        GameFixture.Scene();
        Transform root = GameObject.Find("UI").transform;
        // Closing first and letting a frame pass for the destroy gives a child count without the
        // panel, to compare against after an unknown name is opened.
        AFUIManager.GetInstance().Close("taskpanel");
        GameFixture.Frames(1);
        int children = root.childCount;
        GameObject opened = null;
        object initParam = null;
        // The open callback receives the new panel, and the init callback receives the "hello"
        // parameter.
        AFUIManager.GetInstance().OpenCommon("taskpanel", "hello", (AFUIManager.OpenCallBack)(go => opened = go), (go, p) => initParam = p);
        Assert.NotNull(opened);
        Assert.Same(root, opened.transform.parent);
        Assert.Equal("hello", initParam);

        AFUIManager.GetInstance().Close("taskpanel");
        GameFixture.Frames(1);
        // Unity's equality treats a destroyed object as null, which a plain reference check would
        // not see.
        Assert.True(opened == null);

        AFUIManager.GetInstance().OpenCommon("no such panel");
        Assert.Equal(children, root.childCount);
    }

    [Fact]
    public void Opening_a_panel_hides_its_parents_until_it_closes_and_closes_the_panels_its_conditions_beat()
    {
        GameFixture.Scene();
        // The private panel table is read by reflection so test panels can be added to it.
        var table = (Dictionary<string, AFUIData>)typeof(AFUIManager).GetField("panelDataDic",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(AFUIManager.GetInstance());
        // a bag under a tip that names it its parent; a ranked popup of level 5 beats (">") a level-3 one and not a level-9 one
        table["t_bag"] = new AFUIData { name = "t_bag", path = "t_bag" };
        table["t_tip"] = new AFUIData { name = "t_tip", path = "t_tip", parentList = { "t_bag" } };
        foreach (int level in new[] { 3, 5, 9 })
        {
            // Condition type 1 compares each popup's level, and only t_pop5 uses ">".
            table["t_pop" + level] = new AFUIData { name = "t_pop" + level, path = "t_pop" + level,
                conditionList = { new AFUICondition { conditionType = 1, value = level, compareType = level == 5 ? ">" : "==" } } };
        }
        var opened = new Dictionary<string, GameObject>();
        // t_pop3 and t_pop9 are opened before t_pop5 so that t_pop5's condition is tested against
        // both.
        foreach (string name in new[] { "t_bag", "t_tip", "t_pop3", "t_pop9", "t_pop5" })
        {
            AFUIManager.GetInstance().OpenCommon(name, null, (AFUIManager.OpenCallBack)(go => opened[name] = go));
        }
        GameFixture.Frames(1);
        // t_tip names t_bag its parent, so opening it hid the bag.
        Assert.False(opened["t_bag"].activeSelf);
        Assert.True(opened["t_pop3"] == null);
        Assert.True(opened["t_pop9"] != null && opened["t_pop5"] != null);

        AFUIManager.GetInstance().Close("t_tip");
        // The bag shows again as soon as its child closes, without waiting a frame.
        Assert.True(opened["t_bag"].activeSelf);
        AFUIManager.GetInstance().OpenCommon("t_bag");
        // Opening a panel that is already open adds no second copy: exactly one transform,
        // inactive ones included, has a name starting with t_bag.
        Assert.Single(GameObject.Find("UI").GetComponentsInChildren<Transform>(true), t => t.name.StartsWith("t_bag"));
        foreach (string name in opened.Keys) AFUIManager.GetInstance().Close(name);
    }

    /// <summary>The names an afmenu window's bar lists.</summary>
    public static string[] Bar(AfWindow window)
    {
        // Without includeInactive only shown items are read, so the bar's hidden template never
        // appears in the list.
        return System.Array.ConvertAll(window.afMenuBg.items.GetComponentsInChildren<MenuInfo>(), item => item.nameLabel.text);
    }

    [Fact]
    public void The_afmenu_window_shows_a_menu_from_its_file_and_its_panel_hears_the_menu()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        var loopback = new LoopbackClient();
        try
        {
            DownController.Instance.OnPaiHang();   // the bottom menu's 排行
            GameFixture.Frames(1);
            AfWindow window = AfWindowMgr.Instance.curWindow;
            Assert.Equal("等级榜", window.curMainMenu);
            Assert.Equal("等级榜", window.afMenuBg.titleLbl.text);
            Assert.NotNull(window.afContent.curContent.GetComponent<Ranking>());
            // the ranking panel heard its menu: it asks the server for the level chart's first page
            InterMsg.ByteArray request = loopback.Read();
            Assert.Equal(15184, request.readShort());
            Assert.Equal(100, request.readInt());
            Assert.Equal(0, request.readInt());

            // the window's bar lists its own group's pages, and a touch on one switches to it
            Assert.Equal(new[] { "等级榜", "战神榜", "法神榜", "道尊榜", "神翼榜", "坐骑榜", "神装榜" }, Bar(window));
            window.GetBtnTransform("战神榜").gameObject.SendMessage("OnClick");
            GameFixture.Frames(1);
            Assert.Same(window, AfWindowMgr.Instance.curWindow);
            Assert.Equal("战神榜", window.curMainMenu);
            // Other requests with the same message id are skipped until the one for chart 101
            // arrives.
            while (loopback.Next(15184).readInt() != 101) { }   // the warriors' chart is asked

            // a page of no group stands alone in its bar: the bag's reaches neither the depot nor the recycling
            DownController.Instance.OnBeiBao();
            GameFixture.Frames(1);
            Assert.Equal(new[] { "背包" }, Bar(AfWindowMgr.Instance.curWindow));
            Assert.False(window.afMenuBg.itemPref.activeSelf);   // the bar's template shows no blank item

            // the bottom menu's 成就 reaches the medal through its bar
            DownController.Instance.OnChengJiu();
            GameFixture.Frames(1);
            Assert.Equal(new[] { "勋章", "成就" }, Bar(AfWindowMgr.Instance.curWindow));
            GameFixture.TouchBar("勋章");
            Assert.NotNull(AfWindowMgr.Instance.curWindow.afContent.curContent.GetComponent<Medal>());

            AFUIManager.GetInstance().Close("afmenu");
            GameFixture.Frames(1);
            // After the close and one frame, the manager has no current window.
            Assert.Null(AfWindowMgr.Instance.curWindow);
        }
        finally
        {
            AFUIManager.GetInstance().Close("afmenu");
            // The connection is disposed in finally, after the window that used it is closed.
            loopback.Dispose();
        }
    }

    [Fact]
    public void A_red_point_from_the_server_lights_its_item_and_the_items_above_it_until_it_is_cleared()
    {
        GameFixture.Init();
        var notices = new NoticeSystem();
        var signIn = new GameObject("SignInRedPoint");
        var welfare = new GameObject("WelfareRedPoint");
        var mail = new GameObject("MailRedPoint");
        // Each red point is registered under a slash path, and lighting one also lights the path
        // above it, so 福利 lights with 福利/签到奖励 while 头像/邮件 stays off.
        notices.Register("福利/签到奖励", signIn);
        notices.Register("福利", welfare);
        notices.Register("头像/邮件", mail);
        Assert.False(signIn.activeSelf || welfare.activeSelf || mail.activeSelf);

        notices.DataHandler(19, 1);    // the server's red point 19: the sign-in reward
        Assert.True(signIn.activeSelf && welfare.activeSelf);
        Assert.False(mail.activeSelf);

        // A value of 0 clears the item and, with no other child lit, its parent too.
        notices.DataHandler(19, 0);
        Assert.False(signIn.activeSelf || welfare.activeSelf);
        foreach (GameObject go in new[] { signIn, welfare, mail }) Object.Destroy(go);
    }

    [Fact]
    public void The_item_tip_shows_an_item_beside_the_worn_one_and_its_buttons_and_asks_the_server_for_an_unknown_item()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20001, "屠龙", "mQuality:4", "mDesp:传说之刃");
            loopback.SendItemDef(20002, "木剑", "mQuality:1");
            loopback.SendItemDef(1001, "金创药", "mQuality:1", "mDesp:恢复生命");
            // Slot -4 holds 20002, the worn weapon the tip compares against.
            loopback.SendItem(-4, 20002);   // the worn weapon
            ItemTipPanel tip = ItemTipPanel.Instance;

            tip.Init(null, 20001);
            // A weapon with one worn shows two panels: the item in itemTipsOne and the worn one in
            // itemTipsTwo.
            Assert.True(tip.Content.activeSelf && tip.itemTipsOne.gameObject.activeSelf && tip.itemTipsTwo.gameObject.activeSelf);
            Assert.Contains("屠龙", tip.itemTipsOne.mName.text);
            Assert.Equal("传说之刃", tip.itemTipsOne.mDesp.text);
            Assert.Contains("木剑", tip.itemTipsTwo.mName.text);
            Assert.False(tip.propTip.gameObject.activeSelf);

            bool used = false;
            tip.InitButton(new Dictionary<string, ItemTipButtonMsg.ClickCallBack> { { "UseButton", () => used = true } });
            // Four frames let the button grid lay out before it is checked.
            GameFixture.Frames(4);
            Transform use = tip.GetUseButtonTransform();
            Assert.True(tip.ButtonGrid.gameObject.activeSelf && use.gameObject.activeSelf);
            // Only the one button given a callback is shown.
            Assert.Single(tip.ButtonArr, b => b.gameObject.activeSelf);
            use.SendMessage("OnClick");
            Assert.True(used);
            // A button's touch runs its callback and then hides the tip's content.
            Assert.False(tip.Content.activeSelf);

            // a prop has its own panel, without a comparison
            tip.Init(null, 1001);
            Assert.True(tip.propTip.gameObject.activeSelf);
            Assert.False(tip.itemTipsOne.gameObject.activeSelf || tip.itemTipsTwo.gameObject.activeSelf);
            Assert.Contains("金创药", tip.propTip.nameLabel.text);

            // an item the client does not know is asked of the server
            tip.Init(null, 30001);
            // Item 30001 has no definition, so the tip sends its id in a MSG_GET_ITEM_DESP
            // request.
            InterMsg.ByteArray ask = loopback.Next((int)InterMsg.MsgID.MSG_GET_ITEM_DESP);
            Assert.Equal(30001, ask.readInt());
            // The server never answers here, so the tip's coroutines are stopped before it closes.
            tip.StopAllCoroutines();
            tip.CloseTip();
        }
    }

    [Fact]
    public void A_money_change_floats_its_gain_once_the_map_is_in_and_the_label_fades_back_to_its_pool()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            WorldTests.EnterMap(loopback);
            // Money tips float only once the map is in, so the test waits for the ground's
            // initflag to reach 2.
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mGround != null && DisplayMap.mGround.initflag == 2));
            FloatingTip tips = GameObject.Find("UI").GetComponent<UIMsgReceive>()._ChatMessage.m_normalFloatingTips;
            tips.Clear();   // the earlier tests' notices
            // the money after the change, then the change: 100 gold
            loopback.Send(WorldTests.Message(Cmd_s2c.cBasicCurrencyChange, 1100L, 0L, 0, 0, 0, 0, 100L, 0, 0, 0, 0, 0));
            TipsLabel label = null;
            Assert.True(GameFixture.FramesUntil(() => (label = tips.GetComponentsInChildren<TipsLabel>().FirstOrDefault(l => l.m_label.text.Contains("获得金币x100"))) != null));
            // The label hides when its fade ends, and by then it sits under the Pool object as its
            // parent's parent.
            Assert.True(GameFixture.FramesUntil(() => !label.gameObject.activeSelf));
            Assert.Equal(GameObject.Find("Pool").transform, label.transform.parent.parent);
            WorldTests.LeaveMap();
        }
    }

    [Fact]
    public void The_help_popup_shows_its_title_and_text_and_its_close_button_clears_it()
    {
        GameFixture.Scene();
        PubHelp help = PubHelp.Instance;
        help.ShowHelp("合成说明", "放入材料即可合成", 100, "Default", 528, 275);
        Assert.True(help.mContent.activeSelf);
        Assert.Equal("合成说明", help.mTitle.text);
        Assert.Equal("放入材料即可合成", help.mDesp.text);
        // The third argument becomes the help panel's depth.
        Assert.Equal(100, help.mPanel.depth);

        // The close button's onClick delegate is invoked directly, as a touch would invoke it.
        UIEventListener.Get(help.mClose.gameObject).onClick(help.mClose.gameObject);
        Assert.False(help.mContent.activeSelf);
        // Closing also empties the text.
        Assert.Equal(string.Empty, help.mDesp.text);
    }

    [Fact]
    public void The_guide_takes_its_steps_from_the_server_and_a_task_it_names_moves_it_on_tells_the_server_and_opens_its_menu()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            var info = new GuideMsg.Msg_S_C_Guide_Answer_Info { bEnd = false };
            info.guideList.Add(new GuideMsg.sGuideInfo { nID = 511, nState = 0 });
            loopback.SendLua(10031, 0, info);
            // Guide 511 at state 0 is the step that the task below moves on.
            Assert.True(GameFixture.FramesUntil(() => GuideManager.Instance().CheckGuideState(511) == 0));

            // the task at state 5110 names the recycling guide (511) at its first step
            InterMsg.ByteArray task = WorldTests.Message(Cmd_s2c.cNotifyTaskInfo, 51, 0);
            task.writeShort(5110);
            foreach (int param in new[] { 0, 0, 0 }) task.writeShort(param);
            task.writeInt(0);
            foreach (string text in new[] { "回收装备", "回收一件装备" })
            {
                task.writeBytes(System.Text.Encoding.UTF8.GetBytes(text));
                task.writeByte(0);
            }
            loopback.Send(task);
            string system;
            int id;
            var step = Global.ProtoDeserialize<GuideMsg.Msg_C_S_Guide_Set_State>(loopback.ReadLua(out system, out id));
            // The client tells the GuideMsg system with message 102 that guide 511 is at step 1,
            // and keeps that state itself.
            Assert.Equal(("GuideMsg", 102, 511, 1), (system, id, step.nID, step.nState));
            Assert.Equal(1, GuideManager.Instance().CheckGuideState(511));
            GameFixture.Frames(1);
            Assert.Equal("回收", AfWindowMgr.Instance.curWindow.curMainMenu);
            // its tip shows on the one-key pick; a touch on its frame picks, tells the server the next step and shows it
            GuidePanel tip = AfWindowMgr.Instance.GetComponentInChildren<GuidePanel>();
            Assert.True(tip.gameObject.activeSelf);
            tip.SelectFrame.gameObject.SendMessage("OnClick");
            step = Global.ProtoDeserialize<GuideMsg.Msg_C_S_Guide_Set_State>(loopback.ReadLua(out system, out id));
            // The touch moves the guide to step 2, and the tip stays shown for it.
            Assert.Equal((102, 511, 2), (id, step.nID, step.nState));
            Assert.True(tip.gameObject.activeSelf);

            // the server says every guide is done: none triggers any more
            loopback.SendLua(10031, 0, new GuideMsg.Msg_S_C_Guide_Answer_Info { bEnd = true });
            Assert.True(GameFixture.FramesUntil(() => GuideManager.GuideEnd));
            int stepNow = 0;
            Assert.False(GuideManager.Instance().IsTriggerGuideID(511, ref stepNow));
            // GuideEnd is static, so it is set back to false to leave later tests able to trigger
            // guides.
            GuideManager.GuideEnd = false;
        }
        // The menu window the guide opened is closed after the connection is disposed.
        AFUIManager.GetInstance().Close("afmenu");
    }

    [Fact]
    public void The_toast_npc_window_shows_the_time_and_drinks_left_lists_its_page_of_wines_and_a_drink_counts_down()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("toastpanel");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(2001, "竹叶青", "mQuality:1", "mIconID:7");
            // A two-byte file is written as icon 7 in an asset directory, and MAINURL points the
            // client at it; MAINURL is emptied again once the icon has loaded.
            string assets = System.IO.Path.Combine(GameFixture.SaveDir, "assets");   // the asset server's icons
            System.IO.Directory.CreateDirectory(assets + "/data/i");
            System.IO.File.WriteAllBytes(assets + "/data/i/7.png", new byte[] { 7, 7 });
            ZalvaNo.InterSource.StaticData.MAINURL = assets;
            // the header: the time to the next doubling, three drinks left, four wines a page
            loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 9u, 3, 0, "2:00,3,x,4?1"));
            InterMsg.ByteArray ask = loopback.Next(InterMsg.MsgID.MSG_NPC_TALK);
            // The window's first ask is the text "101" to NPC 9.
            Assert.Equal((9u, "101"), (ask.readUnsignedInt(), LoopbackClient.Text(ask)));
            NewToast toast = Object.FindObjectOfType<NewToast>();
            Assert.Equal("3", toast.labelRemainCount.text);
            Assert.StartsWith("每天12:30-13:30", toast.labelTimeDesciption.text);

            // The wine's 500 shows as "+500 经验", and 喝！ is its button's text.
            loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 9u, 3, 1, "竹叶青,1,喝！,0,500,暖身?1"));
            Wine wine = null;
            Assert.True(GameFixture.FramesUntil(() => (wine = toast.wineGrid.GetComponentInChildren<Wine>()) != null));
            Assert.Equal(("竹叶青", "+500 经验", "喝！"), (wine.wine.name.text, wine.wine.exp.text, wine.wine.drinkButtonText.text));
            Assert.True(GameFixture.FramesUntil(() => wine.wine.itemIcon.mainTexture != null));
            // The loaded texture encodes back to the same two bytes written above.
            Assert.Equal(new byte[] { 7, 7 }, ((Texture2D)wine.wine.itemIcon.mainTexture).EncodeToPNG());   // its icon
            ZalvaNo.InterSource.StaticData.MAINURL = string.Empty;

            wine.DrinkButtonClick();
            ask = loopback.Next(InterMsg.MsgID.MSG_NPC_TALK);
            // A drink sends "3001" to NPC 9, and the reply "2,1?" lowers the drinks left to 2.
            Assert.Equal((9u, "3001"), (ask.readUnsignedInt(), LoopbackClient.Text(ask)));
            loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 9u, 3, 1001, "2,1?"));
            Assert.True(GameFixture.FramesUntil(() => toast.labelRemainCount.text == "2"));
            // The button counts down as "0:2" after a drink and shows 喝！ again once 50 frames have
            // passed.
            Assert.Equal("0:2", wine.wine.drinkButtonText.text);
            GameFixture.Frames(50);
            Assert.Equal("喝！", wine.wine.drinkButtonText.text);
            toast.Close();
        }
    }
}
