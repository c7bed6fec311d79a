using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ZalvaNo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's core as Program starts it, once for the test run: one engine, one Loader on a save folder.
/// </summary>
public static class GameFixture
{
    public static readonly string SaveDir;

    /// <summary>
    /// A static constructor runs once per test run. The new folder keeps each run's saves apart.
    /// persistentDataPath is set before the engine and Loader start.
    /// </summary>
    static GameFixture()
    {
        SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Application.persistentDataPath = SaveDir;
        Engine.Instance.Init();
        Loader.Instance.Init(SaveDir);
    }

    /// <summary>
    /// This is empty on purpose. Calling any static member forces the static constructor above to
    /// run first.
    /// </summary>
    public static void Init() { }

    static bool sceneMade;

    /// <summary>The first scene as the start makes it (Program.CreateScene), once for the test run.</summary>
    public static void Scene()
    {
        if (!sceneMade)
        {
            sceneMade = true;
            Program.CreateScene();
            Frames(2);
        }
    }

    /// <summary>Runs frames of <paramref name="dt"/> seconds.</summary>
    public static void Frames(int count, float dt = 0.05f)
    {
        Init();
        for (int i = 0; i < count; i++) FrameLoop.Step(dt);
    }

    /// <summary>A touch on a page of the afmenu window's bar.</summary>
    public static void TouchBar(string page)
    {
        Frames(1);
        AfWindowMgr.Instance.curWindow.GetBtnTransform(page).gameObject.SendMessage("OnClick");
    }

    /// <summary>A touch on an item grid's slot: its click, then the frames its button waits to tell it from a double click.</summary>
    public static void Touch(GameObject slot)
    {
        slot.SendMessage("OnClick");
        Frames(6);
    }

    /// <summary>Runs frames until <paramref name="done"/> holds, for at most <paramref name="seconds"/> of real time.</summary>
    public static bool FramesUntil(Func<bool> done, double seconds = 10)
    {
        Init();
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        // The condition is checked before each frame, so this returns true without a frame if it
        // already holds. A timeout returns false rather than throwing, so callers assert on the
        // result.
        while (!done())
        {
            if (DateTime.UtcNow > end) return false;
            FrameLoop.Step(0.02f);
            // This short sleep gives the socket and the listener thread real time to deliver
            // between frames.
            System.Threading.Thread.Sleep(2);
        }
        return true;
    }
}

/// <summary>The last of the messages of an id that the game sends through MsgDispatch while this listens: a confirm
/// window's parameter, an alert's text.</summary>
public sealed class Heard<T> : IDisposable where T : class
{
    readonly int id;
    public T Last;

    public Heard(int id)
    {
        this.id = id;
        MsgDispatch.AddListener(id, OnMessage);
    }

    /// <summary>
    /// A message of another type sets Last to null.
    /// </summary>
    void OnMessage(object param) { Last = param as T; }

    public void Dispose() { MsgDispatch.RemoveListener(id, OnMessage); }
}

/// <summary>InterClient as the login joins it (on a GameObject with its AFSocket, Global.mInterClient, its
/// messages dispatched), connected to a loopback peer that plays the server.</summary>
public sealed class LoopbackClient : IDisposable
{
    readonly TcpListener server;
    readonly GameObject go;
    public InterClient Client { get; private set; }
    public TcpClient Peer { get; private set; }
    readonly (string, int, string) address;

