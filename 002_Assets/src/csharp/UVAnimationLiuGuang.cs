using UnityEngine;

/// <summary>A flowing-light texture animation; its render queue follows the panel it is shown in.</summary>
public class UVAnimationLiuGuang : MonoBehaviour
{
    public int RenderQune;
}
