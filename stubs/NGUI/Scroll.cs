// Stand-in for the NGUI plug-in (customised, as this game used it): scroll views, bars and sliders keep their
// values; nothing is dragged without an input device. UIWrapContent calls its item initializer for the items shown.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    public UIWidget foregroundWidget;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (Mathf.Approximately(v, mValue)) { mValue = v; return; }
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
    public float barSize = 1f;
    /// <summary>The game's own additions: the bar was moved by the code, not by a drag.</summary>
    public bool Velvovan_IsChange;
    public bool Karl_IsChange;
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
    public bool restrictWithinPanel = true;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    public void ResetPosition() { SetDragAmount(0f, 0f, false); }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (horizontalScrollBar != null) horizontalScrollBar.value = x;
        if (verticalScrollBar != null) verticalScrollBar.value = y;
    }

    public void Press(bool pressed)
    {
        if (pressed && onDragStarted != null) onDragStarted();
        if (!pressed && onDragFinished != null) onDragFinished();
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        go.transform.localPosition = pos;
        return sp;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    public void OnPress(bool pressed)
    {
        if (scrollView != null) scrollView.Press(pressed);
    }
}

public class UIDragObject : MonoBehaviour
{
    public Transform target;
    public int mTouchID;
    /// <summary>The game's own addition: the drag is the game's own, not NGUI's.</summary>
    public bool Velvovan_iSDiy;

    public void OnPress(bool pressed)
    {
        if (!pressed) mTouchID = 0;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void BeforeCenterEventHandle();

    public BeforeCenterEventHandle beforeCenter;
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        if (target == null) return;
        if (beforeCenter != null) beforeCenter();
        centeredObject = target.gameObject;
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public bool cullContent = true;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;
    /// <summary>The game's own addition: the items are initialized again on the next frame.</summary>
    public bool NeedUpdate;

    void Update()
    {
        if (NeedUpdate)
        {
            NeedUpdate = false;
            WrapContent();
        }
    }

    /// <summary>Initializes each child with its index: child i shows item -i (the game counts down from 0).</summary>
    public void WrapContent()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            int realIndex = -i;
            bool shown = minIndex == maxIndex || (realIndex >= minIndex && realIndex <= maxIndex);
            t.localPosition = new Vector3(0f, -itemSize * i, 0f);
            if (shown && onInitializeItem != null) onInitializeItem(t.gameObject, i, realIndex);
            if (cullContent) t.gameObject.SetActive(shown);
            i++;
        }
    }

    /// <summary>The game's own addition: shows the first <paramref name="num"/> items.</summary>
    public void ShowItemWithNum(int num)
    {
        minIndex = -num + 1;
        maxIndex = 0;
        int i = 0;
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(i < num);
            i++;
        }
        WrapContent();
    }

    /// <summary>The game's own addition: takes an item out, and lays the others out again.</summary>
    public void RemoveItem(Transform item, float delay)
    {
        if (item == null) return;
        item.gameObject.SetActive(false);
        minIndex = Mathf.Min(minIndex + 1, maxIndex);
        WrapContent();
    }

    /// <summary>The game's own addition: back to the first item.</summary>
    public void reset(bool all)
    {
        transform.localPosition = Vector3.zero;
        WrapContent();
    }
}
