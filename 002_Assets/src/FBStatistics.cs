/*
 * Shows the end-of-dungeon result window and runs its claim countdown. SetDate reads a window id
 * and a serialized message from the open parameters. It then fills one of three layouts: an
 * info-text panel, a reward grid for daily and boss dungeons, or the tower sub-panel, which keeps
 * its own timer. Update ticks the shared countdown once per second; when it runs out, it starts
 * the dungeon leave timer, claims a single boss reward and closes the window. The claim buttons go
 * through SendGetAward with a multiplier of 1 or 2, and isBossFB picks the boss or daily message.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mime;
using ZalvaNo;
using DG.Tweening;
using UnityEngine;

public class FBStatistics : AFUI
{
	public UILabel ButtonFont;
	public UILabel NeedVcoinLab;
	public UILabel CountLabel;
	public UISprite YBSprite;
    public GameObject Button1;
    public GameObject Button2;
    public Transform TopItem;
    public int AnimCount = 1;
	
	private float mTime;
	private int SelectedState = 1;
	private float sTime;
	
	private int mCount = 8;
    private int depth = 3003;
    private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();
    private string BTMsg;
    private List<SevenDayItem> Items = new List<SevenDayItem>();
	
	private string mmsg = string.Empty;
    private UIGrid TopGrid;
    private UIMsgReceive _UIMsgReceive;
    public List<UILabel> mEndInfoLabel;
    public UILabel mGetLeftTime;
    /// <summary>
    /// Remaining claim time in seconds as a float, reduced every frame by Update.
    /// </summary>
    private float getChangeTime;
    /// <summary>
    /// Whole seconds shown on the countdown label; Update keeps ticking while this is above zero
    /// and takes the expiry branch once it is zero or less.
    /// </summary>
    private int curGetTime;
    /// <summary>
    /// Coin price of a doubled claim, taken from the result message and checked by GetAwardDouble.
    /// </summary>
    private int needCoin;
    public RewardItem mAwardItem;
    public GameObject otherFBPanel;
    public GameObject SWLCFBPanel;
    public FBStatistics_Tower towerPanel;
    /// <summary>
    /// Reward multiplier sent by SendGetAward: 1 for a normal claim, 2 for a doubled claim.
    /// </summary>
    private int mul;
    /// <summary>
    /// True while the info-text layout is shown; it decides which label Update writes the countdown
    /// into and whether the leave timer is set on expiry.
    /// </summary>
    private bool curIsSWLC;
    /// <summary>
    /// Selects the boss award message over the daily-copy one, both in SendGetAward and in the
    /// claim sent on expiry.
    /// </summary>
    private bool isBossFB;
    
    public override void AFUIInit(object param)
    {
        // Scales the window by the UI camera's orthographic size before filling it.
        TransformUtil.SetScale(transform, UICamera.mainCamera.orthographicSize);
        SetDate(param);
    }

    void Awake()
    {
        _UIMsgReceive = GameObject.Find("UI").GetComponent<UIMsgReceive>();
        // Gives the tower sub-panel its back-reference, which it needs for Close and ShowTitle.
        towerPanel.Init(this);
        Init();
    }

    void OnEnable()
    {
        // Entering a map closes this window; the listener is added here and removed in OnDisable,
        // so it is registered only while the object is active.
        MsgDispatch.AddListener((uint)ENUM_REQUEST_ID.REQUEST_ID_MAP_ENTER, OnMapEnter);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((uint)ENUM_REQUEST_ID.REQUEST_ID_MAP_ENTER, OnMapEnter);
    }

    void OnMapEnter(object param = null)
    {
        Close();
    }

    /// <summary>
    /// Seconds gathered since the last label refresh; starting at 1 makes the first ticking frame
    /// refresh at once.
    /// </summary>
    private float dealtime = 1f;
    /// <summary>
    /// Leave timer, in seconds, handed to FBTaskPanel when the result window ends.
    /// </summary>
    private int outFBTime = 20;
    void Update()
    {
        if (curGetTime > 0)
        {
            // Dividing the frame time by the time scale keeps the countdown near real seconds when
            // game speed changes.
            getChangeTime -= Time.deltaTime / Time.timeScale;
            dealtime += Time.deltaTime / Time.timeScale;
            if (dealtime >= 1.0f)
            {
                dealtime = 0f;
                // Rounds up, so 9.3 seconds left shows as 10. For example, 0.4 shows 1; one second
                // later -0.6 gives 0, and the next frame takes the expiry branch.
                curGetTime = Mathf.CeilToInt(getChangeTime);
                if (curIsSWLC)
                {
                    mGetLeftTime.text = "(" + curGetTime.ToString() + "s)";
                }
                else
                {
                    CountLabel.text = "(" + curGetTime.ToString() + "s)";
                }
            }
        }
        else
        {
            // Expiry, also reached on the first frame if the message gave a left time of 0 or
            // less. Outside the info-text layout the leave timer starts, a boss result is claimed
            // at multiplier 1, and then the window closes.
            if (!curIsSWLC)
            {
                FBTaskPanel.Instance.SetLeaveTime(outFBTime);
            }
            if (isBossFB)
            {
                Boss.Msg_C_S_Give_Award send = new Boss.Msg_C_S_Give_Award();
                send.nMult = 1;
                Global.SendLuaMsg<Boss.Msg_C_S_Give_Award>("Boss", 105, send);
            }
            Close();
        }
    }

    private void Init()
    {
        // Destroy only takes effect at frame end, so removing children while iterating the
        // transform leaves the loop intact; the child named Selected is kept.
        foreach (Transform tran in TopItem)
        {
            if (tran.name != "Selected" )
            {
                Destroy(tran.gameObject);
            }
        }

        TopGrid = TopItem.GetComponent < UIGrid>();

        mTime = 0.0f;
        SelectedState = 1;
        ItemMat.Clear();
        Items.Clear();
        BTMsg = mmsg =  string.Empty;
    }

    public void SetDate(object param)
    {
	    if(_UIMsgReceive  == null)
	    {
		    _UIMsgReceive =  GameObject.Find("UI").GetComponent<UIMsgReceive>();
	    }
        // The parameter must be a dictionary with int values under windowid and talkid, or the
        // cast or lookup throws. An unknown window id or a missing msg entry leaves the window
        // unfilled.
        Dictionary<object, object> _param = (Dictionary<object, object>)param;
        int windId = (int)_param["windowid"];
        int talkid = (int)_param["talkid"];
        switch (windId)
        {
	        //双旺罗场
	        case 10003:
                // Declared in the first case but in scope for the whole switch, so the later cases
                // reuse it.
                object objMessage;
                if (_param.TryGetValue("msg", out objMessage))
                {
                    Stream outStream = (Stream)objMessage;
                    ShowSWLCPanel(outStream);
                }
	        	break;
	        //其它副本
	        case 10010:
                if (_param.TryGetValue("msg", out objMessage))
                {
                    Stream outStream = (Stream)objMessage;
                    ShowOtherFBPanel(outStream);
                }
	            break;
	        //boss副本
	        case 10021:
                if (_param.TryGetValue("msg", out objMessage))
                {
                    Stream outStream = (Stream)objMessage;
                    ShowBossFBPanel(outStream);
                }
	            break;
			case 10054:
				if (_param.TryGetValue("msg", out objMessage))
				{
					Stream outStream = (Stream)objMessage;
					// Only this window id reads talkid: 14 shows the tower result as a win and 15
					// as a loss; any other value shows nothing.
					switch (talkid)
					{
					case 14: //命运塔结算
						ShowTowerFBPanel(true, outStream);
						break;
					case 15:
						ShowTowerFBPanel(false, outStream);
						break;
					}
				}
				break;
        }
    }
    /// <summary>
    /// 显示双旺罗场结算信息
    /// </summary>
    /// <param name="pStream"></param>
    private void ShowSWLCPanel(Stream pStream)
    {
        SWLCFBPanel.SetActive(true);
        otherFBPanel.SetActive(false);
        towerPanel.Clear();
        curIsSWLC = true;
        DefenseCattle.Msg_S_C_End pmsg =  Global.ProtoDeserialize<DefenseCattle.Msg_S_C_End>(pStream);
        // The left time seeds both the float countdown and the displayed integer; each layout
        // repeats this.
        getChangeTime = curGetTime = pmsg.nLeftTime;
        mGetLeftTime.text = "(" + curGetTime.ToString() + "s)";
        List<string> infoList = pmsg.strEndInfo;
        // Labels are filled by index, so mEndInfoLabel needs at least as many entries as the
        // strings received, or indexing throws.
        for (int i = 0; i < infoList.Count; i++)
        {
            mEndInfoLabel[i].text = infoList[i];
        }
    }
    
    /// <summary>
    /// 显示其它副本结算信息
    /// </summary>
    /// <param name="stream"></param>
    private void ShowOtherFBPanel(Stream stream)
    {
        isBossFB = false;
        SWLCFBPanel.SetActive(false);
        otherFBPanel.SetActive(true);
        towerPanel.Clear();
        curIsSWLC = false;
        DailyCopy.Msg_S_C_Win pmsg = Global.ProtoDeserialize<DailyCopy.Msg_S_C_Win>(stream);
        getChangeTime = curGetTime = pmsg.nLeftTime;
        CountLabel.text = "(" + curGetTime.ToString() + "s)";
        needCoin = pmsg.nDoubleCost;
        NeedVcoinLab.text = pmsg.nDoubleCost.ToString();
        // One RewardItem copy is made per award entry and placed on the top grid. Scale is reset
        // to 1 because assigning parent keeps world scale. Reposition lays them all out once every
        // copy is added.
        List<DailyCopy.sAwardItem> awardList = pmsg.awardItemList;
        for (int i = 0; i < awardList.Count; i++)
        {
            RewardItem needObj = (RewardItem)Instantiate(mAwardItem);
            needObj.transform.parent = TopGrid.transform;
            needObj.transform.localScale = new Vector3(1f, 1f, 1f);
            TopGrid.AddChild(needObj.transform);
            int id = awardList[i].nItemId;
            int count = awardList[i].nCount;
            needObj.AutoSetData(id, count.ToString(),false);
        }
        TopGrid.Reposition();
    }
    /// <summary>
    /// 显示一个boss副本结算信息
    /// </summary>
    /// <param name="stream"></param>
    private void ShowBossFBPanel(Stream stream)
    {
        isBossFB = true;
        SWLCFBPanel.SetActive(false);
        otherFBPanel.SetActive(true);
        towerPanel.Clear();
        curIsSWLC = false;
        Boss.Msg_S_C_Win pmsg = Global.ProtoDeserialize<Boss.Msg_S_C_Win>(stream);
        getChangeTime = curGetTime = pmsg.nLeftTime;
        CountLabel.text = "(" + curGetTime.ToString() + "s)";
        needCoin = pmsg.nDoubleCost;
        NeedVcoinLab.text = pmsg.nDoubleCost.ToString();
        // Here the reward list comes from FBTaskPanel rather than from the received message.
        List<Boss.sPersonBossAward> personBossAwardList = FBTaskPanel.Instance.PersonBossAwardList;
        for (int i = 0; i < personBossAwardList.Count; i++)
        {
            RewardItem needObj = (RewardItem)Instantiate(mAwardItem);
            needObj.transform.parent = TopGrid.transform;
            needObj.transform.localScale = new Vector3(1f, 1f, 1f);
            TopGrid.AddChild(needObj.transform);
            int id = personBossAwardList[i].nItemId;
            int count = personBossAwardList[i].nCount;
            needObj.AutoSetData(id, count.ToString(), false);
        }
        TopGrid.Reposition();
    }


	/// <summary>
	/// 显示命运塔
	/// </summary>
	private void ShowTowerFBPanel(bool win, Stream stream)
	{
		// A large left time keeps Update from closing the window, leaving timing to the tower
		// sub-panel's five-second countdown.
		getChangeTime = curGetTime = 999999;
		SWLCFBPanel.SetActive (false);
		otherFBPanel.SetActive(false);
		towerPanel.ResultHandler(win, stream);
	}
    /// <summary>
    /// 获得奖励按钮
    /// </summary>
    public void GetAwardButton()
    {
        // Sends the claim request for the info-text layout; this method neither sets a multiplier
        // nor closes the window.
        Global.SendLuaMsg<string>("DefenseCattle",500,"");
    }
    public void GetAwardOther()
    {
        mul = 1;
        SendGetAward();
    }
    public void GetAwardDouble()
    {
        // The multiplier is set before the coin check. When the character's coin is below
        // needCoin, no claim is sent, and a confirm window offering recharge appears only if
        // Global.HasRecharge is true.
        mul = 2;
        if (Global.mInterClient.mMainCharacter.mVCoin < needCoin)
        {
            if (Global.HasRecharge())
            {
                ConfirmWindowParam param = new ConfirmWindowParam();
                param.text = "很抱歉，您的元宝不足";
                param.clickbutton = RechargeButton;
                param.needSelelctTipControl = false;
                param.enterTitle = "充值";
                MsgDispatch.SendMsg((uint)ENUM_REQUEST_ID.REQUEST_ID_OPEN_CONFIRMWINDOW, param);
            }
            return;
        }
        SendGetAward();
    }

    public void RechargeButton(bool result)
    {
        if (result)
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
        }
    }

    public void SendGetAward()
    {
        // Boss results go out under the Boss module as request 105 with nMult; other results go
        // under DailyCopy as request 200 with nMul. After sending, the leave timer starts and the
        // window closes.
        if (isBossFB)
        {
            Boss.Msg_C_S_Give_Award send = new Boss.Msg_C_S_Give_Award();
            send.nMult = mul;
            Global.SendLuaMsg<Boss.Msg_C_S_Give_Award>("Boss", 105, send);
        }
        else
        {
            DailyCopy.Msg_C_S_GetAward send = new DailyCopy.Msg_C_S_GetAward();
            send.nMul = mul;
            Global.SendLuaMsg<DailyCopy.Msg_C_S_GetAward>("DailyCopy", 200, send);
        }
        FBTaskPanel.Instance.SetLeaveTime(outFBTime);
        Close();
    }
	
	public void ShowTitle (bool isShow)
	{
		// Needs a direct child named Title; the tower panel hides it on a loss.
		transform.Find ("Title").gameObject.SetActive (isShow);
	}

    private void Reposition()
    {
        TopGrid.Reposition();
    }

    public void Close()
    {
        UIManager.GetInstance().Close("fbstatistics");
    }

    IEnumerator GetItemTexture(SevenDayItem Item, float waitCount = 0f)
    {
        yield return new WaitForSeconds(waitCount);

        // While holding the item description table, a missing description is requested and the
        // coroutine restarts itself after 0.5 s, repeating until it arrives. Otherwise the item is
        // recorded and its effect enabled, with a random effect id from 0 to 3 and a color chosen
        // by quality.
        if (Item != null && Global.mInterClient != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(Item.TypeID))
                {
                    Global.mInterClient.GetItemDesp(Item.TypeID);
                    StartCoroutine(GetItemTexture(Item, 0.5f));
                }
                else
                {
                    Items.Add(Item);

                    string id = ToolsID2String.tran(Global.mInterClient.mItemDesp2[Item.TypeID].mIconID);

                    Item.OpenEffect = true;
                    Item.StartLoading = true;
                    Item.mEffectID = UnityEngine.Random.Range(0, 4);

                    int quanlityNum = Global.mInterClient.mItemDesp2[Item.TypeID].mQuality;

                    Item.EffectColor = EquipUtil.GetEffectColor(quanlityNum);
                    // An empty effect color for this quality turns the effect off.
                    if (Item.EffectColor.Equals(string.Empty))
                        Item.OpenEffect = false;

                    string filename = "data/i/" + id + ".png";
                    LoadParam fileParam = new LoadParam();
                    fileParam.IconID = id;
                    fileParam.ItemTex = Item.ItemTex;

                }
            }
        }
    }

    private class LoadParam
    {
        public string IconID;
        public UITexture ItemTex;
    }

    private void SetYBPos()
    {
        // Puts the coin icon 3 units left of the price label's half width, at a fixed y of -51; a
        // label at x 40 with width 31 has an integer half width of 15, giving x 22.
        YBSprite.transform.localPosition =
            new Vector3(NeedVcoinLab.transform.localPosition.x - NeedVcoinLab.width / 2 - 3, -51);
    }

    void OnDestroy()
    {
        Destroy(gameObject);
    }

    public void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
