/*
 * Shows the main character's stats. _UpdateAttribute fills every label; it runs at Start and
 * whenever message 16137 is dispatched while the panel is enabled. Update refreshes only HP, MP
 * and inner power, at most once per second. Both paths stop early when the client or main
 * character is missing.
 */
using UnityEngine;
using ZalvaNo;

public class AttributePanel : CustomBehavior {

	public UILabel Power;

    public UILabel life;
    public UISlider lifeBar;

	public UILabel magic;
	public UISlider magicBar;

    public UILabel neiGong;
    public UISlider neiGongBar;

	public UILabel DC;
	public UILabel MC;
	public UILabel SC;

	public UILabel AC;
	public UILabel MAC;

	public UILabel ZhunQue;
	public UILabel ShanBi;

	public UILabel BaoJi;
	public UILabel LUK;

	public UILabel Curse;
    public UILabel BaoJiForce;

    private float updateTime;

    private void OnEnable()
    {
        // This is paired with RemoveListener in OnDisable so a hidden panel stops getting refresh
        // messages.
        ZalvaNo.MsgDispatch.AddListener(16137, UpdateAttribute);
    }

    private void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener(16137, UpdateAttribute);
    }

	// Use this for initialization
	void Start () {
        _UpdateAttribute();
	}
	
	// Update is called once per frame
	void Update () {
        UpdateHpMp();
	}
	
	/// <summary>
	/// The message payload is ignored; any message triggers a full refresh.
	/// </summary>
	private void UpdateAttribute(object param = null)
	{
		_UpdateAttribute ();
	}

    private void UpdateHpMp()
    {
        // This uses scaled deltaTime, so with timeScale 0 the periodic refresh stops. The timer is
        // reset to zero, so any time past one second is dropped.
        updateTime += Time.deltaTime;
        if (updateTime < 1.0f)
        {
            return;
        }
        // The timer is reset before the null checks, so a missing character is tested again only
        // after another second.
        updateTime = 0;
        if (Global.mInterClient == null)
        {
            return;
        }
        if (Global.mInterClient.mMainCharacter == null)
        {
            return;
        }
        life.text = Global.mInterClient.mMainCharacter.mHp + "/" + Global.mInterClient.mMainCharacter.mMaxHp;
        // The float casts avoid integer division. For example, 750 HP of 1000 gives a bar value of
        // 0.75, where integer division would give 0.
        lifeBar.value = (float)Global.mInterClient.mMainCharacter.mHp / (float)Global.mInterClient.mMainCharacter.mMaxHp;
        magic.text = Global.mInterClient.mMainCharacter.mMp + "/" + Global.mInterClient.mMainCharacter.mMaxMp;
        magicBar.value = (float)Global.mInterClient.mMainCharacter.mMp / (float)Global.mInterClient.mMainCharacter.mMaxMp;
        neiGong.text = Global.mInterClient.mMainCharacter.mNeiGong + "/" + Global.mInterClient.mMainCharacter.mMaxNeiGong;
        neiGongBar.value = (float)Global.mInterClient.mMainCharacter.mNeiGong / (float)Global.mInterClient.mMainCharacter.mMaxNeiGong;
    }

	public void _UpdateAttribute()
	{
		if (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null) {
			return;
		}

        // Power is taken straight from mAllce here, not from the job-based values in SetPower.
        Power.text = Global.mInterClient.mMainCharacter.mAllce.ToString();
        life.text = Global.mInterClient.mMainCharacter.mHp + "/" + Global.mInterClient.mMainCharacter.mMaxHp;
        lifeBar.value = (float)(Global.mInterClient.mMainCharacter.mHp) / Global.mInterClient.mMainCharacter.mMaxHp;
        magic.text = Global.mInterClient.mMainCharacter.mMp + "/" + Global.mInterClient.mMainCharacter.mMaxMp;
        magicBar.value = (float)(Global.mInterClient.mMainCharacter.mMp) / Global.mInterClient.mMainCharacter.mMaxMp;
        neiGong.text = Global.mInterClient.mMainCharacter.mNeiGong + "/" + Global.mInterClient.mMainCharacter.mMaxNeiGong;
        neiGongBar.value = (float)(Global.mInterClient.mMainCharacter.mNeiGong) / Global.mInterClient.mMainCharacter.mMaxNeiGong;

        // Attack and defense values show as a min-max range, for example "10-25".
        DC.text = Global.mInterClient.mMainCharacter.mDC + "-" + Global.mInterClient.mMainCharacter.mMaxDC;
        MC.text = Global.mInterClient.mMainCharacter.mMC + "-" + Global.mInterClient.mMainCharacter.mMaxMC;
        SC.text = Global.mInterClient.mMainCharacter.mSC + "-" + Global.mInterClient.mMainCharacter.mMaxSC;

        AC.text = Global.mInterClient.mMainCharacter.mAC + "-" + Global.mInterClient.mMainCharacter.mMaxAC;
        MAC.text = Global.mInterClient.mMainCharacter.mMAC + "-" + Global.mInterClient.mMainCharacter.mMaxMAC;

        ZhunQue.text = Global.mInterClient.mMainCharacter.mAccuracy.ToString();
        ShanBi.text = Global.mInterClient.mMainCharacter.mDodge.ToString();
        // The crit rate is stored in hundredths of a percent, so 1250 becomes "12.50%". The
        // "#0.00" format keeps a leading zero, so 5 becomes "0.05%".
        BaoJi.text = (Global.mInterClient.mMainCharacter.mCritRate / 100f).ToString("#0.00") + "%";
        BaoJiForce.text = Global.mInterClient.mMainCharacter.mCritical.ToString();

        Curse.text = Global.mInterClient.mMainCharacter.mPKValue.ToString();

		// This is called after the null check above because UpdateLuck does not check the
		// character itself.
		UpdateLuck ();
	}

    /// <summary>
    /// 武力
    /// </summary>
    private void SetPower()
    {
        // Shows the job's maximum attack stat: DC for PHYSICIANS, MC for MAGICIAN and SC for
        // TAOISM. Any other job leaves Power unchanged. There is no null check, so the caller must
        // make sure the character exists.
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case (int)ServiceEnum.ConsignVocationLimit.PHYSICIANS:
                Power.text = Global.mInterClient.mMainCharacter.mMaxDC.ToString();
                break;
            case (int)ServiceEnum.ConsignVocationLimit.MAGICIAN:
                Power.text = Global.mInterClient.mMainCharacter.mMaxMC.ToString();
                break;
            case (int)ServiceEnum.ConsignVocationLimit.TAOISM:
                Power.text = Global.mInterClient.mMainCharacter.mMaxSC.ToString();
                break;
        }
    }

	/// <summary>
	/// 更新幸运值
	/// </summary>
	private void UpdateLuck()
	{
		LUK.text = Global.mInterClient.mMainCharacter.mLuckyValue.ToString();
	}
	
	public void ClickSound()
	{
		Global.OpenCloseSound();
	}

    public void GetStrongClick()
    {
        // Opens the "afmenu" window with a full-shield message titled "我要变强" and the "menu_nolist"
        // setting.
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("我要变强", (string)null, (object)null, "menu_nolist"));
    }
}
