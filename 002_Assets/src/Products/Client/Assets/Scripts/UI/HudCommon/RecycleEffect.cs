/*
 * Plays a value pop-up: PlayEffect resets both tweens, shows the first frame animation and runs a
 * DOTween counter on the label from 0 to the value over one second. On completion the label hides
 * and the position and scale tweens play. One second later the first animation hides and the
 * second plays once.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RecycleEffect : MonoBehaviour {

    /// <summary>
    /// 经验值Lable
    /// </summary>
    public UILabel ExpLable;

    /// <summary>
    ///Pos TweenAni
    /// </summary>
    public TweenPosition TweenTfAni;

    /// <summary>
    /// Scale TweenAni
    /// </summary>
    public TweenScale TweenScaleAni;

    /// <summary>
    /// 1号特效
    /// </summary>
    public AFFrameAnimation Ani1; 

    /// <summary>
    /// 2号特效
    /// </summary>
    public AFFrameAnimation Ani2;

    private Tweener valueTo;

    private int ShowValue;

    public void PlayEffect(int value)
    {
        this.gameObject.SetActive(true);
        ExpLable.gameObject.SetActive(true);
        TweenTfAni.ResetToBeginning();
        TweenScaleAni.ResetToBeginning();
        Ani1.gameObject.SetActive(true);
        Ani2.gameObject.SetActive(false);
        int tempValue = 0;
        // The getter and setter share the captured tempValue, which OnUpdate copies into the label
        // each step.
        valueTo = DOTween.To(delegate () { return tempValue; }, delegate (int x) { tempValue = x; }, value, 1);
        valueTo.OnUpdate(delegate ()
        {
            ValueUpdate(tempValue);
        }
        );
        valueTo.OnComplete(ValueComplete);
    }

    private void ValueUpdate(int value1)
    {
        ExpLable.text = value1.ToString();
    }

    private void ValueComplete()
    {
        ExpLable.gameObject.SetActive(false);
		TweenTfAni.Play(true);
		TweenScaleAni.Play(true);
        // Unity can't start a coroutine on an inactive object, so the delayed second animation is
        // skipped then.
        if (gameObject.activeInHierarchy)
        {
            this.StartCoroutine("DelayEffect");
        }
    }

    private IEnumerator DelayEffect()
    {
        yield return new WaitForSeconds(1);
        Ani1.gameObject.SetActive(false);
        Ani2.PlayOnce();
    }

    void OnDestroy()
    {
        if (valueTo != null)
        {
            valueTo.Kill(true);
        }
    }
}
