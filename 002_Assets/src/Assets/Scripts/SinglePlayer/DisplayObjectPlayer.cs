/*
 * Holds the state of one figure on the map and applies server updates to it. The dress, HP, name,
 * title and buff calls store values in fields. The movement calls set mPlayer's direction and
 * action and move the figure with set_position. The combat calls only broadcast a PlayerEventData
 * under MSG_PLAYER_EVENT, carrying this object, an action code and any effect. force_idle, die and
 * relive set mState and mPlayer.Action together.
 */
using UnityEngine;
using ZalvaNo;
using ZalvaNo.InterSource;

/// <summary>
/// A player, monster, NPC or summoned creature on the map: its looks (parts), hp, name, titles and actions.
/// Each action it shows is told to the game as a PlayerEventData (message 33062), which the sound and hook listen to.
/// </summary>
public class DisplayObjectPlayer : DisplayPixesObject
{
    /// <summary>
    /// Codes for PlayerEventData.action. This class sends only EVENT_SKILL, EVENT_MAGIC and
    /// EVENT_BEEN_HIT.
    /// </summary>
    public const int EVENT_CATCH = 1;
    public const int EVENT_SLAY = 2;
    public const int EVENT_SKILL = 3;
    public const int EVENT_MAGIC = 4;
    public const int EVENT_FLY = 5;
    public const int EVENT_BEEN_HIT = 6;
    public const int MSG_PLAYER_EVENT = 33062;

    public uint mID;
    public string mName = string.Empty;
    public string mShowName = string.Empty;
    public int mLevel;
    public int mRebornLevel;
    public int mGender;
    public int mGhostJob;
    public int mState;
    public int mCurHp;
    public int mMaxHp;
    public int mNeiGong;
    public int mMaxNeiGong;
    public int mEquipEffect;
    public bool mIsMain;
    public bool mSpecialMonster;
    public bool mWalkThrow;
    public bool mHide;
    public bool mMountClose;
    public bool isRelive;
    public bool ShowName;
    public bool ShowHp;
    public bool ShowNeigon;
    public bool mDisableMagic;
    public bool mDisablePrepare;
    public bool mDisableRun;
    public int mTitle;
    /// <summary>
    /// -1 means no flag buff. ClossFlagBuff resets it to this value.
    /// </summary>
    public int mFlagBuff = -1;
    public int mSuitMark;
    public string mGangsName = string.Empty;
    /// <summary>
    /// One item id per part, indexed by the Global.PARTS_* type. Dress ignores any type outside 0
    /// to 3.
    /// </summary>
    public int[] mParts = new int[4];

    public DisplayAnim mPlayer = new DisplayAnim();
    public Vector3 mPlayerTitlePos = new Vector3(0, 108, 0);
    public Transform EquipScaleParent;
    public npcflag Npc_flags;
    public tk2dSprite mEffect;
    public GameObject ShadowTK2D;
    public UILabel mGangsLabel;
    public GameMsgReceive _gameMsgReceive;
    public SoundSource _SkillSound;
    public SoundSource _mHeroSound;
    public SoundSource _AttackSound;

    /// <summary>
    /// A new PlayerEventData is built for each call. eff stays null for hits.
    /// </summary>
    protected void SendEvent(int action, Eff eff = null)
    {
        MsgDispatch.SendMsg(MSG_PLAYER_EVENT, new PlayerEventData { actor = this, action = action, skillEffect = eff });
    }

    /// <summary>Puts on a part (Global.PARTS_*) by its item id.</summary>
    public void Dress(int type, int id)
    {
        if (type >= 0 && type < mParts.Length)
        {
            mParts[type] = id;
        }
    }

    /// <summary>Puts on a part; a part the ghost keeps hidden (an id of 0) takes the saved item.</summary>
    public void AutoDress(int type, int id, InterMsg.InterGhost ghost)
    {
        if (id == 0 && ghost != null)
        {
            // Only cloth and weapon have saved ids on the ghost, so any other part with id 0 stays
            // 0. For example, PARTS_WEAPON with id 0 takes ghost.mSaveWeaponItemID.
            id = type == Global.PARTS_CLOTH ? ghost.mSaveClothItemID : type == Global.PARTS_WEAPON ? ghost.mSaveWeaponItemID : 0;
        }
        Dress(type, id);
    }

