/*
 * On Start, gives the attached scroll bar a fixed bar size and foreground scale; ReSetBarValue
 * moves it back to value 0.
 */
using UnityEngine;

public class GuildScroll : MonoBehaviour
{
    UIScrollBar Scroll;

    void Start()
    {
        Scroll = GetComponent<UIScrollBar>();
        Scroll.barSize = 0.1591f;
        Scroll.Velvovan_IsChange = true;
        Scroll.foregroundWidget.transform.localScale = Vector3.one;
    }

    public void ReSetBarValue()
    {
        Scroll.value = 0;
    }

}
