/*
 * Forwards a click on this icon, with its number label, to the handler set through SetPageClick.
 */
using UnityEngine;

public class PageIcon : MonoBehaviour
{
    public UILabel index;
    private PageClick _pClick;

    public PageIcon()
    {
    }

    public void PageClick()
    {
        this._pClick.OnPageClick(this.index);
    }

    public void SetPageClick(PageClick click)
    {
        this._pClick = click;
    }
}
