/*
 * Builds the activity list from one string message. AFUIInit passes the dictionary to fn_SetData,
 * which stores the source id on talk id 0 and hands msg to fn_ParseItemsMsg. That splits the
 * message on '?', splits the first part on '#' into records and each record on '_' into eight
 * fields. Records with no remaining uses are moved to the end before one row per record is created
 * under the grid and the grid is repositioned.
 */
using UnityEngine;
using ZalvaNo;
using System.Collections.Generic;


public class ActivityFBPlane : AFUI
{
    public GameObject g_Title;
    public GameObject g_Item_Pre;
    public UIGrid u_grid;

    List<ActivityFBItemParam> m_dataList = new List<ActivityFBItemParam>();

    void Start()
    {
    }

    public override void AFUIInit(object param)
    {
        fn_SetData((Dictionary<object, object>)param);
    }

    public void fn_SetData(Dictionary<object , object > param)
    {
        int talkid = (int)param["talkid"];
        string itemsMsg = (string) param["msg"];

        if ( talkid == 0 )
        {
            // srcid must be a boxed uint or the unboxing throws; other talk ids reuse the
            // previously stored value.
            ActivityFBController.Instance.SrcID = (int)(uint ) param["srcid"];
        }

        fn_ParseItemsMsg(itemsMsg);
    }

    //解析消息 创建字典列表，并调用创建items
    public void fn_ParseItemsMsg( string msg )
    {
        string[] itemsMSg;
        // Fewer than two non-empty '?' parts builds nothing, and only the first part is parsed.
        if (!fnb_isSplitLengthRight(msg, out itemsMSg))
        {
            return;
        }

        string[] items = itemsMSg[0].Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);

        m_dataList.Clear();
        for (int i = 0; i < items.Length; i++)
        {
            ActivityFBItemParam ItemParam;
            // RemoveEmptyEntries drops empty fields and shifts later ones, and records with fewer
            // than eight fields make ConstructItemParam throw.
            string[] item = items[i].Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);

            if (item .Length == 0)
            {
                continue;
            }
            ConstructItemParam(out ItemParam , item);

            m_dataList.Add(ItemParam);
        }

        //创造物品
        fnp_CreatItem(m_dataList);

        u_grid.Reposition();
        return;
    }

    static void ConstructItemParam(out ActivityFBItemParam ItemParam, string[] item)
    {
        // Field order is name, item id, total, used, item count, text, button label, event; an
        // unparsable number leaves 0.
        ItemParam = new ActivityFBItemParam();
        ItemParam.itmeName = item[0];
        int.TryParse(item[1], out ItemParam.ItemID);
        int.TryParse(item[2], out ItemParam.totalTimes);
        int.TryParse(item[3], out ItemParam.useTimes);
        int.TryParse(item[4], out ItemParam.ItemNum);
        ItemParam.context = item[5];
        ItemParam.btn_text = item[6];
        ItemParam.btn_event = item[7];
    }

    bool fnb_isSplitLengthRight( string msg , out string[] items)
    {
        items = msg.Split(new char[] { '?' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (items.Length < 2)
        {
            return false;
        }

        return true;
    }
    
    //创造物品
    private void fnp_CreatItem(List<ActivityFBItemParam> list)
    {
        // Each call adds new rows to the grid, one per record, using the controller's stored
        // source id.
        GameObject tempGObj = null;
        List<ActivityFBItemParam> SortList = MoveZeroToEnd(list);

        for (int i = 0; i < SortList.Count; i++)
        {
            tempGObj = UnityEngine.Object.Instantiate(g_Item_Pre) as GameObject;
            if (tempGObj != null)
            {
                tempGObj.transform.SetParent(u_grid.transform);
                tempGObj.transform.localPosition = UnityEngine.Vector3.zero;
                tempGObj.transform.localScale = UnityEngine.Vector3.one;

                ActivityFBItem ItemCS = tempGObj.GetComponent<ActivityFBItem>();
                ItemCS.fn_SetItemParm(ActivityFBController.Instance.SrcID, SortList[i]);
            }
        }
    }
    
    //关闭界面
    public void OnCloseClick()
    {
        UIManager.GetInstance().Close("activityfbplane") ;
    }

    //播放声音
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    List<ActivityFBItemParam> MoveZeroToEnd(List<ActivityFBItemParam> list)
    {
        // Moves records in place while keeping their order: A (2/0), B (2/2), C (1/0) becomes A,
        // C, B. The list passed in is modified and returned, and i-- rechecks the index after each
        // removal.
        if (list != null)
        {
            List<ActivityFBItemParam> tempList = list;
            List<ActivityFBItemParam> retList = new List<ActivityFBItemParam>();
            for (int i = 0; i < tempList.Count; i++)
            {
                if ((tempList[i].totalTimes - tempList[i].useTimes) == 0)
                {
                    retList.Add(tempList[i]);
                    tempList.RemoveAt(i);
                    i--;
                }
            }
            tempList.AddRange(retList);
            return tempList;
        }

        return new List<ActivityFBItemParam>();
    }
   
}
