/*
 * Runs the skill window. StartSkill turns each row of SkillParam.data that belongs to the player's
 * job into a SkillDetail, merging learned-skill data from the main character with level
 * definitions from SkillParam, and shows each one as a pooled skillItem in a grid. ClickSkill
 * fills the current and next level panels, icons and auto-play toggle for the chosen skill.
 * Auto-play choices live in SkillParam.skillAutoPlay and PlayerPrefs, and skills 106 and 107 are
 * never both left on by a toggle. Init's parameter picks between building the list, opening the
 * quick-setting panel, and a return path.
 */
using System.Collections.Generic;
using InterMsg;
using ZalvaNo;
using UnityEngine;

public partial class Skill : CustomBehavior
{
    public GameObject skillItem;
    public GameObject nextSkillContent;

    public UILabel skillFull;
    public UIGrid itemGrid;
    public UIScrollView scrollView;

    public Shader Item_Shader;
    public Texture2D maskTex;
    public UILabel mCurSkillName;

    public UILabel mCurSkillLevel;
    public UILabel mCurSkillTips;

    public UILabel labelSkillType;

    public UILabel mNextSkillName;
    public UILabel mNextSkillLevel;
    public UILabel mNextSkillNeedLevel;
    public UILabel mNextSkillTips;


    public GameObject mAutoPlay;
    public GameObject mAutoPlayBut;

    public SkillSettingItem mUpSkillItem;
    public SkillSettingItem mDownSkillItem;

    public GameObject mSkillPanel;
    public GameObject mSkillSettingPanel;

    /// <summary>
    /// ItemArr holds the shown items in grid order; ItemPool holds deactivated items that
    /// ItemHander reuses before it instantiates new ones.
    /// </summary>
    List<skillItem> ItemArr = new List<skillItem>();

    List<GameObject> ItemPool = new List<GameObject>();

    private SkillDetail mCurSkillDetail;

    private SkillDetail mFireSwordSkill;
    private SkillDetail mChaseSunSkill;

    private Transform mCurSkillTran;

    private int genItemIndex;

    private ShortcutGrayPanel shortGrayPanel;

    private int mCurSkillID;
    private UIMsgReceive uiMsgReceive;

    private bool needToAnimation;
    private int nextLevelRequireRoleLevel;

    /// <summary>
    /// The first learned skill is auto-selected only on the first build of the list.
    /// </summary>
    bool isFirstInit = true;

    /// <summary>
    /// Stays true until a list build, so GoBack builds the list only when Init(null) has not
    /// already done it.
    /// </summary>
    bool isFirstOpenSkill = true;

    /// <summary>
    /// A null param builds the list. An int 2 opens quick setting; an int 1 closes the item tip and
    /// sets needToAnimation; other ints do nothing. A non-null value that is not a boxed int throws
    /// InvalidCastException when unboxed.
    /// </summary>
    public override void Init(object param)
    {
        if (param == null)
        {
            StartSkill();
            isFirstOpenSkill = false;
            return;
        }

        int lValue = (int)param;
        if (lValue == 2)
        {
            QuikeSetting();
            return;
        }
        if (lValue == 1)
        {//back
            ItemTipPanel.Instance.CloseTip();
            needToAnimation = true;
        }   
    }

    void Awake()
    {
        uiMsgReceive = Global.uiMsgReceive;
        // On InterResReady the required-level label is recoloured; the listener is removed in
        // OnDestroy.
        MsgDispatch.AddListener(EventTypeEnum.InterResReady, OnLevelChangeResp);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(EventTypeEnum.InterResReady, OnLevelChangeResp);
        Global.RemoveTexResoure(maskTex, true);
    }

    void Start()
    {
    }

    void OnResSkillDesp(object param)
    {
        Dictionary<string, object> skillDesp = (Dictionary<string, object>)param;
        UpdateSkillTips(skillDesp);
    }

    void OnLevelChangeResp(object param)
    {
        UpdateLevelRequired();
    }

