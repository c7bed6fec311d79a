using UnityEngine;

/// <summary>A sprite's frame animation: sprite names are the prefix followed by the frame number.</summary>
public class AFFrameAnimation : MonoBehaviour
{
    public UISprite mSprite;
    public string mPrefix = string.Empty;
    public int mFrameCount = 1;
    public float mFrameTime = 0.1f;
    public bool mLoop = true;
    private int mFrame;
    private float mNext;

    void Update()
    {
        if (mSprite == null || Time.time < mNext)
        {
            return;
        }
        mNext = Time.time + mFrameTime;
        if (mFrame >= mFrameCount)
        {
            if (!mLoop)
            {
                return;
            }
            mFrame = 0;
        }
        mSprite.spriteName = mPrefix + mFrame++;
    }

    /// <summary>Shows the frames once from the first, and stops on the last.</summary>
    public void PlayOnce()
    {
        mLoop = false;
        mFrame = 0;
        mNext = 0f;
        gameObject.SetActive(true);
    }
}
