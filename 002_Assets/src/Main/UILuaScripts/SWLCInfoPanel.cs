/*
 * Shows two server-driven countdowns for the current dungeon: the dungeon's remaining time as
 * mm:ss and the seconds until monsters refresh. FBProgressPanel takes each server update, writes
 * the label and, by a start flag, arms or resyncs a local countdown. Update then ticks both down
 * every frame from a float accumulator, so the labels keep moving between server messages.
 */
using UnityEngine;

public class SWLCInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Last remaining dungeon time from the server, in whole seconds; mCurLeftTime is the value
    /// shown while counting down and mLeftChangeTime its fractional source.
    /// </summary>
    private int mLeftTime;
    private int mCurLeftTime;
    private float mLeftChangeTime;
    public UILabel mLeftTimeLabel;
    private int mStartLeftTime;

    private int mRefreshMonLeftTime;
    private int mCurRefreshMonLeftTime;
    private float mRefreshMonChangeTime;
    public UILabel mRefreshMonLeftTimeLabel;
    private int mStartRefreshMonLeftTime;
    public GameObject mRefreshMonLeftTimeObj;

    void Start () 
    {
        TransformUtil.SetScale(this.transform,Global.uiFactor * UICamera.mainCamera.orthographicSize);
    }

    void Update () 
    {
        UpdateFBTime();
    }

    public void FBProgressPanel(System.IO.Stream pStream)
    {
        Copy.Msg_S_C_CopyLeftTime pMsgInfo = Global.ProtoDeserialize<Copy.Msg_S_C_CopyLeftTime>(pStream);
        mLeftTime = pMsgInfo.nCopyLeftTime;
        // Pads minutes and seconds with a leading zero below ten minutes, e.g. 65 gives "01:05";
        // from ten minutes up neither part is padded.
        if(mLeftTime/60 < 10)
        {
            if(mLeftTime%60 < 10)
            {
                this.mLeftTimeLabel.text = "0" + (mLeftTime/60).ToString() + ":0" + (mLeftTime%60).ToString();
            }
            else
            {
                this.mLeftTimeLabel.text = "0" + (mLeftTime/60).ToString() + ":" + (mLeftTime%60).ToString();
            }
        }
        else
        {
            this.mLeftTimeLabel.text = (mLeftTime/60).ToString() + ":" + (mLeftTime%60).ToString();
        }
        mStartLeftTime = pMsgInfo.nStartCopyLeftTime;
        // Flag 1 arms the countdown by setting mCurLeftTime, which Update needs above zero; flag 2
        // only resyncs the accumulator, so it affects a countdown that is already running; any
        // other value leaves local timing as is.
        if(mStartLeftTime == 1)
        {
            mLeftChangeTime = mCurLeftTime = mLeftTime;
        }
        else if(mStartLeftTime == 2)
        {
            mLeftChangeTime = mLeftTime;
        }

        mRefreshMonLeftTime = pMsgInfo.nRefreshMonLeftTime;
        this.mRefreshMonLeftTimeLabel.text = mRefreshMonLeftTime.ToString();
        mStartRefreshMonLeftTime = pMsgInfo.nStartRefreshMonLeftTime;
        if(mStartRefreshMonLeftTime == 1)
        {
            // Flag 1 also shows the refresh timer object, which Update hides again once this
            // countdown reaches zero.
            mRefreshMonChangeTime = mCurRefreshMonLeftTime = mRefreshMonLeftTime;
            this.mRefreshMonLeftTimeObj.SetActive(true);
        }
        else if(mStartRefreshMonLeftTime == 2)
        {
            mRefreshMonChangeTime = mRefreshMonLeftTime;
        }
    }

    void UpdateFBTime()
    {
        // Counts down only while the shown value is positive; ceiling rounding shows 59.2 s left
        // as "01:00", and counting stops once the accumulator drops to zero or below.
        if(mCurLeftTime > 0)
        {
            mLeftChangeTime -= Time.deltaTime;
            mCurLeftTime = Mathf.CeilToInt(mLeftChangeTime);
            if(mCurLeftTime/60 < 10)
            {
                if(mCurLeftTime%60 < 10)
                {
                    this.mLeftTimeLabel.text = "0" + (mCurLeftTime/60).ToString() + ":0" + (mCurLeftTime%60).ToString();
                }
                else
                {
                    this.mLeftTimeLabel.text = "0" + (mCurLeftTime/60).ToString() + ":" + (mCurLeftTime%60).ToString();
                }
            }
            else
            {
                this.mLeftTimeLabel.text = (mCurLeftTime/60).ToString() + ":" + (mCurLeftTime%60).ToString();
            }
        }

        if(mCurRefreshMonLeftTime > 0)
        {
            mRefreshMonChangeTime -= Time.deltaTime;
            mCurRefreshMonLeftTime = Mathf.CeilToInt(mRefreshMonChangeTime);
            if(mCurRefreshMonLeftTime < 10)
            {
                this.mRefreshMonLeftTimeLabel.text = "0" + mCurRefreshMonLeftTime.ToString();
            }
            else
            {
                this.mRefreshMonLeftTimeLabel.text = mCurRefreshMonLeftTime.ToString();
            }
        }
        else
        {
            // With no refresh countdown running, including before any server message, the timer
            // object is kept hidden.
            if(this.mRefreshMonLeftTimeObj.activeSelf)
            {
                this.mRefreshMonLeftTimeObj.SetActive(false);
            }
        }
    }
}
