/// <summary>
/// A mouse message.
/// </summary>
public enum MOUSE_MSG
{
    MOUSE_DOWN = 0,
    MOUSE_UP = 1,
}
