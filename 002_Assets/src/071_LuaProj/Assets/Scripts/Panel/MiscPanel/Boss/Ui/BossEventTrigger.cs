/*
 * Forwards the click, press and release messages that NGUI sends to this object to three optional
 * Action<int> callbacks, passing ID so one handler can tell many triggers apart; a null callback
 * is skipped.
 */
using UnityEngine;
using System;

public class BossEventTrigger : MonoBehaviour
{
    public int ID;
    public Action<int> onPress;
    public Action<int> onClick;
    public Action<int> onRelease;

    bool isPress = false;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(ID);
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (onPress != null)
            {
                onPress(ID);
            }
        }
        else
        {
            if (!pressed)
            {
                if (onRelease != null)
                {
                    onRelease(ID);
                }
            }
        }
    }
}
