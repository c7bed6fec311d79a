/*
 * Shows three tiers of purchasable privileges: it asks the server for privilege data, then fills
 * each tier's attribute labels, description lines, buy/claim button and remaining-time label from
 * the reply, and lets the player buy or claim a tier. Init(object) wires the three buttons and
 * sends request 100. The reply arrives through MsgRecive, which stores it in DateTemp and calls
 * the parameterless Init to rebuild the view. DateTemp is the state every other method reads, so
 * the view and the buttons depend on a reply having arrived. Tiers 0 and 1 then count down once a
 * second, and when a count runs out the panel asks the server again, which repeats the cycle.
 */
using System;
using UnityEngine;
using ZalvaNo;
using System.IO;
using System.Text;

///火影荣誉，特权系统面板
public class HonorableprivilegeSystemPanel : CustomBehavior {

    ///一级特权购买状态显示
    public UISprite Btn1Sprite;
    public UILabel Btn1Label;
    public UILabel Time1Label;

    ///二级特权购买状态显示
    public UISprite Btn2Sprite;
    public UILabel Btn2Label;
    public UILabel Time2Label;

    ///三级特权购买状态显示
    public UISprite Btn3Sprite;
    public UILabel Btn3Label;
    public UILabel Time3Label;

    ///特权描述
    public GameObject Itemprefab;
    public Transform ItemPartent1;
    public Transform ItemPartent2;
    public Transform ItemPartent3;
    private float ItemPrefabHigth = -19.0f;

    ///特权标签
    public UILabel[] Privilege1Labels;
    public UILabel[] Privilege2Labels;
    public UILabel[] Privilege3Labels;

    ///服务器返回数据
    private PrivilegePacketMsg.Msg_S_C_Privilege_Info DateTemp = null;

    ///第一次进入游戏判定
    private bool ISFrist = true;

    /// <summary>
    /// System name passed with every outgoing Lua message from NetMessageSend.
    /// </summary>
    const string SYSTEM = "Privilege";

    /// <summary>
    /// Replaced by a new builder on every TimeLabelInit call, so it only ever holds the latest
    /// countdown text.
    /// </summary>
    private StringBuilder strbuilder;

