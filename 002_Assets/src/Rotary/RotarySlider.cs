/*
 * Turns a press and release on this widget into rotary commands. OnPress stores the screen point
 * where the press began and, on release, measures the vector to the release point. On a normal
 * button, a swipe longer than 150 pixels switches pages through the controller's SliderPanel, with
 * angle ranges that depend on RotaryContrillers.JoyDir. On the big button, a swipe longer than 40
 * pixels sends message 32891 with 501 for upward and 502 for downward swipes, then plays the tab
 * sound.
 */
using UnityEngine;
using ZalvaNo;

public class RotarySlider : MonoBehaviour
{
    /// <summary>
    /// Switches to the 40-pixel message branch instead of the 150-pixel page switch.
    /// </summary>
    public bool IsBigButton = false;

    /// <summary>
    /// Screen point of the press, kept until release.
    /// </summary>
    Vector2 startPos2;
    private void OnPress(bool isDown)
    {
        if (isDown)
        {
            Vector3 pos = Vector3.zero;
            // With several touches, the touch that just began is used; if none has phase Began,
            // pos stays zero.
            if (Input.touchCount == 1)
            {
                pos = Input.GetTouch(0).position;
            }
            else
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        pos = Input.GetTouch(i).position;
                        break;
                    }
                }
            }
            startPos2 = new Vector2(pos.x, pos.y);
        }
        else if (Input.touchCount > 0)
        {
            Vector3 pos = Vector3.zero;
            if (Input.touchCount == 1)
            {
                pos = Input.GetTouch(0).position;
            }
            else
            {
                // The touch whose phase is Ended gives the release point.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        pos = Input.GetTouch(i).position;
                        break;
                    }
                }
            }
            Vector2 ss = new Vector2(pos.x, pos.y) - startPos2;
            if (ss.magnitude > 150f && !IsBigButton)
            {
                // Converts atan2 radians to degrees folded into 0-360. For example, a swipe of
                // (-200, -10) gives about -177, then 183, which on the left side selects page 1.
                float angle = Mathf.Atan2(ss.y, ss.x) * 360 / (2 * Mathf.PI);
                angle = (angle + 360) % 360;

                // Left side: angles 0-90 go to page 0 and 180-270 to page 1; the right side uses
                // the mirrored ranges 90-180 and 270-360. Swipes at other angles change nothing.
                if (RotaryContrillers.JoyDir == RotaryContrillers.Dir.Left)
                {
                    if (angle >= 0 && angle < 90)
                    {
                        Global.uiMsgReceive.Rotary.SliderPanel(0,true);
                    }
                    else if (angle >= 180 && angle < 270)
                    {
                        Global.uiMsgReceive.Rotary.SliderPanel(1, true);
                    }
                }
                else if (RotaryContrillers.JoyDir == RotaryContrillers.Dir.Right)
                {
                    if (angle >= 90 && angle < 180)
                    {
                        Global.uiMsgReceive.Rotary.SliderPanel(0, true);
                    }
                    else if (angle >= 270 && angle < 360)
                    {
                        Global.uiMsgReceive.Rotary.SliderPanel(1, true);
                    }
                }
                
            }
            else if (ss.magnitude > 40f && IsBigButton)
            {
                float angle = Mathf.Atan2(ss.y, ss.x) * 360 / (2 * Mathf.PI);
                angle = (angle + 360) % 360;

                // Both sides map alike: the upper half sends 501 and the lower half 502.
                if (RotaryContrillers.JoyDir == RotaryContrillers.Dir.Left)
                { 
                    if (angle >= 0 && angle < 180)
                    {
                        MsgDispatch.SendMsg(32891, 501);
                    }
                    else if (angle >= 180 && angle < 360)
                    {
                        MsgDispatch.SendMsg(32891, 502);
                    }
                }
                else if (RotaryContrillers.JoyDir == RotaryContrillers.Dir.Right)
                {
                    if (angle >= 0 && angle < 180)
                    {
                        MsgDispatch.SendMsg(32891, 501);
                    }
                    else if (angle >= 180 && angle < 360)
                    {
                        MsgDispatch.SendMsg(32891, 502);
                    }
                }
               
                // Plays for every swipe over 40 pixels on the big button, after the message is
                // sent.
                Global.PlayTabSound();
            }
        }
    }
}
