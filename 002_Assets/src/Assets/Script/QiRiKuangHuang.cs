/*
 * Drives the seven-day event window. It sends requests through Global.SendLuaMsg on channel
 * "qrkh", and OnInfo_SetData receives the replies through message 16406, routing them by window id
 * and talk id. The total-progress reply sets the countdown, progress bar, reward markers and which
 * day buttons are unlocked. Picking an unlocked day requests its task classes; that reply builds
 * the left button list and, after a day change, auto-selects the first class, which in turn
 * requests the task list for the right panel. Buttons, task items and digit sprites are pooled in
 * lists and reused across replies, with surplus entries hidden rather than destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZalvaNo;
//七日狂欢
public class QiRiKuangHuang : MonoBehaviour
{	
	public Transform[] itemTran;       //奖励位置
	/// <summary>
	/// Eight digit sprites filled by SetTime in order, two each for days, hours, minutes and
	/// seconds.
	/// </summary>
	public UISprite[] timer;       //闯关时间128 82
	/// <summary>
	/// Seconds remaining; set from nRestTime in ParseMsg and decremented once per second by
	/// SetTime.
	/// </summary>
	private int time;       //闯关时间
	public RewardItem[] topRewardItem;  //进度奖励
	public UILabel[] curNum;       //达成进度
	public GameObject totalPre;   //总进度显示
	public UIGrid grid;   //显示总进度grid
	public UIGrid btnGrid;       //左侧集
	public UIGrid taskGrid;     //右侧集
	public UIScrollView taskPanel;   //右侧滑动集
	public UISprite[] dayBtn;     //第几天按钮
	public UISprite[] dayBtnRedPoint;  //第几天红点
	public UISprite[] suo;        //锁
	public GameObject[] select;   //选中状态
	public GameObject[] notselect; //未选中
	public GameObject[] dacheng;    //是否达成
	public GameObject helpBtn;       //帮助按钮
	public UISprite sliced;   //进度条
	public GameObject btnPrefab;   //左侧按钮预制
	public GameObject sevendayItem;   //右侧按钮预制
	public GameObject loadingLeft;    //左侧获取数据
	public GameObject loadingRight;    //右侧获取数据

    /// <summary>
    /// Pool of digit and slash sprites under grid used by TotalNum; entries are hidden and reused,
    /// never destroyed here.
    /// </summary>
    private List<GameObject> objArr = new List<GameObject>();    
    /// <summary>
    /// Pool of left class buttons under btnGrid, grown as needed by TaskType.
    /// </summary>
    private List<GameObject> btnArr = new List<GameObject>();    
    /// <summary>
    /// Pool of task items under taskGrid, grown as needed by the talk id 3 reply.
    /// </summary>
    private List<GameObject> taskArr = new List<GameObject>();    
    /// <summary>
    /// Maps a left button's label text (the class name) to its class id; rebuilt by TaskType and
    /// read by OnLeftBtnClick.
    /// </summary>
    private Dictionary<string,int> btnInfo = new Dictionary<string, int>();    
    private bool isClickLeftBtn = false;      //点击天的时候要进入对应任务类型
    private int btnCount;         //左侧按钮数量
    /// <summary>
    /// Label text of the highlighted class button; SetDaySelect resets it to null so the auto-click
    /// after a day change is not filtered out as a repeat.
    /// </summary>
    private string lastGo = null;     //判断是否点击同一个按钮
    private bool isOnClickDay=false; //判断是否播放声音点击了第几天
    private List<Qrkh.sTaskInfo> taskListGet0 = new List<Qrkh.sTaskInfo>(); //0未达成，1已领取，2可领取
    private List<Qrkh.sTaskInfo> taskListGet1 = new List<Qrkh.sTaskInfo>(); //0未达成，1已领取，2可领取
    private List<Qrkh.sTaskInfo> taskListGet2 = new List<Qrkh.sTaskInfo>(); //0未达成，1已领取，2可领取
	private string helpContent = string.Empty;
	/// <summary>
	/// Zero-based index of the selected day, -1 until the first selection; the day handlers send
	/// this plus one as the day number.
	/// </summary>
	private int curClickDay = -1;

	void Awake()
	{
        // Removed in OnDestroy with the same method, so replies stop reaching a destroyed window.
        ZalvaNo.MsgDispatch.AddListener(16406, OnInfo_SetData);
	}

	void OnDestroy()
	{
        ZalvaNo.MsgDispatch.RemoveListener(16406, OnInfo_SetData);
        objArr.Clear();
        btnArr.Clear();
        taskArr.Clear();
	}

	void Start () {
        // Two requests with empty payloads; their replies arrive later through OnInfo_SetData.
        Global.SendLuaMsg("qrkh" , 100 , string.Empty);
        Global.SendLuaMsg("qrkh" , 104 , string.Empty);
        loadingLeft.SetActive(true);
        loadingRight.SetActive(true);
        btnGrid.gameObject.SetActive(false);
        taskGrid.gameObject.SetActive(false);
        // Passing null selects day 1 without a click sound; if day 1's lock is still active this
        // shows the alert instead.
        OneDayBtnClick(null);
	}
	
	void Update () {
	}

	/// <summary>
	/// 根据界面处理信息
	/// </summary>
	/// <param name="param"></param>
	private void OnInfo_SetData (object param) 
	{
		// Expects int entries windowid and talkid and an optional Stream under msg; a missing key
		// or a wrong type throws here.
		Dictionary<object, object> dict = (Dictionary<object, object>)param;
		int windowId = (int)dict["windowid"];
		int talkid = (int)dict["talkid"];
		object objstream = null;
		if(windowId == 10040) //菜单内数据
		{
			switch(talkid)
			{
			//七日狂欢总界面
			case 1:
				if(dict.TryGetValue ("msg", out objstream))
                {
					if (objstream == null)
                    {
						break;
                    }
                    // Total progress, reward tiers, countdown and day unlocks.
                    ParseMsg((Stream)objstream);
                }
				break;
			//左侧任务类型信息,开始读取任务类型
			case 2:
				if (dict.TryGetValue ("msg", out objstream))
                {
					if (objstream == null)
                    {
						break;
                    }
                    // The loading indicators are swapped for the two grids that SetDaySelect hid
                    // only after the class list is built.
                    TaskType((Stream)objstream);     //任务种类列表
                    loadingLeft.SetActive(false);
                    loadingRight.SetActive(false);   
                    btnGrid.gameObject.SetActive(true);   
                    taskGrid.gameObject.SetActive(true);   
                }
				break;
			//右侧任务列表
			case 3:
				if (dict.TryGetValue ("msg", out objstream))
                {
					if (objstream == null)
                    {
						break;
                    }
                    Qrkh.Msg_S_C_Class_Info msgtask = Global.ProtoDeserialize<Qrkh.Msg_S_C_Class_Info>((Stream)objstream);
                    // Every pooled item is hidden first, so leftovers from a longer previous list
                    // stay hidden.
                    for (int i = 0 ; i<taskArr.Count ; i++)
                    {
                        taskArr[i].SetActive(false);
                    }
                    for (int i = taskArr.Count; i < msgtask.TaskAllList.Count; i++)
                    {
                        GameObject item = GameObject.Instantiate(sevendayItem) as GameObject;
                        item.transform.parent = taskGrid.transform;
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = Vector3.zero;
                        taskArr.Add(item);
                    }
                    taskListGet0.Clear();
                    taskListGet1.Clear();
                    taskListGet2.Clear();
                    // Partition by nAwardGet; an entry with any other value goes into none of the
                    // three lists.
                    for(int i = 0; i < msgtask.TaskAllList.Count; i++)
                    {
                        if (msgtask.TaskAllList[i].nAwardGet == 0)
                        {
                            taskListGet0.Add(msgtask.TaskAllList[i]);
                        }
                        if (msgtask.TaskAllList[i].nAwardGet == 1)
                        {
                            taskListGet1.Add(msgtask.TaskAllList[i]);
                        }
                        if (msgtask.TaskAllList[i].nAwardGet == 2)
                        {
                            taskListGet2.Add(msgtask.TaskAllList[i]);
                        }
                    }
                    // Fills slots in display order: claimed, then unreached, then claimable. With
                    // list sizes 1, 2 and 1, slot 0 gets the claimed task, slots 1-2 the unreached
                    // ones (index i - 1), and slot 3 the claimable one (index 3 - 1 - 2 = 0).
                    for (int i = 0 ; i<msgtask.TaskAllList.Count ; i++)
                    {
                        taskArr[i].SetActive(true);
                        if (i < taskListGet1.Count)
                        {
                            taskArr[i].GetComponent<SevenDayCzObj>().SetData(taskListGet1[i]);
                        }
                        else if (i < taskListGet1.Count + taskListGet0.Count)
                        {
                            taskArr[i].GetComponent<SevenDayCzObj>().SetData(taskListGet0[i - taskListGet1.Count]);
                        }
                        else if (i < taskListGet1.Count + taskListGet0.Count + taskListGet2.Count)
                        {
                            taskArr[i].GetComponent<SevenDayCzObj>().SetData(taskListGet2[i - taskListGet1.Count - taskListGet0.Count]);
                        }
                    }
                    // Re-lays out the grid and returns the scroll view to its starting position,
                    // so the new list starts in view.
                    taskGrid.Reposition();
                    taskPanel.ResetPosition();
                }
				break;
            //帮助
			case 4:
				if (dict.TryGetValue ("msg", out objstream))
                {
					if (objstream == null)
                    {
						break;
                    }
                    Qrkh.Msg_S_C_Send_Desc msgDesc = Global.ProtoDeserialize<Qrkh.Msg_S_C_Send_Desc>((Stream)objstream);
					// Stored for OnHelpPress; until this reply arrives the help text is empty.
					helpContent = msgDesc.strDesc;
                }
				break;
            //红点
			case 5:
				if (dict.TryGetValue ("msg", out objstream))
                {
					if (objstream == null)
                    {
						break;
                    }
                    Qrkh.Msg_S_C_RedPoint msgRed = Global.ProtoDeserialize<Qrkh.Msg_S_C_RedPoint>((Stream)objstream);
                    // All day red points are cleared first, so days absent from the reply end up
                    // hidden.
                    for (int i = 0; i < dayBtnRedPoint.Length; i++)
                    {
                        dayBtnRedPoint[i].gameObject.SetActive(false);
                    }
                    for (int i = 0; i < dayBtnRedPoint.Length; i++)
                    {
                        // For day i + 1 only the first matching entry counts, and its red point
                        // shows only when nState is 1.
                        for (int j = 0; j < msgRed.redpointlist.Count; j++)
                        {
                            if (msgRed.redpointlist[j].nDay == i + 1)
                            {
                                if (msgRed.redpointlist[j].nState == 1)
                                    dayBtnRedPoint[i].gameObject.SetActive(true);
                                break;
                            }
                        }
                    }
                }
				break;
			}
		}
        else if (windowId == 10005) //七日合计奖励达成后关闭界面
        {

            if (talkid == 5 && dict.TryGetValue("msg", out objstream))
            {
                if (objstream == null)
                {
                    return;
                }
                
                // The payload is read as plain text; only the exact string "1" closes all windows.
                StreamReader sr = new StreamReader((Stream)objstream);
                string s = sr.ReadToEnd();
                if (s == "1")   //已经领取
                {
                    UIManager.GetInstance().CloseAllAfwindow();
                }
            }
        }
        
	}

	#region 总进度
	/// <summary>
	/// 获得总进度及五级奖励
	/// </summary>
	/// <param name="stream"></param>
	private void ParseMsg(Stream stream)
	{
		Qrkh.Msg_S_C_Send_Qrkh_All_Info msgQR = Global.ProtoDeserialize<Qrkh.Msg_S_C_Send_Qrkh_All_Info>(stream);
	
		// Stopping by name before restarting keeps a second info reply from running two countdowns
		// on the same time field.
		StopCoroutine("SetTime");
        time = msgQR.nRestTime;

        StartCoroutine("SetTime");           //倒计时
        TotalNum(msgQR.nHaveGrade , msgQR.nSumGrade);        //总值
        // Both integers are cast before dividing, so 30 of 120 points gives 0.25 rather than 0.
        sliced.fillAmount = (float)(msgQR.nHaveGrade) / (float)(msgQR.nSumGrade);
		for(int i = 0 ; i < itemTran.Length ; i++)   //等级位置
		{	
			// Marker x = nNeedGrade * 818 / nSumGrade - 466, with integer division before the
			// cast: 0 maps to -466, the full sum to 352, and 50 of 100 to 409 - 466 = -57.
			// AwardInfoList needs at least itemTran.Length tiers.
			itemTran[i].localPosition = new Vector3((float)(msgQR.AwardInfoList[i].nNeedGrade * 818 / msgQR.nSumGrade - 466), 200 ,0);
		}
        // Each tier fills its reward icon and threshold label; its reached marker shows once the
        // current grade meets the threshold.
        for (int i = 0; i < msgQR.AwardInfoList.Count; i++)   //五级奖励
        {
            topRewardItem[i].AutoSetData(msgQR.AwardInfoList[i].nItemId, msgQR.AwardInfoList[i].nCount.ToString(), (msgQR.AwardInfoList[i].nBind == 1));
			curNum[i].text = msgQR.AwardInfoList[i].nNeedGrade.ToString();
			if(msgQR.nHaveGrade >= msgQR.AwardInfoList[i].nNeedGrade)
			{
				dacheng[i].SetActive(true);
			}
			else
			{
				dacheng[i].SetActive(false);
			}
        }
		int serveDay = 0;
		serveDay = msgQR.nServerDay;
		// Clamped to 7 to match the seven day handlers and their lock sprites.
		if(msgQR.nServerDay > 7)  //大于7天显示7天
		{
			serveDay = 7;
		}
		for (int i = 0; i < serveDay; i++)  //显示天数
        {
            // The day handlers test this lock to treat a day as open; only days up to the server
            // day are unlocked, and nothing here re-locks a day.
            suo[i].gameObject.SetActive(false);
			notselect[i].transform.localPosition = new Vector3(0 , 0 , 0);
        }
	}

	#region 设置数字时间
	/// <summary>
	/// 倒计时
	/// </summary>
	/// <returns></returns>
	IEnumerator SetTime()
	{
		// Runs while time is non-negative, so 0 stays on screen for one second before the loop
		// ends at -1. Example: 90061 seconds gives 1 day, 1 hour, 1 minute, 1 second, shown as 01
		// 01 01 01.
		while(time >= 0)
		{
			int d = time / 3600 / 24;
            int hour = (time / 3600) % 24;
            int min = (time % 3600) / 60;
            // Equivalent to time % 60.
            int s = time % 3600 % 60 % 60;
			timer[0].spriteName = "bai_" + d / 10;
            timer[1].spriteName = "bai_" + d % 10;
            timer[2].spriteName = "bai_" + hour / 10;
            timer[3].spriteName = "bai_" + hour % 10;
            timer[4].spriteName = "bai_" + min / 10;
            timer[5].spriteName = "bai_" + min % 10;
            timer[6].spriteName = "bai_" + s / 10;
            timer[7].spriteName = "bai_" + s % 10;
            time -= 1;
            yield return new WaitForSeconds(1.0f);
		}
	}

    /// <summary>
    /// 总进度
    /// </summary>
    /// <param name="forwardNum"></param>
    /// <param name="backNum"></param>
    private void TotalNum(int forwardNum, int backNum)
    {
        // Shows forwardNum/backNum as sprites. For 123 and 500 it needs 3 + 3 + 1 = 7 slots:
        // digits at 0-2, the slash bai_gang at 3 and the back digits at 4-6.
        for (int i = 0; i < objArr.Count; i++)
        {
            objArr[i].SetActive(false);
        }
        string forward = forwardNum.ToString();
        int countForword = forward.Length;
        string back = backNum.ToString();
        int countBack = back.Length;
        int counts = countForword + countBack + 1;
        // Reuses hidden pool entries and clones only when the pool is shorter than needed;
        // CloneNum activates each new entry itself.
        for (int i = 0; i < counts; i++)
        {
            if (objArr.Count < (i + 1))
                CloneNum();
            else
                objArr[i].SetActive(true);
        }
        for (int i = 0; i < countForword; ++ i)
        {
            // Each character becomes a sprite name such as bai_1.
            objArr[i].GetComponent<UISprite>().spriteName = "bai_" + forward[i];
        }
        objArr[countForword].GetComponent<UISprite>().spriteName = "bai_gang";
        for (int i = 0; i < countBack; ++ i)
        {
            objArr[countForword + i + 1].GetComponent<UISprite>().spriteName = "bai_" + back[i];
        }
        grid.Reposition();
    }

    private void CloneNum()
    {
        // Appends to objArr, so TotalNum must request slots in index order for indexes to line up.
        GameObject go = GameObject.Instantiate(totalPre) as GameObject;
        go.transform.parent = grid.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        objArr.Add(go);
    }
    #endregion
    #endregion

    #region 左侧按钮
    private void TaskType(Stream stream)
    {
        Qrkh.Msg_S_C_Send_Day_Info msgTime = Global.ProtoDeserialize<Qrkh.Msg_S_C_Send_Day_Info>(stream);
        // Sets how many pooled buttons are live; OnLeftBtnClick scans only this many.
        btnCount = msgTime.TaskList.Count;
        for (int i = 0; i < btnArr.Count; i++)
        {
            btnArr[i].SetActive(false);
        }
        for (int i = btnArr.Count; i < btnCount; ++i)
        {
            GameObject go = GameObject.Instantiate(btnPrefab) as GameObject;
            go.transform.parent = btnGrid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
            btnArr.Add(go);
        }
        btnInfo.Clear();
        for (int i = 0; i < btnCount; ++i)
        {
            btnArr[i].SetActive(true);
            GameObject btnBg = Global.FindChildGameObject(btnArr[i], "bg");
            // Wires the button's bg child to call OnLeftBtnClick on this window.
            btnBg.GetComponent<UIButtonMessage>().target = gameObject;
            btnBg.GetComponent<UIButtonMessage>().functionName = "OnLeftBtnClick";
            Global.FindChildGameObject(btnArr[i], "name").GetComponent<UILabel>().text = msgTime.TaskList[i].strClassName;
            // Dictionary.Add throws on a repeated class name, so names must be unique within one
            // reply.
            btnInfo.Add(msgTime.TaskList[i].strClassName, msgTime.TaskList[i].nClassId);
            if (msgTime.TaskList[i].nRedPointState == 1)  //是否有未领取任务
            {
                //每类型按钮有红点
                Global.FindChildGameObject(btnArr[i], "RedPoint").SetActive(true);
            }
            else
            {
                Global.FindChildGameObject(btnArr[i], "RedPoint").SetActive(false);
            }
        }
        btnGrid.Reposition();
        //判断是否点了天按钮
        if (isClickLeftBtn)
        {
            //默认进入第一项任务
            OnLeftBtnClick(btnArr[0]);
            isClickLeftBtn = false;
        }
    }

    #endregion

    #region 天按钮
    /// <summary>
    /// 点击天按钮设置状态
    /// </summary>
    /// <param name="go"></param>
    public void OneDayBtnClick(GameObject go = null)
    {
        // An open day that is already selected does nothing, which avoids a repeated request.
        if (!suo[0].gameObject.activeSelf && curClickDay == 0) return;
        // Sound plays only for real clicks; Start passes null.
        if (go != null)PlaySound();
		if(!suo[0].gameObject.activeSelf)
		{
		    // The day number sent is 1-based while curClickDay is 0-based.
		    RequestDay(1);
			curClickDay = 0;
			SetDaySelect();
		}
		else
		{
			Global.Alert("第1天开启");
		}
    }

    /// <summary>
    /// Same steps as OneDayBtnClick with index 1 and day 2; each later handler shifts both numbers
    /// by one.
    /// </summary>
    public void TwoDayBtnClick(GameObject go = null)
    {
        if (!suo[1].gameObject.activeSelf && curClickDay == 1) return;
        if (go != null) PlaySound();
		if(!suo[1].gameObject.activeSelf)
		{
		    RequestDay(2);
			curClickDay = 1;
			SetDaySelect();
		}
		else
		{
			Global.Alert("第2天开启");
		}
    }

    public void ThreeDayBtnClick(GameObject go = null)
    {
        if (!suo[2].gameObject.activeSelf && curClickDay == 2) return;
        if (go != null) PlaySound();
		if(!suo[2].gameObject.activeSelf)
		{
		    RequestDay(3);
			curClickDay = 2;
			SetDaySelect();
		}
		else
		{
			Global.Alert("第3天开启");
		}
    }

    public void FourDayBtnClick(GameObject go = null)
    {
        if (!suo[3].gameObject.activeSelf && curClickDay == 3) return;
        if (go != null) PlaySound();
		if(!suo[3].gameObject.activeSelf)
		{
		    RequestDay(4);
			curClickDay = 3;
			SetDaySelect();
		}
		else
		{
			Global.Alert("第4天开启");
		}
    }

    public void FiveDayBtnClick(GameObject go = null)
    {
        if (!suo[4].gameObject.activeSelf && curClickDay == 4) return;
        if (go != null) PlaySound();
		if(!suo[4].gameObject.activeSelf)
		{
		    RequestDay(5);
			curClickDay = 4;
			SetDaySelect();
		}
		else
		{
			Global.Alert("第5天开启");
		}
    }

    public void SixDayBtnClick(GameObject go = null)
    {
        if (!suo[5].gameObject.activeSelf && curClickDay == 5) return;
        if (go != null) PlaySound();
		if(!suo[5].gameObject.activeSelf)
		{
		    RequestDay(6);
			curClickDay = 5;
			SetDaySelect();
		}
		else
		{
			Global.Alert("第6天开启");
		}
    }

    public void SevenDayBtnClick(GameObject go = null)
    {
        if (!suo[6].gameObject.activeSelf && curClickDay == 6) return;
        if (go != null) PlaySound();
		if(!suo[6].gameObject.activeSelf)
		{
		    RequestDay(7);
			curClickDay = 6;
			SetDaySelect();
		}
		else
		{
			Global.Alert("第7天开启");
		}
    }

    private void SetDaySelect()
    {
        // Both grids stay hidden behind the loading indicators until the class list reply arrives.
        btnGrid.gameObject.SetActive(false);
        taskGrid.gameObject.SetActive(false);
        loadingLeft.SetActive(true);
        loadingRight.SetActive(true);
		for(int i = 0; i < dayBtn.Length; i++)
		{
			if(curClickDay == i)
			{
				dayBtn[i].spriteName = "button_7days_5";
				select[i].SetActive(true);
				notselect[i].SetActive(false);
			}
			else
			{
				dayBtn[i].spriteName = "button_7days_6";
				select[i].SetActive(false);
				notselect[i].SetActive(true);
			}
		}
		// Arms the auto-select in TaskType, clears the last class so the auto-click is not seen as
		// a repeat, and clears isOnClickDay so the auto-click plays no sound.
		isClickLeftBtn = true;
		lastGo = null;
        //默认进入第一项任务
        isOnClickDay = false;
    }

    /// <summary>
    /// 发送所点击的是第几天
    /// </summary>
    /// <param name="num"></param>
    private void RequestDay(int num)
    {
        Qrkh.Msg_C_S_Open_Day msg = new Qrkh.Msg_C_S_Open_Day();
        msg.nDay = num;
        Global.SendLuaMsg("qrkh", 101, msg);
    }
    
    #endregion

	#region 左侧按钮点击
	public void OnLeftBtnClick(GameObject go)
	{
        // Buttons are identified by their name label text, not by object; clicking the already
        // highlighted class returns early.
        if (lastGo != null && Global.FindChildGameObject(go, "name").GetComponent<UILabel>().text.Equals(lastGo))
        {
            return;
        }
        // The first call after a day change is the silent auto-click; later calls play the click
        // sound.
        if (isOnClickDay)
        {
            PlaySound();
        }
        isOnClickDay = true;
		lastGo = Global.FindChildGameObject(go, "name").GetComponent<UILabel>().text;
        // Highlights the live button whose label matches and resets all other live buttons.
        for (int i = 0; i < btnCount; i++)
        {
            if (Global.FindChildGameObject(btnArr[i], "name").GetComponent<UILabel>().text.Equals(lastGo))
            {
                Global.FindChildGameObject(btnArr[i], "bg").GetComponent<UISprite>().spriteName = "button_7days_1";
            }
            else
            {
                Global.FindChildGameObject(btnArr[i], "bg").GetComponent<UISprite>().spriteName = "button_7days_2";
            }
        }
        
        Qrkh.Msg_C_S_Open_Class msg = new Qrkh.Msg_C_S_Open_Class();
        // The label text must be a key from the latest TaskType, or the dictionary lookup throws.
        msg.nClassId = btnInfo[Global.FindChildGameObject(go, "name").GetComponent<UILabel>().text];
        Global.SendLuaMsg("qrkh", 102, msg);
	}

	#endregion

    #region 功能按钮
	/// <summary>
	/// 帮助按钮
	/// </summary>
	public void OnHelpPress()
	{
		PlaySound();
		// Paired with OnHelpRelease, which closes the help and restores white, so the help shows
		// from press to release.
		helpBtn.GetComponent<UISprite>().color = Color.gray;
		PubHelp.Instance.ShowHelp("玩法说明" , helpContent , 99 , "Default" , 792 , 412 , 1.0f);
	}

	public void OnHelpRelease()
	{
		PubHelp.Instance.Close();
		helpBtn.GetComponent<UISprite>().color = Color.white;
	}

    public void OnClose()
    {
       
        Global.UICloseSound();
        UIManager.GetInstance().Close("afmenu");
    }

    private void PlaySound()
    {
		Global.OpenCloseSound();
    }
    #endregion
    
}
