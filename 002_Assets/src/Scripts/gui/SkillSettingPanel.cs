/*
 * Drives the skill-setting window. It lists the character's usable active skills as
 * SkillSettingItem entries and creates one SkillSettingPage for the shortcut wheel. The current
 * choice lives in two fields: selectedItem for a highlighted list skill, and quickItemParam for
 * the id and type waiting to be placed. Wheel data comes from the semicolon-separated
 * RotaryContrillers.RotaryDetailString, which InitPageData parses into eight slots and hands to
 * the page. After each change the page calls back into ClickItem, ClearQuickItemParam,
 * ClearSelectedItem and RefreshPageData. Start creates the page, loads its data and may start a
 * three-step guide chained through named callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSettingPanel : CustomBehavior
{
    /// <summary>
    /// Type 1 carries a bool guide flag and type 2 a SetQuickItemParam to preselect; Init casts
    /// param to match.
    /// </summary>
    public class InitParam
    {
        public int type;
        public object param;
    }

    /// <summary>
    /// itemID is a skill or item id and type a ShortCutBar.ShortCutType value. position is the
    /// item's bag position, which only item placement passes on.
    /// </summary>
    public class SetQuickItemParam
    {
        public int itemID;
        public int position;
        public int type;
    }

    public SkillSettingItem itemPrefab;
    public UIGrid skillGrid;
    public GameObject mItemPanel;
    public GameObject mCloseChose;
    public GameObject mCloseChose2;
    public GameObject mItemBeChosed;
    public UISprite spritePageBig;

    public SkillSettingPage pagePrefab;
    public Transform pageParent;
    public Shader skillIconShader;      //皮肤用的shader
    public Texture2D maskTex;		    //皮肤用的mask

    /// <summary>
    /// Set through Init type 1 and cleared in OnGuide3; TryGuide and OnGuide2 show guide steps only
    /// while it is true.
    /// </summary>
    private bool hasGuide;
    private SkillSettingPage page;

    List<SkillSettingItem> mSkillList = new List<SkillSettingItem>();
    

    private SkillSettingItem selectedItem;      //选中的技能，用于选中技能的标记

    //从技能栏和道具栏 中 点击选中的物品ID及类型
    private SetQuickItemParam quickItemParam;

    /// <summary>
    /// Null is ignored and unknown types change nothing. A param of another class, or a payload of
    /// the wrong type, throws on the cast.
    /// </summary>
    public override void Init(object param)
    {
        if (param == null)
        {
            return;
        }
        InitParam tempParam = (InitParam)param;
        switch (tempParam.type)
        {
            case 1:
                {
                    hasGuide = (bool)tempParam.param;
                    break;
                }
            case 2:
                {
                    quickItemParam = (SetQuickItemParam)tempParam.param;
                    break;
                }
        }
    }
    public void TrySetSkill(Vector3 position, int selectSkillID)
    {
        page.TrySetSkill(position, selectSkillID);
    }
    /// <summary>
    /// Highlights only the clicked list entry and lights the wheel against its id. It then resets
    /// the page's lastPosition, so the next slot click places rather than moves, and stores the
    /// skill as the pending selection.
    /// </summary>
    public void ClickSkill(SkillSettingItem item)
    {
        selectedItem = item;
        mCloseChose.SetActive(true);
        mCloseChose2.SetActive(true);
        foreach (SkillSettingItem skill in mSkillList)
        {
            skill.SetSelectedLightActive(false);
        }
        selectedItem.SetSelectedLightActive(true);
        int skillId = item.GetDetail().mSkillID;

        page.SetButtonLight(true, skillId);
        page.InitData();
        SetQuickItemParam param = new SetQuickItemParam();
        param.itemID = skillId;
        param.type = (int)ShortCutBar.ShortCutType.SKILL;
        quickItemParam = param;
    }

    /// <summary>
    /// Used both by the item list and by the wheel page when it picks up a slot. The item list
    /// passes the entry's transform to place the marker; the page passes none, so the marker is not
    /// moved.
    /// </summary>
    public void ClickItem(SetQuickItemParam item, Transform trans = null)
    {
        quickItemParam = item;
        mCloseChose.SetActive(true);
        mCloseChose2.SetActive(true);
        if (trans != null)
        {
            mItemBeChosed.transform.localPosition = trans.localPosition;
            mItemBeChosed.SetActive(true);
        }
        page.SetButtonLight(true, item.itemID);
    }
    public SkillSettingItem GetSelectedItem()
    {
        return selectedItem;
    }
    public SetQuickItemParam GetQuickItemParam()
    {
        return quickItemParam;
    }
    /// <summary>
    /// Returns early when nothing is pending, so the close-choice objects are then left as they
    /// are.
    /// </summary>
    public void ClearQuickItemParam()
    {
        if (quickItemParam == null)
        {
            return;
        }
        quickItemParam = null;
        mCloseChose.SetActive(false);
        mCloseChose2.SetActive(false);
        mItemBeChosed.SetActive(false);
    }
    public void ClearSelectedItem()
    {
        if (selectedItem == null)
        {
            return;
        }
        selectedItem.SetSelectedLightActive(false);
        selectedItem = null;
        mCloseChose.SetActive(false);
        mCloseChose2.SetActive(false);
        mItemBeChosed.SetActive(false);
    }
    /// <summary>
    /// InitSkillPage must come first because InitPageData calls page.Init. TryGuide then needs
    /// mSkillList filled and does nothing while it is empty.
    /// </summary>
    void Start()
    {
        InitSkillPage();
        InitPageData(RotaryContrillers.RotaryDetailString, SkillSettingPage.nowPage);
        TryGuide();
    }

    /// <summary>
    /// Toggles the shared page number between 1 and 2 and swaps the sprite; the wheel data is not
    /// reloaded here.
    /// </summary>
    public void ChangePage()
    {
        if (SkillSettingPage.nowPage == 1)
        {
            SkillSettingPage.nowPage = 2;
            spritePageBig.spriteName = "lan2";
        }
        else
        {
            SkillSettingPage.nowPage = 1;
            spritePageBig.spriteName = "cheng1";
        }

    }

    public void RefreshPageData()
    {
        InitPageData(RotaryContrillers.RotaryDetailString, SkillSettingPage.nowPage);
    }

    /// <summary>
    /// Rebuilds the list from SkillParam.data, reading the skill id from column 0 of each row. It
    /// keeps skills that belong to the character's job, that the character owns and whose
    /// definition is active. Existing entries are hidden and cleared first, then reused in order,
    /// and new ones are made once they run out. With three pooled entries and five matching skills,
    /// three are reused and two created; surplus pooled entries stay hidden.
    /// </summary>
    public void StartSkill()
    {
        int skillNumTotal = SkillParam.data.GetLength(0);
        int useableIndex = 0;
        foreach (SkillSettingItem item in mSkillList)
        {
            item.gameObject.SetActive(false);
            item.ClearData();
        }

        for (int i = 0; i < skillNumTotal; i++)
        {
            int skillID = SkillParam.data[i, 0];

            if (!SkillUtil.IsMyJobSkill(skillID)) 
            {
                continue;
            }
            if (SkillUtil.IsHasSkill(skillID))
            {
                SkillDetail skillData = new SkillDetail();
                skillData.mSkillID = skillID;
                // The owned skill's level picks the definition, so that level must lie between 1
                // and 15 for GetInterSkillDef to return one.
                InterMsg.InterSkill skill = (InterMsg.InterSkill)Global.mInterClient.mMainCharacter.mSkills[skillID];
                skillData.mSkillLevel = skill.mLevel;
                InterMsg.InterSkillDef skillDef = GetInterSkillDef(skillData.mSkillID, skillData.mSkillLevel);
                int skill_type = skillDef.skill_Type;
                if (skill_type != (int)Skill.SkillType.ACTIVE)
                {
                    continue;
                }
                skillData.mSkillName = skillDef.skillName;
                if (useableIndex < mSkillList.Count)
                {
                    mSkillList[useableIndex].Init(skillData, this);
                    mSkillList[useableIndex].gameObject.SetActive(true);
                }
                else
                {
                    SkillSettingItem temp = MakeItem(skillData);
                    mSkillList.Add(temp);
                }
                useableIndex++;
            }
        }
        skillGrid.Reposition(); 
    }

    /// <summary>
    /// Returns entry level - 1 from the skill's list; for example, level 3 gives index 2. Unknown
    /// ids and levels outside 1 to 15 give null.
    /// </summary>
    public InterMsg.InterSkillDef GetInterSkillDef(int skill_id, int level)
    {
        if (SkillParam.skillDefDesp.ContainsKey(skill_id))
        {
            List<InterMsg.InterSkillDef> skillDefList = SkillParam.skillDefDesp[skill_id];
            if (level > 0 && level <= 15)
            {
                return skillDefList[level - 1];
            }
        }
        return null;
    }

    /// <summary>
    /// Resets the shared page number to 1 and instantiates the wheel page under pageParent at unit
    /// scale and zero offset.
    /// </summary>
    private void InitSkillPage()
    {
        SkillSettingPage.nowPage = 1;
        page = (SkillSettingPage)Instantiate(pagePrefab);
        page.transform.parent = pageParent;
        page.transform.localScale = Vector3.one;
        page.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Does nothing for a null or empty string or one without ';'. Each of the eight slots takes
    /// five fields: id at 5*i, type at 5*i+1 and icon id at 5*i+3, and a missing or non-numeric
    /// field leaves 0. For slot 2 those are fields 10, 11 and 13. Exceptions, including any thrown
    /// from page.Init, are logged and swallowed.
    /// </summary>
    private void InitPageData(string detail, int nowPage)
    {
        if (string.IsNullOrEmpty(detail))
        {
            return;
        }
        try
        {
            if (detail.Contains(";"))
            {
                List<SkillSettingIconData> dataList = new List<SkillSettingIconData>();
                string[] s1 = detail.Split(';');
            
                for (int i = 0; i < 8; i++)
                {
                    SkillSettingIconData tempIconData;  
                    tempIconData = new SkillSettingIconData();

                    //技能ID
                    int id = 0;
                    if (s1.Length > i * 5 && int.TryParse((s1[i * 5]), out id))
                    {
                        tempIconData.id = id;
                    }
                    
                    //技能类型
                    int type = 0;
                    if (s1.Length > i * 5 + 1 && int.TryParse((s1[i * 5 + 1]), out type))
                    {
                        tempIconData.type = type;
                    }
                    
                    //技能的实际图标ID
                    int iconid = 0;
                    if (s1.Length > i * 5 + 3 && int.TryParse((s1[i * 5 + 3]), out iconid))
                    {
                        tempIconData.iconid = iconid;
                    }
                    dataList.Add(tempIconData);
                }
                
                page.Init(dataList, this);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("equip skill failed:" + e.Message);
        }
    }
    /// <summary>
    /// Carries the target texture and the mask through the loader to LoadDone.
    /// </summary>
    struct LoadParam
    {
        public UITexture texture;
        public Texture maskTexture;
    }

    /// <summary>
    /// Skills load their image by skill id, and items by icon id converted through
    /// ToolsID2String.tran; any other type loads nothing.
    /// </summary>
    private void SetOneSkill(UITexture skillTexture, int id, int type, int iconid, Texture maskTex)
    {
        LoadParam param;
        param.texture = skillTexture;
        param.maskTexture = maskTex;

        if (type == (int)ShortCutBar.ShortCutType.SKILL)    //如果是技能类型
        {
            int skillKey = id;

            string url = "data/s/skill" + skillKey + ".jpg";

            Global.netload.LoadData(url, new ZalvaNo.LoadCallback(LoadDone), param, false);
        }
        else if (type == (int)ShortCutBar.ShortCutType.ITEM) //如果是道具类型
        {
            int itemID = iconid;

            string url = "data/i/" + ToolsID2String.tran(itemID) + ".png";
            Global.netload.LoadData(url, new ZalvaNo.LoadCallback(LoadDone), param, false);
        }
    }

    /// <summary>
    /// 资源加载完成回调函数
    /// </summary>
    /// <param name="retValue"> 返回的字节流 </param>
    /// <param name="param"> 加载参数 </param>
    private void LoadDone(object retValue, object param)
    {
        // A null byte array or a failed conversion leaves the target texture unchanged.
        byte[] bytes = (byte[])retValue;

        LoadParam info = (LoadParam)param;

        if (bytes != null)
        {
            Texture2D tx = Global.byte2texture(bytes);

            if (tx != null)
            {
                SetSkillTexture(info.texture, tx, info.maskTexture);
            }
        }
    }

    /// <summary>
    /// Creates a new material for each icon, with the panel's shader, the icon as main texture and
    /// the mask under _Mask.
    /// </summary>
    private void SetSkillTexture(UITexture uiTexture, Texture icon, Texture maskTexture)
    {
        Material material = new Material(skillIconShader);
        material.mainTexture = icon;
        material.SetTexture("_Mask", maskTexture);
        uiTexture.material = material;
    }

    /// <summary>
    /// Instantiates an entry, adds it to the grid and initializes it; StartSkill repositions the
    /// grid afterwards.
    /// </summary>
    private SkillSettingItem MakeItem(SkillDetail detail)
    {
        SkillSettingItem item = (SkillSettingItem)Instantiate(itemPrefab);
        skillGrid.AddChild(item.transform);
        item.transform.localScale = Vector3.one;
        item.Init(detail, this);
        return item;
    }

    //消除技能栏快捷键
    public void OnClear()
    {
        // Clears all eight wheel slots, 0 to 7, then reloads the page data so the buttons follow.
        Global.uiMsgReceive.Rotary.ClearButton(0);
        Global.uiMsgReceive.Rotary.ClearButton(1);
        Global.uiMsgReceive.Rotary.ClearButton(2);
        Global.uiMsgReceive.Rotary.ClearButton(3);
        Global.uiMsgReceive.Rotary.ClearButton(4);
        Global.uiMsgReceive.Rotary.ClearButton(5);
        Global.uiMsgReceive.Rotary.ClearButton(6);
        Global.uiMsgReceive.Rotary.ClearButton(7);
        RefreshPageData();
        PlaySound();
    }

    public void OnSkill()
    {
        skillGrid.gameObject.SetActive(true);
        mItemPanel.SetActive(false);
        PlaySound();
    }

    public void OnItem()
    {
        skillGrid.gameObject.SetActive(false);
        mItemPanel.SetActive(true);
        PlaySound();
    }

    private void PlaySound()
    {
        Global.OpenCloseSound();
    }
    /// <summary>
    /// Turns all slot lights off and drops both selections. The close-choice objects are hidden
    /// here even when neither selection was set, a case the early returns in the Clear methods
    /// skip.
    /// </summary>
    public void CloseChose()
    {
        page.SetButtonLight(false);
        ClearSelectedItem();
        ClearQuickItemParam();
        mCloseChose.SetActive(false);
        mCloseChose2.SetActive(false);
        mItemBeChosed.SetActive(false);
    }


    /// <summary>
    /// The first guide step points at the first list entry. Each step names the next method by
    /// string, so OnGuide1, OnGuide2 and OnGuide3 must keep those names.
    /// </summary>
    private void TryGuide()
    {
        if (mSkillList.Count < 1)
        {
            return;
        }
        Transform tran = mSkillList[0].transform;
        if (hasGuide && GuideTip.Instance != null)
        {
            GuideTip.Instance.ShowGuide(tran, "yuan", 72, 72, 2, gameObject, "OnGuide1", null, "点击技能", 99, 0, true);
        }
    }
    /// <summary>
    /// Performs the guided click on the first skill, then points the guide at wheel slot 0.
    /// </summary>
    private void OnGuide1()
    {
        ClickSkill(mSkillList[0]);
        Transform tran = page.GetGuideTransform();
        GuideTip.Instance.ShowGuide(tran, "yuan", 72, 72, 2, gameObject, "OnGuide2", null, "点击放入", 102, 0, true);
    }
    private void OnGuide2()
    {
        // Places the selected skill into slot 0 as a real click would. "0" differs from the reset
        // haveSetPos string, so the placement is not skipped.
        page.OnIconClick("0");
        if (hasGuide && GuideTip.Instance != null)
        {
            GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, gameObject, "OnGuide3", null, "点击关闭", 99, 0, true);
        }
    }
    /// <summary>
    /// Ends the guide: for the ANXING job it closes the afmenu window and starts the wheel's skill
    /// guide; otherwise it closes the guide tip.
    /// </summary>
    private void OnGuide3()
    {
        //从天赋指引过来的引导，现在已经完成了
        hasGuide = false;
        if (Global.mInterClient.mMainCharacter.mJob == (int)NewBehavior.MainCharacter.CHARACTER_JOB.ANXING)
        {
            UIManager.GetInstance().Close("afmenu");
            Global.uiMsgReceive.Rotary.ShowOpenSkillGuide();
        }
        else
        {
            if (GuideTip.Instance != null)
            {
                GuideTip.Instance.CloseGuide(true);
            }
        }
    }
}
