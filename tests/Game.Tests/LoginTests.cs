using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ZalvaNo;

/// <summary>The login controller on the start's UI root, hearing the server's and the socket's answers.</summary>
public class LoginTests : IDisposable
{
    readonly LoginController login;
    readonly List<UnusualTipParam> failed = new List<UnusualTipParam>();
    readonly List<int> heard = new List<int>();
    readonly Action<object> onFailed, onTimeout;

    public LoginTests()
    {
        GameFixture.Scene();
        login = GameObject.Find("UI").GetComponent<LoginController>();
        onFailed = p => failed.Add((UnusualTipParam)p);
        onTimeout = p => heard.Add(LoginMessage.CONNECT_TIMEOUT);
        MsgDispatch.AddListener(LoginMessage.CONNECT_FAILED, onFailed);
        MsgDispatch.AddListener(LoginMessage.CONNECT_TIMEOUT, onTimeout);
    }

    public void Dispose()
    {
        MsgDispatch.RemoveListener(LoginMessage.CONNECT_FAILED, onFailed);
        MsgDispatch.RemoveListener(LoginMessage.CONNECT_TIMEOUT, onTimeout);
        login.CancelInvoke();
        if (Global.mInterClient != null)
        {
            Global.mInterClient.DestroyTheEnd();
            Global.mInterClient = null;
        }
        GameFixture.Frames(1);
    }

    [Fact]
    public void Each_refused_authentication_reaches_the_connect_failure_with_its_tip()
    {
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
            Assert.True(GameFixture.FramesUntil(() => confirm != null));
            Assert.Equal("与服务器连接中断，请检查网络是否正常", confirm.text);
            ConfirmWindow.Instance.OnEnterClick();
            GameFixture.Frames(2);
            Assert.Equal(new[] { LocalMsgType.CONNECTAGAINTIPS }, back);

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
            MsgDispatch.SendMsg(LocalMsgType.SHOWCONNECTAGAINTIPS, null);
            GameFixture.Frames(3);
            LoadingPanel loading = LoadingPanel.Instance;
            Assert.Equal(LoadingPanel.MyType.ConnectAgainTips, loading.mType);
            Assert.Equal(1, connects);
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
}
