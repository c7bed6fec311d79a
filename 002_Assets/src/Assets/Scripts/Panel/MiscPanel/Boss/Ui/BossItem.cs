/*
 * A boss list entry. Init resets the labels, stores the page, index and ids, and starts an icon
 * download that LoadPicDown completes. SetState or SetTime then fills the time label, and Select
 * toggles the highlight. Clicks, GuideOnClick and InvokeEvent all pass Index to the single handler
 * set through SetClickEvent.
 */
using UnityEngine;
using System.Text;
using System;


public class BossItem : MonoBehaviour
{
    public UITexture bossIcon;
    public GameObject loading;
    public UILabel m_lbl_bossName;
    public UILabel m_lbl_bossLevel;
    public UILabel m_lbl_bossTime;

    public BossDrag mBossDrag;

    public GameObject mTarget;

    public int m_level = 0;
    public bool m_alive;

    public GameObject m_selectedSign;
    const string path = "data/bosstex/";
    private int m_time;
    /// <summary>
    /// -1 until Init; the panel matches Index when an item is clicked.
    /// </summary>
    public int Page = -1;
    public int Index = -1;
    public int m_bossId = -1;
    public int m_id = -1;
    public string m_name = string.Empty;

    public void On_Click()
    {
        // Unity's SendMessage calls a Boss_Click method on mTarget's components and passes this
        // item.
        if (mTarget != null)
            mTarget.SendMessage("Boss_Click", this);
    }

    public void SetClickEvent(Action<int> onClick)
    {
        _onClick = onClick;
    }

    public void Init(int page, int index, int id, int bossId, string name, int level)
    {
        m_lbl_bossLevel.gameObject.SetActive(false);
        m_lbl_bossName.gameObject.SetActive(false);
        m_lbl_bossTime.gameObject.SetActive(false);
        // The old texture is cleared so a reused entry shows no stale icon while the new one
        // loads.
        bossIcon.mainTexture = null;

        this.Index = index;
        Page = page;
        m_id = id;
        m_bossId = bossId;
        DownLoadIcon("boss_icon_" + m_bossId);
        m_name = name;
        m_lbl_bossName.text = name;
        this.m_level = level;
        m_lbl_bossLevel.text = level + "级";

        m_lbl_bossLevel.gameObject.SetActive(true);
        m_lbl_bossName.gameObject.SetActive(true);
        m_lbl_bossTime.gameObject.SetActive(true);
    }

    public void SetTime(int minutes)
    {
        StringBuilder sb = new StringBuilder();
        // Minutes are turned into seconds and split up. For example, 90 gives 5400 s, so hour 1,
        // min 30 and sec 0 produce "刷新周期：1小时30分钟"; parts equal to zero are left out.
        int hour = (minutes * 60) / 60 / 60;
        int min = (minutes * 60) / 60 % 60;
        int sec = (minutes * 60) % 60;
        sb.Append("刷新周期：");
        if (hour > 0)
        {
            sb.AppendFormat("{0}小时", hour);
        }
        if (min > 0)
        {
            sb.AppendFormat("{0}分钟", min);
        }
        if (sec > 0)
        {
            sb.AppendFormat("{0}秒", sec);
        }
        m_lbl_bossTime.text = sb.ToString();
    }

    public void SetState(string state, bool alive)
    {
        // The state shares the time label, so whichever of SetState and SetTime runs last decides
        // the text.
        m_alive = alive;
        m_lbl_bossTime.text = state;
    }
    public void Select(bool isSelected = true)
    {
        m_selectedSign.SetActive(isSelected);
    }

    private void DownLoadIcon(string icon)
    {
        // The loading indicator stays on and the icon stays hidden until LoadPicDown receives the
        // data.
        loading.SetActive(true);
        bossIcon.gameObject.SetActive(false);
        Global.netload.LoadData("data/boss/icon/" + icon + ".png", LoadPicDown,null,true);
    }

    private void LoadPicDown(object retValue, object param)
    {
        byte[] form = (byte[])retValue;
        // A null result leaves the loading indicator showing.
        if (form != null)
        {
            Texture2D thumbnail = Global.byte2texture(form);
            bossIcon.mainTexture = thumbnail;
            bossIcon.MakePixelPerfect();
            bossIcon.gameObject.SetActive(true);
            loading.SetActive(false);
            m_lbl_bossLevel.gameObject.SetActive(true);
            m_lbl_bossName.gameObject.SetActive(true);
            m_lbl_bossTime.gameObject.SetActive(true);
            if (bossIcon.mainTexture == null)
            {
                Global.AFDebug("path" + form);
            }
        }
    }

    private void SetLoadPic()
    {
        loading.transform.Rotate(0, 0, -15);
    }

    public void GuideOnClick()
    {
        // Public path to the same click handling, including the sound.
        this.OnClick();
    }

    private void OnClick()
    {
        this.InvokeEvent();
        Global.OpenCloseSound();
    }

    private void OnPress()
    {
    }

    public void InvokeEvent()
    {
        // Unlike a click, this plays no sound; the panel uses it for automatic selection.
        if (_onClick != null)
        {
            _onClick(Index);
        }
    }

    private Action<int> _onClick;
}
