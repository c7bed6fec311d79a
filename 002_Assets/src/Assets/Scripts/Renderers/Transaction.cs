/*
 * Drives the two-sided trade window: the local player's bag is laid out as three pages of grid
 * cells, items move from it into up to four offer slots, and the partner's offered items and money
 * are shown in a second column. Start and every ReceiveTreadeMsg_Res message run
 * OpenTransactionPanel, which reads the trade state held on Global.mInterClient.mMainCharacter and
 * rebuilds the partner's side. Local actions such as CheckPos, PutToTransaction, AddPanelEnter and
 * EnterTransa send requests through Global.mInterClient. Confirmation advances through JYProgress
 * across EnterTransa and playerEnter, and icons load asynchronously into materials cached per icon
 * ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class Transaction : MonoBehaviour
{
	/// <summary>
	/// Set true in Awake and false in OnDestroy, so other code can test whether a trade window
	/// instance currently exists.
	/// </summary>
	public static bool isOpening = false;

	public UIMsgReceive _UIMsgReceive;

	/// <summary>
	/// Carries the icon ID and the target sprite through the asynchronous icon load, so
	/// LoadDone_SetIcon knows which sprite to texture and which cache key to use.
	/// </summary>
	private class NetLoadParam
	{
		public string IconID;
		public EquipSpr espr;
	}

	//item的prefab资源
	public GameObject Res_ItemBg;
	public GameObject Res_Item;
	
	public GameObject AddPanel;
	/// <summary>
	/// Any value other than 0 makes the add panel work with mVCoin and MainIngotNum instead of
	/// mGameMoney and MainCoinNum.
	/// </summary>
	private int AddPanelType;//0coin 1ingot
	public UISlider AddSlider;
	public UILabel AddPanelInputLabel;
	
	public GameObject JYStatus_player;
	//对方确认交易
	public GameObject JYStatus_main;
	//己确认交易
	
	public UILabel playerName;
	public UILabel mPlayerVCoin;
	public UILabel mPlayerGameMoney;
	public UILabel mMainName;
	public UILabel mMainVCoin;
	public UILabel mMainGameMoney;
	public Transform ItemPanel;
	public Transform EquipItemPanel;
	
	public UILabel bag_lockVcoin;
	public UILabel bag_Vcoin;
	
	public UILabel bag_lockGameMoney;
	public UILabel bag_GameMoney;
	
	private bool loadEquip;//EquipItem只load一次； 记录		
	
	public Shader Item_Shader;
	/// <summary>
	/// One material per icon ID, built the first time that icon's data arrives and reused for every
	/// later sprite with the same ID.
	/// </summary>
	private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();	
	
	private string ImageFormat = ".png";
	
	/// <summary>
	/// Amounts of game money and VCoin the local player already has in the trade, refreshed in
	/// OpenTransactionPanel; the add panel treats them as the floor and AddPanelEnter sends only
	/// the amount above them.
	/// </summary>
	private int MainCoinNum = 0;
	private int MainIngotNum = 0;
	
	/// <summary>
	/// Scene ID of the trade partner, -1 until OpenTransactionPanel finds a ghost whose name
	/// matches mTradeTarget; showPanel passes it to the tooltip.
	/// </summary>
	private int mTradeTargetID = -1;	
		
	/// <summary>
	/// Bag sprites keyed by bag position, used to hide a bag item once it is placed in the own
	/// offer.
	/// </summary>
	private Dictionary<int, EquipSpr> EquipItemArr 		= new Dictionary<int, EquipSpr>();//EquipItemPanel  
	/// <summary>
	/// Offer slot objects keyed by bag position; this is the local side and DesItemArr the
	/// partner's. Their Count drives the four-item cap, the name labels and the add icons.
	/// </summary>
	private Dictionary<int, GameObject> ItemArr = new Dictionary<int, GameObject>(); //ItemPanel
	private Dictionary<int, GameObject> DesItemArr = new Dictionary<int, GameObject>(); //DesItemPanel
	
	private Dictionary<int, int> ItemArrType = new Dictionary<int, int>(); //ItemPanel
	private Dictionary<int, int> DesItemArrType = new Dictionary<int, int>(); //DesItemPanel
	
	private InterMsg.InterItem TargetObj;
	
	public GameObject enterButton;
		
	public GameObject[] ico_Add;
	
	public UILabel[] equipName_Player;
	public UILabel[] equipName_Main;
	
	public UIButton confirmButton;
	
	public UILabel confirmLabel;
	public UISprite confirmSprite;
	
	public BoxCollider addGameMoney;
	public BoxCollider addVcoin;
	
	
	/// <summary>
	/// Current bag page, 1 to 3, matching the panel offsets 0, -410 and -820 in SelectMoveStartPos.
	/// </summary>
	private int pageID = 1;
	
	private List<string> nameList_Player = new List<string>();
	//玩家身上物品 名字集合
	private List<string> nameList_Main = new List<string>();
	//自己身上物品 名字集合
	
	public bool mDragAddPanelSlider = false;
	
	/// <summary>
	/// Confirmation stage: 0 before any submit, 1 after the first submit, 2 once the partner
	/// confirmed while at 1, 3 after the final submit.
	/// </summary>
	private int JYProgress = 0;
	
	private Vector3 currenVec;
	private Vector3 toVec;
	
	public UISprite[] PagePoints;
	
	private bool equipIsMain = false;
	
	/// <summary>
	/// Set by EnterTransa; once true, showPanel stops offering the put-into-trade button.
	/// </summary>
	private bool isTranSure = false;
	
	private string removeName;
	
	/// <summary>
	/// Set only when OpenTransactionPanel finds no trade target; OnDisable skips CloseTrade while
	/// it is true.
	/// </summary>
	private bool IsTradeSuccessful = false;
	//交易是否成功
	
	void Awake()
	{
		// Listeners added here are removed in OnDestroy with the same handlers; the pairing stops
		// a destroyed window from receiving dispatches.
		isOpening = true;
		// InitLabel reads mMainCharacter directly, so the main character must exist when the
		// window is created.
		InitLabel();
		
		ZalvaNo.MsgDispatch.AddListener((int)Command.ReceiveTreadeMsg_Res, OtherPlayerTradeInfo);
		ZalvaNo.MsgDispatch.AddListener((int)EventDelegate.RightPageMoveEvent, PageRightMove);
		
		ZalvaNo.MsgDispatch.AddListener((int)EventDelegate.LeftPageMoveEvent, PageLeftMove);
	}
	
	void OnDestroy()
	{
		ZalvaNo.MsgDispatch.RemoveListener((int)Command.ReceiveTreadeMsg_Res, OtherPlayerTradeInfo);
		ZalvaNo.MsgDispatch.RemoveListener((int)EventDelegate.RightPageMoveEvent, PageRightMove);
		ZalvaNo.MsgDispatch.RemoveListener((int)EventDelegate.LeftPageMoveEvent, PageLeftMove);
		isOpening = false;
	}

	void OtherPlayerTradeInfo(object param)
    {
	    OpenTransactionPanel();
    }

	void Start()
	{
		// Init hides the status markers before OpenTransactionPanel may show JYStatus_player
		// again, and the background cells are built before LoadEquipItem places items over them at
		// z -1.
		_UIMsgReceive =Global.mUIReceive.GetComponent<UIMsgReceive>();
		Init();
		InitEquipItemBg();
	    OpenTransactionPanel();
		SetPagePoint();
	}	
	
	void Init()
	{
		//当交易界面初始化时，把addpanel隐藏
		AddPanel.SetActive(false);
		JYStatus_player.SetActive(false);
		JYStatus_main.SetActive(false);
		JYProgress = 0;
	}
	
	void Update(){
		
		// Reconciles the typed amount every fifth frame, skipped while mDragAddPanelSlider is true
		// so a slider-driven value is not overwritten mid-change.
		if(Time.frameCount % 5 == 0){
			
			if(!mDragAddPanelSlider)
				AddPanelLabelHander();
		}
		
	}
	
	/// <summary>
	/// Builds 75 background cells, five columns per row and 25 cells per page. Cell index x gives
	/// column x % 5 and row x / 5; with _x = -165 and _d = 82, cell 7 lands at (2*82 - 165, 221 -
	/// 82) = (-1, 139). After each 25 cells x restarts and _x moves 410 right, so cell 25 starts
	/// page 2 at (245, 221).
	/// </summary>
	void InitEquipItemBg()
	{
		int x = 0;
		float _x = -735f + 570f;
		float _y = 221f;
		float _d = 82f;
		
		for(int i = 0; i < 75; i++)
		{
			GameObject gGrid = (GameObject)GameObject.Instantiate(Res_ItemBg);
			UISprite sprBG = gGrid.GetComponent<UISprite>();
			sprBG.width = 74;
		    sprBG.height = 74;
			sprBG.depth = 0;
			gGrid.transform.parent = EquipItemPanel;
			gGrid.transform.localScale = Vector3.one;
			float tePosX = (x - x / 5 * 5) * _d + _x;
			float tePosY = _y - x / 5 * _d;
			gGrid.transform.localPosition = new Vector3(tePosX, tePosY, 0);

			BoxCollider boxGrid = gGrid.GetComponent<BoxCollider>();
			boxGrid.size = new Vector3(100f, 100f, 0f);

			x++;

			if((i + 1) % 25 == 0)
			{
				x = 0;
				_x += 410f;
			}
			
		}
	}
	
	/// <summary>
	/// Rebuilds the window from mMainCharacter's trade state. Because it runs at Start and on each
	/// trade message, everything it creates for the partner is destroyed and recreated every call,
	/// while the bag grid is built only once.
	/// </summary>
	public void OpenTransactionPanel()
	{
		UpdateGoods();
		
        // An empty trade target ends the window; IsTradeSuccessful is set first so that OnDisable,
        // if it runs as the menu closes, does not send CloseTrade.
        if (Global.mInterClient.mMainCharacter.mTradeTarget == string.Empty)
        {
			IsTradeSuccessful = true;
            UIManager.GetInstance().Close("afmenu");
            return;
        }

        // The partner's ID is resolved once by matching names in the ghost map under its lock; if
        // no ghost matches it stays -1 and the search repeats on the next call.
        if (mTradeTargetID == -1)
        {
            lock (Global.mInterClient.mMap.mGhosts)
            {
                foreach (InterMsg.InterGhost g in Global.mInterClient.mMap.mGhosts.Values)
                {
					if (g.mName == Global.mInterClient.mMainCharacter.mTradeTarget)
                    {
                        mTradeTargetID = (int)g.mID;
                        break;
                    }
                }
            }
        }

        // A value of 1 lets playerEnter advance the confirmation stage; 2 shows the partner's
        // final-stage marker.
        if (Global.mInterClient.mMainCharacter.mTradeDesSubmit == 1)
        {
			playerEnter(true);
        }
        else if (Global.mInterClient.mMainCharacter.mTradeDesSubmit == 2)
        {
            JYStatus_player.SetActive(true);
        }

        // Only the partner's objects are cleared (isFull false); the own offer slots persist
        // across refreshes.
        ClearArr(false);
		
        if (!loadEquip)
        {
         	LoadEquipItem();
        }

        //对方的ItemSprite
        lock (Global.mInterClient.mMainCharacter.mDesTradeItems)
        {
            foreach (object value in Global.mInterClient.mMainCharacter.mDesTradeItems.Values)
            {
                if (value != null)
                {
                    InterMsg.InterItem it = (InterMsg.InterItem)value;
					CreateItem(it, false);					
                }
            }
        }
        
		
        // The custom format "#,###" turns zero into an empty string, so zero is written as "0"
        // explicitly; 1234567 becomes "1,234,567" under a culture using commas.
        mPlayerGameMoney.text = (Global.mInterClient.mMainCharacter.mTradeDesGameMoney == 0) ? "0" : Global.mInterClient.mMainCharacter.mTradeDesGameMoney.ToString("#,###");
        mPlayerVCoin.text = (Global.mInterClient.mMainCharacter.mTradeDesVcoin == 0) ? "0" : Global.mInterClient.mMainCharacter.mTradeDesVcoin.ToString("#,###");
        mMainVCoin.text = (Global.mInterClient.mMainCharacter.mTradeVcoin == 0) ? "0" : Global.mInterClient.mMainCharacter.mTradeVcoin.ToString("#,###");
		
        // Cached as the floor for the add panel, since the server state holds the total already
        // offered.
        MainIngotNum = Global.mInterClient.mMainCharacter.mTradeVcoin;
		
        mMainGameMoney.text = (Global.mInterClient.mMainCharacter.mTradeGameMoney == 0) ? "0" : Global.mInterClient.mMainCharacter.mTradeGameMoney.ToString("#,###");
		
        MainCoinNum = Global.mInterClient.mMainCharacter.mTradeGameMoney;
	
	}
	
	/// <summary>
	/// Creates one sprite per eligible bag item on the same three-page grid as InitEquipItemBg,
	/// placed by the count of shown items rather than by bag position, so skipped items leave no
	/// gaps.
	/// </summary>
	private void LoadEquipItem()
    {
        loadEquip = true;
		
		int x = 0;
		float _x = -735f + 570f;
		float _y = 221f;
		float _d = 82f;
		
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (object value in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                InterMsg.InterItem it = (InterMsg.InterItem)value;
				
                // Bound items (bit 1) are always skipped; items with bit 2 are skipped only when
                // not dissipative, so an unbound dissipative item passes even with bit 2 set.
                if ((1 & it.mItemFlags) != 0 || !InterMsg.InterItemDef.IsDissipative(it.mTypeID))
                {
					
                    if ((1 & it.mItemFlags) != 0)//绑定不显示
                        continue;
					
                    if ((it.mItemFlags & 2) != 0)//交易中不显示
                        continue;
                }
				
                // Only bag positions 0 to 99 are shown.
                if (it.mPosition >= 0 && it.mPosition < 100)
                {
                    if (it != null)
                    {
            	        GameObject prefab 	= (GameObject)Instantiate(Res_Item);
                 	    prefab.transform.parent 		= EquipItemPanel;
          			    prefab.transform.localScale 	= Vector3.one;

           			    BoxCollider bc = prefab.GetComponent<Collider>() as BoxCollider;
           			    bc.size = new Vector3(74f, 74f, 0f);

                        // For the 27th shown item (x = 26): X = 1*82 - 165 + 26/25*410 = 327 and Y
                        // = 221 - 5*82 + 410 = 221, the second cell of the top row on page 2.
                        float tePosX = (x - x / 5 * 5) * _d + _x + x / 25 * 410f;
                        float tePosY = _y - x / 5 * _d + x / 25 * 410f;

                        x++;
						prefab.transform.localPosition 	= new Vector3(tePosX, tePosY, -1);
						
						EquipSpr equipSprite = prefab.GetComponent<EquipSpr>();
						EquipButton equipButton = equipSprite.EquipBt;
						equipButton.ItemPanel	= ((Component)EquipItemPanel).gameObject;
						
						equipSprite.it = it;
						
						string iconID;
						string iconPath;

            // Icon ID and quality come from mItemDesp2 under its lock; an empty effect color from
            // GetEffectColor turns the quality effect off.
            lock (Global.mInterClient.mItemDesp2)
            {
                iconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[it.mTypeID].mIconID);
                iconPath = "data/i/" + iconID + ImageFormat;
                
                equipSprite.OpenEffect = true;
                int itemQuality = Global.mInterClient.mItemDesp2[it.mTypeID].mQuality;
                equipSprite.EffectColor = EquipUtil.GetEffectColor(itemQuality);
                
                if (equipSprite.EffectColor.Equals(string.Empty))
                    equipSprite.OpenEffect = false;
            }

            // The stack label is shown only for counts above 1.
            if (it.mZipNum > 1)
            {
							((Component)equipSprite.TheLabel).gameObject.SetActive(true);
							equipSprite.TheLabel.text = it.mZipNum.ToString();
            }
			else
            {
							((Component)equipSprite.TheLabel).gameObject.SetActive(false);
            }

            NetLoadParam p = new NetLoadParam();
            p.IconID = iconID;
            p.espr = equipSprite;
            // The load is asynchronous; LoadDone_SetIcon textures the sprite later through the
            // NetLoadParam.
            Global.netload.LoadData(iconPath, new ZalvaNo.LoadCallback(LoadDone_SetIcon), p, false);

            ((Object)prefab).name = "Item" + it.mPosition;//set goods 
            equipButton.TransactionTarget = this;
            equipButton.buttonNum = it.mTypeID;
            equipButton.ItemPos = it.mPosition;
            equipButton.isEquip = false;

						
            if ((1 & it.mItemFlags) != 0 && it.mTypeID != 19003)
                equipSprite.Binding = true;
			else
                equipSprite.Binding = false;

						equipSprite.EquipBt.NoClickDrag = true;
					
						equipSprite.SetUpgradeCount(it.mUpgradeCount);
						equipSprite.SetZhulinCount(it.mSpiritLevel);
						equipSprite.SetPrayLevel(it.mPrayLevel);
						equipSprite.SetEquipItemLockStatus(equipSprite.Binding);
						equipSprite.SetGoodsIsBelongMyJob(!(Object)equipSprite.NoBelongjob);
						ItemUtil.SetItemEffect (equipSprite);
	
						equipSprite.EquipTitleInit(-1);
						
                        // A repeated bag position replaces the earlier sprite reference instead of
                        // throwing.
                        if (EquipItemArr.ContainsKey(it.mPosition))
                        {
                            EquipItemArr[it.mPosition] = equipSprite;
                        }
						else
						{
							EquipItemArr.Add(it.mPosition, equipSprite);
						}
							
                    }
                }
            }
		}

	}
	
	/// <summary>
	/// Moves back one page by sliding the panel 410 right from the current page's offset; on page 1
	/// it does nothing. From page 2 the panel tweens from -410 to 0 and pageID becomes 1.
	/// </summary>
	private void PageRightMove(object param){
		
		if(pageID <= 1)
			return;
		
		SelectMoveStartPos();
		toVec = currenVec + new Vector3(410f,0,0);
		pageID--;
		PlayAnim(((Component)EquipItemPanel).gameObject,currenVec, toVec, 0.3f, 0f, UITweener.Style.Once);	
		SetPagePoint();
	}
	
	/// <summary>
	/// Moves forward one page by sliding 410 left; from page 1 the panel tweens from 0 to -410 and
	/// pageID becomes 2, and page 3 is the last.
	/// </summary>
	private void PageLeftMove(object param){
		
		if(pageID >= 3)
			return;
		
		SelectMoveStartPos();
		toVec = currenVec - new Vector3(410f,0,0);
		pageID++;
		PlayAnim(((Component)EquipItemPanel).gameObject,currenVec, toVec, 0.3f, 0f, UITweener.Style.Once);	
		SetPagePoint();
	}
	
	/// <summary>
	/// The start offset comes from pageID rather than the panel's live position, so a tween cut
	/// short restarts from the page's nominal offset.
	/// </summary>
	private void SelectMoveStartPos(){
				
		switch(pageID){
		case 1:
			currenVec = new Vector3(0f,0,0);
		break;
		case 2:
			currenVec = new Vector3(-410f,0,0);
		break;
		case 3:
			currenVec = new Vector3(-820f,0,0);
		break;
		}
		
	}
	
	/// <summary>
	/// Any running TweenPosition is disabled before a new one starts with an explicit from;
	/// exceptions are swallowed so paging input never throws.
	/// </summary>
	private void PlayAnim(GameObject obj, Vector3 from, Vector3 to, float time, float delay = 0f, UITweener.Style style = UITweener.Style.Once)
	{
		
		try
		{
			StopAnim(obj);
			TweenPosition tp = TweenPosition.Begin(obj, time, to);
			tp.from = from;
			tp.to = to;
			tp.delay = delay;
			tp.style = style;
		}catch{
			
		}
	}
	
	private void StopAnim(GameObject obj)
	{
		try
		{
			TweenPosition tp = obj.GetComponent<TweenPosition>();
			tp.enabled = false;
		}catch{
			
		}
		
	}
	
	/// <summary>
	/// The dot at index pageID - 1 gets "page_1" and every other dot "page_2".
	/// </summary>
	private void SetPagePoint(){
		
		for(int i = 0;i < PagePoints.Length;i++){
			if(i == pageID - 1){
				PagePoints[i].spriteName = "page_1";
			}else{
				PagePoints[i].spriteName = "page_2";
			}
		}
		
	}

	//在背包中使用
	public bool CheckPos(float x, float y, int id, int pos, GameObject Item)
    {
        // The drop point arrives relative to the bag panel; adding the panel's offset converts it
        // to the coordinates the offer boxes below use.
        x += EquipItemPanel.localPosition.x;
        y += EquipItemPanel.localPosition.y;

        float _x = -157f;
        float _y = 237f;
        float _d = 105f;
		
        // The dragged object is first snapped back onto a 4-column grid with 105 spacing; position
        // 6 gives column 2, row 1, so (2*105 - 157, 237 - 105) = (53, 132).
        Item.transform.parent = EquipItemPanel;
        float posX = (pos - pos / 4 * 4) * _d + _x;
        Item.transform.parent = EquipItemPanel;
        float posY = _y - pos / 4 * _d;
        Item.transform.localPosition = new Vector3(posX, posY, -1);
		
        //判断选中的物体是什么
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            // Bound items are refused with an alert before any request is sent.
            if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
            {
                InterMsg.InterItem item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[pos];
                if (item != null && (1 & item.mItemFlags) != 0)
                {
                    Global.Alert("亲，绑定物品不能交易哦！");																				
                    return false;
                }
            }
        }
		
        // Four own offer items is the limit; the drop is refused without an alert.
        if (ItemArr.Count >= 4){
            return false;  
            			
		}
        float Xpos = 116.75f;

        // Five 100 by 100 boxes centered at y = -146.2, starting at x = -467 with 116.75 steps; a
        // drop at (-240, -150) falls in box 2, centered at -233.5.
        Vector2 vec = new Vector2(-467, -146.2f);
        for (int i = 0; i < 5; i++)
        {
            Vector2 vec1 = new Vector2(vec.x + i * Xpos, vec.y);

            if (x < (vec1.x + 50) && x > (vec1.x - 50) && y > (vec1.y - 50) && y < (vec1.y + 50))
            {

                // Here the server request goes out before the local sprite is created, the reverse
                // of the order in PutToTransaction.
                Global.mInterClient.TradeAddItem(pos, id);

                lock (Global.mInterClient.mMainCharacter.mItems)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
                    {
                            CreateItem((InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[pos], true);
                    }
                }

                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Builds an offer-slot sprite in ItemPanel for either side, with isMain choosing the own or
	/// partner dictionaries. It then hides the matching bag sprite for own items and re-lays out
	/// both columns.
	/// </summary>
	private void CreateItem(InterMsg.InterItem item, bool isMain)
	{
        //用Item生成一个ItemSprit
        if ((Object)Res_Item != (Object)null)
        {
			GameObject gobj = (GameObject)Instantiate(Res_Item);
			gobj.transform.parent = ItemPanel;
			gobj.transform.localScale = Vector3.one;
			
			BoxCollider boxCollider = gobj.GetComponent <Collider>()as BoxCollider;
			
			if(boxCollider != null)
			{
				boxCollider.size = new Vector3(74f, 74f, 0f);
			}

			EquipSpr equipSprite = gobj.GetComponent<EquipSpr>();
			
			if(equipSprite != null)
			{
				EquipButton equipButton = equipSprite.EquipBt;
				
				if(equipButton != null)
				{
                equipButton.ItemPanel = ((Component)ItemPanel).gameObject;
                // The sprite holds the CloneItem result, and mTradeItem stops showPanel from
                // offering the put button for it.
                equipSprite.it = (InterMsg.InterItem)ItemUtil.CloneItem(item);
                equipSprite.mTradeItem = true;

                if ((Object)Global.mInterClient != (Object)null)
                {
                    lock (Global.mInterClient.mItemDesp2)
                    {
                        // Icon and quality effect are set only when the type is known in
                        // mItemDesp2.
                        if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
                        {
                            string iconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[item.mTypeID].mIconID);

                            string iconPath = "data/i/" + iconID + ImageFormat;
                            
                            NetLoadParam p = new NetLoadParam();
                            p.IconID = iconID;
                            p.espr = equipSprite;
                            Global.netload.LoadData(iconPath, new ZalvaNo.LoadCallback(LoadDone_SetIcon), p, false);
                            
                            equipSprite.OpenEffect = true;
                            int itemQuality = Global.mInterClient.mItemDesp2[item.mTypeID].mQuality;
                            equipSprite.EffectColor = EquipUtil.GetEffectColor(itemQuality);
                            
                            if (equipSprite.EffectColor.Equals(string.Empty))
                                equipSprite.OpenEffect = false;
                        }
                    }
                }

                if (item.mZipNum > 1)
                {
							((Component)equipSprite.TheLabel).gameObject.SetActive(true);
							equipSprite.TheLabel.text = item.mZipNum.ToString();
                }
				else
                {
							((Component)equipSprite.TheLabel).gameObject.SetActive(false);
                }

                {
                    // Depths layer the texture, stack label and upgrade count above the
                    // background.
                    equipSprite.TheTexture.depth = 5;
                    equipSprite.TheLabel.depth = 6;
										equipSprite.SetUpgradeCount(item.mUpgradeCount);
										equipSprite.SetZhulinCount(item.mSpiritLevel);
										equipSprite.SetPrayLevel(item.mPrayLevel);
										equipSprite.mUpgradeCount.depth = 7;
                }

                ((Object)gobj).name = "Item" + item.mPosition.ToString();//set goods name 
                equipButton.TransactionTarget = this;
                equipButton.buttonNum = item.mTypeID;
                equipButton.ItemPos = item.mPosition;
                equipButton.isEquip = false;
					equipButton.NoClickDrag = true;
					equipSprite.SetEquipItemLockStatus(!equipSprite.Binding);
					equipSprite.SetGoodsIsBelongMyJob(!(Object)equipSprite.NoBelongjob);
					equipSprite.EquipTitleInit(-1);

                ItemUtil.SetItemEffect (equipSprite);
                // Keyed by bag position, so placing the same position again replaces the stored
                // object and type entries.
                if (isMain)//物品加入到交易栏中，		放到自己的值集中，
                {
                    if (ItemArr.ContainsKey(item.mPosition))
                    {
                        ItemArr[item.mPosition] = gobj;
                    }
                    else
                    {
                        ItemArr.Add(item.mPosition, gobj);
                    }

                    if (ItemArrType.ContainsKey(item.mPosition))
                    {
                        ItemArrType[item.mPosition] = item.mTypeID;
                    }
                    else
                    {
                        ItemArrType.Add(item.mPosition, item.mTypeID);
                    }
                }
                else
                {
                    if (DesItemArr.ContainsKey(item.mPosition))
                    {
                        DesItemArr[item.mPosition] = gobj;
                    }
                    else
                    {
                        DesItemArr.Add(item.mPosition, gobj);
                    }

                    if (DesItemArrType.ContainsKey(item.mPosition))
                    {
                        DesItemArrType[item.mPosition] = item.mTypeID;
                    }
                    else
                    {
                        DesItemArrType.Add(item.mPosition, item.mTypeID);
                    }
                }

				// Names are requested after the slot is stored, so SetEquipName sees the new
				// Count.
				GetGoodsName(item.mTypeID,isMain);	
					
            }
			}

        }

        //更新自己的背包物品显示
        if (isMain && EquipItemArr.ContainsKey(item.mPosition))
        {
          ((Component)EquipItemArr[item.mPosition]).gameObject.SetActive(false);
         }
        ItemPos();
    }
	
	/// <summary>
	/// equipIsMain is set before GetDesp because ShowEquipName reads it to choose the list;
	/// SetEquipName then rewrites every label from both lists.
	/// </summary>
	private void GetGoodsName(int itemId , bool isMain){
		
		equipIsMain = isMain;	
		EquipUtil.GetDesp(itemId, ShowEquipName, null);	
		SetEquipName();
		
	}
	
	private void ShowEquipName(InterMsg.InterItemDef itemDef, object param)
    {		
		
		if(equipIsMain){
			
			nameList_Main.Add( SetNameBinding(itemDef));
		}else{
			
			nameList_Player.Add( SetNameBinding(itemDef));
			
		}
		
    }
	
	/// <summary>
	/// Wraps the name in an NGUI color tag by quality 1 to 5 and in white for any other value;
	/// quality 3 gives "[f100ff]Name[-]".
	/// </summary>
	private string SetNameBinding(InterMsg.InterItemDef itemDef)
	{
		string _name = itemDef.mName;
		
		switch (itemDef.mQuality)
        {
            case 1: _name = "[00ff00]" + _name + "[-]";break;
            case 2: _name = "[00b1ff]" + _name + "[-]";break;
            case 3: _name = "[f100ff]" + _name + "[-]";break;
            case 4: _name = "[ff0000]" + _name + "[-]";break;
            case 5: _name = "[ff8400]" + _name + "[-]";break;
            default: _name = "[ffffff]" + _name + "[-]";break;
        }

		return _name;
	}
	
	/// <summary>
	/// The first Count labels of each side take names from the matching list by index, and the rest
	/// are blanked; with 2 own items and 4 labels, labels 0 and 1 get names and 2 and 3 become
	/// empty.
	/// </summary>
	private void SetEquipName()
    {
			
			for(int i = 0; i <ItemArr.Count;i++)
			{
				equipName_Main[i].text = nameList_Main[i];
			}
			
			for(int i = ItemArr.Count; i <equipName_Main.Length;i++)
			{
				equipName_Main[i].text = string.Empty;
			}
			
			
			Debug.Log ("DesItemArr ：" + DesItemArr.Count);
			for(int i = 0; i <DesItemArr.Count;i++)
			{
				equipName_Player[i].text = nameList_Player[i];
			}
			
			for(int i = DesItemArr.Count; i <equipName_Player.Length;i++)
			{
				equipName_Player[i].text = string.Empty;
			}
			
	}
	
	/// <summary>
	/// Own items stack at x 0 and the partner's at x -250, 90 apart downward in dictionary
	/// enumeration order; the third own item sits at (0, -180).
	/// </summary>
	private void ItemPos()
    {
		
        float Xpos = 90f;
        
        Vector2 vec = new Vector2(0, 0);
        int i = 0;
        foreach (GameObject key in ItemArr.Values)
        {
            key.transform.localPosition = new Vector3(vec.x, vec.y - i * Xpos, -1);
            i = i + 1;
        }
        
        
        vec = new Vector2(-250f, 0);
        i = 0;
        foreach (GameObject key1 in DesItemArr.Values)
        {
            key1.transform.localPosition = new Vector3(vec.x, vec.y - i * Xpos, -1);
            i = i + 1;
        }
    }
	
	/// <summary>
	/// Runs in Awake to fill balances and names before Start, using the same zero handling as the
	/// money labels, and blanks every item name label.
	/// </summary>
	private void InitLabel(){
		
		confirmLabel.text = "确 认";
		
		bag_lockVcoin.text = (Global.mInterClient.mMainCharacter.mVCoinBind == 0)? "0": Global.mInterClient.mMainCharacter.mVCoinBind.ToString("#,###");
        bag_Vcoin.text = (Global.mInterClient.mMainCharacter.mVCoin == 0)? "0": Global.mInterClient.mMainCharacter.mVCoin.ToString("#,###");

        bag_lockGameMoney.text = (Global.mInterClient.mMainCharacter.mGameMoneyBind == 0) ? "0" : Global.mInterClient.mMainCharacter.mGameMoneyBind.ToString("#,###");
        bag_GameMoney.text = (Global.mInterClient.mMainCharacter.mGameMoney == 0)? "0": Global.mInterClient.mMainCharacter.mGameMoney.ToString("#,###");

		mMainName.text = Global.ChangeAreaNumber(Global.mInterClient.mMainCharacter.mName);
        playerName.text = Global.ChangeAreaNumber(Global.mInterClient.mMainCharacter.mTradeTarget);		
		
		for(int j = 0;j<equipName_Player.Length;j++){
			equipName_Player[j].text = string.Empty;
		}
		for(int j = 0;j<equipName_Main.Length;j++){
			equipName_Main[j].text = string.Empty;
		}
		
	}
	
	/// <summary>
	/// Refreshes balances and names on every OpenTransactionPanel call and appends the confirmed
	/// suffix once JYProgress is above 0. nameList_Player is cleared because the partner's slots
	/// are rebuilt right afterward.
	/// </summary>
	private void UpdateGoods(){
		
		bag_lockVcoin.text = (Global.mInterClient.mMainCharacter.mVCoinBind == 0) ? "0" : Global.mInterClient.mMainCharacter.mVCoinBind.ToString("#,###");
		bag_Vcoin.text = (Global.mInterClient.mMainCharacter.mVCoin == 0) ? "0" : Global.mInterClient.mMainCharacter.mVCoin.ToString("#,###");
		
		bag_lockGameMoney.text = (Global.mInterClient.mMainCharacter.mGameMoneyBind == 0) ? "0" : Global.mInterClient.mMainCharacter.mGameMoneyBind.ToString("#,###");
		bag_GameMoney.text = (Global.mInterClient.mMainCharacter.mGameMoney == 0) ? "0" : Global.mInterClient.mMainCharacter.mGameMoney.ToString("#,###");
		
		mMainName.text = Global.ChangeAreaNumber(Global.mInterClient.mMainCharacter.mName);
		if( JYProgress > 0 )
		{
			mMainName.text += "[00ff00](已确认)[-]";			
		}
        playerName.text = Global.ChangeAreaNumber(Global.mInterClient.mMainCharacter.mTradeTarget);	
		
		nameList_Player.Clear();
		
	}
	
	/// <summary>
	/// Items of type 19003 open no tooltip.
	/// </summary>
	public void showPanel(GameObject Gobj)
    {
        int targetObjID = -1;
		EquipSpr ES = Gobj.GetComponent<EquipSpr>();
        
		if (ES.it.mTypeID == 19003)
			return;
		//Gobj物体y>0说明是对方的，传对方角色的ID；否则是自己的ID
        if (Gobj.transform.localPosition.y > 0)
        {
            targetObjID = mTradeTargetID;
        }
        else
        {
            targetObjID = (int)DisplayMap.mTarget.mParam;
        }

		ItemTipPanel.Instance.Init(ES.it, 0, string.Empty, true, true, targetObjID, false);



        // The put button is offered only before confirming and only for bag sprites, not for
        // sprites already in a trade slot.
        if (!isTranSure)//交易确认后无法操作物品
        {
            if (!ES.mTradeItem)
            {
                Dictionary<string, ItemTipButtonMsg.ClickCallBack> callBackList = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
                callBackList.Add("PutTransactionButton", PutToTransaction);
                ItemTipPanel.Instance.InitButton(callBackList);
            }
        }

        // The tooltip follows the clicked object's world x, and TargetObj is remembered for
        // PutToTransaction.
        ItemTipPanel.Instance.SetLocalPositionX(Gobj.transform.position.x);
        TargetObj = ES.it;
        
    }

	/// <summary>
	/// Clamps the typed total between the amount already offered and that amount plus the bag
	/// balance, and moves the slider to match. With 100 offered and 1000 in the bag, typing 600
	/// sets the slider to 500/1000 = 0.5, typing 2000 becomes 1100 with the slider at 1, and typing
	/// 50 resets to 100 with the slider at 0.
	/// </summary>
	public void AddPanelLabelHander()
    {
        if (AddPanel.activeSelf)
        {
            if (AddPanelType == 0)
            {
                int myNow = 0;
                int numInput = 0;
                myNow = MainCoinNum;
                int.TryParse(AddPanelInputLabel.text, out numInput);

                if (myNow < numInput)
                {
                    if (numInput >= Global.mInterClient.mMainCharacter.mGameMoney + myNow)
                    {
                        AddPanelInputLabel.text = (Global.mInterClient.mMainCharacter.mGameMoney + myNow).ToString();
                        AddSlider.value = 1;
                    }
                    else
                    {
                        AddSlider.value = (float)(numInput - myNow) / Global.mInterClient.mMainCharacter.mGameMoney;
                    }
                }
                else
                {
                    AddPanelInputLabel.text = MainCoinNum.ToString();
                    AddSlider.value = 0;
                }
            }
            else
            {
                int myNow = 0;
                int numInput = 0;
                myNow = MainIngotNum;
                int.TryParse(AddPanelInputLabel.text, out numInput);

                if (myNow < numInput)
                {
                    if (numInput >= Global.mInterClient.mMainCharacter.mVCoin + myNow)
                    {
                        AddPanelInputLabel.text = (Global.mInterClient.mMainCharacter.mVCoin + myNow).ToString();
                        AddSlider.value = 1;
                    }
                    else
                    {
                        AddSlider.value = (float)(numInput - myNow) / Global.mInterClient.mMainCharacter.mVCoin;
                    }
                }
                else
                {
                    AddPanelInputLabel.text = MainIngotNum.ToString();
                    AddSlider.value = 0;
                }
            }
        }

	}
	
    /// <summary>
    /// Turns the slider into a total of bag balance times value plus the amount already offered;
    /// with a value of 0.25, 1000 in the bag and 100 offered, the text becomes 350.
    /// </summary>
    public void AddPanelSlider()
    {
        if (AddPanel.activeSelf)
        {
            if (AddPanelType == 0)
            {
                int myMount = 0;
                myMount = MainCoinNum;
                AddPanelInputLabel.text = ((int)(Global.mInterClient.mMainCharacter.mGameMoney * AddSlider.value) + myMount).ToString();
            }
            else
            {
                int myMount = 0;
                myMount = MainIngotNum;
                AddPanelInputLabel.text = ((int)(Global.mInterClient.mMainCharacter.mVCoin * AddSlider.value) + myMount).ToString();
            }
        }
    }

    /// <summary>
    /// With isFull false only the partner's objects are destroyed; true also destroys the own offer
    /// objects.
    /// </summary>
    void ClearArr(bool isFull)
    {
        foreach (GameObject obj in DesItemArr.Values)
        {
            Object.Destroy(obj);
        }

        DesItemArr.Clear();
		
        if (!isFull)
            return;
		
        foreach (GameObject obj1 in ItemArr.Values)
        {
            Object.Destroy(obj1);
        }
		
        ItemArr.Clear();
    }

    /// <summary>
    /// Each press moves the slider by 0.01, which is one percent of the bag balance, then rewrites
    /// the text.
    /// </summary>
    public void AddNum()
    {
        AddSlider.value = AddSlider.value + 0.01f;
        AddPanelSlider();
    }

    public void CutNum()
    {
        AddSlider.value = AddSlider.value-0.01f;
        AddPanelSlider();
    }

    /// <summary>
    /// Acts on TargetObj set by showPanel, re-reading the current bag item at that position under
    /// lock. The local sprite and add icons update before TradeAddItem is sent.
    /// </summary>
    public void PutToTransaction()
    {
            if (ItemArr.Count < 4)
            {
                lock (Global.mInterClient.mMainCharacter.mItems)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(TargetObj.mPosition))
                    {
                        InterMsg.InterItem item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[TargetObj.mPosition];
                        if (item != null)
                        {
                            if ((1 & item.mItemFlags) != 0)
                            {
                                Global.Alert("亲，绑定物品不能交易哦！");
                                return;
                            }
                            CreateItem(item, true);
                            HideAddIco();
                            Global.mInterClient.TradeAddItem(TargetObj.mPosition, TargetObj.mTypeID);
                        }
                    }
                }
            }
            else
            {
                Global.Alert("交易栏已满！！！");
            }
    }
	
	/// <summary>
	/// With two own items and four icons, icons 0 and 1 are hidden and 2 and 3 shown.
	/// </summary>
	private void HideAddIco(){
		
		
		//设置说有值
		for(int i = 0;i<ItemArr.Count;i++){
			ico_Add[i].SetActive(false);
		}
		
		for(int i = ItemArr.Count;i<ico_Add.Length;i++){
			ico_Add[i].SetActive(true);
		}		
	}

    /// <summary>
    /// Any disable without IsTradeSuccessful sends CloseTrade to the server.
    /// </summary>
    void OnDisable()
    {
        //关闭交易界面时取消交易
		if(!IsTradeSuccessful)
			Global.mInterClient.CloseTrade();
	}

    /// <summary>
    /// Cancels the trade, raises ChatMessage.isCancelTrans, and disables the enter button's
    /// collider so it cannot be pressed again.
    /// </summary>
    public void CloseTransa()
    {
        JYStatus_main.SetActive(false);
        playerEnter(false);
		ChatMessage.isCancelTrans = true;
        Global.mInterClient.CloseTrade();
        enterButton.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// The first press sends TradeSubmit and moves to stage 1; a later press sends TradeSubmit_JY
    /// and moves to stage 3. Both leave the confirm and money buttons disabled until playerEnter
    /// re-enables confirming at stage 2.
    /// </summary>
    public void EnterTransa()
    {
		if(JYProgress < 1)
		{
			JYProgress = 1;
			confirmLabel.text = "已确认";
			Global.mInterClient.TradeSubmit();
		}
		else
		{
	        JYProgress = 3;
	        JYStatus_main.SetActive(true);
	        Global.mInterClient.TradeSubmit_JY();
		}
		isTranSure = true;
		
		
		// The suffix check stops the marker from being appended twice.
		if( !mMainName.text.EndsWith("(已确认)[-]"))
		{
			mMainName.text += "[00ff00](已确认)[-]";
		}
		
		confirmSprite.spriteName = "button_3";
		
		addGameMoney.enabled = false;
		addVcoin.enabled = false;
		confirmButton.enabled = false;
		
		// An open add panel has its typed amount sent before the buttons lock.
		if (AddPanel.activeSelf)
			AddPanelEnter();
		
		enterButton.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// The slider resets to 0 so the text starts at the amount already offered; the drag flag is
    /// held while the panel is reset.
    /// </summary>
    public void AddCoinPanel()
    {
        mDragAddPanelSlider = true;
        AddPanelType = 0;
        AddSlider.value = 0;

        AddPanel.SetActive(true);
        AddPanelSlider();
        mDragAddPanelSlider = false;
    }

    public void AddIngotPanel()
    {
        mDragAddPanelSlider = true;
        AddPanelType = 1;
        AddSlider.value = 0;

        AddPanel.SetActive(true);
        AddPanelSlider();
        mDragAddPanelSlider = false;
    }

    /// <summary>
    /// The partner name gets the suffix only while the partner's final marker is hidden and the
    /// suffix is absent; at stage 1 it advances to stage 2 and re-enables the confirm button for
    /// the final submit.
    /// </summary>
    public void playerEnter(bool isEnter)
    {
        if (isEnter)
        {
            if (!JYStatus_player.activeSelf && !playerName.text.EndsWith("(已确认)[-]")){						
							playerName.text += "[00ff00](已确认)[-]";
						}
            if (JYProgress == 1)
            {
	            JYProgress = 2;
	            confirmLabel.text = "交易";
				
				confirmSprite.spriteName = "button_1";
				
	            enterButton.GetComponent<Collider>().enabled = true;
				
				confirmButton.enabled = true;
				
				
			}
        }
    }

    /// <summary>
    /// Sends only the increase over the amount already offered, capped at the bag balance; with 100
    /// offered and 350 typed it sends 250, and an unparsable entry counts as 0.
    /// </summary>
    public void AddPanelEnter()
    {
        if (AddPanelType == 0)
        {
            int numInput = 0;
            int.TryParse(AddPanelInputLabel.text, out numInput);
            if (numInput - MainCoinNum <= Global.mInterClient.mMainCharacter.mGameMoney)
            {
                Global.mInterClient.TradeAddGameMoney(numInput - MainCoinNum);
            }
            else
            {
                Global.mInterClient.TradeAddGameMoney(Global.mInterClient.mMainCharacter.mGameMoney);
            }
        }
        else
        {
            int numInput = 0;
            
            int.TryParse(AddPanelInputLabel.text, out numInput);
			 
            if (numInput - MainIngotNum <= Global.mInterClient.mMainCharacter.mVCoin)
            {
                Global.mInterClient.TradeAddVcoin(numInput - MainIngotNum);
            }
            else
            {
                Global.mInterClient.TradeAddVcoin(Global.mInterClient.mMainCharacter.mVCoin);
            }
        }
        AddPanel.SetActive(false);
        AddPanelInputLabel.text = string.Empty;
    }

    public void AddPanelCancel()
    {
        AddPanel.SetActive(false);
        AddPanelInputLabel.text = string.Empty;
    }
	
	public void ClickSound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// Missing data leaves the sprite's current texture; otherwise the cached material for the icon
    /// ID is reused, or a new one is built from Item_Shader and stored.
    /// </summary>
    void LoadDone_SetIcon(object retValue, object param) 
	{
        byte[] data = retValue as byte[];
        NetLoadParam p = (NetLoadParam)param;

        if (data == null)
        {
                return;
        }

        if (ItemMat.ContainsKey(p.IconID))
        {
            p.espr.TheTexture.material = ItemMat[p.IconID];
        }
        else
		{
                Texture2D _tex = Global.byte2texture(data);

                if (_tex != null)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = _tex;

                    p.espr.TheTexture.material = mat;
						
                    ItemMat[p.IconID] = mat;
                    _tex = null;
                }
        }

        data = null;
    }
	
	
	
}
