using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The social panels as the afmenu window shows them, over the data the server's replies keep.</summary>
public class SocialTests
{
    /// <summary>
    /// The rows have the shape the friends panel reads from the character's friend table. The title
    /// picks the list a row shows in.
    /// </summary>
    static Dictionary<object, object> Friend(string name, int title, int online, int level)
    {
        return new Dictionary<object, object>
        {
            { "name", name }, { "title", title }, { "online_state", online }, { "level", level }, { "gender", Global.GENDER_MALE },
            { "job", Global.JOB_WARRIOR }, { "comat_effectiveness", 1000 }, { "guildName", "" },
        };
    }

    [Fact]
    public void The_friends_menu_lists_the_friends_online_first_by_level_and_asks_the_server_to_refresh()
    {
        // Any window left over would be the current window and hide the one this test opens.
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            var friends = loopback.Client.mMainCharacter.mFriends;
            friends["a"] = Friend("Ann", 100, 1, 30);
            friends["b"] = Friend("Bob", 100, 0, 50);
            friends["c"] = Friend("Cid", 100, 1, 40);
            friends["d"] = Friend("Dan", 50, 1, 60);
            try
            {
                DownController.Instance.OnLiaoTian();   // the bottom menu's 社交
                GameFixture.Frames(1);
                Friends panel = AfWindowMgr.Instance.curWindow.afContent.curContent.GetComponent<Friends>();
                // Cid (online, 40) comes before Ann (online, 30), and Bob comes last though his
                // level is highest, because he is offline; Dan's title 50 keeps him off this list.
                Assert.Equal(new[] { "Cid", "Ann", "Bob" }, panel.itemGrid.GetComponentsInChildren<FriendItem>(true).Select(i => i.playerName));
                // Three of the four have title 100, so the count reads 3 out of the 50 allowed.
                Assert.Contains("3/50", panel.friendCount.text);
                // The first short of the next message read is its id, so the refresh must be the
                // very first thing the window sent.
                Assert.Equal(14608, loopback.Read().readShort());   // the friend list's refresh (MSG_FRIEND_FRESH)
            }
            finally
            {
                friends.Clear();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void A_friend_request_is_asked_and_befriended_once_agreed_or_at_once_when_the_friends_window_s_toggle_says_so()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            // This hears every confirm window posted, and it is disposed in finally so it stops
            // listening.
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                loopback.Send(WorldTests.Message(Cmd_s2c.cSendFriendInvitation, "Ann"));
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                Assert.StartsWith("Ann", confirm.Last.text);
                confirm.Last.clickbutton(true);
                InterMsg.ByteArray friend = loopback.Next(InterMsg.MsgID.MSG_FRIEND_CHANGE);
                // The change carries the name and then the list's title; 100 is the friends list
                // and 20 the blacklist.
                Assert.Equal(("Ann", 100), (LoopbackClient.Text(friend), friend.readInt()));

                DownController.Instance.OnLiaoTian();   // the bottom menu's 社交
                GameFixture.Frames(1);
                Friends panel = AfWindowMgr.Instance.curWindow.afContent.curContent.GetComponent<Friends>();
                // ChangeToggle is called directly, so the toggle it reads as the one that fired
                // has to be set by hand.
                UIToggle.current = panel.toggle;
                panel.toggle.value = true;
                panel.ChangeToggle();   // agree to all
                // Cleared so that the null check below proves Bob's request raised no confirm.
                confirm.Last = null;
                loopback.Send(WorldTests.Message(Cmd_s2c.cSendFriendInvitation, "Bob"));
                friend = loopback.Next(InterMsg.MsgID.MSG_FRIEND_CHANGE);
                Assert.Equal(("Bob", 100), (LoopbackClient.Text(friend), friend.readInt()));
                Assert.Null(confirm.Last);
            }
            finally
            {
                // The toggle sets this global, so it is reset here; otherwise later invitations
                // would be agreed without asking.
                Global.isAutoAgreeFriendRequest = false;
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_blacklist_follows_the_server_s_friend_states_a_picked_name_goes_back_to_friends_and_one_key_add_befriends_the_checked()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            try
            {
                DownController.Instance.OnLiaoTian();   // the bottom menu's 社交, whose bar has 黑名单
                GameFixture.TouchBar("黑名单");
                GameFixture.Frames(1);
                Friends panel = AfWindowMgr.Instance.curWindow.afContent.curContent.GetComponent<Friends>();
                loopback.Next(InterMsg.MsgID.MSG_FRIEND_FRESH);
                // name, title (20 the blacklist), online, job, level, reborn, gender, power, vip, guild
                loopback.Send(WorldTests.Message(Cmd_s2c.cGetFriendsState, "Eve", 20, 1, Global.JOB_WARRIOR, 30, 0, Global.GENDER_MALE, 900, 0, ""));
                FriendItem[] rows = null;
                // The rows are kept from inside the wait, so the array that met the count is the
                // one checked. Only active rows count here, while the first test also counts
                // inactive ones.
                Assert.True(GameFixture.FramesUntil(() => (rows = panel.itemGrid.GetComponentsInChildren<FriendItem>()).Length == 1));
                Assert.Equal("Eve", rows[0].playerName);
                Assert.Contains("黑名单数量：[-]1/50", panel.friendCount.text);

                rows[0].OnItemClick();
                // A row already on the blacklist offers no button to blacklist it again.
                Assert.False(panel.buttonToHeiMingDan.activeSelf);
                panel.DragToFriendsButton_Click();
                // Moving a name back to friends is sent as a change to title 100.
                Assert.Equal(100, Named(loopback.Next(InterMsg.MsgID.MSG_FRIEND_CHANGE), "Eve").readInt());

                panel.OneKeyAdd();
                // The recommendations are asked through the icon talk, and their reply comes back
                // as an NPC talk.
                Assert.Equal("friendrecomm", LoopbackClient.Text(loopback.Next(InterMsg.MsgID.MSG_ICON_TALK)));
                // the recommendations: name*?*job*level, a player each
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNpcTalk, 0u, 63, 0, "Ann*1*100*30:Bob*1*101*40:"));
                OneKeyAddFriends add = null;
                Assert.True(GameFixture.FramesUntil(() => (add = Object.FindObjectOfType<OneKeyAddFriends>()) != null));
                Friend[] offered = add.grid.GetComponentsInChildren<Friend>();
                // Job 100 shows as 战士 and job 101 as 法师, as in the level chart.
                Assert.Equal(new[] { "战士", "法师" }, offered.Select(f => f.job.text));
                offered[1].toggle.value = true;
                add.AddSelectFriend();
                Assert.Equal(100, Named(loopback.Next(InterMsg.MsgID.MSG_FRIEND_CHANGE), "Bob").readInt());
                // Only the checked Bob is befriended; Ann, left unchecked, gets no request.
                Assert.True(loopback.Silent());
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
                AFUIManager.GetInstance().Close("onekeyaddfriendspanel");
            }
        }
    }

    [Fact]
    public void The_level_chart_lists_the_server_s_page_in_rank_order_and_a_picked_player_can_be_befriended_or_invited_but_not_oneself()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendCharacter("Hero");
                DownController.Instance.OnPaiHang();   // the bottom menu's 排行
                loopback.Next(15184);   // the chart is asked for
                // the level chart (100), page 0, two players, the viewer ranked 5th
                InterMsg.ByteArray chart = WorldTests.Message(Cmd_s2c.cResUICheckData, 100, 0, 2, 5,
                    "Ann", 60, 101, 0, 0, "Wolves", 60, "Hero", 50, 100, 0, 0, "", 50);
                loopback.Send(chart);
                Ranking ranking = AfWindowMgr.Instance.curWindow.GetComponentInChildren<Ranking>();
                RankData[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = ranking.grid.GetComponentsInChildren<RankData>()).Length == 2));
                Assert.Equal("5", ranking.MyPoint.text);
                // The rows keep the server's order, and the first row gets the rank-one sprite.
                Assert.Equal(("Ann", "法师", "Wolves", "60", "rank_num_1"), (rows[0].playerName.text, rows[0].playerClasses.text, rows[0].guild.text, rows[0].level.text, rows[0].Num.spriteName));

                rows[1].OnClick();   // oneself
                // The viewer's own row opens no menu, so nobody can befriend or invite himself.
                Assert.False(ranking.OperatePanel.activeSelf);
                rows[0].OnClick();
                Assert.True(ranking.OperatePanel.activeSelf);
                Assert.Equal("Ann", ranking.playerName.text);
                // The handlers are reached by name, as the panel's buttons reach them.
                ranking.SendMessage("AddFriend");
                Assert.Equal(100, Named(loopback.Next(InterMsg.MsgID.MSG_FRIEND_CHANGE), "Ann").readInt());
                rows[0].OnClick();
                ranking.SendMessage("InvitationTeam");
                Named(loopback.Next(InterMsg.MsgID.MSG_GROUP_FAST_REQUEST), "Ann");
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void A_chat_line_said_nearby_reaches_the_main_screen_s_feed_and_a_horn_line_the_marquee()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            ChatMessage chat = GameObject.Find("UI").GetComponent<UIMsgReceive>()._ChatMessage;
            WorldTests.EnterMap(loopback);   // the main screen's chat shows in the game
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && chat.isActiveAndEnabled, 20));
            // Cleared so that only the line sent next can match.
            chat.AllRecieveMessage.Clear();
            // said nearby: VIP level, name, text
            loopback.Send(WorldTests.Message(Cmd_s2c.cResTeamChatNormalChat, 0, "Ann", "hello"));
            // A nearby line names its speaker and ends with a full-width colon, the text and a
            // closed colour tag.
            Assert.True(GameFixture.FramesUntil(() => chat.AllRecieveMessage.Exists(line => line.Contains("Ann") && line.EndsWith("：hello[-]"))));
            Assert.True(GameFixture.FramesUntil(() => chat.MessPanel.GetComponentsInChildren<ChatText>().Any(t => t.label.text.StartsWith("[c8c8c8]【附近】"))));

            // a horn: the sender, VIP 3, name, text
            loopback.Send(WorldTests.Message(Cmd_s2c.cResBuglet, 8u, 3, "Bob", "sale"));
            Trumpet horn = chat.trumpet;
            // A horn line shows in the marquee and is also kept in the feed.
            Assert.True(GameFixture.FramesUntil(() => horn.gameObject.activeSelf && horn.chatText.label.text.Contains("sale")));
            Assert.Contains(chat.AllRecieveMessage, line => line.Contains("Bob"));
            WorldTests.LeaveMap();
        }
    }

    [Fact]
    public void The_chat_window_sends_on_the_chosen_channel_not_an_empty_line_nor_a_world_line_within_six_seconds_and_a_whisper_to_its_target()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendCharacter("Hero");
                DownController.Instance.OpenChat();   // the chat button
                Chat chat = AfWindowMgr.Instance.curWindow.GetComponentInChildren<Chat>();
                GameFixture.Frames(1);
                chat.SelectWorldButton_Click();
                chat.input.value = string.Empty;
                // An empty line sends nothing.
                chat.SendMesButton_Click();
                Assert.True(loopback.Silent());
                chat.input.value = "hello all";
                chat.SendMesButton_Click();
                // The first world line goes out as 12640, carrying its text.
                Assert.Equal("hello all", LoopbackClient.Text(loopback.Next(12640)));
                chat.input.value = "again";
                chat.SendMesButton_Click();
                Assert.True(loopback.Silent());   // the world waits six seconds

                Whisper(chat, "Ann", "psst");
                InterMsg.ByteArray whisper = loopback.Next(12560);
                // The whisper carries the target's name and then the text, read one after the
                // other.
                Assert.Equal(("Ann", "psst"), (LoopbackClient.Text(whisper), LoopbackClient.Text(whisper)));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void A_name_in_the_feed_opens_the_name_menu_whose_add_friend_and_invite_ask_the_server_the_chat_window_s_look_shows_the_player_and_a_system_line_s_item_link_asks_nothing()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            ChatMessage chat = GameObject.Find("UI").GetComponent<UIMsgReceive>()._ChatMessage;
            loopback.SendCharacter("Hero");
            WorldTests.EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && chat.isActiveAndEnabled, 20));
            loopback.Send(WorldTests.Message(Cmd_s2c.cResTeamChatNormalChat, 0, "Ann", "hi"));
            ChatText line = null;
            // A name in a feed line is a link marked "local_name_" followed by the name; sending
            // OnClick to the line stands for touching it.
            Assert.True(GameFixture.FramesUntil(() => (line = chat.MessPanel.GetComponentsInChildren<ChatText>().FirstOrDefault(t => t.label.text.Contains("local_name_Ann"))) != null));
            line.SendMessage("OnClick");   // the line's name
            UIButtonMessage add = null;
            // The menu's buttons are found by their object names; their target is the feed, so the
            // feed's handlers do the sending.
            Assert.True(GameFixture.FramesUntil(() => (add = chat.GetComponentsInChildren<UIButtonMessage>().FirstOrDefault(b => b.name == "jwhy")) != null));
            Assert.Equal(chat.gameObject, add.target);
            add.SendMessage("OnClick");
            InterMsg.ByteArray friend = loopback.Next(InterMsg.MsgID.MSG_FRIEND_CHANGE);
            Assert.Equal(("Ann", 100), (LoopbackClient.Text(friend), friend.readInt()));

            line.SendMessage("OnClick");
            Assert.True(GameFixture.FramesUntil(() => (add = chat.GetComponentsInChildren<UIButtonMessage>().FirstOrDefault(b => b.name == "yqzd")) != null));
            add.SendMessage("OnClick");
            Assert.Equal("Ann", LoopbackClient.Text(loopback.Next(InterMsg.MsgID.MSG_GROUP_FAST_REQUEST)));

            // with the chat window open, a name brings the window's own menu, whose 查看 shows the player
            chat.ChatClick();
            Chat window = null;
            Assert.True(GameFixture.FramesUntil(() => (window = Object.FindObjectOfType<Chat>()) != null && chat.isShowChatPanel));
            line.SendMessage("OnClick");
            Assert.True(GameFixture.FramesUntil(() => (add = window.GetComponentsInChildren<UIButtonMessage>().FirstOrDefault(b => b.name == "ckzb")) != null));
            add.SendMessage("OnClick");
            // Looking at the player asks the server under 12944 with the name.
            Named(loopback.Next(12944), "Ann");
            Assert.NotNull(AfWindowMgr.Instance.curWindow.GetComponentInChildren<OtherAttribute>());
            AFUIManager.GetInstance().Close("afmenu");

            // the server's system line (17059: shown in the feed) names an item, whose link is the client's own
            loopback.Send(WorldTests.Message(Cmd_s2c.CResNotifyLevelUpParam, 1, 0, "Bob got ##金创药:1##"));
            // An item written between double hashes becomes a "local_tipitm_" link.
            Assert.True(GameFixture.FramesUntil(() => (line = chat.MessPanel.GetComponentsInChildren<ChatText>().FirstOrDefault(t => t.label.text.Contains("local_tipitm_金创药"))) != null));
            line.SendMessage("OnClick");
            GameFixture.Frames(2);
            // The item's tip is shown by the client alone, so nothing is sent.
            Assert.True(loopback.Silent());   // not said to an NPC
            WorldTests.LeaveMap();
        }
    }

    [Fact]
    public void The_chat_window_opens_with_the_lines_had_takes_a_quick_phrase_and_on_closing_keeps_the_draft_and_turns_the_music_back_on()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            ChatMessage feed = GameObject.Find("UI").GetComponent<UIMsgReceive>()._ChatMessage;
            bool music = AfSettings.IsMusicOn;
            try
            {
                AfSettings.IsMusicOn = true;
                // Both lists are emptied so the window opens with exactly the one line sent next.
                feed.AllRecieveMessage.Clear();
                feed.AllMessageType.Clear();
                loopback.Send(WorldTests.Message(Cmd_s2c.cResTeamChatNormalChat, 0, "Ann", "hello"));
                Assert.True(GameFixture.FramesUntil(() => feed.AllRecieveMessage.Count == 1));
                feed.ChatClick();   // the feed's chat button
                Chat chat = null;
                Assert.True(GameFixture.FramesUntil(() => (chat = AfWindowMgr.Instance.curWindow.GetComponentInChildren<Chat>()) != null && chat.chatScrollPanel.mLines.Count == 1));
                Assert.EndsWith("hello[-]", chat.chatScrollPanel.mLines[0]);
                Assert.False(SoundMgr.Instance.m_sounds[0].active);   // the music is off while it shows
                chat.ShowPerChatButton_Click();   // the private page takes no nearby line
                loopback.Send(WorldTests.Message(Cmd_s2c.cResTeamChatNormalChat, 0, "Ann", "again"));
                Assert.True(GameFixture.FramesUntil(() => feed.AllRecieveMessage.Count == 2));
                Assert.Empty(chat.chatScrollPanel.mLines);
                chat.ShowAllButton_Click();   // back to the page of all

                // Emptied so that the input afterwards holds the phrase alone.
                chat.input.value = string.Empty;
                chat.HighSpeedButton_click();
                HighSpeed phrases = chat.HighSpeedPanel.GetComponent<HighSpeed>();
                phrases.Label1_Click();
                Assert.Equal("跟我来！", chat.input.value);
                // Picking a phrase also closes the phrase panel.
                Assert.False(chat.HighSpeedPanel.activeSelf);

                AFUIManager.GetInstance().Close("afmenu");
                // The draft is saved one frame after the close.
                GameFixture.Frames(1);
                Assert.Equal("跟我来！", Global.saveLastChatMsg);
                Assert.True(SoundMgr.Instance.m_sounds[0].active);
            }
            finally
            {
                // Left set, the saved draft would fill the next chat window's input.
                Global.saveLastChatMsg = string.Empty;
                AfSettings.IsMusicOn = music;
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void Holding_the_bottom_menu_s_voice_button_on_the_world_channel_shows_the_recording_until_let_go()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            // Choosing the world voice changes the chat style; both style globals are put back to
            // the saved value.
            int style = Global.currenChatStyle;
            try
            {
                DownController.Instance.SelectWorldVoice();
                DownController.Instance.PressCurrentVoiceButton();
                Assert.True(ChatVoiceRecordAni.instance.AniObj.activeSelf);
                DownController.Instance.ReleaseCurrentVoiceButton();
                Assert.False(ChatVoiceRecordAni.instance.AniObj.activeSelf);
            }
            finally
            {
                Global.curMainChatStyle = Global.currenChatStyle = style;
            }
        }
    }

    [Fact]
    public void The_server_s_activity_notice_shows_the_activity_tip_which_goes_after_its_time()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            ChatMessage chat = GameObject.Find("UI").GetComponent<UIMsgReceive>()._ChatMessage;
            WorldTests.EnterMap(loopback);
            Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && chat.isActiveAndEnabled, 20));
            // shown as 10000: an activity's notice
            loopback.Send(WorldTests.Message(Cmd_s2c.CResNotifyLevelUpParam, 10000, 0, "BOSS已刷新"));
            ActivityTips tip = null;
            Assert.True(GameFixture.FramesUntil(() => (tip = Object.FindObjectOfType<ActivityTips>()) != null && tip.gameObject.activeSelf));
            Assert.Contains("BOSS已刷新", tip.label.text);
            // The tip stays three seconds and then fades, so this wait is longer than the others.
            Assert.True(GameFixture.FramesUntil(() => !tip.gameObject.activeSelf, 200));   // its three seconds and the fade
            WorldTests.LeaveMap();
        }
    }

    [Fact]
    public void A_war_result_is_kept_as_a_local_mail_the_mailbox_lists_and_reading_it_marks_it_read()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                // Emptied so that the one local mail counted is the war result.
                UIMsgReceive.mLocalEmail.Clear();
                loopback.SendCharacter("Warrior");
                // shown as 20, flag 2: the enemy won; the text is time#title#content
                loopback.Send(WorldTests.Message(Cmd_s2c.CResNotifyLevelUpParam, 20, 2, "1700000000#沙城战报#敌方获胜"));
                Assert.True(GameFixture.FramesUntil(() => UIMsgReceive.mLocalEmail.Count == 1));

                DownController.Instance.OpenMail();   // the mail button
                loopback.Next(InterMsg.MsgID.MSG_OPEN_MAILBOX);
                // An empty server list leaves the local mail as the only row.
                loopback.Send(WorldTests.Message(16364, 0));   // no mail on the server
                EmailController box = AfWindowMgr.Instance.curWindow.GetComponentInChildren<EmailController>();
                EmailItem row = null;
                Assert.True(GameFixture.FramesUntil(() => (row = box.mEmailListTran.GetComponentInChildren<EmailItem>()) != null));
                // The first local mail takes index 10001, and its title is the middle field of the
                // server's text.
                Assert.Equal((10001, "沙城战报"), (row.mIndex, row.mTitle));

                row.gameObject.SendMessage("OnClick");   // the row's touch: its content, sender, time and read state
                Assert.Contains("敌方获胜", box.mEmailContentLab.text);
                Assert.Contains("系统", box.mEmailContentSender.text);
                // The time is seconds since 1970 in UTC, shown in local time; the expected text is
                // built the same way, so the check holds in any time zone.
                Assert.Equal("[9a8c7d]时间：[-][fff59f]" + new System.DateTime(1970, 1, 1).ToLocalTime().AddSeconds(1700000000).ToString("yyyy-MM-dd HH:mm:ss"), box.mEmailContentTimeLab.text);
                Assert.Equal(1, row.mState);
                // A local mail's stored entry begins with its read flag, so "1#" shows that
                // reading it was kept.
                Assert.StartsWith("1#", UIMsgReceive.mLocalEmail[0]);   // read, and so kept
                // Reading a local mail is handled in the client alone.
                Assert.True(loopback.Silent());   // a local mail is not asked of the server
            }
            finally
            {
                UIMsgReceive.mLocalEmail.Clear();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void A_chat_line_the_server_took_is_posted_to_the_chat_server_the_setting_names_with_its_port()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        string chatServer = config.chatServer;
        var http = new System.Net.HttpListener();
        int port = StartTests.FreePort();
        // The listener takes posts on a free local port; the chat server setting names only the
        // host and the port.
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        using (var loopback = new LoopbackClient())
        {
            try
            {
                config.chatServer = "127.0.0.1:" + port;
                var post = http.GetContextAsync();
                DownController.Instance.OpenChat();   // the chat button
                GameFixture.Frames(1);
                loopback.Send(WorldTests.Message(Cmd_s2c.cResNormalChat, "hello"));   // the server took a line said nearby
                Assert.True(GameFixture.FramesUntil(() => post.IsCompleted));
                // The line is posted as a form with a content field to /chat/chat.php on that
                // host.
                Assert.Equal("/chat/chat.php", post.Result.Request.Url.AbsolutePath);
                Assert.Contains("content=hello", new System.IO.StreamReader(post.Result.Request.InputStream).ReadToEnd());
                // Closing the response lets the client's post finish.
                post.Result.Response.Close();
            }
            finally
            {
                config.chatServer = chatServer;
                // Stopping the listener frees the port for later tests.
                http.Stop();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>Whispers a line to a player as the name menu's whisper does: the private channel, then the line.</summary>
    static void Whisper(Chat chat, string name, string text)
    {
        // Choosing the private channel writes into the input, so the input is cleared first and
        // the text is appended rather than assigned, leaving that part in front of the line.
        chat.input.value = string.Empty;
        chat.SelectTalkChanel(false, name);
        chat.input.value += text;
        chat.SendMesButton_Click();
    }

    [Fact]
    public void A_team_invitation_is_taken_refused_or_asked_as_the_character_s_own_setting_says()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                loopback.SendCharacter("Hero");
                // With no key for this character, the first invitation is taken and the setting is
                // stored as 2. The later steps use 0 to refuse and 1 to ask.
                PlayerPrefs.DeleteKey("group_Hero");
                // no setting yet: taken, and taking becomes the character's setting
                loopback.Send(WorldTests.Message(Cmd_s2c.cResTeamInfo, "Ann", 5));
                Assert.Equal(5, Named(loopback.Next(InterMsg.MsgID.MSG_AGREE_INVITE_GROUP), "Ann").readInt());
                Assert.Equal(2, PlayerPrefs.GetInt("group_Hero"));

                PlayerPrefs.SetInt("group_Hero", 0);   // refuse all
                loopback.Send(WorldTests.Message(Cmd_s2c.cResTeamInfo, "Bob", 6));
                Named(loopback.Next(InterMsg.MsgID.MSG_REFUSE_GROUP), "Bob");

                PlayerPrefs.SetInt("group_Hero", 1);   // ask: the main screen's team tip, whose confirm takes it
                GamePanelController hud = Global.uiMsgReceive._GamePanelController;
                Assert.False(hud.mTeamIco.activeSelf);   // none before an invitation
                loopback.Send(WorldTests.Message(Cmd_s2c.cResTeamInfo, "Cid", 7));
                Assert.True(GameFixture.FramesUntil(() => hud.mTeamIco.activeSelf));
                // Eve's join request and the chat line that follows arrive while Cid's tip still
                // waits; the feed growing shows that messages keep being handled meanwhile.
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyJoinGroupToLeader, "Eve"));   // a join request queued behind it
                ChatMessage feed = Global.uiMsgReceive._ChatMessage;
                int lines = feed.AllRecieveMessage.Count;
                loopback.Send(WorldTests.Message(Cmd_s2c.cResTeamChatNormalChat, 0, "Ann", "hi"));   // heard after it
                Assert.True(GameFixture.FramesUntil(() => feed.AllRecieveMessage.Count > lines));
                hud.TeamTipShowClick();
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                // The confirm names Cid, so the tip answers the invitation and not the join
                // request queued behind it.
                Assert.Contains("Cid", confirm.Last.text);
                confirm.Last.clickbutton(true);
                Assert.Equal(7, Named(loopback.Next(InterMsg.MsgID.MSG_AGREE_INVITE_GROUP), "Cid").readInt());

                // as the leader, a player asks to join: the same setting takes him in
                PlayerPrefs.SetInt("group_Hero", 2);
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyJoinGroupToLeader, "Dan"));
                Named(loopback.Next(InterMsg.MsgID.MSG_AGREE_JOIN_GROUP), "Dan");
            }
            finally
            {
                confirm.Dispose();
                PlayerPrefs.DeleteKey("group_Hero");
            }
        }
    }

    [Fact]
    public void A_trade_invitation_puts_up_the_trade_icon_whose_click_asks_and_agrees()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                loopback.Send(WorldTests.Character("Trader"));
                // With trade refusing off, an invitation puts up the icon rather than being
                // refused.
                AfSettings.IsRefuseTransaction = false;
                GamePanelController hud = Global.uiMsgReceive._GamePanelController;
                Assert.False(hud.mTransactionIcon.activeSelf);   // none before an invitation
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyTradeInvite, "Orc"));
                Assert.True(GameFixture.FramesUntil(() => hud.mTransactionIcon.activeSelf));
                hud.OnTransactionClick();
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                Assert.Equal("Orc[d4c400]向你申请交易[-]", confirm.Last.text);
                confirm.Last.clickbutton(true);
                Named(loopback.Next(InterMsg.MsgID.MSG_TRADE_AGREE), "Orc");
            }
            finally
            {
                confirm.Dispose();
            }
        }
    }

    [Fact]
    public void The_team_window_shows_the_leader_first_and_offline_last_and_its_leader_kicks_and_disbands_but_hands_over_only_to_one_online()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            var confirm = new Heard<ConfirmWindowParam>(LocalMsgType.PUBCONFIRMWINDOWS);
            try
            {
                loopback.SendCharacter("Hero");
                // group, pick mode, name, leader, most members, members: name, level, job (offline: 100000 more), gender, vip, reborn, power, joined
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyGroup, 9, 0, "T", "Hero", 5, 3, "Bob", 20, 100100, 100200, 0, 0, 700, 1,
                    "Hero", 40, 100, 200, 0, 0, 900, 2, "Ann", 30, 101, 201, 0, 0, 800, 3));
                Assert.True(GameFixture.FramesUntil(() => loopback.Client.mMainCharacter.mGroupMembers.Count == 3));
                Global.uiMsgReceive._MiniTaskController.TeamClick();   // the task tracker's team tab shows the team, a second touch its window
                Global.uiMsgReceive._MiniTaskController.TeamClick();
                GameFixture.Frames(1);
                TeamSystem_MyTeam team = AfWindowMgr.Instance.curWindow.GetComponentInChildren<TeamSystem_MyTeam>();
                Transform[] rows = team.Grid.Cast<Transform>().ToArray();
                // The leader comes first, then Ann online, then Bob offline, then two empty rows:
                // the window always shows all five slots the team allows.
                Assert.Equal(new[] { "Hero", "Ann", "Bob", "", "" }, rows.Select(r => r.Find("NameLabel").GetComponent<UILabel>().text));
                Assert.Contains("3/5", team.TeamNUmLabel.text);

                GameObject bob = rows[2].Find("BG").gameObject;
                // The row's click handler is called directly with the row, as a touch would.
                UIEventListener.Get(bob).onClick(bob);
                Assert.Equal("移交队长", team.menupanel.Labels[3].text);
                // Bob is offline, so handing over sends nothing, even though the menu offers it.
                team.menupanel.Btn_FourClick();   // Bob is offline: not handed over
                Assert.True(loopback.Silent());
                UIEventListener.Get(bob).onClick(bob);
                team.menupanel.Btn_FiveClick();
                Named(loopback.Next(14464), "Bob");   // kick

                team.Btn_DissolutionClick();
                Assert.True(GameFixture.FramesUntil(() => confirm.Last != null));
                confirm.Last.clickbutton(true);
                loopback.Next(14465);   // disband

                TeamSystemPanel window = AfWindowMgr.Instance.curWindow.GetComponentInChildren<TeamSystemPanel>();
                window.Btn_NerabyTeamClick();   // the nearby teams' tab asks, its loading tip up
                int id;
                // The nearby tab asks through the Lua side's GroupMsg, with id 100, and selects
                // tab index 1.
                loopback.ReadLua("GroupMsg", out id);
                Assert.Equal((100, 1), (id, window.CurBtnSelectIndex));
            }
            finally
            {
                confirm.Dispose();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void A_trade_the_other_side_took_opens_the_window_money_goes_in_and_it_trades_once_both_confirmed_or_cancels()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Hero");
            // The 1000 in money covers the 300 put into the trade.
            loopback.SendMoney(1000, 0);
            try
            {
                loopback.SendItemDef(20002, "木剑");
                loopback.SendItem(3, 20002);   // a sword in the bag
                // own money, coin, submitted; the other side's name, money, coin, submitted, level
                loopback.Send(WorldTests.Message(Cmd_s2c.cBourseConsignment, 0, 0, 0, "Ann", 0, 0, 0, 30));
                Transaction trade = null;
                Assert.True(GameFixture.FramesUntil(() => (trade = Object.FindObjectOfType<Transaction>()) != null));
                GameFixture.Frames(1);
                Assert.Equal("Ann", trade.playerName.text);

                // a touch on the bag's sword opens its tip, whose button puts it in the trade
                GameFixture.Touch(trade.GetComponentsInChildren<EquipSpr>().First(item => item.it != null && item.it.mPosition == 3).gameObject);
                ItemTipPanel.Instance.ButtonArr.Find(b => b.name.EndsWith("_PutTransactionButton") && b.gameObject.activeSelf).SendMessage("OnClick");
                InterMsg.ByteArray put = loopback.Next(InterMsg.MsgID.MSG_TRADE_ADD_ITEM);
                // Putting an item in sends its bag position and then its item id: 3 and 20002.
                Assert.Equal((3, 20002), (put.readInt(), put.readInt()));

                trade.AddCoinPanel();
                trade.AddPanelInputLabel.text = "300";
                trade.AddPanelEnter();
                // The money amount is sent as a 64-bit integer.
                Assert.Equal(300, loopback.Next(InterMsg.MsgID.MSG_TRADE_ADD_GAME_MONEY).readInt64());
                trade.EnterTransa();   // locked: confirmed, not yet traded
                loopback.Next(InterMsg.MsgID.MSG_TRADE_SUBMIT);
                // One side's confirm only locks the trade; trading needs both sides to confirm.
                Assert.Equal("已确认", trade.confirmLabel.text);

                loopback.Send(WorldTests.Message(Cmd_s2c.cBourseConsignment, 300, 0, 1, "Ann", 50, 0, 1, 30));   // Ann confirmed too
                // Once both have confirmed, the button reads 交易, and pressing it sends the second
                // submit.
                Assert.True(GameFixture.FramesUntil(() => trade.confirmLabel.text == "交易"));
                Assert.Equal("50", trade.mPlayerGameMoney.text);
                trade.EnterTransa();
                loopback.Next(InterMsg.MsgID.MSG_TRADE_SUBMIT_JY);

                trade.CloseTransa();
                // Read takes the very next message, so nothing may have been sent between the
                // jump-in submit and the close.
                Assert.Equal(InterMsg.MsgID.MSG_TRADE_CLOSE, loopback.Read().readShort());   // confirming took no money back
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    [Fact]
    public void The_mailbox_lists_the_server_s_mails_reads_one_shows_its_attachment_claims_it_or_all_and_drops_the_deleted()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendCharacter("Mailer");
                DownController.Instance.OpenMail();   // the mail button
                loopback.Next(InterMsg.MsgID.MSG_OPEN_MAILBOX);
                // two mails: index, state (0 unread), time, kind, sender, days left
                loopback.Send(WorldTests.Message(16364, 2, 1, 0, 1700000000, 0, "GM", 7, 2, 1, 1690000000, 0, "GM", 3));
                // The client asks for each mail's title in turn, and each answer carries that
                // mail's index.
                foreach (int index in new[] { 1, 2 })
                {
                    loopback.Next(InterMsg.MsgID.MSG_GET_MAILTITLE);
                    loopback.Send(WorldTests.Message(16366, index, 0, "Mail " + index));
                }
                EmailController box = AfWindowMgr.Instance.curWindow.GetComponentInChildren<EmailController>();
                EmailItem[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = box.mEmailListTran.GetComponentsInChildren<EmailItem>()).Length == 2));
                // Rows are found by index because their order is not checked.
                EmailItem first = rows.Single(r => r.mIndex == 1);
                Assert.Equal("Mail 1", first.mTitle);

                box.SendMessage("ClickEmail", first.gameObject);
                InterMsg.ByteArray read = loopback.Next(InterMsg.MsgID.MSG_GET_MAILDATA);
                Assert.Equal(1, read.readInt());
                loopback.Send(WorldTests.Message(16368, "Your reward", 1, 1, 1700000000, 1, 2001, 3, 0, "GM"));
                Assert.True(GameFixture.FramesUntil(() => box.mEmailContentLab.text.Contains("Your reward")));

                box.Lingqu();
                read = loopback.Next(InterMsg.MsgID.MSG_GET_MAILITEMS);
                Assert.Equal(1, read.readInt());
                box.OnGetAll();
                read = loopback.Next(InterMsg.MsgID.MSG_GET_MAILITEMS);
                // Claiming all sends -1 in place of a mail's index.
                Assert.Equal(-1, read.readInt());

                loopback.Send(WorldTests.Message(16362, 1, 2));   // the server deleted mail 2
                Assert.True(GameFixture.FramesUntil(() => box.mEmailListTran.GetComponentsInChildren<EmailItem>().Length == 1));
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }

    /// <summary>Reads the name a message carries next, which must be this one.</summary>
    internal static InterMsg.ByteArray Named(InterMsg.ByteArray message, string name)
    {
        // The name is read off the message, so the caller can go on to read the fields after it.
        Assert.Equal(name, LoopbackClient.Text(message));
        return message;
    }
}
