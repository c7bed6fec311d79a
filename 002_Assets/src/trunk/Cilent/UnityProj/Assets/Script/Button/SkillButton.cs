/*
 * Turns click and double-click events on this object into SendMessage calls on target, passing Msg
 * as the argument. OnClick and OnDoubleClick only raise flags; Update then waits until more than
 * 0.2 seconds of unscaled time have built up before sending one message. A double-click wins over
 * a single click in that window, and sends the single-click message instead when openDoubleClick
 * is off. All flags and the timer are cleared after each send.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{

    public GameObject target;
    public string oneClickFunctionName;
    public string doubleClickFunctionName;
    public bool openDoubleClick = true;
    public string Msg;
   

    private float _time;
    private bool oneClick = false;
    private bool doubleClick = false;

    private float clickTime = 0;
    void Update()
    {
        if (doubleClick || oneClick)
        {
            if (clickTime > 0.2f)
            {
                if (doubleClick)
                {
                    if (!openDoubleClick)
                    {
                        this.ClickSend();
                    }
                    else
                    {
                      this.DoubleClickSend();
                    }
                }
                else if (oneClick)
                {
                    this.ClickSend();
                }
                oneClick = false;
                doubleClick = false;
                clickTime = 0;
            }
            else
            {
                // Unscaled time keeps the wait running even when Time.timeScale is zero.
                clickTime += Time.unscaledDeltaTime;
            }
        }
    }
   
    void OnClick()
    {
        oneClick = true;
    }
    void ClickSend()
    {
        // DontRequireReceiver means a target without a method of this name is skipped without an
        // error.
        target.SendMessage(oneClickFunctionName, Msg, SendMessageOptions.DontRequireReceiver);
    }
    void OnDoubleClick()
    {
        doubleClick = true;
    }
    void DoubleClickSend()
    {
        target.SendMessage(doubleClickFunctionName, Msg, SendMessageOptions.DontRequireReceiver);
    }

}
