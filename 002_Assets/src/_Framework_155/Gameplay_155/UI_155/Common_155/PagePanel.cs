/*
 * Slides a content transform one viewport at a time so that it shows one page at once, and marks
 * the current page with a row of dot sprites. The page index lives in a single field, and every
 * move writes it through the CurrentIndex setter, which clamps it to the page range. Callers must
 * set the page count with SetPageCount before moving. Moves come from direct calls (SetToPage,
 * MoveNext, MovePre) or from four page messages that the component subscribes to in Awake.
 * Animated moves go through PlayAnim, which stops the running position tween and starts a new one
 * that fires onMoveEnd when it ends.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

public class PagePanel : MonoBehaviour
{
    public UIPanel m_panel;
    public Transform m_content;
    public UIGrid m_grid;
    public List<UISprite> m_points = new List<UISprite>();
    public List<EventDelegate> onMoveEnd;
    /// <summary>
    /// Picks the axis. Horizontal pages step x by minus the view width, vertical pages step y by
    /// plus the view height, and the message handlers for the other axis do nothing.
    /// </summary>
    public bool isHorizontal = true;     //是否横向翻页

    private float m_viewWidth;              //视野宽度
    private float m_viewHeight;             //视野高度
    private int m_currentIndex;            //当前index

    private int m_pageCount;                //总页数

    /// <summary>
    /// When this is set, a page message is handled only if its parameter Equals this value; when it
    /// is null, every message is handled, so several panels can share the same messages.
    /// </summary>
    public object ObjParam;

    #region property
    public int CurrentIndex
    {
        get { return m_currentIndex; }
        // Clamps to 0..m_pageCount-1; with 4 pages, setting 5 stores 3 and setting -1 stores 0.
        protected set { m_currentIndex = Mathf.Clamp(value, 0, m_pageCount - 1); }
    }

    public int PageCount
    {
        get { return m_pageCount; }
    }
    #endregion

    #region unity function
    void Awake()
    {
        //找panel
        if (m_panel == null)
        {
            m_panel = GetComponent<UIPanel>();
        }

        //计算视野大小
        if (m_panel != null)
        {
            // The view size is read only here, so a later change to the panel size does not change
            // the page step.
            m_viewWidth = m_panel.width;
            m_viewHeight = m_panel.height;
        }

        //添加事件
        MsgDispatch.AddListener((int)CommonMessage.PageMoveRight, PageRightMove);
        MsgDispatch.AddListener((int)CommonMessage.PageMoveLeft, PageLefttMove);
        MsgDispatch.AddListener((int)CommonMessage.PageMoveUp, PageMoveUp);
        MsgDispatch.AddListener((int)CommonMessage.PageMoveDown, PageMoveDown);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)CommonMessage.PageMoveRight, PageRightMove);
        MsgDispatch.RemoveListener((int)CommonMessage.PageMoveLeft, PageLefttMove);
        MsgDispatch.RemoveListener((int)CommonMessage.PageMoveUp, PageMoveUp);
        MsgDispatch.RemoveListener((int)CommonMessage.PageMoveDown, PageMoveDown);
    }
    #endregion

    #region public function
    public void SetOnlyParam(object param)
    {
        ObjParam = param;
    }

    /// <summary>
    /// SetContent数量时，必须使用该接口
    /// </summary>
    /// <param name="count"></param>
    public void SetPageCount(int count)
    {
        // The current index is not clamped again here; the new range applies on the next write
        // through CurrentIndex.
        m_pageCount = count;
        //按页数显示或隐藏点
        if (m_points.Count > 0)
        {
            for (int i = 0; i < m_points.Count; i++)
            {
                // The first count dots are shown and the rest are hidden; if count is larger than
                // the dot list, the extra pages get no dot.
                if (i < count)
                {
                    if (!m_points[i].gameObject.activeSelf)
                    {
                        m_points[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (m_points[i].gameObject.activeSelf)
                    {
                        m_points[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        if (m_grid)
        {
            // Lays the grid out again after the dots' visibility has changed.
            m_grid.Reposition();
        }
    }

    /// <summary>
    /// 强制第一页显示
    /// </summary>
    public void ResetToFirst()
    {
        SetToPage(0);
    }

    /// <summary>
    /// 移动到指定的页数
    /// </summary>
    /// <param name="index"></param>
    public void SetToPage(int index)
    {
        // Jumps straight to the page with no tween; out-of-range indexes land on the first or last
        // page.
        CurrentIndex = index;

        //内容设置
        if (isHorizontal)
        {
            // With a view width of 600 and page 2, the content x becomes -1200.
            m_content.localPosition = new Vector3(-CurrentIndex * m_viewWidth, m_content.localPosition.y);
        }
        else
        {
            m_content.localPosition = new Vector3(m_content.localPosition.x, CurrentIndex * m_viewHeight);
        }

        //点设置
        SetPoint();
    }



    #endregion

    #region private function
    /// <summary>
    /// 设置小点
    /// </summary>
    private void SetPoint()
    {
        for (int i = 0; i < m_points.Count; i++)
        {
            // The current page's dot gets "page_1" and every other dot gets "page_2".
            if (i == CurrentIndex)
            {
                m_points[i].spriteName = "page_1";
            }
            else
            {
                m_points[i].spriteName = "page_2";
            }
        }
    }


    public void MoveNext()
    {
        if (m_content != null)
        {
            // Only x and y are copied, so z is 0 in both from and to, and the comparison below
            // depends on x and y alone.
            Vector3 from = new Vector3(m_content.localPosition.x, m_content.localPosition.y);
            Vector3 to = new Vector3();
            CurrentIndex++;
            if (isHorizontal)
            {
                to = new Vector3(-CurrentIndex * m_viewWidth, m_content.localPosition.y);
            }
            else
            {
                to = new Vector3(m_content.localPosition.x, CurrentIndex * m_viewHeight);
            }

            // On the last page the clamp keeps the index, so if the content already sits there,
            // the target equals the start and no tween or dot update runs.
            if (from.Equals(to))
            {
                    return;
            }

            PlayAnim(m_content.gameObject, from, to, 0.3f);
            SetPoint();
        }
    }

    public void MovePre()
    {
        if (m_content != null)
        {
            Vector3 from = new Vector3(m_content.localPosition.x, m_content.localPosition.y);
            Vector3 to = new Vector3();
            // Same as MoveNext, but one page back; on the first page this returns early.
            CurrentIndex--;
            if (isHorizontal)
            {
                to = new Vector3(-CurrentIndex * m_viewWidth, m_content.localPosition.y);
            }
            else
            {
                to = new Vector3(m_content.localPosition.x, CurrentIndex * m_viewHeight);
            }

            if (from.Equals(to))
            {
                return;
            }

            PlayAnim(m_content.gameObject, from, to, 0.3f);
            SetPoint();
        }
    }
    /// <summary>
    /// 翻页，右移
    /// </summary>
    /// <param name="param"></param>
    private void PageRightMove(object param)
    {
        if (!isHorizontal)
            return;
        // Filters messages meant for another panel instance.
        if (ObjParam != null && !ObjParam.Equals(param))
            return;

        if (m_content != null && CurrentIndex < m_pageCount)
        {
            // Moving right shows the previous page. There is no start-equals-target check here, so
            // on the first page a tween toward the same position still starts.
            CurrentIndex--;

            Vector3 from = new Vector3(m_content.localPosition.x, m_content.localPosition.y);
            Vector3 to = new Vector3(-CurrentIndex * m_viewWidth, m_content.localPosition.y);

            PlayAnim(m_content.gameObject, from, to, 0.3f);
            SetPoint();
        }
    }

    /// <summary>
    /// 翻页，左移
    /// </summary>
    /// <param name="param"></param>
    private void PageLefttMove(object param)
    {
        if (!isHorizontal)
            return;

        if (ObjParam != null && !ObjParam.Equals(param))
            return;

        if (m_content != null && CurrentIndex < m_pageCount)
        {
            // Moving left shows the next page; the clamp stops the index at the last page.
            CurrentIndex++;

            Vector3 from = new Vector3(m_content.localPosition.x, m_content.localPosition.y);
            Vector3 to = new Vector3(-CurrentIndex * m_viewWidth, m_content.localPosition.y);

            PlayAnim(m_content.gameObject, from, to, 0.3f);
            SetPoint();
        }
    }

    /// <summary>
    /// 纵向翻页，上移
    /// </summary>
    /// <param name="param"></param>
    private void PageMoveUp(object param)
    {
        if (isHorizontal)
            return;

        if (ObjParam != null && !ObjParam.Equals(param))
            return;

        if (m_content != null && CurrentIndex < m_pageCount)
        {
            // Moving up raises the index, and the content y rises by one view height per page.
            CurrentIndex++;

            Vector3 from = new Vector3(m_content.localPosition.x, m_content.localPosition.y);
            Vector3 to = new Vector3(m_content.localPosition.x, CurrentIndex * m_viewHeight);

            PlayAnim(m_content.gameObject, from, to, 0.3f);
            SetPoint();
        }
    }

    /// <summary>
    /// 纵向翻页，下移
    /// </summary>
    /// <param name="param"></param>
    private void PageMoveDown(object param)
    {
        if (isHorizontal)
            return;
        if (ObjParam != null && !ObjParam.Equals(param))
            return;

        if (m_content != null && CurrentIndex < m_pageCount)
        {
            // Moving down lowers the index, and the content y falls by one view height.
            CurrentIndex--;


            Vector3 from = new Vector3(m_content.localPosition.x, m_content.localPosition.y);
            Vector3 to = new Vector3(m_content.localPosition.x, CurrentIndex * m_viewHeight);

            PlayAnim(m_content.gameObject, from, to, 0.3f);
            SetPoint();
        }
    }

    private void PlayAnim(GameObject obj, Vector3 from, Vector3 to, float time, float delay = 0, UITweener.Style style = UITweener.Style.Once)
    {
        try
        {
            // Disables any running position tween first, so two tweens don't fight over the same
            // transform.
            StopAnim(obj);

            // Begin sets the target and the duration; from is overwritten right after with the
            // captured start, so the tween begins exactly there.
            TweenPosition tw = TweenPosition.Begin(obj, time, to);

            tw.from = from;
            tw.to = to;
            tw.delay = delay;
            tw.style = style;
            // The onMoveEnd list itself is handed to the tween, so every finished move runs the
            // same callbacks.
            tw.onFinished = onMoveEnd;
        }
        catch
        {
        }
    }

    private void StopAnim(GameObject obj)
    {
        try
        {
            // Before the first tween the object has no TweenPosition, so this is null and the
            // exception on the next line is caught and ignored.
            TweenPosition tw = obj.GetComponent<TweenPosition>();
            tw.enabled = false;
        }
        catch
        {
        }
    }

    #endregion
}
