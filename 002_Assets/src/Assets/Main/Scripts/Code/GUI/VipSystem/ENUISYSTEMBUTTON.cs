/// <summary>The confirm window (LocalMsgType.PUBCONFIRMWINDOWS).</summary>
public class ENUISYSTEMBUTTON
{
    public const int ENUISYSTEMBUTTON_CONFIRM = 32879;
}
