using UnityEngine;

/// <summary>The boss list item's drag area (a scroll view's drag on the item).</summary>
public class BossDrag : UIDragScrollView
{
}
