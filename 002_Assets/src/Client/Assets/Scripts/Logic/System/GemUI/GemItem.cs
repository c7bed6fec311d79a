using System;
using UnityEngine;

/// <summary>A soul-stone hole of the gem panel: the gem in it (0 for none), its red point, and a click that
/// hands the panel the hole's index.</summary>
public class GemItem : MonoBehaviour
{
    public UITexture m_tex_icon;
    public UISprite m_redPoint;
    public int itemId;
    private int mIndex;
    private GemUIPanel mPanel;
    private Action<int> mClick;

    public void Init(int index, GemUIPanel panel)
    {
        mIndex = index;
        mPanel = panel;
    }

    public void SetClickAction(Action<int> click)
    {
        mClick = click;
    }

    public void SetItem(int gemId)
    {
        itemId = gemId;
        m_tex_icon.gameObject.SetActive(gemId != 0);
        if (gemId != 0)
        {
            Global.LoadItemIcon(gemId, m_tex_icon);
        }
    }

    void OnClick()
    {
        if (mClick != null)
        {
            mClick(mIndex);
        }
    }
}
