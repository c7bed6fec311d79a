/*
 * Fades out a floating tip label. OnCreate resets alpha to 1; after stayTime, alpha drops by real
 * frame time over fadeTime, and the label is then handed back to its FloatingTip through MoveOut.
 */
using UnityEngine;
using System.Collections;

public class TipsLabel : MonoBehaviour
{
    public UILabel m_label;
    public float speed;
    public float accelerate;
    public float stayTime;
    public float fadeTime;

    public string text
    {
        set { m_label.text = value; }
    }

    private FloatingTip controller;
    public void OnCreate(FloatingTip controller)
    {
        this.controller = controller;
        m_label.alpha = 1;
        StartCoroutine(FadeOut(stayTime, fadeTime));
    }

    public void Destroy()
    {
        StopAllCoroutines();
        controller.MoveOut(this);
    }

    IEnumerator FadeOut(float stayTime, float fadeTime)
    {
        // WaitForSeconds uses scaled time, so only the stay phase is affected by timeScale; the
        // fade below uses unscaled time.
        yield return new WaitForSeconds(stayTime);
        float fade = 0;
        while (true)
        {
            fade = Time.unscaledDeltaTime / fadeTime;
            m_label.alpha -= fade;
            if (m_label.alpha <= 0)
                break;
            yield return null;
        }
        Destroy();
    }
}
