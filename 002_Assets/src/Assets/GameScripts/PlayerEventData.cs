/// <summary>
/// An action that a character on the map shows (DisplayObjectPlayer.EVENT_*), told on message 33062.
/// </summary>
public class PlayerEventData
{
    public DisplayObjectPlayer actor;
    public int action;
    public Eff skillEffect;
}
