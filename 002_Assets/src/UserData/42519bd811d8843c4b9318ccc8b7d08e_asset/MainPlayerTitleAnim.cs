/*
 * Animates a main-player title: Update loops five sprite frames, and the fade methods show or hide
 * it through alpha. FadeIn fades it in and cancels any pending hide. FadeOut starts a ten-second
 * wait, after which it fades out and deactivates. Coroutines are started and stopped by name, so a
 * new fade replaces the running one.
 */
using UnityEngine;
using System.Collections;

public class MainPlayerTitleAnim : MonoBehaviour {

    public tk2dSprite mMainTitle;

    /// <summary>
    /// True while the ten-second hide countdown runs; it keeps FadeOut from starting a second
    /// countdown.
    /// </summary>
    bool mMainTitleCD = false;

    /// <summary>
    /// Target state read by FadeHander each frame: true fades in, false fades out.
    /// </summary>
    bool mStatusIn = false;

    float mTitleTime =0;

    int mTitleID = 0;

    private const float NUM = 0.1f;


    public void FadeIn()
    {
        if(!mStatusIn)
        {
            mStatusIn = true;
            if(! gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            StopCoroutine("FadeHander");
            StartCoroutine("FadeHander", true);
            
        }
        if (mMainTitleCD)
        {
            StopCoroutine("TitleCDHander");
            mMainTitleCD = false;
        }
            
    }

    public void FadeOut()
    {
        if(!mMainTitleCD && mStatusIn)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            StartCoroutine("TitleCDHander");
        }
        
    }

    /// <summary>
    /// Moves alpha by NUM per frame until it reaches 1 or 0, so a full fade takes about ten frames.
    /// Reaching 0 also deactivates the object. The parameter is unused; direction comes from
    /// mStatusIn.
    /// </summary>
    IEnumerator FadeHander(bool In)
    {
        bool Fadeing = true;
        while(Fadeing)
        {
            if(mStatusIn)
            {
                if(mMainTitle.color.a >= 1)
                {
                    Fadeing = false;
                }
                else
                {
                    mMainTitle.color += new Color(0, 0, 0, NUM);
                }
            }
            else
            {
                if(mMainTitle.color.a <= 0)
                {
                    if (gameObject.activeSelf)
                    {
                        gameObject.SetActive(false);
                    }
                    Fadeing = false;
                }
                else
                {
                    mMainTitle.color -= new Color(0, 0, 0, NUM);
                }
            }
            yield return false;
        }
        yield return false;

    }

    IEnumerator TitleCDHander()
    {
        mMainTitleCD = true;
        yield return new WaitForSeconds(10);
        mMainTitleCD = false;
        mStatusIn = false;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        StopCoroutine("FadeHander");
        StartCoroutine("FadeHander", false);
    }

    void Update()
    {
        // Dividing by timeScale makes the frame rate follow real time rather than game speed.
        mTitleTime += Time.deltaTime / Time.timeScale;
        if(mTitleTime >= 0.08f)
        {
            mTitleTime = 0;
            // Cycles sprite names "00010000" through "00010004", one frame every 0.08 seconds.
            mMainTitle.SetSprite("0001000" + mTitleID);
            mTitleID++;
            if (mTitleID > 4)
            {
                mTitleID = 0;
            }
        }
    }
}