    public LoopbackClient()
    {
        GameFixture.Init();
        // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
        server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        go = new GameObject("Network");
        AFSocket socket = go.AddComponent<AFSocket>();
        Client = go.AddComponent<InterClient>();
        Client.socket = socket;
        Client.fdispatchmsg += MsgDispatch.SendMsg;
        Global.mInterClient = Client;
        socket.OnStartConnect_Click("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
        // The connect has been started above, and this call blocks until it arrives.
        Peer = server.AcceptTcpClient();
        // Listening starts before the frames run, so the client's pings are answered from the
        // start.
        Listen();
        Xunit.Assert.True(GameFixture.FramesUntil(() => socket.Connected));
    }

    /// <summary>The server that the game's own login connects to next, once the current connection's own connect
    /// report has passed: the server address (Global.serverIP, serverPort) points at it, and config.TestserverIP, the
    /// game's test-server setting, passes the account check's web page. Accept takes the connection when the login makes it.</summary>
    public static LoopbackClient Login(LoopbackClient current)
    {
        GameFixture.Frames(2);
        return new LoopbackClient("127.0.0.1");
    }

    /// <summary>
    /// No GameObject is made here. A null go is how Dispose tells this login-made instance apart.
    /// The old address is kept so Dispose can restore it.
    /// </summary>
    LoopbackClient(string host)
    {
        server = new TcpListener(IPAddress.Parse(host), 0);
        server.Start();
        address = (Global.serverIP, Global.serverPort, config.TestserverIP);
        Global.serverIP = config.TestserverIP = host;
        Global.serverPort = ((IPEndPoint)server.LocalEndpoint).Port;
    }

    /// <summary>Runs frames until the game's login connects, and takes the connection (its InterClient the game's).</summary>
    public void Accept()
    {
        // This allows 20 seconds, because the login passes its account check before it connects.
        Xunit.Assert.True(GameFixture.FramesUntil(server.Pending, 20), "the game did not connect");
        Peer = server.AcceptTcpClient();
        Listen();
        // This InterClient is the one the game made, not one built here.
        Client = Global.mInterClient;
        Xunit.Assert.True(GameFixture.FramesUntil(() => Client.socket.Connected));
    }

    readonly System.Collections.Concurrent.ConcurrentQueue<byte[]> arrived = new System.Collections.Concurrent.ConcurrentQueue<byte[]>();

    /// <summary>Whether the server answers the client's keep-alive pings (which the game sends about once a second,
    /// whatever a test does), as a live server does; unanswered, the client reports its connection lost.</summary>
    public bool AnswersPings = true;

    /// <summary>Reads the client's frames as they come: a ping is answered (17052, no fields) or passed over, any other
    /// message is kept for Read.</summary>
    void Listen()
    {
        NetworkStream stream = Peer.GetStream();
        new System.Threading.Thread(() =>
        {
            try
            {
                byte[] frame;
                // A null frame means the stream ended, and the thread stops. Being a background
                // thread, it never keeps the test process alive.
                while ((frame = GameServer.ReadClientFrame(stream)) != null)
                {
                    // The id is read from a throwaway ByteArray. The queued frame still starts at
                    // its id.
                    if (new InterMsg.ByteArray(frame).readShort() != InterMsg.MsgID.MSG_PING) arrived.Enqueue(frame);
                    else if (AnswersPings) Send(WorldTests.Message(Cmd_s2c.cResPingEcho));
                }
            }
            catch (Exception) { }   // the connection closed
        }) { IsBackground = true }.Start();
    }

    /// <summary>Whether the client sent a message other than its pings; the message is kept for Read.</summary>
    public bool Arrived()
    {
        return !arrived.IsEmpty;
    }

    /// <summary>The next message the client sent, unmasked: its id and fields (frames run until it comes).</summary>
    public InterMsg.ByteArray Read()
    {
        byte[] frame = null;
        // The dequeue happens inside the condition, so the frame is taken only on the frame the
        // condition succeeds.
        Xunit.Assert.True(GameFixture.FramesUntil(() => arrived.TryDequeue(out frame)), "the client sent nothing");
        return new InterMsg.ByteArray(frame);
    }

    /// <summary>The client's next message of this id (others pass), read past its id; ten seconds at most.</summary>
    public InterMsg.ByteArray Next(int id)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(10);
        InterMsg.ByteArray message;
        do
        {
            // The deadline is checked before each Read, and each Read can itself wait up to its
            // own ten seconds.
            Xunit.Assert.True(DateTime.UtcNow < end, "no message " + id);
            message = Read();
        }
        while (message.readShort() != id);
        return message;
    }

    /// <summary>The NUL-terminated UTF-8 text a message holds next.</summary>
    public static string Text(InterMsg.ByteArray message)
    {
        var bytes = new System.Collections.Generic.List<byte>();
        for (int b = message.readByte(); b != 0; b = message.readByte()) bytes.Add((byte)b);
        return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
    }

    /// <summary>The next lua request the client sent (other requests before it pass): its system and id, and its
    /// protobuf body.</summary>
    public Stream ReadLua(out string system, out int id)
    {
        InterMsg.ByteArray ba = Next((int)MsgDefine1.CMSG_BYTELUAMSG);
        var name = new System.Text.StringBuilder();
        for (int b = ba.readByte(); b != 0; b = ba.readByte()) name.Append((char)b);
        system = name.ToString();
        id = ba.readInt();
        byte[] body;
        // The body carries a length prefix as an int.
        ba.readBytes(out body, ba.readInt());
        return new MemoryStream(body);
    }

    /// <summary>The next lua request of this system (other requests pass): its id and its protobuf body.</summary>
    public Stream ReadLua(string system, out int id)
    {
        string sent;
        Stream body;
        do
        {
            body = ReadLua(out sent, out id);
        }
        while (sent != system);
        return body;
    }

