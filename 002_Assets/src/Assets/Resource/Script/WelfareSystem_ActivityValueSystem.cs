/*
 * Drives the welfare panel's activity-value page, which lists activities and fills a progress bar
 * towards point-threshold reward boxes. On enable it subscribes to socket and item-click messages
 * and requests the page data with request 701. The server reply (window 10027, talk 71) is stored
 * in Datatemp, and Init() then reorders the activities, builds or reuses row items, sets box
 * sprites and computes the bar fill. Clicking a box sends claim request 702, and a talk 72 reply
 * marks that box as claimed. OnDisable removes both listeners again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZalvaNo;
using System.IO;
using System.Linq;
using DG.Tweening;


public class WelfareSystem_ActivityValueSystem : CustomBehavior
{
    public GameObject All;
    public UILabel CurActivityValueLabel;
    public UISprite[] Boxs;
    public UILabel[]  BoxLabels;
    public UISprite BoxProgress;
    public UIScrollView scrollview;
    public GameObject ItemPrefab;
    public Transform ItemPartent;
    public int Item_Wigth;
    public int Item_Heigth;
    public float[]  PerWigth;
    public float[]  BoxWigth;
    public GameObject[] BoxAwardGetEffect;

    public GameObject JianTou;
    public UISlider Slider;

    const string SYSTEM = "FuLi";
    /// <summary>
    /// Last view data from the server; it is null until the first talk 71 reply, so the box-click
    /// and layout methods depend on that reply having arrived.
    /// </summary>
    FuLiPackageMsg.Msg_S_C_View_Info Datatemp;
    /// <summary>
    /// Row components are kept and reused across refreshes; the list only grows, and surplus rows
    /// are hidden by ItemInit.
    /// </summary>
    List<WelfareSystem_ActivityValueSystem_Item> Items = new List<WelfareSystem_ActivityValueSystem_Item>();//创建的item


    void OnEnable()
    {
        MsgDispatch.AddListener((uint)MSG_ROOT.MSG_TCPSOCKET, MsgRecive);
        MsgDispatch.AddListener((uint)MSG_ROOT.MSG_ITEM_CLICK, NorMalItemClick);
        NetMessage(701);
    }


    /// <summary>
    /// Routes socket messages by window id and talk id; messages for any other window are ignored.
    /// </summary>
    void MsgRecive(object param)
    {
        Dictionary<object, object> tDictMsg2 = (Dictionary<object, object>)param;
        int tWindowID2 = (int)tDictMsg2["windowid"];
        int tMsgID2 = (int)tDictMsg2["talkid"];
        Stream msgStream2 = (Stream)tDictMsg2["msg"];
        if (tWindowID2 == 10027)//活跃活动
        {
            switch (tMsgID2)
            {
                case 71://收到协议返回
                    FuLiPackageMsg.Msg_S_C_View_Info tRetMsg = Global.ProtoDeserialize<FuLiPackageMsg.Msg_S_C_View_Info>(msgStream2);
                    this.Datatemp = tRetMsg;
                    Init();
                    break;
                case 72://宝箱奖励协议返回
                    FuLiPackageMsg.Msg_S_C_Award_Success tRetMsg2 = Global.ProtoDeserialize<FuLiPackageMsg.Msg_S_C_Award_Success>(msgStream2);
                    BoxAwardGet(tRetMsg2.nBoxId);
                    break;

            }
        }
        else if (tWindowID2 == 10005)
        {
            switch (tMsgID2)
            {
                // Window 10005, talk 5 carries a plain-text body, and a body of exactly "1" closes
                // all open windows.
                case 5:                
                    StreamReader read = new StreamReader(msgStream2);
                string Msg = read.ReadToEnd();
                if (Msg == "1")
                {
                    UIManager.GetInstance().CloseAllAfwindow();
                }
                    break;

                default:
                    break;
            }
        }
    }
    //发送协议  request请求
    public void NetMessage(int type,int index = -1)
    {
        switch (type)
        {
            case 701:
                FuLiPackageMsg.Msg_C_S_Give_Award tSendInfo = new FuLiPackageMsg.Msg_C_S_Give_Award();
                Global.SendLuaMsg<FuLiPackageMsg.Msg_C_S_Give_Award>(SYSTEM, type, tSendInfo);
                break;
            case 702:
                FuLiPackageMsg.Msg_C_S_Give_Award tSendInfo2 = new FuLiPackageMsg.Msg_C_S_Give_Award();
                tSendInfo2.nBoxId = index;
                Global.SendLuaMsg<FuLiPackageMsg.Msg_C_S_Give_Award>(SYSTEM, type, tSendInfo2);
                break;
        }
    }

    void OnDisable()
    {
        CancelInvoke("TimeHander1");
        MsgDispatch.RemoveListener((uint)MSG_ROOT.MSG_TCPSOCKET, MsgRecive);
        MsgDispatch.RemoveListener((uint)MSG_ROOT.MSG_ITEM_CLICK, NorMalItemClick);     
    }

    /// <summary>
    /// Hides the content and shows the loading tip until the data reply calls Init(). It also wires
    /// every box's click handler, so BoxAwardGetEffect must have at least as many entries as Boxs.
    /// </summary>
    public override void Init(object param)
    {
        All.SetActive(false);
        Global.uiMsgReceive.ShowLoadingTip();
        for (int i = 0; i < Boxs.Length; i++)
        {
            UIEventListener.Get(Boxs[i].gameObject).onClick = BoxClick;
            BoxAwardGetEffect[i].SetActive(false);
        }
    }
    /// <summary>
    /// Order matters: the activity list is sorted before rows are bound, so that unfinished
    /// activities come first on screen.
    /// </summary>
    void Init()
    {
        DataSort();//先活跃值不够的排序
        ItemInit();
        BoxInit();
        All.SetActive(true);
        Global.uiMsgReceive.HideLoadingTip();
        CurActivityValueLabel.text = Datatemp.nNowHavePoint.ToString();
        // Each box that has been reached adds its segment width plus its box width to the fill.
        // The first unreached box adds only the part of its segment already covered, and then the
        // loop stops. For example, with thresholds 20 and 50, PerWigth 0.2 and 0.3, BoxWigth 0.05
        // each and 35 points: 0.25 + (35-20)/(50-20)*0.3 = 0.40.
        float NowPercent = 0;
        for (int i = 0; i < Datatemp.AwardList.Count; i++)
        {
            if (Datatemp.nNowHavePoint >= Datatemp.AwardList[i].nNeedPoint)
            {
                NowPercent += PerWigth[i] + BoxWigth[i];
            }
            else
            {
                if(i == 0)
                    NowPercent += ((float)Datatemp.nNowHavePoint / (float)Datatemp.AwardList[i].nNeedPoint) * PerWigth[i];
                else
                    NowPercent += ((float)(Datatemp.nNowHavePoint - Datatemp.AwardList[i - 1].nNeedPoint) / (float)(Datatemp.AwardList[i].nNeedPoint - Datatemp.AwardList[i-1].nNeedPoint)) * PerWigth[i];
                break;
            }
        }
        BoxProgress.fillAmount = NowPercent;
    }

    /// <summary>
    /// A stable partition: activities whose count is below the required count keep their relative
    /// order and move ahead of completed ones, and the list is rebuilt in place.
    /// </summary>
    void DataSort()//先活跃值不够的排序
    {
        List<FuLiPackageMsg.sActivityInfo> NotFinish = new List<FuLiPackageMsg.sActivityInfo>();
        List<FuLiPackageMsg.sActivityInfo> Finish = new List<FuLiPackageMsg.sActivityInfo>();
        for (int i = 0; i < Datatemp.ActivityList.Count; i++)
        {
            if (Datatemp.ActivityList[i].nHaveCount >= Datatemp.ActivityList[i].nNeedCount)
            {
                Finish.Add(Datatemp.ActivityList[i]);
            }
            else
            {
                NotFinish.Add(Datatemp.ActivityList[i]);
            }
        }
        Datatemp.ActivityList.Clear();
        for (int i = 0; i < NotFinish.Count; i++)
        {
            Datatemp.ActivityList.Add(NotFinish[i]);
        }
        for (int i = 0; i < Finish.Count; i++)
        {
            Datatemp.ActivityList.Add(Finish[i]);
        }
        NotFinish.Clear();
        Finish.Clear();
        NotFinish = null;
        Finish = null;
    }


    /// <summary>
    /// Indexes AwardList by box position, so it needs at least Boxs.Length entries. State 1
    /// (claimable) shows the glow effect, state 2 uses the sprite offset by 5, and any other state
    /// uses the normal sprite with no effect.
    /// </summary>
    void BoxInit()
    {
        for (int i = 0; i < Boxs.Length; i++)
        {
            if (Datatemp.AwardList[i].nBoxState == 1)
            {
                Boxs[i].spriteName = "bx_ui_" + (i + 1);
                BoxAwardGetEffect[i].SetActive(true);
            }
            else if (Datatemp.AwardList[i].nBoxState == 2)//已领取
            {
                Boxs[i].spriteName = "bx_ui_" + (i + 6);
                BoxAwardGetEffect[i].SetActive(false);
            }
            else
            {
                Boxs[i].spriteName = "bx_ui_" + (i + 1);
                BoxAwardGetEffect[i].SetActive(false);
            }
            BoxLabels[i].text = Datatemp.AwardList[i].nNeedPoint + "活跃";
        }
    }

    /// <summary>
    /// Runs after a claim succeeds and switches only the first box with the matching id to the
    /// claimed sprite. The stored nBoxState is left unchanged.
    /// </summary>
    void BoxAwardGet(int boxid)
    {
        for (int i = 0; i < Datatemp.AwardList.Count; i++)
        {
            if(Datatemp.AwardList[i].nBoxId == boxid)
            {
                Boxs[i].spriteName = "bx_ui_" + (i + 6);
                BoxAwardGetEffect[i].SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Box objects must be named "1", "2" and so on, because the name is parsed to find the award
    /// index. States 1 and 2 both send a claim request, while state 0 only shows the reward item's
    /// tip; other states do nothing.
    /// </summary>
    void BoxClick(GameObject g)
    {
        int index = int.Parse(g.name) - 1;
        switch (Datatemp.AwardList[index].nBoxState)
        {
            case 1://可领取
                NetMessage(702,Datatemp.AwardList[index].nBoxId);
                break;
            case 2://已领取
                NetMessage(702, Datatemp.AwardList[index].nBoxId);
                break;
            case 0://1 未达到 显示物品 2 已领取 和1 一样
                ItemTipPanel.Instance.Init(null, Datatemp.AwardList[index].nItemId, string.Empty, true,true);
                break;
        }
    }

    void ItemInit()
    {
        CreateItem();
        for (int i = 0; i < Items.Count; i++)
        {         
            Items[i].gameObject.SetActive(i < Datatemp.ActivityList.Count);
            if (i < Datatemp.ActivityList.Count)
                Items[i].Init(Datatemp.ActivityList[i]);
        }      
    }

    /// <summary>
    /// New rows are laid out two per row: for example, i = 3 goes to x = Item_Wigth and y = 1 *
    /// Item_Heigth. Each row is named by its index.
    /// </summary>
    void CreateItem()//创建物品
    {
        if (Datatemp.ActivityList.Count > Items.Count)
        {
            for (int i = Items.Count; i < Datatemp.ActivityList.Count; i++)
            {
                GameObject temp = Instantiate(ItemPrefab);
                temp.transform.SetParent(ItemPartent);
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = new Vector3(i%2 == 0 ? 0 : Item_Wigth,(i/2)*Item_Heigth,0);
                temp.name = i.ToString();
                Items.Add(temp.GetComponent<WelfareSystem_ActivityValueSystem_Item>());
            }
        }
    }

    /// <summary>
    /// Any exception, such as a param that is not a NormalItemStruct, is caught and dropped with no
    /// effect.
    /// </summary>
    public void NorMalItemClick(object param)    //物品点击
    {
        try
        {
            Global.OpenCloseSound();
            NormalItemStruct itemStruct = (NormalItemStruct)param;
            ItemTipPanel.Instance.Init(null, itemStruct.id, string.Empty, true, true, -1, itemStruct.Lock.activeInHierarchy);
        }
        catch
        {
        }
    }

    /// <summary>
    /// The hint arrow stays visible until the slider reaches 0.95.
    /// </summary>
    public void SliderVauleUpdate()
    {
        JianTou.SetActive(Slider.value < 0.95f);
    }
}
