using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The guild panels over the guild data the server's replies keep.</summary>
public class GuildTests
{
    [Fact]
    public void The_guild_list_of_one_in_no_guild_ranks_by_level_then_prosperity_then_members()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                DownController.Instance.OnGongHui();   // the bottom menu's 公会, in no guild
                loopback.Next(InterMsg.MsgID.MSG_LIST_GUILD);
                loopback.Send(WorldTests.Message(Cmd_s2c.cResGuildList2SizeInit));
                foreach (var g in new[] { ("S1-Wolf", 3, 10, 5), ("S1-Tiger", 5, 1, 1), ("S1-Bear", 3, 20, 2), ("S1-Tigress", 3, 10, 9) })   // name, level, prosperity, members
                {
                    loopback.Send(WorldTests.Message(Cmd_s2c.cResGuildList2Page, g.Item1, g.Item4, 40, "M", g.Item3, g.Item2, 0, 50, 0u));
                }
                loopback.Send(WorldTests.Message(Cmd_s2c.cResGuildList2Fin, 0));
                GuildList list = AfWindowMgr.Instance.curWindow.GetComponentInChildren<GuildList>();
                Assert.True(GameFixture.FramesUntil(() => list.Grid.GetComponentsInChildren<guildData>().Length == 4));
                guildData[] rows = list.Grid.GetComponentsInChildren<guildData>().OrderBy(r => r.PAIMING).ToArray();
                Assert.Equal(new[] { "Tiger", "Bear", "Tigress", "Wolf" }, rows.Select(r => r.GUILDNAME.text));
                Assert.Equal("[ffffff]9[-]/[fcf476]50[-]", rows[2].GUILDNUMB.text);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_guild_list_from_the_server_applies_to_a_guild_with_room_not_to_a_full_one_and_cancels_an_application()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.Send(WorldTests.Message(Cmd_s2c.cResGuildList2Page, "S1-Gone", 1, 40, "M", 100, 2, 0, 50, 0u));   // a guild of an earlier list
                Assert.True(GameFixture.FramesUntil(() => loopback.Client.mGuildList.ContainsKey("S1-Gone")));
                DownController.Instance.OnGongHui();   // the bottom menu's 公会, in no guild
                loopback.Next(InterMsg.MsgID.MSG_LIST_GUILD);
                loopback.Send(WorldTests.Message(Cmd_s2c.cResGuildList2SizeInit));   // the list starts again: a message of no fields
                foreach (var g in new[] { ("S1-Wolf", 5), ("S1-Full", 50) })   // name, members, of 50
                {
                    loopback.Send(WorldTests.Message(Cmd_s2c.cResGuildList2Page, g.Item1, g.Item2, 40, "M", 100, 2, 0, 50, 0u));
                }
                loopback.Send(WorldTests.Message(Cmd_s2c.cResGuildList2Fin, 0));
                GuildList list = AfWindowMgr.Instance.curWindow.GetComponentInChildren<GuildList>();
                guildData[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = list.Grid.GetComponentsInChildren<guildData>()).Length == 2));
                guildData wolf = rows.Single(r => r.GUILDNAME.text == "Wolf");
                guildData full = rows.Single(r => r.GUILDNAME.text == "Full");

                full.JoinReqMSG();
                Assert.True(loopback.Silent());
                wolf.JoinReqMSG();
                SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_JOIN_GUILD), "S1-Wolf");
                loopback.Send(WorldTests.Message(Cmd_s2c.cResGetGuildApplyList, 1, 1, "S1-Wolf"));   // the application stands
                Assert.True(GameFixture.FramesUntil(() => wolf.buttonText.text == "取消申请"));
                wolf.JoinReqMSG();
                SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_GUILD_UNAPPLY), "S1-Wolf");
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_guild_log_shows_the_donations_and_exchanges_of_the_server_s_event_list_and_skips_other_events()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Preside(loopback);
                GuildPage(loopback, "公会日志");
                loopback.Next(InterMsg.MsgID.MSG_REQ_GUILD_RECORD);
                GuildRecord record = AfWindowMgr.Instance.curWindow.GetComponentInChildren<GuildRecord>();
                var log = new InterMsg.ByteArray();
                log.writeShort(Cmd_s2c.cResGuildLog);
                log.writeInt(3);
                foreach (var e in new[] { (1, "Ann", "Sword", 100), (9, "Bob", "", 0), (2, "Cid", "Helmet", 250) })
                {
                    log.writeInt(e.Item1);
                    log.writeInt(1700000000);
                    foreach (string text in new[] { e.Item2, e.Item3 })
                    {
                        log.writeBytes(System.Text.Encoding.UTF8.GetBytes(text));
                        log.writeByte(0);
                    }
                    log.writeInt(e.Item4);
                }
                loopback.Send(log);
                GuildRecordItem[] lines = null;
                Assert.True(GameFixture.FramesUntil(() => (lines = record.Grid.GetComponentsInChildren<GuildRecordItem>(true)).Length == 2));
                Assert.EndsWith("玩家[ff8400]Ann[-]捐赠装备[ff0000]Sword[-]获得[00ff00]100[-]贡献度", lines[0].Desc.text);
                Assert.EndsWith("玩家[ff8400]Cid[-]消耗[00ff00]250[-]贡献度兑换装备[ff0000]Helmet[-]", lines[1].Desc.text);
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void A_guild_created_from_the_list_is_asked_for_and_the_guild_the_server_names_opens_its_info_with_level_members_title_and_notice()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        string area = DisplayMap.mGameArea;
        using (var loopback = new LoopbackClient())
        {
            try
            {
                DisplayMap.mGameArea = "1";
                DownController.Instance.OnGongHui();   // the bottom menu's 公会, in no guild
                Guild guild = AfWindowMgr.Instance.curWindow.GetComponentInChildren<Guild>();
                guild.CreatGuild_Click();
                CreatGuild dialog = guild.GetComponentInChildren<CreatGuild>();
                dialog.mName.value = "Wolves";
                dialog.mNote.value = "hunt together";
                dialog.OnCreate();
                SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_CREATE_GUILD), "S1-Wolves");
                InterMsg.ByteArray info = SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_SET_GUILD_INFO), "S1-Wolves");
                Assert.Equal(0, info.readByte());   // no description
                byte[] note;
                info.readBytes(out note, 13);
                Assert.Equal("hunt together", System.Text.Encoding.UTF8.GetString(note));
                GameFixture.Frames(1);
                Assert.Null(guild.GetComponentInChildren<CreatGuild>());

                // the server: the character now heads S1-Wolves; the guild's info page opens and asks for its info
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyGuildName, "S1-Wolves", 1000, 0, 0, 0u));
                SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_GET_GUILD_INFO), "S1-Wolves");
                loopback.Send(WorldTests.Message(Cmd_s2c.cResGetGuildInfo, "S1-Wolves", 3, "", "hunt together", 120, "Hero", 5, 40, 2, 0, 50, 0, 500, 0u,
                    1000L, 2000L));
                MyGuild page = null;
                Assert.True(GameFixture.FramesUntil(() => (page = AfWindowMgr.Instance.curWindow.GetComponentInChildren<MyGuild>()) != null && page.mGuildLevel.text == "2"));
                Assert.Equal(("Wolves", "会长", "120", "hunt together"), (page.mGuildName.text, page.mGuildJob.text, page.mGuildProsperity.text, page.mGuildNoticeInput.text));
                Assert.Equal("[ffffff]3[-]/[ffffff]50[-]", page.mGuildNumb.text);
                Assert.Equal("Hero", page.mGuildCommander.text);

                // the president types a new notice and saves it: it goes out and stays
                page.mGuildNoticeUIInput.value = "meet at dusk";
                page.NoticeInputChange();
                page.SaveNote();
                InterMsg.ByteArray saved = SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_SET_GUILD_INFO), "S1-Wolves");
                saved.readByte();   // no description
                Assert.Equal("meet at dusk", LoopbackClient.Text(saved));
                page.NoticeInputChange();
                Assert.Equal("button_3", page.GuildNoteButtonSprite.spriteName);   // nothing left to save
            }
            finally
            {
                DisplayMap.mGameArea = area;
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_members_page_lists_the_online_by_title_first_offers_what_the_president_may_do_and_sends_promote_demote_kick_and_transfer()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                Preside(loopback);
                GuildPage(loopback, "公会成员");
                InterMsg.ByteArray ask = SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_LIST_GUILD_MEMBER), "S1-Wolves");
                Assert.Equal(101, ask.readInt());   // the members (100: the applicants)

                loopback.Send(Members(101, ("Bob", 103, 0, 50), ("Ann", 102, 1, 40), ("Hero", 1000, 1, 60)));
                GuildMember page = AfWindowMgr.Instance.curWindow.GetComponentInChildren<GuildMember>();
                guildData[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = page.Grid.GetComponentsInChildren<guildData>(true)).Length == 3));
                rows = rows.OrderBy(r => r.transform.GetSiblingIndex()).ToArray();
                Assert.Equal(new[] { "Hero", "Ann", "Bob" }, rows.Select(r => r.MEMBERNAME.text));
                Assert.Equal(new[] { "会长", "会员", "长老" }, rows.Select(r => r.MEMBERZHIWEI.text));
                Assert.Equal("在线", rows[1].ZUIJINDENGLU.text);
                Assert.StartsWith("离线", rows[2].ZUIJINDENGLU.text);

                MemberOperation menu = page.MemberOperationPanel.GetComponent<MemberOperation>();
                rows[1].MemberOperateMSG();   // a member: promoted, not demoted
                Assert.Equal((true, true, false, true), (page.MemberOperationPanel.activeSelf, menu.UpPost.activeSelf, menu.DownPost.activeSelf, menu.KickGuild.activeSelf));
                page.tisheng();
                Assert.Equal(("Ann", 3), Title(loopback));

                rows[2].MemberOperateMSG();   // an elder: demoted, kicked, handed the presidency after a confirm
                Assert.True(menu.DownPost.activeSelf);
                page.jiangdi();
                Assert.Equal(("Bob", 2), Title(loopback));
                rows[2].MemberOperateMSG();
                page.tichu();
                Assert.Equal(("Bob", 0), Title(loopback));
                rows[2].MemberOperateMSG();
                page.chuanwei();
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                Assert.Contains("Bob", confirm.Last.text);
                confirm.Last.clickbutton(true);
                Assert.Equal(("Bob", 1000), Title(loopback));
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>The member and the title of the client's next title change in the guild S1-Wolves.</summary>
    static (string, int) Title(LoopbackClient loopback)
    {
        InterMsg.ByteArray change = SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_CHANGE_GUILD_MEMBER_TITLE), "S1-Wolves");
        return (LoopbackClient.Text(change), change.readInt());
    }

    [Fact]
    public void The_join_requests_page_lists_the_applicants_and_approving_or_refusing_one_sends_his_new_title()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Preside(loopback);
                GuildPage(loopback, "申请列表");
                Assert.Equal(100, SocialTests.Named(loopback.Next(InterMsg.MsgID.MSG_LIST_GUILD_MEMBER), "S1-Wolves").readInt());
                loopback.Send(Members(100, ("Cid", 101, 1, 30), ("Dan", 101, 1, 35)));
                ReqGuildList page = AfWindowMgr.Instance.curWindow.GetComponentInChildren<ReqGuildList>();
                guildData[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = page.Grid.GetComponentsInChildren<guildData>(true)).Length == 2));
                guildData cid = rows.Single(r => r.SHENQINGREN_NAMA == "Cid");
                guildData dan = rows.Single(r => r.SHENQINGREN_NAMA == "Dan");
                cid.AgreeJoin();
                Assert.Equal(("Cid", 1), Title(loopback));
                dan.RefuseJoin();
                Assert.Equal(("Dan", 0), Title(loopback));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_depot_shows_its_items_and_the_contribution_donates_the_money_typed_but_not_a_word_and_a_bag_item_from_beside_it()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                Preside(loopback);
                // a sword in the bag that the guild takes (worth contribution), a helmet in the depot (its sys_type 1)
                loopback.SendItemDef(20003, "铁剑", "mAddCon:30");
                loopback.SendItemDef(40001, "头盔");
                loopback.SendItem(2, 20003);
                GuildPage(loopback, "公会仓库");
                string system;
                int id;
                loopback.ReadLua(out system, out id);
                Assert.Equal(("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Open_Depot), (system, id));   // the depot's items
                loopback.ReadLua(out system, out id);
                Assert.Equal(("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Pop_Depot_Log), (system, id));
                loopback.SendLua(SpecialWindows.WINGUILD, GuildDefine.MSG_S_C_UPDATE_GUILD_DONATION, new GuildMsg.Msg_S_C_Guild_Update_Donation { nDonation = 350 });
                GuildDepotPanel depot = AfWindowMgr.Instance.curWindow.GetComponentInChildren<GuildDepotPanel>();
                Assert.True(GameFixture.FramesUntil(() => depot.ContributionValue.text == "350"));

                depot.mGuildDonateInput.text = "many";
                depot.DonateCoin();
                Assert.True(loopback.Silent());
                depot.mGuildDonateInput.text = "1000";
                depot.DonateCoin();
                var donate = Global.ProtoDeserialize<GuildMsg.Msg_C_S_Guild_Notify_Donate>(loopback.ReadLua(out system, out id));
                Assert.Equal(((int)GuildMsg.Progress.Msg_C2S_Guild_Donate_Money, 1000), (id, donate.nMoney));

                // the server's depot item (kind 1, at 20001: a helmet) shows in the depot; the bag beside it shows the sword,
                // which its tip gives to the guild
                var fields = new List<object> { 1, 20001, 40001 };
                for (int i = 0; i < 28; i++) fields.Add(0);
                fields.AddRange(new object[] { 1L, 0, 0, 0L });
                loopback.Send(WorldTests.Message(Cmd_s2c.cGoodsInfoChange, fields.ToArray()));
                Assert.True(GameFixture.FramesUntil(() => depot.GuildDeport.ItemParent.GetComponentsInChildren<EquipSpr>().Any(spr => spr.it.mTypeID == 40001)));
                Equip bag = depot.transform.Find("GuildBag").GetComponent<Equip>();
                GameFixture.Touch(bag.ItemParent.GetComponentInChildren<EquipSpr>().gameObject);
                ItemTipPanel.Instance.ButtonArr.Find(b => b.name.EndsWith("_DonateGoodsButton")).SendMessage("OnClick");
                var given = Global.ProtoDeserialize<GuildMsg.Msg_C_S_Guild_Add_Depot_Item>(loopback.ReadLua("GuildMsg", out id));
                Assert.Equal(((int)GuildMsg.Progress.Msg_C2S_Guild_Add_Depot_Item, 2), (id, given.nPos));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_red_packets_page_shows_the_server_s_packets_and_countdown_grabs_one_and_sends_only_within_the_limits_and_the_ingots_held()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                Preside(loopback);
                GuildPage(loopback, "公会红包");
                Assert.Equal((int)GRedPacketMsg.Progress.Msg_C2S_GRedPacket_GRedPacketInfo, RedPacket(loopback));
                Assert.Equal((int)GRedPacketMsg.Progress.Msg_C2S_GRedPacket_PopAnswerLog, RedPacket(loopback));   // and the grab log
                loopback.SendLua(SpecialWindows.WINGUILDREDPACKET, GuildRedPacketDefine.MINFO,
                    new GRedPacketMsg.Msg_S2C_GRedPacket_Update_Info { nMinMoney = 100, nMinCount = 5, nMaxCount = 20, nCurCount = 2, nRemainTime = 65 });
                GuildRedPacket page = AfWindowMgr.Instance.curWindow.GetComponentInChildren<GuildRedPacket>();
                Assert.True(GameFixture.FramesUntil(() => page.RedpackageCountDown.text == "[00ff00]00:01:04[-]"));
                Assert.Equal(("100元宝起", "5-20个红包", "[00ff00]2[-][fff59f]个[-]"), (page.mSendRedPackageMomeyInput.text, page.mSendRedPackageNumInput.text, page.RedPackageNum.text));
                Assert.True(page.HaveRedPackage.gameObject.activeSelf);

                page.RodRedPackage();
                Assert.Equal((int)GRedPacketMsg.Progress.Msg_C2S_GRedPacket_NotifyAnswer, RedPacket(loopback));
                page.mSendRedPackageMomeyInput.text = "50";   // below the least
                page.mSendRedPackageNumInput.text = "10";
                page.SendRedPackage();
                Assert.True(loopback.Silent());
                loopback.SendMoney(0, 100);
                page.mSendRedPackageMomeyInput.text = "200";   // more than held: the recharge is offered
                page.SendRedPackage();
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null) && loopback.Silent());
                loopback.SendMoney(0, 1000);
                page.SendRedPackage();
                string system;
                int id;
                var add = Global.ProtoDeserialize<GRedPacketMsg.Msg_C2S_RedPacket_Notify_Add>(loopback.ReadLua(out system, out id));
                Assert.Equal(((int)GRedPacketMsg.Progress.Msg_C2S_GRedPacket_Notify_Add, 200, 10), (id, add.nTotalMoney, add.nCount));

                GameFixture.Frames(400, 0.3f);   // the countdown runs out
                Assert.False(page.HaveRedPackage.gameObject.activeSelf);
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>The id of the client's next red-packet request (other lua requests pass).</summary>
    static int RedPacket(LoopbackClient loopback)
    {
        int id;
        loopback.ReadLua("g_red_packet", out id);
        return id;
    }

    /// <summary>The bottom menu's 公会 (the guild's info, one in a guild), and the page of its bar touched.</summary>
    static void GuildPage(LoopbackClient loopback, string page)
    {
        DownController.Instance.OnGongHui();
        while (!loopback.Silent()) loopback.Read();   // the info's asks
        GameFixture.TouchBar(page);
    }

    /// <summary>The server makes the character, Hero, the president of S1-Wolves, whose info it gives.</summary>
    static void Preside(LoopbackClient loopback)
    {
        loopback.SendCharacter("Hero");
        loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyGuildName, "S1-Wolves", 1000, 0, 0, 0u));
        loopback.Send(WorldTests.Message(Cmd_s2c.cResGetGuildInfo, "S1-Wolves", 3, "", "", 120, "Hero", 5, 40, 2, 0, 50, 0, 500, 0u, 0L, 0L));
        Assert.True(GameFixture.FramesUntil(() => loopback.Client.mGuildList.ContainsKey("S1-Wolves") && loopback.Client.mMainCharacter.mGuildTitle == 1000));
    }

    /// <summary>The server's list of S1-Wolves' members (101) or applicants (100): name, title, online and level each.</summary>
    static InterMsg.ByteArray Members(int kind, params (string, int, int, int)[] members)
    {
        var list = new InterMsg.ByteArray();
        list.writeShort(Cmd_s2c.cResGuildMemberList);
        list.writeBytes(System.Text.Encoding.UTF8.GetBytes("S1-Wolves"));
        list.writeByte(0);
        list.writeInt(kind);
        list.writeInt(members.Length);
        foreach (var m in members)
        {
            list.writeBytes(System.Text.Encoding.UTF8.GetBytes(m.Item1));
            list.writeByte(0);
            foreach (int field in new[] { m.Item2, m.Item3, 200, 100, m.Item4 })   // title, online, gender, job, level
            {
                list.writeShort(field);
            }
            foreach (int field in new[] { 1700000000, 0, 10, 0, 1000 })   // last seen, VIP, donation, rebirths, power
            {
                list.writeInt(field);
            }
        }
        return list;
    }
}
