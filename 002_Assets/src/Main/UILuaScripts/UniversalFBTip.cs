/*
 * Shows dungeon tips of several kinds chosen by a talk ID: a sliding notice, a two-choice prompt
 * with an optional auto-timeout, a timed countdown text and a kill counter. HandleParam opens the
 * matching window, named "universalfbtip" plus the ID, or for ID 4 reuses a kill-count tip already
 * on screen; Init then parses the "msg" text and sets up the part for that ID. Each kind closes
 * through the UI manager by that same name when its timer ends, a button is pressed or a map is
 * entered.
 */
using ZalvaNo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UniversalFBTip : AFUI
{
    private const int EF_MAP_ENTER = 16128;

    public UILabel mText;
    private string eventLeft;
    private string eventRight;
    public UILabel mTime;
    public UILabel mKillCount;

    private int mNowType;
    public int GetNowType()
    {
        return mNowType;
    }

    public static void HandleParam(Dictionary<object, object> windowparam)
    {
        // windowparam must hold an int under "talkid"; ID 3 and any ID outside 0 to 4 open
        // nothing.
        int talkID = (int)windowparam["talkid"];
        switch (talkID)
        {
            case 0:
                UIManager.GetInstance().OpenCommon("universalfbtip0", windowparam, null);
                break;
            case 1:
                UIManager.GetInstance().OpenCommon("universalfbtip1", windowparam, null);
                break;
            case 2:
                UIManager.GetInstance().OpenCommon("universalfbtip2", windowparam, null);
                break;
            case 3:
                break;
            case 4:
                // Kill-count updates go to an existing type 4 tip under the rotary anchor so only
                // its text changes; a new window opens only when none is found.
                UniversalFBTip tip = FindTip(Global.uiMsgReceive._GamePanelController.rotaryAnchor.transform);
                if(tip != null)
                {
                    tip.Init(windowparam);
                }
                else
                {
                    UIManager.GetInstance().OpenCommon("universalfbtip4", windowparam, null);
                }
                break;
        }
    }

    public static UniversalFBTip FindTip(Transform tran)
    {
        // Without includeInactive only active tips are returned; the search runs from the last
        // one, so the last type 4 tip in that order wins.
        UniversalFBTip[] tips = tran.GetComponentsInChildren<UniversalFBTip>();
        for(int i = tips.Length - 1; i >= 0; i--)
        {
            if(tips[i].GetNowType() == 4)
            {
                return tips[i];
            }
        }
        return null;
    }

    public static void ClearOtherTip(Transform tran,UniversalFBTip self)
    {
        // Destroys every active type 4 tip under tran except self.
        UniversalFBTip[] tips = tran.GetComponentsInChildren<UniversalFBTip>();
        for (int i = tips.Length - 1; i >= 0; i--)
        {
            if (tips[i].GetNowType() == 4 && tips[i] != self)
            {
                Destroy(tips[i].gameObject);
            }
        }
    }
    
    public override void AFUIInit(object param)
    {
        Init(param);
    }

    public void Init(object param)
    {
        Dictionary<object, object> windowParam = (Dictionary<object, object>)param;
        int talkID = (int)windowParam["talkid"];
        string text = (string)windowParam["msg"];
        // Empty pieces are dropped and only the first is used, so msg needs at least one character
        // other than '?' for texts[0] to exist.
        string[] texts = text.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        switch (talkID)
        {
            case 0:
                ForTip(texts[0]);
                break;
            case 1:
                ForCheck(texts[0]);
                break;
            case 2:
                ForOverTime(texts[0]);
                break;
            case 4:
                ForKillCount(texts[0]);
                break;
        }
        // Set after the handler runs; DestroySelf builds the window name from it.
        mNowType = talkID;
    }

    void OnEnable()
    {
        MsgDispatch.AddListener(EF_MAP_ENTER, OnMapEnter);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(EF_MAP_ENTER, OnMapEnter);
    }

    /// <summary>
    /// Any map change closes the tip.
    /// </summary>
    void OnMapEnter(object param)
    {
        DestroySelf();
    }

    #region ForTip
    public GameObject mContent;
    private void ForTip(string numberStr)
    {
        if (Global.uiMsgReceive != null && Global.mRTAnchor != null)
        {
            this.transform.parent = Global.uiMsgReceive.Windows.transform;
            Vector3 pos = Global.mRTAnchor.transform.localPosition;
            pos.x = 0;
            this.transform.localPosition = pos;
            // Content starts collapsed to zero height, 218 units below the tip's origin, and
            // BeginChange then unfolds it.
            mContent.gameObject.transform.localScale = new Vector3(1, 0, 1);
            pos = mContent.gameObject.transform.localPosition;
            pos.y = -218;
            mContent.gameObject.transform.localPosition = pos;
            mContent.SetActive(true);

            this.mText.text = numberStr;
            HookController.fubenNavigate.NeedNavigate();
            StartCoroutine(BeginChange());
        }
    }

    /// <summary>
    /// After 0.5 s the content grows 0.05 in height per step, about 20 steps waiting at least 1/120
    /// s each, stays open 2 s, shrinks the same way, then refreshes navigation and closes.
    /// </summary>
    IEnumerator BeginChange()
    {
        Transform tf = mContent.gameObject.transform;
        yield return new WaitForSeconds(0.5f);
        while (tf.localScale.y < 1)
        {
            Vector3 scale = tf.localScale;
            scale.y += 0.05f;
            tf.localScale = scale;
            yield return new WaitForSeconds(1 / 120f);
        }
        yield return new WaitForSeconds(2);
        while (tf.localScale.y > 0)
        {
            Vector3 scale = tf.localScale;
            scale.y -= 0.05f;
            tf.localScale = scale;
            yield return new WaitForSeconds(1 / 120f);
        }
        HookController.fubenNavigate.NeedNavigate();
        DestroySelf();
    }
    #endregion
    #region ForCheck

    public GameObject mCheckTip;
    public UILabel mCheckLeft;
    public UILabel mCheckRight;
    public UILabel mCheckOverTime;

    private void ForCheck(string content)
    {
        // Fields 2 and 3 are the left event and label, 4 and 5 the right ones, 6 the timeout in
        // seconds, so at least seven '#'-separated fields are needed; fields 0 and 1 are not read.
        string[] contentarray = content.Split(new char[] { '#' });
        mCheckTip.SetActive(true);
        eventLeft = contentarray[2];
        mCheckLeft.text = contentarray[3];
        eventRight = contentarray[4];
        mCheckRight.text = contentarray[5];
        string overtime = contentarray[6];
        if (string.IsNullOrEmpty(overtime))
        {
            mCheckOverTime.gameObject.SetActive(false);
        }
        else
        {
            // A non-empty timeout must parse as an int; when it runs out the left choice is taken
            // automatically.
            StartCoroutine(BeginCheckOverTime(int.Parse(overtime)));
        }

    }

    IEnumerator BeginCheckOverTime(int second)
    {
        // Shows the count before decrementing: 3 gives "(3s)", "(2s)", "(1s)", one second apart.
        while (second > 0)
        {
            mCheckOverTime.text = "(" + second + "s)";
            second--;
            yield return new WaitForSeconds(1f);
        }
        OnLeftBtnClick();
    }
    #endregion

    #region ForTime
    private void ForOverTime(string content)
    {
        if (Global.uiMsgReceive != null && Global.mRTAnchor != null)
        {
            this.transform.parent = Global.uiMsgReceive.Windows.transform;
            Vector3 pos = Global.mRTAnchor.transform.localPosition;
            pos.x = 0;
            this.transform.localPosition = pos;

            // Splits the text around a "[cd]N[-]" marker: "Left [cd]10[-] s" gives prefix "Left ",
            // time 10 and suffix " s"; both markers must be present and N must parse as an int.
            int start = content.IndexOf("[cd]");
            string prefix = content.Substring(0, start);
            content = content.Substring(start + 4);
            int start2 = content.IndexOf("[-]");
            string postfix = content.Substring(0, start2);
            int time = int.Parse(postfix);
            string subfix = content.Substring(start2 + 3);

            StartCoroutine(BeginOverTime(time, prefix, subfix));
        }
    }

    IEnumerator BeginOverTime(int time, string prefix, string subfix)
    {
        mTime.gameObject.SetActive(true);
        // Displays the time down to 1, one second apart, then closes the tip.
        while (time > 0)
        {
            mTime.text = prefix + time + subfix;
            time--;
            yield return new WaitForSeconds(1);
        }
        DestroySelf();
    }
    #endregion

    #region ForKillCount
    private void ForKillCount(string content)
    {
        if (Global.uiMsgReceive != null)
        {
            // Kill-count tips sit at the rotary anchor's origin, which is where HandleParam later
            // looks for them.
            this.transform.parent = Global.uiMsgReceive._GamePanelController.rotaryAnchor.transform;
            this.transform.localPosition = Vector3.zero;
        }
        mKillCount.text = content;
        mKillCount.gameObject.SetActive(true);
    }
    #endregion
    #region UI事件

    public void OnLeftBtnClick()
    {
        Global.OpenCloseSound();
        // Sends the left event string parsed by ForCheck through IconTalk with "client_panel".
        Global.mInterClient.IconTalk("client_panel", string.Empty, eventLeft);
        DestroySelf();
    }

    public void OnRightBtnClick()
    {
        Global.OpenCloseSound();
        Global.mInterClient.IconTalk("client_panel", string.Empty, eventRight);
        // The right choice also sets the auto-fight state to 2 and starts target search.
        DisplayMap.mAutoFightState = 2;
        DisplayMap.mStartFindTarget = true;
        DestroySelf();
    }

    private void DestroySelf()
    {
        // The name matches the one HandleParam opened, e.g. type 2 closes "universalfbtip2".
        string name = "universalfbtip" + mNowType;
        UIManager.GetInstance().Close(name);
    }
    #endregion

}
