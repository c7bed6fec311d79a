/*
 * Horizontal drags beyond 0.5 flip the VIP pages: rightward to page one, leftward to page two.
 */
using UnityEngine;

public class VipDrag : MonoBehaviour
{
    public VIP mVIP;
    private void OnDrag(Vector2 delta)
    {
        if (delta.x > 0.5) mVIP.Page1_Click();
        else if (delta.x < -0.5) mVIP.Page2_Click();
    }
}
