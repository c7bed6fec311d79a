/*
 * Shows the player's VIP level, progress toward the next level, a scrollable column of level
 * buttons, and the selected level's description lines, award items and claim buttons. Data flows
 * as request and reply: Init, level clicks and claims send a level request (talk 100) through
 * Global.SendLuaMsg, and MsgRecive handles window 10025, talk 1 replies by storing the level state
 * and redrawing. Button and description rows are pooled in lists that only grow, and rows beyond
 * the current count are hidden rather than destroyed. CurSelectLevelIndex is the shared selection:
 * it indexes VIPBtns, goes into every claim request, and decides whether a reply redraws the list
 * and awards.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;

public class VIPSystemPanel : CustomBehavior
{
	public UILabel VIPLevel;

	public UILabel VIPLVUPTipLabel;

	public UILabel NextVipLevel;
	
	public GameObject NextVipLevelPartent;

	public UISprite VIPEXSlider;

	public UILabel VIPEXLabel;

	public Transform TipLabelTransform;
	/// <summary>
	/// Base position for the tip label; TitleInit recomputes from this value each time, so offsets
	/// never accumulate across replies.
	/// </summary>
	private Vector3 TipLabelTransformInitPostion = new Vector3(-32, 221, 0);

	public UIScrollView ScrollView_Btn_VIPLVs;

	public UISlider Slider_Btn_VIPLVs;

	public UIDragScrollView Drag_Btn_VIPLVs;

	public Transform Btn_VIPLVSPartent;

	public GameObject Btn_VIPLVIPrefab;

	public GameObject VIPLVDesPrefab;

	public Transform VIPLVDesPartent;
	private UIGrid Grid_VIPLVDes;

	public NormalItemStruct[] Awards;

	public UILabel Btn_AwardGetLabel;

	public UIButton Btn_AwardGetSprite;

	public GameObject Btn_AwardGetEffect;

	public GameObject Btn_AwardGetMark;

	public UILabel Btn_DoubleEXGetLabel;

	public UIButton Btn_DoubleEXGetSprite;

	public GameObject Btn_DoubleEXGetEffect;

	public GameObject Btn_DoubleEXGetMark;

	public UISlider Slider_AwardDess;

	public UIDragScrollView Drag_AwardDess;

	public UILabel AwardGetLevelTipLabel;

	public UILabel VipDesTipLabel;

	public GameObject All;

	private int MaxLV;
	private int CurLevel;
	private int ISAwardGet;

//0->不能领取		1->可以领取		2->已领取
	private int ISDoubleEXGet;

//1->可以领取		2->已领取
	private bool ISMaxLV;

	/// <summary>
	/// Child references of one instantiated level button, looked up once by child name in
	/// CretaeVIPItem.
	/// </summary>
	private struct VIPBtnStruct
	{
		public GameObject gameObject;
		public GameObject SelectedMark;
		public UILabel LvelLabel;
		public GameObject RedPoint;
	}

	private struct VIPDesStruct
	{
		public GameObject all;
		public UILabel VipDesLabel;
	}

	/// <summary>
	/// List index equals the VIP level, and each button object is named with that index so
	/// VIPSelectClick can parse it back.
	/// </summary>
	private List<VIPBtnStruct> VIPBtns = new List<VIPBtnStruct>();

	/// <summary>
	/// Lines of the server's strDepict split on '\n', one description row per entry.
	/// </summary>
	public string[] Awarddes;
	private List<VIPDesStruct> VIPDess = new List<VIPDesStruct>();

	private List<VipPackageMsg.sAwardItemInfo> AwardDatas = new List<VipPackageMsg.sAwardItemInfo>();

	/// <summary>
	/// Stays -1 until Init sets it to the character's current VIP level.
	/// </summary>
	private int CurSelectLevelIndex = -1;

	private int CurEX = 30;

	private int NextEX = 100;

	/// <summary>
	/// True until the first talk-1 reply is handled.
	/// </summary>
	private bool ISFrist = true;
	private const string SYSTEM = "Vip_System";

	void OnEnable()
	{
		MsgDispatch.AddListener((int)enUIEventID.VIP_RECIVE, MsgRecive);
		MsgDispatch.AddListener ((int)enUIEventID.C_ITEM_CLICK_TIP, AwardItemclick);
	}

	void OnDisable()
	{
		MsgDispatch.RemoveListener((int)enUIEventID.VIP_RECIVE, MsgRecive);
		MsgDispatch.RemoveListener ((int)enUIEventID.C_ITEM_CLICK_TIP, AwardItemclick);
	}

	/// <summary>
	/// Asks the server for one level's info (talk 100); the answer arrives later in MsgRecive.
	/// </summary>
	void NetMessage(int level)
	{
		VipPackageMsg.Msg_C_S_Vip_Info msg = new VipPackageMsg.Msg_C_S_Vip_Info();
		msg.nVipLevel = level;
		Global.SendLuaMsg(SYSTEM, 100, msg);
	}

	void AwardGetSend()
	{
		VipPackageMsg.Msg_C_S_Give_Award msg = new VipPackageMsg.Msg_C_S_Give_Award();
		// Claims for the selected level, then re-requests it so the reply carries the new award
		// status.
		msg.nVipLevel = CurSelectLevelIndex;
		Global.SendLuaMsg(SYSTEM, 101, msg);
		NetMessage(CurSelectLevelIndex);
	}

	/// <summary>
	/// Set once a reply is rendered; BtnPostionAdjustFinish then limits the scroll adjustment to a
	/// single run.
	/// </summary>
	bool CanAdjustBtnPostion = false;
	bool BtnPostionAdjustFinish = false;

	void MsgRecive(object param)
	{
		Dictionary<object,object> dic = param as Dictionary<object,object>;
		// These unboxing casts throw if the dictionary lacks a key or holds another type.
		int windowid = (int)dic["windowid"];
		int talkid = (int)dic["talkid"];
		System.IO.Stream ms = dic["msg"] as System.IO.Stream;

		if (windowid == 10025)
		{
			switch (talkid)
			{
			case 1:
			{
				VipPackageMsg.Msg_S_C_Vip_Info recive = Global.ProtoDeserialize<VipPackageMsg.Msg_S_C_Vip_Info>(ms);

				MaxLV = recive.nMaxLevel;
				CurLevel = recive.nNowVipLevel;
				CurEX = recive.nSumPay;
				NextEX = recive.nNextNeedPay;
				ISAwardGet = recive.nAwardStatus;
				Awarddes = recive.strDepict.Split('\n');
				ISDoubleEXGet = recive.nParam1;
				ISMaxLV = (CurLevel == MaxLV);
				if (ISFrist == true) 
				{
					ISFrist = false;
					// On the first reply only, if both the award and double EXP are already
					// claimed and the level is below the maximum, the panel jumps to the next
					// level and returns without drawing. The loading tip stays up until that reply
					// arrives. Example: character VIP 3, both statuses 2, MaxLV 10, so level 4 is
					// requested.
					if (recive.nAwardStatus == 2 && recive.nParam1 == 2 && !ISMaxLV)
					{
						CurLevel = Global.mInterClient.mMainCharacter.mVip + 1;
						CurSelectLevelIndex = CurLevel;
						NetMessage(CurLevel);
						
						return;
					}
				} 
				AwardDatas = recive.AwardItemList;
				CanAdjustBtnPostion = true;


				TitleInit();
				// The title updates from any reply, but the list and awards redraw only when the
				// reply is for the current selection, so a late reply for an earlier click does
				// not overwrite a newer one.
				if (CurSelectLevelIndex == recive.nReqVipLevel) 
				{
					VIPBtnLvelsInit ();
					CurSelectVIPDesInit();
				}
				Global.uiMsgReceive.HideLoadingTip();
				All.SetActive (true);
				break;
			}
			default:
			{
				break;
			}
			}
		}
	}

	public override void Init(object param)
	{
		Grid_VIPLVDes = VIPLVDesPartent.GetComponent<UIGrid>();

		CurLevel = Global.mInterClient.mMainCharacter.mVip;
		CurSelectLevelIndex = CurLevel;
		NetMessage(CurSelectLevelIndex);
		Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
	}
	void init()
	{
		TitleInit ();
		VIPBtnLvelsInit();
		CurSelectVIPDesInit();
	}

	void TitleInit()
	{
		VIPLevel.text = CurLevel.ToString();
		if (ISMaxLV) 
		{
			VIPLVUPTipLabel.text = "VIP已达最高等级";
			NextVipLevelPartent.SetActive(false);
			// At max level, the label is shifted right by half its width plus 22.
			TipLabelTransform.localPosition = new Vector3 (TipLabelTransformInitPostion.x + VIPLVUPTipLabel.width/2 + 22, TipLabelTransformInitPostion.y, TipLabelTransformInitPostion.z);
		} 
		else 
		{
			NextVipLevelPartent.SetActive(true);
			VIPLVUPTipLabel.text = "再充值[00ff00]" + (NextEX - CurEX) + "元宝[ffffff]可升级为";
			NextVipLevel.text = (CurLevel+1).ToString();
			// The offset widens from 6 to 8 once the next level number, CurLevel + 1, reaches 10.
			int off = CurLevel >= 9 ? 8:6;
			TipLabelTransform.localPosition = new Vector3 (TipLabelTransformInitPostion.x + VIPLVUPTipLabel.width/2f-NextVipLevel.width/2f + off, TipLabelTransformInitPostion.y, TipLabelTransformInitPostion.z);
		}

		// Float division, so 30/100 gives 0.3; paid amounts past the threshold would exceed 1 and
		// are clamped.
		float slider = (float)CurEX/(float)NextEX;
		slider = slider > 1f ? 1f : slider;
		VIPEXSlider.fillAmount = slider;
		VIPEXLabel.text = CurEX.ToString()+ "/" + NextEX.ToString();
	}

	void VIPBtnLvelsInit()
	{
		CretaeVIPItem();
		// Inclusive bound, so MaxLV + 1 buttons are shown (VIP0 to VIPMaxLV). Each button's red
		// point is registered under "VIP/VIPn", the same key OnDestroy cancels.
		for (int ii = 0; ii <= MaxLV; ii++) 
		{
			VIPBtns[ii].gameObject.SetActive(true);
			VIPBtns[ii].LvelLabel.text = "VIP" + ii;
			Global.uiMsgReceive.mNoticeSystem.Register("VIP/" + VIPBtns[ii].LvelLabel.text, VIPBtns[ii].RedPoint);
		}
		VIPItemHide();
		if (CanAdjustBtnPostion) 
		{
			// CurSelectLevelIndex must lie in 0..MaxLV here or the index throws.
			VIPBtns[CurSelectLevelIndex].SelectedMark.SetActive(true);

			if (!BtnPostionAdjustFinish)
			{
				CancelInvoke("VIPBtnAdjustPOstion");
				// Delayed by 0.06 s and invoked by name; CancelInvoke keeps repeated redraws from
				// stacking pending calls.
				Invoke("VIPBtnAdjustPOstion", 0.06f);
			}
		}
	}

	void VIPBtnAdjustPOstion()
	{
		Drag_Btn_VIPLVs.OnPress(true);
		Drag_Btn_VIPLVs.OnPress(false);
		// Rows are 73 units apart. Example: selected level 4 with MaxLV 10 gives (3*73+12)/(5*73)
		// = 231/365, about 0.63.
		Slider_Btn_VIPLVs.value = ((float)(CurSelectLevelIndex - 1) * 73 + 12) / ((float)(MaxLV - 5) * 73);
		BtnPostionAdjustFinish = true;
	}

	void CretaeVIPItem()
	{
		// Grows the pool up to MaxLV + 1 entries; an empty list with MaxLV 10 creates buttons 0 to
		// 10.
		if (MaxLV > VIPBtns.Count) 
		{
			for (int ii = VIPBtns.Count; ii <= MaxLV; ii++)
			{
				GameObject go = Instantiate(Btn_VIPLVIPrefab) as GameObject;
				go.name = ii.ToString();
				go.transform.SetParent(Btn_VIPLVSPartent);
				go.transform.localScale = Vector3.one;
				// Rows stack downward 73 units apart, the same spacing the scroll formula in
				// VIPBtnAdjustPOstion uses.
				go.transform.localPosition = new Vector3(0, -73 * ii, 0);
				
				VIPBtnStruct vipbtn = new VIPBtnStruct();
				vipbtn.gameObject = go;
				vipbtn.LvelLabel = go.transform.Find("VIPLVLabel").GetComponent<UILabel>();
				vipbtn.SelectedMark = go.transform.Find("Mark").gameObject;
				vipbtn.SelectedMark.SetActive(false);
				vipbtn.RedPoint = go.transform.Find("redpoint").gameObject;
				VIPBtns.Add(vipbtn);
				
				GameObject obj = go.transform.Find("Btn").gameObject;
				// The listener sits on the child "Btn", so VIPSelectClick reads the level from its
				// parent's name.
				UIEventListener.Get(obj).onClick = VIPSelectClick;
			}

			// New rows were added, so the drag area is pressed and released and the scroll reset
			// to the top.
			Drag_Btn_VIPLVs.OnPress(true);
			Drag_Btn_VIPLVs.OnPress(false);
			Slider_Btn_VIPLVs.value = 0f;
		}
	}

	void VIPItemHide()
	{
		for (int ii = MaxLV + 1; ii < VIPBtns.Count; ii++)
		{
			VIPBtns[ii].gameObject.SetActive(false);
		}
	}

	void CurSelectVIPDesInit()
	{
		VIPDesInit();
		AwardsInit();
	}

	void AwardsInit()
	{
		// Awards needs at least AwardDatas.Count slots. A bind flag of 1 shows Lock, whose state
		// AwardItemclick later passes to the item tip.
		for (int ii = 0; ii < AwardDatas.Count; ii++) 
		{
			Awards[ii].init(AwardDatas[ii].nItemId, AwardDatas[ii].nItemCount, null, true);
			Awards[ii].Lock.SetActive(AwardDatas[ii].nBindInfo == 1);
		}
		AwardHide();
		AwardGetLevelTipLabel.text = CurSelectLevelIndex.ToString();
		Btn_AwardGetInit();
	}

	void AwardHide()
	{
		for (int ii = AwardDatas.Count; ii < Awards.Length; ii++) 
		{
			Awards[ii].ItemActiveStatusUpdate(false);
		}
	}

	void VIPDesInit()
	{
		// With no description text, every pooled row is hidden.
		if (Awarddes == null) 
		{
			HideVipDes();
			return;
		}
		CreateVipDesItem();
		for (int ii = 0; ii < Awarddes.Length; ii++) 
		{
			VIPDess[ii].VipDesLabel.text = Awarddes[ii];
			VIPDess[ii].all.SetActive(true);
		}
		VipDesTipLabel.text = CurSelectLevelIndex.ToString();
		// Hides rows left over from a previously shown level that had more lines.
		HideVipDes();
		CancelInvoke("VipDesRcoverPostion");
		Invoke("VipDesRcoverPostion", 0.06f);
	}

	void CreateVipDesItem()
	{
		if (Awarddes == null)
		{
			return;
		}

		if (Awarddes.Length > VIPDess.Count)
		{
			for (int ii = VIPDess.Count; ii < Awarddes.Length; ii++)
			{
				GameObject go = Instantiate(VIPLVDesPrefab) as GameObject;
				go.name = ii.ToString();
				go.transform.SetParent(VIPLVDesPartent);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				
				VIPDesStruct vipdes = new VIPDesStruct();
				vipdes.all = go;
				vipdes.VipDesLabel = go.transform.Find("DesLabel").GetComponent<UILabel>();
				VIPDess.Add(vipdes);
			}
			Grid_VIPLVDes.enabled = true;
		}
	}

	void HideVipDes()
	{
		if (Awarddes == null) 
		{
			for (int ii = 0; ii < VIPDess.Count; ii++) 
			{
				VIPDess[ii].all.SetActive(false);
			}
			return;
		}
		for (int ii = Awarddes.Length; ii < VIPDess.Count; ii++) 
		{
			VIPDess[ii].all.SetActive(false);
		}
	}

	void VipDesRcoverPostion()
	{
		Drag_AwardDess.OnPress(true);
		Drag_AwardDess.OnPress(false);
		Slider_AwardDess.value = 0f;
	}

	void Btn_AwardGetInit()
	{
		// Status 1 shows the button with its effect, 0 shows it without the effect, and any other
		// value hides it and shows the claimed mark.
		if (ISAwardGet == 1) 
		{
			Btn_AwardGetSprite.normalSprite = "button_1";
			Btn_AwardGetLabel.text = "领取奖励";
			Btn_AwardGetSprite.gameObject.SetActive(true);
			Btn_AwardGetEffect.SetActive(true);
			Btn_AwardGetMark.SetActive(false);
		} 
		else if (ISAwardGet == 0) 
		{
			Btn_AwardGetSprite.normalSprite = "button_1";
			Btn_AwardGetLabel.text = "领取奖励";
			Btn_AwardGetSprite.gameObject.SetActive(true);
			Btn_AwardGetEffect.SetActive(false);
			Btn_AwardGetMark.SetActive(false);
		} 
		else 
		{
			Btn_AwardGetSprite.gameObject.SetActive(false);
			Btn_AwardGetEffect.SetActive(false);
			Btn_AwardGetMark.SetActive(true);
		}

		// For double EXP, 0 hides both the button and the claimed mark.
		if (ISDoubleEXGet == 0) 
		{
			Btn_DoubleEXGetSprite.gameObject.SetActive(false);
			Btn_DoubleEXGetMark.SetActive(false);
		} 
		else if (ISDoubleEXGet == 1) 
		{
			Btn_DoubleEXGetSprite.gameObject.SetActive(true);
			Btn_DoubleEXGetSprite.normalSprite = "button_1";
			Btn_DoubleEXGetLabel.text = "领取多倍经验";
			Btn_DoubleEXGetEffect.SetActive(true);
			Btn_DoubleEXGetMark.SetActive(false);
		} 
		else 
		{
			Btn_DoubleEXGetSprite.gameObject.SetActive(false);
			Btn_DoubleEXGetEffect.SetActive(false);
			Btn_DoubleEXGetMark.SetActive(true);
		}
	}

	public void BtnBuyClick()
	{
		Global.OpenCloseSound();
		// Closes any open instance before opening it with this message.
		UIManager.GetInstance().Close("afmenu");
		UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
	}

	public void BtnAwardGetClick()
	{
		// Status 1 claims; status 0 asks for a recharge instead; any other status does nothing.
		if (ISAwardGet == 1) 
		{
			Global.OpenCloseSound();
			AwardGetSend();
		} 
		else if (ISAwardGet == 0) 
		{
			Global.OpenCloseSound();
			ConfirmWindowParam cwp= new ConfirmWindowParam();
			cwp.text = "[fff59f] \n\n您当前vip等级不足，请前往充值";
			cwp.clickbutton = VipChongZhiResult;
			// The close side is labelled 充值, so VipChongZhiResult opens the recharge menu when the
			// result is false.
			cwp.closeTitle = "充值";
			cwp.enterTitle = "取消";
			cwp.needSelelctTipControl = false;
			cwp.selectKey = "VipChongzhiResult";

			MsgDispatch.SendMsg(ENUISYSTEMBUTTON.ENUISYSTEMBUTTON_CONFIRM, cwp, false);
		}
	}

	void VipChongZhiResult(bool result)
	{
		if (result == false) 
		{
			UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
		}
	}

	public void BtnDoubleExGetClick()
	{
		if (ISDoubleEXGet == 1) 
		{
			Global.OpenCloseSound();
			VipPackageMsg.Msg_C_S_Mult_Exp send = new VipPackageMsg.Msg_C_S_Mult_Exp();
			send.nVipLevel = CurSelectLevelIndex;
			Global.SendLuaMsg(SYSTEM, 102, send);
			NetMessage(CurSelectLevelIndex);
		}
	}
	
	public void VIPSelectClick(GameObject g)
	{
		Global.OpenCloseSound();
		// The button's parent carries the level index as its name, set in CretaeVIPItem.
		int levelIndex = int.Parse(g.transform.parent.name);
		if(CurSelectLevelIndex != levelIndex)
		{
			// Only a changed selection moves the mark and sends a request; the loading tip shown
			// here is hidden by MsgRecive.
			VIPBtns[CurSelectLevelIndex].SelectedMark.SetActive(false);
			CurSelectLevelIndex = levelIndex;
			VIPBtns[CurSelectLevelIndex].SelectedMark.SetActive(true);
			Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
			NetMessage(CurSelectLevelIndex);
		}
	}
	void AwardItemclick(object param)
	{
		Global.OpenCloseSound();
		// Unboxes the clicked award; the tip shows whether its lock is visible.
		NormalItemStruct awardItem = (NormalItemStruct)param;
		ItemTipPanel.Instance.Init(null, awardItem.id, string.Empty, true, true, -1, awardItem.Lock.activeInHierarchy);
	}

	void OnDestroy()
	{
		// Bounded by both MaxLV and the pool size, so keys are cancelled only for buttons that
		// exist.
		for (int ii = 0; ii <= MaxLV && ii < VIPBtns.Count; ii++) 
		{
			Global.uiMsgReceive.mNoticeSystem.Cancel("VIP/" + VIPBtns[ii].LvelLabel.text);
		}
	}
}
