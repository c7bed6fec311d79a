/*
 * Plays a single flash on a quad. PlayEffect activates the object and resets alpha to 0. Update
 * then raises the _MainColor alpha in 0.1 steps and lowers it again, deactivating the object when
 * the pass ends. mCount holds the remaining passes and is set to 1 on each call.
 */
using UnityEngine;

public class TabEffect : MonoBehaviour
{
    private enum EffectStatus
    {
        FadeIn,
        FadeOut
    }

    private EffectStatus mEffectStatus;
    public GameObject childQuad;
    private Material effectMateral;
    private Color startColor;
    private int mCount = 0;
    private Transform mMyTransform = null;
    private float mFadeInTime = 0;
    private float mFadeOutTime = 0;
    private float mFadeOutSp = 0.03f;
    private float mFadeInSp = 0.01f;
    private float mFadeInSize = 0.1f;

    void Awake()
    {
        // .material gives the renderer its own material copy, so the color changes do not reach
        // other quads.
        effectMateral = childQuad.GetComponent<Renderer>().material;
    }
    public void PlayEffect()
    {
        gameObject.SetActive(true);

        if (mMyTransform == null)
        {
            mMyTransform = transform;
        }
        mFadeInTime = 0;
        mFadeOutTime = 0;
        startColor = new Color(1f,1f,1f,0f);
        effectMateral.SetColor("_MainColor", startColor);
        mMyTransform.localScale = new Vector3(117, 117, 1);

        // Restarting during a fade-out begins again with the fade-in.
        if (mEffectStatus == EffectStatus.FadeOut)
        {
            mEffectStatus = EffectStatus.FadeIn;
        }

        mCount = 1;
    }
    void Update()
    {
        if (mCount <= 0)
        {
            return;
        }
        switch (mEffectStatus)
        {
            case EffectStatus.FadeIn:
                // Dividing by timeScale turns scaled delta time back into real time. The timer
                // resets on each step, so alpha changes by at most 0.1 per frame. A fade-in takes
                // about ten steps at 0.01 s intervals, and a fade-out about ten at 0.03 s.
                mFadeInTime += Time.deltaTime / (Time.timeScale);
                if (mFadeInTime > mFadeInSp)
                {
                    mFadeInTime = 0;
                    startColor += new Color(0f, 0f, 0f, mFadeInSize);
                    if (startColor.a >= 1f)
                    {
                        effectMateral.SetColor("_MainColor", Color.white);
                        mEffectStatus = EffectStatus.FadeOut;
                    }
                    else
                    {
                        effectMateral.SetColor("_MainColor", startColor);
                    }
                }
                break;
            case EffectStatus.FadeOut:
                mFadeOutTime += Time.deltaTime / (Time.timeScale);
                if (mFadeOutTime > mFadeOutSp)
                {
                    mFadeOutTime = 0;
                    startColor -= new Color(0f, 0f, 0f, mFadeInSize);
                    if (startColor.a <= 0f)
                    {
                        effectMateral.SetColor("_MainColor", new Color(1f, 1f, 1f, 0));
                        mEffectStatus = EffectStatus.FadeIn;
                        // After the last pass the object is hidden, and Update returns early until
                        // PlayEffect sets mCount again.
                        mCount--;
                        if (mCount <= 0)
                        {
                            gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        effectMateral.SetColor("_MainColor", startColor);
                    }
                }
                break;
            default:
                break;
        }
    }
}
