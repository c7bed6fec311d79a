/*
 * Drives a mount training panel. It listens for dispatcher messages, fills in the level,
 * experience and stat labels, and sends numbered talk requests through MountUtil.TalkLua when the
 * feed buttons are pressed. Start draws the current state, sends two requests and then hides the
 * panel. The panel shows again only when a talk window message with window id 45 and talk id 300
 * arrives, and SetInfo parses the cost item from that message. Each experience-change message runs
 * Refresh and RefreshItem again, which can replay the level-up effect and animate the bar; while
 * the bar animates, isExpAdding blocks further feed requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using UnityEngine;

public class MountTrainPanel : CustomBehavior
{
	public AudioSource gradeupSound;
	public GameObject objLoading;
	public MountInnerAnimation mountAnimation;
	public tk2dSprite sprite2D;
	public UILabel labelLevel;
	public UILabel labelCanGradeup;
	public UILabel labelExp;
	public UISprite spriteExp;
	public UILabel labelName;
	public UILabel labelLevelRight;
	public UILabel labelHpLeft;
	public UILabel labelMpLeft;
	public UILabel labelACLeft;
	public UILabel labelMACLeft;
	public UILabel labelHpRight;
	public UILabel labelMpRight;
	public UILabel labelACRight;
	public UILabel labelMACRight;
	public GameObject upHpObj;
	public GameObject upMpObj;
	public GameObject upACObj;
	public GameObject upMACObj;
	public UILabel labelUpHp;
	public UILabel labelUpMp;
	public UILabel labelUpAC;
	public UILabel labelUpMAC;
	public EquipItem costItem;
	public UILabel labelCost1;
	public UILabel labelCost10;
	public UILabel labelCost50;
	public Transform ButtonEat1;
	public GameObject objTeXiao;
	public UILabel labelTip;
	private int itemTypeID;
	private int needNumber;
	/// <summary>
	/// True while AutoUpdateExp is running; the three feed handlers return early while it is set.
	/// </summary>
	private bool isExpAdding;
	private bool hasGuide;
	/// <summary>
	/// -1 means no level has been seen yet, so TryPlayTeXiao only records the level on the first
	/// refresh and plays no effect.
	/// </summary>
	private int saveLevel = -1;
	/// <summary>
	/// Last resource id passed to the mount animation; -1 lets the first positive id load.
	/// </summary>
	private int saveInnerID = -1;

	/// <summary>
	/// A non-null param must be a boxed bool, or the cast throws; it turns on the guide prompts
	/// shown in Start and OnEat1.
	/// </summary>
	public override void Init(object param)
	{
		if (param != null)
		{
			this.hasGuide = (bool)param;
		}
	}

	private void Awake()
	{
		MsgDispatch.AddListener(16379, new Action<object>(OnNotifyMountExpChange));
		MsgDispatch.AddListener(13314, new Action<object>(OnNpcTalkWindow));
		MsgDispatch.AddListener(16347, new Action<object>(RefreshCanGradeup));
	}

	private void OnDestroy()
	{
		MsgDispatch.RemoveListener(16379, new Action<object>(OnNotifyMountExpChange));
		MsgDispatch.RemoveListener(13314, new Action<object>(OnNpcTalkWindow));
		MsgDispatch.RemoveListener(16347, new Action<object>(RefreshCanGradeup));
	}

	private void Start()
	{
		this.Refresh(Global.mInterClient.mMainCharacter.mMountSystem, true);
		MountUtil.TalkLua("2000");
		MountUtil.TalkLua("300");
		// The panel stays hidden until SetInfo gets its data from the talk reply handled in
		// OnNpcTalkWindow.
		base.gameObject.SetActive(false);
		if (this.hasGuide && GuideTip.Instance != null)
		{
			GuideTip.Instance.ShowGuide(this.ButtonEat1, "yuan", 72, 72, 2, base.gameObject, "OnEat1", null, "点击培养", 99, 0, true);
		}
	}

	private void OnNotifyMountExpChange(object param)
	{
		InterMsg.MountSystem mountSystem = (InterMsg.MountSystem)param;
		this.Refresh(mountSystem, false);
		this.RefreshItem();
	}

	private void OnNpcTalkWindow(object param)
	{
		Dictionary<object, object> dictionary = (Dictionary<object, object>)param;
		int num = (int)dictionary["windowid"];
		if (num != 45)
		{
			return;
		}
		int num2 = (int)dictionary["talkid"];
		// Only the text before the first '?' is kept; SetInfo expects it as fields joined by '_'.
		string msg = Global.SplitString((string)dictionary["msg"], '?')[0];
		if (num2 == 300)
		{
			this.SetInfo(msg);
		}
	}

	private void SetInfo(string msg)
	{
		base.gameObject.SetActive(true);
		// The fields are the item type id, the needed count, and then the texts shown for the 10
		// and 50 costs; fewer than four fields makes the indexing throw.
		string[] array = Global.SplitString(msg, '_');
		this.itemTypeID = int.Parse(array[0]);
		this.needNumber = int.Parse(array[1]);
		this.RefreshItem();
		this.costItem.Init();
		this.costItem.SetEquipInfo(this.itemTypeID);
		EquipUtil.GetDesp(this.itemTypeID, new EquipUtilHelper.GetDespCallBack(this.OnGetDesp), null);
		this.labelCost10.text = array[2];
		this.labelCost50.text = array[3];
	}

	private void OnGetDesp(InterMsg.InterItemDef itemDef, object param)
	{
		this.labelTip.text = "注：每颗[" + itemDef.mName + "]提供经验值：50点";
	}

	private void RefreshItem()
	{
		int num = MountUtil.CountItemNumber(this.itemTypeID);
		MountUtil.ShowItemNum(num, this.needNumber, this.labelCost1);
	}

	public void Refresh(InterMsg.MountSystem mountSystem, bool isStart)
	{
		this.TryPlayTeXiao(mountSystem);
		this.labelLevel.text = mountSystem.mLevel.ToString();
		this.labelLevelRight.text = mountSystem.mLevel.ToString();
		this.RefreshCanGradeup(null);
		int mNowExp = mountSystem.mNowExp;
		int mNextExp = mountSystem.mNextExp;
		this.labelExp.text = string.Concat(new object[]
		{
			mNowExp,
			"/",
			mNextExp
		});
		// For example, 40 of 200 exp gives a fill of 0.2. At start the bar jumps straight there.
		// Later it animates, but only while the panel is active in the hierarchy, because a
		// coroutine cannot start on an inactive object.
		float num = (float)mNowExp / (float)mNextExp;
		if (isStart)
		{
			this.spriteExp.fillAmount = num;
		}
		else if (base.gameObject.activeInHierarchy)
		{
			base.StartCoroutine(this.AutoUpdateExp(num));
		}
		InterMsg.InterMount activatedMount = Global.mInterClient.mMainCharacter.GetActivatedMount();
		if (activatedMount != null)
		{
			InterMsg.InterMountDef interMountDef = Global.mInterClient.mMountDesp[activatedMount.mMountDefID];
			this.labelName.text = interMountDef.mName;
			this.LoadAnimation(interMountDef.mResource_id);
		}
		else
		{
			this.objLoading.SetActive(false);
		}
		this.SetAttribute();
	}

	private void RefreshCanGradeup(object param = null)
	{
		// Without shop entry 0 the gradeup label keeps whatever visibility it had.
		if (!Global.mInterClient.mMainCharacter.mMountShopInfoDic.ContainsKey(0))
		{
			return;
		}
		if (MountUtil.CanGradeup(Global.mInterClient.mMainCharacter.mMountShopInfoDic[0]))
		{
			this.labelCanGradeup.gameObject.SetActive(true);
		}
		else
		{
			this.labelCanGradeup.gameObject.SetActive(false);
		}
	}

	private void TryPlayTeXiao(InterMsg.MountSystem mountSystem)
	{
		if (this.saveLevel == -1)
		{
			this.saveLevel = mountSystem.mLevel;
			return;
		}
		if (mountSystem.mLevel == this.saveLevel)
		{
			return;
		}
		this.saveLevel = mountSystem.mLevel;
		// Turning the effect off first makes it restart if an earlier level-up effect is still
		// showing; HideTeXiao turns it off 1.5 seconds later.
		if (this.objTeXiao.activeSelf)
		{
			this.objTeXiao.SetActive(false);
		}
		this.gradeupSound.Stop();
		this.gradeupSound.Play();
		this.objTeXiao.SetActive(true);
		base.Invoke("HideTeXiao", 1.5f);
	}

	private void HideTeXiao()
	{
		this.objTeXiao.SetActive(false);
	}

	/// <summary>
	/// A target below the current fill means the bar wrapped past a level. In that case it climbs
	/// 1/30 per frame to full, resets to 0, and then climbs to the target. A higher target is
	/// reached in about 30 frames; for example, going from 0.4 to 0.7 steps by 0.01 each frame.
	/// </summary>
	private IEnumerator AutoUpdateExp(float target)
	{
		float addSpeed = 0f;
		if (target < this.spriteExp.fillAmount)
		{
			addSpeed = 0.033333335f;
		}
		else
		{
			addSpeed = (target - this.spriteExp.fillAmount) / 30f;
		}
		// Steps under 0.005 are raised: those below 0.002 to 0.002, the rest to 0.005.
		if (addSpeed < 0.002f)
		{
			addSpeed = 0.002f;
		}
		else if (addSpeed < 0.005f)
		{
			addSpeed = 0.005f;
		}
		this.isExpAdding = true;
		if (target < this.spriteExp.fillAmount)
		{
			for (;;)
			{
				this.spriteExp.fillAmount += addSpeed;
				yield return 1;
				if (this.spriteExp.fillAmount >= 1f)
				{
					this.spriteExp.fillAmount = 0f;
					break;
				}
			}
		}
		for (;;)
		{
			this.spriteExp.fillAmount += addSpeed;
			yield return 1;
			if (this.spriteExp.fillAmount >= target)
			{
				break;
			}
		}
		// Snaps to the exact target, because the last step can overshoot it.
		this.spriteExp.fillAmount = target;
		this.isExpAdding = false;
	}

	private void SetAttribute()
	{
		InterMsg.MountSystem mountSystem = Global.mInterClient.mMainCharacter.mMountSystem;
		int mLevel = mountSystem.mLevel;
		InterMsg.MountTrainAttributeInfo mountTrainAttributeInfo = Global.mInterClient.mMainCharacter.GetMountTrainAttributeInfo(mLevel);
		InterMsg.MountTrainAttributeInfo mountTrainAttributeInfo2 = Global.mInterClient.mMainCharacter.GetMountTrainAttributeInfo(mLevel + 1);
		// Current-level stats go on the left and next-level stats on the right; if either lookup
		// returns null, every stat label keeps its previous text.
		if (mountTrainAttributeInfo == null || mountTrainAttributeInfo2 == null)
		{
			return;
		}
		this.labelHpLeft.text = mountTrainAttributeInfo.mHpMax.ToString();
		this.labelMpLeft.text = mountTrainAttributeInfo.mMpMax.ToString();
		this.labelACLeft.text = string.Concat(new object[]
		{
			mountTrainAttributeInfo.mAC,
			"-",
			mountTrainAttributeInfo.mACMax
		});
		this.labelMACLeft.text = string.Concat(new object[]
		{
			mountTrainAttributeInfo.mMAC,
			"-",
			mountTrainAttributeInfo.mMACMax
		});
		this.labelHpRight.text = mountTrainAttributeInfo2.mHpMax.ToString();
		this.labelMpRight.text = mountTrainAttributeInfo2.mMpMax.ToString();
		this.labelACRight.text = string.Concat(new object[]
		{
			mountTrainAttributeInfo2.mAC,
			"-",
			mountTrainAttributeInfo2.mACMax
		});
		this.labelMACRight.text = string.Concat(new object[]
		{
			mountTrainAttributeInfo2.mMAC,
			"-",
			mountTrainAttributeInfo2.mMACMax
		});
		this.SetUpAttribute(mountTrainAttributeInfo, mountTrainAttributeInfo2);
	}

	private void SetUpAttribute(InterMsg.MountTrainAttributeInfo nowInfo, InterMsg.MountTrainAttributeInfo nextInfo)
	{
		// Each difference is next minus current. For example, HP going from 120 to 150 shows 30
		// and turns upHpObj on, while a zero difference hides that object.
		int num = nextInfo.mHpMax - nowInfo.mHpMax;
		int num2 = nextInfo.mMpMax - nowInfo.mMpMax;
		int num3 = nextInfo.mAC - nowInfo.mAC;
		int num4 = nextInfo.mACMax - nowInfo.mACMax;
		int num5 = nextInfo.mMAC - nowInfo.mMAC;
		int num6 = nextInfo.mMACMax - nowInfo.mMACMax;
		this.labelUpHp.text = num.ToString();
		this.labelUpMp.text = num2.ToString();
		this.labelUpAC.text = num3 + "-" + num4;
		this.labelUpMAC.text = string.Concat(new object[]
		{
			num5,
			"-",
			num6
		});
		this.upHpObj.SetActive(num != 0);
		this.upMpObj.SetActive(num2 != 0);
		this.upACObj.SetActive(num3 != 0 || num4 != 0);
		this.upMACObj.SetActive(num5 != 0 || num6 != 0);
	}

	private void LoadAnimation(int ID)
	{
		// The same id skips a restart. Ids of zero or below are ignored and leave saveInnerID
		// unchanged, so objLoading is not touched.
		if (this.saveInnerID == ID)
		{
			return;
		}
		if (ID > 0)
		{
			this.saveInnerID = ID;
			this.mountAnimation.StartDraw(ID, this.sprite2D, this.objLoading);
		}
	}

	public void OnEat1()
	{
		// The close-button guide is shown even if the feed request below is then skipped because
		// the bar is still animating.
		if (this.hasGuide && GuideTip.Instance != null)
		{
			GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, base.gameObject, "CloseGuide", null, "点击关闭", 99, 0, true);
		}
		if (this.isExpAdding)
		{
			return;
		}
		MountUtil.TalkLua("3000");
	}

	public void OnEat10()
	{
		if (this.isExpAdding)
		{
			return;
		}
		MountUtil.TalkLua("3001");
	}

	public void OnEat50()
	{
		if (this.isExpAdding)
		{
			return;
		}
		MountUtil.TalkLua("3002");
	}

	public void OnHelp()
	{
	}

	/// <summary>
	/// Named as the callback of the guide shown by OnEat1; clearing hasGuide stops OnEat1 from
	/// showing the prompt again.
	/// </summary>
	private void CloseGuide()
	{
		this.hasGuide = false;
		if (GuideTip.Instance != null)
		{
			GuideTip.Instance.CloseGuide(true);
		}
	}
}
