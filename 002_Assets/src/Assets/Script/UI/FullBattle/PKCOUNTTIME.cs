/*
 * Plays a short countdown. setData sets the length and starts a three-step iTween slide that is
 * chained through completion callbacks. Update, once per second of real time, switches the digit
 * sprite to the seconds left and closes the window when the time is used up.
 */
using UnityEngine;

public class PKCOUNTTIME : MonoBehaviour
{

    public UISprite Tex;
    public UISprite mTimeCounter;

    /// <summary>
    /// 服务器发来的竞猜时间
    /// </summary>
    int limittime;
    float counttime;
    int lefttime;
    float dealtime;
    bool initflag;
    // Use this for initialization
    void Start()
    {
        gameObject.transform.localPosition = Vector3.zero;
        limittime = 5;
    }

    public void setData(int time)
    {
        limittime = time;
        // First leg slides to x = -80 in 0.5 s; onAnimationHalf1 and then onAnimationHalf2
        // continue the chain.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-80, 0, gameObject.transform.localPosition.z), "time", (0.5f), "EaseType", iTween.EaseType.linear, "islocal", true, "onComplete", "onAnimationHalf1", "onCompleteTarget", gameObject));

    }
    void OnDestroy()
    {
        // Stops this object's tweens so their completion callbacks are not sent to a destroyed
        // object.
        iTween.Stop(gameObject);
    }

    void Update()
    {
        counttime += Time.deltaTime / Time.timeScale;
        dealtime += Time.deltaTime / Time.timeScale;
        if (dealtime >= 1f)
        {
            dealtime = 0f;
            // With limittime 5, the first tick sees about 1 s elapsed and shows sprite
            // "yezhan_artfont_4", then 3, 2 and 1; at 5 s the window closes.
            if (limittime > (int)counttime)
            {
                lefttime = limittime - (int)counttime;
                mTimeCounter.spriteName= "yezhan_artfont_" + lefttime.ToString();
            }
            else
            {
                UIManager.GetInstance().Close("pkcounttime");
            }
        }
    }
    void onAnimationHalf1()//动画一半的时候
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(80, 0, gameObject.transform.localPosition.z), "time", (1f), "EaseType", iTween.EaseType.linear, "islocal", true, "onComplete", "onAnimationHalf2", "onCompleteTarget", gameObject));

    }
    void onAnimationHalf2()//动画一半的时候
    {
        // Last leg moves to 100 units right of the right-top anchor's x.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(Global.mRTAnchor.transform.localPosition.x + 100, 0, gameObject.transform.localPosition.z), "time", (0.5f), "EaseType", iTween.EaseType.linear, "islocal", true, "onComplete", "onAnimationEnd", "onCompleteTarget", gameObject));
    }

    void onAnimationEnd()
    {//动画结束
        initflag = true;
    }
}
