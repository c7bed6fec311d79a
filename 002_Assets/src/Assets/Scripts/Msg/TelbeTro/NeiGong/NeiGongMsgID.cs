namespace NeiGong
{
    /// <summary>The "NeiGong" lua system's requests.</summary>
    public enum NeiGongMsgID
    {
        MSG_NEIGONG_INTERFACE_INFO = 1,
        MSG_NEIGONG_ONELEVELUP = 2,
        MSG_NEIGONG_ALLLEVELUP = 3,
    }
}
