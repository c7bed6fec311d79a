/*
 * Drives the VIP panel. It listens for three server notifications and turns the reported VIP
 * duration into remaining seconds. While time is left, it ticks a countdown label every half
 * second; when the time runs out, the panel switches to a buy button. A draw-status notification
 * decides whether a claim-reward button is shown. The button handlers share one confirmation
 * dialog whose confirm target is repointed between buying and recharging, and two flags animate a
 * two-page scroll bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIP : MonoBehaviour
{
    /// <summary>
    /// Remaining VIP seconds as of the last notification; VIPButton writes this static as well.
    /// </summary>
    public static int VIPTIME = 0;
    /// <summary>
    /// Price shown in the dialog; the affordability check multiplies it by DHL.
    /// </summary>
    public const int VIP_PRICE = 68;
    public GameObject TipPanel;
    public GameObject mButton;
    public GameObject VIPTip;
    public UIButtonMessage mButtonFun;
    public UIButtonMessage SureButton;
    public UISprite Point1;
    public UISprite Point2;
    public UILabel VIPTime;
    public UILabel TipLabel;
    public UILabel TipFont;
    public UILabel mButtonFont;
    public UIScrollBar mScroll;
    public UIGrid mGrid;
    public GameObject SZYS;
    /// <summary>
    /// Raw "level" value from the last VIP notification, used as a total in seconds by the
    /// remaining-time formula.
    /// </summary>
    public static int VIPTIMELIMIT;
    int mdrawstatus;
    /// <summary>
    /// Seconds left when SetTime ran; counttime counts up from zero, so the label shows limittime
    /// minus elapsed seconds.
    /// </summary>
    int limittime;
    int lefttime;
    int day;
    int hour;
    int min;
    int sec;
    /// <summary>
    /// True while the reward can be claimed; FixedUpdate reads it each tick to show or hide the
    /// claim button.
    /// </summary>
    bool LingQuFlag;
    /// <summary>
    /// Gates the countdown; only SetTime with a positive time sets it, and NoVIPButton clears it.
    /// </summary>
    bool initflag;
    /// <summary>
    /// Page_One and Page_Two slide the scroll bar toward 0 or 1 in Update; setting one clears the
    /// other.
    /// </summary>
    bool Page_One;
    bool Page_Two;
    float counttime;
    float dealtime;
    /// <summary>
    /// Multiplier on VIP_PRICE: with 68 and 10, a purchase needs 680 VCoin.
    /// </summary>
    int DHL = 10;

    void Awake()
    {
        ZalvaNo.MsgDispatch.AddListener(16304, Process_NOTIFY_VIPDRAW_STATUS);
        ZalvaNo.MsgDispatch.AddListener(13489, Process_NOTIFY_VIP_CHANGE);
        ZalvaNo.MsgDispatch.AddListener(16266, Process_NOTIFY_IF_VIP);

        Global.mInterClient.GetVipinfo(Global.mInterClient.mMainCharacter.mVip);
        // With config.SongShen set, the SZYS entry is hidden and the grid is repositioned to close
        // the gap.
        if (config.SongShen)
        {
            SZYS.SetActive(false);
            mGrid.Reposition();
        }
    }

    void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener(16304, Process_NOTIFY_VIPDRAW_STATUS);
        ZalvaNo.MsgDispatch.RemoveListener(13489, Process_NOTIFY_VIP_CHANGE);
        ZalvaNo.MsgDispatch.RemoveListener(16266, Process_NOTIFY_IF_VIP);
    }

    void Process_NOTIFY_IF_VIP(object param)
    {
        var proce = (Dictionary<object, object>)param;
        long curtick = System.DateTime.Now.ToUniversalTime().Ticks;
        VIPTIMELIMIT = (int)proce["level"];
        // Remaining = limit minus seconds since login (ticks / 10,000,000) minus mLoadtime; e.g.
        // limit 86400, 600 s since login and mLoadtime 100 give 85700. Global.LoginTime is
        // compared against UTC ticks here.
        VIPTIME = VIPTIMELIMIT - (int)((curtick - Global.LoginTime) / 10000000) - Global.mInterClient.mMainCharacter.mLoadtime;
        SetTime(VIPTIME);
        
        // Re-renders the current target's name with the VIP marker, taking the colour from the
        // ghost whose id matches the target's mParam, or 0 if none matches.
        if (DisplayMap.mTarget != null)
        {
            int color = 0;
            bool mVip = VIPTIME > 0 ? true : false;
            lock (Global.mInterClient.mMap.mGhosts)
            {
                foreach (InterMsg.InterGhost ghost in Global.mInterClient.mMap.mGhosts.Values)
                {
                    if (ghost.mID == DisplayMap.mTarget.mParam)
                    {
                        color = ghost.mNameColor;
                        break;
                    }
                }
            }
            DisplayMap.mTarget.SetName(DisplayMap.mTarget.mName, color, mVip);
        }
    }

    /// <summary>
    /// Same computation as Process_NOTIFY_IF_VIP, but it first refreshes the main character's name
    /// through DisplayMap.SetGhostName and then restarts the countdown.
    /// </summary>
    void Process_NOTIFY_VIP_CHANGE(object param)
    {
        var proce = (Dictionary<object, object>)param;
        long curtick = System.DateTime.Now.ToUniversalTime().Ticks;
        VIPTIMELIMIT = (int)proce["level"];
        VIPTIME = VIPTIMELIMIT - (int)((curtick - Global.LoginTime) / 10000000) - Global.mInterClient.mMainCharacter.mLoadtime;
        DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter,DisplayMap.mTarget);
        SetTime(VIPTIME);

        if (DisplayMap.mTarget != null)
        {
            int color = 0;
            bool mVip = VIPTIME > 0 ? true : false;
            lock (Global.mInterClient.mMap.mGhosts)
            {
                foreach (InterMsg.InterGhost ghost in Global.mInterClient.mMap.mGhosts.Values)
                {
                    if (ghost.mID == DisplayMap.mTarget.mParam)
                    {
                        color = ghost.mNameColor;
                        break;
                    }
                }
            }
            DisplayMap.mTarget.SetName(DisplayMap.mTarget.mName, color, mVip);
        }
    }

    /// <summary>
    /// "draw" is a bit field; SetDrawStatus tests only bit value 2.
    /// </summary>
    void Process_NOTIFY_VIPDRAW_STATUS(object param)
    {
        var imta = (Dictionary<object, object>)param;
        int status = (int)imta["draw"];
        SetDrawStatus(status);
    }
    /// <summary>
    /// Runs only while a positive VIP time is active; the button is rewritten on every tick from
    /// LingQuFlag, so during VIP it is either the claim button or hidden.
    /// </summary>
    void FixedUpdate()
    {
        if (!initflag) return;

        if (LingQuFlag)
        {
            mButtonFont.text = "领取福利";
            mButtonFun.functionName = "LQ_Click";
            mButton.SetActive(true);
            VIPTip.SetActive(true);
        }
        else
        {
            mButton.SetActive(false);
            VIPTip.SetActive(false);
        }

        counttime += Time.deltaTime;
        dealtime += Time.deltaTime;
        // The label refresh is throttled to every 0.5 s while counttime keeps accumulating, so the
        // shown value follows real elapsed time.
        if (dealtime >= 0.5f)
        {
            dealtime = 0f;
            // Once elapsed time passes limittime, the panel falls back to the buy state, which
            // also clears initflag and ends this loop.
            if (limittime >= (int)counttime)
            {
                lefttime = limittime - (int)counttime;
                // Splits seconds into units; e.g. 90061 gives 1 day, 1 hour, 1 minute, 1 second.
                day = lefttime / 86400;
                hour = lefttime % 86400 / 3600;
                min = lefttime % 86400 % 3600 / 60;
                sec = lefttime % 86400 % 3600 % 60;
                // Leading zero units are dropped: the first non-zero unit and every smaller unit
                // are shown.
                if (day != 0)
                {
                    VIPTime.text = "[ebdcb8]剩余时间 ：[-][00ff00]" + day + "[-]  [ebdcb8]天[-]  [00ff00]" + hour + "[-]  [ebdcb8]小时[-]  [00ff00]" + min + "[-]  [ebdcb8]分[-]  [00ff00]" + sec + "[-]  [ebdcb8]秒[-]";
                }
                else if (hour != 0)
                {
                    VIPTime.text = "[ebdcb8]剩余时间 ：[-][00ff00]" + hour + "[-]  [ebdcb8]小时[-]  [00ff00]" + min + "[-]  [ebdcb8]分[-]  [00ff00]" + sec + "[-]  [ebdcb8]秒[-]";
                }
                else if (min != 0)
                {
                    VIPTime.text = "[ebdcb8]剩余时间 ：[-][00ff00]" + min + "[-]  [ebdcb8]分[-]  [00ff00]" + sec + "[-]  [ebdcb8]秒[-]";
                }
                else
                {
                    VIPTime.text = "[ebdcb8]剩余时间 ：[-][00ff00]" + sec + "[-]  [ebdcb8]秒[-]";
                }
            }
            else
            {
                NoVIPButton();
            }
        }
    }

    /// <summary>
    /// Slides the scroll bar at 3 units per second toward page one (0) or page two (1), clamping it
    /// and clearing the flag on arrival.
    /// </summary>
    void Update()
    {
        if (Page_One)
        {
            mScroll.value -= Time.deltaTime * 3;
            if (mScroll.value <= 0f)
            {
                mScroll.value = 0f;
                Page_One = false;
            }
        }
        if (Page_Two)
        {
            mScroll.value += Time.deltaTime * 3;
            if (mScroll.value >= 1f)
            {
                mScroll.value = 1f;
                Page_Two = false;
            }
        }
    }

    /// <summary>
    /// A clear bit value 2 marks the reward as claimable; e.g. 1 sets the flag, while 2 or 3 clear
    /// it.
    /// </summary>
    void SetDrawStatus(object drawstatus)
    {
        mdrawstatus = (int)drawstatus;
        if ((mdrawstatus & 2) == 0)
        {
            LingQuFlag = true;
        }
        else
        {
            LingQuFlag = false;
        }
    }

    /// <summary>
    /// A positive time resets both timers and enables the countdown; zero or a negative time shows
    /// the buy button instead.
    /// </summary>
    void SetTime(object viptime)
    {
        limittime = (int)viptime;
        if (limittime > 0)
        {
            counttime = 0f;
            dealtime = 0f;
            initflag = true;
        }
        else
        {
            NoVIPButton();
        }
    }

    /// <summary>
    /// Puts the shared button into purchase mode by repointing its UIButtonMessage target, and
    /// stops the FixedUpdate countdown.
    /// </summary>
    void NoVIPButton()
    {
        VIPTime.text = string.Empty;
        mButtonFont.text = "立即购买";
        mButtonFun.functionName = "Buy_Click";
        mButton.SetActive(true);
        VIPTip.SetActive(false);
        initflag = false;
    }

    /// <summary>
    /// Opens the dialog with Sure_Click as the confirm target; Sure_Click may repoint it to
    /// Open_BMP, and calling this again resets it.
    /// </summary>
    void Buy_Click()
    {
        TipLabel.text = "仅需 [00ff00]" + VIP_PRICE + "[-] 元即可享有尊贵VIP特权!";
        TipFont.text = "确定购买";
        SureButton.functionName = "Sure_Click";
        TipPanel.SetActive(true);
    }

    /// <summary>
    /// Requires VIP_PRICE × DHL coins; with too few, the dialog stays open and is rewritten to
    /// offer recharging.
    /// </summary>
    void Sure_Click()
    {
        if (Global.mInterClient.mMainCharacter.mVCoin >= VIP_PRICE * DHL)
        {
            Global.mInterClient.ReqToBuyVip(0);
            TipPanel.SetActive(false);
        }
        else
        {
            TipLabel.text = "亲!元宝不足啦，赶紧去充值吧!";
            TipFont.text = "立即充值";
            SureButton.functionName = "Open_BMP";
        }
    }

    public void Cancel_Click()
    {
        TipPanel.SetActive(false);
    }

    void Open_BMP()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
    }

    /// <summary>
    /// Claims only while limittime is positive; otherwise it behaves like the buy button.
    /// </summary>
    void LQ_Click()
    {
        if (limittime > 0)
        {
            Global.mInterClient.ReqToDraw(0, 1, 0);
            Global.mInterClient.GetVipinfo(Global.mInterClient.mMainCharacter.mVip);
        }
        else
        {
            Buy_Click();
        }
    }

    /// <summary>
    /// Ignored when already at page one or already sliding there; cancels any slide toward page
    /// two.
    /// </summary>
    public void Page1_Click()
    {
        if (mScroll.value > 0f && !Page_One)
        {
            Page_Two = false;
            Page_One = true;
        }
    }

    public void Page2_Click()
    {
        if (mScroll.value < 1f && !Page_Two)
        {
            Page_One = false;
            Page_Two = true;
        }
    }

    /// <summary>
    /// Swaps the two indicator sprites depending on whether the scroll bar sits at or past the
    /// midpoint 0.5.
    /// </summary>
    public void OnDragFinished()
    {
        if (mScroll.value >= 0.5f)
        {
            Point1.spriteName = "quan_a";
            Point2.spriteName = "quan_b";
        }
        else
        {
            Point1.spriteName = "quan_b";
            Point2.spriteName = "quan_a";
        }
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
