/*
 * Shows a number popup for a change in a value and then removes it. Init resets the popup, writes
 * the difference into Label2, and moves the object over 0.2 s to a point offset from
 * Global.mRTAnchor. When that move ends, the effect object is switched on. Meanwhile AlphaDown
 * waits 1.5 s, fades the panel out and destroys the GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PowerAnimation : MonoBehaviour
{
    public UIPanel mMyPanel;
    public GameObject mEffect;
    public UILabel Label2;


    private int mOldAllce;
    private int mNewAllce;

    private int mDifference;
    private int mChangeDif = 1;

    public void Init(int oldAllce, int newAllce)
    {
        // ReSetAll stops any fade still running from an earlier Init, so an old AlphaDown cannot
        // destroy the object while it shows the new value. It also puts the panel alpha back to 1.
        ReSetAll();
        mOldAllce = oldAllce;
        mNewAllce = newAllce;
        mDifference = mNewAllce - oldAllce;
        Label2.text = mDifference.ToString();

        // The end point mirrors the anchor's x and shifts it. For an anchor at (500, 300) the
        // target is (-120, 110, 0).
        Vector3 mEndPos = new Vector3(-Global.mRTAnchor.transform.localPosition.x + 380, Global.mRTAnchor.transform.localPosition.y - 190, 0);
        Tweener mBoosCrit = transform.DOLocalMove(mEndPos, 0.2f);
        mBoosCrit.SetEase(Ease.Linear);

        mBoosCrit.OnComplete(ShowEffect);
        StartCoroutine(AlphaDown());
    }
    private void ShowEffect()
    {
        mEffect.SetActive(true);
    }
    void UpAnim()
    {
        mOldAllce = mOldAllce + mChangeDif;
        if (mOldAllce > mNewAllce)
        {
            CancelInvoke("UpAnim");
            mOldAllce = mNewAllce;

            CancelInvoke("AlphaDown");
            InvokeRepeating("AlphaDown", 1, 0.01f);

        }
        Label2.text = Mathf.Abs(mDifference).ToString();

    }

    void DownAnim()
    {
        mOldAllce = mOldAllce - mChangeDif;
        if (mOldAllce < mNewAllce)
        {
            CancelInvoke("DownAnim");
            mOldAllce = mNewAllce;

            CancelInvoke("AlphaDown");
            InvokeRepeating("AlphaDown", 1, 0.01f);

        }
        Label2.text = "-" + Mathf.Abs(mDifference);
    }

    /// <summary>
    /// Each frame takes 0.1 off the alpha, so the fade from 1 reaches 0 in about ten frames. The
    /// check inside the loop clamps alpha to 0 and destroys the GameObject in that same frame.
    /// </summary>
    IEnumerator AlphaDown()
    {
        yield return new WaitForSeconds(1.5f);
        while (mMyPanel.alpha > 0)
        {

            mMyPanel.alpha -= 0.1f;
            if (mMyPanel.alpha <= 0)
            {
                mMyPanel.alpha = 0;
                Destroy(gameObject);
            }
            yield return null;
        }
    }

    void SetPos()
    {

    }

    void ReSetAll()
    {
        StopAllCoroutines();
        mOldAllce = mNewAllce = mDifference = 0;
        Label2.text = string.Empty;
        mMyPanel.alpha = 1;
    }
}
