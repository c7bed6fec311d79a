/// <summary>
/// A display object's state (DisplayObjectPlayer.mState): idle is the standing state.
/// </summary>
public class OBJECT_STATE
{
    public const int STATE_IDLE = Actions.ACT_STAND;
}
