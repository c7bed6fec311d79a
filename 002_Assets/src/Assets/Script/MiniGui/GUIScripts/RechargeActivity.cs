/*
 * A recharge activity window with activity buttons on the left and reward rows on the right, built
 * from strings split on '?', '$' and '#'. Init dispatches by talkid: 0 builds the buttons and
 * selects the first one, and 1 clears the rows and builds new ones. Pressing a button sends its id
 * through IconTalk and lights only that button. Message 13314 with windowid 40 and talkid 1 is
 * routed back into Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using InterMsg;
using ZalvaNo;
using Shop;

public class RechargeActivity : CustomBehavior {
    public UIMsgReceive uiMsgReceive;
    public Transform rechargeButtonItemTran;
    public Transform rechargeRowTran;
    public UILabel labelText;
    public UIScrollBar mScrollRightUp;
    public UIScrollBar mScrollRight;
    public UIScrollBar mScrollLeft;

    private List<RechargeActivityButton> buttonList = new List<RechargeActivityButton>();
    public RechargeActivityButton buttonResource;
    public RechargeRow rowResource;
    void OnEnable()
    {
        MsgDispatch.AddListener(13314, OnNpcTalkWindow);
    }
    void OnDisable()
    {
        MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
    }

    /// <summary>
    /// Only windowid 40 with talkid 1 is passed on. The whole dictionary goes to Init, which reads
    /// talkid and msg again.
    /// </summary>
    private void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> dic = (Dictionary<object, object>)param;
        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];
        string msg = (string)dic["msg"];
        // An empty msg, or one made only of '?', leaves no parts, so [0] throws before the id
        // checks.
        msg = msg.Split(new[] { '?' }, StringSplitOptions.RemoveEmptyEntries)[0];
        if (40 != windowid)
            return;
        if (1 != talkid)
            return;
        Init(param);
    }

    public override void Init(object msgP)
    {
        uiMsgReceive = UIMsgReceive.instance;
        Dictionary<object, object> dic = (Dictionary<object, object>)msgP;
        HandleMsg((int)dic["talkid"], (string)dic["msg"]);
    }

    void Start()
    {
        mScrollLeft.Velvovan_IsChange = true;
        mScrollRightUp.barSize = 0.387f;
        mScrollRightUp.Velvovan_IsChange = true;

        mScrollRight.Velvovan_IsChange = true;
    }

    private void HandleMsg(int talkid, string msg)
    {
        switch (talkid)
        {
            case 0:
                HandleLeftContent(msg);
                break;
            case 1:
                ResetPanel();
                HandleRightContent(msg);
                break;
        }
    }

    /// <summary>
    /// The expected shape is "head$name|id#name|id..." before any '?'. The part after the first '$'
    /// is split on '#', giving one button per entry. A first part of exactly "$" is logged and
    /// skipped. Buttons stack downward 82 units apart from y 247 (247, 165, 83 and so on). Clicking
    /// the first button at the end requests its content.
    /// </summary>
    private void HandleLeftContent(string msg)
    {
        string[] ss = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        if (ss[0].Equals("$"))
        {
            Debug.Log("限时活动的msg不合法：" + msg);
            return;
        }
        ss = ss[0].Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
        ss = ss[1].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < ss.Length; i++)
        {
            RechargeActivityButton rb = UnityEngine.Object.Instantiate(buttonResource) as RechargeActivityButton;
            rb.transform.parent = rechargeButtonItemTran;
            rb.transform.localScale = Vector3.one;
            rb.transform.localPosition = new Vector3(-1, 247 - i * 82, 0);
            rb.newInit(ss[i], this);
            rb.SetScrollView(rechargeButtonItemTran.GetComponent<UIScrollView>());
            buttonList.Add(rb);
        }

        if (buttonList.Count > 0)
        {
            buttonList[0].OnClick();
        }
    }

    /// <summary>
    /// Old rows are destroyed and both right-hand scroll bars reset before new rows are built, so
    /// each reply replaces the previous rows.
    /// </summary>
    private void ResetPanel()
    {
        RechargeRow[] rows = rechargeRowTran.GetComponentsInChildren<RechargeRow>();
        foreach (RechargeRow row in rows)
        {
            Destroy(row.gameObject);
        }

        mScrollRightUp.value = 0;
        mScrollRight.value = 0;
    }

    /// <summary>
    /// The first '?' part is "title$row#row...". The title goes to labelText and everything after
    /// the '$' becomes rows.
    /// </summary>
    private void HandleRightContent(string msg)
    {
        string[] ss = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        ss = ss[0].Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
        labelText.text = ss[0];
        HandleRowContent(ss[1]);
    }

    private void HandleRowContent(string content)
    {
        string[] rows = content.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < rows.Length; i++)
        {
            RechargeRow row = UnityEngine.Object.Instantiate(rowResource) as RechargeRow;
            row.transform.parent = rechargeRowTran;
            row.transform.localScale = Vector3.one;
            // Rows are spaced 135 units apart, starting at y 40 (40, -95, -230 and so on).
            row.transform.localPosition = new Vector3(-100, 40 - i * 135, 0);
            row.Init(rows[i], rechargeRowTran.GetComponent<UIScrollView>());
        }
    }

    /// <summary>
    /// Sends the id as a "czhd" icon talk, then lights the button whose id matches and dims all the
    /// others.
    /// </summary>
    public void OnButtonClick(int id)
    {
        Global.OpenCloseSound();
        Global.mInterClient.IconTalk("czhd", string.Empty, id.ToString());
        foreach (RechargeActivityButton b in buttonList)
        {
            bool isLight = b.GetId() == id;
            b.SetButtonLight(isLight);
        }
    }

    public void OnRechargeClick()
    {
        Global.OpenCloseSound();
        UIManager.GetInstance().Open(UIPrefabConfig.afmenu.ToString(), new FullShieldWindowMsg("开服活动", null, "充值"));
    }

    public void OnMallClick()
    {
        Global.OpenCloseSound();
        Global.mInterClient.VcoinShopList(0, 0);
    }
}
