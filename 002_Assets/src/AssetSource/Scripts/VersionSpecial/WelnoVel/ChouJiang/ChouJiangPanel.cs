/*
 * Runs a prize wheel panel. SetDataInfo deserializes the server state and fills the eight slots,
 * the win log (only on the first call), the countdown, the button texts and the help text.
 * LoginZhongJiang appends later wins to the log. StartChouJiang hands a target slot to Rotate,
 * which FixedUpdate steps through four phases: speed up, full laps, seek the target, slow down.
 * The pointer then snaps to the slot centre and message 108 goes to Lua. Update scrolls the log
 * continuously, and the running flag blocks a second draw until ResetInit clears it.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ChouJiang
{
    public class ChouJiangHelper { }
}

public class ChouJiangPanel : MonoBehaviour
{
    public GameObject mContent;
    public UILabel mTime;
    public UILabel mGuizeText;
    public UILabel mBtnDonwLab;
    public UIPanel mRightUpPanel;
    public GameObject mRightUpText;
    public GameObject textGrid;
    public UILabel mBtnText;
    public UISprite mAutoButton;
    public UISprite help;
    public GameObject mPointer;
    /// <summary>
    /// Slot views; slot index i shows the lucklist entry whose nPosId equals i + 1.
    /// </summary>
    public RewardItem[] mItem;
    public UIScrollBar mRightUpSlider;
    public GameObject btnEffect;

    /// <summary>
    /// Log labels, reused across refreshes; entries are only ever added, never removed.
    /// </summary>
    public List<GameObject> logItem = new List<GameObject>();

    bool isDengShan = true;

    /// <summary>
    /// Number of full eight-slot laps run at full speed in phase 1, so 2 gives 16 slot steps.
    /// </summary>
    private int RUNNING_COUNT = 2;
    /// <summary>
    /// Slot the pointer is in, kept in 1..8 by RotatePointer, which wraps 8 back to 1.
    /// </summary>
    private int nowPosition = 1;
    private int targetPosition = 1;

    private bool alpha1 = true;
    /// <summary>
    /// Spin phase 0..3; any value above 3 means idle, so the starting value 4 means no spin.
    /// </summary>
    private int action = 4;
    /// <summary>
    /// Step counter within the current phase, counted in slots passed.
    /// </summary>
    private int now = 1;
    private int rewardId;
    private string rewardName;
    private bool running = false;

    private float dengTime = 0f;

    private float ttime;

    private int timer = 0;
    string helpDesp = string.Empty;
    private ChouJiang.ChouJiangHelper helper = new ChouJiang.ChouJiangHelper();
    private bool canBtnState;

    /// <summary>
    /// Auto-draw toggle, 1 on and 0 off, mirrored by whether mAutoButton is shown.
    /// </summary>
    private int state = 0;

    /// <summary>
    /// Degrees turned since the last slot boundary, tested against 23.5 and 68.5 in RotatePointer.
    /// </summary>
    private float nowAngle = 0f;

    private bool isCross15 = false;

    public bool firstUpdate = true;

	// Use this for initialization
	void Start()
    {
        // Log scrolling stays off until DelayStartRoll or a press release turns it back on.
        canRoll = false;
    }

    private void StartOk()
    {
        mRightUpSlider.value = 0.1f;
        mRightUpSlider.barSize = 0.16f;
        mRightUpSlider.Velvovan_IsChange = true;

        StartCoroutine(DelayStartRoll());
        StartCoroutine(DelayLoadAllChouJiang());
    }

    private IEnumerator DelayStartRoll()
    {
        yield return new WaitForSeconds(2);
        canRoll = true;
    }

    private IEnumerator LeftTime()
    {
        while (timer > 0)
        {
            // Integer division splits whole seconds into days, hours and minutes; for example
            // 90061 gives 25 / 24 = 1 day, 25 % 24 = 1 hour, and 61 / 60 = 1 minute.
            mTime.text = "剩余时间：[00ff00]" + timer / 3600 / 24 + "天" + (timer / 3600 % 24) + "时" + timer % 3600 / 60 + "分[-]";
            yield return new WaitForSeconds(1);
            timer--;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        RollAllChouJiang();
    }

    void FixedUpdate()
    {
        Rotate();
    }

    void OnEnable()
    {

    }
    void OnDisable()
    {
        // If the panel closes mid-draw, the same 108 message that ShowResult would have sent is
        // still sent.
        if (running)
        {
            Global.SendLuaMsg<string>("WonderfulAct", 108, "");
        }
        // Returns the wheel to idle at slot 1 with the pointer at zero roll, matching ResetInit.
        action = 4;
        nowPosition = 1;
        targetPosition = 1;
        mPointer.transform.localEulerAngles = new Vector3(0f, 180f, 0f);

        running = false;
    }

    /// <summary>
    /// 更改信息
    /// </summary>
    /// <param name="stream"></param>
    public void SetDataInfo(Stream stream)
    {
        WonderfulAct.Msg_S_C_Luck_Round_Info chouJiangMsg = Global.ProtoDeserialize<WonderfulAct.Msg_S_C_Luck_Round_Info>(stream);
        mRightUpPanel.GetComponent<UIScrollView>().ResetPosition();
        // Builds the log only once; later wins arrive through LoginZhongJiang.
        if (firstUpdate)
        {
            firstUpdate = false;
            // Creates labels only to make up the shortfall, so earlier labels are reused.
            if (logItem.Count < chouJiangMsg.awardlist.Count)
            {
                int addCount = chouJiangMsg.awardlist.Count - logItem.Count;
                for (int i = 0; i < addCount; i++)
                {
                    GameObject text = GameObject.Instantiate(mRightUpText) as GameObject;
                    text.transform.parent = textGrid.transform;
                    text.transform.localScale = Vector3.one;
                    text.name = i.ToString();
                    logItem.Add(text);
                }
            }
            // Walks from the last award to the first. The last one sits at y 0, and each earlier
            // one sits above the previous by its own height; with 20-pixel labels and three
            // awards, indexes 2, 1 and 0 land at y 0, 20 and 40.
            for (int i = 0; i < chouJiangMsg.awardlist.Count; i++)
            {
                string s = string.Empty;
                // A count is written before the item name only when it is above 1.
                if (chouJiangMsg.awardlist[chouJiangMsg.awardlist.Count - 1 - i].nCount > 1)
                {
                    s = chouJiangMsg.awardlist[chouJiangMsg.awardlist.Count - 1 - i].nCount.ToString();
                }
                logItem[chouJiangMsg.awardlist.Count - 1 - i].transform.localPosition = Vector3.zero;
                logItem[chouJiangMsg.awardlist.Count - 1 - i].GetComponent<UILabel>().text = "[d59f59]" + chouJiangMsg.awardlist[chouJiangMsg.awardlist.Count - 1 - i].strPlayerName + "[-]人品爆发，获得：[00ff00]" + s + chouJiangMsg.awardlist[chouJiangMsg.awardlist.Count - 1 - i].strItemName;
                if (i > 0)
                {
                    logItem[chouJiangMsg.awardlist.Count - 1 - i].transform.localPosition = logItem[chouJiangMsg.awardlist.Count - i].transform.localPosition + new Vector3(0.0f, (float)logItem[chouJiangMsg.awardlist.Count - i - 1].GetComponent<UILabel>().height, 0.0f);
                }
                logItem[chouJiangMsg.awardlist.Count - 1 - i].SetActive(true);
            }
        }
        // Values other than 0 and 1 leave the button flag and effect as they were.
        switch (chouJiangMsg.nCanGetState)
        {
            case 0:
                btnEffect.SetActive(false);
                canBtnState = false;
                break;
            case 1:
                 canBtnState = true;
                  btnEffect.SetActive(true);
                break;
        }
        // Linear search per slot; a slot with no matching nPosId keeps its previous contents.
        for (int i = 0; i < mItem.Length; i++)
        {
            for (int m = 0; m < chouJiangMsg.lucklist.Count; m++)
            {
                if (i + 1 == chouJiangMsg.lucklist[m].nPosId)
                {
                    if (chouJiangMsg.lucklist[m].nCount > 1)
                    {
                        Global.FindChildGameObject(mItem[i].gameObject, "Label").gameObject.SetActive(true);
                    }
                    else
                    {
                        Global.FindChildGameObject(mItem[i].gameObject, "Label").gameObject.SetActive(false);
                    }
                    mItem[i].AutoSetData(chouJiangMsg.lucklist[m].nItemId, chouJiangMsg.lucklist[m].nCount.ToString(), false);
                    break;
                }
            }
        }
        state = chouJiangMsg.nState;

        switch (chouJiangMsg.nState)
        {
            
            case 0:
                mAutoButton.gameObject.SetActive(false);
                break;
            case 1:
                 mAutoButton.gameObject.SetActive(true);
                 break;
        }

        // The countdown is restarted by name, which matches the string-started coroutine, so
        // repeated refreshes don't stack countdowns; starting it is skipped while the object is
        // inactive.
        timer = chouJiangMsg.nLeftTime;
        StopCoroutine("LeftTime");

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("LeftTime");
        }

        mGuizeText.text = chouJiangMsg.strAcrDesc2;
        mBtnText.text = chouJiangMsg.strButton;
        mBtnDonwLab.text = chouJiangMsg.strItemDesc;
        helpDesp = chouJiangMsg.strActDesc;
    }

    public void StartChouJiang(int pos)
    {
        // pos must lie in 1..8, since phase 2 ends only when nowPosition equals it.
        targetPosition = pos;
        action = 0;
        ttime = 0f;
        now = 1;
        nowAngle = 0f;
        isCross15 = false;
        isDengShan = false;
    }

    /// <summary>
    /// 有新的用户就增加进去
    /// </summary>
    /// <param name="addLog"></param>
    public void LoginZhongJiang(WonderfulAct.Msg_S_C_Add_Server_Log addLog)
    {
        // Each new entry goes in at y 0 and pushes every existing entry up by the new label's
        // height, so the newest win is always at the bottom.
        for (int i = 0; i < addLog.awardlist.Count; i++)
        {
            GameObject goObj = GameObject.Instantiate(mRightUpText) as GameObject;
            goObj.transform.parent = textGrid.transform;
            goObj.transform.localScale = Vector3.one;
            goObj.name = (logItem.Count + i).ToString();
            string s = string.Empty;
            if (addLog.awardlist[i].nCount > 1)
            {
                s = addLog.awardlist[i].nCount.ToString();
            }
            goObj.GetComponent<UILabel>().text = "[d59f59]" + addLog.awardlist[i].strPlayerName + "[-]人品爆发，获得：[00ff00]" + s + addLog.awardlist[i].strItemName;
            foreach (GameObject logItemGo in logItem)
            {
                logItemGo.transform.localPosition +=
                    new Vector3(0.0f, (float)goObj.GetComponent<UILabel>().height, 0.0f);
            }
            goObj.transform.localPosition = Vector3.zero;
            goObj.SetActive(true);
            logItem.Add(goObj);
        }
    }

    private void Rotate()
    {
        // Idle while action is above 3, which is set when the deceleration phase finishes.
        if (action > 3)
        {
            return;
        }

        ttime += Time.fixedDeltaTime;

        switch (action)
        {
            // Phase 0 scales speed by now / 8, going from 1/8 up to full over eight slots.
            case 0:
                ttime = 0f;
                if (RotatePointer((float)now / 8))
                {
                    now++;
                }

                if (now > 8)
                {
                    now = 1;
                    action = 1;
                }
                break;
            // Phase 1 runs at full speed for RUNNING_COUNT * 8 slots.
            case 1:
                ttime = 0f;
                if (RotatePointer(1f))
                {
                    now++;
                }

                if (now > (RUNNING_COUNT * 8))
                {
                    now = 1;
                    action = 2;
                }
                break;
            // Phase 2 keeps full speed until the pointer enters the target slot, and may end at
            // once if it is already there.
            case 2:
                ttime = 0f;
                RotatePointer(1);

                if (nowPosition == targetPosition)
                {
                    action = 3;
                }
                break;
            case 3:
                ttime = 0f;
                // Phase 3 uses the speed factor (1.1 - now / 8) / 2, which falls from 0.4875 at
                // now = 1 to 0.05 at now = 8. Its eight slot advances make one full lap, so the
                // pointer stops back on the target slot.
                if (RotatePointer(((1.1f - (float)now / 8) / 2)))
                {
                    now++;
                }

                if (now > 8)
                {
                    AdjustPointerAngle();
                    StartCoroutine(ShowResult());
                    action = 4;
                    now = 1;
                }
                break;
        }

    }

    private void AdjustPointerAngle()
    {
        float x = 0f;
        float y = 180f;
        // Snaps to the slot centre; for example slot 3 gives 2 * 45 + 23.5 = 113.5 degrees.
        float z = (nowPosition - 1) * 45f + 23.5f;

        mPointer.transform.localEulerAngles = new Vector3(x, y, z);
        // Stopping first leaves only one pending reset.
        StopCoroutine("ResetInit");
        StartCoroutine("ResetInit");
    }

    private IEnumerator ResetInit()
    {
        // Three seconds after the pointer stops, the wheel resets and running clears, which lets
        // OnChouJiangClick start another draw.
        yield return new WaitForSeconds(3f);
        nowPosition = 1;
        targetPosition = 1;
        mPointer.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        running = false;
    }

    private IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(0.5f);
        Global.SendLuaMsg<string>("WonderfulAct", 108, "");
        isDengShan = true;
    }

    public void Sound()
    {
        Global.OpenCloseSound();
    }

    public void OnChouJiangClick()
    {
        // With the button enabled, a draw is refused while one is still in progress; when
        // disabled, request 107 is sent only if the button is not showing the recharge text, which
        // instead opens the recharge window.
        if (canBtnState)
        {
            if (running)
            {
                Global.Alert("请等待本次抽奖完成");
                return;
            }
            running = true;
            Global.SendLuaMsg<string>("WonderfulAct", 107, "");
        }
        else
        {
            if(mBtnText.text!="马上充值")
              Global.SendLuaMsg<string>("WonderfulAct", 107, "");
        }
        if (mBtnText.text == "马上充值")
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null,"充值"));
        }
    }

    public void AutoChouJiang()
    {
        // The toggle happens only when state and button visibility agree; otherwise the current
        // state is sent unchanged.
        if (state == 1 && mAutoButton.gameObject.activeSelf)
        {
            state = 0;
            mAutoButton.gameObject.SetActive(false);
        }
        else if (state == 0 && !mAutoButton.gameObject.activeSelf)
        {
            state = 1;
            mAutoButton.gameObject.SetActive(true);
        }
        WonderfulAct.Msg_C_S_Auto_Luck msgautoluck = new WonderfulAct.Msg_C_S_Auto_Luck();
        msgautoluck.nState = state;
        Global.SendLuaMsg<WonderfulAct.Msg_C_S_Auto_Luck>("WonderfulAct", 109, msgautoluck);
    }

    public void OnRightUpTextPressDown()
    {
        // Scrolling pauses while the log is held.
        canRoll = false;
    }

    public void OnRightUpTextPressUp()
    {
        canRoll = true;
    }

    public void OnHelpPress()
    {
        Global.OpenCloseSound();
        // Shows the help text from the last SetDataInfo and greys the icon until it is released.
        PubHelp.Instance.ShowHelp("活动说明", helpDesp, 99, "Default", 792, 412, 1.0f);
        help.color = Color.gray;
    }

    public void OnHelpRelease()
    {
        PubHelp.Instance.Close();
        help.color = Color.white;
    }

    private IEnumerator DelayLoadAllChouJiang()
    {
        while (true)
        {
            yield return new WaitForSeconds(30);
        }
    }

    #region 核心计算


    /// <summary>
    /// 旋转指针，同时当旋转指针超过一定角度时旋转方块
    /// </summary>
    /// <returns>旋转到下一等份返回true,否则返回false</returns>
    private bool RotatePointer(float xishu)
    {
        // Degrees per fixed step are fixedDeltaTime * 800 * xishu, so with a 0.02 s step full
        // speed is 16 degrees.
        float offset = Time.fixedDeltaTime * 800f * xishu;
        mPointer.transform.Rotate(0f, 0f, offset);
        nowAngle += offset;

        // Fires once per slot when the angle passes 23.5 degrees.
        if (!isCross15 && nowAngle >= 23.5f)
        {
            isCross15 = true;
            RotateWhite();
        }

        // The boundary is 45 degrees past the 23.5 mark. Subtracting 45 carries the overshoot
        // forward, so 70 becomes 25 and crosses 23.5 again on the next step. Starting from 0, the
        // first slot needs 68.5 degrees.
        if (nowAngle >= 68.5f)
        {
            nowAngle -= 360 / 8;
            nowPosition = nowPosition + 1 > 8 ? 1 : nowPosition + 1;
            isCross15 = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 旋转方块
    /// </summary>
    private void RotateWhite()
    {

    }
    #endregion

    #region 滚动中奖信息
    //滚动中奖信息
    void RollAllChouJiang()
    {
        if (!canRoll)
        {
            return;
        }
        // Every mRollTime seconds the bar moves 0.001, so one pass from 0 to 1 takes about 1000
        // ticks, roughly 20 s. At the end the bar returns to 0 and waits 2 s.
        mRollGet += Time.deltaTime;
        if (mRollGet >= mRollTime)
        {
            mRollGet = 0;
            mRightUpSlider.value += 0.001f;
            if (mRightUpSlider.value >= 1)
            {
                mRightUpSlider.value = 0;
                canRoll = false;
                StartCoroutine(DelayStartRoll());
            }
        }
    }

    private float mRollTime = 0.02f;
    private float mRollGet = 0;
    private bool canRoll = true;

    #endregion
}
