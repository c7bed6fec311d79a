/*
 * A boss-panel button with two separate click wirings. SetItemName stores a state string and a
 * BossBtnEvent, and OnBtnClick fires that event with the state. Init stores an index and an
 * Action<int>, and the OnClick message that NGUI sends fires that action with the index.
 * SetRedPonintDisplay and SetBtnBG change only visuals, and pressing the button plays the
 * open/close sound.
 */
using UnityEngine;
using System;

public class BossButton : MonoBehaviour
{

    public GameObject RedPoint;

    public UISprite BG;

    public UILabel RedPiontNum;

    public UILabel mName;

    public string mState;

    public delegate void BossBtnEvent(string state);

    public BossBtnEvent ClickEvent;

    /// <summary>
    /// Index given to Init; it is the argument m_onClick receives, not the state string.
    /// </summary>
    private int m_index;

    public void SetItemName(string context, string state, BossBtnEvent ClickEvent)
    {
        mName.text = context;
        this.mState = state;
        this.ClickEvent = ClickEvent;
    }

    public void Init(int index, string name, Action<int> onClick = null)
    {
        m_index = index;
        mName.text = name;
        m_onClick = onClick;
    }

    public void SetRedPonintDisplay(string contex, bool isDisplay)
    {
        RedPiontNum.text = contex;
        this.RedPoint.gameObject.SetActive(isDisplay);
    }

    public void SetBtnBG(bool isDisplay)
    {
        if (isDisplay)
        {
            BG.spriteName = "button_1";
        }
        else
        {
            BG.spriteName = "button_3";
        }
    }

    public void AddDragCompont()
    {
        // A UIDragScrollView on the background lets a drag that starts on this button scroll the
        // enclosing NGUI scroll view.
        BG.gameObject.AddComponent<UIDragScrollView>();
    }

    public void OnBtnClick()
    {
        if (ClickEvent != null)
            ClickEvent(mState);
    }

    private Action<int> m_onClick;

    private void OnClick()
    {
        if (m_onClick != null)
        {
            m_onClick(m_index);
        }
    }

    private void OnPress(bool isPress)
    {
        // Only the press-down edge plays the sound; the release call does nothing.
        if (isPress)
        {
            Global.OpenCloseSound();
        }
    }

}
