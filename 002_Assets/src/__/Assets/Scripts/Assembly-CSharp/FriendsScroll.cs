/*
 * Sets up the UIScrollBar on this GameObject at Start with a fixed bar size; ReSetBarValue moves
 * its value back to 0.
 */
using UnityEngine;

public class FriendsScroll : MonoBehaviour
{
    private UIScrollBar Scroll;

    public FriendsScroll()
    {
    }

    public void ReSetBarValue()
    {
        if (this.Scroll != null)
        {
            this.Scroll.value = 0f;
        }
    }

    private void Start()
    {
        this.Scroll = base.GetComponent<UIScrollBar>();
        this.Scroll.barSize = 0.14286f;
        this.Scroll.Velvovan_IsChange = true;
        this.Scroll.foregroundWidget.transform.localScale = Vector3.one;
    }
}
