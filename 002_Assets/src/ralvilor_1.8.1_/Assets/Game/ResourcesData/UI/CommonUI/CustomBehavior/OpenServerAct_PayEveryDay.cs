/*
 * Shows one open-server activity page in a shared "afmenu" window. Requestor turns the menu name
 * into an activity id and sends a 101 info request. The reply on message 16406 (window 10034) is
 * passed to AccumulateCZ for the tally activities 1, 3 and 13. It goes to Athletics for the
 * competition activities 6 to 9 and 14. Both builders sort the rows, start the timer, load the
 * background image and reuse pooled PayEveryDayItem rows. Each row's claim button calls ShowPanel
 * with 102, and the talk 101 reply replays the grid tween.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using ZalvaNo;

public class OpenServerAct_PayEveryDay : CustomBehavior
{
    private const string SYSTEM_NAME = "OpenServerAct";

    public UITexture sp_TitleBG;

    public UIGrid itemGrid;

    public GameObject itemPre;

    public UILabel lb_ActTime;

    public UILabel lb_ActContent;

    private string url;

    private List<GameObject> itemList = new List<GameObject>();

	/// <summary>
	/// Rows that can still be acted on, in server order. The "O" rows from mrlcListBack are added
	/// after them.
	/// </summary>
	private List<OpenServerActPacketMsg.sActMrlcInfo> mrlcListForwd = new List<OpenServerActPacketMsg.sActMrlcInfo>();

	private List<OpenServerActPacketMsg.sActMrlcInfo> mrlcListBack = new List<OpenServerActPacketMsg.sActMrlcInfo>();

	private List<OpenServerActPacketMsg.sActJJInfo> jjListForwd = new List<OpenServerActPacketMsg.sActJJInfo>();

	private List<OpenServerActPacketMsg.sActJJInfo> jjListBack = new List<OpenServerActPacketMsg.sActJJInfo>();

	private void OnEnable()
	{
		MsgDispatch.AddListener(16406, Onfn_SetData);
	}

	private void OnDisable()
	{
		MsgDispatch.RemoveListener(16406, Onfn_SetData);
	}

	public override void Init(object param)
	{
		itemPre.SetActive(false);
	}

	/// <summary>
	/// Type 101 requests the data for activity talkid. Type 102 claims reward row index of that
	/// activity, and rows send it through the ShowEventHander delegate.
	/// </summary>
	private void ShowPanel(int type, int talkid, int index = 0)
	{
		switch (type)
		{
		case 101:
        {
                    OpenServerActPacketMsg.Msg_C_S_Activities_Info infoData = new OpenServerActPacketMsg.Msg_C_S_Activities_Info();
			infoData.nActId = talkid;
			Global.SendLuaMsg(SYSTEM_NAME,type,infoData);
			break;
        }
		case 102:
        {
                    OpenServerActPacketMsg.Msg_C_S_Activities_LingQu lingquData = new OpenServerActPacketMsg.Msg_C_S_Activities_LingQu();
			lingquData.nActId = talkid;
			lingquData.nIndex = index;
			Global.SendLuaMsg(SYSTEM_NAME, type, lingquData);
			break;
        }
		}
	}

	public override void Requestor(FullShieldWindowMsg menu)
	{
		switch (menu.menu)
		{
		case "每日累充":
			ShowPanel(101, 1);
			break;
		case "累计消费":
			ShowPanel(101, 3);
			break;
		case "等级竞技":
			ShowPanel(101, 6);
			break;
		case "翅膀竞技":
			ShowPanel(101, 7);
			break;
		case "神剑竞技":
			ShowPanel(101, 8);
			break;
		case "神珠竞技":
			ShowPanel(101, 9);
			break;
		case "累计充值":
			ShowPanel(101, 13);
			break;
		case "坐骑竞技":
			ShowPanel(101, 14);
			break;
		}
	}

    private void Onfn_SetData(object param)
	{
        Dictionary<object, object> d = param as Dictionary<object, object>;
		int windowid = (int)d["windowid"];
		int talkid = (int)d["talkid"];
		if (windowid != 10034)
		{
			return;
		}
		switch (talkid)
		{
		case 1:
		case 3:
		case 13:
			// Pooled rows are hidden before the rebuild, so rows left over from a longer earlier
			// list stay hidden.
			ClearList();
            Stream msgRunTime = (Stream)d["msg"];
			AccumulateCZ(msgRunTime, talkid);
			break;
		case 6:
		case 7:
		case 8:
		case 9:
		case 14:
			ClearList();
            Stream msgRunTime2 = (Stream)d["msg"];
			Athletics(msgRunTime2, talkid);
			break;
		case 101:
			ReceiveOverAnim();
			break;
		}
	}

    /// <summary>
    /// Deserializes the tally reply. It moves rows marked "O" to the end and keeps their order, so
    /// [A:E, B:O, C:D] becomes [A, C, B].
    /// </summary>
    private void AccumulateCZ(Stream param, int talkid)
	{
		OpenServerActPacketMsg.Msg_S_C_Activities_Mrlc_Info msg = Global.ProtoDeserialize <OpenServerActPacketMsg.Msg_S_C_Activities_Mrlc_Info >(param);
		mrlcListForwd.Clear();
		mrlcListBack.Clear();
		foreach (OpenServerActPacketMsg.sActMrlcInfo item in msg.listActInfo)
		{
			if (item.strButtonState == "O")
			{
				mrlcListBack.Add(item);
			}
			else
			{
				mrlcListForwd.Add(item);
			}
		}
		mrlcListForwd.AddRange(mrlcListBack);
		// If bCountDown is false, strActTime is shown as text. Otherwise it is parsed as seconds
		// for CountTime. A failed parse leaves 0, which shows zero once.
		if (!msg.bCountDown)
		{
			// Any running countdown is stopped first, so only one coroutine writes to lb_ActTime.
			StopAllCoroutines();
			lb_ActTime.text = "活动时间：[00ff00]" + msg.strActTime + "[-]";
		}
		else
		{
            System.Int32 tempTimer = 0;
			int.TryParse(msg.strActTime,out tempTimer);
			StopAllCoroutines();
			StartCoroutine(CountTime(tempTimer));
		}
		switch (talkid)
		{
		case 1:
			lb_ActContent.text = "当前已充：[ffd800]" + msg.nCount + "元[-]";
			url = "/data/subassembly/meiriCZ_bg.png";
			break;
		case 3:
			lb_ActContent.text = "当前消费：[ffd800]" + msg.nCount + "元宝[-]";
			url = "/data/subassembly/leijixiaofei_bg.png";
			break;
		case 13:
			lb_ActContent.text = "当前已充：[ffd800]" + msg.nCount + "元[-]";
			url = "/data/subassembly/meiriCZ_bg1.png";
			break;
		}
		// The background loads on its own and LoadDone applies it later. The rows below are built
		// without waiting for it.
		Global.netload.LoadData(url, LoadDone);
		for (int i = 0; i < mrlcListForwd.Count; i++)
		{
			GameObject obj;
			// Row i reuses the pooled object if there is one, and otherwise a new row is made and
			// added to the pool.
			if (itemList.Count > i && itemList[i] != null)
			{
				obj = itemList[i];
			}
			else
			{
				obj = Object.Instantiate(itemPre) as GameObject;
				itemList.Add(obj);
			}
			obj.SetActive(true);
			obj.transform.parent = itemGrid.transform;
			obj.transform.localScale = Vector3.one;
			PayEveryDayItem ui = obj.GetComponent<PayEveryDayItem>();
			ui.Init(new ShowEventHander(ShowPanel), talkid, mrlcListForwd[i].nIndex, string.Empty, mrlcListForwd[i].nCount.ToString(), mrlcListForwd[i].listAward, mrlcListForwd[i].strButtonState);
		}
		itemGrid.Reposition();
	}

    private void Athletics(Stream param, int talkid)
	{
		OpenServerActPacketMsg.Msg_S_C_Activities_JJ_Info msg = Global.ProtoDeserialize<OpenServerActPacketMsg.Msg_S_C_Activities_JJ_Info>(param);
		jjListForwd.Clear();
		jjListBack.Clear();
		for (int j = 0; j < msg.listActInfo.Count; j++)
		{
			if (msg.listActInfo[j].strButtonState == "O")
			{
				jjListBack.Add(msg.listActInfo[j]);
				continue;
			}
			jjListForwd.Add(msg.listActInfo[j]);
		}
		jjListForwd.AddRange(jjListBack);
		if (!msg.bCountDown)
		{
			StopAllCoroutines();
			lb_ActTime.text = "活动时间：[00ff00]" + msg.strActTime + "[-]";
		}
		else
		{
            System.Int32 tempTimer = 0;
            int.TryParse(msg.strActTime, out tempTimer);
            StopAllCoroutines();
            StartCoroutine(CountTime(tempTimer));
		}
		lb_ActContent.text = "活动说明：[ffd800]" + msg.strText + "[-]";
		// Competition replies name their own background image, while the tally pages use fixed
		// paths.
		url = "/data/subassembly/" + msg.strBackImage + ".png";
		Global.netload.LoadData(url, LoadDone);
		for (int i = 0; i < jjListForwd.Count; i++)
		{
			GameObject obj;
			if (itemList.Count > i && itemList[i] != null)
			{
				obj = itemList[i];
			}
			else
			{
				obj = Object.Instantiate(itemPre) as GameObject;
				itemList.Add(obj);
			}
			obj.SetActive(true);
			obj.transform.parent = itemGrid.transform;
			obj.transform.localScale = Vector3.one;
			PayEveryDayItem ui = obj.GetComponent<PayEveryDayItem>();
			// Competition rows also pass nNum, which the row shows as the remaining reward count.
			ui.Init(new ShowEventHander(ShowPanel), talkid, jjListForwd[i].nIndex, jjListForwd[i].strImage, jjListForwd[i].strDes_small, jjListForwd[i].listAward, jjListForwd[i].strButtonState, jjListForwd[i].nNum);
		}
		itemGrid.Reposition();
	}

    /// <summary>
    /// A failed download or a failed decode leaves the current background in place.
    /// </summary>
    private void LoadDone(object retValue, object param)
	{
		byte[] data = retValue as byte[];
		if (data == null)
		{
			return;
		}
		Texture2D tex = Global.byte2texture(data);
		if (tex == null)
		{
			return;
		}
		sp_TitleBG.mainTexture = tex;
	}

	private void ClearList()
	{
		foreach (GameObject item in itemList)
		{
			item.SetActive(false);
		}
	}

    private static Dictionary<string, int> abh;
    /// <summary>
    /// Writes the time as two-digit hours, minutes and seconds once per second. For 3725, it shows
    /// 01, 02 and 05. It counts down to 0, shows that value, and ends one second later.
    /// </summary>
    private IEnumerator CountTime(int time)
	{
		while (time >= 0)
		{
			int hour = time / 3600;
			int min = time % 3600 / 60;
			int sec = time % 3600 % 60;
			lb_ActTime.text = string.Format("{0:D2}时{1:D2}分{2:D2}秒", hour, min, sec);
			yield return new WaitForSeconds(1f);
			time--;
		}
	}

	/// <summary>
	/// Talk 101 is the reply to a claim. It restarts the grid tween from its start position.
	/// </summary>
	private void ReceiveOverAnim()
	{
		itemGrid.GetComponent<TweenPosition>().ResetToBeginning();
		itemGrid.GetComponent<TweenPosition>().PlayForward();
	}
}
