/*
 * Drives a fund panel. Init(object) sends request 200, starts building seven item slots over
 * several frames, and shows a loading object. The server reply arrives through the message
 * dispatcher: it is stored, Init() is called, and the countdown is restarted. The reply and the
 * slot building can finish in either order, so CurInitName records which one finished first, and
 * the second one fills the panel. The buttons send a claim (201 with a slot index) or start a
 * charge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;

public class ServerOpenFundSystem : CustomBehavior
{
    /// <summary>
    /// Null at first, "DateInit" when the data arrived before the slots, and "ItemCreateFinish"
    /// once all seven slots exist.
    /// </summary>
    private string CurInitName;

    public UILabel Btn_BuyLabel;
    public UISprite Btn_BuySprite;
    public BoxCollider Btn_BuyBoxCollider;


    public Transform ItemPartent;
    public GameObject ItemPrefab;
    private List<ServerOpenFundSystemItem> ServerOpenFundSystemItems = new List<ServerOpenFundSystemItem>();
    public float ItemWigth = 181;
    public float ItemHeight = -244;
    private OpenServerFundation.Msg_S_C_OpenServerFundation_View Datetemp;

    public GameObject Loading;
    private void Awake()
    {
        ZalvaNo.MsgDispatch.AddListener(16406, new System.Action<object>(MsgRecive));
    }
    private void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener(16406, new System.Action<object>(MsgRecive));
    }
    /// <summary>
    /// Expects a dictionary with windowid, talkid and msg keys; only window 10042 with talk 11 is
    /// handled, and all other values are ignored.
    /// </summary>
    private void MsgRecive(object param)
    {
        Dictionary<object, object> Values;
        Values = (Dictionary<object, object>)param;
        int windowid;
        int proto;
        windowid = (int)Values["windowid"];
        proto = (int)Values["talkid"];
        System.IO.Stream msg = (System.IO.Stream)Values["msg"];

        if (windowid == 10042)
        {
            switch (proto)
            {
                case 11: //返回服务器信息 

                    var tempMes = Global.ProtoDeserialize<OpenServerFundation.Msg_S_C_OpenServerFundation_View>(msg);
                    Datetemp = tempMes;
                    Init();

                    // Stopping the coroutine by name before restarting it keeps repeated replies
                    // from running two countdowns that both decrement the shared time field.
                    StopCoroutine("SetTime");
                    time = tempMes.nRemainTime;
                    StartCoroutine("SetTime");
                    break;
            }
        }
    }
    #region NetMessage
    void NetMessageSend(int type, int index = -1)
    {
        switch (type)
        {
            case 200:
                OpenServerFundation.Msg_C_S_OpenServerFundation_GetRewards Msg1 = new OpenServerFundation.Msg_C_S_OpenServerFundation_GetRewards();
                Global.SendLuaMsg(SYSTEM, type, Msg1);
                break;
            case 201:
                OpenServerFundation.Msg_C_S_OpenServerFundation_GetRewards Msg2 = new OpenServerFundation.Msg_C_S_OpenServerFundation_GetRewards();
                Msg2.nIndex = index;
                Global.SendLuaMsg(SYSTEM, type, Msg2);
                break;
        }
    }
    #endregion

    /// <summary>
    /// The param is not used; the request goes out before the slots exist, which is why Init()
    /// waits for both.
    /// </summary>
    public override void Init(object param)
    {
        NetMessageSend(200);
        StartCoroutine(ItemsCreate());
        Loading.SetActive(true);
    }

    IEnumerator ItemsCreate()
    {
        for (int i = 0; i < 7; i++)
        {
            var clone = GameObject.Instantiate(ItemPrefab) as GameObject;

            clone.transform.SetParent(ItemPartent);
            clone.transform.localScale = Vector3.one;
            // Five slots per row: with the default spacing, i=6 gives x=1*181 and y=1*-244, the
            // second slot of the second row.
            clone.transform.localPosition = new Vector3((i % 5) * ItemWigth, (i / 5) * ItemHeight, 0);
            clone.SetActive(false);
            ServerOpenFundSystemItems.Add(clone.GetComponent<ServerOpenFundSystemItem>());
            // Yields at i = 0, 3 and 6, spreading the instantiation across frames.
            if (i % 3 == 0)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        if (CurInitName == "DateInit")
        {
            CurInitName = "ItemCreateFinish";
            Init();
        }
        else
        {
            CurInitName = "ItemCreateFinish";
        }
    }

    /// <summary>
    /// Fills the panel only when the slots and the data are both ready. listLimit is indexed per
    /// slot, so it needs at least as many entries as there are slots; slots are numbered from 1.
    /// </summary>
    private void Init()
    {
        if (CurInitName != "ItemCreateFinish")
        {
            CurInitName = "DateInit";
            return;
        }

        for (int i = 0; i < ServerOpenFundSystemItems.Count; i++)
        {
            ServerOpenFundSystemItems[i].Init(i + 1, Datetemp.listLimit[i], this);
        }

        // Any value other than D or O leaves the button as it was.
        switch (Datetemp.strBtn)
        {
            case "D":
                Btn_BuyLabel.text = "￥"+Datetemp.nNeedPay;
                Btn_BuyBoxCollider.enabled = true;
                Btn_BuySprite.color =Color.white;
                break;
            case "O":
                Btn_BuySprite.color = Color.black;
                Btn_BuyLabel.text = "已购买";
                Btn_BuyBoxCollider.enabled = false;
                break;
        }
       
        Loading.SetActive(false);
    }

    public void ItemAwardGetClick(int index)
    {
        Global.OpenCloseSound();
        NetMessageSend(201, index);
    }

    public void Btn_BuyClick()
    {
        Global.OpenCloseSound();
        // The charge amount is nNeedPay times 100, so 6 gives 600.
        UIMsgReceive.instance.m_Recieve.ChargeCoin(Datetemp.nNeedPay * 100, 1);
    }

    public void Btn_CloseClick()
    {
		Global.OpenCloseSound();
        UIManager.GetInstance().Close("afmenu");
    }

    public UILabel TimeLabel;
    int time;
    /// <summary>
    /// Counts down once per second; 90061 shows as 01天01时01分01秒, with each field split into tens
    /// and units to pad it to two digits. The loop still shows zero, then marks expiry and closes
    /// the function entry.
    /// </summary>
    IEnumerator SetTime()
    {
        while (time >= 0)
        {
            int day = time / 3600 / 24;
            int hour = (time / 3600) % 24;
            int min = (time % 3600) / 60;
            int s = ((time % 3600) % 60) % 60;

            TimeLabel.text = "[00ff00]" + day / 10 + day % 10 + "天" + hour / 10 + hour % 10 + "时" + min / 10 + min % 10 + "分" + s / 10 + s % 10 + "秒";
            
            time--;
            yield return new WaitForSeconds(1);
        }
        TimeLabel.text = "[ff0000]已过期";
        FunctionManager.Instance.ServerCloseFunction("超级投资");
        Global.uiMsgReceive.littleMap._HDTSController.UpdateButtonState("超级投资");
    }

    const string SYSTEM = "OpenServerFundation";
}
