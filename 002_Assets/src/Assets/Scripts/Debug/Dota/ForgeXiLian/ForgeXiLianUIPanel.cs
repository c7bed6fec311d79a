/*
 * Runs the equipment re-roll panel: it lists equipment whose mMaxPrayCount is above zero, shows
 * the selected item's current rolled stats beside pending ones, and sends re-roll and save
 * requests. Selecting a new item sends MSG_HIGHEST. Its reply fills bestProps and the cloned
 * highest item, rebuilds currentProps, and then sends MSG_NEXT. That reply fills the
 * current-versus-next comparison and the smart dialog. A MSG_XILIAN_RESULT reply re-runs
 * OnItemClick on the same item, so only current props and MSG_NEXT are refreshed. PrayUtils
 * compares property lists against bestProps to decide when stats are at their cap.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using PrayEquiptMsg;
using ZalvaNo;

public class ForgeXiLianUIPanel : ForgeUIPanel
{
	private const int FORGE_XILIAN_WINDOW_ID = 10052;
	/// <summary>
	/// Items per page in the list, used to turn a list index into a page: index 45 gives page 45 /
	/// 20 = 2.
	/// </summary>
	private const int PAGE_MAX_NUM = 20;
	private const int SHIELD_OPEN_CONFIRM_TIP_MSG = 32879;

	/// <summary>
	/// Message ids on SYSTEM. MSG_XILIAN and MSG_SAVE are only sent and MSG_XILIAN_RESULT is only
	/// received. MSG_INIT, MSG_TIPS, MSG_AUTO_TIPS, MSG_HIGHEST and MSG_NEXT are sent here and
	/// their replies handled in MsgReceive.
	/// </summary>
	private const int MSG_INIT = 100;
	private const int MSG_XILIAN = 101;
	private const int MSG_SAVE = 102;
	private const int MSG_XILIAN_RESULT = 105;
	private const int MSG_TIPS = 106;
	private const int MSG_AUTO_TIPS = 107;
	private const int MSG_HIGHEST = 108;
	private const int MSG_NEXT = 109;

	protected CommonItem m_selectedItem;
	protected CommonItem m_highestItem;
	protected EquipPropsBox m_propsBox;
	protected List<CommonItemWithNum> m_materialItem = new List<CommonItemWithNum>();
	protected List<UIToggle> m_materialSelect = new List<UIToggle>();
	protected UIToggle m_autoBuyMaterial;
	protected ForgeXiLianSmartDialog m_smartDialog;
	
	protected UIButton m_btn_smartXiLian;
	protected UIButton m_btn_xiLian;
	protected UIButton m_btn_saveProps;
	
	/// <summary>
	/// Index 0 is the ordinary material and index 1 the advanced one, filled by SetMaterial from
	/// the init reply and handed to the smart dialog.
	/// </summary>
	private int[] materialTypeIds = new int[2];
	private int[] materialRequired = new int[2];

	/// <summary>
	/// currentProps and nextProps are rebuilt on each selection and next-props reply. bestProps is
	/// refilled only by the highest-props reply and is the cap used by every IsBest check.
	/// </summary>
	private List<EquipProperty> currentProps = new List<EquipProperty>();
	private List<EquipProperty> nextProps = new List<EquipProperty>();
	private List<EquipProperty> bestProps = new List<EquipProperty>();
	
	/// <summary>
	/// Returns the 1-based slot of the first checked material toggle, or -1 when none is checked.
	/// With only toggle 1 checked it returns 2, which is sent as nType.
	/// </summary>
	protected int SelectedMaterial 
	{
		get
		{
			for (int i = 0; i < 2; ++i)
			{
				if (m_materialSelect[i].value)
				{
					return i + 1;
				}
			}
			return -1;
		}
	}
	
	/// <summary>
	/// InitParam runs before the init requests, so selecting an item from param can send
	/// MSG_HIGHEST before MSG_INIT. m_helpText stays empty until the MSG_TIPS reply sets it.
	/// </summary>
	public override void Init(object param)
	{
		base.Init(param);
		SYSTEM = "PrayEquipt";
		WINDOWID = FORGE_XILIAN_WINDOW_ID;
		m_helpTitle = "洗炼说明";
		m_helpText = string.Empty;
		InitParam(param);
		Global.SendLuaMsg(SYSTEM, MSG_INIT, string.Empty);
		Global.SendLuaMsg(SYSTEM, MSG_TIPS, string.Empty);
		Global.SendLuaMsg(SYSTEM, MSG_AUTO_TIPS, string.Empty);
	}
	
	/// <summary>
	/// The two material slots and toggles are added in order, so index 0 and index 1 line up with
	/// materialTypeIds and SelectedMaterial. The save button starts hidden and is shown only by a
	/// non-empty next-props reply.
	/// </summary>
	protected override void InitWidget()
	{
		base.InitWidget();
		m_selectedItem = FindViewChild<CommonItem>("SelectedItem");
		m_highestItem = FindViewChild<CommonItem>("ResultItem");
		m_propsBox = FindViewChild<EquipPropsBox>("PropertiesBox");
		
		m_materialItem.Add(FindViewChild<CommonItemWithNum>("MaterialItem0"));
		m_materialItem.Add(FindViewChild<CommonItemWithNum>("MaterialItem1"));
		m_materialSelect.Add(FindViewChild<UIToggle>("MaterialSelect0"));
		m_materialSelect.Add(FindViewChild<UIToggle>("MaterialSelect1"));
		
		m_btn_smartXiLian = FindViewChild<UIButton>("SmartXilianButton");
		m_btn_xiLian = FindViewChild<UIButton>("XilianButton");
		m_btn_saveProps = FindViewChild<UIButton>("SaveAttrButton");
		m_smartDialog = FindViewChild<ForgeXiLianSmartDialog>("SmartDialog");
		m_autoBuyMaterial = FindViewChild<UIToggle>("NormalAutoBuyMaterial");
		
		m_btn_saveProps.gameObject.SetActive(false);
		m_smartDialog.Init();
	}
	
	protected override void InitButtonEvent()
	{
		base.InitButtonEvent();
		m_btn_smartXiLian.onClick.Add(new EventDelegate(OnSmartXiLianClick));
		m_btn_smartXiLian.onPress.Add(new EventDelegate(Global.OpenCloseSound));
		m_btn_xiLian.onClick.Add(new EventDelegate(OnXiLianClick));
		m_btn_xiLian.onPress.Add(new EventDelegate(Global.OpenCloseSound));
		m_btn_saveProps.onClick.Add(new EventDelegate(OnSaveAttrsClick));
		m_btn_saveProps.onPress.Add(new EventDelegate(Global.OpenCloseSound));
		m_autoBuyMaterial.GetComponent<UIButton>().onPress.Add(new EventDelegate(Global.OpenCloseSound));
		// Only the second transform t1 is restyled. A positive diff sets sprite better_2 with red
		// text, zero blanks the arrow with white text, and a negative diff sets sprite better_1
		// with green text.
		m_propsBox.compareHandler = delegate(Transform t0, Transform t1, int diff)
		{
			if (diff > 0)
			{
				t1.Find("Arrow").GetComponent<UISprite>().spriteName = "better_2";
				t1.Find("Value").GetComponent<UILabel>().color = Color.red;
			}
			else if (diff == 0)
			{
				t1.Find("Arrow").GetComponent<UISprite>().spriteName = " ";
				t1.Find("Value").GetComponent<UILabel>().color = Color.white;
			}
			else
			{
				t1.Find("Arrow").GetComponent<UISprite>().spriteName = "better_1";
				t1.Find("Value").GetComponent<UILabel>().color = Color.green;
			}
		};
		
		foreach (var item in m_materialSelect)
		{
			item.onChange.Add(new EventDelegate(OnMaterialToggleChange));
			item.GetComponent<UIButton>().onPress.Add(new EventDelegate(Global.OpenCloseSound));
		}
	}
	
	/// <summary>
	/// When param is an InterItem found in the equipped or baggage list, that tab is opened, the
	/// item is selected, and the page is set from its index in m_showingEquips. An item in neither
	/// list is only logged. A null or non-item param just opens the equipped tab.
	/// </summary>
	private void InitParam(object param)
	{
		if (param != null && param is InterMsg.InterItem)
		{
			InterMsg.InterItem inter = param as InterMsg.InterItem;
			if (m_equippedEquips.Contains(inter))
			{
				OnEquippedButtonClick();
				OnItemClick(inter);
				int index = -1;
				index = m_showingEquips.IndexOf(inter);
				if (index >= 0)
				{
					m_pagePanel.SetToPage(index / PAGE_MAX_NUM);
				}
			}
			else if (m_baggageEquips.Contains(inter))
			{
				OnBaggageButtonClick();
				OnItemClick(inter);
				int index = -1;
				index = m_showingEquips.IndexOf(inter);
				if (index >= 0)
				{
					m_pagePanel.SetToPage(index / PAGE_MAX_NUM);
				}
			}
			else
			{
				Debug.Log("Equip can not be xilian!!! Type Id = " + inter.mTypeID);
			}
		}
		else
		{
			OnEquippedButtonClick();
		}
	}
	
	/// <summary>
	/// Page 0 lists equipped items and page 1 lists baggage items, and only items with
	/// mMaxPrayCount above zero are shown. The selection marker is then placed again on the
	/// currently selected item.
	/// </summary>
	protected override void RefreshList()
	{
		List<InterMsg.InterItem> list = null;
		List<InterMsg.InterItem> xilianable = new List<InterMsg.InterItem>();
		switch (m_currentPage)
		{
		case 0:
			list = m_equippedEquips;
			break;
		case 1:
			list = m_baggageEquips;
			break;
		}
		for (int i = 0; i < list.Count; ++i)
		{
			InterMsg.InterItem item = list[i];
			if (item.mMaxPrayCount > 0)
			{
				xilianable.Add(item);
			}
		}
		SetItems(xilianable);
		SelectSignPosition(m_selectedItem.Item);
	}
	
	/// <summary>
	/// A slot is written only if its widget exists, so a missing slot leaves that material's id and
	/// required count at zero.
	/// </summary>
	private void SetMaterial(int index, int typeId, int required)
	{
		if (m_materialItem[index])
		{
			materialTypeIds[index] = typeId;
			materialRequired[index] = required;
			m_materialItem[index].SetItem(typeId);
			m_materialItem[index].SetNeedNum(required);
		}
	}
	
	/// <summary>
	/// Each reply is deserialized into its own message type. Talk ids not listed here are ignored.
	/// </summary>
	protected override void MsgReceive(int talkid, Stream stream)
	{
		switch (talkid)
		{
		case MSG_INIT:
		    Msg_S_C_Pray_Equipt initInfo = Global.ProtoDeserialize<Msg_S_C_Pray_Equipt>(stream);
			OnInitInfoResp(initInfo);
			break;
		case MSG_XILIAN_RESULT:
		    Msg_C_S_Pray_Equipt_Result result = Global.ProtoDeserialize<Msg_C_S_Pray_Equipt_Result>(stream);
			OnPrayResultResp(result);
			break;
		case MSG_TIPS:
		    Msg_S_C_Pray_Equipt_Tips tipsResp = Global.ProtoDeserialize<Msg_S_C_Pray_Equipt_Tips>(stream);
			m_helpText = tipsResp.strTips;
			break;
		case MSG_AUTO_TIPS:
		    Msg_S_C_Pray_Equipt_Auto_Tips autoTipsResp = Global.ProtoDeserialize<Msg_S_C_Pray_Equipt_Auto_Tips>(stream);
			m_smartDialog.helpText = autoTipsResp.strTips;
			break;
		case MSG_HIGHEST:
		    Msg_S_C_Pray_Equipt_Arrt_Info bestProps = Global.ProtoDeserialize<Msg_S_C_Pray_Equipt_Arrt_Info>(stream);
			OnHighestPropsResp(bestProps);
			break;
		case MSG_NEXT:
		    Msg_S_C_Pray_Equipt_Arrt_Temp_Info nextProps = Global.ProtoDeserialize<Msg_S_C_Pray_Equipt_Arrt_Temp_Info>(stream);
			OnNextPropsResp(nextProps);
			break;
		}
	}
	
	private void OnInitInfoResp(Msg_S_C_Pray_Equipt info)
	{
		SetMaterial(0, info.nOrdinaryMaterialsID, info.nOrdinaryMaterialsNun);
		SetMaterial(1, info.nAdvancedMaterialsID, info.nAdvancedMaterialsIDNun);
	}
	
	/// <summary>
	/// The selected item's tile is refreshed, and OnItemClick is called with the same item, which
	/// takes its same-item branch and requests MSG_NEXT. The dialog's item is refreshed only when
	/// the open dialog shows this item. Results -1 and 0 stop auto re-rolling, 0 also opens the
	/// recharge confirm, and 2 reports a save to the dialog. Result 1 and any other value do
	/// nothing more.
	/// </summary>
	private void OnPrayResultResp(Msg_C_S_Pray_Equipt_Result info)
	{
		var item = m_selectedItem.Item;
		if (item != null)
		{
			int index = m_showingEquips.IndexOf(item);
			if (index >= 0 && index < m_uiEquips.Count)
			{
				m_uiEquips[index].SetItem(item);
			}
			OnItemClick(item); // 重新获取属性
			if (m_smartDialog.gameObject.activeSelf &&
				m_smartDialog.m_equip.Item.Equals(item))
			{
				m_smartDialog.m_equip.SetItem(item);
			}
	    	switch (info.nResult)
		    {
			case -1:
				if (m_smartDialog.gameObject.activeSelf)
				{
					m_smartDialog.StopAutoPray();
				}
				break;
		    case 0: // 元宝不足
				if (m_smartDialog.gameObject.activeSelf)
				{
					m_smartDialog.StopAutoPray();
				}
            	ConfirmWindowParam param = new ConfirmWindowParam();
				param.clickbutton = delegate(bool ok) {
					if (ok)
					{
						UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
					}
				};
            	param.text = "很抱歉，您的元宝不足";
            	param.enterTitle = "充值";
				param.closeTitle = "取消";
            	MsgDispatch.SendMsg(SHIELD_OPEN_CONFIRM_TIP_MSG, param, false);
			    break;
		    case 1:
				break;
			case 2: // 成功
				if (m_smartDialog.gameObject.activeSelf)
				{
					m_smartDialog.OnSaveResp();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// bestProps is cleared even when no item is selected. The selected item is cloned so the cap
	/// values never touch the real item. For code "3" with min 10 and max 20, the clone gets
	/// mPrayDc 10 and mPrayDcMax 20, and bestProps gets an entry (name, 10, 20). Codes "6" and "7"
	/// carry only a min value, and "7" is a percent. Any other code still adds an entry with null
	/// values.
	/// </summary>
	private void OnHighestPropsResp(Msg_S_C_Pray_Equipt_Arrt_Info info)
	{
		bestProps.Clear();
		
		if (m_selectedItem.Item != null && Global.mInterClient.mMainCharacter != null)
		{
			InterMsg.InterItem highest = ItemUtil.CloneItem(m_selectedItem.Item);
			
			for (int i = 0, count = info.sArrtInfo.Count; i < count; ++i)
			{
				var prop = info.sArrtInfo[i];
				int min = prop.nAttrMinValue;
				int max = prop.nAttrMaxValue;
				string name = GetPropertyName(prop.strAttrName);
				int? value = null;
				int? valueMax = null;
				bool isPercent = false;
				
				switch (prop.strAttrName)
				{
					case "1":
						highest.mPrayAc = min;
						highest.mPrayAcMax = max;
						value = min;
						valueMax = max;
					break;
					case "2":
						highest.mPrayMac = min;
						highest.mPrayMacMax = max;
						value = min;
						valueMax = max;
					break;
					case "3":
						highest.mPrayDc = min;
						highest.mPrayDcMax = max;
						value = min;
						valueMax = max;
					break;
					case "4":
						highest.mPrayMc = min;
						highest.mPrayMcMax = max;
						value = min;
						valueMax = max;
					break;
					case "5":
						highest.mPraySc = min;
						highest.mPrayScMax = max;
						value = min;
						valueMax = max;
					break;
					case "6":
						highest.mPrayReduceCrit = min;
						value = min;
					break;
					case "7":
						highest.mPrayReduceCritPrec = min;
						value = min;
						isPercent = true;
					break;
				}
				
				bestProps.Add(new EquipProperty(name, value, valueMax, isPercent));
			}
			// Setting the level to mMaxPrayCount makes the cap item show as fully re-rolled.
			highest.mPrayLevel = highest.mMaxPrayCount;
			m_highestItem.SetItem(highest);
			// Current props are built before MSG_NEXT is sent, so the next-props reply for a new
			// item always comes after bestProps is filled.
			UpdateCurrentProps(m_selectedItem.Item);
			Msg_C_S_Pray_Equipt_Arrt_temp getNext = new Msg_C_S_Pray_Equipt_Arrt_temp();
			getNext.nPos = m_selectedItem.Item.mPosition;
			Global.SendLuaMsg(SYSTEM, MSG_NEXT, getNext);
		}
	}
	
	/// <summary>
	/// Entries whose min and max are both zero or less are skipped. The current value comes from
	/// the selected item's fields and the next value from the reply, with 0 as current for unknown
	/// codes. The save button is shown when the reply has any entry, even if every entry was
	/// skipped.
	/// </summary>
	private void OnNextPropsResp(Msg_S_C_Pray_Equipt_Arrt_Temp_Info info)
	{
		currentProps.Clear();
		nextProps.Clear();
		var item = m_selectedItem.Item;
		if (item != null)
		{
			for (int i = 0, count = info.sArrtTempInfo.Count; i < count; ++i)
			{
				var prop = info.sArrtTempInfo[i];
				int min = prop.nAttrMinValue;
				int max = prop.nAttrMaxValue;
				if (min > 0 || max > 0)
				{
					string name = GetPropertyName(prop.strAttrName);
					int? curValue = null;
					int? curValueMax = null;
					int? nextValue = null;
					int? nextValueMax = null;
					bool isPercent = false;

					switch (prop.strAttrName)
					{
					case "1":
						curValue = item.mPrayAc;
						curValueMax = item.mPrayAcMax;
						nextValue = min;
						nextValueMax = max;
						break;
					case "2":
						curValue = item.mPrayMac;
						curValueMax = item.mPrayMacMax;
						nextValue = min;
						nextValueMax = max;
						break;
					case "3":
						curValue = item.mPrayDc;
						curValueMax = item.mPrayDcMax;
						nextValue = min;
						nextValueMax = max;
						break;
					case "4":
						curValue = item.mPrayMc;
						curValueMax = item.mPrayMcMax;
						nextValue = min;
						nextValueMax = max;
						break;
					case "5":
						curValue = item.mPraySc;
						curValueMax = item.mPrayScMax;
						nextValue = min;
						nextValueMax = max;
						break;
					case "6":
						curValue = item.mPrayReduceCrit;
						nextValue = min;
						break;
					case "7":
						curValue = item.mPrayReduceCritPrec;
						nextValue = min;
						isPercent = true;
						break;
					default:
						curValue = 0;
						nextValue = min;
						nextValueMax = max;
						break;
					}
					
					EquipProperty curProp = new EquipProperty(name, curValue, curValueMax, isPercent);
					EquipProperty nextProp = new EquipProperty(name, nextValue, nextValueMax, isPercent);
					currentProps.Add(curProp);
					nextProps.Add(nextProp);
				}
			}
			
			if (info.sArrtTempInfo.Count > 0)
			{
				m_btn_saveProps.gameObject.SetActive(true);
			}
			m_propsBox.Set(currentProps, nextProps, true);
			CheckOutBestProp();
			if (m_smartDialog.gameObject.activeSelf)
			{
				m_smartDialog.SetProps(currentProps, nextProps);
			}
			// NeedAutoSave is consumed once: CheckAndSave runs and the flag is cleared, so a later
			// reply does not save again.
			if (m_smartDialog.NeedAutoSave)
			{
				m_smartDialog.CheckAndSave();
				m_smartDialog.NeedAutoSave = false;
			}
		}
	}
	
	/// <summary>
	/// The clicked item is compared with the previous selection before m_selectedItem.SetItem runs
	/// at the end, so that call must stay last. A different item clears the cap item and requests
	/// MSG_HIGHEST, which chains to MSG_NEXT. The same item only rebuilds current props and
	/// requests MSG_NEXT.
	/// </summary>
	protected override void OnItemClick (InterMsg.InterItem item)
	{
		base.OnItemClick(item);
		m_propsBox.Clear();
		currentProps.Clear();
		nextProps.Clear();
		m_btn_saveProps.gameObject.SetActive(false);
		if (m_selectedItem.Item == null || !item.Equals(m_selectedItem.Item))
		{
			m_highestItem.Clear();
			Msg_C_S_Pray_Equipt_Arrt_Max getHighest = new Msg_C_S_Pray_Equipt_Arrt_Max();
			getHighest.nPos = item.mPosition;
			Global.SendLuaMsg(SYSTEM, MSG_HIGHEST, getHighest);
		}
		else
		{
			UpdateCurrentProps(m_selectedItem.Item);
			Msg_C_S_Pray_Equipt_Arrt_temp getNext = new Msg_C_S_Pray_Equipt_Arrt_temp();
			getNext.nPos = item.mPosition;
			Global.SendLuaMsg(SYSTEM, MSG_NEXT, getNext);
		}
		m_selectedItem.SetItem(item);
	}
	
	/// <summary>
	/// currentProps is empty when the item has no rolled stats or the stat replies have not
	/// arrived, and the dialog is then refused. The material array is passed as id0, required0,
	/// id1, required1.
	/// </summary>
	private void OnSmartXiLianClick()
	{
		var item = m_selectedItem.Item;
		if (item != null)
		{
			// 等查询属性返回后显示
			if (currentProps.Count > 0)
			{
				if (PrayUtils.IsBest(currentProps, bestProps))
				{
					Global.Alert("洗炼属性已经达到上限");
				}
				else
				{
					m_smartDialog.gameObject.SetActive(true);
					m_smartDialog.Clear();
					m_smartDialog.SetItem(item);
					m_smartDialog.SetMate(new int[] { materialTypeIds[0], materialRequired[0], materialTypeIds[1], materialRequired[1] });
					m_smartDialog.SetBestProps(bestProps);
					m_smartDialog.SetProps(currentProps, nextProps);
				}
			}
			else
			{
				Global.Alert("必须有原始洗炼属性才能进行智能洗炼");
			}
		}
		else
		{
			Global.Alert("请放入要洗炼的装备");
		}
	}
	
	/// <summary>
	/// m_highestItem is set only by the highest-props reply, so re-rolling is refused until that
	/// reply arrives. With no material toggle checked, nothing is sent and no alert is shown.
	/// </summary>
	private void OnXiLianClick()
	{
		var current = m_selectedItem.Item;
		var highest = m_highestItem.Item;
		if (current != null && highest != null)
		{
			if (!CheckIsHighest(current, highest))
			{
				int selectType = SelectedMaterial;
				if (selectType != -1)
				{
					bool materialEnough = false;
					for (int i = 0; i < 2; ++i)
					{
						// Material counts as enough when any checked slot is marked enough. A
						// checked auto-buy toggle lets the request go out anyway, with bBuy set.
						materialEnough |= (m_materialSelect[i].value && m_materialItem[i].IsEnough);
					}
					if (materialEnough || m_autoBuyMaterial.value)
					{
						Msg_C_S_Pray_Equipt msg = new Msg_C_S_Pray_Equipt();
						msg.nPos = current.mPosition;
						msg.nType = selectType;
						msg.bBuy = m_autoBuyMaterial.value;
						Global.SendLuaMsg(SYSTEM, MSG_XILIAN, msg);
					}
					else
					{
						Global.Alert("材料不足");
					}
				}
			}
			else
			{
				Global.Alert("该装备洗炼属性已达上限");
			}
		}
		else
		{
			Global.Alert("请放入要洗炼的装备");
		}
	}
	
	private void OnSaveAttrsClick()
	{
		if (m_selectedItem.Item != null)
		{
			Msg_C_S_Pray_Equipt_Arrt_Save save = new Msg_C_S_Pray_Equipt_Arrt_Save();
			save.nPos = m_selectedItem.Item.mPosition;
			Global.SendLuaMsg(SYSTEM, MSG_SAVE, save);
		}
	}
	
	/// <summary>
	/// The auto-buy toggle is shown only while the first material is selected. It is reset to off
	/// on every toggle change, so a hidden toggle never carries true into bBuy.
	/// </summary>
	private void OnMaterialToggleChange()
	{
		m_autoBuyMaterial.gameObject.SetActive(SelectedMaterial == 1);
		m_autoBuyMaterial.Set(false);
	}
	
	/// <summary>
	/// Each stat is listed only when its value or max is above zero, in the order listed here
	/// rather than by code number. Because CheckOutBestProp matches by name, these literal names
	/// must equal the names in bestProps for the full mark to appear.
	/// </summary>
	private void UpdateCurrentProps(InterMsg.InterItem item)
	{
		currentProps.Clear();
		if (item.mPrayDc > 0 || item.mPrayDcMax > 0)
		{
			currentProps.Add(new EquipProperty("物理攻击", item.mPrayDc, item.mPrayDcMax));
		}
		if (item.mPrayMc > 0 || item.mPrayMcMax > 0)
		{
			currentProps.Add(new EquipProperty("魔法攻击", item.mPrayMc, item.mPrayMcMax));
		}
		if (item.mPraySc > 0 || item.mPrayScMax > 0)
		{
			currentProps.Add(new EquipProperty("道术攻击", item.mPraySc, item.mPrayScMax));
		}
		if (item.mPrayAc > 0 || item.mPrayAcMax > 0)
		{
			currentProps.Add(new EquipProperty("物理防御", item.mPrayAc, item.mPrayAcMax));
		}
		if (item.mPrayMac > 0 || item.mPrayMacMax > 0)
		{
			currentProps.Add(new EquipProperty("魔法防御", item.mPrayMac, item.mPrayMacMax));
		}
		if (item.mPrayReduceCrit > 0)
		{
			currentProps.Add(new EquipProperty("暴击抗性", item.mPrayReduceCrit, null));
		}
		if (item.mPrayReduceCritPrec > 0)
		{
			currentProps.Add(new EquipProperty("暴击免伤", item.mPrayReduceCritPrec, null, true));
		}
		m_propsBox.SetCurrent(currentProps);
		CheckOutBestProp();
		if (m_smartDialog.gameObject.activeSelf)
		{
			m_smartDialog.SetCurrentProps(currentProps);
		}
	}
	
	/// <summary>
	/// For each current row at or above the matching best entry, "(满)" is appended to the first
	/// label under that row's Value child. Rows with no same-named entry in bestProps are left
	/// unmarked.
	/// </summary>
	private void CheckOutBestProp()
	{
		for (int i = 0, count = m_propsBox.curPros.Count; i < count; i++)
		{
			var curProp = m_propsBox.curPros[i];
			var bestProp = EquipProperty.FindPropFromListByName(bestProps, curProp.name);
			if (bestProp != null && PrayUtils.IsBest(curProp, bestProp))
			{
				m_propsBox.curPropObjs[i].transform.Find("Value").GetComponentsInChildren<UILabel>()[0].text += "(满)";
            }
        }
	}

	protected override bool IsForgable(InterMsg.InterItem item)
	{
		return base.IsForgable(item);
	}
	
	/// <summary>
	/// Returns true only when every Max field and the two single-value fields of c are at least
	/// those of h. The min fields are not compared. With all fields equal, it returns true and
	/// re-rolling is refused.
	/// </summary>
	private static bool CheckIsHighest(InterMsg.InterItem c, InterMsg.InterItem h)
	{
		bool result = false;
		result = c.mPrayDcMax >= h.mPrayDcMax &&
			c.mPrayMcMax >= h.mPrayMcMax &&
				c.mPrayScMax >= h.mPrayScMax &&
				c.mPrayAcMax >= h.mPrayAcMax &&
				c.mPrayMacMax >= h.mPrayMacMax &&
				c.mPrayReduceCrit >= h.mPrayReduceCrit &&
				c.mPrayReduceCritPrec >= h.mPrayReduceCritPrec;
		return result;
	}
}

internal class PrayUtils
{
	/// <summary>
	/// Returns false as soon as a property is strictly below its same-named best entry. Properties
	/// with no best entry are ignored, so an empty props list returns true.
	/// </summary>
	public static bool IsBest(List<EquipProperty> props, List<EquipProperty> bestProps)
	{
		foreach (var item in props)
		{
			var bestProp = EquipProperty.FindPropFromListByName(bestProps, item.name);
			if (bestProp != null && item < bestProp)
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Uses EquipProperty's &gt;= operator on the pair.
	/// </summary>
	public static bool IsBest(EquipProperty prop, EquipProperty bestProp)
	{
		return prop >= bestProp;
	}
}
