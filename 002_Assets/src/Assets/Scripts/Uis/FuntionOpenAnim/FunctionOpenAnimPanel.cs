/*
 * Fills a progress bar over m_loadingTime, then runs a callback and closes the panel. Init gets an
 * OpenAnimParam, picks a background sprite for one of four function keys, shows the bar and starts
 * the Loading coroutine. Loading advances the bar each frame until the time is used up, invokes
 * the callback and asks UIManager to close the panel. OnDestroy clears DisplayMap.mIsFreezing.
 */
using System.Collections;
using UnityEngine;

public class FunctionOpenAnimPanel : CustomBehavior
{
    public GameObject m_normalLoading;
    public UIProgressBar m_progressBar;
    public UISprite m_progressBarBg;
    public Transform m_progressBarThumb;

    public float m_loadingTime;

    public override void Init(object param)
    {
        base.Init(param);

        // A param of any other type leaves the bar hidden and starts no coroutine.
        if (param is OpenAnimParam)
        {
            OpenAnimParam openAnimParam = param as OpenAnimParam;
            switch (openAnimParam.function)
            {
                case "神将":
                    m_progressBarBg.spriteName = "fun_shenjiang"; 
                    m_normalLoading.gameObject.SetActive(true);
                    StartCoroutine(Loading(m_loadingTime, openAnimParam.callback));
                    break;

                case "翅膀":
                    m_progressBarBg.spriteName = "fun_chibang";
                    m_normalLoading.gameObject.SetActive(true);
                    StartCoroutine(Loading(m_loadingTime, openAnimParam.callback));       
                    break;

                case "神器":
                    m_progressBarBg.spriteName = "fun_shenqi";
                    m_normalLoading.gameObject.SetActive(true);
                    StartCoroutine(Loading(m_loadingTime, openAnimParam.callback));
                    break;

                case "坐骑":
                    m_progressBarBg.spriteName = "fun_zuoqi";
                    m_normalLoading.gameObject.SetActive(true);
                    StartCoroutine(Loading(m_loadingTime, openAnimParam.callback));
                    break;

                // An unrecognised key starts no coroutine, so nothing in this class closes the
                // panel.
                default: break;
            }
           
        }
    }

    IEnumerator Loading(float time, AnimCallback callback)
    {
        var addup = 0f;
        while (true)
        {
            // This check comes before the division, so a time of zero or less exits at once and
            // the callback runs on the first frame.
            if (addup >= time)
                break;

            addup += Time.deltaTime * Time.timeScale;
            var process = addup / time;
            m_progressBar.value = process;
            // The thumb's x position follows the fraction across 256 units. For example, time 2
            // and addup 1 give a value of 0.5 and x 128.
            m_progressBarThumb.localPosition = new Vector3(256f * process, 0f);
            yield return null;
        }

        // The callback runs before the panel is closed.
        if (callback != null)
            callback();

        UIManager.GetInstance().Close("functionopenanimpanel");
    }

    private void OnDestroy()
    {
        // The flag is reset whenever the panel is destroyed, whatever closed it.
        DisplayMap.mIsFreezing = false;
    }
}

public class OpenAnimParam
{
    public string function;
    public AnimCallback callback;

    public OpenAnimParam(string function, AnimCallback callback)
    {
        this.function = function;
        this.callback = callback;
    }
}
