/*
 * Shows single-recharge reward tiers. Start requests the tier list and loads a header image. The
 * reply, matched by window and talk id, sets either a date range or a seconds countdown at the
 * top. It then fills one row per tier, reusing rows when their number already matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using System;
using System.IO;
using MessagePack;

public class DBTH : MonoBehaviour
{
    //拖拽
    public Transform DragPanel;
    public GameObject DragPrefab;
    public List<DBTHObj> AllDrags = new List<DBTHObj>();
    public UIScrollBar mScrollBar;
    //顶部时间
    public UILabel time;
    int totalTime;
    GameObject go;

    //背景图片
    public UITexture topTex;
    void OnEnable()
    {
        // Replies are handled only while the panel is enabled.
        MsgDispatch.AddListener(16406, Onfn_SetData);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, Onfn_SetData);
    }

    void OnDestroy()
    {
        dbObj.Clear();
    }
    //数据接收
    List<DBTHObj> dbObj = new List<DBTHObj>();
    List<DBTHObj.itemList> itList = new List<DBTHObj.itemList>();
    // Use this for initialization
    void Start()
    {
        // Requests the tier list; the answer comes back through Onfn_SetData.
        Global.SendLuaMsg("SinglePay", 200, string.Empty);

        string tex = "chongzhi_bg";
        Global.netload.LoadData("/data/subassembly/" + tex + ".png", LoadDone, null, false);
    }

    void Onfn_SetData(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        int windowid = (int)dict["windowid"];
        int talkid = (int)dict["talkid"];
        if (windowid == 10036)
        {
            if (talkid == 11)
            {
                object param1;
                // A reply without a "msg" entry is ignored.
                if (dict.TryGetValue("msg", out param1))
                {
                    Stream stream = (Stream)param1;
                    ParseMsg(stream);
                }
            }
        }
    }

    void ParseMsg(Stream stream)
    {
        SinglePay.Msg_S_C_SinglePay_View retmsg = Global.ProtoDeserialize<SinglePay.Msg_S_C_SinglePay_View>(stream);
        // Begin and end are Unix seconds, shown in local time.
        DateTime startTime = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(retmsg.nBeginTime);
        DateTime endTime = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(retmsg.nEndTime);
        // An end time of 0 means nBeginTime is a number of seconds to count down. The coroutine
        // was started by name, so StopCoroutine can stop it by name before it restarts with the
        // new value.
        if (retmsg.nEndTime == 0)
        {
            StopCoroutine("CalculationTimer");
            totalTime = retmsg.nBeginTime;
            StartCoroutine("CalculationTimer");
        }
        else
        {
            time.text = "[00ff00]" + startTime.ToString("yyyy年MM月dd日") + " - " + endTime.ToString("yyyy年MM月dd日");
        }

        for (int i = 0; i < retmsg.listLimit.Count; i++)
        {
            itList.Clear();
            // New rows are added only while the panel's child count differs from the tier count,
            // so a second reply with the same count reuses the rows kept in dbObj.
            if (DragPanel.childCount != retmsg.listLimit.Count)
            {
                go = (GameObject)Instantiate(DragPrefab);
                go.transform.parent = DragPanel;
                go.transform.localScale = Vector3.one;
                dbObj.Add(go.GetComponent<DBTHObj>());
                
            }
            for (int j = 0; j < retmsg.listLimit[i].listItem.Count; j++)
            {
                DBTHObj.itemList test = new DBTHObj.itemList();
                test.nId = retmsg.listLimit[i].listItem[j].nId;
                test.nNum = retmsg.listLimit[i].listItem[j].nNum;
                test.bBind = retmsg.listLimit[i].listItem[j].bBind;
                itList.Add(test);
            }
            // The shared itList is cleared for each row; SetData reads it straight away into the
            // row's reward items. Rows are numbered from 1, and that number is what the row later
            // sends when claiming.
            dbObj[i].SetData(i + 1, retmsg.listLimit[i].nPayLimit, retmsg.listLimit[i].strBtn, itList);
        }
        // Turns the grid component on once the rows exist.
        DragPanel.GetComponent<UIGrid>().enabled=true;
    }

    IEnumerator CalculationTimer()
    {
        while (totalTime > 0)
        {
            // For 3725 seconds this shows "01时02分05秒". The label is updated before each one-second
            // wait, so the loop ends without showing zero.
            int hour = totalTime / 3600;
            int mini = (totalTime % 3600) / 60;
            int sec = (totalTime % 3600) % 60;
            string hourStr = hour < 10 ? "0" + hour : hour.ToString();
            string minStr = mini < 10 ? "0" + mini : mini.ToString();
            string secStr = sec < 10 ? "0" + sec : sec.ToString();
            time.text = "[00ff00]" + hourStr + "时" + minStr + "分" + secStr + "秒";
            yield return new WaitForSeconds(1f);
            totalTime = totalTime - 1;
        }
    }

    void LoadDone(object retValue, object param)
    {
        byte[] www = (byte[])retValue;
        // Missing bytes or a failed conversion leave the header texture unchanged.
        if (www == null)
        {
            return;
        }
        Texture2D texture = Global.byte2texture(www);
        if (texture == null)
        {
            return;
        }
        topTex.mainTexture = texture;
    }
}
