/*
 * Runs a panel where the player picks a compose type and level, browses the target items for that
 * pair, and sees what one target needs. On init and on view message 1, the panel fills both
 * dropdown menus and then requests the target list (102). Message 2 fills the target rows and
 * selects the first row. Each selection sends an info request (104); message 5 then fills the
 * material and target slots, the cost line and the held-count line, and sets each row's red point.
 * Init must run before any message handling because it builds the slot wrappers and grids that
 * those handlers use.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZalvaNo;
using UnityEngine;

public class HeChengSyatemPanel : CustomBehavior
{
	/// <summary>
	/// Wraps one pooled row of the target list. init records the item id and flags a reload only
	/// when the id changes. StartInit shows the row, clears its mark and, if flagged, gets the item
	/// definition from the cache or fetches it, then loads the icon.
	/// </summary>
	private class TargetItemStruct
	{
		/// <summary>
		/// -1 means no item is assigned yet, so the first init with any real id counts as a change.
		/// </summary>
		public int id = -1;

		public GameObject all;

		public UITexture Ico;

		public UILabel Name;

		public GameObject Loading;

		public GameObject SelectedMark;

		public UISprite Quality;

		public GameObject RedPoint;

		private InterMsg.InterItemDef itemdef;

		/// <summary>
		/// Set only by init when the id changes and cleared by InitFinish once the icon is in
		/// place. While it is false, StartInit shows the row without reloading.
		/// </summary>
		private bool ISNeedUpdate;

		public void init(int id)
		{
			ISNeedUpdate = false;
			// The same id keeps the current name and icon, so a refreshed list that repeats an
			// item does not reload it.
			if (this.id == id)
			{
				return;
			}
			Name.text = string.Empty;
			Ico.mainTexture = null;
			this.id = id;
			ISNeedUpdate = true;
		}

		public void StartInit()
		{
			ActiveStateUpdate(true);
			SelectMarkActiveUpdate(false);
			if (ISNeedUpdate)
			{
				Loading.SetActive(true);
				// A null or missing cache entry takes the asynchronous GetDesp path, which ends in
				// SetDesp. Otherwise the definition is used at once.
				if (Global.mInterClient.mItemDesp2 == null || !Global.mInterClient.mItemDesp2.ContainsKey(id))
				{
					EquipUtil.GetDesp(id, SetDesp);
				}
				else
				{
					itemdef = Global.mInterClient.mItemDesp2[id];
					Initing();
				}
			}
		}

		private void Initing()
		{
			// The name is prefixed with the quality colour code, and the frame sprite name is "eq"
			// followed by the quality, so quality 3 gives "eq3".
			Name.text = EquipUtil.GetEffectColorCode(itemdef.mQuality) + itemdef.mName;
			string iconname = ToolsID2String.tran(itemdef.mIconID);
			Quality.spriteName = "eq" + itemdef.mQuality;
			string pn = "data/i/" + iconname + ".png";
			Global.netload.LoadData(pn, LoadDone);
		}

		private void InitFinish()
		{
			ISNeedUpdate = false;
			Loading.SetActive(false);
		}

		public void ActiveStateUpdate(bool state)
		{
			all.SetActive(state);
		}

		public void SelectMarkActiveUpdate(bool state)
		{
			SelectedMark.SetActive(state);
		}

		private void LoadDone(object retValue, object param)
		{
			byte[] assetBytes = (byte[])retValue;
			// Null bytes or a failed decode skip InitFinish, so the Loading indicator stays
			// visible for that row.
			if (assetBytes != null)
			{
				Texture2D tx = Global.byte2texture(assetBytes);
				if (tx != null)
				{
					Ico.mainTexture = tx;
					tx = null;
					InitFinish();
				}
				assetBytes = null;
			}
		}

		private void SetDesp(InterMsg.InterItemDef itemDef, object param)
		{
			// A null definition is ignored, and the row keeps the blank name and icon that init
			// set.
			if (itemDef != null)
			{
				itemdef = itemDef;
				Initing();
			}
		}
	}

	/// <summary>
	/// Wraps a single item slot; the panel uses it for both the required-material slot and the
	/// selected-target slot. The material slot is built without name or Lock, so both are
	/// null-checked. An optional callback receives the item definition once, and the panel uses it
	/// to build the material count text.
	/// </summary>
	private class MaterialStruct
	{
		public int id = -1;

		public GameObject all;

		public UITexture Ico;

		public UILabel name;

		public GameObject Loading;

		public GameObject Lock;

		public UISprite quality;

		private InterMsg.InterItemDef itemdef;

		private bool ISNeedUpdate;

		/// <summary>
		/// A one-shot callback: it is cleared right after the first call, and each init replaces
		/// it.
		/// </summary>
		private voiddel MaterialTipCallBack;

		public void init(int id, bool isenought, voiddel MaterialTipCallBack = null)
		{
			ISNeedUpdate = false;
			// Tints the icon black when the material is short. The panel passes true in both of
			// its calls, so the icon stays white there.
			ISGray(!isenought);
			this.MaterialTipCallBack = MaterialTipCallBack;
			if (this.id != id)
			{
				Ico.mainTexture = null;
				this.id = id;
				ISNeedUpdate = true;
			}
		}

		public void StartInit()
		{
			ActiveStateUpdate(true);
			LockState(false);
			// With an unchanged id, nothing reloads, but the callback still runs with the stored
			// definition so the count label is rebuilt.
			if (!ISNeedUpdate)
			{
				if (MaterialTipCallBack != null)
				{
					MaterialTipCallBack(itemdef);
					MaterialTipCallBack = null;
				}
				return;
			}
			WaitLoading();
			if (Global.mInterClient.mItemDesp2 == null || !Global.mInterClient.mItemDesp2.ContainsKey(id))
			{
				EquipUtil.GetDesp(id, SetDesp);
			}
			else
			{
				itemdef = Global.mInterClient.mItemDesp2[id];
				Initing();
			}
		}

		public void WaitLoading()
		{
			Loading.SetActive(true);
			if (Lock != null)
			{
				Lock.SetActive(false);
			}
			if (name != null)
			{
				name.text = string.Empty;
			}
			Ico.mainTexture = null;
		}

		private void Initing()
		{
			if (name != null)
			{
				name.text = EquipUtil.GetEffectColorCode(itemdef.mQuality) + itemdef.mName;
			}
			string iconname = ToolsID2String.tran(itemdef.mIconID);
			string pn = "data/i/" + iconname + ".png";
			Global.netload.LoadData(pn, LoadDone);
			quality.spriteName = "eq" + itemdef.mQuality;
			// The callback runs once the icon request has started, without waiting for the texture
			// to arrive.
			if (MaterialTipCallBack != null)
			{
				MaterialTipCallBack(itemdef);
				MaterialTipCallBack = null;
			}
		}

		private void InitFinish()
		{
			ISNeedUpdate = false;
			Loading.SetActive(false);
		}

		public void ActiveStateUpdate(bool state)
		{
			all.SetActive(state);
		}

		public void ISGray(bool state = false)
		{
			if (state)
			{
				Ico.color = Color.black;
			}
			else
			{
				Ico.color = Color.white;
			}
		}

		/// <summary>
		/// LockState(true) empties the slot and sets id back to -1. The next init therefore counts
		/// any id as new and reloads, and the click handlers' id &gt; 0 guards ignore the empty
		/// slot. LockState(false) only hides the Lock object.
		/// </summary>
		public void LockState(bool state)
		{
			if (Lock != null)
			{
				Lock.SetActive(state);
			}
			if (state)
			{
				id = -1;
				Ico.mainTexture = null;
				if (name != null)
				{
					name.text = string.Empty;
				}
				quality.spriteName = string.Empty;
				Loading.SetActive(false);
			}
		}

		private void LoadDone(object retValue, object param)
		{
			byte[] assetBytes = (byte[])retValue;
			if (assetBytes != null)
			{
				Texture2D tx = Global.byte2texture(assetBytes);
				if (tx != null)
				{
					Ico.mainTexture = tx;
					tx = null;
					InitFinish();
				}
				assetBytes = null;
			}
		}

		private void SetDesp(InterMsg.InterItemDef itemDef, object param)
		{
			if (itemDef != null)
			{
				itemdef = itemDef;
				Initing();
			}
		}
	}

	/// <summary>
	/// One entry in either dropdown menu: its root object and its caption label.
	/// </summary>
	private struct ComposeTypeORLevel
	{
		public GameObject All;

		public UILabel TitleLabel;
	}

	public delegate void voiddel(InterMsg.InterItemDef itemdef);

	/// <summary>
	/// The rows are parented here. TargetItemCreate places each row at a fixed offset below the
	/// previous one.
	/// </summary>
	public Transform TargetItemGridPartent;

	private UIGrid TargetItemgrid;

	public UIDragScrollView TargetItemDragscrollview;

	public UISlider TargetItemsSilder;

	public UIScrollView TargetItemsScrollview;

	public GameObject TargetItemTemp;

	public GameObject materials;

	public GameObject TargetItem;

	public UILabel MaterialNeedsLabel;

	public UILabel MoneyNeedLabel;

	public GameObject Mask;

	public UILabel MaskLabel;

	public UILabel MaskNumLabel;

	public GameObject Loading_Targetids;

	public GameObject Btn_info;

	private UISprite Btn_infoSprite;

	public GameObject Loading_ScrollView;

	public UILabel BanJinLabel;

	public UILabel BanYuanLabel;

	public UILabel JinLabel;

	public UILabel YuanLabel;

	private int[] MaterialIDs;

	private int CurTargetItemID;

	private MaterialStruct Materialstruct;

	private MaterialStruct Targetstruct;

	/// <summary>
	/// Index into TargetItems of the highlighted row, or -1 for none. Btn_ComposeClick refuses to
	/// send while it is negative.
	/// </summary>
	private int SelectIndex = -1;

	private int LevelSelectIndex;

	/// <summary>
	/// Index into ComposeSelectDatas of the chosen type. It is -1 until init sets it to 0, and
	/// level creation and init read it.
	/// </summary>
	private int TypeSelectIndex = -1;

	private string CurTypeSelect;

	private string CurLevelSelect;

	/// <summary>
	/// Item id of the selected target. A message 5 reply only replaces TargetNeeds when its nID
	/// matches this value.
	/// </summary>
	private int CurSelectTargetID;

	private const string SYSTEM = "Compose";

	/// <summary>
	/// The latest target list from message 2. TargetItems always holds at least as many rows as its
	/// equipIDList.
	/// </summary>
	private Compose.Msg_S_C_Compose_List TargetIds;

	private List<TargetItemStruct> TargetItems = new List<TargetItemStruct>();

	/// <summary>
	/// Requirement info for the selected target. It drives both slots, the cost line and the
	/// held-count line.
	/// </summary>
	private Compose.Msg_S_C_Compos_Equip_Info TargetNeeds;

	private string HelpTipContext;

	/// <summary>
	/// Shared counter for the held material amount. EquipNumGet resets it, and the asynchronous
	/// callbacks add to it before the label is built.
	/// </summary>
	private int Materialhavenum;

	/// <summary>
	/// Holds the coloured material name and opening bracket, built in MaterialTipCallBack.
	/// MaterialTipLabelInit uses it and then clears it.
	/// </summary>
	private string MaterialTipContexttemp;

	public TweenPosition ComposeTypeMenu_TP;

	public UILabel ComposeTypeLabel;

	public GameObject ComposeTypeORLevelItemprefab;

	public Transform ComposeTypePartent;

	private UIGrid ComposeTypeGrid;

	public UISprite ComposeTypeBG;

	private UIScrollView ComposeTypeScrollview;

	public GameObject ComposeTypeMask;

	private UIDragScrollView composetypedragscrollview;

	private UIScrollBar composetypescollbar;

	private List<Compose.sComposType> ComposeSelectDatas = new List<Compose.sComposType>();

	private List<ComposeTypeORLevel> ComposeTypes = new List<ComposeTypeORLevel>();

	/// <summary>
	/// When true, the next button press opens the menu. Each toggle flips it, and a selection
	/// resets it to true after closing.
	/// </summary>
	private bool ComposeTypesISShow = true;

	/// <summary>
	/// Upper limit for both menu background heights.
	/// </summary>
	private int MenuBGHight = 223;

	private bool ComposeTypeMenuShowFrist = true;

	public TweenPosition ComposeLevlMenu_TP;

	public UILabel ComposeLevelLabel;

	public Transform ComposeLevelPratent;

	private UIGrid ComposeLevelGrid;

	public UISprite ComposeLevelBG;

	private UIScrollView ComposeLevlScrollview;

	public GameObject ComposeLevelMask;

	private UIDragScrollView composeleveldragscrollview;

	private UIScrollBar composelevelscollbar;

	private List<ComposeTypeORLevel> ComposeLevels = new List<ComposeTypeORLevel>();

	private bool ComposeLevelsISShow = true;

	private bool ComposeLevelMenuShowFrist = true;

	/// <summary>
	/// Replies are handled only while the panel is enabled, because the listener is removed in
	/// OnDisable.
	/// </summary>
	private void OnEnable()
	{
		MsgDispatch.AddListener(16406, MsgRecive);
	}

	private void OnDisable()
	{
		MsgDispatch.RemoveListener(16406, MsgRecive);
	}

	/// <summary>
	/// Sends a "Compose" request whose sub-id is type. 100 and 101 send an empty list request, and
	/// 102 sends the current level and type strings. 103 sends the compose request for the selected
	/// target, and 104 sends an info request.
	/// </summary>
	private void NetMessageSend(int type, int CurSelectTargetID1 = -1)
	{
		switch (type)
		{
		case 100:
		{
			Compose.Msg_C_S_Compose_Equip_List mcscel = new Compose.Msg_C_S_Compose_Equip_List();
			Global.SendLuaMsg("Compose", type, mcscel);
			break;
		}
		case 101:
		{
			Compose.Msg_C_S_Compose_Equip_List mcscel2 = new Compose.Msg_C_S_Compose_Equip_List();
			Global.SendLuaMsg("Compose", type, mcscel2);
			break;
		}
		case 102:
		{
			Compose.Msg_C_S_Compose_Equip_List mcscel3 = new Compose.Msg_C_S_Compose_Equip_List();
			mcscel3.strLevel = CurLevelSelect;
			mcscel3.strType = CurTypeSelect;
			Global.SendLuaMsg("Compose", type, mcscel3);
			break;
		}
		case 103:
		{
			Compose.Msg_C_S_Compose_Equip mcscel4 = new Compose.Msg_C_S_Compose_Equip();
			mcscel4.strLevel = CurLevelSelect;
			mcscel4.nID = CurSelectTargetID;
			Global.SendLuaMsg("Compose", type, mcscel4);
			break;
		}
		case 104:
		{
			Compose.Msg_C_S_Compose_Equip_Info mcscel2 = new Compose.Msg_C_S_Compose_Equip_Info();
			mcscel2.strLevel = CurLevelSelect;
			// A CurSelectTargetID1 of -1 means the selected target; any other value asks about
			// that specific row's item.
			mcscel2.nID = ((CurSelectTargetID1 == -1) ? CurSelectTargetID : CurSelectTargetID1);
			Global.SendLuaMsg("Compose", type, mcscel2);
			break;
		}
		}
	}

	/// <summary>
	/// Unpacks the dispatched dictionary and acts only for window 10016. Talk id 1 rebuilds the
	/// menus, 2 fills the targets and 3 is the compose result. 4 stores the help text and 5 is
	/// requirement info.
	/// </summary>
	private void MsgRecive(object param)
	{
		Dictionary<object, object> data = (Dictionary<object, object>)param;
		int windowID = (int)data["windowid"];
		int msgID = (int)data["talkid"];
		Stream ms = (Stream)data["msg"];
		if (windowID != 10016)
		{
			return;
		}
		switch (msgID)
		{
		case 1:
		{
			Compose.Msg_S_C_Compose_View mcscv = Global.ProtoDeserialize<Compose.Msg_S_C_Compose_View>(ms);
			ComposeSelectDatas = mcscv.ComposeTpyeList;
			init();
			break;
		}
		case 2:
			TargetIds = Global.ProtoDeserialize<Compose.Msg_S_C_Compose_List>(ms);
			TargetsInit();
			break;
		case 3:
		{
			Compose.Msg_S_C_Compose_State mcscs = Global.ProtoDeserialize<Compose.Msg_S_C_Compose_State>(ms);
			// A failed compose changes nothing on the panel.
			if (mcscs.bState)
			{
				SucessEffectShow();
				// The slots and cost line are redrawn from the current TargetNeeds. Fresh info for
				// every row is then requested so that each red point reflects the materials and
				// money just spent.
				MaterialInit();
				MoneyInit();
				for (int i = 0; i < TargetIds.equipIDList.Count; i++)
				{
					NetMessageSend(104, TargetItems[i].id);
				}
			}
			break;
		}
		case 4:
		{
			Compose.Msg_S_C_Compose_Help mcsch = Global.ProtoDeserialize<Compose.Msg_S_C_Compose_Help>(ms);
			HelpTipContext = mcsch.bStr;
			break;
		}
		case 5:
		{
			Compose.Msg_S_C_Compos_Equip_Info mcsc = Global.ProtoDeserialize<Compose.Msg_S_C_Compos_Equip_Info>(ms);
			// Replies for rows other than the selection only update their red point.
			if (CurSelectTargetID == mcsc.nID)
			{
				TargetNeeds = mcsc;
				MaterialInit();
			}
			RedPointUpdate(mcsc);
			break;
		}
		}
	}

	/// <summary>
	/// The optional param is a stream holding the view data (the type and level lists). The slot
	/// wrappers are built from the "ico", "Loaing", "eq" and "name" children. They must exist
	/// before MaterialHide and init, because ComposeLevelInit hides and reuses them.
	/// ComposeSelectDatas needs at least one type, since ComposeTypeInit reads entry 0.
	/// </summary>
	public override void Init(object param)
	{
		if (param != null)
		{
			Stream ms = (Stream)param;
			Compose.Msg_S_C_Compose_View mcscv = Global.ProtoDeserialize<Compose.Msg_S_C_Compose_View>(ms);
			ComposeSelectDatas = mcscv.ComposeTpyeList;
		}
		ComposeTypeGrid = ComposeTypePartent.GetComponent<UIGrid>();
		ComposeLevelGrid = ComposeLevelPratent.GetComponent<UIGrid>();
		ComposeTypeScrollview = ComposeTypePartent.parent.GetComponent<UIScrollView>();
		ComposeLevlScrollview = ComposeLevelPratent.parent.GetComponent<UIScrollView>();
		composetypescollbar = ComposeTypeScrollview.transform.parent.Find("scrollbar").GetComponent<UIScrollBar>();
		composelevelscollbar = ComposeLevlScrollview.transform.parent.Find("scrollbar").GetComponent<UIScrollBar>();
		UIEventListener.Get(Btn_info).onPress = Btn_InfoPress;
		Btn_infoSprite = Btn_info.GetComponent<UISprite>();
		MaterialStruct ms2 = new MaterialStruct();
		ms2.all = materials;
		ms2.Ico = materials.transform.Find("ico").GetComponent<UITexture>();
		ms2.Loading = materials.transform.Find("Loaing").gameObject;
		ms2.quality = materials.transform.Find("eq").GetComponent<UISprite>();
		ms2.quality.spriteName = string.Empty;
		Materialstruct = ms2;
		MaterialStruct ts = new MaterialStruct();
		ts.all = TargetItem;
		ts.Ico = TargetItem.transform.Find("ico").GetComponent<UITexture>();
		ts.Loading = TargetItem.transform.Find("Loaing").gameObject;
		ts.name = TargetItem.transform.Find("name").GetComponent<UILabel>();
		ts.quality = TargetItem.transform.Find("eq").GetComponent<UISprite>();
		ts.quality.spriteName = string.Empty;
		Targetstruct = ts;
		TargetItemgrid = TargetItemGridPartent.GetComponent<UIGrid>();
		ComposeTypeMenu_TP.duration = 0.1f;
		ComposeLevlMenu_TP.duration = 0.1f;
		MaterialHide();
		Mask.SetActive(false);
		init();
		NetMessageSend(101);
	}

	/// <summary>
	/// Both indices are reset to 0 before the level entries are created, because that creation
	/// reads the level list of ComposeSelectDatas[TypeSelectIndex]. ComposeLevelInit then sends
	/// request 102.
	/// </summary>
	private void init()
	{
		MoneyInit();
		ComposeTypeORLevelCreate(1);
		TypeSelectIndex = 0;
		LevelSelectIndex = 0;
		ComposeTypeORLevelCreate(2);
		ComposeTypeInit();
		ComposeLevelInit();
	}

	private void MoneyInit()
	{
		// The "#,###" format gives an empty string for zero, which is why zero is written as "0"
		// explicitly. A value of 1234567 shows as "1,234,567".
		BanJinLabel.text = ((Global.mInterClient.mMainCharacter.mGameMoneyBind != 0) ? Global.mInterClient.mMainCharacter.mGameMoneyBind.ToString("#,###") : "0");
		BanYuanLabel.text = ((Global.mInterClient.mMainCharacter.mVCoinBind != 0) ? Global.mInterClient.mMainCharacter.mVCoinBind.ToString("#,###") : "0");
		JinLabel.text = ((Global.mInterClient.mMainCharacter.mGameMoney != 0) ? Global.mInterClient.mMainCharacter.mGameMoney.ToString("#,###") : "0");
		YuanLabel.text = ((Global.mInterClient.mMainCharacter.mVCoin != 0) ? Global.mInterClient.mMainCharacter.mVCoin.ToString("#,###") : "0");
	}

	/// <summary>
	/// A type of 1 grows the type menu pool, and any other value grows the level pool. The pools
	/// only grow, and the Init methods hide unused entries. Each entry is named by its index so
	/// that the click handlers can parse the index back from the parent's name.
	/// </summary>
	private void ComposeTypeORLevelCreate(int type)
	{
		int i;
		if (type == 1)
		{
			if (ComposeSelectDatas.Count <= ComposeTypes.Count)
			{
				return;
			}
			for (i = ComposeTypes.Count; i < ComposeSelectDatas.Count; i++)
			{
				GameObject tempgo = Object.Instantiate(ComposeTypeORLevelItemprefab);
				tempgo.name = i.ToString();
				tempgo.transform.SetParent(ComposeTypePartent);
				tempgo.transform.localScale = Vector3.one;
				ComposeTypeORLevel ctl = default(ComposeTypeORLevel);
				ctl.All = tempgo;
				ctl.TitleLabel = tempgo.transform.Find("Label").GetComponent<UILabel>();
				ComposeTypes.Add(ctl);
				GameObject BtnSelect = tempgo.transform.Find("Btn_Select").gameObject;
				UIEventListener.Get(BtnSelect).onClick = ComposeTypeClick;
				// Dragging on a button is forwarded to the menu's scroll view. The first such drag
				// view is kept so the menu can be reset each time it opens.
				BtnSelect.GetComponent<UIDragScrollView>().scrollView = ComposeTypeScrollview;
				if (composetypedragscrollview == null)
				{
					composetypedragscrollview = BtnSelect.GetComponent<UIDragScrollView>();
				}
			}
			ComposeTypeGrid.enabled = true;
		}
		else
		{
			if (ComposeSelectDatas[TypeSelectIndex].composLevelList.Count <= ComposeLevels.Count)
			{
				return;
			}
			for (i = ComposeLevels.Count; i < ComposeSelectDatas[TypeSelectIndex].composLevelList.Count; i++)
			{
				GameObject tempgo = Object.Instantiate(ComposeTypeORLevelItemprefab);
				tempgo.name = i.ToString();
				tempgo.transform.SetParent(ComposeLevelPratent);
				tempgo.transform.localScale = Vector3.one;
				ComposeTypeORLevel ctl = default(ComposeTypeORLevel);
				ctl.All = tempgo;
				ctl.TitleLabel = tempgo.transform.Find("Label").GetComponent<UILabel>();
				ComposeLevels.Add(ctl);
				GameObject BtnSelect = tempgo.transform.Find("Btn_Select").gameObject;
				UIEventListener.Get(BtnSelect).onClick = ComposeLevelClick;
				BtnSelect.GetComponent<UIDragScrollView>().scrollView = ComposeLevlScrollview;
				if (composeleveldragscrollview == null)
				{
					composeleveldragscrollview = BtnSelect.GetComponent<UIDragScrollView>();
				}
			}
			ComposeLevelGrid.enabled = true;
		}
	}

	/// <summary>
	/// Shows one entry per type and hides the rest, then selects the first type. The background is
	/// 55 units per entry, capped at MenuBGHight. For example, 3 types give 165 and 5 types give
	/// 275, capped to 223.
	/// </summary>
	private void ComposeTypeInit()
	{
		for (int i = 0; i < ComposeSelectDatas.Count; i++)
		{
			ComposeTypes[i].All.SetActive(true);
			ComposeTypes[i].TitleLabel.text = ComposeSelectDatas[i].strType;
		}
		for (int i = ComposeSelectDatas.Count; i < ComposeTypes.Count; i++)
		{
			ComposeTypes[i].All.SetActive(false);
		}
		ComposeTypeLabel.text = ComposeSelectDatas[0].strType;
		CurTypeSelect = ComposeTypeLabel.text;
		int tempHight = ComposeSelectDatas.Count * 55;
		tempHight = ((tempHight > MenuBGHight) ? MenuBGHight : tempHight);
		ComposeTypeBG.height = tempHight;
	}

	/// <summary>
	/// Fills the level menu for the current type in the same way, at 52 units per entry: 4 levels
	/// give 208 and 5 give 260, capped to 223. It then clears the target list and slots, shows the
	/// list spinner and asks for targets. TargetsInit hides the spinner when message 2 arrives.
	/// </summary>
	private void ComposeLevelInit()
	{
		for (int i = 0; i < ComposeSelectDatas[TypeSelectIndex].composLevelList.Count; i++)
		{
			ComposeLevels[i].All.SetActive(true);
			ComposeLevels[i].TitleLabel.text = ComposeSelectDatas[TypeSelectIndex].composLevelList[i].strLevel;
		}
		for (int i = ComposeSelectDatas[TypeSelectIndex].composLevelList.Count; i < ComposeLevels.Count; i++)
		{
			ComposeLevels[i].All.SetActive(false);
		}
		ComposeLevelLabel.text = ComposeSelectDatas[TypeSelectIndex].composLevelList[LevelSelectIndex].strLevel;
		CurLevelSelect = ComposeLevelLabel.text;
		int tempHight = ComposeSelectDatas[TypeSelectIndex].composLevelList.Count * 52;
		tempHight = ((tempHight > MenuBGHight) ? MenuBGHight : tempHight);
		ComposeLevelBG.height = tempHight;
		TargetsReoverPostion();
		TargetHide();
		MaterialHide();
		Loading_Targetids.SetActive(true);
		NetMessageSend(102);
	}

	/// <summary>
	/// Needs TargetIds from message 2. It grows the row pool, sets up one row per listed id and
	/// hides the extra rows. Then it either locks the list behind the mask or selects a row and
	/// asks for info.
	/// </summary>
	private void TargetsInit()
	{
		if (TargetIds == null)
		{
			return;
		}
		TargetItemCreate();
		int i;
		for (i = 0; i < TargetIds.equipIDList.Count; i++)
		{
			TargetItems[i].init(TargetIds.equipIDList[i].nId);
			TargetItems[i].StartInit();
		}
		for (i = TargetIds.equipIDList.Count; i < TargetItems.Count; i++)
		{
			TargetItems[i].ActiveStateUpdate(false);
		}
		Loading_Targetids.SetActive(false);
		if (!TargetIds.bActivate)
		{
			Mask.SetActive(true);
			// Only the first non-zero requirement is shown, checked in the order server day, R
			// level, level. The number is drawn in its own label, placed over the gap that
			// GetTipContext leaves in the text.
			if (TargetIds.nNeedServerDay != 0)
			{
				MaskLabel.text = GetTipContext(TargetIds.nNeedServerDay, 1);
				MaskNumLabel.transform.localPosition = new Vector3(303f, 13f, 0f);
				MaskNumLabel.text = TargetIds.nNeedServerDay.ToString();
			}
			else if (TargetIds.nNeedRLevel != 0)
			{
				MaskLabel.text = GetTipContext(TargetIds.nNeedRLevel, 2);
				MaskNumLabel.transform.localPosition = new Vector3(328f, 13f, 0f);
				MaskNumLabel.text = TargetIds.nNeedRLevel.ToString();
			}
			else if (TargetIds.nNeedLevel != 0)
			{
				MaskLabel.text = GetTipContext(TargetIds.nNeedLevel, 3);
				MaskNumLabel.transform.localPosition = new Vector3(328f, 13f, 0f);
				MaskNumLabel.text = TargetIds.nNeedLevel.ToString();
			}
			for (i = 0; i < TargetIds.equipIDList.Count; i++)
			{
				TargetItems[i].RedPoint.SetActive(false);
			}
		}
		else
		{
			Mask.SetActive(false);
			// MaterialHide in ComposeLevelInit sets SelectIndex to -1. As a result, every newly
			// loaded list selects row 0 and requests its info.
			if (SelectIndex != 0)
			{
				if (SelectIndex >= 0)
				{
					TargetItems[SelectIndex].SelectMarkActiveUpdate(false);
				}
				SelectIndex = 0;
				CurSelectTargetID = TargetItems[SelectIndex].id;
				TargetItems[SelectIndex].SelectMarkActiveUpdate(true);
				NetMessageSend(104);
			}
			// Every other row also gets an info request so that its red point can be set. All
			// points are cleared here and turned back on by message 5 replies.
			for (i = 0; i < TargetIds.equipIDList.Count; i++)
			{
				if (CurSelectTargetID != TargetItems[i].id)
				{
					NetMessageSend(104, TargetItems[i].id);
				}
				TargetItems[i].RedPoint.SetActive(false);
			}
		}
		// The scroll position is reset again 0.05 s later, after the new rows have been activated.
		Invoke("TargetsReoverPostion", 0.05f);
		// Scrolling is enabled only when the list has 5 or more rows.
		TargetItemsScrollview.enabled = (TargetIds.equipIDList.Count >= 5);
	}

	/// <summary>
	/// Counts the held material without touching the label (ISMaterialhavenum false) and finds the
	/// row with that id, falling back to row 0. The point lights when both count and money are
	/// enough; for example, needing 3 and holding 4 lights it.
	/// </summary>
	private void RedPointUpdate(Compose.Msg_S_C_Compos_Equip_Info date)
	{
		int targetnum = EquipNumGet(date, false);
		int temptargetitem = 0;
		for (int i = 0; i < TargetIds.equipIDList.Count; i++)
		{
			if (date.nID == TargetItems[i].id)
			{
				temptargetitem = i;
				break;
			}
		}
		if (targetnum >= date.nNeedNum && JugeMoneyEnough(date))
		{
			TargetItems[temptargetitem].RedPoint.SetActive(true);
		}
		else
		{
			TargetItems[temptargetitem].RedPoint.SetActive(false);
		}
	}

	/// <summary>
	/// Money type 0 checks VCoin, 1 checks VCoinBind and 2 checks GameMoney. Type 3 adds bound and
	/// unbound game money, so 300 + 800 covers a cost of 1000. Any other type counts as not enough.
	/// </summary>
	private bool JugeMoneyEnough(Compose.Msg_S_C_Compos_Equip_Info date)
	{
		switch (date.nNeedMoneyTpye)
		{
		case 0:
			if (Global.mInterClient.mMainCharacter.mVCoin < date.nNeedMoney)
			{
				return false;
			}
			return true;
		case 1:
			if (Global.mInterClient.mMainCharacter.mVCoinBind < date.nNeedMoney)
			{
				return false;
			}
			return true;
		case 2:
			if (Global.mInterClient.mMainCharacter.mGameMoney < date.nNeedMoney)
			{
				return false;
			}
			return true;
		case 3:
			if (Global.mInterClient.mMainCharacter.mGameMoneyBind + Global.mInterClient.mMainCharacter.mGameMoney < date.nNeedMoney)
			{
				return false;
			}
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Sets the slider to 0, then sends a press and release through the drag view. That passes
	/// through the scroll view's own press handling at the reset position.
	/// </summary>
	private void TargetsReoverPostion()
	{
		TargetItemsSilder.value = 0f;
		TargetItemDragscrollview.OnPress(true);
		TargetItemDragscrollview.OnPress(false);
	}

	private void TargetHide()
	{
		for (int i = 0; i < TargetItems.Count; i++)
		{
			TargetItems[i].ActiveStateUpdate(false);
		}
	}

	/// <summary>
	/// Loads the material slot with the tip callback, which leads to the held-count label, and
	/// loads the target slot with the selected id. The cost is shown in red when the balance is
	/// short, using the same money rules as JugeMoneyEnough. An unknown money type leaves the cost
	/// label unchanged.
	/// </summary>
	private void MaterialInit()
	{
		Materialstruct.init(TargetNeeds.nNeedID, true, MaterialTipCallBack);
		Materialstruct.StartInit();
		Targetstruct.init(CurSelectTargetID, true);
		Targetstruct.StartInit();
		string colorControlStr = "[FFFFFFFF]";
		switch (TargetNeeds.nNeedMoneyTpye)
		{
		case 0:
			if (Global.mInterClient.mMainCharacter.mVCoin < TargetNeeds.nNeedMoney)
			{
				colorControlStr = "[ff0000]";
			}
			MoneyNeedLabel.text = "[FFEFC9FF]消耗元宝：" + colorControlStr + ((TargetNeeds.nNeedMoney == 0L) ? "0" : TargetNeeds.nNeedMoney.ToString("#,###"));
			break;
		case 1:
			if (Global.mInterClient.mMainCharacter.mVCoinBind < TargetNeeds.nNeedMoney)
			{
				colorControlStr = "[ff0000]";
			}
			MoneyNeedLabel.text = "[FFEFC9FF]消耗绑定元宝：" + colorControlStr + ((TargetNeeds.nNeedMoney == 0L) ? "0" : TargetNeeds.nNeedMoney.ToString("#,###"));
			break;
		case 2:
			if (Global.mInterClient.mMainCharacter.mGameMoney < TargetNeeds.nNeedMoney)
			{
				colorControlStr = "[ff0000]";
			}
			MoneyNeedLabel.text = "[FFEFC9FF]消耗金币：" + colorControlStr + ((TargetNeeds.nNeedMoney == 0L) ? "0" : TargetNeeds.nNeedMoney.ToString("#,###"));
			break;
		case 3:
			if (Global.mInterClient.mMainCharacter.mGameMoneyBind + Global.mInterClient.mMainCharacter.mGameMoney < TargetNeeds.nNeedMoney)
			{
				colorControlStr = "[ff0000]";
			}
			MoneyNeedLabel.text = "[FFEFC9FF]消耗绑定金币：" + colorControlStr + ((TargetNeeds.nNeedMoney == 0L) ? "0" : TargetNeeds.nNeedMoney.ToString("#,###"));
			break;
		}
	}

	/// <summary>
	/// Builds the label prefix from the material definition, such as coloured name plus
	/// "[ffffff](". Counting then finishes the label through MaterialTipLabelInit, either at once
	/// or after the last asynchronous lookup.
	/// </summary>
	private void MaterialTipCallBack(InterMsg.InterItemDef itemdef)
	{
		StringBuilder tempsb = new StringBuilder();
		tempsb.Append(EquipUtil.GetEffectColorCode(itemdef.mQuality) + itemdef.mName + "[ffffff](");
		MaterialTipContexttemp = tempsb.ToString();
		EquipNumGet(TargetNeeds);
	}

	/// <summary>
	/// Appends the held count, in red when short, and the needed count. Holding 2 of 5 gives prefix
	/// + "[ff0000]2[ffffff]/5)".
	/// </summary>
	private void MaterialTipLabelInit()
	{
		StringBuilder tempsb = new StringBuilder();
		tempsb.Append(MaterialTipContexttemp);
		if (Materialhavenum < TargetNeeds.nNeedNum)
		{
			tempsb.Append("[ff0000]" + Materialhavenum);
		}
		else
		{
			tempsb.Append(Materialhavenum);
		}
		tempsb.Append("[ffffff]/" + TargetNeeds.nNeedNum + ")");
		MaterialNeedsLabel.text = tempsb.ToString();
		MaterialTipContexttemp = string.Empty;
	}

	/// <summary>
	/// Counts held items in bag positions 0–74 that are not upgraded and have no spirit level. For
	/// need type 0, an item matches when its definition's mNeedParam lies in [nNeedLevel,
	/// nNeedLevel+9]; nNeedLevel 40 accepts 40–49. Types 1 and 2 require an exact nNeedID match.
	/// With the flag true, the sum goes to Materialhavenum and the label is built; with it false,
	/// the sum is only returned.
	/// </summary>
	private int EquipNumGet(Compose.Msg_S_C_Compos_Equip_Info date, bool ISMaterialhavenum = true)
	{
		Materialhavenum = 0;
		int temp = 0;
		switch (date.nNeedType)
		{
		case 0:
		{
			List<int> idsId = new List<int>();
			foreach (InterMsg.InterItem item3 in Global.mInterClient.mMainCharacter.mItems.Values)
			{
				if (item3.mPosition < 0 || item3.mPosition >= 75 || item3.mCurUpgradCount != 0 || item3.mSpiritLevel != 0)
				{
					continue;
				}
				InterMsg.InterItemDef tempItemdef = null;
				if (Global.mInterClient.mItemDesp2 != null && Global.mInterClient.mItemDesp2.ContainsKey(item3.mTypeID))
				{
					tempItemdef = Global.mInterClient.mItemDesp2[item3.mTypeID];
					if (tempItemdef.mNeedParam >= date.nNeedLevel && tempItemdef.mNeedParam <= date.nNeedLevel + 9)
					{
						if (ISMaterialhavenum)
						{
							Materialhavenum += item3.mZipNum;
						}
						else
						{
							temp += item3.mZipNum;
						}
					}
				}
				else
				{
					idsId.Add(item3.mTypeID);
				}
			}
			if (idsId.Count <= 0)
			{
				if (ISMaterialhavenum)
				{
					MaterialTipLabelInit();
				}
				break;
			}
			if (ISMaterialhavenum)
			{
				for (int i = 0; i < idsId.Count - 1; i++)
				{
					EquipUtil.GetDesp(idsId[i], EquipNumGet_Asyn);
				}
				// Only the last lookup carries the tag that makes its callback build the label.
				EquipUtil.GetDesp(idsId[idsId.Count - 1], EquipNumGet_Asyn, "MaterialTipLabelInit");
			}
			break;
		}
		case 1:
			foreach (InterMsg.InterItem item2 in Global.mInterClient.mMainCharacter.mItems.Values)
			{
				if (item2.mPosition >= 0 && item2.mPosition < 75 && item2.mTypeID == date.nNeedID && item2.mCurUpgradCount == 0 && item2.mSpiritLevel == 0)
				{
					if (ISMaterialhavenum)
					{
						Materialhavenum += item2.mZipNum;
					}
					else
					{
						temp += item2.mZipNum;
					}
				}
			}
			if (ISMaterialhavenum)
			{
				MaterialTipLabelInit();
			}
			break;
		case 2:
			foreach (InterMsg.InterItem item in Global.mInterClient.mMainCharacter.mItems.Values)
			{
				if (item.mPosition >= 0 && item.mPosition < 75 && item.mTypeID == date.nNeedID && item.mCurUpgradCount == 0 && item.mSpiritLevel == 0)
				{
					if (ISMaterialhavenum)
					{
						Materialhavenum += item.mZipNum;
					}
					else
					{
						temp += item.mZipNum;
					}
				}
			}
			if (ISMaterialhavenum)
			{
				MaterialTipLabelInit();
			}
			break;
		}
		return ISMaterialhavenum ? Materialhavenum : temp;
	}

	/// <summary>
	/// Adds 1 to Materialhavenum for each fetched item in the level range. The tagged call then
	/// writes the label.
	/// </summary>
	private void EquipNumGet_Asyn(InterMsg.InterItemDef itemDef, object param)
	{
		if (itemDef.mNeedParam >= TargetNeeds.nNeedLevel && itemDef.mNeedParam <= TargetNeeds.nNeedLevel + 9)
		{
			Materialhavenum++;
		}
		if (param != null && (string)param == "MaterialTipLabelInit")
		{
			MaterialTipLabelInit();
		}
	}

	/// <summary>
	/// Locks both slots, which also resets their ids to -1. It then clears both text lines and
	/// removes the row highlight.
	/// </summary>
	private void MaterialHide()
	{
		Materialstruct.LockState(true);
		Targetstruct.LockState(true);
		MaterialNeedsLabel.text = string.Empty;
		MoneyNeedLabel.text = string.Empty;
		if (SelectIndex >= 0)
		{
			TargetItems[SelectIndex].SelectMarkActiveUpdate(false);
		}
		SelectIndex = -1;
	}

	/// <summary>
	/// Adds rows until there are as many as listed ids. Each row is named by its index for the
	/// click handlers and placed 100 units below the previous one, so row 3 sits at y = -300.
	/// </summary>
	private void TargetItemCreate()
	{
		if (TargetItems.Count >= TargetIds.equipIDList.Count)
		{
			return;
		}
		for (int i = TargetItems.Count; i < TargetIds.equipIDList.Count; i++)
		{
			GameObject tempgo = Object.Instantiate(TargetItemTemp);
			tempgo.transform.SetParent(TargetItemGridPartent);
			tempgo.transform.localScale = Vector3.one;
			tempgo.name = i.ToString();
			TargetItemStruct tmts = new TargetItemStruct();
			tmts.all = tempgo;
			tmts.Ico = tempgo.transform.Find("ico").GetComponent<UITexture>();
			tmts.Loading = tempgo.transform.Find("Loaing").gameObject;
			tmts.Name = tempgo.transform.Find("name").GetComponent<UILabel>();
			tmts.SelectedMark = tempgo.transform.Find("Select").gameObject;
			tmts.Quality = tempgo.transform.Find("eq").GetComponent<UISprite>();
			tmts.RedPoint = tempgo.transform.Find("Redpoint").gameObject;
			tmts.RedPoint.SetActive(false);
			TargetItems.Add(tmts);
			GameObject tempbg = tempgo.transform.Find("bg").gameObject;
			UIEventListener.Get(tempbg).onClick = Btn_TargetItemSelectClick;
			GameObject tempitm = tempgo.transform.Find("itembtn").gameObject;
			UIEventListener.Get(tempitm).onClick = Btn_TargetItemClick;
			tempgo.transform.localPosition = new Vector3(0f, -i * 100, 0f);
		}
	}

	/// <summary>
	/// Toggles the type menu. On opening, it resets the drag and scrollbar so the list starts at
	/// the top. The drag effect is None during the first toggle only and MomentumAndSpring
	/// afterwards.
	/// </summary>
	public void Btn_ComposeTypeClick()
	{
		Global.OpenCloseSound();
		if (ComposeTypeMenuShowFrist)
		{
			ComposeTypeGrid.transform.parent.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.None;
		}
		if (ComposeTypesISShow)
		{
			composetypedragscrollview.OnPress(true);
			composetypedragscrollview.OnPress(false);
			composetypescollbar.value = 0f;
		}
		ComposeTypeMask.SetActive(ComposeTypesISShow);
		ComposeTypeMenu_TP.Play(ComposeTypesISShow);
		ComposeTypesISShow = !ComposeTypesISShow;
		if (ComposeTypeMenuShowFrist)
		{
			ComposeTypeGrid.transform.parent.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
			ComposeTypeMenuShowFrist = false;
		}
	}

	public void Btn_ComposeLevelClick()
	{
		Global.OpenCloseSound();
		if (ComposeLevelMenuShowFrist)
		{
			ComposeLevelGrid.transform.parent.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.None;
		}
		if (ComposeLevelsISShow)
		{
			composeleveldragscrollview.OnPress(true);
			composeleveldragscrollview.OnPress(false);
			composelevelscollbar.value = 0f;
		}
		ComposeLevelMask.SetActive(ComposeLevelsISShow);
		ComposeLevlMenu_TP.Play(ComposeLevelsISShow);
		ComposeLevelsISShow = !ComposeLevelsISShow;
		if (ComposeLevelMenuShowFrist)
		{
			ComposeLevelGrid.transform.parent.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
			ComposeLevelMenuShowFrist = false;
		}
	}

	/// <summary>
	/// The index comes from the entry name set in ComposeTypeORLevelCreate. The level pool is grown
	/// for the new type before ComposeLevelInit reads its entries, and the level choice is reset to
	/// the first one.
	/// </summary>
	private void ComposeTypeClick(GameObject g)
	{
		Global.OpenCloseSound();
		int index = int.Parse(g.transform.parent.name);
		TypeSelectIndex = index;
		ComposeTypeORLevelCreate(2);
		LevelSelectIndex = 0;
		CurTypeSelect = g.transform.parent.Find("Label").GetComponent<UILabel>().text;
		ComposeTypeLabel.text = CurTypeSelect;
		ComposeLevelInit();
		ComposeTypeMenu_TP.Play(false);
		ComposeTypeMask.SetActive(false);
		ComposeTypesISShow = true;
	}

	/// <summary>
	/// Changing the level reloads the target list for the same type through ComposeLevelInit.
	/// </summary>
	private void ComposeLevelClick(GameObject g)
	{
		Global.OpenCloseSound();
		int index = int.Parse(g.transform.parent.name);
		LevelSelectIndex = index;
		CurLevelSelect = g.transform.parent.Find("Label").GetComponent<UILabel>().text;
		ComposeLevelLabel.text = CurLevelSelect;
		ComposeLevelInit();
		ComposeLevlMenu_TP.Play(false);
		ComposeLevelMask.SetActive(false);
		ComposeLevelsISShow = true;
	}

	/// <summary>
	/// Needs a selected row. Only money type 0 is checked here. When it is short, the method either
	/// returns silently or, if Global.HasRecharge allows, opens a confirm dialog. Every other case
	/// sends compose request 103.
	/// </summary>
	public void Btn_ComposeClick()
	{
		Global.OpenCloseSound();
		if (SelectIndex < 0)
		{
			Global.Alert("请选择需要合成的装备");
			return;
		}
		switch (TargetNeeds.nNeedMoneyTpye)
		{
		case 0:
			if (Global.mInterClient.mMainCharacter.mVCoin < TargetNeeds.nNeedMoney)
			{
				if (!Global.HasRecharge())
				{
					return;
				}
				ConfirmWindowParam mConfirmWindowParam = new ConfirmWindowParam();
				mConfirmWindowParam.text = "[beb3a7]很抱歉，您的元宝不足[-]";
				mConfirmWindowParam.clickbutton = NeedBuyResult;
				mConfirmWindowParam.needSelelctTipControl = true;
				mConfirmWindowParam.selectKey = "HeChenSystemBuyMoney_" + Global.mInterClient.mMainCharacter.mName;
				mConfirmWindowParam.enterTitle = "充值";
				MsgDispatch.SendMsg(32879, mConfirmWindowParam, false);
				return;
			}
			break;
		}
		NetMessageSend(103);
	}

	/// <summary>
	/// The help is shown while the button is held and closed on release. It shows HelpTipContext
	/// from message 4, which stays null until that message arrives.
	/// </summary>
	public void Btn_InfoPress(GameObject g, bool State)
	{
		if (State)
		{
			Global.OpenCloseSound();
			Btn_infoSprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			PubHelp.Instance.ShowHelp("合成说明", HelpTipContext, 100, "Default", 528, 275);
		}
		else
		{
			Btn_infoSprite.color = new Color(1f, 1f, 1f);
			PubHelp.Instance.Close();
		}
	}

	/// <summary>
	/// The id &gt; 0 guard ignores the material slot while it is locked (id -1).
	/// </summary>
	public void Material1Click()
	{
		Global.OpenCloseSound();
		if (Materialstruct.id > 0)
		{
			ItemTipPanel.Instance.Init(null, Materialstruct.id);
		}
	}

	public void TargetItemClick()
	{
		Global.OpenCloseSound();
		if (Targetstruct.id > 0)
		{
			ItemTipPanel.Instance.Init(null, Targetstruct.id);
		}
	}

	/// <summary>
	/// Clicking the row that is already selected does nothing. Otherwise the highlight moves and
	/// info request 104 is sent, and message 5 later replaces TargetNeeds for the new id.
	/// </summary>
	private void Btn_TargetItemSelectClick(GameObject g)
	{
		Global.OpenCloseSound();
		int index = int.Parse(g.transform.parent.name);
		if (SelectIndex != index)
		{
			if (SelectIndex >= 0)
			{
				TargetItems[SelectIndex].SelectMarkActiveUpdate(false);
			}
			SelectIndex = index;
			CurSelectTargetID = TargetItems[SelectIndex].id;
			TargetItems[SelectIndex].SelectMarkActiveUpdate(true);
			NetMessageSend(104);
		}
	}

	/// <summary>
	/// Opens the item tip for the clicked row's item without changing the selection.
	/// </summary>
	private void Btn_TargetItemClick(GameObject g)
	{
		Global.OpenCloseSound();
		int index = int.Parse(g.transform.parent.name);
		ItemTipPanel.Instance.Init(null, TargetItems[index].id);
	}

	/// <summary>
	/// Reserves eight spaces per digit so that MaskNumLabel can sit in the gap: 1–9 get 8 spaces,
	/// 10–99 get 16 and 100 or more get 24. The type picks the surrounding wording, and any other
	/// type returns only the spaces.
	/// </summary>
	private string GetTipContext(int num, int type)
	{
		string tempstr = string.Empty;
		StringBuilder tempsb = new StringBuilder();
		int zoomnum = 1;
		if (num > 99)
		{
			zoomnum = 3;
		}
		else if (num > 9)
		{
			zoomnum = 2;
		}
		for (int i = 0; i < zoomnum; i++)
		{
			tempsb.Append("        ");
		}
		switch (type)
		{
		case 1:
			tempsb.Insert(0, "开服");
			tempsb.Append("天后开启");
			break;
		case 2:
			tempsb.Insert(0, "人物达到");
			tempsb.Append("转开启");
			break;
		case 3:
			tempsb.Insert(0, "人物达到");
			tempsb.Append("级开启");
			break;
		}
		tempstr = tempsb.ToString();
		return tempstr;
	}

	private void SucessEffectShow()
	{
		UIMsgReceive.instance.PlaySucceedEffect(new Vector3(-173f, 0f, 0f));
	}

	/// <summary>
	/// A confirmed dialog opens the activity window on its recharge tab; a declined one does
	/// nothing.
	/// </summary>
	private void NeedBuyResult(bool state)
	{
		if (state)
		{
			UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
		}
	}
}
