namespace Mail
{
    /// <summary>The mail system's lua message ids (Global.SendLuaMsg("MailSystem", id, ...)).</summary>
    public enum MailMsgSubType
    {
        Msg_C_S_Del_A_Mail = 1,
        Msg_C_S_Del_Email_Read_List = 2,
    }
}
