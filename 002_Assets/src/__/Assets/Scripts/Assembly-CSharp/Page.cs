/*
 * Lays items out in pages of five. AddChild puts each item into the current page's grid. When that
 * grid is full or none exists, NewPage creates another group page under pageParents and a numbered
 * PageIcon. Clicking an icon centers the matching page, and centering fires beforeCenter, which
 * highlights that page's icon.
 */
using System;
using UnityEngine;

public class Page : MonoBehaviour, PageClick
{
    private UIGrid _currentPageGrid;
    private int _pageCount;
    public const int GROUP_COUNT = 5;
    public GameObject pageParents;
    public GameObject groupPref;
    public GameObject iconPref;
    public UIGrid scrollIconGrid;

    public Page()
    {
    }

    /// <summary>
    /// Example: the sixth item finds five children in the first page, so it goes into a new second
    /// page, which also gets icon "2".
    /// </summary>
    public void AddChild(GameObject go)
    {
        this.GroupChildrenOutBound();
        go.transform.parent = this._currentPageGrid.transform;
        go.transform.localScale = Vector3.one;
        this._currentPageGrid.GetComponent<UIGrid>().Reposition();
    }

    public void ChangePageIcon()
    {
        UICenterOnChild component = this.pageParents.GetComponent<UICenterOnChild>();
        GameObject centered = component.centeredObject;
        int index = this.GetIndexOfPage(centered);
        this.ShowScrollIcon(index, this._pageCount);
    }

    /// <summary>
    /// Forgets the current grid and resets the count, so the next AddChild opens a page whose icon
    /// reads 1.
    /// </summary>
    public void Clear()
    {
        this._pageCount = 0;
        this.ClearIcon();
        this._currentPageGrid = null;
    }

    /// <summary>
    /// DestroyChildren is deferred, so DetachChildren takes the icons off the grid now, and
    /// ShowScrollIcon and later Repositions no longer see them.
    /// </summary>
    private void ClearIcon()
    {
        NGUITools.DestroyChildren(this.scrollIconGrid.transform);
        this.scrollIconGrid.transform.DetachChildren();
    }

    /// <summary>
    /// Returns a 0-based position, or -1 when the object is not a page; GetPageByIndex instead
    /// counts from 1, matching the icon labels.
    /// </summary>
    private int GetIndexOfPage(GameObject centered)
    {
        int num = 0;
        foreach (Transform transform in this.pageParents.transform)
        {
            if (transform.gameObject == centered)
            {
                return num;
            }
            num++;
        }
        return -1;
    }

    private GameObject GetPageByIndex(int clickpage)
    {
        int num = 1;
        foreach (Transform transform in this.pageParents.transform)
        {
            if (num == clickpage)
            {
                return transform.gameObject;
            }
            num++;
        }
        return null;
    }

    public void GroupChildrenOutBound()
    {
        // The literal 5 here is the page size, the same value as GROUP_COUNT.
        if ((this._currentPageGrid == null) || (this._currentPageGrid.transform.childCount >= 5))
        {
            this.NewPage();
        }
    }

    private void AddIcon()
    {
        // NewPage has already incremented _pageCount, so the first icon's label reads 1.
        GameObject obj2 = (GameObject) UnityEngine.Object.Instantiate(this.iconPref, Vector3.one, Quaternion.identity);
        obj2.transform.parent = this.scrollIconGrid.transform;
        obj2.transform.localScale = Vector3.one;
        PageIcon component = obj2.GetComponent<PageIcon>();
        component.SetPageClick(this);
        component.index.text = this._pageCount.ToString();
        this.scrollIconGrid.GetComponent<UIGrid>().Reposition();
    }

    public void NewPage()
    {
        GameObject obj2 = (GameObject) UnityEngine.Object.Instantiate(this.groupPref, Vector3.one, Quaternion.identity);
        this._currentPageGrid = obj2.GetComponent<GroupPage>().GetGrid().GetComponent<UIGrid>();
        obj2.transform.parent = this.pageParents.transform;
        obj2.transform.localScale = Vector3.one;
        this.pageParents.GetComponent<UIGrid>().Reposition();
        this._pageCount++;
        this.AddIcon();
    }

    /// <summary>
    /// A label that does not parse as an int, or a number with no matching page, is ignored. Label
    /// "2" centers the second child of pageParents.
    /// </summary>
    public void OnPageClick(UILabel label)
    {
        int result = 0;
        if (int.TryParse(label.text, out result))
        {
            GameObject pageByIndex = this.GetPageByIndex(result);
            UICenterOnChild component = this.pageParents.GetComponent<UICenterOnChild>();
            if (pageByIndex != null)
            {
                component.CenterOn(pageByIndex.transform);
            }
        }
    }

    public void registBeforeCenter()
    {
        UICenterOnChild component = this.pageParents.GetComponent<UICenterOnChild>();
        component.beforeCenter += new UICenterOnChild.BeforeCenterEventHandle(this.ChangePageIcon);
    }

    public void SetPageLen(int len)
    {
    }

    /// <summary>
    /// A -1 index from GetIndexOfPage falls back to the first icon. No icon is highlighted while
    /// the current page's grid is empty.
    /// </summary>
    private void ShowScrollIcon(int page, int _pageCount)
    {
        int num = 0;
        if (page == -1)
        {
            page = 0;
        }
        foreach (Transform transform in this.scrollIconGrid.transform)
        {
            if ((num == page) && (this._currentPageGrid.transform.childCount > 0))
            {
                transform.GetComponent<UISprite>().spriteName = "quan_l";
            }
            else
            {
                transform.GetComponent<UISprite>().spriteName = "quan_a";
            }
            num++;
        }
    }

    /// <summary>
    /// Registers ChangePageIcon on the centering component once, at startup.
    /// </summary>
    private void Start()
    {
        this.registBeforeCenter();
    }
}
