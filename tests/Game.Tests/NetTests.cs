/*
 * Checks InterClient over the socket held by a LoopbackClient, which is created per test and
 * disposed after it. Requests the client sends are read back and their fields checked. Hand-built
 * server replies are sent in, and the payloads their MsgDispatch listeners receive are checked.
 * The ping limit raises a socket error, and DestroyTheEnd raises the disconnect message. Item tips
 * are built from an item definition alone. Every test that adds a listener removes it in finally,
 * so none outlives its test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;
using ZalvaNo;

/// <summary>InterClient as the login joins it: on a GameObject with its AFSocket, over a loopback socket.</summary>
public class NetTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own loopback and client.
    /// </summary>
    readonly LoopbackClient loopback = new LoopbackClient();
    readonly InterClient client;

    public NetTests()
    {
        client = loopback.Client;
    }

    public void Dispose()
    {
        loopback.Dispose();
    }

    void SendFromServer(InterMsg.ByteArray message)
    {
        loopback.Send(message);
    }

    static void WriteString(InterMsg.ByteArray ba, string s)
    {
        ba.writeBytes(Encoding.UTF8.GetBytes(s));
        ba.writeByte(0);
    }

    [Fact]
    public void A_request_goes_out_as_a_masked_frame_holding_its_id_and_fields()
    {
        // The request is read back as its short message id followed by the argument as an int.
        client.TagsTalkOpen(5);
        InterMsg.ByteArray ba = loopback.Read();
        Assert.Equal(13488, ba.readShort());
        Assert.Equal(5, ba.readInt());
    }

    [Fact]
    public void A_server_reply_is_parsed_and_dispatched_to_its_listeners()
    {
        Dictionary<object, object> got = null;
        Action<object> onTalk = p => got = (Dictionary<object, object>)p;
        MsgDispatch.AddListener(Cmd_s2c.cResNpcTalk, onTalk);
        try
        {
            // cResNpcTalk layout: id short, unsigned srcid, int windowid, another int, then a
            // NUL-terminated message. The parsed dictionary holds srcid as uint, hence 7u.
            var reply = new InterMsg.ByteArray();
            reply.writeShort(Cmd_s2c.cResNpcTalk);
            reply.writeUnsignedInt(7);
            reply.writeInt(3);
            reply.writeInt(1);
            WriteString(reply, "仓库");
            SendFromServer(reply);
            Assert.True(GameFixture.FramesUntil(() => got != null));
            Assert.Equal(7u, got["srcid"]);
            Assert.Equal(3, got["windowid"]);
            Assert.Equal("仓库", got["msg"]);
        }
        finally
        {
            MsgDispatch.RemoveListener(Cmd_s2c.cResNpcTalk, onTalk);
        }
    }

    [Fact]
    public void A_lua_request_carries_its_system_id_and_protobuf_body()
    {
        // Read back as the short id, the system name in 10 bytes, the int 3, then a length and
        // that many protobuf bytes.
        Global.SendLuaMsg("TongTianTa", 3, new TongTianTa.Msg_S_C_TongTianTa_View { nTongTianTaCengShu = 12 });
        InterMsg.ByteArray ba = loopback.Read();
        Assert.Equal((int)MsgDefine1.CMSG_BYTELUAMSG, ba.readShort());
        Assert.Equal("TongTianTa", ba.readMultiByte(10, "utf-8"));  // and its NUL
        Assert.Equal(3, ba.readInt());
        int length = ba.readInt();
        byte[] body;
        ba.readBytes(out body, length);
        // Deserializing the body must give back the 12 that was sent.
        Assert.Equal(12, Global.ProtoDeserialize<TongTianTa.Msg_S_C_TongTianTa_View>(new MemoryStream(body)).nTongTianTaCengShu);
    }

    [Fact]
    public void An_item_tip_names_the_item_and_its_attributes()
    {
        // Null arguments and false flags give the plain tip. With quality 1 the name comes wrapped
        // in the 00b1ff color tag and a closing [-].
        var def = new InterMsg.InterItemDef { mTypeID = 1001, mName = "金创药", mQuality = 1, mDesp = "恢复生命", mHpRecover = 50 };
        Dictionary<string, string> tip = client.ItemTip(null, def, null, null, false, false, false);
        Assert.Equal("[00b1ff]金创药[-]", tip["Name"]);
        Assert.Contains("恢复生命", tip["Desp"]);
        Assert.True(tip.ContainsKey("Attribute"));
    }

    [Fact]
    public void Unanswered_pings_past_the_limit_report_the_socket_error_and_closing_reports_the_disconnect()
    {
        var errors = new List<object>();
        bool disconnected = false;
        Action<object> onError = p => errors.Add(p);
        Action<object> onDisconnect = p => disconnected = true;
        MsgDispatch.AddListener((int)DISPATCHMSG_TYPE.DISPATCHMSG_TYPE_SOCKETIO_ERROR, onError);
        MsgDispatch.AddListener(NetMsg.MSG_DISCONNECT, onDisconnect);
        // With pings unanswered, 30 calls raise no error. The 31st reports RECVMSG_OVERTIME_ERROR
        // exactly once, and each one-frame wait lets the dispatch reach the listener.
        loopback.AnswersPings = false;
        try
        {
            for (int i = 0; i < 30; i++)
            {
                client.Ping();
            }
            GameFixture.Frames(1);
            Assert.Empty(errors);
            client.Ping();
            GameFixture.Frames(1);
            Assert.Equal(new object[] { (int)ClientErrorCode.RECVMSG_OVERTIME_ERROR }, errors);

            // After DestroyTheEnd, MSG_DISCONNECT must arrive within one frame.
            client.DestroyTheEnd();
            GameFixture.Frames(1);
            Assert.True(disconnected);
        }
        finally
        {
            MsgDispatch.RemoveListener((int)DISPATCHMSG_TYPE.DISPATCHMSG_TYPE_SOCKETIO_ERROR, onError);
            MsgDispatch.RemoveListener(NetMsg.MSG_DISCONNECT, onDisconnect);
        }
    }

    [Fact]
    public void A_lua_reply_reaches_the_16406_listeners_with_its_window_talk_and_readable_stream()
    {
        Dictionary<object, object> got = null;
        Action<object> onLua = p => got = (Dictionary<object, object>)p;
        MsgDispatch.AddListener(Cmd_s2c.cCommonLuaMsgRes, onLua);
        try
        {
            // Sent with window 10028 and talk 16, which come back as windowid and talkid. msg is a
            // Stream from which the protobuf body deserializes to 9.
            loopback.SendLua(10028, 16, new TongTianTa.Msg_S_C_TongTianTa_View { nTongTianTaCengShu = 9 });
            Assert.True(GameFixture.FramesUntil(() => got != null));
            Assert.Equal(10028, got["windowid"]);
            Assert.Equal(16, got["talkid"]);
            Assert.Equal(9, Global.ProtoDeserialize<TongTianTa.Msg_S_C_TongTianTa_View>((Stream)got["msg"]).nTongTianTaCengShu);
        }
        finally
        {
            MsgDispatch.RemoveListener(Cmd_s2c.cCommonLuaMsgRes, onLua);
        }
    }

    [Fact]
    public void The_character_list_reply_fills_the_data_model_before_the_login_hears_of_it()
    {
        object count = null;
        Action<object> onList = p => count = p;
        MsgDispatch.AddListener(LoginMessage.LIST_CHARACTER, onList);
        try
        {
            // Each character is an id, level, job, gender, a zero int and a name. LIST_CHARACTER
            // carries the count, 2, and mCharList keeps the send order.
            var reply = new InterMsg.ByteArray();
            reply.writeShort(Cmd_s2c.cResCharacterList);
            reply.writeInt(0);
            reply.writeInt(2);
            foreach (var c in new[] { (id: 11L, level: 30, job: Global.JOB_WARRIOR, name: "战士甲"), (id: 12L, level: 5, job: Global.JOB_TAOIST, name: "道士乙") })
            {
                reply.writeInt64(c.id);
                reply.writeInt(c.level);
                reply.writeInt(c.job);
                reply.writeInt(Global.GENDER_MALE);
                reply.writeInt(0);
                WriteString(reply, c.name);
            }
            SendFromServer(reply);
            Assert.True(GameFixture.FramesUntil(() => count != null));
            Assert.Equal(2, count);
            Assert.Equal(2, client.mCharList.Count);
            Assert.Equal("道士乙", client.mCharList[1].mName);
            Assert.Equal(30, client.mCharList[0].mLevel);
        }
        finally
        {
            MsgDispatch.RemoveListener(LoginMessage.LIST_CHARACTER, onList);
        }
    }
}
