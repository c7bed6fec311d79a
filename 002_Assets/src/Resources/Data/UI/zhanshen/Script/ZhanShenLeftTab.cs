using System;
using UnityEngine;

/// <summary>A war god's tab: its key and name, how it is activated, whether it is summoned, whether it is the
/// chosen one (a new tab is not); a click hands the panel its key.</summary>
public class ZhanShenLeftTab : MonoBehaviour
{
    public UILabel m_lbl_name;
    public UILabel m_lbl_condition;
    public GameObject m_go_selected;
    public GameObject m_go_summoned;
    public string ID = string.Empty;
    private Action<string> mAction;

    public string Name
    {
        get { return m_lbl_name.text; }
        set { m_lbl_name.text = value; }
    }

    public bool Selected
    {
        get { return m_go_selected.activeSelf; }
        set { m_go_selected.SetActive(value); }
    }

    public bool Summoned
    {
        get { return m_go_summoned.activeSelf; }
        set { m_go_summoned.SetActive(value); }
    }

    /// <summary>A new tab is not the chosen one.</summary>
    void Awake()
    {
        Selected = false;
    }

    /// <summary>Activated: no condition shows; else the condition to activate it.</summary>
    public void SetCondition(bool activated, string condition)
    {
        m_lbl_condition.text = activated ? string.Empty : condition;
    }

    public void SetAction(Action<string> action)
    {
        mAction = action;
    }

    void OnClick()
    {
        if (mAction != null)
        {
            mAction(ID);
        }
    }
}