    void Awake()
    {
        // Listening starts in Awake, ahead of the request sent in Init(object), and OnDestroy
        // removes the same handler.
        MsgDispatch.AddListener((int)MessageID.ActDataUpate, MsgRecive);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)MessageID.ActDataUpate, MsgRecive);
    }

    /// <summary>
    /// The param is not used. The click handlers read DateTemp directly, so they assume the reply
    /// to the request sent here has already been stored.
    /// </summary>
    public override void Init(object param)
    {
        UIEventListener.Get(Btn1Sprite.gameObject).onClick = Btn1Click;
        UIEventListener.Get(Btn2Sprite.gameObject).onClick = Btn2Click;
        UIEventListener.Get(Btn3Sprite.gameObject).onClick = Btn3Click;
        NetMessageSend(100);
        ISFrist = false;
    }

    /// <summary>
    /// Rebuilds the whole view from DateTemp, one list entry per tier. The label sets, containers
    /// and buttons cover indices 0 to 2.
    /// </summary>
    void Init()
    {
        for (int i = 0; i < DateTemp.listPrivilegeInfo.Count; i++)
        {
            //奖励属性初始
            PrivilegeLabelsInit(i);
            //特权描述页初始
            PrivilegeDesLabelsInit(i);
            //开启状态初始
            BuyStateInit(i);
            //剩余时间初始
            TimeLabelInit(i);
        }
        // Only tiers 0 and 1 get a countdown, started one second after the rebuild and repeating
        // every second, and only when their state is not 0. Both indices are read directly, so the
        // reply must hold at least two entries.
        if (DateTemp.listPrivilegeInfo[0].nState != 0)
            InvokeRepeating("TimeLoop1", 1.0f, 1.0f);

        if (DateTemp.listPrivilegeInfo[1].nState != 0)
            InvokeRepeating("TimeLoop2", 1.0f, 1.0f);
    }

    ///请求服务端数据
    /// <param name="type">请求服务端数据类型</param>
    void NetMessageSend(int type,int index = -1)
    {
        // Type 100 sends an empty request for the full privilege info. Type 101 puts the name of
        // the entry at index into strKey, so it needs DateTemp loaded and a valid index. Any other
        // type sends nothing.
        switch (type)
        {
            case 100:
                PrivilegePacketMsg.Msg_C_S_Privilege_Award TempReq = new PrivilegePacketMsg.Msg_C_S_Privilege_Award();
                Global.SendLuaMsg(SYSTEM, type, TempReq);
                break;
            //购买考核
            case 101:
                PrivilegePacketMsg.Msg_C_S_Privilege_Award TempBuyReq = new PrivilegePacketMsg.Msg_C_S_Privilege_Award();
                TempBuyReq.strKey = DateTemp.listPrivilegeInfo[index].strName;
                Global.SendLuaMsg(SYSTEM, type, TempBuyReq);
                break;
        }
    }

    ///数据消息处理
    private void MsgRecive(object param)
    {
        // Expects a dictionary with windowid, talkid and a msg stream. Only window 10048, talk 1
        // is handled, and each such reply replaces DateTemp and rebuilds the view.
        System.Collections.Generic.Dictionary<object, object> MsgParam = (System.Collections.Generic.Dictionary<object, object>)param;
        int windowid = (int)MsgParam["windowid"];
        int talkid = (int)MsgParam["talkid"];
        Stream msgStream = (Stream)MsgParam["msg"];
        if (windowid == 10048)
        {
            switch (talkid)
            {
                //特权信息
                case 1:
                    DateTemp = Global.ProtoDeserialize<PrivilegePacketMsg.Msg_S_C_Privilege_Info>(msgStream);
                    Init();
                    break;
            }
        }
    }

    ///特权属性显示
    private void PrivilegeLabelsInit(int index)
    {
        // Chooses the caption of the second attribute by the main character's job (100, 101 or
        // 102); the first label is always max HP (生命上限). Index 0 and 1 fill the first two label
        // sets, and any other index fills the third. For a job outside these three, the labels are
        // left unchanged.
        switch (Global.mInterClient.mMainCharacter.mJob) { 
            //战九
            case 100:
                if(index == 0)
                {
                    Privilege1Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege1Labels[1].text = "物理攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                else if (index == 1)
                {
                    Privilege2Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege2Labels[1].text = "物理攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                else
                {
                    Privilege3Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege3Labels[1].text = "物理攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                break;
             //法师
            case 101:
                if (index == 0)
                {
                    Privilege1Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege1Labels[1].text = "法术攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                else if (index == 1)
                {
                    Privilege2Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege2Labels[1].text = "法术攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                else
                {
                    Privilege3Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege3Labels[1].text = "法术攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                break;
              //道士
            case 102:
                if (index == 0)
                {
                    Privilege1Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege1Labels[1].text = "道术攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                else if (index == 1)
                {
                    Privilege2Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege2Labels[1].text = "道术攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                else
                {
                    Privilege3Labels[0].text = "生命上限:" + DateTemp.listPrivilegeInfo[index].strAtt1;
                    Privilege3Labels[1].text = "道术攻击:" + DateTemp.listPrivilegeInfo[index].strAtt2;
                }
                break;
        }
            
    }

    ///特权描述页初始
    private void PrivilegeDesLabelsInit(int index)
    {
        // Index 0, 1 or 2 selects the container that holds that tier's description lines.
        Transform tempParent = null;
        switch (index)
        {
            case 0:
                tempParent = ItemPartent1;
                break;
            case 1:
                tempParent = ItemPartent2;
                break;
            case 2:
                tempParent = ItemPartent3;
                break;
        }
        // One item is created per newline-separated line of strDesp. An empty description still
        // yields one empty item, since Split returns a single empty string.
        string[] desNum = DateTemp.listPrivilegeInfo[index].strDesp.Split('\n');
        // Old items are removed first, so a repeated reply does not stack duplicate lines.
        NGUITools.DestroyChildren(tempParent);

        for (int i = 0; i < desNum.Length; i++)
        {
            ItemCreate(tempParent, i, desNum[i]);
        }
    }

    ///根据需求创建子物体特权描述
    /// <param name="t">特权描述子物体的父物体</param>
    /// <param name="index">特权描述个数</param>
    /// <param name="des">特权描述内容</param>
    private void ItemCreate(Transform t,int index,string des)
    {
        // Clones the prefab under the tier container, resets its scale to one and places it index
        // steps down. The clone needs a child named Label with a UILabel, and it is activated
        // explicitly so it shows even if the prefab itself is inactive.
        GameObject tempGameObj = (GameObject)Instantiate(Itemprefab);
        tempGameObj.transform.parent = t;
        tempGameObj.transform.localScale = Vector3.one;
        tempGameObj.transform.localPosition = new Vector3(0.0f, index * ItemPrefabHigth, 0.0f);
        tempGameObj.transform.Find("Label").GetComponent<UILabel>().text = des;
        tempGameObj.SetActive(true);
    }

    ///根据购买状态初始化界面显示
    private void BuyStateInit(int index)
    {
        // nState 0 shows the price on the button. State 1 shows the claim text with the other
        // sprite. Any other value shows the claimed text on a black-tinted button. The same three
        // branches are repeated for each tier's own sprite and label.
        switch (index)
        {
            case 0:
                if (DateTemp.listPrivilegeInfo[index].nState == 0)
                {
                    Btn1Sprite.spriteName = "button_7days_2";
                    Btn1Sprite.color = Color.white;
                    Btn1Label.text = "￥" + DateTemp.listPrivilegeInfo[index].nPrice;
                }
                else if (DateTemp.listPrivilegeInfo[index].nState == 1)
                {
                    Btn1Sprite.spriteName = "button_7days_3";
                    Btn1Sprite.color = Color.white;
                    Btn1Label.text = "领取";
                }
                else 
                {
                    Btn1Sprite.spriteName = "button_7days_2";
                    Btn1Sprite.color = Color.black;
                    Btn1Label.text = "已领取";
                }
                break;
            case 1:
                if (DateTemp.listPrivilegeInfo[index].nState == 0)
                {
                    Btn2Sprite.spriteName = "button_7days_2";
                    Btn2Sprite.color = Color.white;
                    Btn2Label.text = "￥" + DateTemp.listPrivilegeInfo[index].nPrice;
                }
                else if (DateTemp.listPrivilegeInfo[index].nState == 1)
                {
                    Btn2Sprite.spriteName = "button_7days_3";
                    Btn2Sprite.color = Color.white;
                    Btn2Label.text = "领取";
                }
                else
                {
                    Btn2Sprite.spriteName = "button_7days_2";
                    Btn2Sprite.color = Color.black;
                    Btn2Label.text = "已领取";
                }
                break;
            case 2:
                if (DateTemp.listPrivilegeInfo[index].nState == 0)
                {
                    Btn3Sprite.spriteName = "button_7days_2";
                    Btn3Sprite.color = Color.white;
                    Btn3Label.text = "￥" + DateTemp.listPrivilegeInfo[index].nPrice;
                }
                else if (DateTemp.listPrivilegeInfo[index].nState == 1)
                {
                    Btn3Sprite.spriteName = "button_7days_3";
                    Btn3Sprite.color = Color.white;
                    Btn3Label.text = "领取";
                }
                else
                {
                    Btn3Sprite.spriteName = "button_7days_2";
                    Btn3Sprite.color = Color.black;
                    Btn3Label.text = "已领取";
                }
                break;
        }

    }

    ///剩余时间初始化
    private void TimeLabelInit(int index)
    { 
        //参数保存
        int day = DateTemp.listPrivilegeInfo[index].nRemainTime / 60 / 60 / 24;
        // nRemainTime is split into days, hours, minutes and seconds. For example, 90061 gives 1,
        // 1, 1, 1, because 90061 - 86400 = 3661 = 3600 + 60 + 1.
        int hours = (DateTemp.listPrivilegeInfo[index].nRemainTime - day * 24 * 60 * 60) / 60 / 60;
        int minutes = (DateTemp.listPrivilegeInfo[index].nRemainTime - day * 24 * 60 * 60 - hours * 60 * 60) / 60;
        int seconds = DateTemp.listPrivilegeInfo[index].nRemainTime % 60;

        //时间转换
        strbuilder = new StringBuilder();
        strbuilder.Append("倒计时:");
        // NGUI colour markup, so the countdown text after it is drawn in green.
        strbuilder.Append("[00ff00]");
        // With at least one day left, the text stops at minutes (90061 gives 1天01时01分). Under a
        // day it includes seconds (3661 gives 01时01分01秒). Hours, minutes and seconds below 10 get
        // a leading zero.
        if (day > 0)
        {
            strbuilder.Append(day+"天");
            if(hours < 10)
                strbuilder.Append("0" + hours + "时");
            else
                strbuilder.Append(hours + "时");
            if (minutes < 10)
                strbuilder.Append("0" + minutes + "分");
            else
                strbuilder.Append(minutes + "分");
        }
        else 
        {
            if (hours < 10)
                strbuilder.Append("0" + hours + "时");
            else
                strbuilder.Append(hours + "时");
            if (minutes < 10)
                strbuilder.Append("0" + minutes + "分");
            else
                strbuilder.Append(minutes + "分");

             if (seconds < 10)
                strbuilder.Append("0" + seconds + "秒");
            else
                 strbuilder.Append(seconds + "秒");
        }

        //界面参数设置
        switch (index)
        { 
            case 0:
                // State 0 shows 未购买 (not bought) in red instead of the countdown.
                if (DateTemp.listPrivilegeInfo[index].nState != 0)
                    Time1Label.text = strbuilder.ToString();
                else
                    Time1Label.text = "[ff0000]未购买";
                break;
            case 1:
                if (DateTemp.listPrivilegeInfo[index].nState != 0)
                    Time2Label.text = strbuilder.ToString();
                else
                    Time2Label.text = "[ff0000]未购买";
                break;
            // Tier 2 never shows a countdown: once its state is not 0, it shows 永久 (permanent).
            case 2:
                if (DateTemp.listPrivilegeInfo[index].nState != 0)
                    Time3Label.text = "[00ff00]永久";
                else
                    Time3Label.text = "[ff0000]未购买";
                break;
        }
    }

    ///循环——一级特权计时
    private void TimeLoop1()
    {
        // Runs each second from InvokeRepeating: it counts the local remaining time down by one
        // and redraws the label. On reaching zero it stops itself and re-requests the info, so the
        // reply rebuilds the panel from the server's state.
        DateTemp.listPrivilegeInfo[0].nRemainTime--;
        TimeLabelInit(0);
        if (DateTemp.listPrivilegeInfo[0].nState != 0)
            if(DateTemp.listPrivilegeInfo[0].nRemainTime <= 0)
            {
                CancelInvoke("TimeLoop1");
                NetMessageSend(100);
            }
    }

    ///循环——二级特权计时
    private void TimeLoop2()
    {
        // Same countdown as TimeLoop1, for tier 1.
        DateTemp.listPrivilegeInfo[1].nRemainTime--;
        TimeLabelInit(1);
        if (DateTemp.listPrivilegeInfo[1].nState != 0)
            if (DateTemp.listPrivilegeInfo[1].nRemainTime <= 0)
            {
                CancelInvoke("TimeLoop2");
                NetMessageSend(100);
            }
    }

    ///循环——三级特权计时
    private void TimeLoop3()
    {
        // Same countdown as TimeLoop1, for tier 2.
        DateTemp.listPrivilegeInfo[2].nRemainTime--;
        TimeLabelInit(2);
        if (DateTemp.listPrivilegeInfo[2].nState != 0)
            if (DateTemp.listPrivilegeInfo[2].nRemainTime <= 0)
            {
                CancelInvoke("TimeLoop3");
                NetMessageSend(100);
            }
    }

    /// <summary>
    /// 一级特权页面按钮事件
    /// </summary>
    public void Btn1Click(GameObject g)
    {
        Global.OpenCloseSound();
        // State 0 opens the charge flow with the price multiplied by 100 (a price of 30 passes
        // 3000). State 1 sends claim request 101 for tier 0. Any other state only plays the sound.
        if (DateTemp.listPrivilegeInfo[0].nState == 0)
        {
            //购买特权对话(充值)
            UIMsgReceive.instance.m_Recieve.ChargeCoin((DateTemp.listPrivilegeInfo[0].nPrice*100), 1);
        }
        else if (DateTemp.listPrivilegeInfo[0].nState == 1)
        {
            //领取奖励
            NetMessageSend(101, 0);
        }
    }

    /// <summary>
    /// 二级特权页面按钮事件
    /// </summary>
    public void Btn2Click(GameObject g)
    {
        Global.OpenCloseSound();
        // Same branches as Btn1Click, applied to tier 1.
        if (DateTemp.listPrivilegeInfo[1].nState == 0)
        {
            //购买特权对话(充值)
            UIMsgReceive.instance.m_Recieve.ChargeCoin((DateTemp.listPrivilegeInfo[1].nPrice*100), 1);
        }
        else if (DateTemp.listPrivilegeInfo[1].nState == 1)
        {
            //领取奖励
            NetMessageSend(101, 1);
        }
    }

    /// <summary>
    /// 三级特权页面按钮事件
    /// </summary>
    public void Btn3Click(GameObject g)
    {
        Global.OpenCloseSound();
        // Same branches as Btn1Click, applied to tier 2.
        if (DateTemp.listPrivilegeInfo[2].nState == 0)
        {
            //购买特权对话(充值)
            UIMsgReceive.instance.m_Recieve.ChargeCoin((DateTemp.listPrivilegeInfo[2].nPrice*100), 1);          
        }
        else if (DateTemp.listPrivilegeInfo[2].nState == 1)
        {
            //领取奖励
            NetMessageSend(101, 2);
        }
    }
}
