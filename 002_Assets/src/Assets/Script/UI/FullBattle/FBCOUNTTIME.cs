/*
 * Shows a countdown for a map or PK instance. The window opener passes a dictionary with a total
 * time and a message, and Update then ticks every half second of real time. Each tick writes the
 * remaining time to a label and broadcasts the text and the fraction left with message 32810. When
 * time runs out it resets the auto-fight state and closes this window and the PK countdown window.
 * For the guessing countdown it opens the PK countdown window when eight seconds remain.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

public class FBCOUNTTIME : AFUI
{

    public UILabel mTime;
    private string timeStr;
    private int limittime;
    private float counttime;
    private int lefttime;
    private int hour;
    private int min;
    private int sec;
    private string displayhour;
    private string displaymin;
    private string displaysec;
    private float dealtime;
    private bool initflag;
    private bool isPKType = false;//竞猜时间
    private bool PKStart = false;//pk倒计时提示
    private  UIMsgReceive   mUIMsgReceive;
    /// <summary>
    /// Returns before setData when there is no client or map, so initflag stays false and Update
    /// never counts.
    /// </summary>
    public override void AFUIInit(object param)
    {
        if (Global.mInterClient == null || Global.mInterClient.mMap == null)
        {
            return;
        }
        mUIMsgReceive = GameObject.Find("UI").GetComponent<UIMsgReceive>();
        setData(param);
    }

    void Start()
    {
        // Docks the window under the game panel's top-left anchor at a fixed offset; the "zyz"
        // branch in setData places it elsewhere.
        gameObject.transform.parent = Global.uiMsgReceive._GamePanelController.leftTopAnchor.transform;
        gameObject.transform.localPosition = new Vector3(40f, -385f, 0f);

    }

    /// <summary>
    /// limittime: 倒计时总时间
    /// msg: 副本倒计时(地图副本), 竞猜倒计时(pk副本)
    /// 
    /// </summary>
    /// <param name="data"></param>
    public void setData(object data)
    {


        // Expects a dictionary with an int "limittime" and a string "msg"; the casts throw if a
        // key is missing or holds another type. A limittime of zero closes the window instead of
        // starting it.
        Dictionary<object, object> dict = (Dictionary<object, object>)data;
        limittime = (int)dict["limittime"];


        if (limittime != 0)
        {
            if ((string)dict["msg"] == "竞猜倒计时")
            {//所以传递一个bool值知道胡区分是pk的倒计时，竞猜的倒计时那么5 4 3 2 1的时候就不需要提示
                isPKType = true;
            }

            counttime = 0;
            dealtime = 0;
            // Update does nothing until initflag is set; both counters are zeroed here, so a
            // second call restarts from the full time.
            initflag = true;


            //DO全屏战斗中的定位问题
            if (Global.mInterClient.mMap.mMapFile == "zyz")
            {
                if (mUIMsgReceive != null)
                {
                    base.transform.parent = mUIMsgReceive.LeftPanel.transform.parent;
                    base.transform.localPosition = new Vector3(500f, -50f, 0);
                }
            }
        }
        else
        {
            UIManager.GetInstance().Close("fbcounttime");
        }
    }

    void Update()
    {
        if (!initflag)
        {
            return;
        }

        // Dividing by timeScale turns scaled frame time back into real seconds, so game time
        // scaling does not speed up or slow down the countdown.
        counttime += Time.deltaTime / Time.timeScale;
        dealtime += Time.deltaTime / Time.timeScale;

        if (dealtime >= 0.5f)
        {
            dealtime = 0f;
            // Time stays on screen while the elapsed whole seconds are at most limittime, so
            // "00:00" is shown before the window closes on a later tick.
            if (limittime >= (int)counttime)
            {
                lefttime = limittime - (int)counttime;
                // For lefttime 3725 this gives hour 1, min 2 and sec 5, shown as "01:02:05"; for
                // 125 the hour is "00" and the label reads "02:05".
                min = (int)(lefttime % 3600 / 60);
                hour = (int)(lefttime / 3600);
                sec = (int)(lefttime % 60);
                if (hour < 10)
                {
                    displayhour = "0" + hour.ToString();
                }
                else
                    displayhour = hour.ToString();
                if (min < 10)
                {
                    displaymin = "0" + min.ToString();
                }
                else
                    displaymin = min.ToString();
                if (sec < 10)
                {
                    displaysec = "0" + sec.ToString();
                }
                else
                    displaysec = sec.ToString();
                if (displayhour != "00")
                    timeStr = displayhour + ":" + displaymin + ":" + displaysec;
                else
                {
                    timeStr = displaymin + ":" + displaysec;
                    if (isPKType)
                    {
                        // This match can only happen in the under-an-hour format, when exactly
                        // eight seconds are left.
                        if (timeStr == "00:08")
                        {
                            PKStart = true;
                        }
                    }
                }
                mTime.text = timeStr;

                FBTimeParam param;
                param = new FBTimeParam();
                param.text = mTime.text;
                // Fraction of the time left, going from 1 at the start down to 0.
                param.value = (float)lefttime / limittime;

                MsgDispatch.SendMsg(32810, param, false);
            }
            else
            {
                DisplayMap.mAutoFightState = 0;
                UIManager.GetInstance().Close("fbcounttime");
                PKStart = false;
                UIManager.GetInstance().Close("pkcounttime");
            }
        }
        // The flag is cleared before opening, so each time it is set leads to one OpenCommon call.
        if (PKStart)
        {
            PKStart = false;
            UIManager.GetInstance().OpenCommon("pkcounttime", null, null, null, false);
        }
    }

    public struct FBTimeParam
    {
        public string text;
        public float value;
    }
}
