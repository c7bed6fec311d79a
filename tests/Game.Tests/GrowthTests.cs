/*
 * Drives the growth panels of a running scene end to end. Each test opens a panel through its menu
 * button or by name, reads the requests the panel sends over a LoopbackClient, answers with
 * crafted server messages, and checks the labels, sprites and child objects the panel builds from
 * them. Each test starts from GameFixture.Scene() with "afmenu" closed, and closes it again in
 * finally so the next test does not inherit an open panel. A panel sends several requests when it
 * opens. Tests either read them in order with ReadLua, or drain them with Silent/Read before
 * triggering the request under test. Waits go through GameFixture.FramesUntil, whose boolean
 * result is asserted, so a state that is never reached fails the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The growth panels as the server's lua replies fill them.</summary>
public class GrowthTests
{
    /// <summary>
    /// The summoned mark and the selection both come from the server's button list, and every
    /// selection must send a details request keyed by that tab's strKey.
    /// </summary>
    [Fact]
    public void The_war_gods_come_as_tabs_with_the_summoned_one_chosen_and_a_chosen_tab_asks_for_its_details()
    {
        // The scene is shared between tests, so closing "afmenu" first makes FindObjectOfType
        // below find this test's panel rather than one left open.
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // The panel is built over later frames, so its instance is captured inside the
                // FramesUntil predicate instead of being looked up once.
                Global.uiMsgReceive.littleMap.ClickGodGeneralButton();   // the minimap's 神将
                ZhanShenUIPanel panel = null;
                Assert.True(GameFixture.FramesUntil(() => (panel = Object.FindObjectOfType<ZhanShenUIPanel>()) != null));
                while (!loopback.Silent()) loopback.Read();   // its asks
                // The asks sent on opening have just been drained, so the next ReadLua below
                // returns the request this reply triggers.
                var info = new Ares.Msg_S_C_Ares_Button_Info();
                info.buttonList.Add(new Ares.sAresButtonInfo { strKey = "a", strName = "Fire", bActivation = true, strActivation = "" });
                // Only this entry sets nState to 1, and the test expects the second tab to be both
                // summoned and selected.
                info.buttonList.Add(new Ares.sAresButtonInfo { strKey = "b", strName = "Ice", bActivation = true, nState = 1, strActivation = "" });
                // Wind has no activation and carries the condition text "Lv 80", which the third
                // tab shows in m_lbl_condition.
                info.buttonList.Add(new Ares.sAresButtonInfo { strKey = "c", strName = "Wind", strActivation = "Lv 80" });
                // The tabs follow buttonList's order, so tab indexes 0, 1 and 2 match Fire, Ice
                // and Wind.
                loopback.SendLua(10004, 1, info);
                ZhanShenLeftTab[] tabs = null;
                // The tabs under m_tabRoot are searched each frame until exactly three exist.
                Assert.True(GameFixture.FramesUntil(() => (tabs = panel.m_tabRoot.GetComponentsInChildren<ZhanShenLeftTab>()).Length == 3));
                Assert.Equal(new[] { "Fire", "Ice", "Wind" }, tabs.Select(t => t.Name));
                Assert.Equal(new[] { false, true, false }, tabs.Select(t => t.Summoned));
                Assert.Equal("Lv 80", tabs[2].m_lbl_condition.text);
                Assert.Equal(new[] { false, true, false }, tabs.Select(t => t.Selected));
                string system;
                int id;
                // Choosing the summoned tab on its own sends a Msg_C_S_Ares_Info whose id is
                // EventType.TIPS and whose key is "b", that button's strKey.
                var ask = Global.ProtoDeserialize<Ares.Msg_C_S_Ares_Info>(loopback.ReadLua(out system, out id));
                Assert.Equal(((int)Ares.EventType.TIPS, "b"), (id, ask.strKey));

                // OnClick is delivered through SendMessage, so whichever component on the tab
                // handles it runs as it would for a touch.
                tabs[2].gameObject.SendMessage("OnClick");
                // Selection is exclusive: choosing the third tab clears the second.
                Assert.Equal(new[] { false, false, true }, tabs.Select(t => t.Selected));
                // The click sends a new details request keyed "c"; ReadLua takes the next lua
                // message in arrival order.
                Assert.Equal("c", Global.ProtoDeserialize<Ares.Msg_C_S_Ares_Info>(loopback.ReadLua(out system, out id)).strKey);

                // its details: the properties, the four equipment slots and the drawn war god
                loopback.SendItemDef(20002, "木剑");
                // Both definitions go out before the details reply, so the items named by nItem1
                // and nItem3 are known when the slots fill; nItem2 and nItem4 stay unset.
                loopback.SendItemDef(20003, "布衣");
                loopback.SendLua(10004, 2, new Ares.Msg_S_C_Ares_Info { strName = "Wind", nItem1 = 20002, nItem3 = 20003, nHp = 500, nCe = 900, strdesp = "" });
                // Hp is shown as the bare number, while power on the next line gets a prefix: nCe
                // 900 reads "G 900".
                Assert.True(GameFixture.FramesUntil(() => panel.m_lbl_hp.text == "500"));
                Assert.Equal(("G 900", "召唤神将"), (panel.m_lbl_power.text, panel.m_lbl_freeSummonTip.text));
                // A drawn war god shows as an AresCharacterShow component somewhere under
                // m_showRoot.
                Assert.NotNull(panel.m_showRoot.GetComponentInChildren<AresCharacterShow>());
            }
            finally
            {
                // Closing here runs even when an assertion fails, so the panel never lingers into
                // the next test.
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The level, experience and mitigation come from a single interface-info reply, and the lit
    /// meridian points follow from it.
    /// </summary>
    [Fact]
    public void The_inner_power_panel_shows_the_server_s_level_lights_the_meridian_points_passed_and_raises_one_level()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // OnJueSe opens the character window and TouchBar presses its bar entry by label;
                // that press sends the interface-info request read next.
                DownController.Instance.OnJueSe();   // the bottom menu's 角色, then its bar's 内功
                GameFixture.TouchBar("内功");
                int id;
                // ReadLua with a system name reads the next lua request for that system and hands
                // out its message id.
                loopback.ReadLua("NeiGong", out id);
                Assert.Equal((int)NeiGong.NeiGongMsgID.MSG_NEIGONG_INTERFACE_INFO, id);
                // This reply is addressed with the MSG_ROUTE_WINDOW and MSG_ROUTE_TALK values
                // instead of a numeric pair like the other panels use.
                loopback.SendLua((int)MSG_ROUTE_TYPE.MSG_ROUTE_WINDOW, (int)MSG_ROUTE_TYPE.MSG_ROUTE_TALK,
                    new NeiGong.Msg_S_C_NeiGong_Interface_Info { nNeiGongLevel = 3, nNeiGongNowExp = 50, nNeiGongNeedExp = 100, nNeiGongNum = 30, nCutPercent = 15 });
                NeiGongPanel panel = Object.FindObjectOfType<NeiGongPanel>();
                // The label carries its prefix text, so the wait compares the whole string rather
                // than the number alone.
                Assert.True(GameFixture.FramesUntil(() => panel.mLabel_Level.text == "内功等级：3"));
                // Experience reads as now/need, 50/100, and nCutPercent 15 is expected as "1.5%",
                // a tenth of the value sent.
                Assert.Equal(("50/100", "1.5%"), (panel.mLabel_EXP.text, panel.mLabel_HurtMitigate.text));
                // Points are taken in hierarchy order. With these values the first three show
                // their Activate child and the fourth does not.
                NeiGongNode[] points = panel.mAcupointTF.GetComponentsInChildren<NeiGongNode>();
                Assert.Equal(new[] { true, true, true, false }, points.Take(4).Select(p => p.transform.Find("Activate").gameObject.activeSelf));
                // The first unlit point, index 3, is the one marked WaitActivate.
                Assert.True(points[3].transform.Find("WaitActivate").gameObject.activeSelf);   // the next point

                // EventDelegate.Execute runs the button's onClick delegates directly, which must
                // send the one-level-up request.
                EventDelegate.Execute(panel.mButton.onClick);
                loopback.ReadLua("NeiGong", out id);
                Assert.Equal((int)NeiGong.NeiGongMsgID.MSG_NEIGONG_ONELEVELUP, id);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// Builds one ring with two attribute rows whose damage grows with level. Level 1 gives 5-10
    /// then 10-20, and level 3 gives 15-30 then 20-40. The max level is fixed at 10 and hp at 100
    /// and 200.
    /// </summary>
    static TeJiePackageMsg.sTeJieInfo Ring(int type, string name, int level)
    {
        var ring = new TeJiePackageMsg.sTeJieInfo { nType = type, strName = name, nCurLevel = level, nMaxlevel = 10, strDes = "击杀BOSS",
            listBuffInfo = new TeJiePackageMsg.sTeJieBuffInfo { strName = name, strCurLvlDes = "", strNextLvl = "", strNeedLvl = "", strNextLvlDes = "" } };
        // This first row is the one the panel shows. For Ring(1, ..., 1) it gives nMinDC 5 and
        // nMaxDC 10, the "5-10" asserted below.
        ring.listAttr.Add(new TeJiePackageMsg.sAttInfo { nMinDC = 5 * level, nMaxDC = 10 * level, nHp = 100 });
        ring.listAttr.Add(new TeJiePackageMsg.sAttInfo { nMinDC = 5 * level + 5, nMaxDC = 10 * level + 10, nHp = 200 });
        return ring;
    }

    /// <summary>
    /// The ring list, the material count and the chapter cards each come from separate server
    /// replies, and the raise request carries the kind of the ring on show.
    /// </summary>
    [Fact]
    public void The_special_rings_come_from_the_server_the_first_one_shows_the_warrior_s_attack_and_raising_it_asks_for_its_kind()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // The character is sent before the panel opens, so the attack line is labelled for
            // that class from the first fill.
            loopback.SendCharacter("Ringer");   // a warrior
            try
            {
                Global.uiMsgReceive.littleMap.ClickSpecialRingButton();   // the minimap's 特戒
                int id;
                // Opening sends three TeJie asks in a fixed order: 100, then 200 and 201. They are
                // read in that order, so a different order fails here.
                loopback.ReadLua("TeJie", out id);
                Assert.Equal(100, id);   // the rings, then their chapters' tasks
                loopback.ReadLua("TeJie", out id);
                loopback.ReadLua("TeJie", out int help);
                Assert.Equal((200, 201), (id, help));
                var rings = new TeJiePackageMsg.Msg_S_C_TeJie_SYS_Info();
                // The names carry an L suffix that the name label drops: "麻痹戒指L1" is expected as
                // "麻痹戒指".
                rings.TeJieSYSInfo.Add(Ring(1, "麻痹戒指L1", 1));
                rings.TeJieSYSInfo.Add(Ring(2, "护身戒指L3", 3));
                rings.TeJieSYSInfo[0].bAF = true;   // had: its raise takes three of a material whose name is asked
                rings.TeJieSYSInfo[0].nMaterials = 6001;
                rings.TeJieSYSInfo[0].nMaterials_num = 3;
                // Two of material 6001 are in the bag before the rings arrive; that count is what
                // the consume line later sets against the 3 needed.
                loopback.SendItem(4, 6001, 2);
                // The material's name is not defined yet when this reply lands, so the consume
                // label is only checked after the definition is sent below.
                loopback.SendLua(10047, 1, rings);
                SpecialRing panel = Object.FindObjectOfType<SpecialRing>();
                Assert.True(GameFixture.FramesUntil(() => panel.curRingNameLab.text == "麻痹戒指"));
                Assert.StartsWith("[fff59f]物理攻击：[-]5-10", panel.curRingAttLab.text);
                // There is one pooled list entry per ring in TeJieSYSInfo.
                Assert.Equal(2, panel.ringListPool.Count);
                loopback.SendItemDef(6001, "特戒碎片");   // the answer
                // With 2 owned against 3 needed, the line is wrapped in red. The two spaces and
                // the spaced slash are part of the expected text.
                Assert.True(GameFixture.FramesUntil(() => panel.consumeLab.text == "[ff0000]特戒碎片  2 / 3[-]"));

                // the chapters: each card with its awards and bosses; an open one opens its details when clicked
                var chapters = new TeJiePackageMsg.Msg_S_C_TeJie_Task_Info { nCurTask = 1 };
                // Two chapters are built alike, each with one award and one boss. They differ in
                // their name and in whether that boss is killed.
                for (int i = 0; i < 2; i++)
                {
                    var chapter = new TeJiePackageMsg.sTaskInfo { strTaskName = "第" + (i + 1) + "章", strDes = "击杀BOSS", nNeedLevel = 0, strButtonState = "D" };
                    chapter.listAward.Add(new TeJiePackageMsg.sAwardInfo { nId = 6001, nNum = 2 });
                    // bKill is true only for the first chapter, so only its boss row shows the
                    // marker at child 0.
                    chapter.listBossInfo.Add(new TeJiePackageMsg.sBossInfo { strName = "沃玛教主", strImage = "1", bKill = i == 0 });
                    chapters.listTask.Add(chapter);
                }
                loopback.SendLua(10047, 21, chapters);
                // The wait covers the count and the second card's name together, so the checks
                // below see filled cards.
                Assert.True(GameFixture.FramesUntil(() => panel.ringTaskPool.Count == 2 && panel.ringTaskPool[1].taskName.text == "第2章"));
                RingTask second = panel.ringTaskPool[1];
                // In a boss row, child 2 holds the name label and child 0 the killed marker.
                Assert.Equal("沃玛教主", second.bossListPool[0].GetChild(2).GetComponent<UILabel>().text);
                // only what it fills shows: one award, one boss row, not killed
                Assert.Equal(new[] { true, false, false, false }, second.itemsPool.Select(item => item.gameObject.activeSelf));
                // The pools hold four award slots and three boss rows; only as many as the chapter
                // lists stay active.
                Assert.Equal(new[] { true, false, false }, second.bossListPool.Select(row => row.gameObject.activeSelf));
                // This chapter's only boss has bKill false, so its marker stays hidden.
                Assert.False(second.bossListPool[0].GetChild(0).gameObject.activeSelf);
                Assert.True(panel.ringTaskPool[0].bossListPool[0].GetChild(0).gameObject.activeSelf);   // the first chapter's boss killed
                // Clicking the first card turns on its mask, which is where its details show.
                panel.ringTaskPool[0].RingTaskClick();
                Assert.True(panel.ringTaskPool[0].mask.activeSelf);   // its details

                // ActiveRing raises the ring on show, the first one, so the request carries its
                // nType 1 under id 101.
                panel.ActiveRing();
                var raise = Global.ProtoDeserialize<TeJiePackageMsg.Msg_C_S_TeJie_UpLevel>(loopback.ReadLua("TeJie", out id));
                Assert.Equal((101, 1), (id, raise.nType));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The page reads a text reply of shard count and level list, and lets the worn piece rise only
    /// when the held shards reach the next level's need.
    /// </summary>
    [Fact]
    public void The_hidden_weapon_page_parses_the_server_s_text_a_worn_one_rises_only_with_the_shards_for_the_next()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // The next level's name, "暗器二阶", is taken from 700002's definition.
            loopback.SendItemDef(700001, "暗器一阶", "mQuality:1");
            loopback.SendItemDef(700002, "暗器二阶", "mQuality:2");
            // The worn level is what the page looks up in the shard list to find the next one.
            loopback.SendItem(-70, 700001);   // worn
            try
            {
                // The page is opened by name through FullShieldWindowMsg rather than a menu
                // button, and opening sends an icon talk.
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("暗器"));
                InterMsg.ByteArray talk = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                // Each Text call reads the next string from the message, and C# evaluates tuple
                // elements left to right, so the three calls yield the strings in the order sent.
                Assert.Equal(("anqi", "", "100"), (LoopbackClient.Text(talk), LoopbackClient.Text(talk), LoopbackClient.Text(talk)));
                // shards had # the levels: id_?_?_shards each
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 82, 1, "5#700001_0_0_3_700002_0_0_6?"));
                NewMedal page = Object.FindObjectOfType<NewMedal>();
                // The shortfall shows as a red 5 over 6; only the label's end is matched because a
                // prefix precedes it.
                Assert.True(GameFixture.FramesUntil(() => page.consumeMaterialLable.text.EndsWith("[ff0000]5[-]/6")));
                // While short of shards, the not-enough button stands in place of the raise
                // button.
                Assert.True(page.notEnoughBut.activeSelf && !page.upBut.activeSelf);
                Assert.EndsWith("暗器二阶[-]", page.updateName.text);

                // The same list with 7 shards reaches the 6 required, so the raise button appears.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 82, 1, "7#700001_0_0_3_700002_0_0_6?"));
                Assert.True(GameFixture.FramesUntil(() => page.upBut.activeSelf));
                page.OnUpdateClick();
                talk = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                // The raise sends the same three-string icon talk as the opening, with "1000" as
                // its third string instead of "100".
                Assert.Equal(("anqi", "", "1000"), (LoopbackClient.Text(talk), LoopbackClient.Text(talk), LoopbackClient.Text(talk)));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// A talisman that is not worn shows a lock, and the unlock must end in a request to the
    /// server.
    /// </summary>
    [Fact]
    public void The_blood_talisman_not_had_shows_its_lock_whose_unlock_animation_ends_in_the_unlock_request()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // The first level is defined but never sent as an item, so nothing is worn.
            loopback.SendItemDef(720001, "血符一阶");
            try
            {
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("血符"));
                InterMsg.ByteArray talk = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("xuefu", "", "100"), (LoopbackClient.Text(talk), LoopbackClient.Text(talk), LoopbackClient.Text(talk)));
                // With nothing worn, the page turns on its suo object.
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 82, 2, "0#720001_0_0_3?"));   // not worn
                NewMedal page = Object.FindObjectOfType<NewMedal>();
                Assert.True(GameFixture.FramesUntil(() => page.suo.activeSelf));
                // The unlock button's click must eventually send "xuefu", "", "1000", the same
                // shape as the hidden weapon's raise.
                page.suo.transform.Find("JieSuoButton").SendMessage("OnClick");
                talk = loopback.Next(InterMsg.MsgID.MSG_ICON_TALK);
                Assert.Equal(("xuefu", "", "1000"), (LoopbackClient.Text(talk), LoopbackClient.Text(talk), LoopbackClient.Text(talk)));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The rank reply alone fills the name, icon, points and effect, and the level-up click sends
    /// its own ask.
    /// </summary>
    [Fact]
    public void The_medal_page_shows_the_server_s_rank_and_points_with_its_effect_and_ranking_up_asks_the_server()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // The page takes the medal's name from this definition through nNowItemId.
            loopback.SendItemDef(730001, "一级荣誉勋章", "mDC:2", "mDCMax:4");
            try
            {
                DownController.Instance.OnBeiBao();   // the bag, whose paper doll's medal button opens the medal
                PlayEquipmentPanel doll = null;
                // The doll sits inside the bag window and is found through curWindow once that
                // window is built.
                Assert.True(GameFixture.FramesUntil(() => (doll = AfWindowMgr.Instance.curWindow.GetComponentInChildren<PlayEquipmentPanel>()) != null));
                doll.transform.Find("MedalUpgrade").gameObject.SendMessage("OnClick");
                loopback.ReadLua("Achieve_Syetem", out int id);
                Assert.Equal(103, id);   // the rank
                // Level 1 is expected to give the icon "jie_01" and the effect child "Medal_1";
                // points 50 of 100 fill jifenLab.
                loopback.SendLua(10028, 4, new Achieve.Msg_S_C_Xunzhang_View { nNowLevel = 1, nNowItemId = 730001, nNowPoint = 50, nNeedPoint = 100, nOpenInfo = 1, nShopId = 3 });
                Medal page = Object.FindObjectOfType<Medal>();
                Assert.True(GameFixture.FramesUntil(() => page.jifenLab.text == "50/100"));
                Assert.Equal(("一级荣誉勋章", "jie_01"), (page.mLabel_CurMedalName.text, page.levelIcon.spriteName));
                Assert.Equal("Medal_1", page.effectTra.GetChild(0).name);
                // With 50 of 100 points, the red dot is expected off.
                Assert.False(page.redPonit.activeSelf);

                while (!loopback.Silent()) loopback.Read();   // the preview's and shop's asks
                // After the drain, the level-up click's ask is the next lua message, and it must
                // carry id 105.
                page.OnLevelupClick();
                loopback.ReadLua("Achieve_Syetem", out id);
                Assert.Equal(105, id);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// Training is gated on the bag's feed count. A shortfall gives an alert and no request, while
    /// enough feed sends the upgrade.
    /// </summary>
    [Fact]
    public void The_mount_page_shows_the_server_s_mount_and_its_feed_and_trains_only_with_the_feed_it_needs()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // Heard records SHOWALERT messages so the shortage alert can be checked; it is
            // disposed in finally.
            var alert = new Heard<string>(LocalMsgType.SHOWALERT);
            // Each mount definition is a 16372 message of 30 fields: type, two zeros, 25 more
            // zeros, the name and an empty string.
            foreach (var (type, name) in new[] { (1, "白马"), (2, "黑马") })
                loopback.Send(WorldTests.Message(16372, new object[] { type, 0, 0 }.Concat(Enumerable.Repeat((object)0, 25)).Append(name).Append("").ToArray()));   // the mounts' definitions
            // Two feed items sit in the bag against the three a training will need.
            loopback.SendItemDef(6001, "坐骑丹");
            loopback.SendItem(4, 6001, 2);
            try
            {
                WorldTests.EnterMap(loopback);   // the ride button follows the character
                // Waiting for DisplayMap.mTarget ensures the character exists before the mount
                // menu opens.
                Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null, 20));
                DownController.Instance.OnZuoQi();   // the bottom menu's 坐骑
                int id;
                loopback.ReadLua("MonthMsg", out id);
                Assert.Equal(100, id);   // the mount
                // the mount's level (its type), the feed and how many a training takes, their price
                loopback.SendLua(10050, 100, new MonthMsg.Msg_S_C_Month_Info { nLevel = 1, nItemID = 6001, nCount = 3, nPrice = 30 });
                MountPanel page = Object.FindObjectOfType<MountPanel>();
                Assert.True(GameFixture.FramesUntil(() => page.m_lbl_name.text == "白马"));
                Assert.Equal("[ff0000]2[-]/3", page.m_lbl_consume.text);

                while (!loopback.Silent()) loopback.Read();   // the buffs' and help's asks
                // With 2 of 3, the grow click raises the "材料不足" alert after a frame and sends
                // nothing, which Silent confirms.
                EventDelegate.Execute(page.m_btn_grow.onClick);
                GameFixture.Frames(1);
                Assert.Equal("材料不足", alert.Last);
                Assert.True(loopback.Silent());

                // After this the bag counts 3 of 6001, not 5, as the wait below checks before the
                // click is retried.
                loopback.SendItem(4, 6001, 3);   // a third comes into the bag
                Assert.True(GameFixture.FramesUntil(() => ItemUtil.CountItemNumber(6001) == 3));
                EventDelegate.Execute(page.m_btn_grow.onClick);
                // With enough feed the upgrade goes out with bBuy false, so no purchase is asked
                // for.
                Assert.False(Global.ProtoDeserialize<MonthMsg.Msg_C_S_Month_Upgrade>(loopback.ReadLua("MonthMsg", out id)).bBuy);
                Assert.Equal(102, id);

                // the skills (the second mount's skill still grey, its condition said), the experience the server gives
                var skills = new MonthMsg.Msg_S_C_Month_Buff();
                // Buff 7 activates at level 2 while the mount is at 1. The test expects the sprite
                // "skill_7_gray" and MountSkillDialog.GetCondition(2) as its label.
                skills.monthSkilllist.Add(new MonthMsg.sMonthSkillInfo { nBuffID = 7, nSkillActLevel = 2 });
                loopback.SendLua(10050, 101, skills);
                Assert.True(GameFixture.FramesUntil(() => page.m_skills[0].GetComponent<UISprite>().spriteName == "skill_7_gray"));
                Assert.Equal(MountSkillDialog.GetCondition(2), page.m_skills[0].GetComponentInChildren<UILabel>().text);
                // The notify with 1, 30 and 100 must give "30/100" progress and float a WingTips
                // under tipsRoot.
                loopback.Send(WorldTests.Message(Req.REQ_NOTIFY_MOUNT_UPLATE, 1, 30, 100));
                Assert.True(GameFixture.FramesUntil(() => page.m_lbl_progress.text == "30/100" && page.tipsRoot.GetComponentInChildren<WingTips>() != null));
            }
            finally
            {
                // Disposing alert ends its recording, and LeaveMap undoes EnterMap so later tests
                // start outside the map.
                alert.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
                WorldTests.LeaveMap();
            }
        }
    }

    /// <summary>
    /// The view and list replies fill the page, and auto raising repeats the raise request until it
    /// is stopped.
    /// </summary>
    [Fact]
    public void The_wings_page_shows_the_server_s_blessing_feathers_and_wing_and_auto_raising_asks_until_stopped()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Winged");   // a warrior
            // The definitions give the attack now, 5-10, and next, 8-16, from their mDC and
            // mDCMax.
            loopback.SendItemDef(20001, "天使之翼", "mDC:5", "mDCMax:10");
            loopback.SendItemDef(20002, "天使之翼二阶", "mDC:8", "mDCMax:16");
            try
            {
                DownController.Instance.OnChiBang();   // the bottom menu's 翅膀
                int id;
                loopback.ReadLua("Wing_System", out id);
                loopback.ReadLua("Wing_System", out int rules);
                Assert.Equal((100, 102), (id, rules));   // the wing and its rules
                var wings = new Wing.Msg_S_C_Send_Wing_List();
                wings.ItemList.Add(new Wing.sWingListInfo { nItemId = 20001, bOpenState = true, nLevel = 1 });
                wings.ItemList.Add(new Wing.sWingListInfo { nItemId = 20002, bOpenState = false, nLevel = 2 });
                loopback.SendLua(10015, 2, wings);
                // Luck 30 of 100 fills levelUpLable; feathers 5 of 10 show a red 5 in front of a
                // white 10.
                loopback.SendLua(10015, 1, new Wing.Msg_S_C_Send_Wing_View { nNowLuck = 30, nNeedLuck = 100, nNowFeather = 5, nNeedFeather = 10, nNowItemId = 20001, nNextItemId = 20002, nNowLevel = 1 });
                MountAndWing page = AfWindowMgr.Instance.curWindow.GetComponentInChildren<MountAndWing>();
                Assert.True(GameFixture.FramesUntil(() => page.levelUpLable.text == "30/100"));   // the blessing
                Assert.Equal("[ff0000]5[-]/[ffffff]10[-]", page.featherCount.text);
                Assert.Equal(("天使之翼", "5-10", "8-16"), (page.title.text, page.attrLabels.attack.text, page.attrLabels.next_attack.text));

                // Two raise requests are read, each with nUseVcoin 1 and id 101.
                page.AutoDevelopWing();   // raises again and again until stopped
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(1, Global.ProtoDeserialize<Wing.Msg_C_S_Raise_Wing>(loopback.ReadLua("Wing_System", out id)).nUseVcoin);
                    Assert.Equal(101, id);
                }
                // After stopping, a frame passes and the queue is drained, dropping any raise
                // already sent. Then 20 more frames run, so a raise that kept repeating would show
                // up below.
                page.CloseDevelopWing();
                GameFixture.Frames(1);
                while (!loopback.Silent()) loopback.Read();
                GameFixture.Frames(20, 0.05f);
                // The loop ends when nothing more has arrived. readShort takes the message id, and
                // Text then reads the system name of a lua message.
                while (loopback.Arrived())   // no raise any more (other systems may still ask their own)
                {
                    InterMsg.ByteArray message = loopback.Read();
                    Assert.False(message.readShort() == (int)MsgDefine1.CMSG_BYTELUAMSG && LoopbackClient.Text(message) == "Wing_System");
                }
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// One raise sends one request, the blessing gained floats as a tip, and reaching the last
    /// listed wing brings a one-button confirm.
    /// </summary>
    [Fact]
    public void A_single_wing_raise_asks_once_floats_the_blessing_gained_and_the_top_wing_says_it_is_full()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(20001, "天使之翼");
            loopback.SendItemDef(20002, "天使之翼二阶");
            // confirm records PUBCONFIRMWINDOWS messages so the full-level dialog's text can be
            // read from Last.
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            var wings = new Wing.Msg_S_C_Send_Wing_List();
            wings.ItemList.Add(new Wing.sWingListInfo { nItemId = 20001, bOpenState = true, nLevel = 1 });
            wings.ItemList.Add(new Wing.sWingListInfo { nItemId = 20002, bOpenState = false, nLevel = 2 });
            try
            {
                DownController.Instance.OnChiBang();
                loopback.SendLua(10015, 1, new Wing.Msg_S_C_Send_Wing_View { nNowLuck = 30, nNeedLuck = 100, nNowItemId = 20001, nNextItemId = 20002, nNowLevel = 1 });
                loopback.SendLua(10015, 2, wings);
                MountAndWing page = null;
                Assert.True(GameFixture.FramesUntil(() => (page = Object.FindObjectOfType<MountAndWing>()) != null && page.levelUpLable.text == "30/100"));
                while (!loopback.Silent()) loopback.Read();

                // StartDevelopWing sends a single raise, read next.
                page.StartDevelopWing();
                Assert.Equal(1, Global.ProtoDeserialize<Wing.Msg_C_S_Raise_Wing>(loopback.ReadLua("Wing_System", out int id)).nUseVcoin);
                Assert.Equal(101, id);
                // Luck going from 30 to 40 is expected to float "祝福值+10", the difference, in a
                // WingTips under wingTips.
                loopback.SendLua(10015, 1, new Wing.Msg_S_C_Send_Wing_View { nNowLuck = 40, nNeedLuck = 100, nNowItemId = 20001, nNextItemId = 20002, nNowLevel = 2 });
                Assert.True(GameFixture.FramesUntil(() => page.wingTips.GetComponentInChildren<WingTips>() != null));
                Assert.Equal("祝福值+10", page.wingTips.GetComponentInChildren<WingTips>().transform.Find("TipsLabel").GetComponent<UILabel>().text);

                // The list is resent after nNowLevel became 2, the level of its last entry, and
                // that brings the full-level confirm.
                loopback.SendLua(10015, 2, wings);   // the second, the last, reached
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                Assert.Equal("恭喜，翅膀已进阶到满级", confirm.Last.text);
                Transform content = ConfirmWindow.Instance.mContent.transform;   // one button: the page hid the other
                Assert.True(GameFixture.FramesUntil(() => content.gameObject.activeSelf));
                // Only sure is offered while this dialog is up.
                Assert.False(content.Find("cancel").gameObject.activeSelf);
                // Clicking sure hides the dialog's content.
                content.Find("sure").gameObject.SendMessage("OnClick");
                Assert.False(content.gameObject.activeSelf);
                Assert.True(content.Find("cancel").gameObject.activeSelf);   // back for the next confirm
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// An artifact not yet had shows how to get it, getting it sends the upgrade, and the exp reply
    /// updates the label against the need from the view.
    /// </summary>
    [Fact]
    public void The_talisman_artifact_asks_its_view_shows_how_to_get_it_while_not_had_gets_it_and_follows_its_experience()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                DownController.Instance.OnShenLu();   // the bottom menu's 神炉, the window's first open
                int id;
                // The window opens on type 1, whose view ask carries id 100.
                Assert.Equal(1, Global.ProtoDeserialize<ShenQi.Msg_C_S_Open_View>(loopback.ReadLua("ShenQi", out id)).strType);   // the talisman's view
                Assert.Equal(100, id);
                // bOpenState false turns GetYindao on and GetFinish off.
                loopback.SendLua(10012, 1, new ShenQi.Msg_S_C_View_Info { bOpenState = false, nNowExp = 0, nNeedExp = 100 });
                ShenqiSystemUIPanel page = Object.FindObjectOfType<ShenqiSystemUIPanel>();
                Assert.True(GameFixture.FramesUntil(() => page.GetYindao.activeSelf && !page.GetFinish.activeSelf));   // how to get it

                while (!loopback.Silent()) loopback.Read();   // the preview's and rules' asks
                // Btn_EquipGetClick asks the upgrade for type 1 under id 101.
                page.Btn_EquipGetClick();
                Assert.Equal(1, Global.ProtoDeserialize<ShenQi.Msg_C_S_Upgrade_ShenQi>(loopback.ReadLua("ShenQi", out id)).strType);
                Assert.Equal(101, id);
                // The exp message carries only nNowExp 30; the 100 comes from the earlier view's
                // nNeedExp.
                loopback.SendLua(10012, 4, new ShenQi.Msg_S_C_ShenQi_Exp { nShenQiType = 1, nNowExp = 30 });
                Assert.True(GameFixture.FramesUntil(() => page.EquipLevelExDesLabel.text == "30/100"));

                // the shield's button of the window's list: its view is asked
                while (!loopback.Silent()) loopback.Read();
                // The "神盾" bar entry asks the view again, now with type 2.
                GameFixture.TouchBar("神盾");
                Assert.Equal(2, Global.ProtoDeserialize<ShenQi.Msg_C_S_Open_View>(loopback.ReadLua("ShenQi", out id)).strType);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>
    /// The sword page is reached through the window's bar, then its preview, crystal shop, buy
    /// confirm and ways panel each send their own asks.
    /// </summary>
    [Fact]
    public void The_sword_artifact_had_shows_its_level_s_effect_previews_the_swords_sells_its_crystals_and_lists_the_ways_to_them()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendItemDef(740001, "神剑一阶");
            loopback.SendItemDef(740002, "神剑二阶");
            loopback.SendItemDef(19100, "神剑结晶");
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                DownController.Instance.OnShenLu();
                Assert.True(GameFixture.FramesUntil(() => Object.FindObjectOfType<ShenqiSystemUIPanel>() != null));
                // Earlier view asks may come before the sword's, so the loop reads ShenQi asks
                // until one has type 3.
                GameFixture.TouchBar("神剑");
                int id;
                while (Global.ProtoDeserialize<ShenQi.Msg_C_S_Open_View>(loopback.ReadLua("ShenQi", out id)).strType != 3) { }
                GameFixture.Frames(1);
                ShenqiSystemUIPanel page = Object.FindObjectOfType<ShenqiSystemUIPanel>();   // the sword's page
                // Level 1 and grade 1 are expected to place an effect named "shenjian1" under
                // shenqiicopartent.
                loopback.SendLua(10012, 1, new ShenQi.Msg_S_C_View_Info { bOpenState = true, nNowLevel = 1, nNowGrade = 1, nNowItemId = 740001, nNextItemId = 740002, nNowExp = 10, nNeedExp = 100 });
                Assert.True(GameFixture.FramesUntil(() => page.shenqiicopartent.Find("shenjian1") != null));   // its level's effect

                var preview = new ShenQi.Msg_S_C_Preview();
                preview.ItemList.Add(new ShenQi.sShenQiPreviewInfo { nItemId = 740001, nLevel = 1 });
                preview.ItemList.Add(new ShenQi.sShenQiPreviewInfo { nItemId = 740002, nLevel = 2 });
                // The preview panel opens before its reply arrives. Rows are named by level, so
                // level 2's row is found as "2".
                page.Window_ShenqiPriview_Click();
                loopback.SendLua(10012, 2, preview);
                Transform rows = page.ShenqiViewPanel.ItemtempPartent;
                Assert.True(GameFixture.FramesUntil(() => rows.Find("2") != null && rows.Find("2").gameObject.activeSelf));

                while (!loopback.Silent()) loopback.Read();
                page.Window_JiejingBuy_Click();   // the crystals' shop
                // The crystal shop is asked on the Shop system with type 6, using the same
                // Msg_C_S_Open_View shape.
                Assert.Equal(6, Global.ProtoDeserialize<ShenQi.Msg_C_S_Open_View>(loopback.ReadLua("Shop", out id)).strType);
                var goods = new Shop.Msg_S_C_Shop_Send_Item();
                // The good's nID 5, not its item id 19100, is what the buy request carries back.
                goods.itemList.Add(new Shop.sShopItemInfo { nID = 5, nItemID = 19100, nPrice = 20, nCostID = 19000 });
                loopback.SendLua(10006, 1, goods);
                Transform buy = null;
                // Each good's row is named by its index, and its buy button lies under
                // "initfinish".
                Assert.True(GameFixture.FramesUntil(() => (buy = page.EquipJiejingViewPanel.ItemtempPartent.Find("0/initfinish/Btn_Buy")) != null));
                buy.gameObject.SendMessage("OnClick");
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                Assert.Contains("神剑结晶", confirm.Last.text);
                // clickbutton(true) accepts the confirm, which sends the buy under id 101.
                confirm.Last.clickbutton(true);
                var bought = Global.ProtoDeserialize<Shop.Msg_C_S_Shop_Buy>(loopback.ReadLua("Shop", out id));
                Assert.Equal((101, 5), (id, bought.nID));

                page.Window_ShenqiGetPath_Click();   // the ways to the crystals: their rows shown, the template not
                ShenqiSystem_JiejingGetpathItem[] ways = null;
                // GetComponentsInChildren skips inactive objects by default, so the hidden
                // template is not counted and exactly one row is expected.
                Assert.True(GameFixture.FramesUntil(() => (ways = page.shenqigetpathpanel.GetComponentsInChildren<ShenqiSystem_JiejingGetpathItem>()).Length == 1));
                Assert.Equal("商城购买", ways[0].Title.text);
                ways[0].gameObject.SendMessage("OnClick");   // the mall's way asks the mall's goods
                Assert.Equal(0, loopback.Next(13200).readInt());   // shop 0
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
