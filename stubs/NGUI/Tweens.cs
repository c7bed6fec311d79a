// Stand-in for the NGUI plug-in: tweens run over their duration in the frame loop, reach their end value,
// and then call their onFinished delegates (a looping tween never finishes).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public AnimationCurve animationCurve = new AnimationCurve();
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mStart;
    bool mForward = true;
    float mFactor;

    public float tweenFactor { get { return mFactor; } }

    protected abstract void OnUpdate(float factor);

    void OnEnable() { mStart = Time.time; }

    void Update()
    {
        float elapsed = Time.time - mStart - delay;
        if (elapsed < 0f) return;
        float t = duration > 0f ? elapsed / duration : 1f;
        if (style == Style.Once)
        {
            mFactor = mForward ? Mathf.Clamp01(t) : 1f - Mathf.Clamp01(t);
            // animationCurve is never applied here; NGUI passes the factor through the curve
            // before OnUpdate.
            OnUpdate(mFactor);
            if (t >= 1f)
            {
                enabled = false;
                EventDelegate.Execute(onFinished);
            }
        }
        else
        {
            float r = Mathf.Repeat(t, style == Style.PingPong ? 2f : 1f);
            mFactor = r > 1f ? 2f - r : r;
            OnUpdate(mFactor);
        }
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mForward = forward;
        // This restarts the run from its start; NGUI's Play carries on from the current factor, so
        // a reverse begins where the tween stands.
        mStart = Time.time;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStart = Time.time;
        mFactor = mForward ? 0f : 1f;
        OnUpdate(mFactor);
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.style = Style.Once;
        comp.duration = duration;
        comp.mForward = true;
        comp.mStart = Time.time;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void OnUpdate(float factor) { value = Vector3.LerpUnclamped(from, to, factor); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
    protected override void OnUpdate(float factor) { value = Quaternion.Euler(Vector3.LerpUnclamped(from, to, factor)); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void OnUpdate(float factor) { value = Vector3.LerpUnclamped(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1f; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
    }
    protected override void OnUpdate(float factor) { value = Mathf.LerpUnclamped(from, to, factor); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }
    protected override void OnUpdate(float factor) { value = Color.Lerp(from, to, factor); }
}

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    public int value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.height : 0; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.height = value; }
    }
    protected override void OnUpdate(float factor) { value = Mathf.RoundToInt(Mathf.LerpUnclamped(from, to, factor)); }
}

/// <summary>A click plays the target's tweens forward (showing it first); when one ends, the receiver hears callWhenFinished.</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public GameObject eventReceiver;
    public string callWhenFinished;

    void OnClick()
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        target.SetActive(true);
        foreach (UITweener tween in target.GetComponentsInChildren<UITweener>(true))
        {
            EventDelegate.Add(tween.onFinished, new EventDelegate(Finished) { oneShot = true });
            tween.Play(true);
        }
    }

    void Finished()
    {
        // This is sent once per finished tween here; NGUI sends it once, after all the tweens it
        // started have finished.
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
    }
}
