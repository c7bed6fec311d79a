/// <summary>The touch events of the chat view.</summary>
public class MouseUIEventListener
{
    public enum EVENT_ID
    {
        UI_TOUCH_BEGIN = 0,
        UI_TOUCH_MOVE = 1,
        UI_TOUCH_END = 2,
    }
}
