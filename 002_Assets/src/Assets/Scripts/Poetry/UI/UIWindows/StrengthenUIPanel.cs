/*
 * Runs the equipment strengthen panel on top of ForgeUIPanel. Clicking an item sends request talk
 * id 100 for that item's position. MsgReceive turns the reply into OnUpdateInfoResp, which fills
 * in the properties, stars and costs and stores the currency ids and prices that the strengthen
 * and buy-count buttons check later. The strengthen button sends talk id 101, and the result
 * either asks for fresh info again or, at max level, shows a dialog that clears the panel and
 * refreshes the list. Start also runs a three-step task guide: select an item, press strengthen,
 * then close the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using InterMsg;
using ProtoBuf;
using ZalvaNo;

/// <summary>
/// 强化界面(2015/1/5)
/// </summary>
public class StrengthenUIPanel : ForgeUIPanel
{
    #region Private variables

    //货币类型
    private int m_ensureCrc;        //任意强化保护
    /// <summary>
    /// Together with m_ensureCrc above, these currency ids and the prices below are written only in
    /// OnUpdateInfoResp, so until the first info reply arrives the button checks run against 0.
    /// </summary>
    private int m_strengthenCrc;    //强化符类型
    private int m_buyCountCrc;      //购买强化次数

    //货币消耗量
    private int m_ensurePrice;      //任意提升消耗
    private int m_strenthenPrice;   //强化所需材料数量
    private int m_buyCountPrice;    //购买强化次数所需

    //材料临时数据
    private CommonItem m_selectedItem;

    //文本
    private UILabel m_lbl_buyStarLimitRequire;
    private UILabel m_lbl_successRate;
    private UILabel m_lbl_strengthenRequire;
    private UILabel m_lbl_ensureSuccessRequire;

    //按钮
    private UIEventTrigger m_btn_strengthen;
    private UIEventTrigger m_btn_buyStar;
    private UIEventTrigger m_btn_buyGameMoney;

    //强化组件
    private UIToggle m_tog_ensureSuccess;
    private StrengthenStar m_starLabel;
    private EquipPropsBox m_propertiesBox;

    //提示图标
    private UISprite m_crc_ensureIcon;
    private UISprite m_crc_buyCountIcon;
    private UISprite m_crc_strengthIcon;

    /// <summary>
    /// Set to true when a buy-count purchase is confirmed and cleared at the end of
    /// OnUpdateInfoResp, so further buy clicks are ignored until fresh info arrives.
    /// </summary>
    private bool m_lock_buyStar = false;

    #endregion

    #region 任务引导相关的变量
    /// <summary>
    /// Becomes true only in StartGuide once a guide step is triggered; CloseGuide returns early
    /// while it is false.
    /// </summary>
    bool ShowGuide = false;
    Transform StrengthenButtonTf;
    GuideManager.GuideIdentify CurrentGuideIdentify;
    /// <summary>
    /// Stays -1 unless InitCurrentGuide finds a triggered guide with a valid step.
    /// </summary>
    int CurrentGuideId = -1;
    #endregion
    public StrengthenUIPanel()
    {

    }

    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();
        // The same delegate is removed in OnDestroy, so the panel stops reacting to resource
        // changes once it is destroyed.
        MsgDispatch.AddListener((UInt32)MsgToSystem.EnumMsgToMainSystem.UI_RES_CHANGE, this.OnMoneyChange);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MsgDispatch.RemoveListener((UInt32)MsgToSystem.EnumMsgToMainSystem.UI_RES_CHANGE, this.OnMoneyChange);
    }

    #endregion

    #region ForgeUIPanel

    public override void Init(object param)
    {
        base.Init(param);
        // Hides the previous item's details before InitParam picks a tab and item; the details
        // reappear only after the next info reply.
        this.ClearInfo();
        InitParam(param);

        m_helpTitle = "强化说明";
        m_helpText = "1.强化成功优先消耗绑金，失败不消耗金币；\n2.强化失败不掉级，但会消耗强化次数，使用元宝可以保证100 % 强化成功；\n3.强化次数用完，可以购买次数继续强化。";
    }
    /// <summary>
    /// The guide wrappers are passed to GuideManager.ShowGuide by name as strings in StartGuide, so
    /// renaming them means changing those strings too.
    /// </summary>
    private void OnItemClick_Guide(InterMsg.InterItem item)
    {
        OnItemClick(item);
        // Closes the current highlight without reporting a finished state, then StartGuide reads
        // the step again and shows the next one.
        CloseGuide(false);
        StartGuide();
    }
    private void OnStrengthenButtonClick_Guide()
    {
        OnStrengthenButtonClick();
        CloseGuide(false);
        StartGuide();
    }

    private void Close_Guide()
    {
        UIManager.GetInstance().Close("afmenu");
    }

    private void InitParam(object param)
    {
        // If the parameter is an InterItem, the panel opens the tab that holds it and selects it;
        // any other value, null included, opens the equipped tab.
        if (param != null && param is InterMsg.InterItem)
        {
            InterMsg.InterItem item = param as InterMsg.InterItem;

            if (this.m_equippedEquips.Contains(item))
            {
                this.OnEquippedButtonClick();
                this.OnItemClick(item);

                int index = -1;
                index = this.m_showingEquips.IndexOf(item);
                if (index >= 0)
                {
                    // Pages hold 20 items, so an item at index 45 in the showing list opens page
                    // 2.
                    this.m_pagePanel.SetToPage(index / 20);
                }
            }
            else if (this.m_baggageEquips.Contains(item))
            {
                this.OnBaggageButtonClick();
                this.OnItemClick(item);

                int index = -1;
                index = this.m_showingEquips.IndexOf(item);
                if (index >= 0)
                {
                    this.m_pagePanel.SetToPage(index / 20);
                }
            }
            else
            {
                // The item is in neither list, so it is only logged; the panel keeps its cleared
                // details and no tab switch happens.
                Debug.Log("Equip can not be strengthened!!! Type Id = " + item.mTypeID);
            }
        }
        else
        {
            this.OnEquippedButtonClick();
        }
    }

    protected override void InitWidget()
    {
        base.InitWidget();
        this.m_lbl_buyStarLimitRequire = this.FindViewChild<UILabel>("BuyStarLimitRequire");
        this.m_lbl_successRate = this.FindViewChild<UILabel>("SuccessRate");
        this.m_lbl_strengthenRequire = this.FindViewChild<UILabel>("StrengthenRequire");
        this.m_lbl_ensureSuccessRequire = this.FindViewChild<UILabel>("EnsureSuccessRequire");

        this.m_selectedItem = this.FindViewChild<CommonItem>("SelectedItem");
        this.m_starLabel = this.FindViewChild<StrengthenStar>("StarLabel");
        this.m_propertiesBox = this.FindViewChild<EquipPropsBox>("PropertiesBox");

        this.m_btn_strengthen = this.FindViewChild<UIEventTrigger>("StrengthenButton");
        this.m_btn_buyStar = this.FindViewChild<UIEventTrigger>("BuyStarButton");
        this.m_btn_buyGameMoney = this.FindViewChild<UIEventTrigger>("BuyGameMoneyButton");

        this.m_tog_ensureSuccess = this.FindViewChild<UIToggle>("EnsureSuccess");

        this.m_crc_ensureIcon = this.FindViewChild<UISprite>("EnsureCrc");
        this.m_crc_buyCountIcon = this.FindViewChild<UISprite>("BuyCountCrc");
        this.m_crc_strengthIcon = this.FindViewChild<UISprite>("StrengthenCrc");
    }

    protected override void InitButtonEvent()
    {
        base.InitButtonEvent();
        this.m_btn_strengthen.onClick.Add(new EventDelegate(this.OnStrengthenButtonClick));
        this.m_btn_strengthen.onPress.Add(new EventDelegate(this.OnButtonPress));
        this.m_btn_buyStar.onClick.Add(new EventDelegate(this.OnBuyLimitButtonClick));
        this.m_btn_buyStar.onPress.Add(new EventDelegate(this.OnButtonPress));
        this.m_btn_buyGameMoney.onClick.Add(new EventDelegate(this.OnBuyGameMoneyButtonClick));
        this.m_btn_buyGameMoney.onPress.Add(new EventDelegate(this.OnButtonPress));
    }
    #endregion

    #region Private Method: Show Info

    private void SetProperties(List<EquipProperty> cur, List<EquipProperty> next)
    {
        if (!this.m_propertiesBox.gameObject.activeSelf)
        {
            this.m_propertiesBox.gameObject.SetActive(true);
        }

        this.m_propertiesBox.Set(cur, next, true);
    }

    private void SetStar(int level, int max, int limit)
    {
        if (!this.m_starLabel.gameObject.activeSelf)
        {
            this.m_starLabel.gameObject.SetActive(true);
        }
        this.m_starLabel.Set(level, max, limit);

        // The buy-count button is shown or hidden from the star widget's state, which depends on
        // the values just passed to Set.
        this.m_btn_buyStar.gameObject.SetActive(this.m_starLabel.GetStarState());
    }

    private void SetSuccessRate(int rate)
    {
        if (!this.m_lbl_successRate.gameObject.activeSelf)
        {
            this.m_lbl_successRate.gameObject.SetActive(true);
        }
        // Integer division: a rate of 7550 is shown as "75%", and the fractional part is dropped.
        this.m_lbl_successRate.text = rate / 100 + "%";
    }

    private void SetEnsure(int coin)
    {
        if (!this.m_tog_ensureSuccess.gameObject.activeSelf)
        {
            this.m_tog_ensureSuccess.gameObject.SetActive(true);
        }
        // The "#,###" format renders 0 as an empty string, hence the explicit "0"; 12000 becomes
        // "12,000".
        this.m_lbl_ensureSuccessRequire.text = coin == 0 ? "0" : coin.ToString("#,###");
    }

    private void SetStrengthenRequire(int currency, int num)
    {
        this.m_lbl_strengthenRequire.enabled = true;
        // Affordability is judged on unbound plus bound game money, whatever the currency
        // argument; both are widened to ulong before comparing, and the NGUI colour tag turns the
        // text green or red.
        var meet = (ulong)(Global.mInterClient.mMainCharacter.mGameMoney + Global.mInterClient.mMainCharacter.mGameMoneyBind) >= (ulong)num;
        var color = meet ? "[00ff00]" : "[ff0000]";
        this.m_lbl_strengthenRequire.text = color + (num == 0 ? string.Empty : num.ToString("#,###"));
    }

    private void SetBuyStarRequire(int currency, int coin)
    {
        this.m_lbl_buyStarLimitRequire.text = coin == 0 ? "0" : coin.ToString("#,###");
    }

    private void ClearInfo()
    {
        this.m_selectedItem.Clear();
        this.m_lbl_strengthenRequire.enabled = false;
        this.m_lbl_successRate.gameObject.SetActive(false);
        this.m_propertiesBox.gameObject.SetActive(false);
        this.m_tog_ensureSuccess.gameObject.SetActive(false);
        this.m_starLabel.gameObject.SetActive(false);
        this.m_btn_buyStar.gameObject.SetActive(false);

        // Passing null clears the selection marker in the item list.
        this.SelectSignPosition(null);
    }

    /// <summary>
    /// Only the selected item is set here; the detail widgets update once MsgReceive handles the
    /// talk id 100 reply.
    /// </summary>
    protected override void OnItemClick(InterItem item)
    {
        base.OnItemClick(item);
        this.m_selectedItem.SetItem(item);
        EquipForge.Msg_C_S_Forge_Notify_Streng_Info req = new EquipForge.Msg_C_S_Forge_Notify_Streng_Info();
        req.nPos = item.mPosition;
        Global.SendLuaMsg(SYSTEM, 100, req);
    }
    #endregion

    #region Private Method: Local Button Event

    /// <summary>
    /// 强化按钮
    /// </summary>
    private void OnStrengthenButtonClick()
    {
        InterItem item = this.m_selectedItem.Item;
        if (null != item)
        {
            //UI级防止错误，次数用完
            if (item.mCurUpgradCount == item.mMaxUpgradeCount)
            {
                Global.Alert("强化次数不足，请先购买强化次数");
                return;
            }

            //防止强化货币不足
            if (this.m_tog_ensureSuccess.value)
            {
                if (!Global.CheckMoneyEnough(this.m_ensureCrc, this.m_ensurePrice, true))
                    return;
            }
            if (!Global.CheckMoneyEnough(this.m_strengthenCrc, this.m_strenthenPrice, true))
                return;

            //发送强化请求
            EquipForge.Msg_C_S_Forge_Notify_Do_Streng req = new EquipForge.Msg_C_S_Forge_Notify_Do_Streng();
            req.nPos = this.m_selectedItem.Item.mPosition;
            // The toggle state is sent with the request, so the guaranteed-success cost is only
            // requested when the player ticked it.
            req.bCostBySure = this.m_tog_ensureSuccess.value;
            Global.SendLuaMsg(SYSTEM, 101, req);
        }
        else
        {
            Global.Alert("请选择装备");
        }
    }

    /// <summary>
    /// 快捷购买游戏货币
    /// </summary>
    private void OnBuyGameMoneyButtonClick()
    {
        QuickBuyMgr.Instance.Show((int)StoreInfo.MONEY_TYPE.MT_GOLD, "StrengthenBuyCoin", null, (int)StoreInfo.MONEY_TYPE.MT_LOCK_GIFT_MONEY);
    }

    /// <summary>
    /// 购买强化次数按钮
    /// </summary>
    private void OnBuyLimitButtonClick()
    {
        // Locking happens only inside the confirm callback, so cancelling the dialog leaves the
        // button usable.
        if (this.m_lock_buyStar) return;
        if (null != this.m_selectedItem.Item && Global.CheckMoneyEnough(this.m_buyCountCrc, this.m_buyCountPrice, true))
        {
            ConfirmWindowParam confirm = new ConfirmWindowParam();
            // The callback reads m_selectedItem when the player confirms, not when the dialog
            // opened, so a selection change in between sends the newer item's position.
            confirm.clickbutton = (ok) =>
            {
                if (ok)
                {
                    this.m_lock_buyStar = true;
                    EquipForge.Msg_C_S_Forge_Notify_Buy_Count req = new EquipForge.Msg_C_S_Forge_Notify_Buy_Count();
                    req.nPos = this.m_selectedItem.Item.mPosition;
                    Global.SendLuaMsg(SYSTEM, 102, req);
                }
            };
            confirm.text = string.Format("是否花费{0}{1}购买1次强化次数", m_buyCountPrice, Global.GetCurrencyName(this.m_buyCountCrc));
            confirm.enterTitle = "确定";
            confirm.closeTitle = "取消";
            confirm.needSelelctTipControl = true;
            confirm.selectKey = "StrengthenBuyLimit";

            ZalvaNo.MsgDispatch.SendMsg((uint)MsgToSystem.EnumMsgToMainSystem.UI_Sys_AskWindow, confirm);
        }

    }
    #endregion

    #region Private Method: Message Handler

    /// <summary>
    /// 分系统消息
    /// </summary>
    /// <param name="talkid"></param>
    /// <param name="stream"></param>
    protected override void MsgReceive(int talkid, Stream stream)
    {
        // Any talk id other than 100 and 101 is ignored.
        switch (talkid)
        {
            case 100:
                EquipForge.Msg_S_C_Forge_Update_Streng_Info resInfo = Global.ProtoDeserialize<EquipForge.Msg_S_C_Forge_Update_Streng_Info>(stream);
                this.OnUpdateInfoResp(resInfo);
                break;
            case 101:
                EquipForge.Msg_S_C_Forge_Streng_Result resStrengthen = Global.ProtoDeserialize<EquipForge.Msg_S_C_Forge_Streng_Result>(stream);
                this.OnStrengthenResp(resStrengthen);
                break;
        }
    }

    /// <summary>
    /// 强化信息更新
    /// </summary>
    /// <param name="info"></param>
    private void OnUpdateInfoResp(EquipForge.Msg_S_C_Forge_Update_Streng_Info info)
    {
        //属性解析
        List<EquipProperty> curList = new List<EquipProperty>();
        List<EquipProperty> nextList = new List<EquipProperty>();
        // Attributes are paired by index up to the shorter list, and a pair is shown only if its
        // min or max changes: current 10-20 with next 10-20 is skipped, while current 10-20 with
        // next 12-22 is listed.
        var minCount = Mathf.Min(info.curAttrList.Count, info.nextAttrList.Count);
        for (var i = 0; i < minCount; i++)
        {
            if (info.nextAttrList[i].nAttrMinValue != info.curAttrList[i].nAttrMinValue ||
                info.nextAttrList[i].nAttrMaxValue != info.curAttrList[i].nAttrMaxValue)
            {
                string attrName = GetPropertyName(info.curAttrList[i].strAttrName);
                EquipProperty curprops = new EquipProperty(
                    attrName,
                    info.curAttrList[i].nAttrMinValue,
                    info.curAttrList[i].nAttrMaxValue);
                curList.Add(curprops);

                attrName = GetPropertyName(info.nextAttrList[i].strAttrName);
                EquipProperty nextprops = new EquipProperty(
                    attrName,
                    info.nextAttrList[i].nAttrMinValue,
                    info.nextAttrList[i].nAttrMaxValue);
                nextList.Add(nextprops);
            }
        }
        this.SetProperties(curList, nextList);

        //等级解析
        this.SetStar(info.nCurLevel, info.nMaxUpCount + info.nCurLevel - info.nCurUpCount, info.nMaxUpCount);

        //购买强化次数
        this.SetBuyStarRequire(info.nBuyCountCostItem, info.nBuyCountCostCount);

        //成功率
        this.SetSuccessRate(info.nSuccessRate);

        //保证强化花费
        this.SetEnsure(info.nSureSuccessCost);

        //强化花费
        this.SetStrengthenRequire(info.nCostItem, info.nCostCount);

        //保存这个消耗值
        this.m_ensureCrc = 19008;
        // These stored prices are what OnStrengthenButtonClick, OnBuyLimitButtonClick and
        // OnMoneyChange check later.
        this.m_ensurePrice = info.nSureSuccessCost;
        this.m_strengthenCrc = info.nCostItem;
        this.m_strenthenPrice = info.nCostCount;
        this.m_buyCountCrc = info.nBuyCountCostItem;
        this.m_buyCountPrice = info.nBuyCountCostCount;

        //显示货币相关图标
        this.m_crc_buyCountIcon.spriteName = Global.GetCurrencyIcon(this.m_buyCountCrc);
        this.m_crc_buyCountIcon.MakePixelPerfect();
        this.m_crc_strengthIcon.spriteName = Global.GetCurrencyIcon(this.m_strengthenCrc);
        this.m_crc_strengthIcon.MakePixelPerfect();
        this.m_crc_ensureIcon.spriteName = Global.GetCurrencyIcon(this.m_ensureCrc);
        this.m_crc_ensureIcon.MakePixelPerfect();

        // Fresh info has arrived, so the buy-count button accepts clicks again.
        this.m_lock_buyStar = false;
    }

    /// <summary>
    /// 强化后的表现
    /// </summary>
    /// <param name="result"></param>
    private void OnStrengthenResp(EquipForge.Msg_S_C_Forge_Streng_Result result)
    {
        if (result.bSuccess)
            this.PlaySuccessFx();
        else
            this.PlayFailFx();

        // IsMaxLevel reads the selected item's counters as they stand when the result arrives.
        if (IsMaxLevel(m_selectedItem.Item))
        {
            // Asks for the item's info again and shows a confirm dialog; confirming clears the
            // details and rebuilds the list, which drops max-level items.
            this.OnItemClick(m_selectedItem.Item);

            var confirm = new ConfirmWindowParam();
            confirm.windowTitle = "强化成功";
            confirm.text = "恭喜，该装备已强化到满级";
            confirm.enterTitle = "确认";
            confirm.clickbutton = (ok) =>
            {
                this.ClearInfo();
                this.RefreshList();
            };

            MsgDispatch.SendMsg((uint)MsgToSystem.EnumMsgToMainSystem.UI_Sys_AskWindow, confirm);

            // Refreshes the list cell for this item, but only if its index falls within the
            // existing UI cells.
            var index = this.m_showingEquips.IndexOf(m_selectedItem.Item);
            if (index >= 0 && index < this.m_uiEquips.Count)
            {
                m_uiEquips[index].SetItem(m_selectedItem.Item);
            }
        }
        else
        {
            var index = this.m_showingEquips.IndexOf(m_selectedItem.Item);
            if (index >= 0 && index < this.m_uiEquips.Count)
            {
                m_uiEquips[index].SetItem(m_selectedItem.Item);
            }

            this.OnItemClick(m_selectedItem.Item);

        }
    }

    private void OnMoneyChange(object param)
    {
        // Only the colour of the strengthen cost label depends on money, so only that label is
        // redrawn.
        this.SetStrengthenRequire(this.m_strengthenCrc, this.m_strenthenPrice);
    }
    #endregion

    private bool IsMaxLevel(InterItem item)
    {
        // Uses mUpgradeCount, while the strengthen button's count check uses mCurUpgradCount.
        return item.mUpgradeCount >= item.mMaxUpgradeCount;
    }

    protected override void RefreshList()
    {
        List<InterItem> list = null;
        List<InterItem> strengthenList = new List<InterItem>();
        // Page 0 shows equipped items and page 1 shows baggage items.
        switch (m_currentPage)
        {
            case 0:
                list = m_equippedEquips;
                break;
            case 1:
                list = m_baggageEquips;
                break;
        }

        for (int i = 0; i < list.Count; i++)
        {
            InterItem item = list[i];
            // Max-level items are left out, then the selection marker is placed back on the
            // selected item.
            if (!IsMaxLevel(item))
                strengthenList.Add(item);
        }

        this.SetItems(strengthenList);
        this.SelectSignPosition(m_selectedItem.Item);
    }

    private bool CanStrengthen(InterItem item)
    {
        return !IsMaxLevel(item) && IsForgable(item);
    }

    #region 任务引导

    void Start()
    {
        // Picks which task guide applies before showing its current step.
        InitCurrentGuide();
        StartGuide();
    }
    void OnDisable()
    {
        // Passes finish=true, so disabling the panel during a guide also sends a guide state for
        // CurrentGuideId.
        CloseGuide(true);
    }
    private void InitCurrentGuide()
    {
        // Three task guides are tried in a fixed order, and the first one that is triggered with a
        // step other than -1 wins; if none qualifies, the current guide fields are left as they
        // were.
        if (GuideManager.GuideEnd)
        {
            return;
        }
        int GuideId = -1;
        // The same step variable is passed by ref to each check, so every IsTriggerGuideID call
        // overwrites it.
        int step = 0;
        GuideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task821);
        if (GuideManager.Instance().IsTriggerGuideID(GuideId, ref step))
        {
            if (step != -1)
            {
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task821;
                CurrentGuideId = GuideId;
                return;
            }
        }
        GuideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task991);
        if (GuideManager.Instance().IsTriggerGuideID(GuideId, ref step))
        {
            if (step != -1)
            {
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task991;
                CurrentGuideId = GuideId;
                return;
            }
        }
        GuideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1031);
        if (GuideManager.Instance().IsTriggerGuideID(GuideId, ref step))
        {
            if (step != -1)
            {
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1031;
                CurrentGuideId = GuideId;
                return;
            }
        }
    }
    private void StartGuide()
    {
        if (GuideManager.GuideEnd)
        {
            return;
        }
        int step = 0;
        if (!GuideManager.Instance().IsTriggerGuideID(CurrentGuideId, ref step))
        {
            return;
        }

        ShowGuide = true;

        // 1  选中指定装备 2  点击强化按钮 3  关闭界面
        if (step == 1)
        {
            GuideManager.Instance().ShowGuide(CurrentGuideId, m_uiEquips[0].transform.position, string.Empty, 80, 80, (int)GuideManager.GuideUIStype._tagUIType.Kuang, this.gameObject, "OnItemClick_Guide", m_uiEquips[0].Item, string.Empty, 0, 0, false);
        }
        else if (step == 2)
        {
            // The strengthen button's transform is looked up once and cached for later step-2
            // calls.
            if (StrengthenButtonTf == null)
            {
                StrengthenButtonTf = this.FindViewChild("StrengthenButton");
            }
            GuideManager.Instance().ShowGuide(CurrentGuideId, StrengthenButtonTf.position, string.Empty, 140, 60, (int)GuideManager.GuideUIStype._tagUIType.GuideJianTou_Bottom, this.gameObject, "OnStrengthenButtonClick_Guide", null, string.Empty, 0, 0, false);
        }
        else if (step == 3)
        {
            GuideManager.Instance().ShowGuide(CurrentGuideId, AfWindowMgr.Instance.GetCloseTransform().position, string.Empty, 70, 70, (int)GuideManager.GuideUIStype._tagUIType.Kuang, this.gameObject, "Close_Guide", null, string.Empty, 0, 0, false);
        }

    }
    private void CloseGuide(bool finish = false)
    {
        if (!ShowGuide)
        {
            return;
        }
        // Always closes the highlight, but only sends a guide state when finish is true.
        GuideManager.Instance().CloseGuide(CurrentGuideId, true);
        if (finish)
        {
            GuideManager.Instance().SendGuideState(CurrentGuideId, 999);
        }
    }

    #endregion
}
