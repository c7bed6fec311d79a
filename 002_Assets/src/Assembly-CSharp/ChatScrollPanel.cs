/*
 * Holds one chat channel's lines, or every channel's when mType is CT_ALL, and writes them to
 * mText joined by newlines; Show and ShowAll replace the lines, and Add appends one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The chat channel's list: the lines of one channel (Show), of all (ShowAll), or one more (Add).</summary>
public class ChatScrollPanel : MonoBehaviour
{
    public UILabel mText;
    public int mType;
    public List<string> mLines = new List<string>();

    public void Init()
    {
        mLines.Clear();
        Refresh();
    }

    public void Show(int type, string[] lines)
    {
        mType = type;
        mLines.Clear();
        if (lines != null)
        {
            mLines.AddRange(lines);
        }
        Refresh();
    }

    public void ShowAll(string[] lines, int[] types)
    {
        Show(ChatType.CT_ALL, lines);
    }

    public void Add(int type, string msg)
    {
        // A line of another channel is dropped: while world (4) is shown, a guild line (3) is not
        // kept.
        if (type == mType || mType == ChatType.CT_ALL)
        {
            mLines.Add(msg);
            Refresh();
        }
    }

    void Refresh()
    {
        if (mText != null)
        {
            mText.text = string.Join("\n", mLines.ToArray());
        }
    }
}
