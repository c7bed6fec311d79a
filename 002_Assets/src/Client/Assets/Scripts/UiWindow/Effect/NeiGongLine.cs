using UnityEngine;
using System.Collections;

/// <summary>
/// 脚本所属Transfrom必须含有line Sprite组件才能使用
/// </summary>
public class NeiGongLine : MonoBehaviour
{
    /// <summary>
    /// Needs a child named "line" with a UISprite; Awake throws if it is missing.
    /// </summary>
    UISprite mSpriteLine;

    private float mLineSpeed = 2f;

    void Awake()
    {
        mSpriteLine = transform.Find("line").GetComponent<UISprite>();
    }

    /// <summary>
    /// 默认 lineSprite 为 无效 
    /// </summary>
    public void SetDefault()
    {
        mSpriteLine.fillAmount = 0.0f;
        // Stopping by name only affects coroutines started by name, which is why SetActive(float)
        // starts it by name.
        StopCoroutine("PlayActiveAnim");
    }
    /// <summary>
    /// 高亮显示lineSprite
    /// </summary>
    public void SetActive()
    {
        mSpriteLine.fillAmount = 1.0f;
    }

    /// <summary>
    /// 高亮并动画过渡显示line 可设置过渡速度
    /// </summary>
    /// <param name="speed">值越小 过渡速度越慢默认 2 </param>
    public void SetActive(float speed)
    {
        mLineSpeed = speed;
        StartCoroutine("PlayActiveAnim");
    }

    /// <summary>
    /// Fill rises by mLineSpeed per second until it reaches 1. At the default 2, an empty line
    /// fills in about 0.5 s.
    /// </summary>
    IEnumerator PlayActiveAnim()
    {
        while (mSpriteLine.fillAmount < 1f)
        {
            mSpriteLine.fillAmount = Mathf.MoveTowards(mSpriteLine.fillAmount, 1f, mLineSpeed * Time.deltaTime);
            yield return new WaitForFixedUpdate();
        }
    }
}
