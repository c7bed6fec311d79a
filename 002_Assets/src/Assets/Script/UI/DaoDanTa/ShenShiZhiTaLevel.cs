/*
 * Places a level label 200 units below its anchor's height when it starts. MoveOver lowers the
 * label's alpha by 0.2 each frame until it is 0.2 or less, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ShenShiZhiTaLevel : MonoBehaviour
{
    public Transform Anchor;
    public UILabel _Label;

    void Start()
    {
        float mStartHeight = Anchor.localPosition.y;
        transform.localPosition = new Vector3(0, mStartHeight - 200, 0);
    }

    public void MoveOver()
    {
        StartCoroutine(FadeOut());
    }
    IEnumerator FadeOut()
    {
        while (true)
        {
            _Label.alpha -= 0.2f;
            if (_Label.alpha <= 0.2f)
            {
                break;
            }
            yield return false;
        }
        Object.Destroy(gameObject);
        yield return false;
    }
}
