/*
 * Shows the month card (entry 0) and week card (entry 1) from a single server reply. For each card
 * it runs a per-second countdown of remaining time, shows the reward amount and sets the button to
 * claim, price or claimed. Click handlers choose between claiming and paying by the button's
 * current label, which ParseMsg writes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using System.IO;
using MessagePack;
//月卡中神卡
public class YueKaZhongShenKaUIPanel : MonoBehaviour {
    private const int YUE_KA = 0;
    private const int Zhou_KA = 1;
    int yueTimer;
    int zhouTimer;//倒计时
    public UILabel[] time;
    public UILabel[] jinbi;


    int mYueKaMoney;
    int mZhouKaMoney;

    public UILabel[] btnLab;
    public UISprite[] buttonSp;
    // Use this for initialization
    void Awake()
    {
        // Subscribed in Awake so the reply to the request sent in Start is not missed.
        MsgDispatch.AddListener(16406, SetInfo);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(16406, SetInfo);
    }
    void Start()
    {
        Global.SendLuaMsg("MonthCard", 200, string.Empty);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetInfo(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        int windowid = (int)dict["windowid"];
        int talkid = (int)dict["talkid"];

        if (windowid == 10041)
        {
            if (talkid == 11)
            {
                object param1;
                if (dict.TryGetValue("msg", out param1))
                {
                    if (param1 == null)
                    {
                        // A null message ends handling before the stream cast.
                        return;
                    }
                    Stream stream = (Stream)param1;
                    ParseMsg(stream);
                }
            }
        }
    }

    void ParseMsg(Stream stream)
    {
        // Entry 0 is used as the month card and entry 1 as the week card; each timer coroutine is
        // stopped by name and restarted, so a new reply replaces the running count.
        MonthCard.Msg_S_C_MonthCard_View retmsg = Global.ProtoDeserialize<MonthCard.Msg_S_C_MonthCard_View>(stream);
        //月卡
        yueTimer = retmsg.listLimit[0].nRemainTime;
        StopCoroutine("RemainTime");
        StartCoroutine("RemainTime");
        //去按钮
        mYueKaMoney = retmsg.listLimit[0].nPayNum;
        jinbi[0].text = retmsg.listLimit[0].nRewards.ToString();
        // "E" means claimable, "D" shows the price and "O" means already claimed, with the button
        // disabled and darkened; any other value leaves the button as it was.
        switch (retmsg.listLimit[0].strBtn)
        {
            case "E":
                buttonSp[0].GetComponent<UIButton>().enabled = true;
                btnLab[0].text = "领取";
                buttonSp[0].spriteName = "button_7days_3";
                buttonSp[0].color = Color.white;
                break;
            case "D":
                buttonSp[0].GetComponent<UIButton>().enabled = true;
                btnLab[0].text = "￥" + retmsg.listLimit[0].nPayNum.ToString();
                buttonSp[0].spriteName = "button_7days_4";
                buttonSp[0].color = Color.white;
                break;
            case "O":
                buttonSp[0].GetComponent<UIButton>().enabled = false;
                btnLab[0].text = "已领取";
                buttonSp[0].color = Color.black;
                break;
		}
        //周卡
        zhouTimer = retmsg.listLimit[1].nRemainTime;
        StopCoroutine("ZhouRemainTime");
        StartCoroutine("ZhouRemainTime");
        //去按钮
        mZhouKaMoney = retmsg.listLimit[1].nPayNum;
        jinbi[1].text = retmsg.listLimit[1].nRewards.ToString();
        switch (retmsg.listLimit[1].strBtn)
        {
            case "E":
                buttonSp[1].GetComponent<UIButton>().enabled = true;
                btnLab[1].text = "领取";
                buttonSp[1].spriteName = "button_7days_3";
                buttonSp[1].color = Color.white;
                break;
            case "D":
                buttonSp[1].GetComponent<UIButton>().enabled = true;
                btnLab[1].text = "￥" + retmsg.listLimit[1].nPayNum.ToString();
                buttonSp[1].spriteName = "button_7days_4";
                buttonSp[1].color = Color.white;
                break;
            case "O":
                btnLab[1].text = "已领取";
                buttonSp[1].GetComponent<UIButton>().enabled = false;
                buttonSp[1].color = Color.black;
                break;
		}
    }

    IEnumerator ZhouRemainTime()
    {
        while (zhouTimer > 0)
        {
            // Shows days while at least one full day is left, otherwise hours and minutes. 90000
            // seconds shows "1天", and 5400 shows "1小时30分".
            int day = zhouTimer / 3600 / 24;
            int hours = zhouTimer / 3600;//共的小时数
            int min = (zhouTimer % 3600) / 60;
            if (day > 0)
            {
                time[1].text = "剩余时间：[00ff00]" + day + "天[-]";
            }
            else if (day == 0)
            {
                time[1].text = "剩余时间：[00ff00]" + hours + "小时" + min + "分[-]";
            }
            yield return new WaitForSeconds(1);
            zhouTimer = zhouTimer - 1;
        }
        // Also reached at once when the server sends 0 or less, so the card reads "未购买" without
        // counting.
        if (zhouTimer <= 0)
        {
            time[1].text = "未购买";
        }
    }

    IEnumerator RemainTime()
    {
        while (yueTimer > 0)
        {
            int day = yueTimer / 3600 / 24;
            int hours = yueTimer / 3600;//共的小时数
            int min = (yueTimer % 3600) / 60;
            if (day > 0)
            {
                time[0].text = "剩余时间：[00ff00]" + day + "天[-]";
            }
            else if (day == 0)
            {
                time[0].text = "剩余时间：[00ff00]"+hours+"小时"+min+"分[-]";
            }
            yield return new WaitForSeconds(1);
            yueTimer = yueTimer - 1;
        }
        if (yueTimer <= 0)
        {
            time[0].text = "未购买";
        }
    }

    public void YueKaOnClick()
    {
        // The label is "领取" only in the "E" state, so the "D" price label ("￥…") leads to the
        // payment branch.
        if (btnLab[0].text == "领取")
        {
            MonthCard.Msg_C_S_MonthCard_GetRewards msg = new MonthCard.Msg_C_S_MonthCard_GetRewards();
            // The month card claims with index 2, while the week card handler uses index 1.
            msg.nIndex = 2;
            Global.SendLuaMsg("MonthCard", 201, msg);

        }
        else
        {
            if (mYueKaMoney > 0)
            {
                // The stored pay amount is multiplied by 100 before ChargeCoin, so 30 becomes
                // 3000; a zero or negative amount makes no call.
                UIMsgReceive.instance.m_Recieve.ChargeCoin(mYueKaMoney * 100, 1);
            }
        }
    }

    public void ZhongShenKaOnClick()
    {
        if (btnLab[1].text == "领取")
        {
            MonthCard.Msg_C_S_MonthCard_GetRewards msg = new MonthCard.Msg_C_S_MonthCard_GetRewards();
            msg.nIndex = 1;
            Global.SendLuaMsg("MonthCard", 201, msg);
        }
        else
        {
            if (mZhouKaMoney > 0)
            {
                UIMsgReceive.instance.m_Recieve.ChargeCoin(mZhouKaMoney * 100, 1);
            }
        }
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
    public void Close()
    {
        Global.UICloseSound(0f);
        // Closes the full-screen menu that holds this panel.
        UIManager.GetInstance().Close("afmenu");
    }
}
