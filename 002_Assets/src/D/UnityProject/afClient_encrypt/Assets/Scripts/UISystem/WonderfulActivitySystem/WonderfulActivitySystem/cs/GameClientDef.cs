/// <summary>The confirm window (LocalMsgType.PUBCONFIRMWINDOWS).</summary>
public class GameClientDef
{
    public enum GameClientMsg
    {
        OpenConfirmWindow = 32879,
    }
}
