/*
 * Animates mItemTip through sprites "0001" to "0004", one every 0.2 real seconds, then wraps.
 * Starting mFrame at 0.2 shows the first sprite at once.
 */
using UnityEngine;

public class AttributeItemTip : MonoBehaviour
{
    public UISprite mItemTip;
    float mFrame = 0.2f;
    int mItemTipFrame = 1;

    void Update()
    {
        mFrame += Time.deltaTime / Time.timeScale;
        if (mFrame >= 0.2f)
        {
            mItemTip.spriteName = "000" + mItemTipFrame;
            mFrame = 0f;
            mItemTipFrame++;
            mItemTipFrame = mItemTipFrame >= 5 ? 1 : mItemTipFrame;
        }
    }
}
