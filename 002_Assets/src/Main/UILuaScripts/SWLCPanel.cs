/*
 * Drives the in-dungeon panel of a defense mode: it sends start, summon, medal purchase and leave
 * requests to Lua handlers, and refreshes its labels from protobuf messages the server sends.
 * EnterDefenseCattleRsp must arrive first, since it stores the medal prices and item IDs that the
 * buy flows read; the later update messages only change counts and the award value. Buying goes
 * through a quantity selector whose callback checks the balance and sends the purchase, while
 * leaving goes through a confirm window. Item descriptions needed by the selector are fetched on
 * demand and polled until cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using InterMsg;
using ZalvaNo;

public class SWLCPanel : MonoBehaviour
{
    /// <summary>
    /// Event IDs for MsgDispatch: entering a map, and asking for a confirm window described by a
    /// ConfirmWindowParam.
    /// </summary>
    private const int EF_MAP_ENTER = 16128;
    private const int EF_SHOWCOMFIRMWINDOW = 32879;

    /// <summary>
    /// Set in Awake to the most recently awoken panel, so other code can reach it statically.
    /// </summary>
    public static SWLCPanel mInstance = null;

    public UISprite mGetExp;
    public UILabel GetCurAwardValLabel;
    public UILabel ArrayMedalCountLabel;
    public UILabel MagicMedalCountLabel;

    public UILabel mCanPlaySWNum;
    public UILabel mMonster;
    public UILabel mIntroduce;
    private const string introduceStr = "[ffd800]玩法说明：[-]\n点击右侧按钮即可召唤法神或法灵守卫，击败法灵守卫可以使其化身为更厉害的天尊或法神守卫助战！";

    public GameObject mBuyArrayMedalButton;
    public GameObject mBuyMagicMedalButton;
    private int mArrayItemID;
    private int mMagicItemID;

    /// <summary>
    /// Price type codes passed to the quantity selector; the archer medal (type 2) is checked
    /// against mVCoinBind and the master medal (type 1) against mVCoin.
    /// </summary>
    private int mArrayPriceType = 2;
    private int mMagicPriceType = 1;
    private int mCurArrayMedalPrice;
    private int mCurMagicMedalPrice;

    private int mCurArrayMedalCount;
    private int mCurMagicMedalCount;

    private int mMedalType;

    private int mMaxSWNum;
    /// <summary>
    /// Holds the server's nCutSummonCount; the summon label shows mMaxSWNum minus this value.
    /// </summary>
    private int mleftSWNum;

    private int mBuyMedalNum;

    /// <summary>
    /// Upper limit the quantity selector allows for one purchase.
    /// </summary>
    private int BuyLimitCount = 99;

    public SelectNumberPanel objResource;
    public Transform otherPanelTran;

    private UITexture arrayMedalTex;
    private UITexture magicMedalTex;

    void OnEnable()
    {
        MsgDispatch.AddListener(EF_MAP_ENTER, OnMapEnter);
        // Prefetches descriptions for both medal items; the IDs come from EnterDefenseCattleRsp,
        // so before that message they are still 0.
        this.ResItem(mArrayItemID);
        this.ResItem(mMagicItemID);
        // Resets the monster round label each time the panel is shown; UpdateMonsterNum sets it
        // afterwards.
        mMonster.text = "0";
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(EF_MAP_ENTER, OnMapEnter);
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnMapEnter(object param)
    {
        // On entering a map the mini task tracker is shown again.
        GameObject taskCol = Global.uiMsgReceive._MiniTaskController.gameObject;
        taskCol.SetActive(true);
    }

    public void SendStartMsg()
    {
        // Asks the Lua CopySystem handler to start the mode with code 200; code 300 on the same
        // handler is used for leaving.
        Global.SendLuaMsg<string>("CopySystem", 200, string.Empty);
    }

    private void ResItem(int itemID)
    {
        // Checks the shared description cache under its lock; if the item is missing it requests
        // it and UpdateItem calls back here after 0.5 s, repeating until the entry appears.
        lock (Global.mInterClient.mItemDesp2)
        {
            if (!Global.mInterClient.mItemDesp2.ContainsKey(itemID))
            {
                Global.mInterClient.GetItemDesp(itemID, string.Empty);
                StartCoroutine("UpdateItem", itemID);
            }
        }
    }

    IEnumerator UpdateItem(int itemID)
    {
        yield return new WaitForSeconds(0.5f);

        this.ResItem(itemID);
    }

    public void BuyArcherMedal()
    {
        InterItemDef itemDesp;
        // Without a cached description the selector cannot show the item name, so the description
        // is requested and this click does nothing further; the player has to click again once it
        // is cached.
        if (!Global.mInterClient.mItemDesp2.TryGetValue(mArrayItemID, out itemDesp))
        {
            this.ResItem(mArrayItemID);
            return;
        }
        int itemQuality = itemDesp.mQuality;
        // Wraps the name in the quality color code and NGUI's closing "[-]" tag.
        string itemNameColor = EquipUtil.GetEffectColorCode(itemQuality) + itemDesp.mName + "[-]";

        // Scales the selector's parent by the UI factor times the camera's orthographic size, the
        // same scaling SWLCInfoPanel.Start uses.
        TransformUtil.SetScale(otherPanelTran,Global.uiFactor * UICamera.mainCamera.orthographicSize);
        // Opens the selector with BuyLimitCount (99) and 1 as its numeric bounds, plus the archer
        // price type, unit price and item ID; OnSureBuyArrayCallBack receives the chosen count.
        SelectNumberPanel.Create(objResource,"一键购买","购买数量",BuyLimitCount,1,
            EquipUtil.GetEffectColorName(itemQuality),itemNameColor,otherPanelTran,OnSureBuyArrayCallBack,null,true,mArrayPriceType,mCurArrayMedalPrice,mArrayItemID);
    }

    void OnSureBuyArrayCallBack(int count)
    {
        // The bound balance must exceed the total strictly: at price 20 and count 5 the cost is
        // 100, and a balance of exactly 100 is refused. mBuyMedalNum is stored first because
        // BuyMedal reads it.
        if(Global.mInterClient.mMainCharacter.mVCoinBind > (mCurArrayMedalPrice * count))
        {
            mBuyMedalNum = count;
            this.BuyMedal(1);
        }
        else
        {
            Global.Alert("您的绑定元宝不足");
        }
    }

    public void BuyMasterMedal()
    {
        InterItemDef itemDesp;
        if (!Global.mInterClient.mItemDesp2.TryGetValue(mMagicItemID, out itemDesp))
        {
            this.ResItem(mMagicItemID);
            return;
        }
        int itemQuality = itemDesp.mQuality;
        string itemNameColor = EquipUtil.GetEffectColorCode(itemQuality) + itemDesp.mName + "[-]";

        TransformUtil.SetScale(otherPanelTran,Global.uiFactor * UICamera.mainCamera.orthographicSize);
        SelectNumberPanel.Create(objResource,"一键购买","购买数量",BuyLimitCount,1,
            EquipUtil.GetEffectColorName(itemQuality),itemNameColor,otherPanelTran,OnSureBuyMagicCallBack,null,true,mMagicPriceType,mCurMagicMedalPrice,mMagicItemID);
    }

    void OnSureBuyMagicCallBack(int count)
    {
        // Same check as the archer path but against mVCoin and medal type 2; a shortfall opens the
        // recharge prompt instead of a plain alert.
        if(Global.mInterClient.mMainCharacter.mVCoin > (mCurMagicMedalPrice * count))
        {
            mBuyMedalNum = count;
            this.BuyMedal(2);
        }
        else
        {
            this.CanNotBuyMedal();
        }
    }

    private void CanBuyMedal()
    {
        string strInfo = "";
        if(mMedalType == 1)
        {
            strInfo = "是否花费" + (mCurArrayMedalPrice * mBuyMedalNum).ToString() + "绑定元宝购买" + mBuyMedalNum.ToString() + "个弓箭手令牌？";

            ConfirmWindowParam param = new ConfirmWindowParam();
            param.text = strInfo;
            param.clickbutton = new ConfirmWindow.OKorCancle(BuyMedalButton);
            param.needSelelctTipControl = true;
            param.selectKey = "BuyMedal";
            MsgDispatch.SendMsg(EF_SHOWCOMFIRMWINDOW,param,false);
        }
        else if(mMedalType == 2)
        {
            strInfo = "是否花费" + (mCurMagicMedalPrice * mBuyMedalNum).ToString() + "元宝购买" + mBuyMedalNum.ToString() + "个法师令牌？";

            ConfirmWindowParam param = new ConfirmWindowParam();
            param.text = strInfo;
            param.clickbutton = new ConfirmWindow.OKorCancle(BuyMedalButton);
            param.needSelelctTipControl = true;
            param.selectKey = "BuyMedal";
            MsgDispatch.SendMsg(EF_SHOWCOMFIRMWINDOW,param,false);
        }
    }

    public void CanNotBuyMedal()
    {
        // When Global.HasRecharge returns false, the shortfall is not reported at all.
        if(!Global.HasRecharge())
        {
            return;
        }

        string str = "很抱歉，您的元宝不足";
        ConfirmWindowParam param = new ConfirmWindowParam();
        param.text = str;
        // Confirming this window opens the recharge menu through RechargeButton.
        param.clickbutton = new ConfirmWindow.OKorCancle(RechargeButton);
        param.needSelelctTipControl = false;
        param.enterTitle = "充值";

        MsgDispatch.SendMsg(EF_SHOWCOMFIRMWINDOW, param, false);
    }

    /// <summary>
    /// Sends the purchase straight away with the caller's type (1 archer, 2 master in this panel)
    /// and the count last stored in mBuyMedalNum.
    /// </summary>
    public void BuyMedal(int medalType)
    {
        DefenseCattle.Msg_C_S_BuyMedal msg = new DefenseCattle.Msg_C_S_BuyMedal();
        msg.nType = medalType;
        msg.nCount = mBuyMedalNum;
        Global.SendLuaMsg<DefenseCattle.Msg_C_S_BuyMedal>("DefenseCattle", 200, msg);
    }

    public void BuyMedalButton(bool result)
    {
        if (result == true)
        {
            DefenseCattle.Msg_C_S_BuyMedal msg = new DefenseCattle.Msg_C_S_BuyMedal();
            msg.nType = mMedalType;
            msg.nCount = mBuyMedalNum;
            Global.SendLuaMsg<DefenseCattle.Msg_C_S_BuyMedal>("DefenseCattle", 200, msg);
        }
    }

    public void RechargeButton(bool result)
    {
        // Only OK opens the afmenu window; Cancel does nothing.
        if (result)
        {
            FullShieldWindowMsg msg = new FullShieldWindowMsg("开服活动", null, "充值");
            UIManager.GetInstance().Open("afmenu", msg);
        }
    }

    /// <summary>
    /// Summon requests use code 300 on DefenseCattle with the same type numbers as the medals: 1
    /// here, 2 in SendSummonMaster.
    /// </summary>
    public void SendSummonArcher()
    {
        DefenseCattle.Msg_C_S_Summon msg = new DefenseCattle.Msg_C_S_Summon();
        msg.nType = 1;
        Global.SendLuaMsg<DefenseCattle.Msg_C_S_Summon>("DefenseCattle", 300, msg);
    }

    public void SendSummonMaster()
    {
        DefenseCattle.Msg_C_S_Summon msg = new DefenseCattle.Msg_C_S_Summon();
        msg.nType = 2;
        Global.SendLuaMsg<DefenseCattle.Msg_C_S_Summon>("DefenseCattle", 300, msg);
    }

    /// <summary>
    /// Leaving is confirmed first; SureLeaveFB sends the leave request only on OK.
    /// </summary>
    public void LeaveSWLCButton()
    {
        string str = "封魔岭还未完成，退出将损失海量经验！";
        ConfirmWindowParam param = new ConfirmWindowParam();
        param.text = str;
        param.clickbutton = new ConfirmWindow.OKorCancle(SureLeaveFB);
        param.needSelelctTipControl = false;
        param.enterTitle = "离开";
        MsgDispatch.SendMsg(EF_SHOWCOMFIRMWINDOW, param, false);
    }

    public void SureLeaveFB(bool result)
    {
        if (result == true)
        {
            // Any open guide tip is closed before the leave request goes out.
            if(GuideTip.Instance != null)
            {
                GuideTip.Instance.CloseGuide(false);
            }
            Global.SendLuaMsg<string>("CopySystem", 300, string.Empty);
        }
    }

    public void EnterDefenseCattleRsp(System.IO.Stream pStream)
    {
        mIntroduce.text = introduceStr;

        DefenseCattle.Msg_S_C_EnterDefenseCattleRsp defenseCattleInfo = Global.ProtoDeserialize<DefenseCattle.Msg_S_C_EnterDefenseCattleRsp>(pStream);
        // Type 1 shows the experience title sprite and type 2 "font_title_lunhui"; any other type
        // keeps the current sprite.
        if (defenseCattleInfo.nType == 1)
        {
            this.mGetExp.spriteName = "font_title_exp";
        }
        else if (defenseCattleInfo.nType == 2)
        {
            this.mGetExp.spriteName = "font_title_lunhui";
        }
        this.GetCurAwardValLabel.text = defenseCattleInfo.nVal.ToString();
        // Stores counts, prices, the summon limit and item IDs; the buy methods read the prices
        // and IDs later, so purchases depend on this message having arrived.
        this.mCurArrayMedalCount = defenseCattleInfo.nArrayMedalCount;
        this.mCurMagicMedalCount = defenseCattleInfo.nMagicMedalCount;
        mCurArrayMedalPrice = defenseCattleInfo.nArrayMedalPrice;
        mCurMagicMedalPrice = defenseCattleInfo.nMagicMedalPrice;
        mMaxSWNum = defenseCattleInfo.nMaxSummonCount;
        mArrayItemID = defenseCattleInfo.nArrayItemID;
        mMagicItemID = defenseCattleInfo.nMagicItemID;
        // mleftSWNum is not set here, so the summon label uses the value from an earlier
        // UpdateMedalNum, or 0 before any.
        this.UpdateMedalNumUI();
    }

    public void UpdateCurAwardVal(System.IO.Stream pStream)
    {
        DefenseCattle.Msg_S_C_CurAwardUpdate defenseCattleInfo = Global.ProtoDeserialize<DefenseCattle.Msg_S_C_CurAwardUpdate>(pStream);
        if (defenseCattleInfo.nType == 1)
        {
            this.mGetExp.spriteName = "font_title_exp";
        }
        else if (defenseCattleInfo.nType == 2)
        {
            this.mGetExp.spriteName = "font_title_lunhui";
        }
        this.GetCurAwardValLabel.text = defenseCattleInfo.nVal.ToString();
    }

    public void UpdateMedalNum(System.IO.Stream pStream)
    {
        DefenseCattle.Msg_S_C_MedalCountUpdate defenseCattleInfo = Global.ProtoDeserialize<DefenseCattle.Msg_S_C_MedalCountUpdate>(pStream);
        this.mCurArrayMedalCount = defenseCattleInfo.nArrayMedalCount;
        this.mCurMagicMedalCount = defenseCattleInfo.nMagicMedalCount;
        // UpdateMedalNumUI subtracts this count from the maximum to show the remaining summons.
        this.mleftSWNum = defenseCattleInfo.nCutSummonCount;
        this.UpdateMedalNumUI();
    }

    public void UpdateMonsterNum(System.IO.Stream pStream)
    {
        DefenseCattle.Msg_S_C_DefenseCattle_Update_Mon_Round defenseCattleInfo = Global.ProtoDeserialize<DefenseCattle.Msg_S_C_DefenseCattle_Update_Mon_Round>(pStream);
        this.mMonster.text = defenseCattleInfo.nCound.ToString();
    }

    private void UpdateMedalNumUI()
    {
        // Shows the remaining summons, e.g. maximum 10 and count 3 give "7".
        this.mCanPlaySWNum.text = (mMaxSWNum - mleftSWNum).ToString();

        // Each medal shows either its count label or its buy button: the button appears only when
        // the count is zero or below.
        if (mCurMagicMedalCount > 0)
        {
            this.MagicMedalCountLabel.gameObject.SetActive(true);
            this.mBuyMagicMedalButton.SetActive(false);
            this.MagicMedalCountLabel.text = "法神：" + mCurMagicMedalCount.ToString();
        }
        else
        {
            this.MagicMedalCountLabel.gameObject.SetActive(false);
            this.mBuyMagicMedalButton.SetActive(true);
        }
        if (mCurArrayMedalCount > 0)
        {
            this.ArrayMedalCountLabel.gameObject.SetActive(true);
            this.mBuyArrayMedalButton.SetActive(false);
            this.ArrayMedalCountLabel.text = "法灵：" + mCurArrayMedalCount.ToString();
        }
        else
        {
            this.ArrayMedalCountLabel.gameObject.SetActive(false);
            this.mBuyArrayMedalButton.SetActive(true);
        }
    }
}
