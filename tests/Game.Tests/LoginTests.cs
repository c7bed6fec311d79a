/*
 * Drives the login flow through MsgDispatch messages and UI clicks on the scene that
 * GameFixture.Scene builds. The tests check the CONNECT_FAILED tips and the CONNECT_TIMEOUT
 * message, then the confirm windows and the reconnect screen. They also cover the server list, the
 * character panel and a new character's first map. Loopback TCP and HTTP listeners, plus
 * LoopbackClient connections, supply the server's side. Each instance adds the two connect
 * listeners in its constructor. Dispose removes them, cancels the controller's invokes and
 * destroys any client left in Global.mInterClient, so one test's connection cannot reach the next.
 * Tests that change Global.serverIP, server or serverPort restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ZalvaNo;

/// <summary>The login controller on the start's UI root, hearing the server's and the socket's answers.</summary>
public class LoginTests : IDisposable
{
    readonly LoginController login;
    /// <summary>
    /// The tip of each CONNECT_FAILED message, in arrival order.
    /// </summary>
    readonly List<UnusualTipParam> failed = new List<UnusualTipParam>();
    /// <summary>
    /// Only the count of CONNECT_TIMEOUT arrivals is checked.
    /// </summary>
    readonly List<int> heard = new List<int>();
    /// <summary>
    /// Kept in fields so Dispose removes the same delegate instances the constructor added.
    /// </summary>
    readonly Action<object> onFailed, onTimeout;

    public LoginTests()
    {
        GameFixture.Scene();
        // The controller sits on the Login object under Global.uiMsgReceive.
        login = Global.uiMsgReceive.Login.GetComponent<LoginController>();
        onFailed = p => failed.Add((UnusualTipParam)p);
        onTimeout = p => heard.Add(LoginMessage.CONNECT_TIMEOUT);
        MsgDispatch.AddListener(LoginMessage.CONNECT_FAILED, onFailed);
        MsgDispatch.AddListener(LoginMessage.CONNECT_TIMEOUT, onTimeout);
    }

    public void Dispose()
    {
        MsgDispatch.RemoveListener(LoginMessage.CONNECT_FAILED, onFailed);
        MsgDispatch.RemoveListener(LoginMessage.CONNECT_TIMEOUT, onTimeout);
        // Cancels any Invoke the controller scheduled during the test, so none of them runs inside
        // a later test.
        login.CancelInvoke();
        if (Global.mInterClient != null)
        {
            Global.mInterClient.DestroyTheEnd();
            Global.mInterClient = null;
        }
        // Unity destroys objects at the end of a frame, so one frame lets the client go before the
        // next test.
        GameFixture.Frames(1);
    }

    [Fact]
    public void Each_refused_authentication_reaches_the_connect_failure_with_its_tip()
    {
        // Six refusal codes and 999, each sent as a LOGIN answer with one frame after it. Only six
        // failures are expected, so 999 raises no CONNECT_FAILED. The first five carry type 101,
        // and SERVER_FULL, sixth in the list, gives type 106 with Tips containing 排队.
        foreach (int code in new[] { LoginMessage.ACCOUNT_IS_LOCK, LoginMessage.ARGUMENT_ERROR, LoginMessage.VERSION_ERROR,
            LoginMessage.LOGIN_ERROR, LoginMessage.USER_NO_FOUND, LoginMessage.SERVER_FULL, 999 })
        {
            MsgDispatch.SendMsg(LoginMessage.LOGIN, code);
            GameFixture.Frames(1);
        }
        Assert.Equal(6, failed.Count);
        Assert.All(failed.GetRange(0, 5), t => Assert.Equal(101, t.Type));
        Assert.Equal(106, failed[5].Type);
        Assert.Contains("排队", failed[5].Tips);
    }

    [Fact]
    public void Without_a_server_address_the_connect_fails_at_once_with_the_network_tip()
    {
        // An empty serverIP must fail before any socket exists: a type 107 tip arrives within one
        // frame and Global.mInterClient stays null.
        string ip = Global.serverIP;
        Global.serverIP = string.Empty;
        try
        {
            MsgDispatch.SendMsg(LoginMessage.CONNECT_TO_SERVER, null);
            GameFixture.Frames(1);
        }
        finally
        {
            Global.serverIP = ip;
        }
        Assert.Contains(failed, t => t.Type == 107);
        Assert.Null(Global.mInterClient);
    }

    [Fact]
    public void When_the_account_check_never_answers_the_connect_timeout_fires()
    {
        // A started listener whose connections are never read or answered. Both Global.server and
        // the socket address point at its port, so the account check gets no reply.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        int port = ((IPEndPoint)silent.LocalEndpoint).Port;
        string server = Global.server, ip = Global.serverIP;
        int serverPort = Global.serverPort;
        Global.server = "http://127.0.0.1:" + port + "/client/login";
        Global.serverIP = "127.0.0.1";
        Global.serverPort = port;
        try
        {
            MsgDispatch.SendMsg(LoginMessage.CONNECT_TO_SERVER, null);
            // The timeout must reach the test's listener within the wait passed to FramesUntil.
            // The client created for the attempt stays in Global.mInterClient for Dispose to
            // destroy.
            Assert.True(GameFixture.FramesUntil(() => heard.Count > 0, 30));
        }
        finally
        {
            Global.server = server;
            Global.serverIP = ip;
            Global.serverPort = serverPort;
            silent.Stop();
        }
        Assert.NotNull(Global.mInterClient);
    }

    [Fact]
    public void A_refused_connection_brings_the_no_network_tips_with_reconnect_and_back_to_login()
    {
        // Stopping the listener right after binding leaves a port with nothing listening, so the
        // connect is refused.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        ConfirmWindowParam confirm = null;
        var back = new List<int>();
        Action<object> onConfirm = p => confirm = (ConfirmWindowParam)p;
        Action<object> onLogin = p => back.Add(LocalMsgType.LOGINPANEL);
        Action<object> onReconnect = p => back.Add(LocalMsgType.CONNECTAGAINTIPS);
        MsgDispatch.AddListener(LocalMsgType.PUBCONFIRMWINDOWS, onConfirm);
        MsgDispatch.AddListener(LocalMsgType.LOGINPANEL, onLogin);
        MsgDispatch.AddListener(LocalMsgType.CONNECTAGAINTIPS, onReconnect);
        string ip = Global.serverIP;
        int serverPort = Global.serverPort;
        Global.serverIP = "127.0.0.1";
        Global.serverPort = port;
        try
        {
            MsgDispatch.SendMsg(LoginMessage.CONNECT_TO_SERVER, null);
            // The refusal opens a confirm window whose text must match exactly. Its enter button
            // must lead to CONNECTAGAINTIPS only, not to LOGINPANEL.
            Assert.True(GameFixture.FramesUntil(() => confirm != null));
            Assert.Equal("与服务器连接中断，请检查网络是否正常", confirm.text);
            ConfirmWindow.Instance.OnEnterClick();
            GameFixture.Frames(2);
            Assert.Equal(new[] { LocalMsgType.CONNECTAGAINTIPS }, back);

            // SHOWNONETWORKTIPS brings the confirm back; this time its close button must lead to
            // LOGINPANEL, recorded second.
            confirm = null;
            MsgDispatch.SendMsg(LocalMsgType.SHOWNONETWORKTIPS, null);
            GameFixture.Frames(2);
            ConfirmWindow.Instance.OnCloseClick();
            GameFixture.Frames(2);
            Assert.Equal(LocalMsgType.LOGINPANEL, back[1]);
        }
        finally
        {
            Global.serverIP = ip;
            Global.serverPort = serverPort;
            MsgDispatch.RemoveListener(LocalMsgType.PUBCONFIRMWINDOWS, onConfirm);
            MsgDispatch.RemoveListener(LocalMsgType.LOGINPANEL, onLogin);
            MsgDispatch.RemoveListener(LocalMsgType.CONNECTAGAINTIPS, onReconnect);
        }
    }

    [Fact]
    public void The_reconnect_screen_connects_again_and_when_its_bar_is_full_shows_the_no_network_tips()
    {
        // Counts CONNECT_TO_SERVER sends, so the test sees the reconnect screen issue exactly one.
        // With serverIP empty, that attempt cannot open a socket.
        int connects = 0;
        ConfirmWindowParam confirm = null;
        Action<object> onConnect = p => connects++;
        Action<object> onConfirm = p => confirm = (ConfirmWindowParam)p;
        MsgDispatch.AddListener(LoginMessage.CONNECT_TO_SERVER, onConnect);
        MsgDispatch.AddListener(LocalMsgType.PUBCONFIRMWINDOWS, onConfirm);
        string ip = Global.serverIP;
        Global.serverIP = string.Empty;
        try
        {
            // The loading screen is closed first, so SHOWCONNECTAGAINTIPS opens a LoadingPanel in
            // ConnectAgainTips mode.
            AFUIManager.GetInstance().Close("loading");
            GameFixture.Frames(1);
            MsgDispatch.SendMsg(LocalMsgType.SHOWCONNECTAGAINTIPS, null);
            GameFixture.Frames(3);
            LoadingPanel loading = LoadingPanel.Instance;
            Assert.Equal(LoadingPanel.MyType.ConnectAgainTips, loading.mType);
            Assert.Equal(1, connects);
            // The bar starts short of 992 with no confirm shown. The confirm appears only once the
            // bar's width reaches 992.
            Assert.True(loading.ProcessBar.width < 992);
            Assert.Null(confirm);

            Assert.True(GameFixture.FramesUntil(() => confirm != null, 20));
            Assert.Equal(992, loading.ProcessBar.width);
        }
        finally
        {
            Global.serverIP = ip;
            MsgDispatch.RemoveListener(LoginMessage.CONNECT_TO_SERVER, onConnect);
            MsgDispatch.RemoveListener(LocalMsgType.PUBCONFIRMWINDOWS, onConfirm);
        }
    }

    [Fact]
    public void A_full_server_s_tip_offers_the_server_list_whose_choice_sets_the_address_and_the_login_takes_it_next_time()
    {
        // Two servers in one sublist. The JSON is zlib-compressed and returned for every HTTP
        // request, and config.defaultIP points at this listener for the test.
        string json = "{\"nav\":[\"All\"],\"list\":{\"sublist0\":[" +
            "{\"zoneid\":\"1\",\"name\":\"One\",\"tj\":\"1\",\"ip\":\"127.0.0.1\",\"port\":\"7001\",\"area\":\"1\",\"server\":\"s1\"}," +
            "{\"zoneid\":\"2\",\"name\":\"Two\",\"tj\":\"0\",\"ip\":\"127.0.0.2\",\"port\":\"7002\",\"area\":\"2\",\"server\":\"s2\"}]}}";
        var packed = new MemoryStream();
        // leaveOpen is true, so packed stays readable after the ZLibStream is disposed, which
        // flushes the compressed bytes into it.
        using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(System.Text.Encoding.UTF8.GetBytes(json));

        var web = new HttpListener();
        int port;
        using (var probe = new TcpListener(IPAddress.Loopback, 0)) { probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop(); }
        web.Prefixes.Add("http://127.0.0.1:" + port + "/");
        web.Start();
        // Every request gets the same compressed body, whatever its path.
        System.Threading.Tasks.Task.Run(() =>
        {
            while (web.IsListening)
            {
                HttpListenerContext context = web.GetContext();
                context.Response.OutputStream.Write(packed.ToArray());
                context.Response.Close();
            }
        });
        string webHost = config.defaultIP;
        config.defaultIP = "127.0.0.1:" + port;
        try
        {
            using (var loopback = new LoopbackClient())
            {
                // the server is full: the tip under the login offers the list
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyConnect, LoginMessage.SERVER_FULL));
                // Picks, among all LoginUnusualTips in the scene, the one whose label shows the
                // server-full text.
                LoginUnusualTips tip = null;
                Assert.True(GameFixture.FramesUntil(() => (tip = UnityEngine.Object.FindObjectsOfType<LoginUnusualTips>()
                    .FirstOrDefault(t => t.TipLabel.text == "服务器人数已满\n正在排队中...")) != null));
                // The button destroys the tip and opens SelectListPanel, filled from the served
                // list. With only two servers, the third right-hand item stays hidden.
                tip.mButton.OnClick();
                SelectListPanel select = null;
                Assert.True(GameFixture.FramesUntil(() => (select = UnityEngine.Object.FindObjectOfType<SelectListPanel>()) != null && select.rightNames[1].text == "Two"));
                Assert.True(tip == null);
                Assert.False(select.rightItems[2].activeSelf);

                // The login panel is opened before the choice is clicked. Clicking the second item
                // then sets serverIP and serverPort from Two's entry and closes the list.
                AFUIManager.GetInstance().OpenCommon("login");
                UIEventListener.Get(select.rightItems[1]).onClick(select.rightItems[1]);
                GameFixture.Frames(1);
                Assert.Equal(("127.0.0.2", 7002), (Global.serverIP, Global.serverPort));
                Assert.Null(UnityEngine.Object.FindObjectOfType<SelectListPanel>());
            }

            // the login panel opens again: the list's recommended server loses to the one chosen last
            Global.serverIP = string.Empty;
            AFUIManager.GetInstance().Close("login");
            GameFixture.Frames(1);
            AFUIManager.GetInstance().OpenCommon("login");
            Assert.True(GameFixture.FramesUntil(() => Global.serverIP != string.Empty));
            Assert.Equal("127.0.0.2", Global.serverIP);
            Assert.Equal("s2", Global.server);
            Assert.Equal("2", DisplayMap.mGameArea);
        }
        finally
        {
            config.defaultIP = webHost;
            web.Close();
            // Removes the server_id preference the choice may have written, so later logins do not
            // start from it.
            PlayerPrefs.DeleteKey("server_id");
        }
    }

    [Fact]
    public void A_connection_dropped_in_the_game_puts_up_the_reconnect_screen_which_connects_again()
    {
        using (var loopback = new LoopbackClient())
        using (var login = LoopbackClient.Login(loopback))
        {
            try
            {
                WorldTests.EnterMap(loopback);
                Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null, 20));
                loopback.Peer.Close();   // the server is gone: the next pings fail
                // After the accept, the checks require the reconnect screen with its text, a
                // cleared map target and auto-login switched on.
                login.Accept();
                Assert.Equal(LoadingPanel.MyType.ConnectAgainTips, LoadingPanel.Instance.mType);
                Assert.Equal("连接已断开,正在重新连接 ...", LoadingPanel.Instance.LoadingType.text);
                Assert.True(DisplayMap.mTarget == null);
                Assert.True(DisplayMap.mIsAutoLogin);
                login.Next(12288);   // it signs in again, to enter with the same character
            }
            finally
            {
                // Reset in finally, so auto-login and the loading screen do not carry into later
                // tests.
                DisplayMap.mIsAutoLogin = false;
                AFUIManager.GetInstance().Close("loading");
            }
        }
    }

    [Fact]
    public void The_character_panel_lists_the_characters_deletes_one_then_creates_one_and_enters_with_it()
    {
        // Closed first, so the character list reply opens a fresh CharacterPanel.
        AFUIManager.GetInstance().Close("characterpanel");
        GameFixture.Frames(1);
        using (var loopback = new LoopbackClient())
        {
            // After the message id, the list has a leading zero int and a count of 2. Each
            // character is an int64 id and four ints, a zero int, and a NUL-terminated name.
            var list = new InterMsg.ByteArray();
            list.writeShort(Cmd_s2c.cResCharacterList);
            list.writeInt(0);
            list.writeInt(2);
            // Mage's level int packs 2 in its upper 16 bits and 70 in its lower: (2 << 16) | 70.
            // The panel shows both numbers in its LV label.
            foreach (var c in new[] { (1001L, 20, 100, 200, "Hero"), (1002L, (2 << 16) | 70, 101, 201, "Mage") })
            {
                list.writeInt64(c.Item1);
                list.writeInt(c.Item2);
                list.writeInt(c.Item3);
                list.writeInt(c.Item4);
                list.writeInt(0);
                Text(list, c.Item5);
            }
            loopback.Send(list);
            CharacterPanel panel = null;
            Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<CharacterPanel>()) != null));
            Assert.Equal("进入游戏", panel.EnterORCreateLabel.text);
            // Filled slots show the name behind a white color tag, and the first empty slot, index
            // 2, shows the creation text.
            Assert.Equal("[ffffff]Mage", panel.Btns_Select[1].NameORWorkLabel.text);
            Assert.Equal("70级 [2转]", panel.Btns_Select[1].LVLabel.text);
            Assert.Equal("[fff59f]创建角色", panel.Btns_Select[2].NameORWorkLabel.text);

            // the second is chosen and deleted: the confirm's close button is its "delete"
            panel.Btns_Select[1].Btn_NormalClick();
            Assert.True(panel.Charactors[4].activeSelf);
            panel.Btns_Select[1].Btn_DeleteClick();
            GameFixture.Frames(1);
            ConfirmWindow.Instance.OnCloseClick();
            // The delete request must carry Mage's name. The SUCCESS reply leaves one character,
            // so slot 1 becomes the creation slot.
            InterMsg.ByteArray delete = loopback.Next(12336);
            Assert.Equal("Mage", LoopbackClient.Text(delete));
            var deleted = new InterMsg.ByteArray();
            deleted.writeShort(Cmd_s2c.cResDeleteCharacter);
            deleted.writeInt(LoginMessage.SUCCESS);
            loopback.Send(deleted);
            Assert.True(GameFixture.FramesUntil(() => Global.mInterClient.mCharList.Count == 1));
            Assert.Equal("[fff59f]创建角色", panel.Btns_Select[1].NameORWorkLabel.text);

            // the empty slot opens the creation: a Taoist woman with the player's name
            panel.Btns_Select[1].Btn_NormalClick();
            // Clicking the empty slot switches the main button to creation. Slot 2 and
            // Btn_Sex_NvClick then set the choices the description sprite and Charactors[5]
            // reflect.
            Assert.Equal("创 建", panel.EnterORCreateLabel.text);
            panel.Btns_Select[2].Btn_NormalClick();
            panel.Btn_Sex_NvClick();
            Assert.True(panel.Charactors[5].activeSelf);
            Assert.Equal("char_inf_ds", panel.WorkDesSprite.spriteName);
            panel.NameInput.value = "Tester";
            panel.Input_Submit();
            panel.Btn_EnterORCreateClick();
            // The create request carries the typed name, then two ints, 102 and 201, which the
            // test expects from the choices just made.
            InterMsg.ByteArray create = loopback.Next(12320);
            Assert.Equal("Tester", LoopbackClient.Text(create));
            Assert.Equal(102, create.readInt());
            Assert.Equal(201, create.readInt());

            // created: the panel closes and the game is entered with the server's name for it
            var created = new InterMsg.ByteArray();
            created.writeShort(Cmd_s2c.cResEnterGame);
            created.writeInt64(1003L);
            created.writeInt(LoginMessage.SUCCESS);
            Text(created, "Tester");
            created.writeUnsignedInt(0);
            loopback.Send(created);
            InterMsg.ByteArray enter = loopback.Next(12352);
            Assert.Equal((1003L, "Tester"), (enter.readInt64(), LoopbackClient.Text(enter)));
            Assert.Null(UnityEngine.Object.FindObjectOfType<CharacterPanel>());

            // the new character's first map: the new player's tips stand over a hidden main screen until started
            DisplayMap.initflag = DisplayMap.ChangeMapLoading = false;   // as in a new session: the earlier tests' maps are not this one's
            WorldTests.EnterMap(loopback);
            NewPlayerTips tips = null;
            Assert.True(GameFixture.FramesUntil(() => (tips = UnityEngine.Object.FindObjectOfType<NewPlayerTips>()) != null, 20));
            LittleMap littleMap = Global.uiMsgReceive.littleMap;
            // The little map stays inactive while the tips are up. After StartGame the tips object
            // is destroyed and the map becomes active.
            Assert.False(littleMap.gameObject.activeSelf);
            tips.StartGame();
            Assert.True(GameFixture.FramesUntil(() => tips == null && littleMap.gameObject.activeSelf));
            WorldTests.LeaveMap();
        }
    }

    /// <summary>
    /// Strings in these messages are UTF-8 bytes followed by one zero byte.
    /// </summary>
    static void Text(InterMsg.ByteArray message, string text)
    {
        message.writeBytes(System.Text.Encoding.UTF8.GetBytes(text));
        message.writeByte(0);
    }
}
