/*
 * Drives an upgrade screen for four item kinds. Requestor picks the kind from the menu name,
 * stores it in CurShenqiKind and sends view, preview and explanation requests through
 * NetMessageSend. MsgRecive then writes the replies for window 10012 into shared fields such as
 * level, grade, experience and item ids. Init redraws the stars, experience bar, level button and
 * icon prefab from those fields, and WindowsMoving, WindowsClose and WindowsMoveing_Yeild animate
 * a column of collapsible side windows that WindowsInit fills. Requestor must run before Init,
 * because Init writes to BtnLevelUpLabel, which only Requestor assigns.
 */
using ZalvaNo;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ShenqiSystemUIPanel : CustomBehavior
{
    /// <summary>
    /// System name passed as the first argument of every Global.SendLuaMsg call made by
    /// NetMessageSend.
    /// </summary>
    private static string SYTEM = "ShenQi";
    public GameObject All;
    public GameObject LoadingEffect;
    public GameObject GetYindao;
    public GameObject GetFinish;
    public GameObject EquipGetEffectPartent;
    public GameObject Btn_EquipDesShow;
    private UISprite Btn_EquipDesShowSprite;
    public GameObject EquipGetYindao;
    public GameObject Btn_EquipGet;
    public UISprite EquipLevelIco;
    public UISprite[] EquipLevelIco_Xing;
    public UISprite EquipLvelUpEXSlider;
    public UILabel EquipLevelExDesLabel;
    public ShenqiViewPanel ShenqiViewPanel;
    public ShenqiJiejingBuyPanel EquipJiejingViewPanel;
    public shenqiDesPanel shenqidespanel;
    public shenqiGetpathPanel shenqigetpathpanel;
    /// <summary>
    /// Index of the open side window, where -1 means none is open; MsgRecive sets it to 0 on the
    /// first view reply so window 0 opens by default.
    /// </summary>
    private int CurWindowSelectindex = -1;
    private int LastindowSelectindex = -1;
    public UIButton Btn_LevelUP;
    public GameObject Btn_LevelUPEffect;
    public UILabel UPTipLabel;
    private UILabel BtnLevelUpLabel;
    public TweenPosition[] windows_Left;
    public TweenPosition[] windowdes_left;
    public Transform[] windows_Left_jiantou;
    private Vector3 windosOriginalPostion;
    public float WindowWeigth_Btn;
    public float[] WindowWeigths;
    private bool ISEquipGet;
    /// <summary>
    /// nNowGrade, nNeedExp and nNowLevel start at -1, meaning no view reply has arrived yet;
    /// MsgRecive relies on this to skip effects on the first reply and to ignore experience pushes
    /// before it.
    /// </summary>
    private int nNowGrade = -1;
    private int nNowExp;
    private int nNeedExp = -1;
    private int nNowLevel = -1;
    private int nNowItemId;
    private int nNextItemId;
    /// <summary>
    /// Set once a side window has been opened, so the next WindowsMoving waits for the old window's
    /// collapse tween before opening another.
    /// </summary>
    private bool ISNeedYeild;
    private ShenQi.sShenQiPreviewInfo[] idtemps;
    private bool ISMaxLevel;
    public string shenqides1;
    private int CurShenqiKind = 1;
    private ParticleRenderQ ShenqiIcoEffect;

    public UITexture BgTexture;
    public UIPanel MainPanel;
    public Transform shenqiicopartent;
    /// <summary>
    /// The prefix is set per kind in Requestor and the suffix is the level in Init; together they
    /// name the icon prefab, such as "shenfu" plus "3" giving "shenfu3".
    /// </summary>
    private string shenqiicoNamePre;
    private string shenqiicoNameSuf;
    private GameObject Shenqiicotemp;
    private UnityEngine.Object Shenqiicotemptemp;
    /// <summary>
    /// Stays true until the first animated layout, so the first Init after the item is obtained
    /// animates the windows open instead of only refreshing their content.
    /// </summary>
    private bool ISFrist = true;
    /// <summary>
    /// True for the kinds whose third window is the purchase panel; for the others that window is
    /// removed and index 2 means the path panel.
    /// </summary>
    private bool ISHaveJieJingBuy;

    private bool ISHaveRedPoint = false;
    /// <summary>
    /// The type number is both the message type sent and the selector for which request body to
    /// build; each body carries CurShenqiKind, and unknown types send nothing.
    /// </summary>
    private void NetMessageSend(int type)
    {
        switch (type)
        {
            case 100://开启界面
                var open = new ShenQi.Msg_C_S_Open_View();
                open.strType = CurShenqiKind;
                Global.SendLuaMsg(SYTEM, type, open);
                break;
            case 101://升级
                var upgrade = new ShenQi.Msg_C_S_Upgrade_ShenQi();
                upgrade.strType = CurShenqiKind;
                Global.SendLuaMsg(SYTEM, type, upgrade);
                break;
            case 102://预览
                var preview = new ShenQi.Msg_C_S_Preview();
                preview.strType = CurShenqiKind;
                Global.SendLuaMsg(SYTEM, type, preview);
                break;
            case 103:
                var explain = new ShenQi.Msg_C_S_ShenQi_Explain();
                explain.strType = CurShenqiKind;
                Global.SendLuaMsg(SYTEM, type, explain);
                break;
            default:
                break;
        }

    }
    void Awake()
    {

        // The description button is handled on press and release, not click, so the help popup
        // stays up only while it is held.
        UIEventListener.Get(Btn_EquipDesShow).onPress = Btn_EquipDesShowPress;
        Btn_EquipDesShowSprite = Btn_EquipDesShow.GetComponent<UISprite>();

        // Button 0's starting spot is the anchor for the whole column; every later position is
        // this point minus multiples of WindowWeigth_Btn.
        windosOriginalPostion = windows_Left[0].transform.localPosition;

        //设置按钮动画
        for (int i = 0; i < windowdes_left.Length; ++i)
        {
            // The loop runs over windowdes_left's length but also indexes windows_Left and
            // windows_Left_jiantou, so those arrays must be at least as long.
            windowdes_left[i].duration = 0.2f;
            windows_Left[i].duration = 0.2f;

            // A vertically flipped arrow marks a closed window; WindowsMoveing_Yeild sets it to
            // Vector3.one when its window opens.
            windows_Left_jiantou[i].localScale = new Vector3(1, -1, 1);
        }
    }

    void OnEnable()
    {
        // Listeners are added in OnEnable and removed in OnDisable so that a hidden panel gets no
        // updates and no handler is registered twice.
        MsgDispatch.AddListener(16406, MsgRecive);
        MsgDispatch.AddListener(32877, RedPointUpdate);
    }
    void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, MsgRecive);
        MsgDispatch.RemoveListener(32877, RedPointUpdate);
    }
    private void MsgRecive(object param)
    {
        // The payload must be a dictionary with "windowid", "talkid" and "msg" keys; a missing key
        // or wrong type throws before the try block.
        Dictionary<object, object> Param = (Dictionary<object, object>)param;
        int _Window_id = (int)Param["windowid"];
        int _talkId = (int)Param["talkid"];
        Stream _msg = (Stream)Param["msg"];

        //神器系统界面
        if (_Window_id == 10012)
        {
            // A null stream is ignored; deserialization errors inside the try are logged through
            // Debug.LogError and the message is dropped.
            if (_msg != null)
            {
                try
                {
                    switch (_talkId)
                    {
                        case 1:
                            {
                                ShenQi.Msg_S_C_View_Info Info = Global.ProtoDeserialize<ShenQi.Msg_S_C_View_Info>(_msg);
                                ISEquipGet = Info.bOpenState;
                                nNowExp = Info.nNowExp;
                                nNeedExp = Info.nNeedExp;
                                nNowItemId = Info.nNowItemId;
                                nNextItemId = Info.nNextItemId;

                                if (CurWindowSelectindex == -1)
                                {
                                    LastindowSelectindex = -1;
                                    CurWindowSelectindex = 0;
                                }
                                // A current item with no next item means the top level; ISMaxLevel
                                // is not cleared here, only by Requestor.
                                if (nNowItemId != 0 && nNextItemId == 0)
                                {
                                    ISMaxLevel = true;
                                }
                                // A new preview is requested only when the current kind is 1.
                                if (CurShenqiKind == 1)
                                { NetMessageSend(102); }
                                // Effects play only when level or grade changed and an earlier
                                // reply was already stored; on the first reply both are still -1,
                                // so only the values are saved.
                                if (nNowLevel != Info.nNowLevel || nNowGrade != Info.nNowGrade)
                                {
                                    if (nNowLevel >= 0 && nNowGrade >= 0)
                                    {

                                        // Moving away from level 0 and grade 0 plays the
                                        // LevelUPSucessEffectShow(1) effect and delays Init by 0.5
                                        // seconds; CancelInvoke keeps repeated replies from
                                        // stacking redraws, and the early return skips the
                                        // immediate Init.
                                        if (nNowLevel == 0 && nNowGrade == 0)
                                        {
                                            CancelInvoke("Init");
                                            nNowGrade = Info.nNowGrade;
                                            nNowLevel = Info.nNowLevel;

                                            Invoke("Init", 0.5f);

                                            LevelUPSucessEffectShow(1);
                                            return;
                                        }
                                        else if (nNowLevel < Info.nNowLevel)
                                        {
                                            Global.uiMsgReceive.PlayLevelUPEffect(new Vector3(-148, 68, 0));
                                        }
                                        else
                                        {
                                            Global.uiMsgReceive.PlaySucceedEffect(new Vector3(-148, 68, 0));
                                        }
                                    }
                                }
                                nNowGrade = Info.nNowGrade;
                                nNowLevel = Info.nNowLevel;
                                Init();
                                break;
                            }
                        case 2:
                            {
                                ShenQi.Msg_S_C_Preview Info = Global.ProtoDeserialize<ShenQi.Msg_S_C_Preview>(_msg);
                                // The preview list is stored for WindowsInit and also pushed at
                                // once to ShenqiViewPanel, whether or not that window is open.
                                idtemps = Info.ItemList.ToArray();
                                ShenqiViewPanel.Show(nNowItemId, idtemps, shenqides1);
                                break;
                            }
                        case 3:
                            {
                                ShenQi.Msg_S_C_ShenQi_Explain Info = Global.ProtoDeserialize<ShenQi.Msg_S_C_ShenQi_Explain>(_msg);
                                // Only stored; the text is shown later by the preview window and
                                // by the press-and-hold help popup.
                                shenqides1 = Info.strExplain;

                                break;
                            }
                        case 4:
                            {
                                ShenQi.Msg_S_C_ShenQi_Exp Info = Global.ProtoDeserialize<ShenQi.Msg_S_C_ShenQi_Exp>(_msg);
                                // Experience pushes for another kind are ignored, and nNeedExp >=
                                // 0 skips them until a view reply has set the requirement.
                                if (CurShenqiKind == Info.nShenQiType)
                                {
                                    nNowExp = Info.nNowExp;
                                    if (nNeedExp >= 0)
                                    {
                                        // A requirement of 0 divides by 1, and the ratio is capped
                                        // at 1; for example 150/100 gives 1.5, capped to 1, while
                                        // 30/120 gives 0.25.
                                        float num = (float)nNowExp / (float)(nNeedExp == 0 ? 1 : nNeedExp);
                                        if (num > 1)
                                        {
                                            num = 1;
                                        }
                                        EquipLvelUpEXSlider.fillAmount = num;
                                        EquipLevelExDesLabel.text = string.Format("{0}/{1}", nNowExp, nNeedExp);

                                        if (nNowItemId != 0 && nNextItemId == 0)
                                        {
                                            ISMaxLevel = true;

                                        }
                                        if (ISMaxLevel)
                                        {
                                            Btn_LevelUPEffect.SetActive(false);

                                        }
                                    }
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                }
            }
        }

    }
    /// <summary>
    /// When the item is obtained, Init redraws every stat from the fields MsgRecive filled;
    /// otherwise it shows only the guide view. In both cases it then lays out the side windows.
    /// </summary>
    public void Init()
    {
        if (ISEquipGet)
        {
            GetYindao.SetActive(false);
            GetFinish.SetActive(true);


            //检查等级
            for (int i = 0; i < nNowGrade; i++)
            {
                // The first nNowGrade stars are lit and the rest turned off; for example grade 3
                // of five lights indexes 0 to 2.
                EquipLevelIco_Xing[i].spriteName = "star_on";
            }
            for (int i = nNowGrade; i < EquipLevelIco_Xing.Length; i++)
            {
                EquipLevelIco_Xing[i].spriteName = "star_off";
            }

            float num = (float)nNowExp / (float)(nNeedExp == 0 ? 1 : nNeedExp);
            if (num > 1)
            {
                num = 1;
            }
            EquipLvelUpEXSlider.fillAmount = num;
            // The level-up button's glow follows the red-point state, except that the max-level
            // branch below turns it off.
            Btn_LevelUPEffect.SetActive(ISHaveRedPoint);
            EquipLevelExDesLabel.text = string.Format("{0}/{1}", nNowExp, nNeedExp);
            // The level badge sprite name is built from the level, so level 3 gives "jie_03".
            EquipLevelIco.spriteName = "jie_0" + nNowLevel;

            shenqiicoNameSuf = nNowLevel.ToString();

            if (ISMaxLevel)
            {
                Btn_LevelUP.GetComponent<UISprite>().spriteName = "button_3";
                BtnLevelUpLabel.text = "已满级";
                Btn_LevelUPEffect.SetActive(false);

            }
            else
            {
                Btn_LevelUP.normalSprite = "button_1";
                BtnLevelUpLabel.text = "升星";
            }

            // The loading effect stays on until EquipIcoinit runs, which can be later if the item
            // description must be fetched first.
            LoadingEffect.SetActive(true);

            // If the description is not cached, EquipUtil.GetDesp is called with SetDesp as its
            // callback, and SetDesp builds the icon only when a definition is returned.
            if (!Global.mInterClient.mItemDesp2.ContainsKey(nNowItemId))
            {
                EquipUtil.GetDesp(nNowItemId, SetDesp);
            }
            else
            {
                EquipIcoinit();
            }
        }
        else
        {

            GetYindao.SetActive(true);
            GetFinish.SetActive(false);

            LoadingEffect.SetActive(false);
        }

        All.SetActive(true);

        // After the first animated layout, later redraws only refresh the open window's content;
        // the first one, or any while the item is not obtained, goes through WindowsMoving.
        if (ISEquipGet && !ISFrist)
        {
            WindowsInit();
        }
        else
        {
            WindowsMoving();
        }
    }
    /// <summary>
    /// Needs Shenqiicotemp to be set, so it is called only from EquipIcoinit after the prefab is
    /// created.
    /// </summary>
    public void StartExecute()
    {

        // The icon's particles draw 10 queues above the background, and a child named "GameObject"
        // draws 2 higher; for example start queue 3000 and depth 2 give 3012 and 3014.
        int RenderQ = MainPanel.startingRenderQueue + BgTexture.depth + 10;
        ShenqiIcoEffect = Shenqiicotemp.GetComponent<ParticleRenderQ>();
        ShenqiIcoEffect.SetRenderQ(RenderQ, false);
        Transform child = Shenqiicotemp.transform.Find("GameObject");
        if (child != null)
        {
            ParticleRenderQ _particle = child.GetComponent<ParticleRenderQ>();
            if (_particle != null)
            {
                _particle.SetRenderQ(RenderQ + 2, false);
            }
        }
        Shenqiicotemp.SetActive(true);

    }
    private void EquipIcoinit()
    {
        // The icon is reused when its name already matches prefix plus level, so a redraw at the
        // same level reloads nothing; a different level destroys it and loads the new prefab.
        if (Shenqiicotemp != null && Shenqiicotemp.name == (shenqiicoNamePre + shenqiicoNameSuf))
        {
            LoadingEffect.SetActive(false);
            return;
        }
        else if (Shenqiicotemp != null && Shenqiicotemp.name != (shenqiicoNamePre + shenqiicoNameSuf))
        {

            GameObject.Destroy(Shenqiicotemp);
            Shenqiicotemp = null;
        }
        // Loads the prefab from Resources at "shenqieffect/" plus the name, such as
        // "shenqieffect/shenfu3".
        Shenqiicotemp = GameObject.Instantiate(Resources.Load<GameObject>("shenqieffect/" + shenqiicoNamePre + shenqiicoNameSuf));
        Shenqiicotemp.transform.SetParent(shenqiicopartent);
        Shenqiicotemp.transform.localScale = Vector3.one;
        Shenqiicotemp.transform.localPosition = Vector3.zero;
        Shenqiicotemp.name = (shenqiicoNamePre + shenqiicoNameSuf);


        StartExecute();
        LoadingEffect.SetActive(false);
    }
    private void SetDesp(InterMsg.InterItemDef itemDef, object param)
    {

        if (itemDef != null)
        {
            EquipIcoinit();

        }
    }

    /// <summary>
    /// A non-empty string in menu.param takes priority over menu.menu and also switches the menu
    /// button to that name.
    /// </summary>
    public override void Requestor(FullShieldWindowMsg menu)
    {
        LoadingEffect.SetActive(true);
        BtnLevelUpLabel = Btn_LevelUP.transform.Find("Label").GetComponent<UILabel>();

        // Content is hidden and flags are reset until the view reply arrives and Init redraws
        // them.
        All.SetActive(false);
        LoadingEffect.SetActive(true);
        ISMaxLevel = false;
        ISEquipGet = false;
        string _menuName;
        if (menu.param != null && (string)menu.param != string.Empty)
        {
            _menuName = (string)menu.param;
            AfMenuController.ChangeMenuButtonWithName(_menuName);
        }
        else
        {
            _menuName = menu.menu;
        }
        // An unknown name leaves CurShenqiKind at its previous value and sends no open request,
        // but the preview and explanation requests below are still sent.
        switch (_menuName)
        {
            case "神符":
                ISHaveJieJingBuy = false;
                JieJingBuyRemove();
                CurShenqiKind = 1;
                NetMessageSend(100);
                shenqiicoNamePre = "shenfu";
                UPTipLabel.text = "升至下一星级需要消耗神符碎片";
                break;
            case "神盾":
                ISHaveJieJingBuy = false;
                JieJingBuyRemove();
                CurShenqiKind = 2;
                NetMessageSend(100);
                shenqiicoNamePre = "shendun";
                UPTipLabel.text = "升至下一星级需要消耗神盾碎片";
                break;
            case "神剑":
                ISHaveJieJingBuy = true;
                CurShenqiKind = 3;
                NetMessageSend(100);
                shenqiicoNamePre = "shenjian";
                UPTipLabel.text = "升至下一星级需要消耗神剑碎片";
                break;
            case "神珠":
                ISHaveJieJingBuy = true;
                CurShenqiKind = 4;
                NetMessageSend(100);
                shenqiicoNamePre = "shenzhu";
                UPTipLabel.text = "升至下一星级需要消耗神珠碎片";
                break;
            default:
                break;
        }

        NetMessageSend(102);
        NetMessageSend(103);

        ISHaveRedPointJuge();
    }

    /// <summary>
    /// Sets the red-point flag from the notice system status for the current kind's name; any
    /// status above 0 counts, and an unknown kind leaves it false.
    /// </summary>
    void ISHaveRedPointJuge()
    {
        ISHaveRedPoint = false;
        switch (CurShenqiKind)
        {
            case 1:
                ISHaveRedPoint = Global.uiMsgReceive.mNoticeSystem.GetStatusByName("神符") > 0;
                break;
            case 2:
                ISHaveRedPoint = Global.uiMsgReceive.mNoticeSystem.GetStatusByName("神盾") > 0;
                break;
            case 3:
                ISHaveRedPoint = Global.uiMsgReceive.mNoticeSystem.GetStatusByName("神剑") > 0;
                break;
            case 4:
                ISHaveRedPoint = Global.uiMsgReceive.mNoticeSystem.GetStatusByName("神珠") > 0;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called on message 32877 to re-read the red-point state and update the level-up glow right
    /// away.
    /// </summary>
    void RedPointUpdate(object paracm)
    {
        ISHaveRedPointJuge();
        Btn_LevelUPEffect.SetActive(ISHaveRedPoint);
    }

    /// <summary>
    /// The length check makes this run only once per instance, because it shrinks the window arrays
    /// from four entries to three.
    /// </summary>
    void JieJingBuyRemove()
    {
        if (windowdes_left.Length < 4)
        {
            return;
        }


        // The description, preview and path panels are grown by 44 in clip region and background,
        // and their closed tween start points are shifted by one button height to fill the space
        // left by the removed button.
        shenqidespanel.GetComponent<UIPanel>().clipOffset = new Vector4(0, -148.36f, 0, 0);
        shenqidespanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 300, 434);
        shenqidespanel.transform.Find("archor/BG").GetComponent<UISprite>().height += 44;
        windowdes_left[0].from = new Vector3(windowdes_left[0].from.x, windowdes_left[0].from.y + WindowWeigth_Btn, windowdes_left[0].from.z);
        windowdes_left[0].PlayReverse();

        ShenqiViewPanel.GetComponent<UIPanel>().clipOffset = new Vector4(-152f, -122.43f, 0, 0);
        ShenqiViewPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 303f, 440.6f);
        ShenqiViewPanel.transform.Find("archor/Scroll View").GetComponent<UIPanel>().clipOffset = new Vector4(-153f, -194, 0, 0);
        ShenqiViewPanel.transform.Find("archor/Scroll View").GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 294f, 426f);
        ShenqiViewPanel.transform.Find("archor/BG").GetComponent<UISprite>().height += 44;
        windowdes_left[1].from = new Vector3(windowdes_left[1].from.x, windowdes_left[1].from.y + WindowWeigth_Btn, windowdes_left[1].from.z);
        windowdes_left[1].PlayReverse();

        shenqigetpathpanel.GetComponent<UIPanel>().clipOffset = new Vector4(-151.4f, -25.2f, 0, 0);
        shenqigetpathpanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 300, 439);
        shenqigetpathpanel.transform.Find("archor/Scroll View").GetComponent<UIPanel>().clipOffset = new Vector4(-153f, -190, 0, 0);
        shenqigetpathpanel.transform.Find("archor/Scroll View").GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 294f, 415);
        shenqigetpathpanel.transform.Find("archor/Scroll View").localPosition = new Vector3(5f, 96f, 0f);
        shenqigetpathpanel.transform.Find("archor/Sprite").GetComponent<UISprite>().height += 44;
        windowdes_left[3].from = new Vector3(windowdes_left[3].from.x, windowdes_left[3].from.y + WindowWeigth_Btn, windowdes_left[3].from.z);
        windowdes_left[3].to = new Vector3(windowdes_left[3].to.x, windowdes_left[3].to.y + WindowWeigth_Btn / 2f, windowdes_left[3].to.z);
        windowdes_left[3].PlayReverse();

        // Index 2 is removed from all four arrays and its button object is destroyed, so the path
        // window moves from index 3 to index 2.
        TweenPosition[] windowsdell = new TweenPosition[3];
        windowsdell[0] = windowdes_left[0];
        windowsdell[1] = windowdes_left[1];
        windowsdell[2] = windowdes_left[3];
        windowdes_left = windowsdell;

        TweenPosition[] windowsdell1 = new TweenPosition[3];
        windowsdell1[0] = windows_Left[0];
        windowsdell1[1] = windows_Left[1];
        windowsdell1[2] = windows_Left[3];
        Destroy(windows_Left[2].gameObject);
        windows_Left = windowsdell1;

        Transform[] windowsdell2 = new Transform[3];
        windowsdell2[0] = windows_Left_jiantou[0];
        windowsdell2[1] = windows_Left_jiantou[1];
        windowsdell2[2] = windows_Left_jiantou[3];
        windows_Left_jiantou = windowsdell2;

        float[] windowsdell3 = new float[3];
        // Each remaining window's open height grows by one button height, matching the 44-unit
        // growth of its panel.
        windowsdell3[0] = WindowWeigths[0] + WindowWeigth_Btn;
        windowsdell3[1] = WindowWeigths[1] + WindowWeigth_Btn;
        windowsdell3[2] = WindowWeigths[3] + WindowWeigth_Btn;
        WindowWeigths = windowsdell3;

    }

    /// <summary>
    /// Type 1 spawns a one-off effect that is destroyed after 2 seconds; any other type only plays
    /// the sound. Cancelling and hiding first restarts the 2-second hide timer on repeated calls.
    /// </summary>
    private void LevelUPSucessEffectShow(int Type)
    {
        CancelInvoke("LevelUPSucessEffectHide");
        LevelUPSucessEffectHide();
        if (Type == 1)
        {

            GameObject temp = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("shenqieffect/SuccessFx_Jihuo"));
            temp.transform.SetParent(EquipGetEffectPartent.transform);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.SetActive(true);
            Destroy(temp, 2f);
            //播放开始动画

            EquipGetEffectPartent.SetActive(true);
        }
        SoundMgr.Instance.PlaySound(SoundLayer.UIFx, "success", 1);
        Invoke("LevelUPSucessEffectHide", 2);
    }
    private void LevelUPSucessEffectHide()
    {

        EquipGetEffectPartent.SetActive(false);
    }


    private void WindowsMoving()
    {
        // When the item is not obtained, the buttons are placed straight into their stacked spots
        // with no tween, and every description is put at its tween start.
        if (ISEquipGet)
        {
            ISFrist = false;
            WindowsClose();
            //设置动画
            if (ISNeedYeild)
            {
                // Waits for the previous window's 0.2-second collapse before the new one opens.
                Invoke("WindowsMoveing_Yeild", windowdes_left[CurWindowSelectindex].duration);
            }
            else
            {
                WindowsMoveing_Yeild();
            }
        }
        else
        {
            for (int i = 0; i < windows_Left.Length; ++i)
            {
                windows_Left[i].transform.localPosition = new Vector3(windosOriginalPostion.x, windosOriginalPostion.y - (i * WindowWeigth_Btn), windosOriginalPostion.z);
                windowdes_left[i].transform.localPosition = windowdes_left[i].from;
                ISNeedYeild = false;
            }
        }
    }
    /// <summary>
    /// Fills the selected window, then pushes every button below it down by that window's height
    /// while the buttons above stay put.
    /// </summary>
    private void WindowsMoveing_Yeild()
    {
        ISNeedYeild = true;
        //设置内容
        WindowsInit();
        //设置动画
        if (CurWindowSelectindex >= 0)
        {
            for (int i = CurWindowSelectindex + 1; i < windows_Left.Length; ++i)
            {
                Vector3 position = windows_Left[i].transform.localPosition;
                windows_Left[i].from = position;
                // Example: anchor y 0, WindowWeigth_Btn 60 and WindowWeigths[0] 300 with window 0
                // open send button 2 to y -120 - 300 = -420.
                windows_Left[i].to = new Vector3(windosOriginalPostion.x, windosOriginalPostion.y - (i * WindowWeigth_Btn) - WindowWeigths[CurWindowSelectindex], windosOriginalPostion.z);

                windows_Left[i].ResetToBeginning();

                windows_Left[i].PlayForward();
            }
            // Recorded so that WindowsClose knows which description to fold and which arrow to
            // flip back.
            LastindowSelectindex = CurWindowSelectindex;
            windowdes_left[LastindowSelectindex].PlayForward();

            windows_Left_jiantou[CurWindowSelectindex].localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Index 2 opens the purchase panel or the path panel depending on ISHaveJieJingBuy, because
    /// JieJingBuyRemove moves the path window to index 2.
    /// </summary>
    private void WindowsInit()
    {
        switch (CurWindowSelectindex)
        {
            case 0:
                shenqidespanel.init(nNowItemId, nNextItemId);
                break;
            case 1:
                ShenqiViewPanel.Show(nNowItemId, idtemps, shenqides1);
                break;
            case 2:
                if (ISHaveJieJingBuy)
                {
                    EquipJiejingViewPanel.Show(CurShenqiKind);
                }
                else
                {
                    shenqigetpathpanel.Init(CurShenqiKind);
                }
                break;
            case 3:
                shenqigetpathpanel.Init(CurShenqiKind);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Folds the last opened description, flips its arrow back and tweens every button to its
    /// stacked spot at anchor y minus index times WindowWeigth_Btn.
    /// </summary>
    private void WindowsClose()
    {
        if (LastindowSelectindex >= 0)
        {
            windowdes_left[LastindowSelectindex].PlayReverse();
            windows_Left_jiantou[LastindowSelectindex].localScale = new Vector3(1, -1, 1);
        }
        for (int i = 0; i < windowdes_left.Length; ++i)
        {
            Vector3 position = windows_Left[i].transform.localPosition;
            windows_Left[i].from = position;
            windows_Left[i].to = new Vector3(windosOriginalPostion.x, windosOriginalPostion.y - (i * WindowWeigth_Btn), windosOriginalPostion.z);

            windows_Left[i].ResetToBeginning();

            windows_Left[i].PlayForward();
        }
    }

    private void SetDsp(InterMsg.InterItemDef itemdef, object param)
    {

        if (itemdef != null)
        {
            if (param != null)
            {
                int Chushouindex = (int)param;
            }

        }
    }

    /// <summary>
    /// Sends the upgrade request without the max-level check that Btn_LevelUPClick applies.
    /// </summary>
    public void Btn_EquipGetClick()
    {
        Global.OpenCloseSound();
        NetMessageSend(101);
    }

    /// <summary>
    /// Holding the button dims it and shows the stored explanation in a help popup; releasing
    /// restores the color and closes the popup.
    /// </summary>
    private void Btn_EquipDesShowPress(GameObject g, bool state)
    {
        if (state)
        {
            Global.OpenCloseSound();
            Btn_EquipDesShowSprite.color = new Color(0.5f, 0.5f, 0.5f, 1);


            PubHelp.Instance.ShowHelp("神器说明", shenqides1, 100, "Default",360,240);
            
        }
        else
        {
            Btn_EquipDesShowSprite.color = new Color(1, 1, 1, 1);
            PubHelp.Instance.Close();
        }
    }
    public void Btn_LevelUPClick()
    {
        Global.OpenCloseSound();
        // At max level the click only plays the sound and sends nothing.
        if (ISMaxLevel)
        {
            return;
        }
        NetMessageSend(101);
    }
    public void Window_Abbtritute_Clisk()
    {

        Global.OpenCloseSound();
        if (!ISEquipGet) { return; }

        // Each window button toggles its window: selecting a new index animates it open, and
        // pressing the open one collapses it and clears ISNeedYeild so the next open does not
        // wait.
        if (CurWindowSelectindex != 0)
        {
            CurWindowSelectindex = 0;
            WindowsMoving();
        }
        else
        {
            WindowsClose();
            CurWindowSelectindex = -1;
            ISNeedYeild = false;
        }
    }

    public void Window_ShenqiPriview_Click()
    {
        Global.OpenCloseSound();
        if (!ISEquipGet) { return; }

        if (CurWindowSelectindex != 1)
        {
            // Fresh preview data is requested before opening, and the reply redraws the panel when
            // it arrives.
            NetMessageSend(102);
            CurWindowSelectindex = 1;
            WindowsMoving();
        }
        else
        {
            WindowsClose();
            CurWindowSelectindex = -1;
            ISNeedYeild = false;
        }
    }
    public void Window_JiejingBuy_Click()
    {
        Global.OpenCloseSound();
        if (!ISEquipGet) { return; }

        if (CurWindowSelectindex != 2)
        {
            CurWindowSelectindex = 2;
            WindowsMoving();
        }
        else
        {
            WindowsClose();
            CurWindowSelectindex = -1;
            ISNeedYeild = false;
        }
    }
    public void Window_ShenqiGetPath_Click()
    {
        Global.OpenCloseSound();
        if (!ISEquipGet) { return; }

        // The path window is index 3 when the purchase window exists and index 2 after
        // JieJingBuyRemove has removed it.
        if (ISHaveJieJingBuy)
        {
            if (CurWindowSelectindex != 3)
            {
                CurWindowSelectindex = 3;
                WindowsMoving();
            }
            else
            {
                WindowsClose();
                CurWindowSelectindex = -1;
                ISNeedYeild = false;
            }
        }
        else
        {
            if (CurWindowSelectindex != 2)
            {
                CurWindowSelectindex = 2;
                WindowsMoving();
            }
            else
            {
                WindowsClose();
                CurWindowSelectindex = -1;
                ISNeedYeild = false;
            }
        }
    }
}
