using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The guild panels over the guild data the server's replies keep.</summary>
public class GuildTests
{
    [Fact]
    public void The_guild_list_ranks_by_level_then_prosperity_then_members_and_a_search_keeps_the_names_that_match()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            foreach (var g in new[] { ("Wolf", 3, 10, 5), ("Tiger", 5, 1, 1), ("Bear", 3, 20, 2), ("Tigress", 3, 10, 9) })
            {
                loopback.Client.mGuildList[g.Item1] = new InterMsg.InterGuild
                {
                    mName = g.Item1, mLevel = g.Item2, mDonation = g.Item3, mMemberNumber = g.Item4, Member_Max = 50, mMasterName = "M" + g.Item1,
                };
            }
            var go = new GameObject("GuildList");
            GuildList list = go.AddComponent<GuildList>();
            Resources.BlankArt(list);
            list.GuildListPref = new GameObject("GuildRow");
            Resources.BlankArt(list.GuildListPref.AddComponent<guildData>());
            list.Init(new GameObject("Loading"), null);
            try
            {
                list.SetGuildListData();
                Assert.True(GameFixture.FramesUntil(() => list.Grid.transform.childCount == 4));
                guildData[] rows = list.Grid.GetComponentsInChildren<guildData>().OrderBy(r => r.PAIMING).ToArray();
                Assert.Equal(new[] { "Tiger", "Bear", "Tigress", "Wolf" }, rows.Select(r => r.GUILDNAME.text));
                Assert.Equal("[ffffff]9[-]/[fcf476]50[-]", rows[2].GUILDNUMB.text);

                list.GuildSearch("Tig");
                GameFixture.Frames(1);
                Assert.Equal(new[] { "Tiger", "Tigress" }, list.Grid.GetComponentsInChildren<guildData>().Select(r => r.GUILDNAME.text));
            }
            finally
            {
                loopback.Client.mGuildList.Clear();
                Object.Destroy(go);
            }
        }
    }

    [Fact]
    public void The_guild_log_shows_the_donations_and_exchanges_of_the_server_s_event_list_and_skips_other_events()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            GuildRecord record = GameFixture.Panel<GuildRecord>(r => r.GuildRecordPref = GameFixture.Panel<GuildRecordItem>());
            try
            {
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
                Object.Destroy(record.gameObject);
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
                loopback.Client.mMainCharacter.mGuildName = string.Empty;
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("公会列表"));
                Guild guild = AfWindowMgr.Instance.curWindow.GetComponentInChildren<Guild>();
                guild.CreatGuild_Click();
                CreatGuild dialog = guild.GetComponentInChildren<CreatGuild>();
                dialog.mName.value = "Wolves";
                dialog.mNote.value = "hunt together";
                dialog.OnCreate();
                SocialTests.Named(SocialTests.Next(loopback, InterMsg.MsgID.MSG_CREATE_GUILD), "S1-Wolves");
                InterMsg.ByteArray info = SocialTests.Named(SocialTests.Next(loopback, InterMsg.MsgID.MSG_SET_GUILD_INFO), "S1-Wolves");
                Assert.Equal(0, info.readByte());   // no description
                byte[] note;
                info.readBytes(out note, 13);
                Assert.Equal("hunt together", System.Text.Encoding.UTF8.GetString(note));
                GameFixture.Frames(1);
                Assert.Null(guild.GetComponentInChildren<CreatGuild>());

                // the server: the character now heads S1-Wolves; the guild's info page opens and asks for its info
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyGuildName, "S1-Wolves", 1000, 0, 0, 0u));
                SocialTests.Named(SocialTests.Next(loopback, InterMsg.MsgID.MSG_GET_GUILD_INFO), "S1-Wolves");
                loopback.Send(WorldTests.Message(Cmd_s2c.cResGetGuildInfo, "S1-Wolves", 3, "", "hunt together", 120, "Hero", 5, 40, 2, 0, 50, 0, 500, 0u,
                    1000L, 2000L));
                MyGuild page = null;
                Assert.True(GameFixture.FramesUntil(() => (page = AfWindowMgr.Instance.curWindow.GetComponentInChildren<MyGuild>()) != null && page.mGuildLevel.text == "2"));
                Assert.Equal(("Wolves", "会长", "120", "hunt together"), (page.mGuildName.text, page.mGuildJob.text, page.mGuildProsperity.text, page.mGuildNoticeInput.text));
                Assert.Equal("[ffffff]3[-]/[ffffff]50[-]", page.mGuildNumb.text);
            }
            finally
            {
                DisplayMap.mGameArea = area;
                loopback.Client.mMainCharacter.mGuildName = string.Empty;
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
