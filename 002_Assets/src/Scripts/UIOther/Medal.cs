/*
 * Drives the medal panel. Start sends Lua requests 103 and 106. Onfn_SetData, registered for
 * message 16406, sorts the replies by window id and talk id. The view reply becomes medalInfo;
 * SetFaceInfo draws it and in turn requests the preview list (104) and the shop items. Other
 * replies fill the preview grid, the help text and the point-shop rows, or trigger the upgrade
 * banner. A set of tweened side windows is tracked by CurWindowSelectindex and
 * LastindowSelectindex: WindowsClose stacks all of them, and WindowsMoveing_Yeild pushes the
 * windows below the selected one down so its description fits.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;
using MedalUtil;

public class Medal : MonoBehaviour
{
    public  GameObject          medalObj;
    public  GameObject          jihuoObj;
    public  GameObject          EquipGetEffect;

    public  UISprite            levelIcon;
    public  UILabel             mLabel_CurMedalName;

    public  UISprite            jifenSlider;
    public  UILabel             jifenLab;
    public  UISprite            buttonBG;

    public  GameObject          upButton;
    public  UILabel             buttonLab;

    public  GameObject          redPonit;           //红点

    private int                 myPoint;            //当前拥有功勋值
    private int                 needPoint;          //当前阶需要功勋值

    public  GameObject          mLoading;           //勋章加载中图标

    InterMsg.InterItemDef       itemdef;            //当前勋章物品信息

    private int                 mNowLevel;          //当前勋章阶数
    private ParticleRenderQ     medalIcoEffect;
    public  UITexture           BgTexture;          //背景贴图
    public  UIPanel             MainPanel;          //当前界面Panel
    public  Transform           effectTra;          //特效容器

    string                      medalIcoNamePre;

    GameObject                  medalEffectObj;

    private bool                 isFirstJiHuo;       //是否首次激活

    public UISprite btnHelp;

    #region   当前勋章
    public  UILabel             mLabel_CurMedalDCMCSCTitle;
    public  UILabel             mLabel_CurMedalDCMCSC;
    public  UILabel             mLabel_CurMedalAC;
    public  UILabel             mLabel_CurMedalMAC;
    /// <summary>
    /// Holds the next medal id slot; not assigned anywhere in this class.
    /// </summary>
    private int                 mNextItemTypeID;                   //下一个勋章的ID

    #endregion

  
    #region   下一阶勋章
    public  UILabel             mLabel_NextMedalDCMCSCTitle;
    public  UILabel             mLabel_NextMedalDCMCSC;
    public  UILabel             mLabel_NextMedalAC;
    public  UILabel             mLabel_NextMedalMAC;
    public  GameObject          loading1;
    public  GameObject          loading2;
    #endregion
    #region    勋章预览
    public  GameObject          medalViewItem;          //预览勋章预设
    public  Transform           contentViewGrid;        //预览勋章预览容器
    /// <summary>
    /// Vertical spacing of preview rows, in local units.
    /// </summary>
    private float               itemwigth            = 106f;
    public  Transform           viewScrollGrid;
    List<GameObject>            mPreviewItem         = new List<GameObject>();
    public  UILabel             mLabel_NextMedalName;
    public  MedalIcon           medalView;

    /// <summary>
    /// Latest medal view reply. SetFaceInfo reads it, including when it runs later through Invoke.
    /// </summary>
    Achieve.Msg_S_C_Xunzhang_View medalInfo;

    #endregion
    #region   勋章说明
    /// <summary>
    /// Filled by the talk id 6 reply. The help popup shows it empty until that reply arrives.
    /// </summary>
    string                      mDesp                = string.Empty;   //勋章说明
    #endregion
    #region   预览加载
    /// <summary>
    /// Only the first shop reply builds rows; later replies are ignored.
    /// </summary>
    private bool                isOnceCreatestore    = true;                 //只加载一次商店的物品信息   
    #endregion

    #region   积分购买
    public  GameObject          jifenBuyItem;
    public  Transform           contentBuyGrid;
    public  List<QuikToBuyItem> itemlist;
    /// <summary>
    /// Vertical spacing of point-shop rows.
    /// </summary>
    private float               buyItemWigth = 124f;

    #endregion


    #region   言情滚动视图
    //左侧星型滚动界面
    public  TweenPosition[]     windows_Left;
    public  TweenPosition[]     windowdes_left;
    public  Transform[]         windows_Left_jiantou;

    /// <summary>
    /// Index of the open side window, or -1 when none is open. LastindowSelectindex remembers which
    /// description to collapse next.
    /// </summary>
    private int                 CurWindowSelectindex = -1;
    private int                 LastindowSelectindex = -1;

    private Vector3             windosOriginalPostion;
    //标题的占用空间高度
    public  float               WindowWeigth_Btn;
    /// <summary>
    /// 标描述占用的高度
    /// </summary>
    public  float[]             WindowWeigths;

    /// <summary>
    /// True once a window has been opened. While it is true, switching windows waits for the
    /// collapse tween before opening the new one.
    /// </summary>
    private bool                ISNeedYeild          = false;

    private bool isFirst;
    private bool isJiHuo;
    #endregion
    void Awake()
    {
        MsgDispatch.AddListener(16406, Onfn_SetData);
        // The first window's starting position is the anchor that every stacked and expanded
        // position is computed from, so it must be read before any tween moves it.
        windosOriginalPostion = windows_Left[0].transform.localPosition;


        // The loop is bounded by windowdes_left.Length, but it also indexes windows_Left and
        // windows_Left_jiantou, so those arrays need at least as many entries. A y-scale of -1 on
        // the arrow marks a closed window; Vector3.one marks an open one.
        for (int i = 0; i < this.windowdes_left.Length; i++)
        {
            this.windowdes_left[i].duration = 0.2f;
            this.windows_Left[i].duration = 0.2f;
            this.windows_Left_jiantou[i].localScale = new Vector3(1, -1, 1);
        }
    }

    void Start()
    {
        Global.SendLuaMsg<string>("Achieve_Syetem", 103, string.Empty);
        Global.SendLuaMsg<string>("Achieve_Syetem", 106, string.Empty);

        isFirst = true;
        isFirstJiHuo = false;

        // Both views stay hidden until the first view reply decides which one to show.
        jihuoObj.SetActive(false);
        medalObj.SetActive(false);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(16406, Onfn_SetData);
    }

    #region    数据更新通知回调
    public void Onfn_SetData(object param)
    {
        // The payload carries "windowid" and "talkid" as boxed ints, plus an optional "msg"
        // Stream. A missing or null stream makes the handler return without doing anything.
        Dictionary<object, object> dic = (Dictionary<object, object>)param;

        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];

        switch (windowid)
        {
            case 10028:
                // 勋章信息
                if (talkid == 4)
                {
                    object objTempMsg;
                    if (!dic.TryGetValue("msg", out objTempMsg)) return;
                    if (objTempMsg == null) return;
                    Stream stream = (Stream)objTempMsg;

                    ParseMsg(stream);
                }
                else if (talkid == 5)
                {
                    object objTempMsg;
                    if (!dic.TryGetValue("msg", out objTempMsg)) return;
                    if (objTempMsg == null) return;
                    Stream stream = (Stream)objTempMsg;

                    MedalPreviewMsg(stream);
                }
                else if (talkid == 6)
                {
                    object objTempMsg;
                    if (!dic.TryGetValue("msg", out objTempMsg)) return;
                    if (objTempMsg == null) return;
                    Stream stream = (Stream)objTempMsg;

                    Achieve.Msg_S_C_XunZhang_Explain msg = Global.ProtoDeserialize<Achieve.Msg_S_C_XunZhang_Explain>(stream);
                    mDesp = msg.strExplain;
                }
                else if (talkid == 7)
                {
                    // Talk id 7 follows a successful upgrade. It re-requests the view and the
                    // preview so the new level is drawn, then shows the type-2 banner.
                    Global.SendLuaMsg<string>("Achieve_Syetem", 103, string.Empty);
                    Global.SendLuaMsg<string>("Achieve_Syetem", 104, string.Empty);
                    LevelUPSucessEffectShow(2);
                    
                }
                break;
            case 10006:
                {
                    object objTempMsg;
                    if (!dic.TryGetValue("msg", out objTempMsg)) return;
                    if (objTempMsg == null) return;


                    Stream stream = (Stream)objTempMsg;

                    Shop.Msg_S_C_Shop_Send_Item msg = Global.ProtoDeserialize<Shop.Msg_S_C_Shop_Send_Item>(stream);

                    // Rows are appended to itemlist in order, so itemlist[j] is the row just
                    // built. This holds only if itemlist starts empty.
                    if (isOnceCreatestore)
                    {
                        List<Shop.sShopItemInfo> itemInfo = msg.itemList;
                        for (int j = 0; j < msg.itemList.Count; j++)
                        {
                            GameObject itemBuy = (GameObject)GameObject.Instantiate(jifenBuyItem);
                            itemBuy.name = (j + 1).ToString();
                            itemBuy.transform.parent = contentBuyGrid;
                            itemBuy.transform.localScale = Vector3.one;
                            // Rows sit 291 to the right of the grid's x and stack downward.
                            // Example: j = 2 is placed at y = -248.
                            itemBuy.transform.localPosition = new Vector3(contentBuyGrid.transform.localPosition.x + 291, -j * buyItemWigth, 0);
                            itemlist.Add(itemBuy.transform.GetComponent<QuikToBuyItem>());
                            itemlist[j].GetGoodsName(itemInfo[j].nItemID);
                            itemlist[j].mRewardItem.AutoSetData(itemInfo[j].nItemID, "0", false);
                            itemlist[j].Init(itemInfo[j].nID, itemInfo[j].nPrice, itemInfo[j].nCostID);
                        }
                        isOnceCreatestore = false;
                    }
                   
                   
                }       
                break;
        }
    }
   
    #endregion
 
    #region    勋章数据
    void ParseMsg(Stream stream)
    {
        Achieve.Msg_S_C_Xunzhang_View buffer_view = Global.ProtoDeserialize<Achieve.Msg_S_C_Xunzhang_View>(stream);

        medalInfo = buffer_view;

        //勋章处于未激活状态
        if (medalInfo.nOpenInfo == 0)
        {
            isJiHuo = true;
            jihuoObj.SetActive(true);
            //激活界面
            windows_Left[0].GetComponent<BoxCollider>().enabled = false;
            windows_Left[1].GetComponent<BoxCollider>().enabled = false;
            windows_Left[2].GetComponent<BoxCollider>().enabled = false;
            // Marks that the next active reply is the one that follows activation, so it plays the
            // activation effect.
            isFirstJiHuo = true;
        }
        else
        {
            if (isFirstJiHuo)
            {
                // Delays the swap to the medal view by 0.5 s so the activation effect plays first.
                // Both invoked methods read medalInfo at that moment.
                Invoke("SetAct", 0.5f);
                Invoke("SetFaceInfo",0.5f);
                LevelUPSucessEffectShow(1);
            }
            else
                SetFaceInfo();
        }
    }
    void SetAct()
    {
        medalObj.SetActive(true);
        jihuoObj.SetActive(false);
        isFirstJiHuo = false;
    }
    void SetFaceInfo()
    {
        // On the first draw, window 0 is opened directly, without the close-then-open sequence.
        if (isFirst)
        {
            CurWindowSelectindex = 0;
            WindowsMoveing_Yeild();
            isFirst = false;
        }
        medalObj.SetActive(true);
        //0,1,2解除可点击状态
        windows_Left[0].GetComponent<BoxCollider>().enabled = true;
        windows_Left[1].GetComponent<BoxCollider>().enabled = true;
        windows_Left[2].GetComponent<BoxCollider>().enabled = true;

        //设置当前阶
        mNowLevel = medalInfo.nNowLevel;

        // Pads levels below 10 to two digits: level 7 gives "jie_07", and level 12 gives "jie_12".
        if (medalInfo.nNowLevel < 10)
        {
            levelIcon.spriteName = "jie_0" + medalInfo.nNowLevel;
        }
        else
        {
            levelIcon.spriteName = "jie_" + medalInfo.nNowLevel;
        }
        MedalEffect(medalInfo.nNowLevel);
        //设置功勋值
        jifenLab.text = medalInfo.nNowPoint + "/" + medalInfo.nNeedPoint;
        // Example: 30 of 120 points gives a fill of 0.25. The red dot appears once the current
        // points reach the requirement.
        jifenSlider.fillAmount = (float)medalInfo.nNowPoint / (float)medalInfo.nNeedPoint;//bar1的FillAmount
        if (medalInfo.nNowPoint >= medalInfo.nNeedPoint)
        {
            redPonit.SetActive(true);
        }
        else
        {
            redPonit.SetActive(false);
        }
       
       
        //设置士兵信息
        SetData(medalInfo.nNowItemId, medalInfo.nNextItemId);

        //请求勋章预览信息
         Global.SendLuaMsg<string>("Achieve_Syetem", 104, string.Empty);
        //商店加载
         Global.RequestShopItem(medalInfo.nShopId);
    }
    #endregion

    /// <summary>
    /// 勋章特效
    /// </summary>
    /// <param name="nNowLevel"></param>
    void MedalEffect(int nNowLevel)
    {
        //相同阶
        if (medalEffectObj != null && medalEffectObj.name == "Medal_" + nNowLevel)
        {
            return;
        }
        //不同阶
        if (medalEffectObj != null && medalEffectObj.name != "Medal_" + nNowLevel)
        {
            DestroyImmediate(medalEffectObj);
            medalEffectObj = null;
        }
        
        medalIcoNamePre = "Medal_" + nNowLevel;
        // The prefab is loaded from Resources under MedalEffect/Medal_<level>.
        medalEffectObj = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("MedalEffect/" + medalIcoNamePre));

        medalEffectObj.transform.SetParent(effectTra);
        medalEffectObj.transform.localScale = Vector3.one;
        medalEffectObj.transform.localPosition = Vector3.zero;
        // Renaming matters because Instantiate appends "(Clone)". Without it, the same-level check
        // above would never match.
        medalEffectObj.name = medalIcoNamePre;


        // Places the particles 100 queue slots past the panel's base queue plus the background
        // depth minus one. Example: base 3000 and depth 5 give 3104.
        int renderQ = MainPanel.startingRenderQueue + BgTexture.depth - 1 + 100;
        medalIcoEffect = medalEffectObj.GetComponent<ParticleRenderQ>();
        medalIcoEffect.SetRenderQ(renderQ, false);

        medalEffectObj.SetActive(true);
        mLoading.SetActive(false);
        
    }
    #region    当前阶  和  下一个阶  数据
    void SetData(int nNowItemId, int nNextItemId)
    {
        lock (Global.mInterClient.mItemDesp2)
        {
            EquipUtil.GetDesp(nNowItemId, SetNowDesp, null);
        }

        // A next item id of 0 means the medal is at its top level. The max-level view is shown and
        // no next lookup is made.
        if (nNextItemId == 0)
        {          
            ShowNoNextMedal();
            return;
        }
        lock (Global.mInterClient.mItemDesp2)
        {
            EquipUtil.GetDesp(nNextItemId, SetNextDesp, null);
        }
    }
    #region      设置当前阶  数据
    void SetNowDesp(InterMsg.InterItemDef itemDef, System.Object param)
    {
        // A null definition leaves the loading icon visible and the labels unchanged.
        if (null == itemDef)
        {
            return;
        }

        loading1.SetActive(false);
    
        mLabel_CurMedalName.text = itemDef.mName;

        mLabel_CurMedalDCMCSC.text = "[9a8c7d]物理攻击：[-]" + itemDef.mDC + " - " + itemDef.mDCMax;
        mLabel_CurMedalAC.text = "[9a8c7d]魔法攻击：[-]" + itemDef.mMC + " - " + itemDef.mMCMax;
        mLabel_CurMedalMAC.text = "[9a8c7d]道术攻击：[-]" + itemDef.mSC + " - " + itemDef.mSCMax;
    }
    #endregion
    #region      设置下一阶  数据
    void SetNextDesp(InterMsg.InterItemDef itemNextDef, System.Object param)
    {
        if (null == itemNextDef)
        {
            return;
        }

        loading2.SetActive(false);

        mLabel_NextMedalDCMCSC.text = "[9a8c7d]物理攻击：[-][00ff00]" + itemNextDef.mDC + " - " + itemNextDef.mDCMax+"[-]";
        mLabel_NextMedalAC.text = "[9a8c7d]魔法攻击：[-][00ff00]" + itemNextDef.mMC + " - " + itemNextDef.mMCMax + "[-]";
        mLabel_NextMedalMAC.text = "[9a8c7d]道术攻击：[-][00ff00]" + itemNextDef.mSC + " - " + itemNextDef.mSCMax + "[-]";

    }
    #endregion
    #endregion
    #region   已满阶状态界面      MedalUI更新
    /// <summary>
    /// Besides clearing the next-level stats, this disables the upgrade button's collider and hides
    /// the red dot even when the points suffice.
    /// </summary>
    void ShowNoNextMedal()
    {
        loading2.SetActive(false);

        mLabel_NextMedalDCMCSC.text = string.Empty;
        mLabel_NextMedalAC.text = string.Empty;
        mLabel_NextMedalMAC.text = "[9a8c7d]              已满阶[-]";

        redPonit.SetActive(false);

        buttonBG.spriteName = "button_3";
        upButton.GetComponent<BoxCollider>().enabled = false;
        buttonLab.text = "已满级";
    }
    #endregion

    #region    勋章预览界面
    void MedalPreviewMsg(Stream stream)
    {
        // Clears the old rows before rebuilding, so repeated preview replies do not stack
        // duplicates.
        mPreviewItem.Clear();
        if (contentViewGrid.childCount != 0)
        {
            NGUITools.DestroyChildren(contentViewGrid);
        }

        Achieve.Msg_S_C_Xunzhang_Preview buffer_view = Global.ProtoDeserialize<Achieve.Msg_S_C_Xunzhang_Preview>(stream);

        List<Achieve.sXunzhangPreviewInfo> createPreview = buffer_view.XunZhangList;
        for (int i = 0; i < createPreview.Count; i++)
        {
            GameObject item = (GameObject)GameObject.Instantiate(medalViewItem);
            item.name = (i + 1).ToString();
            item.transform.parent = contentViewGrid;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(contentViewGrid.transform.localPosition.x, -i * itemwigth, 0);
            MedalIcon s = item.GetComponent<MedalIcon>();

            s.SetMedalIcon(createPreview[i].nItemId, createPreview[i].nLevel);
            mPreviewItem.Add(item);
            
        }

        for (int j = 0; j < mPreviewItem.Count; j++)
        {
            // Shifts every row up by (current level - 1) rows, so the row for the current level
            // lands at y 0. Example: at level 4, row i = 3 moves from -318 to 0. This assumes the
            // list is ordered from level 1 and that a view reply has already set mNowLevel.
            mPreviewItem[j].transform.localPosition += new Vector3(0, (mNowLevel - 1) * itemwigth, 0);
        }
    }
    #endregion

    #region   激活点击
    public void OnJiHuoClick()
    {
        // isJiHuo is set only by an inactive view reply, so repeated clicks send the activation
        // request once per such reply.
        if (isJiHuo)
        {
            Global.SendLuaMsg<string>("Achieve_Syetem", 105, string.Empty);
            isJiHuo = false;
        }
        
    }
    #endregion

    #region   升阶点击
    public void OnLevelupClick()
    {
        // Upgrade sends the same Lua request, 105, that activation uses.
        Global.SendLuaMsg<string>("Achieve_Syetem", 105, string.Empty);
    }
    #endregion

    /// <summary>
    /// 勋章士兵升阶成功特效 Type = 1时为激活特效,Type = 2升阶提示条
    /// </summary>
    void LevelUPSucessEffectShow(int Type)
    {
        // Cancels any pending hide and hides at once, so a second call restarts the 2 s timer
        // instead of being cut short by the first call's timer.
        CancelInvoke("LevelUPSucessEffectHide");
        LevelUPSucessEffectHide();
        if (Type == 1)
        {
            // Each type-1 call adds a new effect instance under EquipGetEffect.
            GameObject equip_get_effect = Instantiate(Resources.Load("MedalEffect/jihuoEffect")) as GameObject;

            equip_get_effect.transform.parent = EquipGetEffect.transform;
            equip_get_effect.transform.localScale = Vector3.one;
            equip_get_effect.transform.localPosition = Vector3.zero;

            EquipGetEffect.SetActive(true);
            SoundMgr.Instance.PlaySound(SoundLayer.UIFx, "success", 1.0f, 0.0f, false);            
        }
        else if (Type == 2)
        {
            Global.uiMsgReceive.PlayLevelUPEffect(new Vector3(-150, 68, 0));
        }
        // The hide only deactivates the container; the type-2 banner is not touched here.
        Invoke("LevelUPSucessEffectHide", 2f);
    }

    /// <summary>
    /// 勋章士兵升阶成功特效 关闭
    /// </summary>
    void LevelUPSucessEffectHide()
    {
        EquipGetEffect.SetActive(false);
    }

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }

    #region    协战 左侧按钮组言情特效
    private void WindowsMoving()
    {
        // All windows are collapsed first. If one was already open, the expand waits for the
        // description's collapse tween, which Awake sets to 0.2 s.
        WindowsClose();

        if (ISNeedYeild)
        {
            Invoke("WindowsMoveing_Yeild", windowdes_left[this.CurWindowSelectindex].duration);
        }
        else
        {
            WindowsMoveing_Yeild();
        }
    }

    private void WindowsMoveing_Yeild()
    {
        // Setting this makes later window switches wait for the collapse.
        this.ISNeedYeild = true;

        WindowsInit();

        if (CurWindowSelectindex < 0)
        {
            return;
        }

        // Only the windows below the selected one move, down by the selected description's height.
        // Example: with an origin y of 0, a button height of 60 and WindowWeigths[0] = 200, window
        // 2 goes to -320.
        for (int i = CurWindowSelectindex + 1; i < windows_Left.Length; i++)
        {
            Vector3 old = windows_Left[i].transform.localPosition;

            windows_Left[i].from = old;
            windows_Left[i].to = new Vector3(windosOriginalPostion.x, windosOriginalPostion.y
                - i * this.WindowWeigth_Btn
                - WindowWeigths[CurWindowSelectindex],
                windosOriginalPostion.z);
            // Each tween restarts from the window's current position, so an interrupted tween
            // still moves smoothly to the new target.
            windows_Left[i].ResetToBeginning();
            windows_Left[i].PlayForward();
        }

        LastindowSelectindex = CurWindowSelectindex;
        this.windowdes_left[LastindowSelectindex].PlayForward();
        this.windows_Left_jiantou[CurWindowSelectindex].localScale = Vector3.one;
    }

    private void WindowsInit()
    {
        switch (CurWindowSelectindex)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                break;
        }
    }

    void WindowsClose()
    {
        if (LastindowSelectindex >= 0)
        {
            // Collapses the previously opened description and flips its arrow back to the closed
            // look.
            windowdes_left[LastindowSelectindex].PlayReverse();
            this.windows_Left_jiantou[LastindowSelectindex].localScale = new Vector3(1, -1, 1);
        }

        for (int i = 0; i < windowdes_left.Length; i++)
        {
            Vector3 old = windows_Left[i].transform.localPosition;
            windows_Left[i].from = old;
            // The stacked layout puts window i at origin.y - i * WindowWeigth_Btn.
            windows_Left[i].to = new Vector3(windosOriginalPostion.x, windosOriginalPostion.y
                - i * this.WindowWeigth_Btn,
                windosOriginalPostion.z);
            windows_Left[i].ResetToBeginning();
            windows_Left[i].PlayForward();
        }
    }
    public void Window_Abbtritute_Clisk()
    {
        this.ClickSound();

        // Clicking the open window closes it. Clearing ISNeedYeild makes the next open immediate,
        // because nothing is left to collapse. The two handlers below follow the same toggle for
        // indices 1 and 2.
        if (CurWindowSelectindex != 0)
        {
            CurWindowSelectindex = 0;
            WindowsMoving();
        }
        else
        {
            WindowsClose();
            this.CurWindowSelectindex = -1;
            this.ISNeedYeild = false;
        }
    }
    public void Window_ShenqiPriview_Click()
    {
        this.ClickSound();

        if (CurWindowSelectindex != 1)
        {
            CurWindowSelectindex = 1;
            WindowsMoving();
        }
        else
        {
            WindowsClose();
            this.CurWindowSelectindex = -1;
            this.ISNeedYeild = false;
        }
    }

    public void Window_JiejingBuy_Click()
    {
        this.ClickSound();

        if (CurWindowSelectindex != 2)
        {
            CurWindowSelectindex = 2;
            WindowsMoving();

           
        }
        else
        {
            WindowsClose();
            this.CurWindowSelectindex = -1;
            this.ISNeedYeild = false;
        }
    }
    #endregion

    #region    为勋章说明小弹窗赋值
    public void OnHelpPress()
    {
        this.ClickSound();
        PubHelp.Instance.ShowHelp("勋章说明", mDesp,
                                  99, "Default", 792, 412, 1f);
        // The button is tinted gray while pressed; OnHelpRelease closes the popup and restores the
        // tint.
        btnHelp.color = Color.gray;
    }

    public void OnHelpRelease()
    {
        PubHelp.Instance.Close();
        btnHelp.color = Color.white;
    }
    #endregion
}
