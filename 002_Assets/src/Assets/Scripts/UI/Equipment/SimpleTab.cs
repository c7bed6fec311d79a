using System;
using UnityEngine;

/// <summary>A tab button: its index and name, its chosen state, and a click that hands the panel both.</summary>
public class SimpleTab : MonoBehaviour
{
    public UILabel m_lbl_name;
    public GameObject m_go_selected;
    public int ID;
    private Action<int, string, string> mAction;

    public string Name
    {
        get { return m_lbl_name.text; }
        set { m_lbl_name.text = value; }
    }

    public void SetAction(Action<int, string, string> action)
    {
        mAction = action;
    }

    public void SetState(bool selected)
    {
        m_go_selected.SetActive(selected);
    }

    public void InvokeAction()
    {
        if (mAction != null)
        {
            mAction(ID, Name, string.Empty);
        }
    }

    void OnClick()
    {
        InvokeAction();
    }
}
