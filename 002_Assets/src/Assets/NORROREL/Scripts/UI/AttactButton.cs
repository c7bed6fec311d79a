/*
 * Relays press and click events to a RotaryButton. A click fires its handler once, and holding the
 * button fires it again every 0.2 seconds until release. Update also advances the button's
 * cooldown fill over mCDTime seconds. When a release happens with isDesIcon set, the slot is
 * emptied and its old data goes to the controller, which then saves.
 */
using UnityEngine;
using ZalvaNo;
using DG.Tweening;

public class AttactButton : MonoBehaviour {

    public RotaryContrillers rotaryContrillers;
    public RotaryButton rotaryButton;
    float time = 0f;
    bool isDesIcon = false;
    bool DownMode;
    float mCDTime = 10;

    void OnClick() {
       rotaryButton.ClickHander();
    }

    /// <summary>
    /// 点击间隔
    /// </summary>
    void Update()
    {
        if (DownMode)
        {
            // Dividing by timeScale keeps the repeat interval in real seconds even when game time
            // is slowed or sped up.
            time += Time.deltaTime / Time.timeScale;
            if (time >= 0.2f)
            {
                rotaryButton.ClickHander();
                time = 0f;
            }
        }
        if (rotaryButton.mCDBegin)
        {
            // With mCDTime 10, the fill is 0.5 after 5 real seconds and reaches 1 at 10. It is
            // then zeroed and mCDBegin cleared, which lets presses repeat again.
            rotaryButton.mCurCDTime += Time.deltaTime / Time.timeScale;
            rotaryButton.SetCDFillAMount(rotaryButton.mCurCDTime / mCDTime);
            if (rotaryButton.spriteCD.fillAmount >= 1)
            {
                rotaryButton.SetCDFillAMount(0);
                rotaryButton.mCDBegin = false;
            }
        }
    }

    void OnPress(bool IsDown) {
        if (IsDown) {
            // A press during cooldown never starts repeat mode, so holding the button cannot fire
            // it until the fill finishes.
            if (rotaryButton.mCDBegin)
                return;
            DownMode = true;
        } else {
            if (isDesIcon) {
                int btnId = rotaryButton.ButtonID;
                int btnType = rotaryButton.ButtonType;
                int btnPos = rotaryButton.ButtonPos;
                Vector3 v3 = rotaryButton.Maskbg.transform.position;
                // The id, type, position and mask position are read first because SetButton
                // overwrites them before CheckTrans needs them.
                rotaryButton.SetButton(0, 0, 0, 0, -1, false);
                rotaryButton._RotaryContrillers.CheckTrans(v3, btnId, btnType, btnPos);
                rotaryButton._RotaryContrillers.SaveSet();
            }
            isDesIcon = false;
            time = 0f;
            DownMode = false;
        }
    }

    void Tab_Click(int type) {
        Global.PlayTabSound();
        MsgDispatch.SendMsg(32891, type, false);
    }

    void Drag() {
        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastEventPosition);
        Vector3 parentPos = ray.origin;
        parentPos.z = -1f;
    }
}