    public void SetHP(int hp, int maxHp, bool dead)
    {
        mCurHp = hp;
        mMaxHp = maxHp;
        // Only a death changes mState here. A live update leaves the state as it was, and only
        // relive brings it back to standing.
        if (dead)
        {
            mState = Actions.ACT_DIE;
        }
    }

    public void SetNeigong(int neigong, int maxNeigong)
    {
        mNeiGong = neigong;
        mMaxNeiGong = maxNeigong;
    }

    public void SetName(string nameStr, int color, bool vip)
    {
        mName = nameStr;
        // Stores the string in mName, then hands it to the five-argument SetName with 0 as its
        // third and fourth arguments.
        SetName(nameStr, color, 0, 0, vip);
    }

    public void SetShowName()
    {
        if (mTextName != null)
        {
            // The name shows only while ShowName is set and mHide is clear. Call this again after
            // changing either one.
            mTextName.gameObject.SetActive(ShowName && !mHide);
        }
    }

    public void Show_gangsName(string name, int color)
    {
        mGangsName = name;
        if (mGangsLabel != null)
        {
            // The label is shown on every call, even for an empty name. Close_gangsName hides it
            // and clears mGangsName.
            mGangsLabel.text = name;
            mGangsLabel.color = RGB(color);
            mGangsLabel.gameObject.SetActive(true);
        }
    }

    public void Close_gangsName()
    {
        mGangsName = string.Empty;
        if (mGangsLabel != null)
        {
            mGangsLabel.gameObject.SetActive(false);
        }
    }

    public void SetShadowTK2DState(bool show)
    {
        if (ShadowTK2D != null)
        {
            ShadowTK2D.SetActive(show);
        }
    }

    /// <summary>Keeps the titles over the head at the name's height.</summary>
    public void headgearPos()
    {
        if (mTextName != null)
        {
            // Resets the name label to mPlayerTitlePos, which defaults to 108 units up.
            mTextName.transform.localPosition = mPlayerTitlePos;
        }
    }

    public void AddTitle(int title)
    {
        mTitle = title;
    }

    public void DeleteTitle()
    {
        mTitle = 0;
    }

    public void ShowTitle()
    {
        headgearPos();
    }

    public void CreatSuitBuff(int suitMark)
    {
        mSuitMark = suitMark;
    }

    public void CreatFlagBuff(int flag)
    {
        mFlagBuff = flag;
    }

    public void ClossFlagBuff()
    {
        mFlagBuff = -1;
    }

    public void BuffRisingText(int buff)
    {
    }

    public void Add_Injury(int change, uint attackerID, bool crit, int flags)
    {
        Add_HPChangeTips(change);
    }

    public void Add_HPChangeTips(int change)
    {
    }

    public void walk(int dir, int newx, int newy)
    {
        mPlayer.Direction = dir;
        // When mMountClose is set, the on-foot run is used; otherwise the mounted run is used.
        mPlayer.Action = mMountClose ? Actions.ACT_RUN : Actions.ACT_RUN_MOUNT;
        set_position(newx, newy);
    }

    /// <summary>Stops where the server says it stands.</summary>
    public void force_idle(int dir, int newx, int newy)
    {
        // Unlike walk, this also sets mState, so the figure's logical state becomes standing.
        mPlayer.Action = Actions.ACT_STAND;
        mState = Actions.ACT_STAND;
        set_position(newx, newy);
    }

    public void trun(int dir)
    {
        mPlayer.Direction = dir;
    }

    public void attack(Eff eff)
    {
        SendEvent(EVENT_SKILL, eff);
    }

    public void magic(Eff eff)
    {
        SendEvent(EVENT_MAGIC, eff);
    }

    public void injury()
    {
        SendEvent(EVENT_BEEN_HIT);
    }

    public void die()
    {
        mState = Actions.ACT_DIE;
        mPlayer.Action = Actions.ACT_DIE;
    }

    public void relive()
    {
        // Clears isRelive and returns both the state and the animation to standing.
        isRelive = false;
        mState = Actions.ACT_STAND;
        mPlayer.Action = Actions.ACT_STAND;
    }
}