    /// <summary>A server message, framed as AFSocket reads it.</summary>
    public void Send(InterMsg.ByteArray message)
    {
        // The frame is a four-byte length in machine byte order, then the message. For example,
        // wpos 10 gives a 14-byte frame whose first bytes are 0A 00 00 00 on a little-endian
        // machine.
        byte[] frame = new byte[4 + message.wpos];
        BitConverter.GetBytes(message.wpos).CopyTo(frame, 0);
        Array.Copy(message.bytes, 0, frame, 4, message.wpos);
        // The listener thread writes ping answers on the same stream, so writes are locked to keep
        // frames whole.
        lock (Peer) Peer.GetStream().Write(frame, 0, frame.Length);
    }

    /// <summary>The server's lua reply (16406) to a window and talk, with its protobuf body (or a text).</summary>
    public void SendLua(int window, int talk, object body)
    {
        var stream = new MemoryStream();
        // A string body is sent as raw UTF-8, not protobuf.
        if (body is string text) stream.Write(System.Text.Encoding.UTF8.GetBytes(text));
        else ProtoBuf.Serializer.NonGeneric.Serialize(stream, body);
        var reply = new InterMsg.ByteArray();
        reply.writeShort(Cmd_s2c.cCommonLuaMsgRes);
        reply.writeInt(window);
        reply.writeInt(talk);
        reply.writeInt((int)stream.Length);
        reply.writeBytes(stream.ToArray());
        Send(reply);
    }

    /// <summary>The fields of an item kind's definition (13969) in the order the client reads them (s: a string).</summary>
    static readonly string[] ItemDefFields = ("mName:s mDesp:s mTypeID mIconID mPrice mTeXiao mDurationMax mNeedType mNeedParam mNeedParam2 mColor "
        + "mResourceID mInnerID mAC mACMax mMAC mMACMax mDC mDCMax mMC mMCMax mSC mSCMax mLuck mCurse mAccuracy mDodge mAntiMagic "
        + "mAntiPoison mHpRecover mMpRecover SubType mXixueProb mXixuePres mFantanProb mFantanPres mMaxHp mMaxMp mMaxHpPres mMaxMpPres "
        + "mOverLay mComatEffectiveness mQuality mHoldType mDoAction mCritRate mCanFusion mDecomposeGet:s mDecomposeGetNum:s mCanPray "
        + "mAddCon mCostCon mItemType mRecycle:s mCritValue mNeiGong mMaxRefineLevel").Split(' ');

    /// <summary>The server's definition of an item kind (13969): the fields named (a name:value each), the others 0 or empty;
    /// it returns once the client has it.</summary>
    public void SendItemDef(int typeId, string name, params string[] fields)
    {
        var given = new System.Collections.Generic.Dictionary<string, string> { ["mName"] = name, ["mTypeID"] = typeId.ToString() };
        // Each field is split at its first colon, so a value may itself hold colons. A field given
        // later overrides an earlier one, and the name and kind given as arguments can be
        // overridden too.
        foreach (string field in fields) given[field.Split(':')[0]] = field.Substring(field.IndexOf(':') + 1);
        var values = new System.Collections.Generic.List<object>();
        foreach (string field in ItemDefFields)
        {
            // The ":s" mark is dropped before lookup. A name not in ItemDefFields is never sent.
            given.TryGetValue(field.Split(':')[0], out string value);
            // Missing string fields go as "", and missing number fields as 0.
            values.Add(field.EndsWith(":s") ? (object)(value ?? "") : int.Parse(value ?? "0"));
        }
        for (int i = 0; i < 24; i++) values.Add(0);   // the next strengthening's and refining's gains
        Send(WorldTests.Message(Cmd_s2c.cNotifyItemDesp, values.ToArray()));
        Xunit.Assert.True(GameFixture.FramesUntil(() => Client.mItemDesp2.ContainsKey(typeId)));   // heard
    }

    /// <summary>The server's item at a place of the bag or depot (16134): its kind (0: none there any more), count, flags
    /// (1: bound) and the most strengthening and refining levels it takes; it returns once the client has it.</summary>
    public void SendItem(int position, int typeId, int count = 1, int flags = 0, int maxUpgrade = 0, int maxSpirit = 0)
    {
        object[] fields = new object[33];
        for (int i = 0; i < fields.Length; i++) fields[i] = 0;
        (fields[0], fields[1], fields[6], fields[20], fields[30], fields[31]) = (position, typeId, flags, count, maxUpgrade, maxSpirit);
        Send(WorldTests.Message(Cmd_s2c.cResNotifyObjectChange, fields));
        // For a kind above 0, this waits until the slot holds that kind and count. For kind 0, it
        // waits until the slot is empty.
        Xunit.Assert.True(GameFixture.FramesUntil(() => typeId > 0 ? Client.mMainCharacter.mItems.TryGetValue(position, out object had) && had is InterMsg.InterItem item && item.mTypeID == typeId && item.mZipNum == count
            : !Client.mMainCharacter.mItems.ContainsKey(position)));   // heard
    }

