// Stand-in for the NGUI plug-in: panels and draw calls keep their clipping and depth; nothing is drawn.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : MonoBehaviour
{
    public enum RenderQueue { Automatic, StartAt, Explicit }

    public float alpha = 1f;
    public int depth;
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
    public Vector2 clipSoftness;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public int startingRenderQueue = 3000;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int sortingOrder;

    public float width { get { return baseClipRegion.z; } }
    public float height { get { return baseClipRegion.w; } }
    public bool IsVisible(UIWidget w) { return w != null && w.gameObject.activeInHierarchy; }
    /// <summary>
    /// Always true here; NGUI tests the point against the panel's clipped area.
    /// </summary>
    public bool IsVisible(Vector3 worldPos) { return true; }
}
