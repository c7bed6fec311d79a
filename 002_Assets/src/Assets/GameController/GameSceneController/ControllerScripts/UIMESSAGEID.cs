/// <summary>
/// The mail's and panels' ids: the mail notifications under the numbers InterClient dispatches them with, the confirm window's 32879.
/// </summary>
public class UIMESSAGEID
{
    public const int INTER_MES_NOTIFY_MAIL = Req.REQ_NOTIFY_MAIL;
    public const int INTER_MES_NOTIFY_NEW_MAIL = Req.REQ_NOTIFY_NEW_MAIL;
    public const int INTER_MES_NOTIFY_MAIL_DATA = Req.REQ_NOTIFY_MAIL_DATA;
    public const int INTER_MES_NOTIFY_MAIL_TITLE = Req.REQ_NOTIFY_MAIL_TITLE;
    public const int INTER_MES_GET_MAIL_ITEM = Req.REQ_NOTIFY_MAIL_ITEM;
    public const int INTER_MES_DEL_MAIL = Req.REQ_NOTIFY_DELETE_MESSAGES;
    public const int ON_CHANGE_PACK_ITEM = Req.REQ_NOTIFY_MAIL_EQUIP_CHANGE;
    public const int INITCONFIRMWINDOW = 32879;
    public const int UPDATE_FUNCTION_TIPS = 20021;
}
