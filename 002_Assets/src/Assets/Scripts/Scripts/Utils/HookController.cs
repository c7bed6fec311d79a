/*
 * Runs automatic fighting frame by frame on the controlled object DisplayMap.mTarget. Update
 * counts skill cooldowns down and, while an auto-fight state or one-shot attack is active,
 * searches for monsters every half second. When a target object exists, it also picks up items,
 * casts job-specific skills, drinks HP/MP potions and keeps the hook button in step with the
 * state. Most coordination goes through DisplayMap static flags such as mAutoFightState,
 * mStartFindTarget and mIsOutHookPoint. Hook and BeginHook defer StartAutoFight by 0.5 s, and
 * StartAutoFight sets state 1 and records the hook point that FindMonster later walks back to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HookController : MonoBehaviour
{
	public UISprite mHookButtonSP;

	public GameObject mHookingEffect;

	[HideInInspector]
	public int mRandomProHPHighTick;

	[HideInInspector]
	public int mEscapeProHPHighTick;

	[HideInInspector]
	public uint mNowTime;

	/// <summary>
	/// Buff flags for skills 106 and 107, seeded false in Awake. Tick100 and AutoUseSkillAnyTime
	/// read them with the indexer, so both keys must exist. SetSkillTime sets an entry back to
	/// false so the buff gets recast.
	/// </summary>
	[HideInInspector]
	public Dictionary<int, bool> hasBuff = new Dictionary<int, bool>();

	[HideInInspector]
	public int mRandomProHPLowTime = 20;

	[HideInInspector]
	public int mEscapeHPLowTime = 20;

	[HideInInspector]
	public int mNormalAutoHPHighBP = 60;

	[HideInInspector]
	public int mNormalAutoHPHighGP = 2;

	[HideInInspector]
	public int mNormalAutoMPHighBP = 60;

	[HideInInspector]
	public int mNormalAutoMPHighGP = 2;

	[HideInInspector]
	public int mSpecialAutoHPLowBP = 25;

	[HideInInspector]
	public int mSpecialAutoMPLowBP = 25;

	[HideInInspector]
	public int mSpecialAutoHPLowGP = 2;

	[HideInInspector]
	public int mSpecialAutoMPLowGP = 2;

	[HideInInspector]
	public int mRandomLowHPBP = 60;

	[HideInInspector]
	public int mEscapeLowHPBP = 20;

	/// <summary>
	/// Item type used as the HP potion, where 0 means none. CheckHPMPItem picks a new one when this
	/// is 0 or the bag holds none of it.
	/// </summary>
	[HideInInspector]
	public int UseHPItemID;

	[HideInInspector]
	public int UseMPItemID;

	/// <summary>
	/// Mirrors the hook button's on/off look. Only ChangeHookButtonEffect flips it, so every visual
	/// toggle must go through that method.
	/// </summary>
	private bool mIsHooking;

	private bool isChangeingHook;

	/// <summary>
	/// Hook option flags, 1 for on and 0 for off. Start adds 21 entries with indices 9 and 10 off.
	/// CheckHookFlag reads them by index; for example, index 8 gates monster search in state 1.
	/// </summary>
	[HideInInspector]
	public List<int> mHookSelectedList = new List<int>();

	/// <summary>
	/// Static, so one navigation state is shared by every controller and by
	/// FubenNavigate.NeedNavigate, which writes its index.
	/// </summary>
	public static FubenNavigate fubenNavigate = new FubenNavigate();

	/// <summary>
	/// Throttles normal casts in AutoUseSkill through IsUpdateTime(300). It is started in Start and
	/// reset after each cast.
	/// </summary>
	private TimeInterval mTimeInterval = new TimeInterval();

	private bool mStartToCheckHPMP;

	private float mStartToCheckHPMPTime;

	private uint mLastPickUpItemID;

	private float mFindMonTime;

	private float mCheckPickItemTime;

	private int mSkillID;

	private float mTimeCD = 3.0f;

	/// <summary>
	/// Accumulates scaled deltaTime toward the 2-second recheck of skill 412 for job 101.
	/// </summary>
	private float mCheckLLHDTime;

	private bool isRandomCDIng;

	private bool isEscapeCDIng;

	private HookHelper helper;

	private ItemUser itemUser;

	private XmlDataParse xmlDataParse;

	int itemCount;

	/// <summary>
	/// True between BeginHook and the deferred StartAutoFight. During that gap AutoHookAndCancel
	/// and ReSetHookButton do not switch the button look off before the state becomes 1.
	/// </summary>
	bool waitForStartAutoFight;

	/// <summary>
	/// Remaining cooldown per skill type, filled by BeginCD and counted down in UpdateCD. A skill
	/// with no entry counts as ready.
	/// </summary>
	Dictionary<int, CDObject> cdMaps = new Dictionary<int, CDObject>();

	/// <summary>
	/// False while the controlled object's mState is 4 or 5. It gates the skill attacks.
	/// </summary>
	bool mCanAttack
	{
		get
		{
			return DisplayMap.mTarget.mState != 5 && DisplayMap.mTarget.mState != 4;
		}
	}

	/// <summary>
	/// Seeds both buff keys, since later code reads them with the indexer and would throw
	/// KeyNotFoundException without them.
	/// </summary>
	void Awake()
	{
		hasBuff.Add(106, false);
		hasBuff.Add(107, false);
	}

	/// <summary>
	/// Builds the helpers that hold this controller and starts the cast throttle. It then fills the
	/// 21 hook flags and polls until the character and item tables exist so default potions can be
	/// chosen.
	/// </summary>
	void Start()
	{
		xmlDataParse = GetComponent<XmlDataParse>();
		helper = new HookHelper(this);
		itemUser = new ItemUser(this);
		mTimeInterval.StartTime();
		for (int i = 0; i < 21; i++)
		{
			if (i == 9 || i == 10)
			{
				mHookSelectedList.Add(0);
			}
			else
			{
				mHookSelectedList.Add(1);
			}
		}
		StartCoroutine(SetDefaultHPMP());
	}

	/// <summary>
	/// Each listener is removed again in OnDisable, so a disabled controller gets no messages. The
	/// ids route to OnTabTarget, OnPlayerEvent and BeginCD, and item changes route to OnItemChange.
	/// </summary>
	void OnEnable()
	{
		ZalvaNo.MsgDispatch.AddListener(32891, this.OnTabTarget);
		ZalvaNo.MsgDispatch.AddListener(33062, this.OnPlayerEvent);
		ZalvaNo.MsgDispatch.AddListener(32815, this.BeginCD);
		ZalvaNo.MsgDispatch.AddListener(Agent.MSG_ITEM_CHANG, this.OnItemChange);
	}

	void OnDisable()
	{
		ZalvaNo.MsgDispatch.RemoveListener(32891, this.OnTabTarget);
		ZalvaNo.MsgDispatch.RemoveListener(33062, this.OnPlayerEvent);
		ZalvaNo.MsgDispatch.RemoveListener(32815, this.BeginCD);
		ZalvaNo.MsgDispatch.RemoveListener(Agent.MSG_ITEM_CHANG, this.OnItemChange);
	}

	void OnTabTarget(object param)
	{
		StopHook();
	}

	void Update()
	{
		// Leaving state 1 clears the walking-back flag, so that flag only suppresses searching
		// while hooking.
		if (DisplayMap.mAutoFightState != 1)
		{
			DisplayMap.mIsOutHookPoint = false;
		}

		// Cooldowns are counted down before any cast this frame, so IsInCD sees current values.
		UpdateCD();

		mNowTime = Global.getTime();
		if (DisplayMap.mAutoFightState != 0 || DisplayMap.mOneAttack)
		{
			AutoFindMonster();
		}

		// Every step below dereferences DisplayMap.mTarget.
		if (DisplayMap.mTarget != null)
		{
			AutoPickupItem();
			AutoUseSkill();
			AutoUseItem();
			AutoHookAndCancel();
		}
	}

	/// <summary>
	/// Cancelling before rescheduling collapses a burst of item changes within 0.1 s into one
	/// CheckHPMPItem call.
	/// </summary>
	void OnItemChange(object param)
	{
		CancelInvoke("CheckHPMPItem");
		Invoke("CheckHPMPItem", 0.1f);
	}

	/// <summary>
	/// Keeps a chosen potion while at least one is in the bag. Otherwise it clears the id and
	/// rescans; if nothing qualifies, the id stays 0.
	/// </summary>
	void CheckHPMPItem()
	{
		if (UseHPItemID == 0)
		{
			FindDefaultHp();
		}
		else if (GetItemNum(UseHPItemID) < 1)
		{
			UseHPItemID = 0;
			FindDefaultHp();
		}

		if (UseMPItemID == 0)
		{
			FindDefaultMp();
		}
		else if (GetItemNum(UseMPItemID) < 1)
		{
			UseMPItemID = 0;
			FindDefaultMp();
		}
	}

	/// <summary>
	/// Takes the first id in ItemUser.AllHPItemID order that passes CheckUsable and is in the bag,
	/// so list order sets priority. If none qualifies, UseHPItemID is left unchanged.
	/// </summary>
	void FindDefaultHp()
	{
		foreach (var itemID in ItemUser.AllHPItemID)
		{
			if (CheckUsable(itemID))
			{
				if (GetItemNum(itemID) > 0)
				{
					UseHPItemID = itemID;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same scan as FindDefaultHp, over ItemUser.AllMPItemID and into UseMPItemID.
	/// </summary>
	void FindDefaultMp()
	{
		foreach (var itemID in ItemUser.AllMPItemID)
		{
			if (CheckUsable(itemID))
			{
				if (GetItemNum(itemID) > 0)
				{
					UseMPItemID = itemID;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Item 1043 is usable only while ServerStartDay is at most 5, and 1044 only while it is at
	/// most 12. For example, on day 8 1043 is refused and 1044 is allowed. Every other id is
	/// usable.
	/// </summary>
	bool CheckUsable(int id)
	{
		switch (id)
		{
			case 1043:
				return UIMsgReceive.instance.ServerStartDay <= 5;
			case 1044:
				return UIMsgReceive.instance.ServerStartDay <= 12;
			default:
				return true;
		}
	}

	/// <summary>
	/// The first run waits 0 seconds. Until the target and item tables exist, each run starts a
	/// fresh copy that waits 1 second.
	/// </summary>
	IEnumerator SetDefaultHPMP(float wait = 0)
	{
		yield return new WaitForSeconds(wait);
		if (DisplayMap.mTarget != null && Global.mInterClient != null && Global.mInterClient.mMainCharacter != null && Global.mInterClient.mItemDesp2 != null && Global.mInterClient.mMainCharacter.mItems != null)
		{
			FindDefaultHp();
			FindDefaultMp();
			StopCoroutine("SetDefaultHPMP");
		}
		else
		{
			StartCoroutine(SetDefaultHPMP(1));
		}
	}

	/// <summary>
	/// Sums bag slots 0–74, taking the item lock before the definition lock. A definition with
	/// SubType 9 counts when its mAC equals TypeID and adds mZipNum times mDurationMax; for
	/// example, a stack of 2 with max duration 50 adds 100. Other items add mZipNum when their own
	/// type id matches. The result is 0 if any table is missing.
	/// </summary>
	private int GetItemNum(int TypeID)//包裹里的物品数量
	{
		int num = 0;
		if (Global.mInterClient != null && Global.mInterClient.mItemDesp2 != null && Global.mInterClient.mMainCharacter != null && Global.mInterClient.mMainCharacter.mItems != null)
		{
			lock (Global.mInterClient.mMainCharacter.mItems)
			{
				lock (Global.mInterClient.mItemDesp2)
				{
					for (int i = 0; i < 75; i++)
					{
						if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
						{
							InterMsg.InterItem interItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[i];
							if (Global.mInterClient.mItemDesp2.ContainsKey(interItem.mTypeID))
							{
								InterMsg.InterItemDef item = Global.mInterClient.mItemDesp2[interItem.mTypeID];
								if (item.SubType == 9)
								{
									if (item.mAC == TypeID)
									{
										num += interItem.mZipNum * item.mDurationMax;
									}
								}
								else if (interItem.mTypeID == TypeID)
								{
									num += interItem.mZipNum;
								}
							}
						}
					}
				}
			}
		}

		return num;
	}

	/// <summary>
	/// Runs every frame a target exists, outside the cast throttle. Job 100 recasts 107, or else
	/// 106, when that buff flag is off and the skill is ready and allowed. Job 101 checks every 2
	/// seconds and casts 412 at its own position unless mMofadun is set.
	/// </summary>
	void AutoUseSkillAnyTime() { //主动buff技能
		switch (Global.mInterClient.mMainCharacter.mJob)
		{
			case 100://战士
				if (!hasBuff[107] && CheckSkillEnable(107) && CheckAutoPlay(107))
				{
					Global.mInterClient.UseSkill(107, 0, 0, 0, 0);
				}
				else if (!hasBuff[106] && CheckSkillEnable(106) && CheckAutoPlay(106))
				{
					Global.mInterClient.UseSkill(106, 0, 0, 0, 0);
				}

				break;
			case 101://法师
				if (mCheckLLHDTime < 2f)
				{
					mCheckLLHDTime += Time.deltaTime * Time.timeScale;
				}
				else if (CheckSkillEnable(412) && CheckAutoPlay(412) && !DisplayMap.mTarget.mMofadun)
				{
					Global.mInterClient.UseSkill(412, DisplayMap.mTarget.mLogicPositionX, DisplayMap.mTarget.mLogicPositionY, DisplayMap.mTarget.mParam);
					mCheckLLHDTime = 0f;
				}
				break;
		}
	}

	/// <summary>
	/// Assigning through the indexer adds the key if it is absent.
	/// </summary>
	public void SetSkillTime(int skillID)
	{
		hasBuff[skillID] = false;
		mTimeCD = 0f;
	}

	/// <summary>
	/// Calls FindMonster once each time 0.5 s of deltaTime has accumulated.
	/// </summary>
	private void AutoFindMonster()
	{
		if (mFindMonTime < 0.5f)
		{
			mFindMonTime += Time.deltaTime;
		}
		else
		{
			mFindMonTime = 0f;
			FindMonster();
		}
	}

	/// <summary>
	/// Only while mState is 0, tries a pickup at the current logic position once per accumulated
	/// second of deltaTime divided by timeScale.
	/// </summary>
	private void AutoPickupItem()
	{
		if (DisplayMap.mTarget.mState == 0)
		{
			mCheckPickItemTime += Time.deltaTime / Time.timeScale;
			if (mCheckPickItemTime >= 1f)
			{
				mCheckPickItemTime = 0f;
				xmlDataParse.TryPickupItem(DisplayMap.mTarget.mLogicPositionX, DisplayMap.mTarget.mLogicPositionY);
			}
		}
	}

	/// <summary>
	/// Ids up to 100, including 0 from an empty mOneSkill, go through the job rotation in
	/// UseSkillTick. Larger ids are cast directly once ready. Both paths fire at most once per 300
	/// interval, but mUseSkillNowFlag lets a direct cast through at once and is then cleared.
	/// </summary>
	private void AutoUseSkill() { //普通战斗技能
		if (DisplayMap.mStartAutoFight && !DisplayMap.mIsPickUpItem)
		{
			if (XmlDataParse.mInstance.playFireWall)
			{
				return;
			}

			if (!DisplayMap.mIsStopDoingSth)
			{
				if (DisplayMap.mOneSkill != 0)
				{
					mSkillID = DisplayMap.mOneSkill;
				}
				else
				{
					mSkillID = 0;
				}

				if (mSkillID <= 100)
				{
					if (mTimeInterval.IsUpdateTime(300))
					{
						mTimeInterval.ResetTime();
						UseSkillTick();
					}
				}
				else if (CheckSkillEnable(mSkillID))
				{
					if (mTimeInterval.IsUpdateTime(300) || DisplayMap.mUseSkillNowFlag)
					{
						mTimeInterval.ResetTime();
						DisplayMap.mUseSkillNowFlag = false;
						// Buff skills 106 and 107 are self-cast with no target, and only while
						// their buff is off or untracked.
						if (mSkillID == 106 || mSkillID == 107)
						{
							if (!hasBuff.ContainsKey(mSkillID) || !hasBuff[mSkillID])
							{
								Global.mInterClient.UseSkill(mSkillID, 0, 0, 0, 0);
							}
						}
						else if (mCanAttack)
						{
							// Skill 505 is sent at the character's logic position with mParam; any
							// other skill goes through attack.
							if (mSkillID == 505 && mCanAttack)
							{
								Global.mInterClient.UseSkill(mSkillID, DisplayMap.mTarget.mLogicPositionX, DisplayMap.mTarget.mLogicPositionY, DisplayMap.mTarget.mParam);
							}
							else
							{
								DisplayMap.mTarget.attack(mSkillID);
							}
						}
					}
				}
			}

			// A one-shot attack turns auto fight off after a single pass.
			if (DisplayMap.mOneAttack)
			{
				DisplayMap.mStartAutoFight = false;
			}
		}

		// Buff upkeep runs even when auto fight is off.
		AutoUseSkillAnyTime();
	}

	/// <summary>
	/// Jobs other than 100, 101 and 102 cast nothing.
	/// </summary>
	void UseSkillTick()
	{
		if (!mCanAttack)
		{
			return;
		}

		switch (Global.mInterClient.mMainCharacter.mJob)
		{
			case 100:
				Tick100();
				break;
			case 101:
				Tick101();
				break;
			case 102:
				Tick102();
				break;
		}
	}

	/// <summary>
	/// With neither buff flag set, it branches on the count FindTargetWithDis returns within 5000
	/// of AttackTarget. At one or fewer it uses 103 if usable, else 102; above one it prefers 104,
	/// then 103, then 102. With a buff flag set, it attacks with 100 carrying that buff id, and 106
	/// wins if both are set.
	/// </summary>
	void Tick100()
	{
		if (!hasBuff[106] && !hasBuff[107])
		{
			int num = DisplayMap.mTarget.FindTargetWithDis(5000, DisplayMap.mTarget.AttackTarget);

			if (num <= 1)
			{
				if (CheckSkillEnable(103) && CheckAutoPlay(103))
				{
					DisplayMap.mTarget.attack(103);
				}
				else
				{
					DisplayMap.mTarget.attack(102);
				}

			}
			else if (CheckSkillEnable(104) && CheckAutoPlay(104))
			{
				DisplayMap.mTarget.attack(104);
			}
			else if (CheckSkillEnable(103) && CheckAutoPlay(103))
			{
				DisplayMap.mTarget.attack(103);
			}
			else
			{
				DisplayMap.mTarget.attack(102);
			}

		}
		else if (hasBuff[106])
		{
			DisplayMap.mTarget.attack(100, 106);
		}
		else
		{
			DisplayMap.mTarget.attack(100, 107);
		}
	}

	/// <summary>
	/// With at most one nearby, the order is 405, 411, 414, then 401; with more, it is 411, 414,
	/// 405, then 401. Skill 411 also needs IsNearest to hold and AttackTarget.mObjectType not to be
	/// 501. Skill 401 is the unchecked fallback.
	/// </summary>
	void Tick101()
	{
		int num = DisplayMap.mTarget.FindTargetWithDis(5000, DisplayMap.mTarget.AttackTarget);

		if (num <= 1)
		{
			if (CheckSkillEnable(405) && CheckAutoPlay(405))
			{
				DisplayMap.mTarget.attack(405);
			}
			else if (DisplayMap.mTarget.IsNearest(5000, DisplayMap.mTarget.AttackTarget) && DisplayMap.mTarget.AttackTarget.mObjectType != 501 && CheckSkillEnable(411) && CheckAutoPlay(411))
			{
				DisplayMap.mTarget.attack(411);
			}
			else if (CheckSkillEnable(414) && CheckAutoPlay(414))
			{
				DisplayMap.mTarget.attack(414);
			}
			else
			{
				DisplayMap.mTarget.attack(401);
			}
		}
		else if (DisplayMap.mTarget.IsNearest(5000, DisplayMap.mTarget.AttackTarget) && DisplayMap.mTarget.AttackTarget.mObjectType != 501 && CheckSkillEnable(411) && CheckAutoPlay(411))
		{
			DisplayMap.mTarget.attack(411);
		}
		else if (CheckSkillEnable(414) && CheckAutoPlay(414))
		{
			DisplayMap.mTarget.attack(414);
		}
		else if (CheckSkillEnable(405) && CheckAutoPlay(405))
		{
			DisplayMap.mTarget.attack(405);
		}
		else
		{
			DisplayMap.mTarget.attack(401);
		}
	}

	/// <summary>
	/// If AttackTarget has mGreenColor, 514 is tried only when some object within 5000 lacks that
	/// flag; after that the order is 504, then 503. Otherwise the order is 514, 504, 503, including
	/// when AttackTarget is null.
	/// </summary>
	void Tick102()
	{
		if (DisplayMap.mTarget.AttackTarget != null && DisplayMap.mTarget.AttackTarget.mGreenColor)
		{
			List<DisplayObjectPlayer> list = DisplayMap.mTarget.FindTargetsWithDis(5000, DisplayMap.mTarget.AttackTarget);
			bool flag = false;
			foreach (DisplayObjectPlayer item in list)
			{
				if (!item.mGreenColor)
				{
					flag = true;
					break;
				}
			}

			if (flag && CheckSkillEnable(514) && CheckAutoPlay(514))
			{
				DisplayMap.mTarget.attack(514);
			}
			else if (CheckSkillEnable(504) && CheckAutoPlay(504))
			{
				DisplayMap.mTarget.attack(504);
			}
			else
			{
				DisplayMap.mTarget.attack(503);
			}
		}
		else if (CheckSkillEnable(514) && CheckAutoPlay(514))
		{
			DisplayMap.mTarget.attack(514);
		}
		else if (CheckSkillEnable(504) && CheckAutoPlay(504))
		{
			DisplayMap.mTarget.attack(504);
		}
		else
		{
			DisplayMap.mTarget.attack(503);
		}
	}

	/// <summary>
	/// Usable means learned, not cooling down in cdMaps and affordable per HookHelper.IsEnoughMp.
	/// Auto-play permission is checked separately by CheckAutoPlay.
	/// </summary>
	bool CheckSkillEnable(int skillId)
	{
		return Global.mInterClient.mMainCharacter.mSkills.ContainsKey(skillId) && !IsInCD(skillId) && helper.IsEnoughMp(skillId);
	}

	void AutoPlaySkill(int skillID)
	{
		if (CheckAutoPlay(skillID) && helper.IsEnoughMp(skillID))
		{
			DisplayMap.mTarget.attack(skillID);
		}
		else
		{
			switch (Global.mInterClient.mMainCharacter.mJob)
			{
				case 100:
					DisplayMap.mTarget.attack(102);
					break;
				case 101:
					if (helper.IsEnoughMp(405) && Global.mInterClient.mMainCharacter.mSkills.ContainsKey(405))
					{
						DisplayMap.mTarget.attack(405);
					}
					else
					{
						DisplayMap.mTarget.attack(401);
					}
					break;
				case 102:
					DisplayMap.mTarget.attack(503);
					break;
			}
		}
	}

	private void AutoUseItem()//自动吃药
	{
		// While mState is not 7 and HP is positive, a potion check is enabled once every 0.2 s of
		// deltaTime divided by timeScale. The flag stays true for just that frame.
		if (DisplayMap.mTarget.mState != 7 && Global.mInterClient.mMainCharacter.mHp > 0)
		{
			if (mStartToCheckHPMPTime < 0.2f)
			{
				mStartToCheckHPMPTime += Time.deltaTime / Time.timeScale;
				mStartToCheckHPMP = false;
			}
			else
			{
				mStartToCheckHPMPTime = 0f;
				mStartToCheckHPMP = true;
			}
		}
		else
		{
			mStartToCheckHPMP = false;
		}

		if (mStartToCheckHPMP)
		{
			AutoCheckAndUseItem();
		}
	}


	/// <summary>
	/// Toggles the button look only when it disagrees with the state. It turns on for states 1 and
	/// 2, and turns off when stopped, collecting, in cross-auto or otherwise idle. The idle case
	/// waits while StartAutoFight is pending, so Hook's own toggle is not undone.
	/// </summary>
	private void AutoHookAndCancel()
	{
		if (DisplayMap.mIsStopDoingSth)
		{
			if (mIsHooking)
			{
				ChangeHookButtonEffect();
			}
			return;
		}

		if (DisplayMap.mAutoFightState == 2 || DisplayMap.mAutoFightState == 1)
		{
			if (!mIsHooking)
			{
				ChangeHookButtonEffect();
			}
		}
		else if (DisplayMap.mIsCollecting)
		{
			if (mIsHooking)
			{
				ChangeHookButtonEffect();
			}
		}
		else if (DisplayMap.mIsCrossAuto)
		{
			if (mIsHooking)
			{
				ChangeHookButtonEffect();
			}
		}
		else
		{
			if (!waitForStartAutoFight && mIsHooking)
			{
				ChangeHookButtonEffect();
			}
		}
	}

	public void ReSetHookButton()
	{
		if (!waitForStartAutoFight && mIsHooking)
		{
			ChangeHookButtonEffect();
		}
	}

	public void TryUesZhaoHuan()
	{
		helper.TryUesZhaoHuan();
	}

	public HookHelper GetHookHelper()
	{
		return helper;
	}

	/// <summary>
	/// Decides from the button look, not from mAutoFightState: off turns it on and schedules
	/// BeginHook, and on turns it off and calls StopHook.
	/// </summary>
	public void Hook()
	{
		if (!mIsHooking)
		{
			ChangeHookButtonEffect();
			BeginHook();
		}
		else
		{
			if (mIsHooking)
			{
				ChangeHookButtonEffect();
			}
			StopHook();
		}
	}

	/// <summary>
	/// Can only start hooking, never stop it.
	/// </summary>
	public void ForceHook()
	{
		if (!mIsHooking)
		{
			Hook();
		}
	}

	/// <summary>
	/// Does nothing during pickup or while the object is mIrremovable. On a pending search it turns
	/// auto fight off and may defer to item pickup. It walks back if the object strayed from the
	/// hook point in state 1; otherwise autoAttack picks a target, and if none is found it
	/// navigates in fuben or returns to the hook point.
	/// </summary>
	private void FindMonster()
	{
		if (XmlDataParse.BeginPickUp || DisplayMap.mTarget != null && DisplayMap.mTarget.mIrremovable)
		{
			return;
		}

		if (DisplayMap.mStartFindTarget && DisplayMap.mTarget != null)
		{
			DisplayMap.mStartAutoFight = false;
			if (!DisplayMap.mOneAttack && DisplayMap.mTarget.AttackTarget == null && xmlDataParse.CanPickUpItem(false))
			{
				return;
			}

			if (!fubenNavigate.isInFuben)
			{
				//挂机点不可走开
				if (DisplayMap.mAutoFightState == 1 && !DisplayMap.mIsOutHookPoint)
				{
					// Either axis over 18 counts; for example, hook point (100,100) and position
					// (119,100) give dx 19, so the object walks back.
					if (Mathf.Abs(DisplayMap.mHookPoint.x - DisplayMap.mTarget.mLogicPositionX) > 18f || Mathf.Abs(DisplayMap.mHookPoint.y - DisplayMap.mTarget.mLogicPositionY) > 18f)
					{
						ReturnToHookPoint();
						return;
					}
				}
			}

			// Set by ReturnToHookPoint; searching stays paused while it is set.
			if (DisplayMap.mIsOutHookPoint)
			{
				return;
			}

			// With hook flag 8 off, state-1 hooking never searches.
			if (!CheckHookFlag(8) && DisplayMap.mAutoFightState == 1)
			{
				return;
			}

			bool flag = false;
			flag = DisplayMap.mTarget.autoAttack(true);
			if (!flag)
			{
				if (fubenNavigate.isInFuben)
				{
					DisplayMap.mTarget.FubenNavigateWithSpan();
				}
				else
				{
					ReturnToHookPoint();
				}
			}

			// Cleared so each arming leads to one search.
			DisplayMap.mStartFindTarget = false;
		}

		// Re-arms the search on every call while the state is nonzero, there is no attack target,
		// the object is not walking back and the map name differs from the one listed.
		if (DisplayMap.mTarget != null && DisplayMap.mAutoFightState != 0 && DisplayMap.mTarget.AttackTarget == null && !DisplayMap.mIsOutHookPoint && Global.mInterClient.mMap.mName != "屠魔战场")
		{
			DisplayMap.mStartFindTarget = true;
		}
	}

	private void ReturnToHookPoint()
	{
		// Coordinates are truncated to int. Dropping the target and last-target memory makes the
		// next search start fresh.
		DisplayMap.mTarget.Goto((int)DisplayMap.mHookPoint.x, (int)DisplayMap.mHookPoint.y);
		DisplayMap.mIsOutHookPoint = true;
		DisplayMap.mStartAutoFight = false;
		DisplayMap.mLastFindTargetName = string.Empty;
		DisplayMap.mLastFindTargetID = 0;
		DisplayMap.mTarget.AttackTarget = null;
	}

	private void ResetPickItem()
	{
		DisplayMap.mIsPickUpItem = false;
	}

	public void CheckItemExist()
	{
		// If the last pickup id is still among the map ghosts, clears pickup memory and calls
		// MainPlayerLocalPosition with the current position and direction.
		lock (Global.mInterClient.mMap.mGhosts)
		{
			if (Global.mInterClient.mMap.mGhosts.ContainsKey(mLastPickUpItemID.ToString()))
			{
				DisplayMap.mLastFindTargetID = 0;
				DisplayMap.mLastFindTargetName = string.Empty;
				DisplayMap.mPickUpItemID = 0;
				Global.mInterClient.MainPlayerLocalPosition(DisplayMap.mTarget.mLogicPositionX, DisplayMap.mTarget.mLogicPositionY, DisplayMap.mTarget.mPlayer.Direction);
			}
		}
	}

	public void BeginHook()
	{
		// Stops movement, clears cross-auto and rerolls fuben navigation if it is active.
		// waitForStartAutoFight covers the 0.5 s until StartAutoFight runs.
		if (DisplayMap.mTarget != null)
		{
			DisplayMap.mTarget.StopMove();
		}

		DisplayMap.mIsCrossAuto = false;
		waitForStartAutoFight = true;
		if (fubenNavigate.isInFuben)
		{
			fubenNavigate.NeedNavigate();
		}
		Invoke("StartAutoFight", 0.5f);
	}

	public void CloseHookUI()
	{
	}

	public void StopHook()
	{
		// Only states 1 and 2 are stopped; state 0 is left as is.
		if (DisplayMap.mAutoFightState == 1 || DisplayMap.mAutoFightState == 2)
		{
			if (DisplayMap.mTarget != null)
			{
				DisplayMap.mTarget.StopMove();
			}
			DisplayMap.mAutoFightState = 0;
		}
	}

	public void StartAutoFight()
	{
		waitForStartAutoFight = false;
		// Entering state 1 clears last-target memory and arms a search. The hook point is
		// refreshed to the current position even if the state was already 1.
		if (DisplayMap.mAutoFightState != 1)
		{
			DisplayMap.mLastFindTargetName = string.Empty;
			DisplayMap.mLastFindTargetID = 0;
			DisplayMap.mStartFindTarget = true;
			DisplayMap.mAutoFightState = 1;
		}

		if (DisplayMap.mTarget != null)
		{
			DisplayMap.mHookPoint.x = DisplayMap.mTarget.mLogicPositionX;
			DisplayMap.mHookPoint.y = DisplayMap.mTarget.mLogicPositionY;
		}
	}

	//按道具设置的数量使用
	private void AutoCheckAndUseItem()
	{
		// Thresholds are percentages of the maximum; for example, max HP 1000 with a setting of 30
		// uses a potion at 300 HP or less. Both checks are skipped on maps whose id contains pk.
		if (Global.mInterClient == null || Global.mInterClient.mMap == null)
			return;

		if (AfSettings.IsAutoUse_HpMdc && !IsInMap("pk") && Global.mInterClient.mMainCharacter.mHp <= (float)Global.mInterClient.mMainCharacter.mMaxHp * AfSettings.AutoUse_HpMdc_persents / 100f)
		{
			itemUser.AutoUseHpItem(true);
		}

		if (AfSettings.IsAutoUse_MpMdc && !IsInMap("pk") && Global.mInterClient.mMainCharacter.mMp <= (float)Global.mInterClient.mMainCharacter.mMaxMp * AfSettings.AutoUse_MpMdc_persents / 100f)
		{
			itemUser.AutoUseMpItem(true);
		}
	}

	//按血量百分比程都使用回城和随机卷轴
	private void AutoCheckAndUseTp()
	{
		// Runs from OnPlayerEvent, not every frame. The escape item is tried first, and the random
		// item only if no escape item was used. Maps whose id contains fb4, pk or lwc are excluded
		// from both.
		bool flag = false;
		if (AfSettings.IsAutoUse_Tp && !IsInMap("fb4") && !IsInMap("pk") && !IsInMap("lwc"))
		{
			var useHp = AfSettings.AutoUse_Tp_persents / 100f;
			var showHP = Global.mInterClient.mMainCharacter.mMaxHp * useHp;
			if (Global.mInterClient.mMainCharacter.mHp <= showHP)
			{
				flag = AutoUseEscapeItem();
			}
		}

		if (!flag && AfSettings.IsAutoUse_Rd && !IsInMap("fb4") && !IsInMap("pk") && !IsInMap("lwc"))
		{
			var useHp = AfSettings.AutoUse_Rd_persents / 100f;
			var showHP = Global.mInterClient.mMainCharacter.mMaxHp * useHp;
			if (Global.mInterClient.mMainCharacter.mHp <= showHP)
			{
				AutoUseRandomItem();
			}
		}

	}

	/// <summary>
	/// Outside safe areas, uses a random item and blocks further uses for 2 seconds through
	/// BeginRandomCD. Returns whether an item was used.
	/// </summary>
	public bool AutoUseRandomItem()
	{
		bool mIsInSafeArea = Global.mInterClient.mMap.IsInSafeArea(DisplayMap.mTarget.mLogicPositionX, DisplayMap.mTarget.mLogicPositionY);
		if (!mIsInSafeArea && !isRandomCDIng && itemUser.TryUseRandomItem())
		{
			StartCoroutine(BeginRandomCD());
			return true;
		}
		return false;
	}

	IEnumerator BeginRandomCD()
	{
		isRandomCDIng = true;
		yield return new WaitForSeconds(2f);
		isRandomCDIng = false;
	}

	/// <summary>
	/// Same as AutoUseRandomItem, with its own separate 2-second block.
	/// </summary>
	bool AutoUseEscapeItem()
	{
		bool mIsInSafeArea = Global.mInterClient.mMap.IsInSafeArea(DisplayMap.mTarget.mLogicPositionX, DisplayMap.mTarget.mLogicPositionY);
		if (!mIsInSafeArea && !isEscapeCDIng && itemUser.TryUseEscapeItem())
		{
			StartCoroutine(BeginEscapeCD());
			return true;
		}

		return false;
	}

	IEnumerator BeginEscapeCD()
	{
		isEscapeCDIng = true;
		yield return new WaitForSeconds(2f);
		isEscapeCDIng = false;
	}

	/// <summary>
	/// The only place that flips mIsHooking; it keeps the effect object and sprite name in step
	/// with it.
	/// </summary>
	private void ChangeHookButtonEffect()
	{
		mIsHooking = !mIsHooking;
		mHookingEffect.SetActive(mIsHooking);
		if (mIsHooking)
		{
			mHookButtonSP.spriteName = "skill_auto_1";
		}
		else
		{
			mHookButtonSP.spriteName = "skill_auto_2";
		}
	}

	/// <summary>
	/// index must be below the 21 entries Start adds.
	/// </summary>
	bool CheckHookFlag(int index)
	{
		return mHookSelectedList[index] == 1;
	}

	/// <summary>
	/// A setting of 0 or 1 permits auto use. Skill 100 is permitted when either 106 or 107 permits
	/// it.
	/// </summary>
	public bool CheckAutoPlay(int skillID)
	{
		if (skillID == 100)
		{
			if (SkillParam.skillAutoPlay[106] == 1 || SkillParam.skillAutoPlay[106] == 0 || SkillParam.skillAutoPlay[107] == 1 || SkillParam.skillAutoPlay[107] == 0)
			{
				return true;
			}
			return false;
		}
		else if (SkillParam.skillAutoPlay[skillID] == 1 || SkillParam.skillAutoPlay[skillID] == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Substring match, so "pk" matches any map id that contains it.
	/// </summary>
	bool IsInMap(string map)
	{
		return Global.mInterClient.mMap.mMap_ID.Contains(map);
	}

	string GetFormatStringNum(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return "70";
		}
		
		return str.Substring(0, (str.Length > 2) ? 2 : str.Length);
	}

	string GetFormatTimeString(string str)
	{
		int temp = 0;
		int.TryParse(str, out temp);
		return temp.ToString();
	}

	void OnPlayerEvent(object param)
	{
		PlayerEventData data = (PlayerEventData)param;
		// Only action 6 on the main actor triggers the escape and random item check.
		if (data.actor.mIsMain)
		{
			int action = data.action;
			if (action == 6)
			{
				AutoCheckAndUseTp();
			}
		}
	}

	void UpdateCD()
	{
		// Subtract clamps at 0, so finished entries stay in the map and read as ready.
		float delta = Time.deltaTime * Time.timeScale;
		foreach (var kvp in cdMaps)
		{
			var cdObj = kvp.Value;
			cdObj.Subtract(delta);
		}
	}

	void BeginCD(object param)
	{
		// Overwrites the time for a known skill type, so a new message restarts the cooldown
		// rather than adding to it.
		var evt = (DisplayEffectFactory.SkillCDMsg)param;
		var skillType = evt.skillType;
		var cd = evt.cdTime;
		if (cdMaps.ContainsKey(skillType))
		{
			cdMaps[skillType].cd = cd;
		}
		else
		{
			cdMaps.Add(skillType, new CDObject(cd));
		}
	}

	public bool IsInCD(int skillId)
	{
		if (cdMaps.ContainsKey(skillId))
		{
			return cdMaps[skillId].cd > 0;
		}

		return false;
	}
}
