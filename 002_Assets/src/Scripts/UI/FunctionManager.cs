using System.Collections.Generic;
using System.IO;
using ZalvaNo;

/// <summary>
/// The game's functions (menus, systems) and when they open: each opens at the level that
/// DisplayGround.FunctionLevel gives it, unless the server has hidden it. When the character's level opens a
/// function, or the server shows or hides one, the UI is told with the Fun (33064 opened, 33063 and
/// GameMsg MSG_FunctionUpdated changed).
/// </summary>
public class FunctionManager
{
    public const int MSG_FUNCTION_OPEN = 33064;
    public const int MSG_FUNCTION_STATE = 33063;

    public class Fun
    {
        public string name;
        public InterMsg.Level level;
        public bool open;

        public bool active { get { return open; } }
        public InterMsg.Level openLevel { get { return level; } }
    }

    private static FunctionManager mInstance;
    public static FunctionManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new FunctionManager();
            }
            return mInstance;
        }
    }

    private Dictionary<string, Fun> mFuns = new Dictionary<string, Fun>();
    private HashSet<string> mServerClosed = new HashSet<string>();

    /// <summary>The open levels the server sends: "id_level;id_level..." (UTF-8 in a stream, or a string), each
    /// function by the id DisplayGround.SetFunctionLevel names it by.</summary>
    public void Init(object param)
    {
        string text = param as string;
        Stream stream = param as Stream;
        if (stream != null)
        {
            text = new StreamReader(stream).ReadToEnd();
        }
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        foreach (string item in text.Split(';'))
        {
            string[] pair = item.Split('_');
            int level;
            if (pair.Length == 2 && int.TryParse(pair[1], out level))
            {
                DisplayGround.SetFunctionLevel(pair[0], level);
            }
        }
        OnLevelChange();
    }

    public InterMsg.Level GetOpenLevel(string name)
    {
        int level;
        if (!DisplayGround.FunctionLevel.TryGetValue(name, out level))
        {
            return null;
        }
        return new InterMsg.Level(level, 0);
    }

    public bool CheckActive(string name, bool alert)
    {
        if (mServerClosed.Contains(name))
        {
            return false;
        }
        return Global.CheckFunActive(name, alert);
    }

    /// <summary>Tells the UI of each function that the character's level has just opened, and of the lock of each
    /// one it first hears of.</summary>
    public void OnLevelChange()
    {
        foreach (string name in DisplayGround.FunctionLevel.Keys)
        {
            bool known = mFuns.ContainsKey(name);
            Fun fun = GetFun(name);
            bool open = CheckActive(name, false);
            if (open && !fun.open)
            {
                fun.open = true;
                MsgDispatch.SendMsg(MSG_FUNCTION_OPEN, fun);
                SendState(fun);
            }
            else if (!known)
            {
                SendState(fun);
            }
            fun.open = open;
        }
    }

    public void ServerOpenFunction(string name)
    {
        mServerClosed.Remove(name);
        Fun fun = GetFun(name);
        fun.open = CheckActive(name, false);
        SendState(fun);
    }

    public void ServerCloseFunction(string name)
    {
        mServerClosed.Add(name);
        Fun fun = GetFun(name);
        fun.open = false;
        SendState(fun);
    }

    public void Clear()
    {
        mFuns.Clear();
        mServerClosed.Clear();
    }

    Fun GetFun(string name)
    {
        Fun fun;
        if (!mFuns.TryGetValue(name, out fun))
        {
            fun = new Fun { name = name, level = GetOpenLevel(name) };
            mFuns[name] = fun;
        }
        return fun;
    }

    void SendState(Fun fun)
    {
        MsgDispatch.SendMsg(MSG_FUNCTION_STATE, fun);
        MsgDispatch.SendMsg((int)GameMsg.MsgType.MSG_FunctionUpdated, fun);
    }
}
