using UnityEngine;

/// <summary>
/// A button of the skill wheel: the skill or item it holds (id, kind: 32807 a skill, 32805 an item; bag position,
/// icon, order flag), its cool-down mask, and the light that shows an auto skill in use.
/// </summary>
public class RotaryButton : MonoBehaviour
{
    public int ButtonID;
    public int ButtonType;
    public int ButtonPos;
    public int ButtonIcon;
    public int ButtonFlag = -1;
    public bool isBigButton;
    public bool mCDBegin;

    public UISprite Maskbg;
    public UISprite spriteCD;
    public RotaryContrillers _RotaryContrillers;
    public float mCurCDTime;
    public UISprite Icon;
    public GameObject UsingLight;

    private float mCDTime;
    private float mCDEnd;

    /// <summary>Puts a skill or an item on the button (an id of 0 empties it).</summary>
    public void SetButton(int id, int type, int pos, int icon, int flag, bool usingLight)
    {
        ButtonID = id;
        ButtonType = type;
        ButtonPos = pos;
        ButtonIcon = icon;
        ButtonFlag = flag;
        SetUsingLightActive(usingLight);
        CheckActive();
    }

    /// <summary>A press: casts the skill the button holds, or uses its item, unless it is cooling down.</summary>
    public void ClickHander()
    {
        if (ButtonID == 0 || mCDBegin)
        {
            return;
        }
        if (ButtonType == LocalMsgType.SKILLPANEL && DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.attack(ButtonID);
        }
        else if (ButtonType == LocalMsgType.EQUIPPANEL && Global.mInterClient != null)
        {
            Global.mInterClient.BagUseItem(ButtonPos, ButtonID);
        }
    }

    public void SetCDFillAMount(float amount)
    {
        if (spriteCD != null)
        {
            spriteCD.fillAmount = amount;
        }
    }

    /// <summary>Shows the button only when it holds something.</summary>
    public void CheckActive()
    {
        if (Icon != null)
        {
            Icon.gameObject.SetActive(ButtonID != 0);
        }
    }

    public void SetUsingLightActive(bool active)
    {
        if (UsingLight != null)
        {
            UsingLight.SetActive(active);
        }
    }

    /// <summary>Starts the cool-down of a number of seconds.</summary>
    public void BeginCD(float time)
    {
        mCDTime = time;
        mCDEnd = Time.time + time;
        mCDBegin = time > 0;
        if (Maskbg != null)
        {
            Maskbg.gameObject.SetActive(mCDBegin);
            Maskbg.fillAmount = 1f;
        }
    }

    void Update()
    {
        if (!mCDBegin)
        {
            return;
        }
        float left = mCDEnd - Time.time;
        if (left <= 0)
        {
            mCDBegin = false;
            if (Maskbg != null)
            {
                Maskbg.gameObject.SetActive(false);
            }
        }
        else if (Maskbg != null)
        {
            Maskbg.fillAmount = left / mCDTime;
        }
    }
}
