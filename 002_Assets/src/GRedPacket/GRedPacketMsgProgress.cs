namespace GRedPacketMsg
{
    /// <summary>The guild red packets' lua message ids (Global.SendLuaMsg("g_red_packet", id, ...)).</summary>
    public enum Progress
    {
        Msg_C2S_GRedPacket_GRedPacketInfo = 1,
        Msg_C2S_GRedPacket_Notify_Add = 2,
        Msg_C2S_GRedPacket_NotifyAnswer = 3,
        Msg_C2S_GRedPacket_PopAnswerLog = 4,
    }
}
