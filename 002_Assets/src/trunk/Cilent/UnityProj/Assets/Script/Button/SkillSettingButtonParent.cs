/*
 * Plays slide animations for four buttons with DOTween. PlayButtonAnimation saves the four local
 * positions and tweens each button onto the big button's position over 0.1 seconds. MoveOver
 * counts the finished tweens, and at the fourth it hides this object, puts the saved positions
 * back and calls the callback. PlayOutAnimation does the reverse: it snaps each button onto the
 * big position, tweens it back to where it was, and activates this object.
 */
using UnityEngine;
using DG.Tweening;

public class SkillSettingButtonParent : MonoBehaviour {

    public Transform up;
    public Transform left;
    public Transform down;
    public Transform right;
    public Transform big;

    /// <summary>
    /// Counts finished slide-in tweens; PlayButtonAnimation resets it, and MoveOver acts when it
    /// reaches exactly 4.
    /// </summary>
    int countFinished;

    Vector3 saveUpPos;
    Vector3 saveLeftPos;
    Vector3 saveDownPos;
    Vector3 saveRightPos;

    const float slideTime = 0.1f;

    public delegate void MoveOverCallBack();

    MoveOverCallBack callback;

    public void PlayButtonAnimation(MoveOverCallBack callback)
    {
        this.callback = callback;
        countFinished = 0;
        DoSlide();
    }

    public void PlayOutAnimation()
    {
        DoSlideOut();
    }

    void DoSlide()
    {
        saveUpPos = up.localPosition;
        saveLeftPos = left.localPosition;
        saveDownPos = down.localPosition;
        saveRightPos = right.localPosition;
        SlideButton(up, "up");
        SlideButton(left, "left");
        SlideButton(down, "down");
        SlideButton(right, "right");
    }

    void DoSlideOut()
    {
        saveUpPos = up.localPosition;
        saveLeftPos = left.localPosition;
        saveDownPos = down.localPosition;
        saveRightPos = right.localPosition;
        SliderButtonOutImpl(up);
        SliderButtonOutImpl(left);
        SliderButtonOutImpl(down);
        SliderButtonOutImpl(right);
		this.gameObject.SetActive (true);
    }

    void SlideButton(Transform target, string direction)
    {
        // Every button goes to the same point, the big button's local position.
        SliderButtonImpl(target, big.localPosition);
    }

    void SliderButtonImpl(Transform target, Vector3 targetPos)
    {
        Tweener tween = target.transform.DOLocalMove(targetPos, slideTime);
        tween.SetEase(Ease.Linear);
        tween.OnComplete(MoveOver);
    }

    void SliderButtonOutImpl(Transform target)
    {
        // The current spot is kept as the destination before the button is snapped onto the big
        // position.
        Vector3 targetPos = target.localPosition;
        target.localPosition = big.localPosition;
        Tweener tween = target.transform.DOLocalMove(targetPos, slideTime);
        tween.SetEase(Ease.Linear);
        tween.OnComplete(MoveOutOver);
    }

    void MoveOutOver()
    {
        
    }

    void MoveOver()
    {
        countFinished++;
        if (countFinished == 4)
        {
            this.gameObject.SetActive(false);
            // Restoring the spread-out positions gives the next slide-out its destinations, since
            // DoSlideOut tweens back to whatever positions it finds.
            up.localPosition = saveUpPos;
            left.localPosition = saveLeftPos;
            down.localPosition = saveDownPos;
            right.localPosition = saveRightPos;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
