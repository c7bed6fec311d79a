namespace ZalvaNo
{
    /// <summary>The lua window message and the confirm window (LocalMsgType.PUBCONFIRMWINDOWS).</summary>
    public class ActionID
    {
        public const int ACTION_NPCTALK = 16406;
        public const int ACTION_CONFIRMWINDOW_SHOW = 32879;
    }
}
