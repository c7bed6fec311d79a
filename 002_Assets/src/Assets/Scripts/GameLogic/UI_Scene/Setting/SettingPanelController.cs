/*
 * Drives a settings window with three tabs (UI, performance, hook), each shown as its own panel.
 * mState remembers the open panel: 0 hook, 1 UI, 2 performance. Each tab click hides that panel
 * through ClosePanel, records the new state, shows the chosen panel, and swaps tab backgrounds and
 * button visibility. The remaining handlers raise confirmation dialogs through MsgDispatch and act
 * only when the player confirms, open the account manager, or play the button sound.
 */
using UnityEngine;
using System.Collections.Generic;

using ZalvaNo;

public class SettingPanelController : MonoBehaviour
{
    /// <summary>
    /// Must always name the panel that is actually open. Otherwise ClosePanel hides the wrong panel
    /// on the next tab change and two panels stay visible.
    /// </summary>
    private int mState;

    public List<UISprite> mBgList;
    public List<GameObject> mButtonList;
    public GameObject mUISettingPanel;						//ui设置面板
    public GameObject mHookSettingPanel;					//挂机设置面板
    public GameObject mPerformanceSettingPanel;				//性能设置面板
    private HookPanel _hookPanel;
    public UILabel mPersonalCentreTitle;
    /// <summary>
    /// Forces a known layout before the first tab click: UI panel shown, the others hidden, mState
    /// 1. Click_UI's ClosePanel then hides the UI panel and shows it again.
    /// </summary>
    void Start()
    {
        _hookPanel = mHookSettingPanel.GetComponent<HookPanel>();
        mState = 1;

        if (!mUISettingPanel.activeSelf)
        {
            mUISettingPanel.SetActive(true);
        }
        if (mHookSettingPanel.activeSelf)
        {
            mHookSettingPanel.SetActive(false);
        }
        if (mPerformanceSettingPanel.activeSelf)
        {
            mPerformanceSettingPanel.SetActive(false);
        }
        Click_UI();
    }


    /// <summary>
    /// The clicked tab's background gets "button_1" and the other two get "button_3". Every entry
    /// of mButtonList except index 2 is shown, however many the list holds.
    /// </summary>
    public void Click_UI()
    {
        mBgList[0].spriteName = "button_1";
        mBgList[1].spriteName = "button_3";
        mBgList[2].spriteName = "button_3";
        for (int i = 0; i < mButtonList.Count; ++i)
        {
            if (i == 2)
            {
                mButtonList[i].SetActive(false);
            }
            else
            {
                mButtonList[i].SetActive(true);
            }
        }
        // Has to run before mState changes, so the previously open panel is the one that gets
        // hidden.
        ClosePanel();
        mState = 1;
        if (!mUISettingPanel.activeSelf)
        {
            mUISettingPanel.SetActive(true);
        }
    }

    public void Click_Performance()
    {
        mBgList[0].spriteName = "button_3";
        mBgList[1].spriteName = "button_1";
        mBgList[2].spriteName = "button_3";

        // Unlike Click_UI, this sets exactly indices 0 to 3, so mButtonList needs at least four
        // entries.
        mButtonList[0].SetActive(true);
        mButtonList[1].SetActive(true);
        mButtonList[2].SetActive(false);
        mButtonList[3].SetActive(true);
        ClosePanel();
        mState = 2;
        mPerformanceSettingPanel.SetActive(true);
    }

    public void Click_Hook()
    {
        mBgList[0].spriteName = "button_3";
        mBgList[1].spriteName = "button_3";
        mBgList[2].spriteName = "button_1";

        mButtonList[0].SetActive(true);
        mButtonList[1].SetActive(true);
        mButtonList[2].SetActive(false);
        mButtonList[3].SetActive(true);
        ClosePanel();
        mState = 0;
        mHookSettingPanel.SetActive(true);
    }

    public void ClosePanel()
    {
        // A state other than 0, 1 or 2 hides nothing.
        switch (mState)
        {
            case 0: mHookSettingPanel.SetActive(false); break;
            case 1: mUISettingPanel.SetActive(false); break;
            case 2: mPerformanceSettingPanel.SetActive(false); break;
        }
    }
    public void ChangeRoleButton_Click()
    {
        ConfirmWindowParam cwp = new ConfirmWindowParam();
        cwp.text = "是否返回人物选择界面？";
        cwp.enterTitle = "确认";
        cwp.closeTitle = "取消";
        // The callback gets true for the confirm button; only then is the role-change request sent
        // with a null argument and auto login cleared. The account variant below sends true
        // instead.
        cwp.clickbutton = delegate(bool ok)
            {
                if (ok)
                {
                    Global.uiMsgReceive.HideRedPoint_TopAnchor();
                    MsgDispatch.SendMsg((int)SystemMsg.MSG_REQUEST_CHANGE_ROLE, null);
                    DisplayMap.mIsAutoLogin = false;
                }
            };
        MsgDispatch.SendMsg((int)SystemMsg.MSG_CONFIRM_WINDOW, cwp);
    }

    public void ChangeAccoutButton_Click()
    {
        ConfirmWindowParam cwp = new ConfirmWindowParam();
        cwp.text = "是否返回登录界面？";
        cwp.enterTitle = "确认";
        cwp.closeTitle = "取消";
        cwp.clickbutton = delegate(bool ok)
            {
                if (ok)
                {
                    Global.uiMsgReceive.HideRedPoint_TopAnchor();
                    MsgDispatch.SendMsg((int)SystemMsg.MSG_REQUEST_CHANGE_ACCOUNT, true);
                    DisplayMap.mIsAutoLogin = false;
                }
            };
        MsgDispatch.SendMsg((int)SystemMsg.MSG_CONFIRM_WINDOW, cwp);
    }
    public void comeback_Click()
    {
        ConfirmWindowParam cwp = new ConfirmWindowParam();
        cwp.text = "是否恢复默认设置？";
        cwp.enterTitle = "确认";
        cwp.closeTitle = "取消";
        // On confirmation, resets all three panels. Each panel script is looked up on its panel
        // object at that moment, so each object must carry its component.
        cwp.clickbutton = delegate(bool ok)
        {
            if (ok)
            {
                mUISettingPanel.GetComponent<UISettingPanel>().comeback_Click();
                mPerformanceSettingPanel.GetComponent<EffectSettingPanel>().comeback_Click();
                mHookSettingPanel.GetComponent<HookPanel>().comeback_Click();
            }
        };
        MsgDispatch.SendMsg((int)SystemMsg.MSG_CONFIRM_WINDOW, cwp);
    }

    public void PersonalCentreButton_Click() 
    {
        // GameObject.Find returns null when no active object named "AF_Recieve" exists, and the
        // GetComponent call then throws.
        Recieve recieveScript = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
        recieveScript.OpenAccountsManager();
    }

    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
}