    void StartSkill()
    {
        // Current items go back to the pool first, so a rebuild reuses them instead of adding
        // duplicates.
        for (int i = 0; i < ItemArr.Count; ++i)
        {
            ItemArr[i].gameObject.SetActive(false);
            ItemPool.Add(ItemArr[i].gameObject);
        }
        ItemArr.Clear();
        int count = SkillParam.data.GetLength(0);

        for (int i = 0; i < count; ++i)
        {
            int id = SkillParam.data[i, 0];
            if(!SkillUtil.IsMyJobSkill(id))
            {
                continue;
            }
            SkillDetail detail = new SkillDetail();
            detail.mCurMagic = 0;
            if (SkillUtil.IsHasSkill(id) == true)
            {
                // Learned skills take level, experience and power bonus from the character's skill
                // entry, looked up by ID.
                InterSkill interSkill = (InterSkill)Global.mInterClient.mMainCharacter.mSkills[id];
                detail.mSkillID = interSkill.mTypeID;
                detail.mSkillLevel = interSkill.mLevel;
                detail.mCurExp = interSkill.mExp;
                detail.mPowerAdd = interSkill.power_add;
                detail.mIsActive = true;
            }
            else
            {
                detail.mSkillID = id;
                detail.mSkillLevel = 1;
                detail.mCurExp = 0;
                if (id == 800)
                {
                    detail.mIsActive = true;
                    detail.mCurCD = 0;
                    detail.mCurMagic = 0;
                }
                else
                {
                    detail.mIsActive = false;
                    // Column 2 is the CD shown for an unlearned skill, for example 10 for skill
                    // 106.
                    detail.mCurCD = SkillParam.data[i, 2];
                    // Integer arithmetic: for row 104, 3 + 5 * 2 / 4 = 3 + 10 / 4 = 3 + 2 = 5.
                    detail.mCurMagic = SkillParam.data[i, 6] + SkillParam.data[i, 5] * 2 / 4;
                }
            }

            // Every listed skill needs a level-table entry at its level; a null def here throws.
            InterSkillDef def = SkillParam.GetInterSkillDef(detail.mSkillID, detail.mSkillLevel);
            detail.mSkillType = def.skill_Type;
            detail.mCurLevel = def.skillNeedLv;
            detail.mSkillName = def.skillName;
            detail.mTip = def.desp;

            // Only levels 1 and 2 load next-level data, so at level 3 mMaxExp stays -1 and IsMax
            // is true once the skill is active.
            if (detail.mSkillLevel < 3)
            {
                InterSkillDef def1 = SkillParam.GetInterSkillDef(detail.mSkillID, detail.mSkillLevel + 1);
                detail.mMaxExp = def1.skillCost;
                detail.mNextNeedLevel = def1.skillNeedLv;
                detail.mNextSkillName = def1.skillName;
				detail.mNeedItemID = def1.skillNeedItem;
                detail.mNextTip = def1.desp;
            }
            ItemHander(detail);
            if (detail.mSkillID == 106)
            {
                mFireSwordSkill = detail;
            }
            else if (detail.mSkillID == 107)
            {
                mChaseSunSkill = detail;
            }
        }
    }

    void defaultClick()
    {
        ItemArr[0].OnClick();
    }

    void ItemHander(SkillDetail skillDetail)
    {
        GameObject item = null;
        if (ItemPool.Count > 0)
        {
            item = ItemPool[0];
            ItemPool.RemoveAt(0);
        }
        else
        {
            item = GameObject.Instantiate(skillItem) as GameObject;
        }
        SetItem(item, skillDetail);
        // Selects the first learned skill in build order, then clears the flag so later builds
        // keep the user's choice.
        if (isFirstInit && SkillUtil.IsHasSkill(skillDetail.mSkillID))
        {
            ClickSkill(item.transform, skillDetail, null);
            isFirstInit = false;
        }
    }

    void SetItem(GameObject item, SkillDetail skillDetail)
    {
        skillItem sitem = item.GetComponent<skillItem>();
        itemGrid.AddChild(sitem.transform);
        item.transform.localScale = Vector3.one;

        // Repositioning after each add keeps the grid laid out as items arrive.
        itemGrid.Reposition();

        genItemIndex++;

        sitem.skill = this;
        sitem.Init(skillDetail);
        sitem.SetDragView(scrollView);

        ItemArr.Add(sitem);
        // Names carry their position, e.g. the third item becomes "3_Item" plus the skill name.
        item.name = ItemArr.Count + "_Item" + skillDetail.mSkillName;
    }

    public void UpdateSkillTips(Dictionary<string, object> param)
    {
        // The dictionary must hold all four keys with int and string values. Version -1 means no
        // update, and only the first item with the matching ID is changed.
        int version = (int)param["iVersion"];
        int iSkillId = (int)param["iSkillId"];
        string strSkillDesp1 = (string)param["strSkillDesp1"];
        string strSkillDesp2 = (string)param["strSkillDesp2"];
        Debug.Log(strSkillDesp1);
        if (version == -1)
        {
            return;
        }
        for (int i = 0; i < ItemArr.Count; ++i)
        {
            if (ItemArr[i].mSkillDetail.mSkillID == iSkillId)
            {
                ItemArr[i].mSkillDetail.mTip = strSkillDesp1;
                ItemArr[i].mSkillDetail.mNextTip = strSkillDesp2;
                break;
            }
        }
    }

    void HandleSkillPowerAddCur(SkillDetail skillDetail)
    {
       // Shows only the first '#'-separated part of the tip, and nothing when the split is empty.
       string[] tips =  Global.SplitString(skillDetail.mTip, '#');
       if (tips.Length == 0)
       {
           return;
       }
       mCurSkillTips.text = tips[0];
    }

