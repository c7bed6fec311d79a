/*
 * Fills one achievement row from an AchieveParam and switches its action area by award state.
 * SetDate shows the name, text, progress and two reward amounts, then calls FreshButton. Award
 * state 2 hides the row and hands it to the AchieveSystem passed into SetDate. ClickButton sends
 * the claim request for the row's ID.
 */
using System;

using UnityEngine;
using Object = UnityEngine.Object;
/// <summary>
/// 常规目标控制脚本
/// </summary>
public class AchieveCenter : MonoBehaviour
{
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel mLabel1;
    /// <summary>
    /// 成就描述
    /// </summary>
    public UILabel mLabel2;
    /// <summary>
    /// 下方按钮背景
    /// </summary>
    public GameObject ButtonBG;
    /// <summary>
    /// 物品参考表
    /// </summary>
    public UIGrid ItemGrid;
    /// <summary>
    /// 红点提示框
    /// </summary>
    public GameObject RedPoint;
    /// <summary>
    /// 货币数量1
    /// </summary>
    public UILabel mNumber1;
    /// <summary>
    /// 货币数量2
    /// </summary>
    public UILabel mNumber2;
    /// <summary>
    /// 货币数量3
    /// </summary>
    public UILabel mNumber3;
    /// <summary>
    /// 货币类型1
    /// </summary>
    public UISprite moneyType1;
    /// <summary>
    /// 货币类型2
    /// </summary>
    public UISprite moneyType2;
    /// <summary>
    /// 滚动条
    /// </summary>
    public UISprite mSlider;
    /// <summary>
    /// Status sprite, shown whenever the claim button background is hidden.
    /// </summary>
    public UISprite mState;
    /// <summary>
    /// 显示的贴图
    /// </summary>
    public UITexture mIcon;
    /// <summary>
    /// loading图标
    /// </summary>
    public GameObject mLoading;
    /// <summary>
    /// 前面的小图标
    /// </summary>
    public UISprite mIconSp;
    /// <summary>
    /// 参数类
    /// </summary>
    public AchieveParam mParam;

    /// <summary>
    /// Set in SetDate before FreshButton runs, because state 2 calls it through SetAnimeState.
    /// </summary>
    public AchieveSystem mSystem;

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    void Awake()
    {
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Progress is capped at mNeed before display, and the cap is written back into the param
    /// itself. Example: 12 of 10 shows "10/10" and a full slider.
    /// </summary>
    public void SetDate(AchieveParam param, AchieveSystem mSystem, AchieveDate date = null)
    {
        mIconSp.spriteName = param.mIcon.ToString();
        mParam = param;
        mLabel1.text = mParam.mName;
        mLabel2.text = mParam.mAchieve;
        this.mSystem = mSystem;
        if (mParam.mHaveNum >= mParam.mNeed)
        {
            mParam.mHaveNum = mParam.mNeed;
        }
        mNumber3.text = mParam.mHaveNum.ToString() + "/" + mParam.mNeed.ToString();
        mSlider.fillAmount =(float) mParam.mHaveNum / (float)mParam.mNeed;
        moneyType1.spriteName = "jifen";
        mNumber1.text = mParam.mAwardPoint.ToString();
        moneyType2.spriteName = "bangjin";
        mNumber2.text = mParam.mAwardGold.ToString();
        FreshButton(mParam.mAwardGet);
    }
    /// <summary>
    /// State 1 shows the claim button. States 0 and 2 hide it and show a status sprite, and state 2
    /// also hides the row. Any other value changes nothing.
    /// </summary>
    public void FreshButton(int awardGet = 0)
    {
        switch (awardGet)
        {
            case 1:
                ButtonBG.SetActive(true);
                mState.enabled = false;
                break;
            case 0:
                ButtonBG.SetActive(false);
                mState.enabled = true;
                mState.spriteName = "weidacheng";
                break;
            case 2:
                ButtonBG.SetActive(false);
                mState.enabled = true;
                mState.spriteName = "yilingqu";
                SetAnimeState();
                break;
        }
    }
    //目标达成缩放消失动画
    public void SetAnimeState()
    {
        // The row is handed to mSystem before it is deactivated.
        mSystem.SetAnimeObj(this.gameObject);
        gameObject.SetActive(false);
    }
    //点击领取奖励按钮
    public void ClickButton()
    {
        // Nothing is sent until SetDate has supplied a param; the request carries only mParam.mID.
        if (mParam != null)
        {
            Achieve.Msg_C_S_Give_Award temp = new Achieve.Msg_C_S_Give_Award();
            temp.nId = mParam.mID;
            Global.SendLuaMsg<Achieve.Msg_C_S_Give_Award>("Achieve_Syetem", (ushort)Achieve.En_C2S.C2S_GIVE_AWARD_SEND_MSGID, temp);
        }
    }
    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
}
