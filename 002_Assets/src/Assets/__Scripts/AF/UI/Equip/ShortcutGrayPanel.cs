using UnityEngine;

/// <summary>The panel that puts an item on a shortcut: the item (type and bag position), the kind, and the
/// wheel's layout it is put into.</summary>
public class ShortcutGrayPanel : MonoBehaviour
{
    public int targetid;
    public int flag;
    public int itempos;
    public string mDetail = string.Empty;

    public void SetDetail(string detail)
    {
        mDetail = detail;
    }
}
