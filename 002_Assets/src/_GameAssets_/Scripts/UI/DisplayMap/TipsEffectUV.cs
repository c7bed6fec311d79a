using UnityEngine;

/// <summary>A looping frame animation of a tip: the sprite names are mHead followed by the frame number.</summary>
public class TipsEffectUV : MonoBehaviour
{
    public string mHead = string.Empty;
    public int mEffectFrame;
    public int mFrameCount = 8;
    public float mFrameTime = 0.1f;
    private float mNext;

    void Update()
    {
        if (Time.time < mNext)
        {
            return;
        }
        mNext = Time.time + mFrameTime;
        mEffectFrame = (mEffectFrame + 1) % Mathf.Max(1, mFrameCount);
    }
}
