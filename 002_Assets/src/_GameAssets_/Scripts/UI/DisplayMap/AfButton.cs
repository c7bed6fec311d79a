using UnityEngine;

/// <summary>A button of the side lists (activities, sub-buttons): its id, text and message, told to its
/// handlers when clicked or pressed.</summary>
public class AfButton : MonoBehaviour
{
    public UILabel m_label;
    public int ID;
    public string Msg = string.Empty;
    public System.Action<int, string> onClick;
    public System.Action<int, string> onPress;

    public string Text
    {
        get { return m_label == null ? string.Empty : m_label.text; }
        set
        {
            if (m_label != null)
            {
                m_label.text = value;
            }
        }
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(ID, Msg);
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed && onPress != null)
        {
            onPress(ID, Msg);
        }
    }
}
