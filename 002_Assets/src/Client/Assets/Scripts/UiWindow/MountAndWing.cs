/*
 * Runs the wing upgrade window. It sends raise requests and shows the current wing, the stats of
 * the current and next wing, and blessing and feather progress. Start sends two requests to the
 * Lua wing system, and replies arrive through the message dispatcher. For window 10015, talk id 1
 * carries the current view, 2 the wing list, 3 the help text and 4 a raise result. Raising is
 * either a single request or a coroutine that resends the request every timeSpace seconds until
 * stopped. Update turns each positive blessing gain in luckPlus into a floating tip, at most one
 * per timeSpace.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MountAndWing : MonoBehaviour
{
    public float valueSpeed = 0.3f;

    public GameObject upWing;
    public GameObject nextWing;

    public GameObject peiYangPanel;
    public GameObject nextPhase;
    public UILabel levelUpLable;
    public UISprite levelUpSlider;
    public UILabel featherCount;
    public GameObject wingLevelFullPanel;
    public GameObject wingLevelFullPanelRight;
    public UISprite levelPhase;
    /// <summary>
    /// 1-based tier shown while browsing with the arrows. It is reset to mNowLevelPhase whenever a
    /// list arrives and whenever a raise starts.
    /// </summary>
    public int mLevelPhase = 0;
    /// <summary>
    /// The player's current tier, taken from the view message. WingListMsg indexes the list with it
    /// minus one, so it must be between 1 and the list length when the list arrives.
    /// </summary>
    public int mNowLevelPhase = 0;
    public UISprite getOrNotgetWing;
    private string mDesp = string.Empty;

    private int mURL;
    public UILabel title;

    public AttributeLabels attrLabels;
    private RenderQueueBySprite itemQueue;
    public tk2dSprite targetMount;
    public UISprite drawQueue;
    public Transform drawParent;
    public DrawMount draw;
    public UIToggle vcoinToggle;
    public GameObject rightBotton;
    public GameObject closeBotton;
    /// <summary>
    /// Sent as nUseVcoin with every raise request: 2 while the coin toggle is on, 1 otherwise.
    /// </summary>
    int mUseVcoin = 1;
    private List<sWingList> mWingList = new List<sWingList>();
    private int mNowFearth = 0;
    private int mneedFearth = 0;
    /// <summary>
    /// True only while auto raising. NotEnough swaps the buttons only in that state.
    /// </summary>
    private bool isBack = false;

    /// <summary>
    /// Positive blessing gains waiting to be shown as tips, oldest first.
    /// </summary>
    private List<int> luckPlus = new List<int>();
    private bool isFirstMaxLevel = false;
    /// <summary>
    /// True when an auto raise may start. It is cleared while the loop runs so that repeated clicks
    /// cannot start a second coroutine.
    /// </summary>
    bool preventQuickClick = true;
    /// <summary>
    /// When set, the next view message fetches descriptions to refresh both stat columns, and then
    /// clears it.
    /// </summary>
    bool isGetWingDesp = true;
    private int curWingId;

    [System.Serializable]
    public struct AttributeLabels
    {
        public UILabel attack;
        public UILabel adefend;
        public UILabel mdefend;

        public UILabel next_attack;
        public UILabel next_adefend;
        public UILabel next_mdefend;
    }
    private struct sWingList
    {
        public int wingItemId;
        public bool wingOpenState;
        public int wingLevel;
    }
    public Transform wingTips;
    public GameObject tipsPre;
    int lastLuck;
    /// <summary>
    /// Stays false until the first view message has been handled, so the luck already held when the
    /// window opens is not shown as a gain.
    /// </summary>
    bool toggle;

    public UISprite btnHelp;
    #region Unity回调
    void Awake()
    {
        ZalvaNo.MsgDispatch.AddListener(16406, On_SetData);
    }

    /// <summary>
    /// Removes the dispatcher listener added in Awake and returns the pooled wing sprite.
    /// </summary>
    void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener(16406, On_SetData);
        luckPlus.Clear();
        RecycleTk2dSprite();
    }
    /// <summary>
    /// Disabling the window stops any auto raise and resets the buttons and the coin toggle.
    /// </summary>
    void OnDisable()
    {
        CloseRaiseWing();
    }
    // Use this for initialization
    void Start()
    {
        Global.SendLuaMsg("Wing_System", 100, string.Empty);
        Global.SendLuaMsg("Wing_System", 102, string.Empty);
        isFirstMaxLevel = false;
        nextPhase.SetActive(false);
        peiYangPanel.SetActive(false);
        wingLevelFullPanel.SetActive(false);
        preventQuickClick = true;
        isGetWingDesp = true;
    }
    float time;
    /// <summary>
    /// time advances only while gains are queued. Each time it reaches timeSpace, one tip is
    /// spawned for the oldest gain and destroyed five seconds later. Other methods set time to
    /// timeSpace so that the next tip appears on the following frame.
    /// </summary>
    void Update()
    {
        if (luckPlus.Count > 0)
        {
            time += Time.deltaTime;
            if (time >= timeSpace)
            {
                time = 0;
                GameObject tipObj = GameObject.Instantiate(tipsPre) as GameObject;
                tipObj.transform.parent = wingTips;
                tipObj.transform.localScale = Vector3.one;
                tipObj.GetComponent<WingTips>().SetData(luckPlus[0], "祝福值");
                luckPlus.RemoveAt(0);
                GameObject.Destroy(tipObj, 5);
            }
        }
    }
    #endregion
    #region sound
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
    #endregion

    #region 消息回调
    /// <summary>
    /// The casts require int values under "windowid" and "talkid". In each case, a null "msg"
    /// returns early and a missing one only breaks.
    /// </summary>
    public void On_SetData(object param)
    {
        Dictionary<object, object> data = (Dictionary<object, object>)param;
        int windowId = (int)data["windowid"];
        int flag = (int)data["talkid"];
        if (windowId == 10015)
        {
            switch (flag)
            {
                case 1:
                    {
                        Stream stream;
                        object obj;
                        if (data.TryGetValue("msg", out obj))
                        {
                            if (obj == null)
                            {
                                return;
                            }
                            stream = (Stream)obj;
                            ParseMsg(stream);
                        }
                        break;
                    }

                case 2:
                    {
                        // A wing list arriving resets browsing to the owned tier.
                        mLevelPhase = mNowLevelPhase;
                        Stream stream;
                        object obj;
                        if (data.TryGetValue("msg", out obj))
                        {
                            if (obj == null)
                            {
                                return;
                            }
                            stream = (Stream)obj;
                            WingListMsg(stream);
                        }
                        break;
                    }

                case 3:
                    {
                        Stream stream;
                        object obj;
                        if (data.TryGetValue("msg", out obj))
                        {
                            if (obj == null)
                            {
                                return;
                            }
                            stream = (Stream)obj;
                            Wing.Msg_S_C_Wing_Explain msg = Global.ProtoDeserialize<Wing.Msg_S_C_Wing_Explain>(stream);
                            mDesp = msg.strExplain;
                        }
                        break;
                    }

                case 4:
                    {

                        Stream stream;
                        object obj;
                        if (data.TryGetValue("msg", out obj))
                        {
                            if (obj == null) { return; }

                            // Every non-null raise result stops the auto loop before it is
                            // handled.
                            CloseRaiseWing();

                            stream = (Stream)obj;
                            Wing.Msg_S_C_Wing_Raise_Info msg = Global.ProtoDeserialize<Wing.Msg_S_C_Wing_Raise_Info>(stream);

                            switch (msg.nRaiseInfo)
                            {
                                // Result 1 refreshes both stat columns for curWingId and plays the
                                // level-up effect, 3 offers to open the recharge window, and 2
                                // does nothing.
                                case 1:
                                    isGetWingDesp = true;
                                    EquipUtil.GetDesp(curWingId, OnGetNowWingDespCallBack, null);
                                    Global.uiMsgReceive.PlayLevelUPEffect(new Vector3(-150, 68, 0));
                                    break;

                                case 2:
                                    break;

                                case 3:
                                    WingTips(
                                    (bool ok) =>
                                    {
                                        if (ok)   //到达充值界面
                                        {
                                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
                                        }
                                    });
                                    break;
                            }
                        }
                        break;
                    }
            }
        }

        // Checked separately from the 10015 branch: window 10005 with talk id 5 calls
        // CloseAllAfwindow.
        if (windowId == 10005 && flag == 5)
        {
            UIManager.GetInstance().CloseAllAfwindow();
        }
    }

    void ParseMsg(Stream stream)
    {
        Wing.Msg_S_C_Send_Wing_View msg = Global.ProtoDeserialize<Wing.Msg_S_C_Send_Wing_View>(stream);

        // The gain is computed against lastLuck before it is overwritten. For example, lastLuck 30
        // and nNowLuck 45 queue 15, while a drop queues nothing.
        BlessingCount(msg.nNowLuck, msg.nNeedLuck);
        if (toggle)
        {
            if (msg.nNowLuck - lastLuck > 0)
                luckPlus.Add(msg.nNowLuck - lastLuck);
        }
        lastLuck = msg.nNowLuck;

        toggle = true;

        FeatherNum(msg.nNowFeather, msg.nNeedFeather);
        mNowFearth = msg.nNowFeather;
        mneedFearth = msg.nNeedFeather;
        // Remembered so that a later raise result can fetch the descriptions for this wing.
        curWingId = msg.nNowItemId;

        if (isGetWingDesp)
        {
            EquipUtil.GetDesp(msg.nNowItemId, OnGetNowWingDespCallBack, null);
            isGetWingDesp = false;
        }
        mNowLevelPhase = msg.nNowLevel;

        // Runs last so the button swap uses the feather counts just stored.
        NotEnough();
    }

    void FeatherNum(int hasNum, int NeedNum)
    {
        // Green when the owned count meets the needed count, red otherwise. For example, 3 of 5
        // shows a red "3" followed by a white "/5".
        string str = hasNum >= NeedNum ? "00ff00" : "ff0000";
        featherCount.text = "[" + str + "]" + hasNum + "[-]/[ffffff]" + NeedNum + "[-]";
    }
    void BlessingCount(int hasNum, int needNum)
    {
        levelUpLable.text = "" + hasNum + "/" + needNum;
        // Fill is owned divided by needed as floats, for example 45/60 gives 0.75. A need of zero
        // gives infinity, or NaN when both are zero.
        levelUpSlider.fillAmount = (float)hasNum / (float)needNum;
    }
    /// <summary>
    /// Shows the loading indicator, draws the given wing, and updates the arrows, seal icon and
    /// tier badge for it.
    /// </summary>
    public void NowMountItem(int wingID)
    {
        draw.mLoading.SetActive(true);
        wingURL(wingID);
    }

    void OnGetNowWingDespCallBack(InterMsg.InterItemDef nowWingDef, object param)
    {
        SetAttribute(nowWingDef);
        // The next tier's description is looked up as the current item id plus one, and the
        // current definition is passed along as the parameter.
        EquipUtil.GetDesp(nowWingDef.mTypeID + 1, OnGetNextWingDespCallBack1, nowWingDef);
    }

    void OnGetNextWingDespCallBack1(InterMsg.InterItemDef needWingDef, object param)
    {
        nextSetAttribute(needWingDef);
    }
    void SetAttribute(InterMsg.InterItemDef nowWingDef)
    {
        title.text = nowWingDef.mName;
        // Only jobs 100, 101 and 102 write the attack label. Any other job leaves its previous
        // text.
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case 100:
                attrLabels.attack.text = nowWingDef.mDC + "-" + nowWingDef.mDCMax;//攻击力
                break;
            case 101:
                attrLabels.attack.text = nowWingDef.mMC + "-" + nowWingDef.mMCMax;
                break;
            case 102:
                attrLabels.attack.text = nowWingDef.mSC + "-" + nowWingDef.mSCMax;
                break;
        }
        attrLabels.adefend.text = nowWingDef.mAC + "-" + nowWingDef.mACMax;//防御
        attrLabels.mdefend.text = nowWingDef.mMAC + "-" + nowWingDef.mMACMax;//魔御
    }

    void wingURL(int wingID)
    {
        string url = "in/" + wingID.ToString();
        Vector3 innerOffset = GetInnerOffset();
        // The sprite is spawned from the pool only while targetMount is null, so it is reused
        // until OnDestroy recycles it.
        InitTk2dSprite();
        draw.StartDraw(url, targetMount, wingID, innerOffset, LoadTk2dCallback);
        GetWingState(wingID);
    }
    /// <summary>
    /// When drawing finishes, itemQueue is refreshed, but only if this window spawned it.
    /// </summary>
    void LoadTk2dCallback(bool isok)
    {
        if (null != itemQueue)
        {
            itemQueue.EditorUpdate();
        }
    }

    void InitTk2dSprite()
    {
        if (targetMount == null)
        {
            Transform item = PoolManager.Instance().Spawn("Tk2dSpritePool", drawParent);
            targetMount = item.GetComponent<tk2dSprite>();
            itemQueue = item.GetComponent<RenderQueueBySprite>();
            itemQueue.centerSprite = drawQueue;
            itemQueue.EditorUpdate();
        }
    }
    void RecycleTk2dSprite()
    {
        if (targetMount != null)
        {
            PoolManager.Instance().Recycle("Tk2dSpritePool", targetMount.transform);
        }
    }
    Vector3 GetInnerOffset()
    {
        return new Vector3(-210f, 70f, -0.002f);
    }

    /// <summary>
    /// Finds the wing by item id in mWingList. If the id is absent, nothing is changed.
    /// </summary>
    void GetWingState(int wingID)
    {
        for (int i = 0; i < mWingList.Count; i++)
        {
            if (wingID == mWingList[i].wingItemId)
            {
                // The next arrow shows for an open wing or for any wing below level 6, except when
                // its level equals the list count. The previous arrow shows for every level except
                // 1.
                if (mWingList[i].wingOpenState || mWingList[i].wingLevel < 6)
                {
                    if (mWingList[i].wingLevel != mWingList.Count)
                    {
                        nextWing.SetActive(true);
                    }
                    else
                        nextWing.SetActive(false);
                }
                else
                {
                    nextWing.SetActive(false);
                }
                GetWingIcon(mWingList[i].wingOpenState ? 1 : 0);
                if (mWingList[i].wingLevel != 1)
                {
                    upWing.SetActive(true);
                }
                else
                {
                    upWing.SetActive(false);
                }

                NowPhase(mWingList[i].wingLevel);
            }
        }
    }

    void NowPhase(int phase)
    {
        levelPhase.enabled = true;
        // Pads the tier to two digits: phase 3 gives "jie_03" and 12 gives "jie_12".
        if (phase < 10)
        {
            levelPhase.spriteName = "jie_0" + phase.ToString();

        }
        else
            levelPhase.spriteName = "jie_" + phase.ToString();
    }

    void GetWingIcon(int state)
    {
        // Open state 1 and 0 select the two seal sprites. No other value is passed here.
        switch (state)
        {
            case 0:
                getOrNotgetWing.spriteName = "yinzhang_2";
                break;
            case 1:
                getOrNotgetWing.spriteName = "yinzhang_1";
                break;
        }
    }

    void nextSetAttribute(InterMsg.InterItemDef nowWingDef)
    {
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case 100:
                attrLabels.next_attack.text = nowWingDef.mDC + "-" + nowWingDef.mDCMax;//攻击力
                break;
            case 101:
                attrLabels.next_attack.text = nowWingDef.mMC + "-" + nowWingDef.mMCMax;
                break;
            case 102:
                attrLabels.next_attack.text = nowWingDef.mSC + "-" + nowWingDef.mSCMax;
                break;
        }
        attrLabels.next_adefend.text = nowWingDef.mAC + "-" + nowWingDef.mACMax;//防御
        attrLabels.next_mdefend.text = nowWingDef.mMAC + "-" + nowWingDef.mMACMax;//魔御
    }
    #endregion

    #region 羽翼列表获取

    /// <summary>
    /// Rebuilds mWingList from the message. The single struct is copied into the list on each Add,
    /// so reusing it is harmless. It then draws the owned tier, and shows the full-level panels
    /// when that tier equals the list length, or the raise panels otherwise.
    /// </summary>
    void WingListMsg(Stream stream)
    {
        mWingList.Clear();
        Wing.Msg_S_C_Send_Wing_List msg = Global.ProtoDeserialize<Wing.Msg_S_C_Send_Wing_List>(stream);
        List<Wing.sWingListInfo> itemList = msg.ItemList;
        sWingList wingDef;
        wingDef = new sWingList();
        for (int i = 0; i < itemList.Count; i++)
        {
            wingDef.wingItemId = (int)itemList[i].nItemId;
            wingDef.wingLevel = (int)itemList[i].nLevel;
            wingDef.wingOpenState = (bool)itemList[i].bOpenState;

            mWingList.Add(wingDef);
        }
        NowMountItem(itemList[mNowLevelPhase - 1].nItemId);
        if (mNowLevelPhase == mWingList.Count)
        {
            FullLevelTips();
        }
        else
        {
            nextPhase.SetActive(true);
            peiYangPanel.SetActive(true);
            wingLevelFullPanel.SetActive(false);
        }
    }

    public void WingTips(ConfirmWindow.OKorCancle onConfirm)
    {
        // Returns without any prompt when Global.HasRecharge is false. Otherwise it posts a
        // confirm window through the dispatcher that calls onConfirm.
        if (!Global.HasRecharge())
        {
            return;
        }
        ConfirmWindowParam data = new ConfirmWindowParam();
        data.clickbutton = onConfirm;
        data.text = "很抱歉，您的元宝不足";
        data.enterTitle = "充值";
        data.needSelelctTipControl = false;
        ZalvaNo.MsgDispatch.SendMsg(32879, data, false);
    }
    IEnumerator HideTeXiao()
    {
        yield return new WaitForSeconds(1.5f);
    }
    public void OnHelpPress()
    {
        PlaySound();
        PubHelp.Instance.ShowHelp("翅膀说明", mDesp, 99, "Default", 792, 412, 1f);
        btnHelp.color = Color.gray;
    }
    public void OnHelpRelease()
    {
        PubHelp.Instance.Close();
        btnHelp.color = Color.white;
    }
    /// <summary>
    /// On confirm, restores the cancel button and the sure button position that FullLevelTips
    /// changed.
    /// </summary>
    void onSure(bool result)
    {
        if (result)
        {
            ConfirmWindow.Instance.mContent.transform.Find("cancel").gameObject.SetActive(true);
            ConfirmWindow.Instance.mContent.transform.Find("sure").localPosition = resetSurePosition;
        }
    }
    Vector3 resetSurePosition;
    /// <summary>
    /// Always switches to the full-level panels. The congratulation popup appears only after a
    /// raise was started in this window, so opening already at the top tier shows none. The sure
    /// position is saved before it is moved so that onSure can restore it.
    /// </summary>
    public void FullLevelTips()
    {
        wingLevelFullPanel.SetActive(true);
        wingLevelFullPanelRight.SetActive(true);
        nextPhase.SetActive(false);
        peiYangPanel.SetActive(false);
        if (isFirstMaxLevel)
        {
            ConfirmWindowParam data = new ConfirmWindowParam();
            data.selectKey = "FullLevelItem";
            data.clickbutton = this.onSure;
            data.text = "恭喜，翅膀已进阶到满级";
            data.needSelelctTipControl = false;
            resetSurePosition = ConfirmWindow.Instance.mContent.transform.Find("sure").localPosition;
            ConfirmWindow.Instance.mContent.transform.Find("cancel").gameObject.SetActive(false);
            ConfirmWindow.Instance.mContent.transform.Find("sure").localPosition = new Vector3(0, -76, 0);
            ZalvaNo.MsgDispatch.SendMsg(32879, data, false);
        }
    }
    #endregion

    public void NextOneWing()
    {
        PlaySound();
        // Clamped to the list count: at 5 of 5 it stays at 5 and redraws that tier.
        mLevelPhase += 1;
        if (mLevelPhase >= mWingList.Count)
        {
            mLevelPhase = mWingList.Count;
        }
        NowMountItem(mWingList[mLevelPhase - 1].wingItemId);
        EquipUtil.GetDesp(mWingList[mLevelPhase - 1].wingItemId, OnGetNowWingtitle, null);
    }

    public void UpOneWing()
    {
        PlaySound();
        // Clamped to 1: at tier 1 it stays there and redraws it.
        mLevelPhase -= 1;
        if (mLevelPhase <= 1)
        {
            mLevelPhase = 1;
        }
        NowMountItem(mWingList[mLevelPhase - 1].wingItemId);
        EquipUtil.GetDesp(mWingList[mLevelPhase - 1].wingItemId, OnGetNowWingtitle, null);
    }

    void OnGetNowWingtitle(InterMsg.InterItemDef nowWingDef, object param)
    {
        title.text = nowWingDef.mName;
    }
    float timeSpace2;
    float lastTime;
    bool isFirst = true;
    float timeSpace = 0.4f;
    /// <summary>
    /// Called on each manual raise. On the first click, or when more than timeSpace has passed
    /// since the last one, and no gains are queued, it primes time so the next gain tip shows at
    /// once.
    /// </summary>
    public void timerSpace()
    {
        timeSpace2 = Time.time - lastTime;
        if (isFirst)
        {
            timeSpace2 = 0;
            isFirst = false;
        }
        lastTime = Time.time;
        if (timeSpace2 == 0 || timeSpace2 > timeSpace)
        {
            if (luckPlus.Count == 0)
            {
                time = timeSpace;
            }
        }
    }

    public void StartDevelopWing()
    {
        PlaySound();
        // Ignored while the stop button is shown. Otherwise it snaps the view back to the owned
        // tier and sends one raise request.
        if (!closeBotton.activeSelf)
        {
            isGetWingDesp = true;
            timerSpace();
            isFirstMaxLevel = true;
            NowMountItem(mWingList[mNowLevelPhase - 1].wingItemId);
            EquipUtil.GetDesp(mWingList[mNowLevelPhase - 1].wingItemId, OnGetNowWingtitle, null);
            mLevelPhase = mNowLevelPhase;

            Wing.Msg_C_S_Raise_Wing msg = new Wing.Msg_C_S_Raise_Wing();
            msg.nUseVcoin = mUseVcoin;
            Global.SendLuaMsg("Wing_System", 101, msg);
        }
    }

    /// <summary>
    /// Starts the loop only once until it is stopped. The stop button appears only after a later
    /// view message passes NotEnough.
    /// </summary>
    public void AutoDevelopWing()
    {
        if (preventQuickClick)
        {
            time = timeSpace;
            isFirstMaxLevel = true;
            PlaySound();
            NowMountItem(mWingList[mNowLevelPhase - 1].wingItemId);
            EquipUtil.GetDesp(mWingList[mNowLevelPhase - 1].wingItemId, OnGetNowWingtitle, null);
            mLevelPhase = mNowLevelPhase;

            StartCoroutine("AutoRaiseWing");
            isBack = true;
            preventQuickClick = false;
            isGetWingDesp = true;
        }
    }

    /// <summary>
    /// During an auto raise, swaps in the stop button when coins are allowed or the owned feathers
    /// meet the need.
    /// </summary>
    void NotEnough()
    {
        if (isBack)
        {
            if (vcoinToggle.value || mNowFearth >= mneedFearth)
            {
                closeBotton.SetActive(true);
                rightBotton.SetActive(false);
            }
        }
    }



    public void CloseDevelopWing()
    {
        PlaySound();
        preventQuickClick = true;
        isBack = false;
        StopCoroutine("AutoRaiseWing");
        rightBotton.SetActive(true);
        closeBotton.SetActive(false);
    }

    /// <summary>
    /// Sends a request at once and then every timeSpace seconds. It was started by name, so
    /// StopCoroutine by name in CloseDevelopWing or CloseRaiseWing ends it.
    /// </summary>
    IEnumerator AutoRaiseWing()
    {
        while (true)
        {
            Wing.Msg_C_S_Raise_Wing raiseWing = new Wing.Msg_C_S_Raise_Wing();
            raiseWing.nUseVcoin = mUseVcoin;
            Global.SendLuaMsg("Wing_System", 101, raiseWing);
            yield return new WaitForSeconds(timeSpace);
        }
    }

    public void OnToggle()
    {
        // Reads UIToggle.current, so this method is meant to be called as the toggle's change
        // callback.
        if (UIToggle.current.value)
        {
            mUseVcoin = 2;
        }
        else
        {
            mUseVcoin = 1;
        }
    }

    /// <summary>
    /// Same reset as CloseDevelopWing but without the sound, and it also unchecks the coin toggle.
    /// </summary>
    void CloseRaiseWing()
    {
        preventQuickClick = true;
        isBack = false;
        StopCoroutine("AutoRaiseWing");
        rightBotton.SetActive(true);
        closeBotton.SetActive(false);
        vcoinToggle.value = false;
    }

    public void EnterFeatherFuben()
    {
        PlaySound();
        Common.Msg_C_S_Fly_To flyto = new Common.Msg_C_S_Fly_To();
        flyto.strFlyName = "羽毛副本";
        Global.SendLuaMsg("Common", 104, flyto);
    }

    public void EnterStore()
    {
        PlaySound();
        Global.mInterClient.VcoinShopList(1, 0);
    }

    //===============================================静态方法
    public static Color[] colors = new Color[]{Color.white,//0 白
		new Color(00f/0xff, 177f/0xff, 255f/0xff), //1 蓝
		new Color(192f/0xff, 00f/0xff, 255f/0xff),//2 紫
		new Color(255f/0xff, 250f/0xff, 00f/0xff),//3 黄
		new Color(255f/0xff, 132f/0xff, 00f/0xff),//4 橙
		new Color(255f/0xff, 00f/0xff, 00f/0xff)};//5 红

    public static void SetICON(UITexture texture, string IconID, int loadType)
    {
        // Loads the icon PNG asynchronously and assigns it only if bytes arrived and the texture
        // still exists.
        Global.netload.LoadData("data/i/" + IconID + ".png", (bytes, p) =>
        {
            if (bytes != null && texture != null)
            {
                texture.mainTexture = Global.byte2texture((byte[])bytes);
            }
        });
    }

}
