/*
 * Plays a frame animation or a rotation on the UITexture of its GameObject, as one piece of
 * UniversalFBTipNext's effect. StartAnim must run first: it fetches the texture, shows frame 0,
 * applies the scale for AnimType and starts playback, and Update does nothing before it. Type 1
 * spins and starts mFBStatistics.Anim2 as often as AnimCount allows; other types step frames every
 * FreshTime seconds, and type 2 starts Anim3 on reaching frame 3.
 */
using ZalvaNo;
using System.Collections.Generic;
using UnityEngine;

public class UniversalFBTipAnimTexture : MonoBehaviour
{
    public List<Texture> AllTexture = new List<Texture>();
    public int CurIndex = -1;

    public UniversalFBTipNext mFBStatistics;
    public int AnimType = 0;
    public bool Loop = false;
    public bool EndHide = false;
    public float FreshTime = 0.1f;

    public bool RePlay = false;

    private bool IsStart = false;

    private UITexture mTexture;

    void Update()
    {
        // Looping and hiding at the end exclude each other, and Loop wins.
        if(Loop)EndHide = false;
        if (mTexture != null && IsStart)
        {
            if (AnimType == 1)
            {
                // Decrements the shared AnimCount, so with its default of 1 Anim2 is started only
                // once.
                if (mFBStatistics.AnimCount > 0)
                {
                    mFBStatistics.Anim2.StartAnim();
                    mFBStatistics.AnimCount = mFBStatistics.AnimCount - 1;
                }
                // Rotates 0.5 degrees about z per frame, so the speed follows the frame rate.
                mTexture.transform.Rotate(new Vector3(0, 0, -0.5f));
            }
            else
            {
                mTime += Time.deltaTime;
                if (mTime > FreshTime)
                {
                    // The timer resets to 0 rather than keeping the overshoot.
                    mTime = 0;
                    CurIndex += 1;
                    if (AnimType == 2 && CurIndex == 3)
                    {
                        mFBStatistics.Anim3.StartAnim();
                    }
                    // Past the last frame: looping wraps to 0, EndHide stops and clears the
                    // texture, otherwise the last frame is held.
                    if (CurIndex > AllTexture.Count - 1)
                    {
                        if (Loop)
                        {
                            CurIndex = 0;
                        }
                        else
                        {
                            if (EndHide)
                            {
                                IsStart = false;
                                CurIndex = -1;
                                mTexture.mainTexture = null;
                                return;
                            }
                            CurIndex = AllTexture.Count - 1;
                        }
                    }
                    if (AllTexture[CurIndex] != null)
                    {
                        mTexture.mainTexture = AllTexture[CurIndex];
                        mTexture.MakePixelPerfect();
                    }
                    // Type 2 keeps the scale set in StartAnim; other types get theirs reapplied on
                    // each frame change.
                    if (AnimType != 2)
                    {
                        SetScale();
                    }
                }
            }
        }

        // Setting RePlay restarts a non-looping animation from frame 0; the flag is cleared either
        // way.
        if (RePlay)
        {
            RePlay = false;
            if (!Loop)
            {
                IsStart = false;
                StartAnim();
            }
        }
    }

    private float mTime;

    public void StartAnim()
    {
        mTexture = GetComponent<UITexture>();
        CurIndex = 0;
        if (AllTexture.Count > 0 && AllTexture[CurIndex] != null)
        {
            mTexture.mainTexture = AllTexture[CurIndex];
            mTexture.MakePixelPerfect();
        }
        SetScale();
        IsStart = true;
    }

    private void SetScale()
    {
        // Types 1, 2 and 3 get fixed scales of 1.5, 2.5 and 1.25; any other type keeps its current
        // scale.
        switch (AnimType)
        {
            case 1:
                mTexture.transform.localScale = new Vector3(1.5f, 1.5f, 1);

                break;
            case 2:
                mTexture.transform.localScale = new Vector3(2.5f, 2.5f, 1);

                break;
            case 3:
                mTexture.transform.localScale = new Vector3(1.25f, 1.25f ,1);

                break;
        }
    }
}
