/// <summary>
/// A display object's state.
/// </summary>
public enum OBJECT_STATE
{
    STATE_IDLE = 0,
}
