using UnityEngine;

/// <summary>Keeps a renderer's render queue just above a sprite's panel, so an effect shows over the sprite.</summary>
public class RenderQueueBySprite : MonoBehaviour
{
    public UISprite centerSprite;
    public int mRenderQueue;

    public void EditorUpdate()
    {
        UIPanel panel = centerSprite != null ? centerSprite.GetComponentInParent<UIPanel>() : null;
        if (panel != null)
        {
            mRenderQueue = panel.startingRenderQueue + centerSprite.depth + 1;
        }
    }
}
