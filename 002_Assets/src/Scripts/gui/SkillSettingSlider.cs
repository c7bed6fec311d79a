/*
 * Detects swipes on a hot area of the wheel page. On press it records the start touch, and on
 * release it measures the vector to the ending touch. For swipes longer than 30 pixels pointing
 * between 0 and 90 or between 180 and 270 degrees, it calls page.OnSlider.
 */
using UnityEngine;

//技能设置轮盘上的滑动热区
public class SkillSettingSlider : MonoBehaviour
{

    private Vector2 startPos2;
    public SkillSettingPage page = null;

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            Vector3 sTouch = Vector3.zero;
            // With several touches, the one that began this frame is used; if none did, the start
            // stays at the origin.
            if (Input.touchCount == 1)
            {
                sTouch = Input.GetTouch(0).position;
            }
            else
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        sTouch = Input.GetTouch(i).position;
                        break;
                    }
                }
            }
            startPos2 = new Vector2(sTouch.x, sTouch.y);
        }
        else
        {
            // Release is handled only while Input still reports a touch, so mouse input without
            // touches does nothing here.
            if (Input.touchCount > 0)
            {
                Vector3 sTouch = Vector3.zero;
                if (Input.touchCount == 1)
                {
                    sTouch = Input.GetTouch(0).position;
                }
                else
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Ended)
                        {
                            sTouch = Input.GetTouch(i).position;
                            break;
                        }
                    }
                }
                float x = sTouch.x;
                float y = sTouch.y;
                Vector2 toV = new Vector2(x, y) - startPos2;
                if (toV.magnitude > 30)
                {
                    // Angle in degrees, wrapped to 0 to 360. For example, a move of (-40, -40)
                    // gives -135 and then 225, which falls in the 180 to 270 band.
                    float angle = Mathf.Atan2(toV.y, toV.x) * 360 / (2 * Mathf.PI);
                    angle = (angle + 360) % 360;

                    if (angle >= 0 && angle < 90)
                    {
                        page.OnSlider();
                    }
                    else if (angle >= 180 && angle < 270)
                    {
                        page.OnSlider();
                    }
                }
            }
        }
    }
}
