using UnityEngine;

/// <summary>A corner anchor of the main screen (the skill wheel's, the head panel's); NGUI's anchors place it.</summary>
public class AFAnchor : MonoBehaviour
{
    /// <summary>
    /// Defaults to (0, 0) when not set in the inspector.
    /// </summary>
    public Vector2 relativeOffset;
}
