using System;
using UnityEngine;

/// <summary>
/// A hook place of the offline hook panel: its name, rewards and opening condition, whether it can be entered,
/// and its selection mark; a click hands the item to the panel.
/// </summary>
public class OfflineHookItem : MonoBehaviour
{
    public UILabel m_lbl_name;
    public UILabel m_lbl_rewards;
    public UILabel m_lbl_condition;
    public GameObject m_lock;
    public GameObject m_select;
    public int index;
    public bool visable;
    private Action<OfflineHookItem> mClick;

    public void SetName(string name)
    {
        m_lbl_name.text = name;
    }

    public void SetRewards(string rewards)
    {
        m_lbl_rewards.text = rewards;
    }

    public void SetCondition(string condition)
    {
        m_lbl_condition.text = condition;
    }

    public void SetVisable(bool canEnter)
    {
        visable = canEnter;
        m_lock.SetActive(!canEnter);
    }

    public void SetIndex(int index)
    {
        this.index = index;
    }

    public void SetClickEvent(Action<OfflineHookItem> click)
    {
        mClick = click;
    }

    void OnClick()
    {
        if (mClick != null)
        {
            mClick(this);
        }
    }
}
