/*
 * Shows activity tips one at a time in a panel. Each tip stays fully visible for AliveTime seconds
 * and then fades over disappearTime seconds. After the fade, the next queued message is shown; if
 * none is queued, the panel hides, resets, and dispatches a message carrying the gc_clean flag.
 */
using UnityEngine;
using System.Collections;

public class ActivityTips : MonoBehaviour {

	public UIPanel panel;
	public UILabel label;
	public UISprite bg0;
	public UISprite bg1;
	float time = 0;
    public float AliveTime;
	System.Collections.Generic.Queue<string> messages = null;

    public float disappearTime = 0.5f;

	void Start () {
        OnInit();
	}

    void OnInit()
    {
        messages = new System.Collections.Generic.Queue<string>();
        panel.transform.localPosition = new Vector3(0,210,0);
        panel.alpha = 1;
        time = 0;
    }

	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if(time > AliveTime) {
			// Alpha falls by 1/disappearTime per second, so with the default 0.5 it drops from 1
			// to 0 in half a second.
			panel.alpha -= 1.0f/disappearTime*Time.deltaTime;
			if(time > AliveTime + disappearTime) {
				// The panel must be shown first through ShowAcitivityTips or time resets;
				// otherwise the fade-and-dequeue check repeats every frame after expiry.
				if (messages.Count > 0) {
					panel.alpha = 1;
					ShowAcitivityTips(messages.Dequeue());
				} else {
					CloseActivity();
				}
			}
		}
	}

    /// <summary>
    /// isFirst replaces the visible text immediately and restarts the timer, while other messages
    /// wait in the queue.
    /// </summary>
    public void AddAcitivityTips(string msg, bool isFirst = false)
    {
        if (isFirst)
        {
            ShowAcitivityTips(msg);
        }
        else
        {
            messages.Enqueue(msg);
        }
    }

	public void ShowAcitivityTips(string msg){
        time = 0;
        label.fontSize = 24;
        label.text = TipStringFilter(msg);
        // A height above 40 means the text wrapped, so it is left-aligned at a smaller size and
        // the backgrounds grow by height minus 28; a height of 60 gives backgrounds of 88.
        if (label.height > 40)
        {
            label.alignment = NGUIText.Alignment.Left;
            label.fontSize = 20;
            int temp = label.height - 28;
            bg0.height = 56 + temp;
            bg1.height = 56 + temp;
        }
        else
        {
            label.alignment = NGUIText.Alignment.Center;
            bg0.height = 56;
            bg1.height = 56;
        }
      
	}

    public void CloseActivity(bool gc_clean = true)
    {
        gameObject.SetActive(false);
        OnInit();
        ZalvaNo.MsgDispatch.SendMsg(32829, gc_clean, false);
    }

    /// <summary>
    /// Turns HTML-style line breaks and font colors into NGUI markup inside a default color, so
    /// "&lt;font color='#ff0000'&gt;A&lt;/font&gt;" becomes "[f9ee1c][ff0000]A[-][-]".
    /// </summary>
    string TipStringFilter(string desp)
    {
        if (string.IsNullOrEmpty(desp))
        {
            return "[f9ee1c]" + desp + "[-]";
        }
        desp = desp.Replace("<br>", "\n");
        desp = desp.Replace("</br>", string.Empty);
        desp = desp.Replace("<font color='#", "[");
        desp = desp.Replace("'>", "]");
        desp = desp.Replace("' >", "]");
        desp = desp.Replace("</font>", "[-]");

        return "[f9ee1c]" + desp + "[-]";

    }
}