    /// <summary>
    /// Places now between begin and end.
    /// </summary>
    string BuildPowerAddText(string begin,string end,string now)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append(begin);
        str.Append(now);
        str.Append(end);
        return str.ToString();
    }

    /// <summary>
    /// Makes the given item the current selection and shows its name, type, level and tip. The
    /// next-level panel appears unless IsMax is true. The top and bottom icons are reloaded, the
    /// auto-play controls are set, and the selection light moves to this item.
    /// </summary>
    public void ClickSkill(Transform skillItem, SkillDetail skillDetail, UITexture texture)
    {
        mCurSkillDetail = skillDetail;
        mCurSkillTran = skillItem;
        mCurSkillTips.text = string.Empty;
        mNextSkillTips.text = string.Empty;
        //技能text
        mCurSkillName.text = skillDetail.mSkillName;
        mCurSkillID = skillDetail.mSkillID;
        labelSkillType.text = GetSkillTypeText(skillDetail);
        mCurSkillLevel.text = "Lv." + skillDetail.mSkillLevel.ToString();
        mCurSkillTips.text = skillDetail.mTip;

        if (skillDetail.IsMax == false)
        {
            skillFull.gameObject.SetActive(false);
            nextSkillContent.SetActive(true);
            //下一级技能属性
            mNextSkillName.text = skillDetail.mNextSkillName;
            mNextSkillLevel.text = "Lv." + (skillDetail.mSkillLevel + 1).ToString();
            nextLevelRequireRoleLevel = skillDetail.mNextNeedLevel;
            UpdateLevelRequired();
            mNextSkillTips.text = skillDetail.mNextTip;
        }
        else
        {
            skillFull.gameObject.SetActive(true);
            nextSkillContent.SetActive(false);
        }

        // When the caller's texture already shows an image, the loading indicators are hidden
        // right after the loads start; otherwise they stay until each load completes.
        if (texture != null && texture.mainTexture != null)
        {
            mUpSkillItem.LoadSKillIcon(skillDetail.mSkillID);
            if (mUpSkillItem.Loading.activeSelf)
            {
                mUpSkillItem.Loading.SetActive(false);
            }

            // A level-3 skill has no next level, so the lower icon is not reloaded.
            if (skillDetail.mSkillLevel < 3)
            {
                mDownSkillItem.LoadSKillIcon(skillDetail.mSkillID);
                if (mDownSkillItem.Loading.activeSelf)
                {
                    mDownSkillItem.Loading.SetActive(false);
                }
            }
        }
        else
        {
            mUpSkillItem.LoadSKillIcon(skillDetail.mSkillID);
            if (skillDetail.mSkillLevel < 3)
            {
                mDownSkillItem.LoadSKillIcon(skillDetail.mSkillID);
            }
        }
        // The indexer throws if the skill is missing from magicdef. A value of 1 shows the button
        // and the on mark, 2 shows the button with the mark hidden, and any other value hides the
        // button.
        if (SkillParam.skillAutoPlay[skillDetail.mSkillID] == 1)
        {
            mAutoPlayBut.SetActive(true);
            mAutoPlay.SetActive(true);
        }
        else if (SkillParam.skillAutoPlay[skillDetail.mSkillID] == 2)
        {
            mAutoPlayBut.SetActive(true);
            mAutoPlay.SetActive(false);
        }
        else
        {
            mAutoPlayBut.SetActive(false);
        }
        ChangeBg(skillItem.gameObject);
    }

    void UpdateLevelRequired()
    {
        mNextSkillNeedLevel.text = "Lv." + nextLevelRequireRoleLevel.ToString();

        // White when the character meets the requirement, red otherwise; level 20 against a
        // requirement of 25 shows red.
        if (Global.mInterClient.mMainCharacter.mLevel >= nextLevelRequireRoleLevel)
        {
            mNextSkillNeedLevel.color = Color.white;
        }
        else
        {
            mNextSkillNeedLevel.color = Color.red;
        }
    }

    void ChangeBg(GameObject selectItem)
    {
        for (int i = 0; i < ItemArr.Count; i++)
        {
            skillItem sitem = ItemArr[i];

            // Only the item whose object is the selected one keeps its light on.
            sitem.selectLight.SetActive(sitem.gameObject == selectItem);
        }
    }

    public void BuySkill()
    {
        // The menu opens only when the named activity menu is valid for the enabled window IDs;
        // otherwise an alert is shown.
        List<int> nids = Global.mInterClient.mEnable_Window["windownid"] as List<int>;
        if (AfWindowMgr.CheckActivityMenuValid("终极技能", nids))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("终极技能", null, null, "menu_others"));
        }
        else
        {
            Global.Alert("终极技能4级后可以购买");
        }
    }

    public void AutoPlaySkill()
    {
        // Toggles 1 to 2, and any other value to 1, then saves it under the ID-plus-name key that
        // SkillParam.ParamSkillCDJson reads back. SetAutoPlay runs in both branches, so switching
        // 106 or 107 either way also sets its partner to 2.
        if (SkillParam.skillAutoPlay[mCurSkillDetail.mSkillID] == 1)
        {
            SetAutoPlay();
            SkillParam.skillAutoPlay[mCurSkillDetail.mSkillID] = 2;
            PlayerPrefs.SetInt(mCurSkillDetail.mSkillID.ToString() + Global.mInterClient.mMainCharacter.mName, 2);
            mAutoPlay.SetActive(false);
        }
        else
        {
            SetAutoPlay();
            SkillParam.skillAutoPlay[mCurSkillDetail.mSkillID] = 1;
            PlayerPrefs.SetInt(mCurSkillDetail.mSkillID.ToString() + Global.mInterClient.mMainCharacter.mName, 1);
            mAutoPlay.SetActive(true);
        }

        {
            // Refreshes the selected item's display after the change.
            mCurSkillTran.GetComponent<skillItem>().SetSkillAutoType();
        }
    }

    /// <summary>
    /// For skill 106 the item for 107 is set to 2 and saved, and the reverse for 107; the search
    /// stops at the first match. Other skills leave everything unchanged.
    /// </summary>
    void SetAutoPlay()
    {
        if (mCurSkillDetail.mSkillID == 106)
        {
            foreach (skillItem item in ItemArr)
            {
                if (item.mSkillDetail.mSkillID == 107)
                {
                    SkillParam.skillAutoPlay[item.mSkillDetail.mSkillID] = 2;
                    item.SetSkillAutoType();
                    PlayerPrefs.SetInt(item.mSkillDetail.mSkillID.ToString() + Global.mInterClient.mMainCharacter.mName, 2);
                    return;
                }
            }
        }

        if (mCurSkillDetail.mSkillID == 107)
        {
            foreach (skillItem item in ItemArr)
            {
                if (item.mSkillDetail.mSkillID == 106)
                {
                    SkillParam.skillAutoPlay[item.mSkillDetail.mSkillID] = 2;
                    item.SetSkillAutoType();
                    PlayerPrefs.SetInt(item.mSkillDetail.mSkillID.ToString() + Global.mInterClient.mMainCharacter.mName, 2);
                    return;
                }
            }
        }
    }

    public void QuikeSetting()
    {
        mSkillPanel.SetActive(false);
        mSkillSettingPanel.SetActive(true);
        // The setting panel builds its own list every time it is opened this way.
        mSkillSettingPanel.GetComponent<SkillSettingPanel>().StartSkill();
    }

    public void GoBack()
    {
        mSkillPanel.SetActive(true);
        mSkillSettingPanel.SetActive(false);
        if (isFirstOpenSkill)
        {
            StartSkill();
            isFirstOpenSkill = false;
        }
        ClickSound();
    }

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }

    string GetSkillTypeText(SkillDetail detail)
    {
        // Type 1 gets one label in green colour markup, and every other type gets the other label
        // in red.
        if (detail.mSkillType == 1)
        {
            return "[00ff00]主动[-]";
        }
        return "[ff0000]被动[-]";
    }
}

