/// <summary>
/// What a menu button opens: an afmenu window.
/// </summary>
public enum UIButtonType
{
    AFWindow = 1,
}
