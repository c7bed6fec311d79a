using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The head panel at the top left: the character's level and name, hp and mp, gold and ingots, and the
/// attack mode's name.
/// </summary>
public class LeftTopController : MonoBehaviour
{
    public static LeftTopController Instance;

    public UIMsgReceive _UIMsgReceive;
    public UILabel mLevelLabel;
    public UILabel mNameLabel;
    public UISlider mHpBar;
    public UISlider mMpBar;
    public UILabel mYuanbaoLabel;
    public UILabel mJinbiLabel;
    public UILabel mAttackModeLabel;
    public UILabel mCritText;
    public List<GameObject> RedPoints = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public void start()
    {
        UpdateLevelAndName();
        UpdateHpMp();
        UpdatePower();
        UpdateYuanbaoJinbi();
    }

    InterMsg.InterCharacter Character
    {
        get { return Global.mInterClient == null ? null : Global.mInterClient.mMainCharacter; }
    }

    public void UpdateLevelAndName()
    {
        if (Character == null)
        {
            return;
        }
        SetText(mLevelLabel, Character.mLevel.ToString());
        SetText(mNameLabel, Global.ChangeAreaNumber(Character.mName));
    }

    public void UpdateHpMp()
    {
        if (Character == null)
        {
            return;
        }
        if (mHpBar != null && Character.mMaxHp > 0)
        {
            mHpBar.value = (float)Character.mHp / Character.mMaxHp;
        }
        if (mMpBar != null && Character.mMaxMp > 0)
        {
            mMpBar.value = (float)Character.mMp / Character.mMaxMp;
        }
    }

    /// <summary>The power changed: the head shows it with the level.</summary>
    public void UpdatePower()
    {
        UpdateLevelAndName();
    }

    public void UpdateYuanbaoJinbi()
    {
        if (Character == null)
        {
            return;
        }
        SetText(mYuanbaoLabel, Character.mVCoin.ToString());
        SetText(mJinbiLabel, Character.mGameMoney.ToString());
    }

    /// <summary>Takes the last critical hit's text away.</summary>
    public void ClearCritText()
    {
        SetText(mCritText, string.Empty);
    }

    /// <summary>Tells when a skill cannot hit the target in the current attack mode (peace hits no player).</summary>
    public void AttackModePrompt(int skillID)
    {
        if (Character != null && Character.mAttackMode == Global.PLAYER_ATTACK_PEACE
            && DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget != null
            && DisplayMap.mTarget.AttackTarget.mObjectType == Global.GAMEOBJECT_OTHER_PLAYER)
        {
            Global.Alert("和平模式下不能攻击玩家");
        }
    }

    public void SetAttackMode(string mode)
    {
        SetText(mAttackModeLabel, mode);
    }

    static void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
}
