using UnityEngine;

/// <summary>Keeps a renderer's render queue just above a sprite's panel, so an effect shows over the sprite.</summary>
public class RenderQueueBySprite : MonoBehaviour
{
    public UISprite mSprite;
    public int mRenderQueue;

    public void EditorUpdate()
    {
        UIPanel panel = mSprite != null ? mSprite.GetComponentInParent<UIPanel>() : null;
        if (panel != null)
        {
            mRenderQueue = panel.startingRenderQueue + mSprite.depth + 1;
        }
    }
}
