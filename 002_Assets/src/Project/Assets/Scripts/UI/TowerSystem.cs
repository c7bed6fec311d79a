using System.IO;

/// <summary>
/// The tower (TongTianTa) dungeon: the requests its panels make on the lua channel ("TongTianTa"), whether the
/// player is fighting in it, and the floor reached (its view message).
/// </summary>
public class TowerSystem
{
    public const string SYSTEM = "TongTianTa";
    public const int REQ_VIEW_INFO = 1;
    public const int REQ_RANK_INFO = 2;
    public const int REQ_FIGHT = 3;
    public const int REQ_LEAVE = 4;
    public const int REQ_TIME_UP = 5;

    public static bool Fighting;
    public static int Floor;

    public static void Req_ViewInfo()
    {
        Global.SendLuaMsg(SYSTEM, REQ_VIEW_INFO, string.Empty);
    }

    public static void Req_RankInfo(int page)
    {
        Global.SendLuaMsg(SYSTEM, REQ_RANK_INFO, page.ToString());
    }

    public static void Req_Fight()
    {
        Global.SendLuaMsg(SYSTEM, REQ_FIGHT, string.Empty);
    }

    public static void Req_Leave()
    {
        Global.SendLuaMsg(SYSTEM, REQ_LEAVE, string.Empty);
    }

    public static void Req_TimeUp()
    {
        Global.SendLuaMsg(SYSTEM, REQ_TIME_UP, string.Empty);
    }

    public static void OnFBFight()
    {
        Fighting = true;
    }

    public static void OnFBResult()
    {
        Fighting = false;
    }

    /// <summary>The floor the player has reached (the tower's view message).</summary>
    public static void Resp_Floor(Stream stream)
    {
        TongTianTa.Msg_S_C_TongTianTa_View view = Global.ProtoDeserialize<TongTianTa.Msg_S_C_TongTianTa_View>(stream);
        if (view != null)
        {
            Floor = view.nTongTianTaCengShu;
        }
    }

    public static void Clear()
    {
        Fighting = false;
        Floor = 0;
    }
}
