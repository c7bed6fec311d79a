/*
 * Shows three fund offers filled from server replies. Awake subscribes to MSG_NPCTalkWindow and
 * asks for the data with IconTalk("foundation", ..., "100"). Replies for the fund window are
 * routed by talkid: 0 fills all slots and 1 marks one as bought. Slot k uses E[k], D[k], mLab[3k]
 * to mLab[3k+2] and BTMsg[k], and the GouMai methods send BTMsg[k] back for slot k.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ZalvaNo;
public class JiJin : MonoBehaviour {
    //基金平台
    public List<GameObject> E = new List<GameObject>();//默认商品
    public List<GameObject> D = new List<GameObject>();//默认已购接按钮
    public List<UILabel> mLab = new List<UILabel>();
    public List<string> BTMsg = new List<string>();

    /// <summary>
    /// The listener is added before the request is sent, and OnDestroy removes it.
    /// </summary>
    void Awake()
    {
        MsgDispatch.AddListener((int)GameMsg.MsgType.MSG_NPCTalkWindow, OnNpcTalkWindow);
        Global.mInterClient.IconTalk("foundation", string.Empty, "100");
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)GameMsg.MsgType.MSG_NPCTalkWindow, OnNpcTalkWindow);
    }

    private void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        int windowid = (int)dict["windowid"];
        int talkid = (int)dict["talkid"];
        string msg = (string)dict["msg"];

        // Replies for other windows are ignored.
        if (windowid != (int)NpcBanner.jiJinPingTaiGuanLi)
        {
            return;
        }

        Debug.Log(msg);

        switch (talkid)
        {
            case 0:
                SetDate(msg);
                break;
            case 1:
                BuyDown(msg);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The text before '?' must hold at least three '#' segments. Each segment reads
    /// "state_cost_profit_code" and is applied only with at least four parts. State "E" shows the
    /// default object and "D" shows the bought one; any other state changes neither.
    /// </summary>
    void SetDate(object msg)
    {
        string msg1 = ((string)msg).Split('?')[0];
        string[] data = msg1.Split('#');

        if (data.Length > 2)
        {
            string[] data1 = data[0].Split('_');
            if (data1.Length > 3)
            {
                switch (data1[0])
                {
                    case "E":
                        E[0].SetActive(true);
                        D[0].SetActive(false);
                        break;
                    case "D":
                        E[0].SetActive(false);
                        D[0].SetActive(true);
                        break;
                    default:
                        break;
                }
                mLab[0].text = data1[1];
                mLab[1].text = data1[2];
                int Cost;
                int.TryParse(data1[1], out Cost);
               int  Profits;
               int.TryParse(data1[2], out Profits);
               // Integer division: cost 100 and profit 250 show "2" followed by the suffix. BTMsg
               // must already hold three entries, because indexing does not add them.
               mLab[2].text = (Profits / Cost) + "倍";
               BTMsg[0] = data1[3];
            }
            string[] data2 = data[1].Split('_');
            if (data2.Length > 3)
            {
                switch (data2[0])
                {
                    case "E":
                        E[1].SetActive(true);
                        D[1].SetActive(false);
                        break;
                    case "D":
                        E[1].SetActive(false);
                        D[1].SetActive(true);
                        break;
                    default:
                        break;
                }
                mLab[3].text = data2[1];
                mLab[4].text = data2[2];
                int Cost;
                int.TryParse(data2[1], out Cost);
                int Profits;
                int.TryParse(data2[2], out Profits);
                mLab[5].text = (Profits / Cost) + "倍";
                BTMsg[1] = data2[3];
            }
            string[] data3 = data[2].Split('_');
            if (data3.Length > 3)
            {
                switch (data3[0])
                {
                    case "E":
                        E[2].SetActive(true);
                        D[2].SetActive(false);
                        break;
                    case "D":
                        E[2].SetActive(false);
                        D[2].SetActive(true);
                        break;
                    default:
                        break;
                }
                mLab[6].text = data3[1];
                mLab[7].text = data3[2];
                int Cost;
                int.TryParse(data3[1], out Cost);
                int Profits;
                int.TryParse(data3[2], out Profits);
                mLab[8].text = (Profits / Cost) + "倍";
                BTMsg[2] = data3[3];
            }
        }
    }
    /// <summary>
    /// Switches the first slot whose code equals the reply (before '?') to its bought state. An
    /// unmatched reply changes nothing.
    /// </summary>
    void BuyDown(object msg)
    {
        string msg1 = ((string)msg).Split('?')[0];
        for (int j = 0; j < BTMsg.Count; j++)
        {
            if (BTMsg[j] == msg1)
            {
                E[j].SetActive(false);
                D[j].SetActive(true);
                break;
            }
        }
    }
    /// <summary>
    /// Sends slot 0's code from the last SetDate. The next two methods do the same for slots 1 and
    /// 2.
    /// </summary>
    public void GouMai1()
    {
        Global.mInterClient.IconTalk("foundation", string.Empty, BTMsg[0]);
    }
    public void GouMai2()
    {
        Global.mInterClient.IconTalk("foundation", string.Empty, BTMsg[1]);
    }
    public void GouMai3()
    {
        Global.mInterClient.IconTalk("foundation", string.Empty, BTMsg[2]);
    }
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
