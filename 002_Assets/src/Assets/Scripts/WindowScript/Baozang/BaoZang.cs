/*
 * Runs a treasure-draw window with four tabs: equipment draws, gem draws, a two-page storage depot
 * and a points exchange shop. Server replies arrive through MsgDispatch as talk messages.
 * OnNpcTalkWindow routes them by window id and talk id to parsers that fill cost fields, item id
 * lists, shop entries and exchange records, and these drive the SevenDayItem grids. A draw runs
 * from One_Click or Ten_Click through a fade in Update, then AnimStart, a delayed request in
 * SendMsg, the result reply and CreatResultItems, which slides the results in and finishes in
 * LeftMoveEnd. mPanelState holds the current tab, and most builders and click handlers check it
 * first; depot slots map to character item positions 2000–2049 and 3000–3049, and icons load
 * asynchronously with one material cached per icon id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;

public class BaoZang : MonoBehaviour 
{
	/// <summary>
	/// Shader used for every material LoadDone builds for an icon texture.
	/// </summary>
	public Shader Item_Shader;
	
	/// <summary>
	/// Time accumulated for the selection-effect frame cycle in Update; it is reset to zero every
	/// 0.2 seconds.
	/// </summary>
	private float mTime;
	
	/// <summary>
	/// Elapsed time of the depot-sort cooldown; it only advances while DepotRefresh is set.
	/// </summary>
	private float fTime;

	/// <summary>
	/// Item position of the depot slot last picked in Selected_Click; PutToEquip and
	/// onConfirmBreakDownResult act on this position.
	/// </summary>
	private int PickPos;
	
	/// <summary>
	/// Size of the pending or shown draw: One_Click and Ten_Click set it to 1 or 10, and Sure_Click
	/// sets it to 0. SendMsg sends nothing for any other value, and OneMore_Click and TenMore_Click
	/// depend on it still holding the previous draw's size.
	/// </summary>
	private int mType;
	
	public UIScrollBar mScrollBar;
	
    public UIPanel JieGuoPanel;
	public UIButtonMessage MoreButton;
	public UIGrid mGrid;
	public UIGrid mCycleGrid;

    public ParticleRenderQ mRD;

	public Transform AllItemsTran;
	public Transform MyItemsTran;
	public Transform DepotItemsTran;

    public UILabel MyVcoin;
    public UILabel OneCoast;
	public UILabel TenCoast;
	public UILabel MoreCoast;
	public UILabel MoreButtonFont;
	public UILabel HelpDespLabel;
    public UILabel ZhengliCKFont;
	public UILabel ZengSongLabel;
	
	public UILabel CycleTips;
	
	public UISprite HelpButton;
	public UISprite SelectedEffect;
	
	public UISprite Depot1BG;
	public UISprite Depot2BG;
	
	/// <summary>
	/// Parallel lists indexed 0 to 3: AllTypeCycle[k] is shown only when the k-th count in a
	/// recycle message is positive, and AllCycleNum[k] displays that count.
	/// </summary>
	public List<GameObject> AllTypeCycle = new List<GameObject>();
	public List<UILabel> AllCycleNum = new List<UILabel>();
	
	/// <summary>
	/// Type ids for the equipment and gem grids, filled by EquipDate and GemDate; while a list is
	/// empty, clicking its tab does nothing.
	/// </summary>
	public List<int> ShowEquipItems = new List<int>();
	public List<int> ShowGemItems = new List<int>();
	
	/// <summary>
	/// Type ids from the last draw result; its count of 1 or 10 selects the layout in
	/// CreatResultItems.
	/// </summary>
	public List<int> ResultItems = new List<int>();

	/// <summary>
	/// Item views are reused by slot index, not appended. mShowItems needs at least 13 entries,
	/// mResultItems at least 11 (slot 0 for a single draw, slots 1–10 for a ten draw) and
	/// mDepotItems at least 50. A null entry is filled with an ItemPrefab instance the first time
	/// it is used.
	/// </summary>
	public List<SevenDayItem> mShowItems = new List<SevenDayItem>();
	public List<SevenDayItem> mResultItems = new List<SevenDayItem>();
	public List<SevenDayItem> mDepotItems = new List<SevenDayItem>();
	/// <summary>
	/// Each item view whose icon load reaches the network step in GetItemTexture is appended here.
	/// </summary>
	private List<SevenDayItem> Items = new List<SevenDayItem>();
	
	
	
	public GameObject ItemPrefab;
	
	public GameObject mPanel;
	public GameObject mmPanel;
	public GameObject CKPanel;
	
	public GameObject HelpPanel;

	public GameObject mButtons;
	public GameObject CKButtons;
	
	public GameObject mDownButtons;
	public GameObject JieGuoDown;
	public GameObject AllItemBG;

	public GameObject JieGuoObj;
	public GameObject TeXiao;
	
	public GameObject CyclePanel;
	
	/// <summary>
	/// Seconds from AnimStart until AnimOver clears isAnimStart, which lets another draw start.
	/// </summary>
	private float AnimTime = 5.0f;
	
	/// <summary>
	/// Seconds of cooldown after a depot sort request before another one is accepted.
	/// </summary>
	private float DepotRefreshTime = 3.0f;

	/// <summary>
	/// Costs parsed from server data: one draw and ten draws for each tab. They fill the price
	/// labels and are compared against the character's mVCoin before a draw.
	/// </summary>
	public int EquipCoast1 = 0;
	public int EquipCoast10 = 0;
	public int GemCoast1 = 0;
	public int GemCoast10 = 0;
	
	/// <summary>
	/// Current frame, 1 to 4, of the selection effect; it gives the sprite names "0001" to "0004".
	/// </summary>
	private int SelectedState = 1;
	
	/// <summary>
	/// Depot page, 2 or 3. It is passed to the server calls and multiplied by 1000 to give the base
	/// item position of that page's slots.
	/// </summary>
	private int CurDepot = 2;
	
	/// <summary>
	/// Fifth field of the last recycle prompt message; Sure_Destroy sends it back to the server as
	/// the confirmation.
	/// </summary>
	private string CycleMsg = string.Empty;
	
	/// <summary>
	/// Set by a draw click. Update fades in the result panel while this is true and then calls
	/// AnimStart.
	/// </summary>
	private bool ChangeJieGuoAlpha;
	
	/// <summary>
	/// True while the depot-sort cooldown runs; RefreshDepot_Click refuses to send another request
	/// while it is set.
	/// </summary>
	private bool DepotRefresh;
	
	/// <summary>
	/// True from AnimStart until AnimOver; all four draw clicks refuse while it is set.
	/// </summary>
	private bool isAnimStart;
	
	private UIMsgReceive _UIMsgReceive;

	private UIPanel DepotItemsPanel;
	
	/// <summary>
	/// Materials keyed by icon id, so each icon texture is decoded and wrapped in a material once
	/// and then shared by every item that shows it.
	/// </summary>
	private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();
	
	/// <summary>
	/// Carries the icon id and the target texture through the asynchronous load to LoadDone.
	/// </summary>
	private class LoadParam
	{
		public string IconID;
		
		public UITexture ItemTex;
	}

    public GameObject _CreditShopPanel;
    public GameObject _BottomBg;

    public List<UISprite> _topButtons = new List<UISprite>();   //0:装备 1:宝石 2:仓库 3:积分

    public UILabel _creditShopDesc;
    public GameObject _prefab_shopItem;
    public GameObject _prefab_record;
    public Transform _creditShopItemRoot;
    public Transform _creditShopRecordRoot;
    public UIGrid _creditShopItemGrid;
    public UIGrid _creditShopRecordGrid;
    public UISlider _creditShopItemSlider;
    public UISprite _creditShopEquipTabBg;
    public UISprite _creditShopToolTabBg;
    public UILabel _lbl_creditShopScore;
   
    /// <summary>
    /// Shop entries parsed by SetShopItem, in message order; DoSetShopItem builds one shop object
    /// per entry.
    /// </summary>
    private List<ItemParam> _creditShopItemParams = new List<ItemParam>();

    const int MAX_RECORD_NUM = 10;
    /// <summary>
    /// Latest batch of exchange records; each AddWorldExchangeRecord call replaces it rather than
    /// extending it. _creditShopRecords is a pool of row objects that only grows.
    /// </summary>
    private List<ExchangeRecord> _creditShopExchangeRecord = new List<ExchangeRecord>();
    private List<GameObject> _creditShopItems = new List<GameObject>();
    private List<GameObject> _creditShopRecords = new List<GameObject>();
    /// <summary>
    /// One shop entry: its position in the message, the item type id, the price, and the message
    /// string sent back when the item is exchanged.
    /// </summary>
    private struct ItemParam
    {
        public int index;
        public int typeId;
        public int price;
        public string msg;
    }
    /// <summary>
    /// One exchange announcement: the character id text and the type id of the exchanged item.
    /// </summary>
    private struct ExchangeRecord
    {
        public string character_id;
        public int type_id;
    }

	/// <summary>
	/// Listeners are added here and removed in OnDestroy, so the two handlers only run while this
	/// component exists.
	/// </summary>
	void Awake()
	{
        MsgDispatch.AddListener(13314, OnNpcTalkWindow);
        MsgDispatch.AddListener(32910, OnPickOutItem);
		
		Global.mInterClient.IconTalk("TreasureDig", string.Empty, "100");
		Global.mInterClient.IconTalk("TreasureDig", string.Empty, "200");
	}

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
        MsgDispatch.RemoveListener(32910, OnPickOutItem);
    }

    
	
	/// <summary>
	/// Message 32910 carries a bare item position; the cast throws for any other payload type.
	/// </summary>
	void OnPickOutItem(object param)
	{
		PickOutItem((int)param);
	}
	
	/// <summary>
	/// The payload is a dictionary with the keys windowid, talkid and msg. Window 54 messages go to
	/// the draw, recycle and depot handlers, and window 201 messages go to the shop handlers; other
	/// window ids and unknown talk ids are ignored.
	/// </summary>
	void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> tmpDict = (Dictionary<object, object>)param;
        int windowId = (int)tmpDict["windowid"];
        int talkId = (int)tmpDict["talkid"];
        string msg = (string)tmpDict["msg"];

        if (windowId == 54)
        {
            switch (talkId)
            {
                case 0:
                    EquipDate(msg);
                    break;

                case 1:
                    GemDate(msg);
                    break;

                case 2:
                    Result(msg);
                    break;

                case 3:
                    ShowCycleTips(msg);
                    break;

                case 4:
                    FreshDepot();
                    break;

                case 5:
                    Sure_Click();
                    break;
            }
        }

        if (windowId == 201)
        {
            // Shop handlers receive only the text before the first '?'.
            msg = msg.Split('?')[0];
            switch (talkId)
            {
                case 0:
                    SetCreditPoint(msg);
                    break;

                case 1:
                    SetShopItem(msg);
                    break;

                case 2:
                    AddWorldExchangeRecord(msg);
                    break;
            }
        }
	}
	
	void Start()
	{
		_UIMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();
		
		mScrollBar.barSize = 0.125f;
		
		mScrollBar.Karl_IsChange = true;
	
		// DepotItemsPanel is cached here because ReSetDragPanel needs it every time the depot grid
		// is rebuilt.
		DepotItemsPanel = DepotItemsTran.GetComponent<UIPanel>();
		
		MyVcoin.text = Global.mInterClient.mMainCharacter.mVCoin.ToString();

        mRD.SetRenderQ(3099);
	}
	
	void Update()
	{
		// The selection effect only animates once its atlas is assigned. It advances one frame
		// every 0.2 seconds and wraps from 4 back to 1.
		if (SelectedEffect.atlas != null)
		{
			// Dividing the scaled delta by timeScale turns it back into real seconds, so the timer
			// keeps its pace when game time is slowed.
			mTime += (Time.deltaTime / Time.timeScale);

			if (mTime >= 0.2f)
			{
				mTime = 0.0f;
				
				SelectedState ++;
				
				if (SelectedState > 4)
				{
					SelectedState = 1;
				}
				
				SelectedEffect.spriteName = "000" + SelectedState.ToString();
			}
		}
		
		if (DepotRefresh)
		{
			fTime += (Time.deltaTime / Time.timeScale);
		
			// Shows the whole seconds left, truncated: at fTime 0.4 this is (int)(3 - 0.4) = 2.
			ZhengliCKFont.text = ((int)(DepotRefreshTime - fTime)).ToString() + "秒";
		
			if (fTime >= DepotRefreshTime)
			{
				fTime = 0.0f;
				DepotRefresh = false;	
				ZhengliCKFont.text = "整理仓库";
			}
		}
		
		// Result fade: alpha rises by 3 per second, so from 0 it reaches 1 in about a third of a
		// second. Only then are the draw grid and buttons hidden and AnimStart called, and
		// clearing the flag makes that happen once per click.
		if (ChangeJieGuoAlpha == true)
		{
			JieGuoPanel.gameObject.SetActive(true);
			TeXiao.SetActive(false);
			
			if (JieGuoPanel.alpha < 1.0f)
			{
				JieGuoPanel.alpha += (Time.deltaTime * 3);
			}
			else
			{
				JieGuoPanel.alpha = 1.0f;
				
				ChangeJieGuoAlpha = false;
				
				AllItemBG.SetActive(false);
				mDownButtons.SetActive(false);
				AllItemsTran.gameObject.SetActive(false);
				
				AnimStart();
			}
		}
	}
	
	/// <summary>
	/// Restarts the effect's sound from the beginning, then schedules SendMsg at 2.8 seconds and
	/// AnimOver at AnimTime, which is 5 seconds. The draw request therefore goes out partway
	/// through the animation.
	/// </summary>
	void AnimStart()
	{
		isAnimStart = true;
		
		TeXiao.SetActive(true);
		
		AudioSource music = TeXiao.GetComponent<AudioSource>();
		if (music.isPlaying)
		{
			music.Stop();
		}
		music.Play();
		
		Invoke("SendMsg", 2.8f);
		
		Invoke("AnimOver", AnimTime);
	}
	
	/// <summary>
	/// Chooses the request from mType and the tab: one or ten draws of equipment (tab 0) or of gems
	/// (tab 1). Any other combination sends nothing.
	/// </summary>
	void SendMsg()
	{
		switch (mType)
		{
			case 1:
				switch (mPanelState)
				{
					case 0:
						Global.mInterClient.IconTalk("TreasureDig", string.Empty, "OneTimeEquip");
						break;
						
					case 1:
						Global.mInterClient.IconTalk("TreasureDig", string.Empty, "OneTimeStoneGem");
						break;			
				}			
								
				break;
				
			case 10:
				switch (mPanelState)
				{
					case 0:
						Global.mInterClient.IconTalk("TreasureDig", string.Empty, "TenTimeEquip");
						break;
						
					case 1:
						Global.mInterClient.IconTalk("TreasureDig", string.Empty, "TenTimeStoneGem");
						break;			
				}
				
				break;
		}
	}

    void AnimOver()
    {
        isAnimStart = false;

        TeXiao.SetActive(false);
    }
	
	private int mPanelState;   //0装备  1宝石  2仓库   3积分
	
	/// <summary>
	/// Parses equipment data of the form "cost1_cost10[_extra];id_id_..." from the text before the
	/// first '?'. For "100_900;5_6_7_" the costs become 100 and 900 and the grid list becomes [5,
	/// 6, 7]; the trailing empty field is skipped. A cost that fails to parse becomes 0, because
	/// TryParse sets its out value to 0, and a non-numeric id adds 0. A message without ';' or
	/// without a second cost field throws IndexOutOfRange.
	/// </summary>
	void EquipDate(object msg)
	{
		string[] DepotData = ((string)msg).Split('?');
		
		string CoastDepotData = DepotData[0].Split(';')[0];
		
		string ItemDepotData = DepotData[0].Split(';')[1];

        int.TryParse(CoastDepotData.Split('_')[0], out EquipCoast1);
        int.TryParse(CoastDepotData.Split('_')[1], out EquipCoast10);
		
		// A third cost field, when present, is shown unchanged on ZengSongLabel.
		if (CoastDepotData.Split('_').Length > 2)
		{
			ZengSongLabel.text = CoastDepotData.Split('_')[2];
		}
		
		OneCoast.text = EquipCoast1.ToString();
		TenCoast.text = EquipCoast10.ToString();
		
		string[] Items = ItemDepotData.Split('_');
		
		ShowEquipItems.Clear();
		
		for (int i = 0; i < Items.Length; i++)
		{
			if (string.IsNullOrEmpty(Items[i])) continue;
			
			int Result = 0;
			int.TryParse(Items[i], out Result);
			ShowEquipItems.Add(Result);
		}
		
		// Redraws the grid immediately. CreatShowItems chooses its list by the current tab, so
		// while the gem tab is open this shows the gem items, and on tabs 2 and 3 it only clears
		// the grid.
		CreatShowItems();
	}
	
	/// <summary>
	/// Uses the same format as EquipDate but has no extra field. The gem grid is not redrawn here;
	/// it is drawn when Gem_Click opens the tab.
	/// </summary>
	void GemDate(object msg)
	{
		string[] DepotData = ((string)msg).Split('?');
		
		string CoastDepotData = DepotData[0].Split(';')[0];
		
		string ItemDepotData = DepotData[0].Split(';')[1];

        int.TryParse(CoastDepotData.Split('_')[0], out GemCoast1);
        int.TryParse(CoastDepotData.Split('_')[1], out GemCoast10);
		
		string[] Items = ItemDepotData.Split('_');
		
		ShowGemItems.Clear();
		
		for (int i = 0; i < Items.Length; i++)
		{
			if (string.IsNullOrEmpty(Items[i])) continue;
			
			int Result = 0;
			int.TryParse(Items[i], out Result);
			ShowGemItems.Add(Result);
		}
	}
	
	/// <summary>
	/// Parses the result ids, "id_id_..." before the first '?', and refreshes the balance label
	/// from mVCoin. The result holder is parked at x 1289 so that the 1289-unit slides in
	/// CreatResultItems and ShowAnim bring it or its items back to the left.
	/// </summary>
	void Result(object msg)
	{
		MyVcoin.text = Global.mInterClient.mMainCharacter.mVCoin.ToString();

        string[] DepotData = ((string)msg).Split('?');

        string ItemDepotData = DepotData[0];

        string[] Items = ItemDepotData.Split('_');

        ResultItems.Clear();

        for (int i = 0; i < Items.Length; i++)
        {
            if (string.IsNullOrEmpty(Items[i])) continue;

            int Result = 0;
            int.TryParse(Items[i], out Result);
            ResultItems.Add(Result);
        }
		
		JieGuoObj.SetActive(true);
		
		MyItemsTran.localPosition = new Vector3(1289, 44, 0);
		
		CreatResultItems();
	}

    /// <summary>
    /// Highlights the tab at index and records it as mPanelState; an index past the end of
    /// _topButtons leaves the state unchanged. Any tab except the shop restores the bottom
    /// background and hides the shop panel.
    /// </summary>
    private void OnTopButtons(int index)
    {
        if (_topButtons.Count > index)
        {
            mPanelState = index;
            for (int i = 0; i < _topButtons.Count; ++i)
            {
                if (i == index)
                {
                    _topButtons[i].spriteName = "shangan_hong";
                }
                else
                {
                    _topButtons[i].spriteName = "shangan_hei";
                }
                _topButtons[i].MakePixelPerfect();
            }
        }

        if (index != 3)
        {
            _BottomBg.SetActive(true);
            _CreditShopPanel.SetActive(false);
        }
    }
	
	/// <summary>
	/// Ignored when this tab is already open or before EquipDate has delivered items. OnTopButtons
	/// must run before CreatShowItems, because CreatShowItems reads mPanelState to choose its list.
	/// </summary>
	public void Equip_Click()
	{
		if (mPanelState == 0 || ShowEquipItems.Count == 0) return;
        OnTopButtons(0);
		mPanel.SetActive(true);
		mButtons.SetActive(true);
		
		CKPanel.SetActive(false);
		CKButtons.SetActive(false);
		if (HelpPanel.activeSelf)
		{
			HelpOrBack_Click();
		}
		
		CurDepot = 2;
		
		OneCoast.text = EquipCoast1.ToString();
		TenCoast.text = EquipCoast10.ToString();
		
		CreatShowItems();
		
		ZengSongLabel.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Works like Equip_Click for gems. The extra label is hidden because only the equipment data
	/// fills it.
	/// </summary>
	public void Gem_Click()
	{
		if (mPanelState == 1 || ShowGemItems.Count == 0) return;
        OnTopButtons(1);
                
		mPanel.SetActive(true);
		mButtons.SetActive(true);
		
		CKPanel.SetActive(false);
		CKButtons.SetActive(false);
		if (HelpPanel.activeSelf)
		{
			HelpOrBack_Click();
		}
		
		CurDepot = 2;
		
		OneCoast.text = GemCoast1.ToString();
		TenCoast.text = GemCoast10.ToString();
		
		CreatShowItems();
		
		ZengSongLabel.gameObject.SetActive(false);
	}

    /// <summary>
    /// OnTopButtons sets mPanelState to 2 first, which CreatDepotItems requires; DifDepot then
    /// highlights and draws the first page.
    /// </summary>
    public void Depot_Click()
    {
        if (mPanelState == 2) return;
        OnTopButtons(2);

        mPanel.SetActive(false);
        mButtons.SetActive(false);

        CKPanel.SetActive(true);
        CKButtons.SetActive(true);

        if (HelpPanel.activeSelf)
        {
            HelpOrBack_Click();
        }
        CurDepot = 2;

        DifDepot();

        ZengSongLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches to the shop panel and sends the equipment-tab listing request.
    /// </summary>
    public void OnCreditShopClick()
    {
        OnTopButtons(3);

        mPanel.SetActive(false);
        mButtons.SetActive(false);

        CKPanel.SetActive(false);
        CKButtons.SetActive(false);

        _BottomBg.SetActive(false);
        _CreditShopPanel.SetActive(true);
        
        OnCreditEquipTabClick();

        OnCreditEquipTabClick();
    }

    /// <summary>
    /// Parses records of the form "characterId_typeId#...". The piece after the last '#' is
    /// dropped, so the message is expected to end with '#': "a_5#b_6#" gives two records. A
    /// non-numeric type id makes int.Parse throw.
    /// </summary>
    private void AddWorldExchangeRecord(string data)
    {
        string[] records = data.Split('#');
        int curCount = _creditShopExchangeRecord.Count;

        _creditShopExchangeRecord.Clear();

        int totalCount = curCount + records.Length;
        int toRemove = totalCount - MAX_RECORD_NUM;

        for (int i = 0; i < records.Length - 1; ++i)
        {
            ExchangeRecord r = new ExchangeRecord();
            r.character_id    = records[i].Split('_')[0];
            r.type_id       = int.Parse(records[i].Split('_')[1]);
            
            _creditShopExchangeRecord.Add(r);
        }

        RefreshWorldExchangeRecord();
	}

    /// <summary>
    /// Only the part after the first 'x' is shown; a message without 'x' throws IndexOutOfRange.
    /// </summary>
    private void SetCreditPoint(string msg)
    {
		string str  = msg.Split('x')[0];
		string type = msg.Split('x')[1];
		_lbl_creditShopScore.text = type;
	}
    /// <summary>
    /// Grows the row pool to the record count; the pool never shrinks. Rows are then filled newest
    /// first: row i shows record count-1-i, so with 3 records row 0 shows record 2. The text is set
    /// in the GetDesp callback, which receives its row through the param argument.
    /// </summary>
    private void RefreshWorldExchangeRecord()
    {
        int curCount = _creditShopRecords.Count;
        int maxCount = _creditShopExchangeRecord.Count;
        int addCount = maxCount - curCount;

        for (int i = 0; i < addCount; ++i)
        {
            GameObject go = GameObject.Instantiate(_prefab_record) as GameObject;
            go.transform.SetParent(_creditShopRecordRoot);
            go.transform.localScale = Vector3.one;
            go.name = "record" + (curCount + i).ToString();
            _creditShopRecords.Add(go);
        }

        _creditShopRecordGrid.Reposition();

        ExchangeRecord[] tmpArray = _creditShopExchangeRecord.ToArray();
        int current = _creditShopExchangeRecord.Count - 1;        
        for (int i = 0; i < _creditShopExchangeRecord.Count; ++i)
        {
            // index is declared inside the loop, so each callback captures its own value instead
            // of a shared one.
            int index = current - i;
            EquipUtil.GetDesp(tmpArray[index].type_id, (item, param) =>            
            {
                string color = EquipUtil.GetEffectColorCode(item.mQuality);
                GameObject go = (GameObject)param;

                go.transform.Find("Name").GetComponent<UILabel>().text = "[00FF00]玩家 " + tmpArray[index].character_id + "[-] [FFFF00]兑换了[-]";
                go.transform.Find("Thing").GetComponent<UILabel>().text = color + item.mName + "[-]";
            }, _creditShopRecords[i]);    
        }
    }

    private void SetCreditShopDesc(string text)
    {
    }

    /// <summary>
    /// Parses "typeId_price_msg#..." entries. As in AddWorldExchangeRecord, the piece after the
    /// final '#' is ignored, and int.Parse throws on a bad number; "101_50_a#102_80_b#" yields two
    /// entries with indexes 0 and 1.
    /// </summary>
    private void SetShopItem(string msg)
    {
        string[] items = msg.Split('#');

        _creditShopItemParams.Clear();
        for (int i = 0; i < items.Length - 1; ++i)
        {
            int typeId = int.Parse(items[i].Split('_')[0]);
            int price  = int.Parse(items[i].Split('_')[1]);
            string m   = items[i].Split('_')[2];
            ItemParam param = new ItemParam();
            param.index     = i;
            param.typeId    = typeId;
            param.price     = price;
            param.msg       = m;
            _creditShopItemParams.Add(param);
        }

        DoSetShopItem();
    }

    /// <summary>
    /// Rebuilds the list from scratch. Old objects are destroyed immediately so they are already
    /// gone from the grid when Reposition runs. One CreditItem per entry is then created and wired
    /// to ExchangeButtonAction, and the slider is set back to 0.
    /// </summary>
    private void DoSetShopItem()
    {
        foreach (GameObject go in _creditShopItems)
        {
            Object.DestroyImmediate(go);
        }
        _creditShopItems.Clear();

        for (int i = 0; i < _creditShopItemParams.Count; ++i)
        {
            ItemParam param = _creditShopItemParams[i];
            
            GameObject go = GameObject.Instantiate(_prefab_shopItem) as GameObject;
            go.transform.SetParent(_creditShopItemRoot);
            go.transform.localScale = Vector3.one;            
            _creditShopItems.Add(go);

            CreditItem creditItem = go.GetComponent<CreditItem>();
            creditItem.ItemTypeId = param.typeId;
            creditItem.Price = param.price;
            creditItem.Msg = param.msg;
            creditItem.SetBuyButtonAction(ExchangeButtonAction);

            _creditShopItemGrid.Reposition();
            _creditShopItemSlider.value = 0.0f;
        }
    }
    private string m_exchange_item_msg;
    /// <summary>
    /// Stores the entry's message before opening the confirmation, because the confirm callback
    /// receives only a bool. The price and name are used only in the prompt text.
    /// </summary>
    private void ExchangeButtonAction(int id, string msg , int price , string name)
    {
        this.m_exchange_item_msg = msg;
        ConfirmWindowParam param = new ConfirmWindowParam();
        param.windowTitle = "积分兑换";
        param.text        = string.Format("是否花费[FECB41]{0}[-]积分兑换{1}？", price.ToString(), name);
        param.enterTitle  = "确 认";
        param.closeTitle  = "取 消";

        param.clickbutton = ExchangeEnsureAction;

        ZalvaNo.MsgDispatch.SendMsg(32879, param, false);
    }
    /// <summary>
    /// Sends the stored message only on confirm, and clears it in both cases so a later answer
    /// cannot resend it.
    /// </summary>
    private void ExchangeEnsureAction(bool result)
    {
        if (result)
        {
            Global.mInterClient.IconTalk("jifenduihuan", string.Empty, this.m_exchange_item_msg);
        }
        this.m_exchange_item_msg = string.Empty;
    }

    private void SetDesp(InterItemDef item, object param)
    {
        ItemParam itemParam = (ItemParam)param;
        GameObject go = GameObject.Instantiate(_prefab_shopItem) as GameObject;
        go.transform.SetParent(_creditShopItemRoot);
        go.transform.localScale = Vector3.one;

        AfButton iconButton = go.transform.Find("left/icon").GetComponent<AfButton>();

        iconButton.onClick += OnCreditItem;
        iconButton.Msg = itemParam.typeId.ToString();
        iconButton.onPress = (int id, string msg) =>
        {
            PlaySound();
        };

        AfButton buyButton = go.transform.Find("10_BuyButton").GetComponent<AfButton>();

        iconButton.onClick += OnCreditItemExchange;
        iconButton.ID = itemParam.index;
        iconButton.onPress = (int id, string msg) =>
        {
            PlaySound();
        };

        _creditShopItems.Add(go);

        CreditItem creditItem = go.GetComponent<CreditItem>();

        if (itemParam.index == _creditShopItemParams.Count - 1)
        {
            _creditShopItemGrid.Reposition();
            _creditShopItemSlider.value = 0.0f;
        }
    }
    /// <summary>
    /// Marks the equipment sub-tab as selected and sends its listing request; OnCreditToolTabClick
    /// does the same for the other sub-tab.
    /// </summary>
    public void OnCreditEquipTabClick()
    {
        _creditShopToolTabBg.spriteName = "shangan_hei";
        _creditShopEquipTabBg.spriteName = "shangan_hong";

        Global.mInterClient.IconTalk("jifenduihuan", string.Empty, "300");
    }

    public void OnCreditItemSliderValueChange()
    {
    }
    public void OnCreditToolTabClick()
    {
        _creditShopToolTabBg.spriteName = "shangan_hong";
        _creditShopEquipTabBg.spriteName = "shangan_hei";

        Global.mInterClient.IconTalk("jifenduihuan", string.Empty, "100");
    }	

    private void OnCreditItemExchange(int id, string msg)
    {
    }

    /// <summary>
    /// The button's msg is the item type id as text; int.Parse throws if it is not numeric.
    /// </summary>
    private void OnCreditItem(int id, string msg)
    {
        int itemId = int.Parse(msg);

		ItemTipPanel.Instance.Init(null, itemId, string.Empty, true, true, -1, false);
    }

	
	/// <summary>
	/// Checks run in this order: the help view is toggled back while the help button shows
	/// "fanhui", at least one free depot slot is needed, no draw may be animating, and the currency
	/// must cover the current tab's cost. When all pass, mType is set to 1 and the fade starts; on
	/// the depot or shop tab nothing happens.
	/// </summary>
	public void One_Click()
	{
		if (HelpButton.spriteName == "fanhui")
		{
			HelpOrBack_Click();
		}
		
		int NullPos = CheckNullPos();
		
		if (NullPos < 1)
		{
			Global.Alert("宝藏仓库空间不足，请整理后再尝试");
			return;
		}
		
		if (isAnimStart)
		{
			Global.Alert("寻宝中，请稍后！");
			return;
		}
		
		switch (mPanelState)
		{
			case 0:
				if (Global.mInterClient.mMainCharacter.mVCoin < EquipCoast1)
				{
					Global.Alert("元宝不足，快去充值吧！");
				}
				else
				{
					mType = 1;
			
					ChangeJieGuoAlpha = true;
				}
				break;
				
			case 1:
				if (Global.mInterClient.mMainCharacter.mVCoin < GemCoast1)
				{
					Global.Alert("元宝不足，快去充值吧！");
				}
				else
				{
					mType = 1;
			
					ChangeJieGuoAlpha = true;
				}
				break;
		}
	}
	
	/// <summary>
	/// Same checks as One_Click, but it requires 10 free depot slots and the ten-draw cost.
	/// </summary>
	public void Ten_Click()
	{
		if (HelpButton.spriteName == "fanhui")
		{
			HelpOrBack_Click();
		}
		
		int NullPos = CheckNullPos();
		
		if (NullPos < 10)
		{
			Global.Alert("宝藏仓库空间不足，请整理后再尝试");
			return;
		}
		
		if (isAnimStart)
		{
			Global.Alert("寻宝中，请稍后！");
			return;
		}
		
		switch (mPanelState)
		{
			case 0:
				if (Global.mInterClient.mMainCharacter.mVCoin < EquipCoast10)
				{
					Global.Alert("元宝不足，快去充值吧！");
				}
				else
				{
					mType = 10;
			
					ChangeJieGuoAlpha = true;
				}
				break;
				
			case 1:
				if (Global.mInterClient.mMainCharacter.mVCoin < GemCoast10)
				{
					Global.Alert("元宝不足，快去充值吧！");
				}
				else
				{
					mType = 10;
			
					ChangeJieGuoAlpha = true;
				}
				break;
		}	
	}
	
	/// <summary>
	/// Draws again from the result screen. The fade is skipped: ReSetRound hides the old results
	/// and AnimStart runs directly. mType is not set here, so it keeps the previous draw's value.
	/// </summary>
	public void OneMore_Click()
	{
		int NullPos = CheckNullPos();
		
		if (NullPos < 1)
		{
			Global.Alert("宝藏仓库空间不足，请整理后再尝试");
			return;
		}
		
		if (isAnimStart)
		{
			Global.Alert("寻宝中，请稍后！");
			return;
		}
		
		switch (mPanelState)
		{
			case 0:
				if (Global.mInterClient.mMainCharacter.mVCoin < EquipCoast1)
				{
					Global.Alert("元宝不足，快去充值吧！");
				}
				else
				{
					ReSetRound();
					
					AnimStart();
				}
				break;
				
			case 1:
				if (Global.mInterClient.mMainCharacter.mVCoin < GemCoast1)
				{
					Global.Alert("元宝不足，快去充值吧！");
				}
				else
				{
					ReSetRound();
					
					AnimStart();
				}
				break;
		}	
	}
	
	public void TenMore_Click()
	{
		int NullPos = CheckNullPos();
		
		if (NullPos < 10)
		{
			Global.Alert("宝藏仓库空间不足，请整理后再尝试");
			return;
		}
		
		if (isAnimStart)
		{
			Global.Alert("寻宝中，请稍后！");
			return;
		}
		
		switch (mPanelState)
		{
			case 0:
				if (Global.mInterClient.mMainCharacter.mVCoin < EquipCoast10)
				{
					Global.Alert("元宝不足，快去充值吧！");
				}
				else
				{
					ReSetRound();
					
					AnimStart();
				}
				break;
				
			case 1:
				if (Global.mInterClient.mMainCharacter.mVCoin < GemCoast10)
				{
					Global.Alert("元宝不足，快去充值吧！");
				}
				else
				{
					ReSetRound();
					
					AnimStart();
				}
				break;
		}	
	}
	
	/// <summary>
	/// Closes the result view. The result panel is hidden and its alpha set to 0 so the next fade
	/// starts from zero; the draw grid is restored and mType is cleared.
	/// </summary>
	public void Sure_Click()
	{
        JieGuoPanel.gameObject.SetActive(false);
		JieGuoPanel.alpha = 0.0f;
		
		AllItemBG.SetActive(true);
		mDownButtons.SetActive(true);
		AllItemsTran.gameObject.SetActive(true);
		
		ReSetRound();
		
		mType = 0;
	}
	
	/// <summary>
	/// Hides the result items and their controls without destroying them; CreatResultItems
	/// reactivates them later.
	/// </summary>
	void ReSetRound()
	{
		JieGuoDown.SetActive(false);
		
		JieGuoObj.SetActive(false);
		
		foreach(SevenDayItem ResultItem in mResultItems)
		{
			if (ResultItem != null)
			{
				ResultItem.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Hides each grid view and drops its icon material, texture and effect, so stale icons are not
	/// visible while new ones load.
	/// </summary>
	void ReSetShowItems()
	{
		foreach (SevenDayItem ShowItem in mShowItems)
		{
			if (ShowItem != null)
			{
				ShowItem.gameObject.SetActive(false);
				ShowItem.StartLoading = false;
				ShowItem.ItemEffect.spriteName = string.Empty;
				ShowItem.ItemEffect.atlas = null;
				ShowItem.ItemTex.material = null;
				ShowItem.ItemTex.mainTexture = null;
			}
		}
	}
	
	/// <summary>
	/// Passes the current page, 2 or 3, to the server call.
	/// </summary>
	public void DestroyDepot_Click()
	{
		Global.mInterClient.RecoverEquipmentFromTreasuresDepot(CurDepot);
	}
	
	/// <summary>
	/// Maps the depot page to the menu's button position: page 2 gives 2, page 3 gives 3, and any
	/// other value gives 1.
	/// </summary>
	public void OneKeyBreakDown()
	{
		int buttonPos = 1;
		
		switch(CurDepot)
		{
			case 2:
				buttonPos = 2;
				break;
				
			case 3:
				buttonPos = 3;
				break;
		}
		
		UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("装备分解", null, buttonPos));
	}
	
	/// <summary>
	/// Expects "n1_n2_n3_n4_reply?...": four reward counts and a reply string. The panel opens only
	/// for messages that contain '?' and have at least five '_' fields. Each count above 0 shows
	/// its entry with that number, and the other entries are hidden; "0_3_0_1_x?" shows entries 1
	/// and 3 and stores "x" in CycleMsg for Sure_Destroy.
	/// </summary>
	void ShowCycleTips(object msg)
	{
		string Msg = (string)msg;
		if (Msg.Contains("?"))
		{
			Msg = Msg.Split('?')[0];
			
			if (Msg.Contains("_"))
			{
				CycleTips.fontSize -= 2;
				CycleTips.text = "所有物品将永久消失且不可找回,是否继续回收?\n回收可获得以下奖励:";
				
				if (Msg.Split('_').Length > 4)
				{
					int Num1 = 0;
					int.TryParse(Msg.Split('_')[0], out Num1);
					
					int Num2 = 0;
					int.TryParse(Msg.Split('_')[1], out Num2);
					
					int Num3 = 0;
					int.TryParse(Msg.Split('_')[2], out Num3);
					
					int Num4 = 0;
					int.TryParse(Msg.Split('_')[3], out Num4);
					
					if (Num1 > 0)
					{
						AllCycleNum[0].text = Num1.ToString();
						AllTypeCycle[0].SetActive(true);
					}
					else
					{
						AllTypeCycle[0].SetActive(false);
					}
					
					if (Num2 > 0)
					{
						AllCycleNum[1].text = Num2.ToString();
						AllTypeCycle[1].SetActive(true);
					}
					else
					{
						AllTypeCycle[1].SetActive(false);
					}
					
					if (Num3 > 0)
					{
						AllCycleNum[2].text = Num3.ToString();
						AllTypeCycle[2].SetActive(true);
					}
					else
					{
						AllTypeCycle[2].SetActive(false);
					}
					
					if (Num4 > 0)
					{
						AllCycleNum[3].text = Num4.ToString();
						AllTypeCycle[3].SetActive(true);
					}
					else
					{
						AllTypeCycle[3].SetActive(false);
					}
					
					CycleMsg = Msg.Split('_')[4];
					
					CyclePanel.SetActive(true);
					
					mCycleGrid.Reposition();
				}
			}
		}
	}
	
	
	/// <summary>
	/// Switches only when the page differs, which avoids a needless rebuild; Depot_Two follows the
	/// same pattern.
	/// </summary>
	public void Depot_One()
	{
		if (CurDepot != 2)
		{
			CurDepot = 2;
			
			DifDepot();
		}
	}
	
	public void Depot_Two()
	{
		if (CurDepot != 3)
		{
			CurDepot = 3;
			
			DifDepot();
		}
	}
	
	/// <summary>
	/// Highlights the chosen page tab and rebuilds all 50 slots for that page.
	/// </summary>
	void DifDepot()
	{
		switch(CurDepot)
		{
			case 2:
				Depot1BG.spriteName = "shangan_hong";
				
				Depot2BG.spriteName = "shangan_hei";
				break;
			
			case 3:
				Depot1BG.spriteName = "shangan_hei";
				
				Depot2BG.spriteName = "shangan_hong";
				break;
		}
		
		CreatDepotItems();
	}
	
	public void Sure_Destroy()
	{
		Global.mInterClient.IconTalk("TreasureDig", string.Empty, CycleMsg);
		
		Cancel_Destroy();
	}
	
	public void Cancel_Destroy()
	{
		CyclePanel.SetActive(false);
	}
	
	/// <summary>
	/// Asks the server to sort the current page and starts the 3-second cooldown that Update counts
	/// down on ZhengliCKFont.
	/// </summary>
	public void RefreshDepot_Click()
	{
		if (DepotRefresh)
		{
			Global.Alert("整理中,请稍后!");
			return;
		}
		
		Global.mInterClient.SortTreasureDepot(CurDepot);
		
		DepotRefresh = true;
	}
	
	/// <summary>
	/// Moves the picked depot item into the first free bag position from 0 to 48, and alerts and
	/// stops if there is none. Only positions 2000–2048 and 3000–3048 are moved, the same ranges
	/// that CheckNullPos counts.
	/// </summary>
	void PutToEquip()
	{
		if (mPanelState != 2) return;
		
		int NullPos = -1;
		
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 0; i < 49; i++)
			{
				if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					NullPos = i;
					break;
				}
			}
		}
		
		if (NullPos == -1)
		{
			Global.Alert("背包已满,无法取出");
			return;
		}
	
		if ((PickPos > 1999 && PickPos < 2049) || (PickPos > 2999 && PickPos < 3049))
		{
			Global.mInterClient.ItemPositionExchange(PickPos, NullPos);
		}
	}
	
	/// <summary>
	/// Opens a confirmation through message 32879; if it is accepted, onConfirmBreakDownResult
	/// breaks down the item at PickPos.
	/// </summary>
	void BreakDown_Click()
	{
		ConfirmWindowParam confirmParam = new ConfirmWindowParam();
		confirmParam.text = "物品将会被分解，是否继续？";
		confirmParam.clickbutton = onConfirmBreakDownResult;
		MsgDispatch.SendMsg(32879, confirmParam, false);
	}
	
	void onConfirmBreakDownResult(bool result)
	{
		if (result)
		{
			// Indexing mItems directly throws if no item is at PickPos any more.
			InterItem itemData = Global.mInterClient.mMainCharacter.mItems[PickPos] as InterItem;
			EquipBreakDowner equipBreak = new EquipBreakDowner();
			equipBreak.BreakDown(itemData);
		}
	}
	
	public void PickOut_Click()
	{
		Global.mInterClient.GetFromTreasuresDepot(0, CurDepot);
	}
	
	/// <summary>
	/// SetHelpLabel must run first, because the help text is read from HelpDespLabel.
	/// </summary>
	public void HelpOrBack_Click()
	{
		SetHelpLabel();
		
		PubHelp.Instance.ShowHelp("寻宝规则", HelpDespLabel.text, 99,
				"Default", 792, 412);
	}
	
	/// <summary>
	/// Shows the item tip for any view with a non-zero type. On the depot tab, when the view's Pos
	/// matches a depot slot, the position is stored in PickPos and the tip gets a button that calls
	/// PutToEquip. Grid and result views carry Pos int.MaxValue, so they match no depot slot.
	/// </summary>
	private void Selected_Click(GameObject obj)
	{
		SevenDayItem ShowItem = obj.GetComponent<SevenDayItem>();
		
		if (ShowItem != null && ShowItem.TypeID != 0)
		{
            ItemTipPanel.Instance.Init(null, ShowItem.TypeID, string.Empty, true, true, -1, false);

			if (mPanelState == 2)
			{
				foreach (SevenDayItem mDepot in mDepotItems)
				{
					if (mDepot.Pos == ShowItem.Pos)
					{
						PickPos = ShowItem.Pos;
						
                        Dictionary<string, ItemTipButtonMsg.ClickCallBack> tmpDict = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
                        tmpDict.Add("PutToEquipButton", PutToEquip);

                        ItemTipPanel.Instance.InitButton(tmpDict);
						
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Builds the draw grid for tabs 0 and 1; other tabs get an empty list and only the reset. At
	/// most 13 items are shown, in a fixed 5-3-5 layout, and each slot is created once at its fixed
	/// spot and reused afterwards.
	/// </summary>
	void CreatShowItems()
	{
		List<int> ShowItems = new List<int>();
		
		switch (mPanelState)
		{
			case 0:
				ShowItems = ShowEquipItems;
				break;
				
			case 1:
				ShowItems = ShowGemItems;
				break;
		}
		
		ReSetShowItems();
		for (int i = 0; i < ShowItems.Count; i++)
		{
			if (i > 12)
			{
				return;
			}
			
			// The switch index is the slot number: rows sit at y 131, 0 and -142, with items 172
			// apart across x.
			if (mShowItems[i] == null)
			{
				GameObject pResource = (GameObject)Instantiate(ItemPrefab);
				
				pResource.transform.parent = AllItemsTran;
				pResource.transform.localScale = Vector3.one;
			
				switch (i)
				{
                    case 0:
                        pResource.transform.localPosition = new Vector3(-344f, 131f, 0);
                        break;

                    case 1:
                        pResource.transform.localPosition = new Vector3(-172f, 131f, 0);
                        break;

                    case 2:
                        pResource.transform.localPosition = new Vector3(00f, 131f, 0);
                        break;

                    case 3:
                        pResource.transform.localPosition = new Vector3(172f, 131f, 0);
                        break;

                    case 4:
                        pResource.transform.localPosition = new Vector3(344, 131f, 0);
                        break;

                    case 5:
                        pResource.transform.localPosition = new Vector3(-172f, 000f, 0);
                        break;

                    case 6:
                        pResource.transform.localPosition = new Vector3(00f, 000f, 0);
                        break;

                    case 7:
                        pResource.transform.localPosition = new Vector3(172f, 000f, 0);
                        break;

                    case 8:
                        pResource.transform.localPosition = new Vector3(-344f, -142f, 0);
                        break;

                    case 9:
                        pResource.transform.localPosition = new Vector3(-172f, -142f, 0);
                        break;

                    case 10:
                        pResource.transform.localPosition = new Vector3(000f, -142f, 0);
                        break;

                    case 11:
                        pResource.transform.localPosition = new Vector3(172f, -142f, 0);
                        break;

                    case 12:
                        pResource.transform.localPosition = new Vector3(344f, -142f, 0);
                        break;
				}
				
				mShowItems[i] = pResource.GetComponent<SevenDayItem>();
			}
			
			
			if (mShowItems[i].ItemBG != null)
			{
				// Slots 5 to 7, the middle row of three, get the other frame sprite.
				if (i > 4 && i < 8)
				{
					mShowItems[i].ItemBG.spriteName = "kuang_2";
				}
				else
				{
					mShowItems[i].ItemBG.spriteName = "dakuang";
				}
				
				mShowItems[i].ItemBG.MakePixelPerfect();
				
				mShowItems[i].ItemBG.gameObject.SetActive(true);
			}
			
			if (mShowItems[i].UpGradeCount != null)
			{
				mShowItems[i].UpGradeCount.text = string.Empty;
			}
			
			if (mShowItems[i].Tips != null)
			{
				mShowItems[i].Tips.gameObject.SetActive(false);
			}
			
			if (mShowItems[i].Num != null)
			{
				mShowItems[i].Num.text = string.Empty;
			}
			
			mShowItems[i].TypeID = ShowItems[i];
        		
			// int.MaxValue marks a view that is not tied to any character item position.
			mShowItems[i].Pos = int.MaxValue;
		
			mShowItems[i].init(this.gameObject, int.MaxValue);
			
			mShowItems[i].gameObject.SetActive(true);
			
			mShowItems[i].StartLoading = true;
				
			StartCoroutine(GetItemTexture(mShowItems[i]));
		}
	}

	/// <summary>
	/// Only on the depot tab: refreshes the one slot whose Pos equals pos. It shows the current
	/// item, or clears the slot when pos is now empty; a pos on the other page matches no slot.
	/// </summary>
	void PickOutItem(int pos)
	{
		if (mPanelState != 2)
		{
			return;
		}
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 0; i < 50; i++)
			{
				if (mDepotItems[i] != null && mDepotItems[i].Pos == pos)
				{
					if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
					{
						InterItem mGirdItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[pos];
						
						mDepotItems[i].TypeID = mGirdItem.mTypeID;
                		if (mDepotItems[i].Num != null)
						{
                			mDepotItems[i].Num.text = mGirdItem.mZipNum.ToString();
						}

                        StartCoroutine(GetItemTexture(mDepotItems[i]));
					}
					else
					{
						mDepotItems[i].ClearItemObj();
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Re-reads only slots that already hold an item; a slot whose position has been emptied is
	/// cleared.
	/// </summary>
	void FreshDepot()
	{
		if (mPanelState != 2)
		{
			return;
		}
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 0; i < mDepotItems.Count; i++)
			{
				if (mDepotItems[i] != null && mDepotItems[i].TypeID != 0)
				{
					if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(mDepotItems[i].Pos))
					{
						InterItem mGirdItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[mDepotItems[i].Pos];
						
						mDepotItems[i].TypeID = mGirdItem.mTypeID;
						
                		if (mDepotItems[i].Num != null)
						{
                			mDepotItems[i].Num.text = mGirdItem.mZipNum.ToString();
						}
						
                		StartCoroutine(GetItemTexture(mDepotItems[i]));
					}
					else
					{
						mDepotItems[i].ClearItemObj();
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds or refreshes all 50 slots of page CurDepot, and does nothing outside the depot tab.
	/// Slot i maps to position i + 1000 × CurDepot, so page 2 covers 2000–2049 and page 3 covers
	/// 3000–3049.
	/// </summary>
	void CreatDepotItems()
	{
		if (mPanelState != 2)
		{
			return;
		}
		for (int i = 0; i < 50; i++)
		{
			if(mDepotItems[i] == null)
			{
				GameObject pResource = (GameObject)Instantiate(ItemPrefab);
			
				pResource.transform.parent = DepotItemsTran;
				pResource.transform.localScale = Vector3.one;
				
                float tx = 0f;
                float ty = 0f;
				
					// Ten columns 111 apart and five rows 121 apart. Because -i / 10 truncates
					// toward zero, slot 23 sits at (333, -242).
					tx = (i % 10 ) * (+111);
					ty = (-i / 10) * (+121);

                pResource.transform.localPosition = new Vector3(tx, ty, 0);
			
				mDepotItems[i] = pResource.GetComponent<SevenDayItem>();
			}
			
			if (mDepotItems[i].ItemBG != null)
			{
				mDepotItems[i].ItemBG.gameObject.SetActive(true);				
			    // The collider gets a fixed size instead of following the sprite's size.
			    mDepotItems[i].ItemBG.autoResizeBoxCollider = false;
				mDepotItems[i].ItemBG.GetComponent<BoxCollider>().size = new Vector3(150.0f, 150.0f, 0f);
			}
			
			if (mDepotItems[i].Suo != null)
			{
				// Only the last slot, 49, shows Suo; it is the one position left out of the
				// 49-slot ranges used by CheckNullPos and PutToEquip.
				if (i == 49)
				{
					mDepotItems[i].Suo.SetActive(true);
				}
			}
			
			if (mDepotItems[i].UpGradeCount != null)
			{
				mDepotItems[i].UpGradeCount.text = string.Empty;
			}
			
			if (mDepotItems[i].Tips != null)
			{
				mDepotItems[i].Tips.gameObject.SetActive(false);
			}

            int posNumBase = 1000 * CurDepot;

            int pos = i + posNumBase;
			
			mDepotItems[i].Pos = pos;
			
			if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
			{
				InterItem mGirdItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[pos];
				
				mDepotItems[i].TypeID = mGirdItem.mTypeID;
				
                if (mDepotItems[i].Num != null)
				{
                	mDepotItems[i].Num.text = mGirdItem.mZipNum.ToString();
				}

                 StartCoroutine(GetItemTexture(mDepotItems[i]));
			}
			else
			{
				mDepotItems[i].ClearItemObj();
			}
			
			mDepotItems[i].init(this.gameObject, int.MaxValue);
		}
		
		SelectedEffect.gameObject.SetActive(false);
		
		ReSetDragPanel();
	}
	
	/// <summary>
	/// Lays out results only for exactly 1 or 10 ids; any other count returns before the grid is
	/// repositioned. A single draw uses slot 0 and hides slots 1–10, and a ten draw uses slots 1–10
	/// and hides slot 0. LeftMoveEnd later reads which slot is active to tell the two cases apart.
	/// </summary>
	void CreatResultItems()
	{
		switch(ResultItems.Count)
		{
			//单抽
			case 1:
				for (int i = 1; i < 11; i++)
				{
					if (mResultItems[i] != null)
					{
						mResultItems[i].gameObject.SetActive(false);
					}
				}
				
				if (mResultItems[0] == null)
				{
					GameObject pResource = (GameObject)Instantiate(ItemPrefab);
			
					pResource.transform.parent = MyItemsTran;
					pResource.transform.localScale = Vector3.one;
					pResource.transform.localPosition = Vector3.zero;
					
					mResultItems[0] = pResource.GetComponent<SevenDayItem>();
				}
				else
				{
					mResultItems[0].gameObject.SetActive(true);
				}
				
				if (mResultItems[0].ItemBG != null)
				{
					mResultItems[0].ItemBG.gameObject.SetActive(true);
				}
			
				if (mResultItems[0].UpGradeCount != null)
				{
					mResultItems[0].UpGradeCount.text = string.Empty;
				}
			
				if (mResultItems[0].Tips != null)
				{
					mResultItems[0].Tips.gameObject.SetActive(false);
				}
			
				mResultItems[0].TypeID = ResultItems[0];
			
				mResultItems[0].Pos = int.MaxValue;
			
				if (mResultItems[0].Num != null)
				{
					mResultItems[0].Num.text = "1";
				}
			
                StartCoroutine(GetItemTexture(mResultItems[0]));
			
				mResultItems[0].init(this.gameObject, int.MaxValue);
				
				break;
			
			//十连抽
			case 10:
				if (mResultItems[0] != null)
				{
					mResultItems[0].gameObject.SetActive(false);
				}
				
				for (int i = 0; i < ResultItems.Count; i++)
				{
					if (mResultItems[i + 1] == null)
					{
						GameObject pResource = (GameObject)Instantiate(ItemPrefab);
			
						pResource.transform.parent = MyItemsTran;
						pResource.transform.localScale = Vector3.one;
						pResource.transform.localPosition = Vector3.zero;
					
						mResultItems[i + 1] = pResource.GetComponent<SevenDayItem>();
					}
					else
					{
						mResultItems[i + 1].gameObject.SetActive(true);
					}
				
					if (mResultItems[i + 1].ItemBG != null)
					{
						mResultItems[i + 1].ItemBG.gameObject.SetActive(true);
					}
					
					if (mResultItems[i + 1].UpGradeCount != null)
					{
						mResultItems[i + 1].UpGradeCount.text = string.Empty;
					}
				
					if (mResultItems[i + 1].Tips != null)
					{
						mResultItems[i + 1].Tips.gameObject.SetActive(false);
					}
				
					mResultItems[i + 1].TypeID = ResultItems[i];
				
					mResultItems[i + 1].Pos = int.MaxValue;
				
					if (mResultItems[i + 1].Num != null)
					{
						mResultItems[i + 1].Num.text = "1";
					}
					
					StartCoroutine(GetItemTexture(mResultItems[i + 1]));
			
					mResultItems[i + 1].init(this.gameObject, int.MaxValue);					
				}
				
				break;
			
			default :
				return;	
		}
		
		mGrid.Reposition();
		
		// A single result moves the whole holder from x 1289 to 9 in 0.5 seconds; with ten results
		// the holder stays put and each item slides on its own.
		if (ResultItems.Count == 1)
		{
			iTween.MoveTo(MyItemsTran.gameObject, iTween.Hash("position", new Vector3(9, 44, 0), "islocal", true,
				"time", 0.5f, "EaseType", iTween.EaseType.easeOutBack, 
				"oncomplete", "LeftMoveEnd", "oncompletetarget", this.gameObject));
		}
		else
		{
			StartCoroutine(ShowAnim(1));
		}
	}

    /// <summary>
    /// Slides the item at index left by 1289 units over 0.25 seconds and starts the next index 0.1
    /// seconds later, so slots 1 through 10 start one after another. Only the slot-10 tween calls
    /// LeftMoveEnd, so the replay controls appear once the last item has arrived.
    /// </summary>
    IEnumerator ShowAnim(int index, float wait = 0.0f)
    {
        yield return new WaitForSeconds(wait);

        if (index == 10)
        {
            iTween.MoveTo(mResultItems[index].gameObject, iTween.Hash("position", new Vector3(mResultItems[index].transform.localPosition.x - 1289.0f, mResultItems[index].transform.localPosition.y, mResultItems[index].transform.localPosition.z), "islocal", true,
            "time", 0.25f, "EaseType", iTween.EaseType.easeOutBack,
            "oncomplete", "LeftMoveEnd", "oncompletetarget", this.gameObject));
        }
        else
        {
            iTween.MoveTo(mResultItems[index].gameObject, iTween.Hash("position", new Vector3(mResultItems[index].transform.localPosition.x - 1289.0f, mResultItems[index].transform.localPosition.y, mResultItems[index].transform.localPosition.z), "islocal", true,
            "time", 0.25f, "EaseType", iTween.EaseType.easeOutBack,
             "oncompletetarget", this.gameObject));

            StartCoroutine(ShowAnim(index + 1, 0.1f));
        }
    }
	
	/// <summary>
	/// Sets up the replay button for the draw just shown: an active slot 10 means ten draws and an
	/// active slot 0 means one. UIButtonMessage then calls TenMore_Click or OneMore_Click by name.
	/// </summary>
	void LeftMoveEnd()
	{
		iTween.Stop(MyItemsTran.gameObject);
		
		if (mResultItems[10] != null && mResultItems[10].gameObject.activeSelf)
		{
			switch (mPanelState)
			{
				case 0:
					MoreCoast.text = EquipCoast10.ToString();
					break;
				
				case 1:
					MoreCoast.text = GemCoast10.ToString();
					break;
			}
			
			MoreButtonFont.text = "再抽[e1a800]10[-]次";
			MoreButton.functionName = "TenMore_Click";
			
			JieGuoDown.SetActive(true);
		}
		else if (mResultItems[0] != null && mResultItems[0].gameObject.activeSelf)
		{
			switch (mPanelState)
			{
				case 0:
					MoreCoast.text = EquipCoast1.ToString();
					break;
				
				case 1:
					MoreCoast.text = GemCoast1.ToString();
					break;
			}
			
			MoreButtonFont.text = "再抽[e1a800]1[-]次";
			MoreButton.functionName = "OneMore_Click";
			
			JieGuoDown.SetActive(true);
		}
	}
	
	/// <summary>
	/// After the wait, checks the description cache. If the type's description is missing, it
	/// requests it and retries every 0.5 seconds until the description is present. Otherwise it
	/// picks a random effect, sets the quality color (an empty color turns the effect off) and
	/// starts loading "data/i/&lt;icon&gt;.png", with LoadDone as the callback.
	/// </summary>
	IEnumerator GetItemTexture(SevenDayItem Item, float waitCount = 0.0f)
	{	
        yield return new WaitForSeconds(waitCount);
		
		if (Item != null)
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
				
                    string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[Item.TypeID].mIconID);
                    
					Item.OpenEffect = true;
					Item.StartLoading = true;
					
					// Random.Range with integer arguments excludes the upper bound, so this gives
					// 0, 1, 2 or 3.
					Item.mEffectID = UnityEngine.Random.Range(0, 4);
                    int quality = Global.mInterClient.mItemDesp2[Item.TypeID].mQuality;
                    
					Item.EffectColor = EquipUtil.GetEffectColor(quality);
                    if (Item.EffectColor.Equals(string.Empty))
                    {
                        Item.OpenEffect = false;
                    }
					
					string iconUrl = "data/i/" + IconID + ".png";
					
					LoadParam param = new LoadParam();
					param.IconID = IconID;
					param.ItemTex = Item.ItemTex;
		
					Global.netload.LoadData(iconUrl, LoadDone, param);
					
					Item.StartLoading = false;						
                }
            }
		}
	}
	
	/// <summary>
	/// Uses the cached material for the icon id when one exists, even if data came back. Otherwise
	/// it decodes the bytes into a texture, wraps it in a new material and caches that material;
	/// null data or a failed decode leaves the item's texture untouched.
	/// </summary>
	void LoadDone(System.Object retValue, System.Object param)
	{
		 byte[] textureData = (byte[]) retValue;
		 LoadParam Param = ((LoadParam) param);
		
		if (ItemMat.ContainsKey(Param.IconID))
        {
            Param.ItemTex.material = ItemMat[Param.IconID];
        }
		else if (textureData != null)
        {
            Texture2D itemTexture = Global.byte2texture(textureData);
            if (itemTexture != null)
            {
                Material mat = new Material(Item_Shader);
                mat.mainTexture = itemTexture;
                Param.ItemTex.material = mat;
                ItemMat[Param.IconID] = mat;
                itemTexture = null;
            }
            textureData = null;
        }
	}
	
	/// <summary>
	/// Returns the free depot capacity across both pages: 98 minus the occupied positions in
	/// 2000–2048 and 3000–3048, which are 49 each. With 10 and 5 items it returns 83; One_Click
	/// needs at least 1 and Ten_Click at least 10.
	/// </summary>
	int CheckNullPos()
	{
		int AlreadyCount = 0;
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 2000; i < 2049; i++)
			{
				if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					AlreadyCount += 1;
				}
			}
		
			for (int i = 3000; i < 3049; i++)
			{
				if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					AlreadyCount += 1;
				}
			}
		}
		return (98 - AlreadyCount);
	}

    /// <summary>
    /// Puts the depot scroll view back at its starting clip and offset and sets the scroll bar to 0
    /// after each rebuild.
    /// </summary>
    void ReSetDragPanel()
    {
        DepotItemsTran.localPosition = new Vector3(-65, -37, 0);
		DepotItemsPanel.clipOffset = new Vector2(0f, 11f);
		DepotItemsPanel.baseClipRegion = new Vector4(545f, -125f, 1200f, 400f);
		DepotItemsPanel.clipSoftness = new Vector2(11f, 11f);
		mScrollBar.value = 0.0f;
    }
	
	/// <summary>
	/// Tabs 0 and 1 share one help text, tab 2 has none, and tab 3 keeps whatever text was set
	/// before.
	/// </summary>
	void SetHelpLabel()
	{
		switch (mPanelState)
		{
			case 0:
			case 1:
				HelpDespLabel.text = "1、寻宝分为【装备寻宝】和【宝石寻宝】两种，消耗少量的元宝就有机会获得极品装备、高级材料或高级宝石。\n2、【抽取装备】可以获得游戏中各种【高级装备】。\n3、【抽取宝石】可以获得游戏中各种【高级宝石】。";
				break;
				
			case 2:
				HelpDespLabel.text = string.Empty;
				break;
		}
	}
	
	public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