    /// <summary>The server's change of an item the character carries or wears, its id and place then the fields given, the
    /// others 0: its strengthening (16388: level, the level at which it is, the most), washing (16425: -1, 0 before the item; the
    /// level, five counts, the most, then the washed life, defences, crit, attack...) or refining (16416: 0, 1 (the equipment's)
    /// before it; the spirit level). It returns once the client has it.</summary>
    void SendItemChange(int id, object[] before, int position, int typeId, int count, Func<InterMsg.InterItem, bool> heard, params int[] fields)
    {
        // The fields go in this order: the leading values, then the kind before the place.
        var values = new System.Collections.Generic.List<object>(before) { typeId, position };
        // The field list is padded with zeros to count, and any fields beyond count are dropped.
        // For example, strengthening gives 3 of 27, so 24 zeros follow.
        for (int i = 0; i < count; i++) values.Add(i < fields.Length ? fields[i] : 0);
        // The message ends with a long 0.
        values.Add(0L);
        Send(WorldTests.Message(id, values.ToArray()));
        Xunit.Assert.True(GameFixture.FramesUntil(() => heard((InterMsg.InterItem)Client.mMainCharacter.mItems[position])));
    }

    /// <summary>The server's strengthening of a carried or worn item (16388): its level and the most it takes.</summary>
    public void SendStrengthening(int position, int typeId, int level, int most)
    {
        // The level is sent twice: once as the level and once as the level at which the item is.
        SendItemChange(16388, new object[] { 0 }, position, typeId, 27, item => item.mUpgradeCount == level && item.mMaxUpgradeCount == most, level, level, most);
    }

    /// <summary>The server's washing of a carried or worn item (16425): its level, the most washes, and its washed attack.</summary>
    public void SendWashing(int position, int typeId, int level, int most, int dc = 0, int dcMax = 0)
    {
        // The attack values land at the 15th and 16th of the 20 fields.
        SendItemChange(16425, new object[] { -1, 0 }, position, typeId, 20, item => item.mMaxPrayCount == most && item.mPrayDcMax == dcMax,
            level, 0, 0, 0, 0, 0, most, 0, 0, 0, 0, 0, 0, 0, dc, dcMax);
    }

    /// <summary>The server's refining of a carried or worn item (16416, the equipment's): its spirit level.</summary>
    public void SendRefining(int position, int typeId, int level)
    {
        SendItemChange(16416, new object[] { 0, 1 }, position, typeId, 26, item => item.mSpiritLevel == level, level);
    }

    /// <summary>The server's load of the character (WorldTests.Character); it returns once the client has it.</summary>
    public void SendCharacter(string name, int level = 1, int job = Global.JOB_WARRIOR, int vip = 0)
    {
        Send(WorldTests.Character(name, level, job, 100, vip));
        Xunit.Assert.True(GameFixture.FramesUntil(() => Client.mMainCharacter.mName == name && Client.mMainCharacter.mLevel == level && Client.mMainCharacter.mVip == vip));
    }

    /// <summary>The server's money of the character (its currency change): gold and ingots; it returns once the client has them.</summary>
    public void SendMoney(long gold, int ingots)
    {
        Send(WorldTests.Message(Cmd_s2c.cBasicCurrencyChange, gold, 0L, ingots, 0, 0, 0, 0L, 0, 0, 0, 0, 0));
        Xunit.Assert.True(GameFixture.FramesUntil(() => Client.mMainCharacter.mGameMoney == gold && Client.mMainCharacter.mVCoin == ingots));
    }

    /// <summary>Whether the client sent nothing more (but its pings).</summary>
    public bool Silent()
    {
        GameFixture.Frames(1);
        return !Arrived();
    }

    public void Dispose()
    {
        // Only a login-made instance has no GameObject. It puts back the address it replaced and
        // ends the game's own client.
        if (go == null)
        {
            (Global.serverIP, Global.serverPort, config.TestserverIP) = address;
            Client?.DestroyTheEnd();
        }
        if (Client != null)
        {
            Client.fdispatchmsg -= MsgDispatch.SendMsg;
        }
        // The global is cleared only if it still points at this client.
        if (Global.mInterClient == Client)
        {
            Global.mInterClient = null;
        }
        Peer?.Dispose();
        UnityEngine.Object.Destroy(go);
        LoginController login = UnityEngine.Object.FindObjectOfType<LoginController>();
        if (login != null) login.CancelInvoke();   // what the login timed for this connection (its time-outs, the offline check)
        DisplayGround ground = UnityEngine.Object.FindObjectOfType<DisplayGround>();
        if (ground != null) ground.CancelInvoke("CloseLoading");   // and the end of a map's load it started
        server.Stop();
        // One frame runs after the teardown, so the destroys and cancels take effect before the
        // next test.
        GameFixture.Frames(1);
    }
}
