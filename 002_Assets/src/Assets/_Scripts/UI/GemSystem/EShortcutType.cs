/// <summary>
/// The shortcut bar: the equipment slots it holds.
/// </summary>
public enum EShortcutType
{
    EST_EQUIPSPACE_HOLD = 8,
}
