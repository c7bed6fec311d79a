/// <summary>
/// The rebirth road (轮回) system's numbers: its lua window, talk and request ids, its roads and floors.
/// </summary>
public class MiscDef
{
    public enum LuaClientWinID { ROUND = 10060 }
    public enum LuaMsgId { OPEN_WINDOW_ROUND_RECOVER = 100, ROUND_RECOVER = 101, ROUND_CHECK_ATTR = 102, ROUND_EXCHANGE_CULTIVATION = 103 }
    public enum ClientTalkIdToLua { OPEN_WINDOW_ROUND_RECOVER = 1, ROUND_RECOVER_SUCCESS_ = 2, ROUND_RECOVER_SUCCESS_CHECK = 3 }
    public enum ClientMsgIdToLua { SET_ROUND_RECOVER = 20111 }
    public enum CurRound { DAO_1 = 1, DAO_2, DAO_3, DAO_4, DAO_5, DAO_6 }
    public enum RoundFloorMsg { UNACTIVATE = 0, ACTIVATE_1, ACTIVATE_2, ACTIVATE_3, ACTIVATE_4, ACTIVATE_5, ACTIVATE_6 }
    public enum RoundMaxRoad { ROAD_6 = 6 }
    public enum RoundMaxFloor { FLOOR_6 = 6 }
    public enum RoundEffectPlay { NEED_WAY = 0, SEND_REWAED_IN_FIRST_WAY = 1 }
}
