/*
 * Animates the HUD experience bar toward the main character's experience ratio and writes a
 * current/next tip with the percent. An experience-update message sets the target percent. If no
 * animation runs and the object is active, a coroutine steps the shown percent one per frame until
 * it matches, wrapping past 100 to 0 when the target is lower. A screen-adjust message rescales
 * the bar by the anchor span.
 */
using UnityEngine;
using System.Text;
using ZalvaNo;

/// <summary>
/// 经验管理
/// </summary>
public class ExpController : MonoBehaviour
{
    private const int MSG_ADJUST_SCREEN = 32794;

    private const int MSG_UPDATE_EXP = 16147;

    private const float DESIGN_SCREEN_WIDTH = 1280f;

    private const int MAX_EXP_PERCENT = 100;

    // 起始位置
    public Transform leftAnchor;

    // 结束位置
    public Transform rightAnchor;

    // 经验条
    public Transform expTransform;
    // 经验提示
    public UILabel tip;

    private bool isGrowing = false;

    private int nowExp = 0;

    private int targetInt = 0;

    private float targetInter = 0;

    private StringBuilder builder = new StringBuilder();

    private void Awake()
    {
        MsgDispatch.AddListener(MSG_ADJUST_SCREEN, AdjustScreen);

        MsgDispatch.AddListener(MSG_UPDATE_EXP, UpdateExperience);
    }

    private void OnDisable()
    {
        // Deactivating the object stops its coroutines, so the flag is cleared or later updates
        // would be ignored.
        isGrowing = false;
    }

    private void OnDestroy()
    {
        MsgDispatch.RemoveListener(MSG_ADJUST_SCREEN, AdjustScreen);

        MsgDispatch.RemoveListener(MSG_UPDATE_EXP, UpdateExperience);
    }

    private void AdjustScreen(object param)
    {
        float sourceWidth = rightAnchor.localPosition.x - leftAnchor.localPosition.x;

        // Example: anchors at -800 and 800 give 1600 / 1280 = 1.25.
        float barScaleX = sourceWidth / DESIGN_SCREEN_WIDTH;

        transform.localScale = new Vector3(barScaleX, 1, 1);
    }

    private void UpdateExperience(object param = null)
    {
        // A zero requirement would divide by zero, so the bar is left unchanged.
        if (Global.mInterClient.mMainCharacter.mExperienceNext == 0) { return; }

        float target = Global.mInterClient.mMainCharacter.mExperience / (float)Global.mInterClient.mMainCharacter.mExperienceNext;

        if (target > 1f) { target = 1f; }

        AutoGoTarget(target);
    }

    private void AutoGoTarget(float target)
    {
        float expPercent = target * 100;

        targetInt = (int)(target * 100);

        // Target 0.4567 gives targetInt 45 and targetInter about 0.67, shown as 45.67%.
        targetInter = expPercent - targetInt;

        if (targetInt == nowExp) { ChangeExpPer(targetInt); return; }

        // The running coroutine rereads targetInt every step, so a new target is picked up without
        // another start.
        if (isGrowing) { return; }

        if (gameObject.activeInHierarchy)
        {
            isGrowing = true;
            StartCoroutine(AddExp());
        }
    }

    private System.Collections.IEnumerator AddExp()
    {
        while (nowExp != targetInt)
        {
            nowExp++;

            ChangeExpPer(nowExp);

            // Example: from 80 toward 20 the bar reaches 101, resets to 0, then climbs to 20.
            if (nowExp > MAX_EXP_PERCENT)
            {
                nowExp = 0;
                ChangeExpPer(0);
            }

            yield return 1;
        }

        isGrowing = false;
    }


    private void ChangeExpPer(int nowExp)
    {
        TransformUtil.SetScaleX(expTransform, nowExp / 100f);

        // The builder is reused; with no main character the tip is cleared.
        builder.Remove(0, builder.Length);

        if (Global.mInterClient.mMainCharacter != null)
        {
            builder.Append("EXP:  ");
            builder.Append(Global.mInterClient.mMainCharacter.mExperience);
            builder.Append("/");
            builder.Append(Global.mInterClient.mMainCharacter.mExperienceNext);
            builder.Append("[00ff00](");
            builder.Append((nowExp + targetInter).ToString("0.00"));
            builder.Append("%)[-]");
        }

        tip.text = builder.ToString();
    }
}
