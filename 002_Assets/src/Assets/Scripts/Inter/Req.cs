/// <summary>
/// The ids InterClient dispatches for server notifications: the number a listener names,
/// else the reply's id (the request's id plus one); the others are 17401 on.
/// </summary>
public class Req
{
    /// <summary>
    /// The ids below 17401 are scattered values, not a run. Each must stay the exact number a
    /// listener is registered under, or that listener stops receiving it.
    /// </summary>
    public const int REQ_NOTIFY_VIP_CHANGE = 13489;
    public const int REQ_NOTIFY_GUILD_RECORD = 14260;
    public const int REQ_NOTIFY_GUILD_SHOP = 16338;
    public const int REQ_NOTIFY_GUILD_SHOP_UPDATE = 16339;
    public const int REQ_NOTIFY_FAST_UPDATE = 16343;
    public const int REQ_NOTIFY_NEWFUNCTION = 16345;
    public const int REQ_NOTIFY_ACTIVITY_LEVEL = 16352;
    public const int REQ_NOTIFY_EVERYDAY_WINDOW_ID = 16357;
    public const int REQ_NOTIFY_NEW_MAIL = 16361;
    public const int REQ_NOTIFY_MAIL = 16364;
    public const int REQ_NOTIFY_MAIL_TITLE = 16366;
    public const int REQ_NOTIFY_MAIL_DATA = 16368;
    public const int REQ_NOTIFY_MAIL_ITEM = 16370;
    /// <summary>
    /// MSGID.MSGID_MOUNT_CHANGED and MSGID_MOUNT_EXPCHANGED alias these two, so changing either
    /// value moves those listeners with it.
    /// </summary>
    public const int REQ_NOTIFY_MOUNT_ATIVATED = 16374;
    public const int REQ_NOTIFY_MOUNT_UPLATE = 16379;
    /// <summary>
    /// 17401 to 17411 run one apart with no gaps. Two names sharing one id would reach each other's
    /// listeners.
    /// </summary>
    public const int REQ_NOTIFY_AUTOFIGHT = 17401;
    public const int REQ_NOTIFY_DELETE_MESSAGES = 17402;
    public const int REQ_NOTIFY_EIQIUP_DATA = 17403;
    public const int REQ_NOTIFY_GHOST_MOVE = 17404;
    public const int REQ_NOTIFY_GUILD_LEVEL_REFRESH = 17405;
    public const int REQ_NOTIFY_MAIL_EQUIP_CHANGE = 17406;
    public const int REQ_NOTIFY_MAIN_POSITION = 17407;
    public const int REQ_NOTIFY_SECRTE_PARAM = 17408;
    public const int REQ_NOTIFY_SECRTE_RESULT = 17409;
    public const int REQ_NOTIFY_SECRTE_RESULT_TYPE = 17410;
    public const int REQ_NOTIFY_STRENGTHEN = 17411;
    /// <summary>
    /// This is not a literal. It follows Command.ReceiveTreadeMsg_Res, so the trade id changes with
    /// that constant and need not fall in either range above.
    /// </summary>
    public const int REQ_NOTIFY_TRADE_INFO = Command.ReceiveTreadeMsg_Res;
}
