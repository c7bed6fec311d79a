/*
 * Drives a panel where the player raises six numbered ancients level by level, drawing each one's
 * levels as holes joined by lines. OnBossPointInfoResp fills m_ancients from the server, picks the
 * start page and fills the point and exchange labels. Setting CurrentPageId redraws the page
 * through SetAcientInfo. Each ActiveResultResp raises the current ancient's logic level and queues
 * an AnimInfo, and PlayNextPromoteAnim and PlayingAnim play the queue one entry at a time while
 * page buttons are blocked. Attribute popups and the quick-buy shop are filled from later replies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boss;
using System.IO;
using System;
using InterMsg;

public class BossPointsUIPanel : MonoBehaviour
{
	public QuickBuyItem m_prefab_shopItem;

	/// <summary>
	/// Index 0 of this list and of m_holeBgs serves as the template that SetAncientLevel clones,
	/// and entry i of each list belongs to hole i.
	/// </summary>
	public List<UISprite> m_holeTrans = new List<UISprite>();
	/// <summary>
	/// m_holeLines[k] is drawn from hole k to hole k+1, so entry i-1 is the incoming line of hole
	/// i.
	/// </summary>
	public List<UISprite> m_holeLines = new List<UISprite>();
	public List<GameObject> m_holeBgs = new List<GameObject>();
	/// <summary>
	/// Keyed by ancient id minus one, and filled from the children of m_holePositionRoot in Init.
	/// </summary>
	private Dictionary<int, List<Vector3>> m_holePositions = new Dictionary<int, List<Vector3>>();
	/// <summary>
	/// Starts true, so exchange is refused until SetConsumePoints has received a positive cost.
	/// </summary>
	private bool isMax = true;
	private Dictionary<int, AncientInfo> m_ancients = new Dictionary<int, AncientInfo>();
	/// <summary>
	/// Holds promotions that are waiting to be animated, so several activations in a row play one
	/// after another.
	/// </summary>
	private Queue<AnimInfo> m_animQueue = new Queue<AnimInfo>();

	const string ImagePath = "BossAncientImage";
	const int ANCIENT_COUNT = 6;
	const int EXCHANGE_LV_REQUIRE = 101;

	public UITexture m_ancientImage;
	public UISprite m_spt_ancientName;
	public UILabel m_lbl_consumePoints;
	public UILabel m_lbl_currentPoints;
	public UILabel m_lbl_lvBefore;
	public UILabel m_lbl_lvAfter;
	public UILabel m_lbl_excGainPoints;
	public UISprite m_spt_excConsumeCurrency;
	public UILabel m_lbl_excConsume;
	public GameObject m_go_exchangeLvRequireTip;
	public UIButton m_btn_activate;
	public UIButton m_btn_exchangePoints;
	public UIEventTrigger m_btn_help;
	public UIButton m_btn_pre;
	public UIButton m_btn_next;
	public UIEventTrigger m_btn_properties;
	public UIButton m_btn_maskClose;
	public GameObject m_go_propertiesBox;
	public UILabel m_lbl_propertiesLabel;
	public AttributeBox m_attrBox;
	public Transform m_holePositionRoot;
	public Transform m_holeTransRoot;
	public Transform m_guickBuyItemRoot;
	public UIGrid m_guickBuyGrid;

	private bool isPlayingPromoteAnim ;
	private int m_currentPageId;
	/// <summary>
	/// Assigning a page that differs from the stored one clamps it to 1..6, hides the previous
	/// button on page 1 and the next button on EndShowPageId, then redraws that page.
	/// </summary>
	int CurrentPageId
	{
		get
		{
			return m_currentPageId;
		}
		set
		{
			if (m_currentPageId != value)
			{
				m_currentPageId = Mathf.Clamp(value, 1, ANCIENT_COUNT);

				m_btn_pre.GetComponent<BoxCollider>().enabled = !(m_currentPageId == 1);
				m_btn_pre.GetComponentInChildren<UISprite>().enabled = !(m_currentPageId == 1);
				
				m_btn_next.GetComponent<BoxCollider>().enabled = !(m_currentPageId == EndShowPageId);
				m_btn_next.GetComponentInChildren<UISprite>().enabled = !(m_currentPageId == EndShowPageId);

				SetAcientInfo(m_currentPageId);
			}

		}
	}
	int startShowPage;
	/// <summary>
	/// The player may browse one page past startShowPage. For example startShowPage 4 gives 5, and
	/// 6 or more gives 6.
	/// </summary>
	int	EndShowPageId
	{
		get
		{
			int id = Mathf.Clamp(startShowPage + 1, 1, ANCIENT_COUNT);
			return id;
		}
	}

	AncientInfo m_current;
	int m_shopType;
	bool m_isShopInit = false;
	/// <summary>
	/// -1 means no popup is open, 0 means the total properties box and 1 means a node attribute
	/// box. OnAttributeResp reads it to route the reply.
	/// </summary>
	int m_attributeBoxType = -1;
	/// <summary>
	/// Level node number, counted from 1, of the node being inspected. 0 means none.
	/// </summary>
	int m_attributeBoxNodeId = 0;
	int m_currentPoints = 0;
	int m_consumePoints = 0;

	/// <summary>
	/// The quick-buy listener is registered only while the panel is active.
	/// </summary>
	void OnEnable()
	{
		MsgDispatch.AddListener((int)Message.MsgID.ShowCommonLuaWnd_ID, CommonLuaMsg);
	}
	void OnDisable()
	{
		MsgDispatch.RemoveListener((int)Message.MsgID.ShowCommonLuaWnd_ID, CommonLuaMsg);
	}

	/// <summary>
	/// Must run once before any data arrives. A second call throws, because Dictionary.Add rejects
	/// keys that already exist.
	/// </summary>
	public void Init()
	{
		//store the positions of holes
		for (int ancient = 0, ancientCount = m_holePositionRoot.childCount; ancient < ancientCount; ++ ancient)
		{
			m_holePositions.Add(ancient, new List<Vector3>());
			Transform tran = m_holePositionRoot.GetChild(ancient);
			for (int idx = 0, count = tran.childCount; idx < count; ++ idx)
			{
				Transform child = tran.GetChild(idx);
				m_holePositions[ancient].Add(child.localPosition);
			}
		}

		m_btn_activate.onClick.Add(new EventDelegate(OnActivateClick));
		m_btn_activate.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_exchangePoints.onClick.Add(new EventDelegate(OnExchangeClick));
        m_btn_exchangePoints.onPress.Add(new EventDelegate(Global.OpenCloseSound)); 
		m_btn_properties.onPress.Add(new EventDelegate(OnPropertyPress));
		m_btn_properties.onPress.Add(new EventDelegate(Global.OpenCloseSound));
		m_btn_properties.onRelease.Add(new EventDelegate(OnPropertyRelease));
		m_btn_help.onPress.Add(new EventDelegate(OnHelpPress));
		m_btn_help.onPress.Add(new EventDelegate(Global.OpenCloseSound));
		m_btn_help.onRelease.Add(new EventDelegate(OnHelpRelease));

		// Only the template background is wired here. Clones made in SetAncientLevel get their
		// list index as ID.
		m_holeBgs[0].GetComponent<BossEventTrigger>().ID = 0;
		m_holeBgs[0].GetComponent<BossEventTrigger>().onPress = OnAttrNodePress;
		m_holeBgs[0].GetComponent<BossEventTrigger>().onRelease = OnAttrNodeRelease;

		m_btn_pre.onClick.Add(new EventDelegate(OnPreClick));
		m_btn_pre.onPress.Add(new EventDelegate(Global.OpenCloseSound));
		m_btn_next.onClick.Add(new EventDelegate(OnNextClick));
		m_btn_next.onPress.Add(new EventDelegate(Global.OpenCloseSound));
	}

	public void Show()
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	public void Close()
	{
		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}

		// Forces a mismatch so the next CurrentPageId assignment always redraws, even when the
		// same page is shown again.
		m_currentPageId = -1;
	}

	/// <summary>
	/// Adds one QuickBuyItem per listed good under the grid root, then lays the grid out again.
	/// </summary>
	void SetShopData(Shop.Msg_S_C_Shop_Send_Item info)
	{
		for (int i = 0, imax = info.itemList.Count; i < imax; ++i)
		{
			Shop.sShopItemInfo goodsInfo = info.itemList[i];
			QuickBuyItem item =  GameObject.Instantiate(m_prefab_shopItem) as QuickBuyItem;
			item.transform.SetParent(m_guickBuyItemRoot);
			item.transform.localScale = Vector3.one;
			item.SetParam(goodsInfo.nItemID, goodsInfo.nID, goodsInfo.nPrice, goodsInfo.nCostID,
                goodsInfo.nIsUse == 1, false, "boss_point_quick_buy");
		}

		m_guickBuyGrid.Reposition();
	}

	void SetNodeAttr(Transform refer)
	{
		
	}

	void OnHelpPress()
	{
		// Shown while the help button is held, and OnHelpRelease closes it.
		PubHelp.Instance.ShowHelp("积分说明：", "1、击杀Boss可获得积分\n2、累计签到可获得积分\n3、100级后降级可获得海量积分", 99, "Default", 792, 412);
	}

	void OnHelpRelease()
	{
		PubHelp.Instance.Close();
	}

	void OnActivateClick()
	{
		Global.SendLuaMsg<string>("Boss", 110, string.Empty);
	}

	void OnExchangeClick()
	{
		if (isMax)
		{
            Global.Alert("神兽已满级，无法兑换");
        }
		else
		{
			Global.SendLuaMsg<string>("Boss", 108, string.Empty);
		}
	}

	void OnPropertyPress()
	{
		m_attributeBoxType = 0;
		Global.SendLuaMsg<string>("Boss", 109, string.Empty);

	}

	void OnPropertyRelease()
	{
		m_attributeBoxType = -1;
		m_go_propertiesBox.gameObject.SetActive(false);
	}

	/// <summary>
	/// The id is the index in m_holeBgs, and the request sends it counted from 1 together with the
	/// shown page. The box type is set so the reply opens the node box.
	/// </summary>
	void OnAttrNodePress(int id)
	{
		m_attrBox.AdjustPosition(m_holeBgs[id].transform);
		m_attributeBoxNodeId = id + 1;

		Boss.Msg_C_S_Request_Attri info = new Msg_C_S_Request_Attri();
		info.nClassId = CurrentPageId;
		info.nMinId = m_attributeBoxNodeId;
		Global.SendLuaMsg<Msg_C_S_Request_Attri>("Boss", 112, info);

		m_attributeBoxType = 1;
	}

	void OnAttrNodeRelease(int id)
	{
		m_attributeBoxType = -1;
		m_attributeBoxNodeId = 0;
		m_attrBox.gameObject.SetActive(false);
	}

	void OnPreClick()
	{
		if (!isPlayingPromoteAnim)
		{
			CurrentPageId--;
		}
	}

	void OnNextClick()
	{
		if (!isPlayingPromoteAnim)
		{
			CurrentPageId++;
		}
	}

	/// <summary>
	/// Pages missing from m_ancients, for example before the first server reply, leave the display
	/// as it is.
	/// </summary>
	void SetAcientInfo(int id)
	{
		if (m_ancients.ContainsKey(id))
		{
			SetAncientLevel(id, m_ancients[id].uiLv, m_ancients[id].maxLevel);

			SetImage(id);

			SetName(id);
		}
	}

	/// <summary>
	/// Draws uiLv of max holes on page id. Holes below lv are lit and their incoming lines filled,
	/// and the first unlit hole pulses only on startShowPage. Holes at or beyond max are hidden.
	/// </summary>
	void SetAncientLevel(int id, int lv, int max)
	{
		if (!m_holePositions.ContainsKey(id - 1))
		{
			Debug.LogError("No position, id = " + id);
		}


		int holeCount = m_holeTrans.Count;
		// Grows the hole, background and line lists up to max by cloning the index-0 templates. A
		// line is added only once there are three or more holes.
		int addCount = max - holeCount;
		for (int i = 0; i < addCount; ++i)
		{
			UISprite hole = GameObject.Instantiate(m_holeTrans[0]) as UISprite;
			hole.transform.SetParent(m_holeTransRoot);
			hole.transform.localScale = Vector3.one;
			m_holeTrans.Add(hole);

			GameObject bg = GameObject.Instantiate(m_holeBgs[0]) as GameObject;
			bg.transform.SetParent(m_holeTransRoot);
			bg.transform.localScale = Vector3.one;
			bg.GetComponent<BossEventTrigger>().ID = m_holeBgs.Count;
			bg.GetComponent<BossEventTrigger>().onPress = OnAttrNodePress;
			bg.GetComponent<BossEventTrigger>().onRelease = OnAttrNodeRelease;
			m_holeBgs.Add(bg);

			if (m_holeTrans.Count > 2)
			{
				UISprite line = GameObject.Instantiate(m_holeLines[0]) as UISprite;
				line.transform.SetParent(m_holeTransRoot);
				line.transform.localScale = Vector3.one;
				m_holeLines.Add(line);
			}	
		}

		holeCount = m_holeTrans.Count;
		for (int i = 0; i < holeCount; ++i)
		{
			UISprite selfHole = m_holeTrans[i];
			GameObject bg = m_holeBgs[i];
			UISprite previousHole = null;

			if ( i > 0)
			{
				previousHole = m_holeLines[i - 1];
			}
				
			if (i < max)
			{
				selfHole.gameObject.SetActive(true);
				bg.SetActive(true);

				if (i < lv)
				{
					SetHoleState(selfHole, 2);
				}
				else if (i == lv && startShowPage == id)
				{
					SetHoleState(selfHole, 1);
				}
				else
				{
					SetHoleState(selfHole, 0);
				}

				// Holes past the stored layout keep their previous position.
				if (i < m_holePositions[id - 1].Count)
				{
					selfHole.transform.localPosition = m_holePositions[id - 1][i];
					bg.transform.localPosition = m_holePositions[id - 1][i];
				}

				if (i < lv)
				{
					if (previousHole != null)
					{
						UISprite lineBg = previousHole.transform.Find("Bg").GetComponent<UISprite>();

						previousHole.gameObject.SetActive(true);
						previousHole.fillAmount = 1;
						// The line starts at the previous hole, stretches the distance to this
						// hole and is turned to point between them. Atan2 gives the angle of the
						// vector back to the previous hole, and the extra 90 degrees lines up the
						// sprite's height axis.
						previousHole.transform.localPosition = m_holeTrans[i - 1].transform.localPosition;

						previousHole.height = (int)Vector3.Distance(selfHole.transform.localPosition, m_holeTrans[i - 1].transform.localPosition);
						lineBg.height = previousHole.height;

						float angle = Mathf.Atan2(m_holeTrans[i - 1].transform.localPosition.y - selfHole.transform.localPosition.y,
							m_holeTrans[i - 1].transform.localPosition.x - selfHole.transform.localPosition.x) * 180 / Mathf.PI;
						previousHole.transform.localRotation = Quaternion.Euler(0, 0, angle + 90);
					}
				}
				else
				{
					if (previousHole != null)
					{
						UISprite lineBg = previousHole.transform.Find("Bg").GetComponent<UISprite>();

						previousHole.gameObject.SetActive(true);
						// An unreached link is drawn empty, so PlayingAnim can fill it later.
						previousHole.fillAmount = 0;
						previousHole.transform.localPosition = m_holeTrans[i - 1].transform.localPosition;

						previousHole.height = (int)Vector3.Distance(selfHole.transform.localPosition, m_holeTrans[i - 1].transform.localPosition);
						lineBg.height = previousHole.height;

						float angle = Mathf.Atan2(m_holeTrans[i - 1].transform.localPosition.y - selfHole.transform.localPosition.y,
							m_holeTrans[i - 1].transform.localPosition.x - selfHole.transform.localPosition.x) * 180 / Mathf.PI;
						previousHole.transform.localRotation = Quaternion.Euler(0, 0, angle + 90);
					}
				}
			}
			else
			{
				selfHole.gameObject.SetActive(false);
				bg.SetActive(false);
				if (previousHole != null)
				{
					previousHole.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 0 hides the hole. 1 shows the pulsing next-level marker and restarts its tweens. 2 shows the
	/// lit frame animation, stops the tweens and resets the colour that the alpha tween may have
	/// faded.
	/// </summary>
	void SetHoleState(UISprite hole, int state)
	{
		UISpriteAnimation an = hole.GetComponent<UISpriteAnimation>();
		TweenRotation ro = hole.GetComponent<TweenRotation>();
		TweenAlpha al = hole.GetComponent<TweenAlpha>();

		switch (state)
		{
			case 0:
				hole.enabled = false;
				break;
			case 1:
				hole.enabled = true;
				an.enabled = false;

				hole.spriteName = "lv_next_green";
                
				ro.ResetToBeginning();
				ro.PlayForward();
				al.ResetToBeginning();
				al.PlayForward();
				break;
			case 2:
				hole.enabled = true;
				an.enabled = true;
				ro.enabled = false;
				al.enabled = false;
				hole.color = Color.white;
				hole.spriteName = "dimyuan2_01";
				an.namePrefix = "dimyuan2_";
				break;
		}
	}


	/// <summary>
	/// Builds a new masked material each call, around the texture named by the ancient id.
	/// </summary>
	void SetImage(int id)
	{
		Shader shader = null;
		shader = Resources.Load("Shader/Unlit - Transparent Masked", typeof(Shader)) as Shader;
		Texture texture = Global.TextAssetToTexture(ImagePath + "/boss_ancient_" + id);
		Material material = new Material(shader);
		material.SetTexture("_MainTex", texture);
		m_ancientImage.material = material;
	}

	void SetName(int id)
	{
		m_spt_ancientName.spriteName = "icon_bossname_" + id;
	}

	/// <summary>
	/// A cost of zero or less counts as max level. The current-points label turns red when the cost
	/// exceeds the points held and green otherwise, and at max it turns white and the cost label is
	/// hidden.
	/// </summary>
	void SetConsumePoints(int num)
	{
		isMax = num <= 0;
		m_consumePoints = num;
		m_lbl_currentPoints.color = m_consumePoints > m_currentPoints ? new Color(1.0f, 0.0f, 0.0f) : new Color(0.0f, 1.0f, 0.0f);
		m_lbl_consumePoints.text = num.ToString();
		if (isMax)
		{
			m_lbl_currentPoints.color = Color.white;
			m_btn_activate.transform.Find("Bg").GetComponent<UISprite>().spriteName = "button_3";
			m_btn_activate.transform.Find("Text").GetComponent<UILabel>().text = "已满级";

			m_lbl_consumePoints.gameObject.SetActive(false);
		}
		else
		{
			m_btn_activate.transform.Find("Bg").GetComponent<UISprite>().spriteName = "button_1";
			m_btn_activate.transform.Find("Text").GetComponent<UILabel>().text = "激  活";

			m_lbl_consumePoints.gameObject.SetActive(true);

		}
	}

	/// <summary>
	/// Recolours with the same rule as SetConsumePoints, using the last cost stored.
	/// </summary>
	void SetCurrentPoints(int num)
	{
		m_currentPoints = num;
		m_lbl_currentPoints.color = m_consumePoints > m_currentPoints ? new Color(1.0f,0.0f,0.0f) : new Color(0.0f, 1.0f, 0.0f);
		m_lbl_currentPoints.text = num.ToString();
	}

	/// <summary>
	/// Below 101 the tip is shown and the level is unchanged. Otherwise exchange costs one level,
	/// for example 120 becomes 119.
	/// </summary>
	void SetExchangeLevel(int before)
	{
		m_go_exchangeLvRequireTip.SetActive(before < EXCHANGE_LV_REQUIRE);

		int after = before < EXCHANGE_LV_REQUIRE ? before : before - 1;
		m_lbl_lvBefore.text = before.ToString();
		m_lbl_lvAfter.text = after.ToString();
	}

	void SetConsumeCoin(int currencyId, int num, int gain)
	{
		m_spt_excConsumeCurrency.spriteName = Global.GetCurrencyIcon(currencyId);
		// A positive amount is shown with a unit suffix, and zero or less as a plain 0.
		m_lbl_excConsume.text = num > 0 ? num.ToString() + "万" : "0";
		m_lbl_excGainPoints.text = gain.ToString();
	}

	/// <summary>
	/// Joins the lines with newlines, with none after the last. An empty list leaves the label
	/// empty.
	/// </summary>
	void SetProperties(List<string> props)
	{
		m_lbl_propertiesLabel.text = string.Empty;
		for (int i = 0; i < props.Count; ++ i)
		{
			m_lbl_propertiesLabel.text += props[i];
			if (i < props.Count - 1)
			{
				m_lbl_propertiesLabel.text += "\n";
			}
		}
	}
	
	/// <summary>
	/// Handles only quick-item window messages with talk id 1. A shop list whose type matches
	/// m_shopType is added and stops further shop requests. Deserialisation errors are logged and
	/// dropped.
	/// </summary>
	void CommonLuaMsg(System.Object param)
	{
		Dictionary<object, object> objs = (Dictionary<object, object>)param;
		int windowId = (int)objs["windowid"];
		int talkId = (int)objs["talkid"];
		Stream stream = (Stream)objs["msg"];

		if (windowId != (int)InterfaceMgr.WNDID.WND_ID_QUICK_ITEM)
		{
			return;
		}
		if (stream == null)
		{
			return;
		}
		try
		{
			switch (talkId)
			{
				case 1:
					{
						Shop.Msg_S_C_Shop_Send_Item msg = Global.ProtoDeserialize<Shop.Msg_S_C_Shop_Send_Item>(stream);
						if (msg != null)
						{
							if (msg.nType == m_shopType)
							{
								SetShopData(msg);
								m_isShopInit = true;
							}
						}
					}
					break;
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}

	}

	/// <summary>
	/// Ancients below nClassId are full at 12 and the one equal to it takes nMinId and becomes
	/// m_current. Later ones start at 0, and only the next one is marked active.
	/// </summary>
	public void OnBossPointInfoResp(Boss.Msg_S_C_Open_Boss_Grade info)
	{
		int hasPromote = info.nClassId; //当前拥有目标的id
		int hasPromoteLevel = info.nMinId; //当前目标拥有等级
		m_shopType = info.nShopType;

		m_ancients.Clear();

		for (int i = 0; i < ANCIENT_COUNT; ++i)
		{
			int ancientId = i + 1;
			AncientInfo ancient;
			if (ancientId < hasPromote)
			{
				ancient = new AncientInfo(ancientId, 12 , 12 , false, true);
			}
			else if (ancientId == hasPromote)
			{
				ancient = new AncientInfo(ancientId, hasPromoteLevel, hasPromoteLevel, true, false);
				m_current = ancient;
			}
			else 
			{
				ancient = new AncientInfo(ancientId, 0, 0 , false, ancientId == hasPromote + 1);
			}
			m_ancients.Add(ancientId, ancient);
		}

		// For example class 3 at level 5 starts on page 3, and class 3 at level 12 starts on page
		// 4. A result of 7 is clamped to 6 by the page setter.
		if (hasPromote <= 0)
		{
			startShowPage = 1;
		}
		else if (hasPromoteLevel == 12)
		{
			startShowPage = hasPromote + 1;
		}
		else
		{
			startShowPage = hasPromote;
		}
		CurrentPageId = startShowPage;

		SetExchangeLevel(info.nLevel);
		SetConsumeCoin(19007, info.nNeedGold, info.nCanGetGrade);
		SetCurrentPoints(info.nHaveGrade);
		// Runs after SetCurrentPoints, so at max level the white colour set here is the one that
		// stays.
		SetConsumePoints(info.nNeedGrade);

		// The shop list is requested only until a matching reply has arrived in CommonLuaMsg.
		if (!m_isShopInit)
		{
			Shop.Msg_C_S_Shop_Notify_Item msg = new Shop.Msg_C_S_Shop_Notify_Item();
			msg.nType = m_shopType;

			Global.SendLuaMsg<Shop.Msg_C_S_Shop_Notify_Item>("Shop", 100, msg);
		}
	}

	List<AttributeBox.Attribute> nodeAttrs = new List<AttributeBox.Attribute>();
	/// <summary>
	/// Replies are matched to the popup through m_attributeBoxType. If the button was released
	/// before the reply came, the type is -1 and the reply is ignored.
	/// </summary>
	public void OnAttributeResp(Boss.Msg_S_C_Sum_Attri info)
	{
		if (m_attributeBoxType == 0)
		{
			List<string> props = new List<string>();
			props.Add(string.Format("生命值：[00ff00]{0}[-]", info.nLive));
			props.Add(string.Format("攻击力：[00ff00]{0}-{1}[-]", info.nMinAttack, info.nMaxAttack));
			props.Add(string.Format("物　防：[00ff00]{0}-{1}[-]", info.nMinDefense, info.nMaxDefense));
			props.Add(string.Format("魔　防：[00ff00]{0}-{1}[-]", info.nMinmDefense, info.nMaxmDefense));
			SetProperties(props);
			m_go_propertiesBox.gameObject.SetActive(true);
		}
		else if (m_attributeBoxType == 1)
		{
			nodeAttrs.Clear();
			// The node box lists only stats that have a positive value.
			if (info.nLive > 0)	nodeAttrs.Add(new AttributeBox.Attribute("生命值", info.nLive.ToString()));
			if (info.nMinAttack > 0 || info.nMaxAttack > 0)
				nodeAttrs.Add(new AttributeBox.Attribute("攻击力", info.nMinAttack+"-"+info.nMaxAttack));
			if (info.nMinDefense > 0 || info.nMaxDefense > 0)
				nodeAttrs.Add(new AttributeBox.Attribute("物　防", info.nMinDefense + "-" + info.nMaxDefense));
			if (info.nMinmDefense > 0 || info.nMaxmDefense > 0)
				nodeAttrs.Add(new AttributeBox.Attribute("魔　防", info.nMinmDefense + "-" + info.nMaxmDefense));

			// A node counts as unlocked when the current ancient is past this page, or is on this
			// page at a level of at least the node number. For example current id 2 at level 5
			// unlocks nodes 1 to 5 on page 2.
			bool isUnlockedNode = m_current != null && (m_current.id > CurrentPageId ||
				(m_current.id == CurrentPageId && m_current.lv >= m_attributeBoxNodeId));

			string name = GetNodeName(CurrentPageId, m_attributeBoxNodeId);

			m_attrBox.SetAttributes(name, nodeAttrs, isUnlockedNode);
			m_attrBox.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The logic level is raised here at once, while uiLv catches up only as each queued animation
	/// ends.
	/// </summary>
	public void ActiveResultResp(Boss.Msg_S_C_Success info)
	{
		SetConsumePoints(info.nNeedBossGrade);
		SetCurrentPoints(info.nHaveBossGrade);

		if (m_current == null)
		{
			m_current = m_ancients[1];
		}

		// A full ancient hands promotion to the next id, while the last ancient stays current.
		if (m_current.lv >= m_current.maxLevel)
		{
			int id = m_current.id + 1;
			if (m_ancients.ContainsKey(id))
			{
				m_current = m_ancients[id];
			}
		}

		int type = m_current.Promote();
		AnimInfo anim = new AnimInfo( m_current.id , m_current.lv );
		m_animQueue.Enqueue(anim);
		if (!isPlayingPromoteAnim)
		{
			PlayNextPromoteAnim();
		}
	}

	void PlayNextPromoteAnim()
	{
		if (m_animQueue.Count > 0)
		{
			UISprite line = null, next = null, non = null;
			AnimInfo anim = m_animQueue.Dequeue();
			
			switch (anim.type)
			{
				case 0: break;
				case 1:
					line = m_holeLines[anim.next - 2];
					next = m_holeTrans[anim.next - 1];
					non = m_holeTrans[anim.next];
					break;
				case 2:
					line = m_holeLines[anim.next - 2];
					next = m_holeTrans[anim.next - 1];
					non = m_holeTrans[0];
					break;
				case 3:
					next = m_holeTrans[anim.next - 1];
					non = m_holeTrans[anim.next];
					break;
			}

			// The flag is set before the page changes so that previous and next clicks stay
			// blocked during playback. The redraw uses uiLv, which does not yet count this
			// promotion.
			isPlayingPromoteAnim = true;
			CurrentPageId = anim.id;	//id of the ancient
			StartCoroutine(PlayingAnim(line, next, non, anim.id, anim.type, 0.5f));
		}
		else
		{
			isPlayingPromoteAnim = false;

			// When the queue is empty the flag is cleared and Boss message 107 is sent.
			Global.SendLuaMsg<string>("Boss", 107, string.Empty);
		}
	}

	/// <summary>
	/// Fills the line over time seconds, one step per frame, then sets hole states and advances
	/// uiLv. Type 3 has no line to fill. It ends by calling PlayNextPromoteAnim, which chains the
	/// queue.
	/// </summary>
	IEnumerator PlayingAnim(UISprite line, UISprite next, UISprite non, int id, int type, float time)
	{
		float value = 0;
		if (type != 3)
		{
			while (true)
			{
				if (value >= 1)
				{
					break;
				}
				line.fillAmount = value;
				value += Time.deltaTime / time;
				yield return null;
			}
		}

		if (next != null)
		{
			SetHoleState(next, 2);
		}

		if (non != null)
		{
			SetHoleState(non, 1);
		}

		if (type == 2)
		{
			// A finished ancient moves the start page forward, which lets the next page be browsed
			// and moves the pulsing marker there.
			startShowPage++;
		}

		if (m_ancients.ContainsKey(id))
		{
			m_ancients[id].uiLv++;
		}

		PlayNextPromoteAnim();
	}

	/// <summary>
	/// lv is the logic level and uiLv is the level drawn on screen. Both run from 0 to 12.
	/// </summary>
	private class AncientInfo
	{
		public int id ;
		public int lv ;
		public int uiLv ;
		public bool isCur;
		public bool isActive;

		public const int MAX_ANCIENT_LEVEL = 12;
		public int maxLevel = MAX_ANCIENT_LEVEL;

		public AncientInfo(int id, int lv , int uiLv , bool isCur, bool isActive)
		{
			this.uiLv = uiLv;
			this.id = id;
			this.lv = lv;
			this.isCur = isCur;
			this.isActive = isActive;
		}

		/// <summary>
		/// At 12 it returns 0 and changes nothing. Otherwise it adds one and returns 2 on reaching
		/// 12, 3 on reaching 1 and 1 for any other level.
		/// </summary>
		public int Promote()
		{
			if (lv == MAX_ANCIENT_LEVEL)
				return 0;

			lv = Mathf.Clamp(lv += 1, 0, maxLevel);

			if (lv == MAX_ANCIENT_LEVEL)	//promoted this ancient
			{
				return 2;
			}
			else if (lv == 1)	//next ancient is buttom lighted
			{
				return 3;
			}
			else
			{
				return 1;
			}
			
		}

		
	}

	private class AnimInfo
	{
		/// <summary>
		/// Sorts the new level the same way as Promote, so only types 1 to 3 are produced: 12 or
		/// more gives 2, 1 gives 3 and the rest give 1.
		/// </summary>
		public AnimInfo(int id, int next)
		{
			this.id = id;
			this.next = next;
			if (next >= 12)	//next is the max
			{ 
				type = 2;
			}
			else if (next == 1)
			{
				type = 3;
			}
			else
			{
				type = 1;
			}
		}

		public int type { get; protected set; }
		public int next { get; protected set; }
		public int id { get; protected set; }
	}

	/// <summary>
	/// Ids 1 to 6 give a fixed name followed by the node number in brackets, for example id 2 and
	/// node 3 give 白虎[3]. Any other id gives an empty string.
	/// </summary>
	public static string GetNodeName(int id, int node)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
		switch (id)
		{
			case 1 :
                return sb.AppendFormat("青龙[{0}]", node).ToString();
			case 2 :
				return sb.AppendFormat("白虎[{0}]", node).ToString();
			case 3 :
				return sb.AppendFormat("朱雀[{0}]", node).ToString();
			case 4 :
				return sb.AppendFormat("玄武[{0}]", node).ToString();
			case 5 :
				return sb.AppendFormat("麒麟[{0}]", node).ToString();
			case 6 :
				return sb.AppendFormat("腾蛇[{0}]", node).ToString();
			default:
				return string.Empty;
		}
	}
}
