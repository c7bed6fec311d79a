using UnityEngine;

/// <summary>A ring of the skill wheel, behind its buttons.</summary>
public class RotaryButtonRing : MonoBehaviour
{
    public UISprite mRing;
}
