/*
 * Shows a task tip that fades in over 0.25 seconds, stays about 2.5 seconds once fully opaque, and
 * then deactivates itself. AFUIInit positions it from the top-right anchor and feeds the text to
 * AddTaskTips, which converts HTML-like markup into NGUI color codes. ResetTime lets callers
 * extend how long the tip is shown.
 */
using UnityEngine;
using ZalvaNo;

public class TaskTips : AFUI
{
    public UILabel TaskLabel;
    private float time = 0;

    public string Text
    {
        get;
        protected set;
    }
    public static TaskTips Instance
    {
        get;
        protected set;
    }

    public UIPanel mUIPanel;

    void Awake()
    {
        Instance = this;
    }


	
    public override void  AFUIInit(object param)
    {
        if (UIMsgReceive.instance != null && UIMsgReceive.instance.IsDie)
        {
            gameObject.layer = 12;
        }

        if (Global.mRTAnchor != null)
        {
            // Places the tip 300 units above the negated anchor y.
            gameObject.transform.localPosition = new Vector3(0, -Global.mRTAnchor.transform.localPosition.y + 300, 0);
        }
        AddTaskTips(param);
    }


    void Update()
    {
        // The timer runs only after the fade-in has driven alpha to exactly 1.
        if (mUIPanel.alpha == 1)
        {
            time += Time.deltaTime;
            if (time > 2.5f)
                CloseTaskTipStart();
        }
    }


    void AddTaskTips(object msg)
    {
        // Throws InvalidCastException if param is not a string.
        string txt = (string)msg;
        TaskLabel.text = TipStringHander(txt);
        Text = txt;

        TweenAlpha alpha = UITweener.Begin<TweenAlpha>(this.gameObject, 0.25f);
        alpha.from = 0f;
        alpha.to = 1f;
        time = 0;
    }

    public void ResetTime()
    {
        time = 0;
    }
    /// <summary>
    /// Example: &lt;font color='#ff0000'&gt;Hi&lt;/font&gt;&lt;br&gt; becomes [ff0000]Hi followed
    /// by a newline; any other '&gt; in the text also turns into ].
    /// </summary>
    string TipStringHander(string desp)
    {
        if (!string.IsNullOrEmpty(desp))
        {
            desp = desp.Replace("<br>", "\n");
            desp = desp.Replace("<br/>", "\n");
            desp = desp.Replace("</br>", string.Empty);
            desp = desp.Replace("<font color='#", "[");
            desp = desp.Replace("'>", "]");
            desp = desp.Replace("</font>", string.Empty);
        }
        return desp;
    }

    void OnDestroy()
    {
        Instance = null;
        Text = string.Empty;
    }
    #region 控制开关
    public void SetActiveState(bool state)
    {
        if (state)
        {
            mUIPanel.alpha = 0f;
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            Text = string.Empty;
            time = 0;
        }
    }
    #endregion
    #region 关闭
    private void CloseTaskTipStart(bool gc_clean = true)
    {
        SetActiveState(false);
    }
    #endregion
}
