using UnityEngine;

/// <summary>
/// The confirm window: a text, a title, an enter and a close button, and a "do not ask again" toggle.
/// Init shows it (a one-button confirm without its close button); the enter button calls back true, the close button
/// false, and either hides it.
/// A choice not to be asked again is kept in PlayerPrefs under the caller's select key.
/// </summary>
public class ConfirmWindow : MonoBehaviour
{
    public delegate void OKorCancle(bool submit);

    public static ConfirmWindow Instance;

    public GameObject mContent;
    public UILabel mTitle;
    public UILabel mText;
    public UILabel mEnterLabel;
    public UILabel mCloseLabel;
    public UIToggle mSelectTip;

    private OKorCancle mCallBack;
    private OKorCancle mButtonEvent1;
    private OKorCancle mButtonEvent2;
    private GameObject mAttach;
    private string mSelectKey = string.Empty;

    void Awake()
    {
        Instance = this;
    }

    public void Init(string text, OKorCancle callBack, GameObject attach, string windowTitle, string enterTitle, string closeTitle,
        OKorCancle buttonEvent1, OKorCancle buttonEvent2, bool needSelectTipControl, string selectKey, bool oneButton)
    {
        if (needSelectTipControl && !string.IsNullOrEmpty(selectKey) && PlayerPrefs.GetInt(selectKey) == 1)
        {
            if (callBack != null)
            {
                callBack(true);
            }
            return;
        }
        mCallBack = callBack;
        mButtonEvent1 = buttonEvent1;
        mButtonEvent2 = buttonEvent2;
        mAttach = attach;
        mSelectKey = needSelectTipControl ? selectKey : string.Empty;
        SetText(mText, text);
        SetText(mTitle, windowTitle);
        SetText(mEnterLabel, enterTitle);
        SetText(mCloseLabel, closeTitle);
        if (mSelectTip != null)
        {
            mSelectTip.gameObject.SetActive(needSelectTipControl);
            mSelectTip.value = false;
        }
        if (mContent != null)
        {
            Transform cancel = mContent.transform.Find("cancel");
            if (cancel != null && oneButton)
            {
                cancel.gameObject.SetActive(false);   // a caller may hide it itself too: either way it shows again on closing
            }
            mContent.SetActive(true);
        }
        if (mAttach != null)
        {
            mAttach.SetActive(true);
        }
    }

    static void SetText(UILabel label, string text)
    {
        if (label != null && !string.IsNullOrEmpty(text))
        {
            label.text = text;
        }
    }

    public void OnEnterClick()
    {
        if (mSelectTip != null && mSelectTip.value && !string.IsNullOrEmpty(mSelectKey))
        {
            PlayerPrefs.SetInt(mSelectKey, 1);
        }
        Close(true, mButtonEvent1);
    }

    public void OnCloseClick()
    {
        Close(false, mButtonEvent2);
    }

    private void Close(bool submit, OKorCancle buttonEvent)
    {
        OKorCancle callBack = mCallBack;
        Clear();
        if (buttonEvent != null)
        {
            buttonEvent(submit);
        }
        if (callBack != null)
        {
            callBack(submit);
        }
    }

    public void Clear()
    {
        mCallBack = null;
        mButtonEvent1 = null;
        mButtonEvent2 = null;
        if (mAttach != null)
        {
            mAttach.SetActive(false);
            mAttach = null;
        }
        if (mContent != null)
        {
            Transform cancel = mContent.transform.Find("cancel");
            if (cancel != null)
            {
                cancel.gameObject.SetActive(true);
            }
            mContent.SetActive(false);
        }
    }
}
