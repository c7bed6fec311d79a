/*
 * Slides the top-right shop and battery widgets off to the right and back with NGUI TweenPosition
 * components, driven through the static SendMsg entry against the most recently enabled instance.
 * Each move builds fresh tweens from fixed start x positions and a 350-unit offset. Two flags
 * block overlapping moves and are cleared by coroutines 0.6 s after the 0.5 s tweens start. A
 * move-out requested during a move-in is retried 0.7 s later, and Reset removes the tweens, stops
 * coroutines, clears the flags and snaps both widgets home.
 */
using UnityEngine;
using System.Collections;

public class LittleMapAnimation : MonoBehaviour
{
    /// <summary>
    /// Set on enable and cleared on disable, so SendMsg does nothing while no instance is enabled.
    /// </summary>
    static LittleMapAnimation instance = null;
    public GameObject shop;
    public GameObject battery;

    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        instance = null;
    }

    public const int RightOutScreen = 0;       //永久退出屏幕
    public const int RightTopIdle = 1;          //回到游戏界面default状态
    public const int Reset = 2;           //重置位置

    public void ResetPosition()
    {
        if (shop == null || battery == null)
        {
            return;
        }
        TweenPosition t = shop.GetComponent<TweenPosition>();
        TweenPosition t2 = battery.GetComponent<TweenPosition>();
        Destroy(t);
        Destroy(t2);
        // Stopping all coroutines also drops a pending AfterOut, so the completed delegate of an
        // interrupted move-out never runs.
        StopAllCoroutines();
        start_moveout = false;
        start_movein = false;
        shop.transform.localPosition = new Vector3(shop_startx, shop.transform.localPosition.y, shop.transform.localPosition.z);
        battery.transform.localPosition = new Vector3(battery_startx, battery.transform.localPosition.y, battery.transform.localPosition.z);
    }

    public delegate void MoveCompleted();
    void MoveOutScreen(MoveCompleted completed)//右上角界面移走
    {
        if (start_moveout)
        {
            return;
        }

        if (shop == null || battery == null)
        {
            return;
        }
        if (start_movein)
        {
            // Waits 0.7 s, longer than the 0.6 s move-in lock, then retries with all checks
            // repeated.
            StartCoroutine(MoveOutScreenDelay(0.7f, completed));
            return;
        }
        start_moveout = true;
        TweenPosition t = shop.GetComponent<TweenPosition>();
        if (t != null)
        {
            Destroy(t);
        }
        // The old tween is replaced so from/to start at the fixed positions rather than wherever
        // the widget currently sits.
        t = shop.AddComponent<TweenPosition>();
        t.from = new Vector3(shop_startx, shop.transform.localPosition.y, shop.transform.localPosition.z);
        t.to = new Vector3(shop_startx + offset, shop.transform.localPosition.y, shop.transform.localPosition.z);
        t.duration = 0.5f;
        TweenPosition t2 = battery.GetComponent<TweenPosition>();
        if (t2 != null)
        {
            Destroy(t2);
        }
        t2 = battery.AddComponent<TweenPosition>();
        t2.from = new Vector3(battery_startx, battery.transform.localPosition.y, battery.transform.localPosition.z);
        // The battery moves by the same distance as the shop: (6.68 + 350) - 6.68 = 350, so it
        // goes from -175.74 to 174.26.
        t2.to = new Vector3(battery_startx + (shop_startx + offset - shop_startx), battery.transform.localPosition.y, battery.transform.localPosition.z);
        t2.duration = 0.5f;
        StartCoroutine(AfterOut(completed));
    }

    IEnumerator MoveOutScreenDelay(float delaySec, MoveCompleted completed)
    {
        yield return new WaitForSeconds(delaySec);
        MoveOutScreen(completed);
    }

    /// <summary>
    /// The 0.6 s wait outlasts the 0.5 s tween, so the flag clears and completed runs after the
    /// slide has finished.
    /// </summary>
    IEnumerator AfterOut(MoveCompleted completed)
    {
        yield return new WaitForSeconds(0.6f);

        start_moveout = false;
        if (completed != null) completed();
    }

    IEnumerator AfterIn()
    {
        yield return new WaitForSeconds(0.6f);

        start_movein = false;
    }

    bool start_moveout = false;
    bool start_movein = false;
    void MoveIntoScreen()//右上角界面移动进来
    {
        if (start_movein)
        {
            return;
        }
        if (shop == null || battery == null)
        {
            return;
        }
        start_movein = true;
        TweenPosition t = shop.GetComponent<TweenPosition>();
        if (t != null)
        {
            Destroy(t);
        }
        t = shop.AddComponent<TweenPosition>();
        t.from = new Vector3(shop_startx + offset, shop.transform.localPosition.y, shop.transform.localPosition.z);//from to 赋值时，变量使用一样的这边
        t.to = new Vector3(shop_startx, shop.transform.localPosition.y, shop.transform.localPosition.z);
        t.duration = 0.5f;
        TweenPosition t2 = battery.GetComponent<TweenPosition>();
        if (t2 != null)
        {
            Destroy(t2);
        }
        t2 = battery.AddComponent<TweenPosition>();
        t2.from = new Vector3(battery_startx + (shop_startx + offset - shop_startx), battery.transform.localPosition.y, battery.transform.localPosition.z);
        t2.to = new Vector3(battery_startx, battery.transform.localPosition.y, battery.transform.localPosition.z);
        t2.duration = 0.5f;
        StartCoroutine(AfterIn());
    }

    const float offset = 350;

    const float shop_startx = 6.68f;
    const float battery_startx = -175.74f;

    /// <summary>
    /// Maps RightOutScreen, RightTopIdle and Reset to the instance methods; completed is used only
    /// by RightOutScreen, and unknown codes are ignored.
    /// </summary>
    public static void SendMsg(int msgtype, MoveCompleted completed = null)//本类对外包装方法为两句
    {
        if (instance == null)
        {
            return;
        }

        switch (msgtype)
        {
            case RightOutScreen:
                instance.MoveOutScreen(completed);
                break;
            case RightTopIdle:
                instance.MoveIntoScreen();
                break;
            case Reset:
                instance.ResetPosition();
                break;
            default:
                break;
        }
    }


}