/// <summary>
/// Display data for one skill. A field left at -1 was never filled; mMaxExp, for example, stays -1
/// for a level-3 skill because no next level is read.
/// </summary>
public class SkillDetail
{
    public int mSkillID;
    public int mSkillLevel;
    /// <summary>
    /// Set from the current level's need_player_lv.
    /// </summary>
    public int mCurLevel = -1;

    public int mCurMagic = -1;
    public int mNextMagic = -1;

    public int mCurCD = -1;

    public int mCurExp = -1;

    public int mMaxExp = -1;

    public string mSkillName;
    public string mNextSkillName;

    public string mTip = string.Empty;
    public string mNextTip = string.Empty;

    public int mSkillType;
    public int mSkillStar;

    /// <summary>
    /// An inactive skill is never max. An active one is max when mCurExp reaches mMaxExp or when
    /// its ID is 503, 401 or 102; for example, exp 50 with mMaxExp 100 is not max, while level 3
    /// with mMaxExp -1 is.
    /// </summary>
    public bool IsMax
    {
        get
        {
            return mIsActive && ( mCurExp >= mMaxExp || IsNormalAttack );
        }
    }

    private bool IsNormalAttack
    {
        get
        {
           return mSkillID == 503 || mSkillID == 401 || mSkillID == 102;
        }
    }

   public bool mIsActive;

    /// <summary>
    /// Player level needed for the next skill level, taken from that level's definition.
    /// </summary>
    public int mNextNeedLevel;
	public int mNeedItemID;

    public int mPowerAdd;
}
