/*
 * Runs the panel for a shared red packet. The public Init reads the packet owner's info from a
 * stream, remembers its nType and fills the owner name, title and icon. While the panel is enabled
 * it listens on message 16406. For window 10045, talk 1 stores the update data in Date and runs
 * the private Init, which lays out log rows, shows the claim result and arms the open-button
 * animation. A successful talk 5 plays the button rotation and asks for fresh info. The private
 * Init must only run after Date has been received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZalvaNo;
using Shop;

public class QuanMinHongBaoPanel : CustomBehavior
{
    public TweenPosition TP_UP;
    public TweenPosition TP_BtnOpen;
    public TweenPosition TP_Down;

    public TweenRotation TR_BtnOpen;

    public TweenPosition TP_Title;

    public GameObject Btn_Open_Kai;
    public GameObject Btn_Open_Ico;
    public GameObject LogItemPrefab;
    public Transform LogItemPartent;
    public UIScrollView ScrollView;
    public UILabel TitleLabel;
    /// 标题人
    public UILabel Title_NameLabel;
    /// 标题Ico
    public UISprite Title_Ico;
    public UILabel GetYuanBaoLabel;
    public GameObject GetFail;
    public GameObject GetSucess;
    public UILabel SumYuanBaoLabel;

    // 计算LOG条位置偏移值
    private float ItemLabelWigth = 0;
    // 类型
    private int nType = 0;
    // 数据
    QMRedPacketMsg.Msg_S2C_QMRedPacket_Update_Info Date;
    // 是否领取
    private bool ISHaveGet = false;
    // 领取币数
    private int ISHaveGetNum = 0;
    // 拆红包人信息
    QMRedPacketMsg.Msg_S2C_RedPacket_Owner_Info Owner_InfoData;
    // log条列表
    List<UILabel> Logstemp = new List<UILabel>();
    #region Mono回调

    public Shader MaskShader;
    public Texture2D MaskTex;

    void OnEnable()
    {
        MsgDispatch.AddListener(16406, MsgRecive);
    }
    void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, MsgRecive);
    }
    #endregion

    #region 消息交互

    /// <summary>
    /// System name sent with every request from this panel through Global.SendLuaMsg.
    /// </summary>
    private static string SYSTEM = "qm_red_packet";

    /// 网络消息发送
    private void NetMessageSend(int type)
    {
        // Both cases send the same message type carrying the current nType. Only the protocol id
        // differs: 101 asks for panel info and 104 opens the packet. Any other id sends nothing.
        switch (type)
        {
            // 请求界面信息
            case (100+1):
                QMRedPacketMsg.Msg_C2S_QMRedPacket_Type_Info _msg;
                _msg = new QMRedPacketMsg.Msg_C2S_QMRedPacket_Type_Info();
                _msg.nType = nType;

                Global.SendLuaMsg(SYSTEM, type, _msg);
                break;
            // 拆红包
            case (100 + 4):
                QMRedPacketMsg.Msg_C2S_QMRedPacket_Type_Info _msgOpen;
                _msgOpen = new QMRedPacketMsg.Msg_C2S_QMRedPacket_Type_Info();
                _msgOpen.nType = nType;

                Global.SendLuaMsg(SYSTEM, type, _msgOpen);
                break;
            default:
                break;
        }

    }

    /// 网络消息接收
    private void MsgRecive(object param)
    {
        // 数据解析
        Dictionary<object, object> _params = (Dictionary<object, object>)param;
        // These casts expect all three keys to be present with these exact types. A missing key or
        // a different type throws here.
        int _window = (int)_params["windowid"];
        int _talk = (int)_params["talkid"];
        Stream _msgStream = (Stream)_params["msg"];

        // Message 16406 is shared with other windows, for example QuickBuyUIPanel listens for
        // window 10006. This filter keeps the panel to window 10045.
        if (_window == 10045)
        {
            switch (_talk)
            {
                // 红包的基本信息
                case 1:
                    Date = Global.ProtoDeserialize<QMRedPacketMsg.Msg_S2C_QMRedPacket_Update_Info>(_msgStream);
                    Init();
                    break;
                // 拆红包是否成功
                case 5:
                    QMRedPacketMsg.Msg_S2C_RedPacket_Result Result = Global.ProtoDeserialize<QMRedPacketMsg.Msg_S2C_RedPacket_Result>(_msgStream);
                    // After a successful open, the panel asks for info again (101). The talk 1
                    // reply then redraws the logs and the claim result. A failed result changes
                    // nothing.
                    if (Result.bResult)                   
                    {
                        TR_BtnOpen.PlayForward();
                        NetMessageSend(100 + 1);
                    }
                    break;
            }
        }
    }

    #endregion
    // 拆红包动画
    private void StartStop()
    {
        // Sets the open-button rotation to play once and to call StartMove when it finishes. The
        // rotation itself is started by the success branch of the talk 5 handler.
        TR_BtnOpen.style = UITweener.Style.Once;
        TR_BtnOpen.AddOnFinished(StartMove);
    }

    // 势力动画播放，信息显示
    private void StartMove()
    {
        // Swaps the open button for the player icon and plays the four slide tweens that reveal
        // the result area.
        Btn_Open_Kai.SetActive(false);
        Btn_Open_Ico.SetActive(true);
        TP_UP.PlayForward();
        TP_BtnOpen.PlayForward();
        TP_Down.PlayForward();
        TP_Title.PlayForward();
    }

    #region 初始化界面信息

    public override void Init(object param)
    {
        // The scroll view stays off until InitLog has placed the rows and turns it back on.
        ScrollView.enabled = false;
        
        Owner_InfoData = Global.ProtoDeserialize<QMRedPacketMsg.Msg_S2C_RedPacket_Owner_Info>((Stream)param);
        nType =  Owner_InfoData.nType;
        Global.uiMsgReceive._GamePanelController.HongBaoIcoHide();
        // The name is split on '_'. The first part goes through Global.RemoveAreaNumber into the
        // name label and the second part becomes the title. For "abc_def" the title is "def". A
        // name with no underscore has no index 1 and throws.
        string[] _TempName = Owner_InfoData.strPlayerName.Split('_');
        Title_NameLabel.text = Global.RemoveAreaNumber(_TempName[0]);
        TitleLabel.text = _TempName[1];
        // Job -1 gets the male soldier icon. Jobs 100, 101 and 102 choose the male sprite when
        // gender is 200 and the female sprite otherwise. Any other job clears the sprite.
        switch (Owner_InfoData.nJob)
        {
            case -1:
                Title_Ico.spriteName = "MaleSoldiers";
                break;
            // 战士
            case 100:
                if (Owner_InfoData.nGender== 200)
                {
                    Title_Ico.spriteName = "MaleSoldiers";
                }
                else
                {
                    Title_Ico.spriteName = "FemaleSoldiers";
                }
                break;
            case 101:
                if (Owner_InfoData.nGender == 200)
                {
                    Title_Ico.spriteName = "MaleMaster";
                }
                else
                {
                    Title_Ico.spriteName = "FemaleMaster";
                }
                break;
            case 102:
                if (Owner_InfoData.nGender == 200)
                {
                    Title_Ico.spriteName = "MalePriests";
                }
                else
                {
                    Title_Ico.spriteName = "FemalePriests";
                }
                break;
            default:
                Title_Ico.spriteName = string.Empty;
                break;
        }
    }

    private void Init()
    {
        // log条初始化
        InitLog();

        // Unlike the owner icon, this switch has no default case, so an unknown job leaves the
        // sprite unchanged.
        UISprite icoSprite = Btn_Open_Ico.GetComponent<UISprite>();
        // 主人物头像
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            // 战士
            case 100:
                if (Global.mInterClient.mMainCharacter.mGender == 200)
                {
                    icoSprite.spriteName = "MaleSoldiers";
                }
                else
                {
                    icoSprite.spriteName = "FemaleSoldiers";
                }                
                break;
            // 法师
            case 101:
                if (Global.mInterClient.mMainCharacter.mGender == 200)
                {
                    icoSprite.spriteName = "MaleMaster";
                }
                else
                {
                    icoSprite.spriteName = "FemaleMaster";
                }                
                break;
            // 牧师
            case 102:
                if (Global.mInterClient.mMainCharacter.mGender == 200)
                {
                    icoSprite.spriteName = "MalePriests";
                }
                else
                {
                    icoSprite.spriteName = "FemalePriests";
                }                
                break;
        }
        // 红包拆取金额
        GetYuanBaoLabel.text = Date.nRestMoney > 0 ? Date.nRestMoney + "元宝" : string.Empty;
        // 红包领取状态
        if (Date.nRestMoney > 0)
        {
            GetSucess.SetActive(true);
            GetFail.SetActive(false);
            Global.uiMsgReceive.HongBaoStateUpdate(nType,1);
        }
        else if (ISHaveGet)
        {
            GetYuanBaoLabel.text = ISHaveGetNum + "元宝";
            GetSucess.SetActive(true);
            GetFail.SetActive(false);
            Global.uiMsgReceive.HongBaoStateUpdate(nType, 1);
        }
        else
        {
            GetSucess.SetActive(false);
            GetFail.SetActive(true);
            Global.uiMsgReceive.HongBaoStateUpdate(nType, 2);
        }
        // 可体现金额
        SumYuanBaoLabel.text = "[585151]可提取:" + Date.nCountMoney + "元宝";
        // 动画播放
        StartStop();
    }

    // log条信息初始化
    void InitLog()
    {
        // log条创建
        CreateLogItem();
        // Resetting the running offset makes each refresh stack the rows again from y = 0.
        ItemLabelWigth = 0f;
        for (int i = 0; i < Date.logList.Count; i++)
        {
            // log条数据赋值
            Logstemp[i].text = "[ff8400]" + Global.RemoveAreaNumber(Date.logList[i].strPlayerName) + " [ffffff]抢到了 [00ff00]" + Date.logList[i].nMoney + "元宝";
            Logstemp[i].gameObject.SetActive(true);
            // log条位置赋值
            LogItemPostionInit(Logstemp[i]);
            // The player has claimed when a log name exactly matches the main character's name.
            // That sets ISHaveGet, which the private Init reads right after InitLog.
            if (Date.logList[i].strPlayerName == Global.mInterClient.mMainCharacter.mName)
            {

                 ISHaveGet = true;
                 ISHaveGetNum = Date.logList[i].nMoney;
            }
        }
        ScrollView.enabled = true;
    }

    // 新建Log条
    void CreateLogItem()
    {
        // Rows are pooled in Logstemp, and only the shortfall is created. With 3 pooled rows and 5
        // log entries, 2 are instantiated.
        for (int i = Logstemp.Count; i < Date.logList.Count; i++)
        {
            GameObject temp;         

            temp = UnityEngine.Object.Instantiate(LogItemPrefab) as GameObject;
            temp.transform.SetParent(LogItemPartent);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3();
            UILabel item = temp.GetComponent<UILabel>();

            Logstemp.Add(item);
        }
    }

    // 设置Log条位置
    void LogItemPostionInit(UILabel itemtemp)
    {
        // Each row is placed below the previous rows, and then the offset grows by that row's
        // height scaled by 20/16. The division is integer first: a height of 40 gives 40/16 = 2,
        // so the offset grows by 40.
        itemtemp.transform.localPosition = new Vector3(0, -ItemLabelWigth, 0);
        ItemLabelWigth += itemtemp.height / 16 * 20;
    }

    void HideLogItem()
    {
        // Hides pooled rows past the current log count, for example rows 4 and 5 when the log
        // shrinks from 5 entries to 3.
        for (int i = Date.logList.Count; i < Logstemp.Count; i++)
        {
            Logstemp[i].gameObject.SetActive(false);
        }
    }

    #endregion

    #region 事件绑定

    public void BtnOpenClick()
    {
        // The server answers this open request with talk 5, which MsgRecive handles.
        NetMessageSend(100 + 4);
    }

    public void Btn_CloseClick()
    {
        UIManager.GetInstance().Close("afmenu");
    }

    public void Btn_GetYuanBaoClick()
    {
        Global.OpenCloseSound();
        // Closes the "afmenu" window and then opens it again, this time with a FullShieldWindowMsg
        // titled for withdrawing red packet money.
        UIManager.GetInstance().Close("afmenu");
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("红包提取"));
    }
  #endregion

}
