/*
 * Shows a single help popup with a one-line title and a free-length description, and stretches its
 * background when the text runs taller than the default area. Awake records the default positions
 * of the title, text and close button. ShowHelp, through FixBox, offsets those defaults, and Close
 * restores them, so Awake must run before either is used. The popup closes from its close button
 * or when the GS2U_MSG_REPATRIATE message is dispatched.
 */
using UnityEngine;

public class PubHelp : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; if several instances wake, the last one is kept.
    /// </summary>
    public static PubHelp Instance;

    public GameObject mContent;
    public UIPanel mPanel;
    public UISprite mBG;
    public UISprite mClose;
    public UILabel mTitle;
    public UILabel mDesp;
    public UIWidget mAssistant;
    public UIScrollView mScrollView;    
    public BoxCollider m_DragArea;


    /// <summary>
    /// Description height that fits without enlarging; FixBox grows the box by whatever the text
    /// exceeds this.
    /// </summary>
    private const int DefaultTextAreaHeight = 124;


    private const int BoxDefaultHeigth = 200;

    private Vector3 m_titleDefaultPosition;
    private Vector3 m_textDefaultPosition;   
    private Vector3 m_closeDefaultPosition;
    private float Distance1 = 30;  //到关闭按钮的间距
    private float Distance2 = 80;  //到关闭按钮的间距

    #region Unity MonoBehavior API
  

    void Awake()
    {
        Instance = this;
        // WARNING: Duplicate listener bindings to the same event handler with a different parameter will cause event handler leak!!!	
        UIEventListener.Get(mClose.gameObject).onClick = CloseClickHandle;

        m_textDefaultPosition = mDesp.transform.localPosition;
        m_titleDefaultPosition = mTitle.transform.localPosition;
        m_closeDefaultPosition = mClose.transform.localPosition;

        ZalvaNo.MsgDispatch.AddListener((uint)GS2U_MsgID.GS2U_MSG_REPATRIATE, OnEnterMap);

    }
    #endregion

    private void CloseClickHandle(GameObject obj)
    {
        
            Close();
    }


    private void OnMouseEvent(System.Object param)
    {
        MOUSE_MSG msg = (MOUSE_MSG)param;
        if (msg == MOUSE_MSG.MOUSE_UP)
        {
            Close();
        }
    }


    

    public void ShowHelp(string Title = "", string Desp = "", int PanelDepth = 99, string SortintLayer = "Default",int BGWidth = 792, int BGHeight = 412,float mClosealpha = 1.0f)
    {
        mTitle.maxLineCount = 1;
        mTitle.text = Title;
        // Zero lifts the line limit on the description so it can wrap to any height, which FixBox
        // then measures.
        mDesp.maxLineCount = 0;
        mDesp.text = Desp;
        mContent.SetActive(true);



        mPanel.depth = PanelDepth;
        mPanel.transform.localScale = new Vector3(UICamera.mainCamera.orthographicSize, UICamera.mainCamera.orthographicSize, 1);
        mClose.alpha = mClosealpha;

        FixBox();
    }

    /// <summary>
    /// 目前动态调整窗口的实现只能适应窗口底板向下扩展高的情况
    /// </summary>
    private void FixBox()
    {
        int textHeight = mDesp.height;
        
        // Offsets are added to the stored defaults rather than to the current positions, so
        // repeated calls do not accumulate. Example: a text height of 200 gives offset 76, which
        // shifts the title, close button and text by +38 on y and sets the background height to
        // 276.
        if (textHeight > DefaultTextAreaHeight)
        {
            int offset = textHeight - DefaultTextAreaHeight;
            Vector3 rectify = new Vector3(0, (int)((float)offset / (float)2));

            mTitle.transform.localPosition = m_titleDefaultPosition + rectify;
            mClose.transform.localPosition = m_closeDefaultPosition + rectify;
            mDesp.transform.localPosition = m_textDefaultPosition + rectify;
            mBG.height = (BoxDefaultHeigth + offset);
        }
    }

    private void FixDragArea()
    {
       
    }

    public void Close()
    {
        mTitle.text = mDesp.text = string.Empty;
        mContent.SetActive(false);
        mTitle.transform.localPosition = m_titleDefaultPosition;
        mClose.transform.localPosition = m_closeDefaultPosition;
        mDesp.transform.localPosition = m_textDefaultPosition;
        mBG.height = BoxDefaultHeigth;
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    private void OnEnterMap(System.Object param)
    {
        Close();
    }

}
