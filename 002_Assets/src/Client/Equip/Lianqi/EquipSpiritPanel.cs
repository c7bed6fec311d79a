/*
 * Builds a spirit-infusion panel with two parts: a right-hand list of the main character's
 * upgradable equipment, filtered by a panel type, and a left-hand preview of the selected piece.
 * ClearAddItems rebuilds the list while holding locks on the shared item tables. It spawns one row
 * per matching item, pads the list with blank rows and selects the first row through Item_Click.
 * Each row fills in later: RefreshItem waits for the item description, sets the name colour and
 * effect, then requests the icon, which LoadDone applies. The two tab handlers set
 * m_rightPanelType before rebuilding, because the filter reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipSpiritPanel : CustomBehavior
{    
    public UISprite m_spt_equippedButton;
    public UISprite m_spt_packageButton;
    public Transform m_rightItemRoot;
    public Transform m_rightSelectedSign;
    public UISlider m_sld_rightPanelSlider;
    public UIProgressBar m_proc_spiritProc;
    public UILabel m_lbl_procText;
	/// <summary>
	/// 当前要注灵的装备信息面板
	/// </summary>
	public Transform m_currentRoot;
	/// <summary>
	/// 当前状态下，注灵后得到装备的信息面板
	/// </summary>
	public Transform m_nextRoot;
    public List<UILabel> m_currentProps;
    public List<UILabel> m_nextProps;
    public List<GameObject> m_arrows;
    public GameObject m_prefab_rightItem;
    public GameObject m_prefab_leftItem;

    /// <summary>
    /// Added to a row's local position so the selection sign sits 150 units to the right of the
    /// clicked row.
    /// </summary>
    private static Vector3 SIGN_OFFSET = new Vector3(150f, 0f, 0f);
    
    private DZCommonItem m_currentItem;
    private DZCommonItem m_nextItem;
    /// <summary>
    /// Set by Item_Click and cleared when the list is empty; OnInjectButtonClick refuses to go on
    /// while it is false.
    /// </summary>
    private bool isCurrentItem;

    /// <summary>
    /// Picks the list filter in ClearAddItems: 0 keeps negative positions, 1 keeps positions from 0
    /// up to the bag limit. It starts at 0, so Awake shows the first kind.
    /// </summary>
    private int m_rightPanelType;
    private const string help_text = "1、使用灵石精华可以获得灵力；\n2、将灵力注入到装备中，可以增加装备的战斗属性；\n3、灵石精华可以通过活动，怪物掉落，商城购买获得。\n";

    /// <summary>
    /// 默认的空装备格数
    /// </summary>
    public int EmptyEquipNum = 5;

    public List<GameObject> m_leftItemLabels = new List<GameObject>();

    #region 基本数据项
    /// <summary>
    /// Holds item positions, not type IDs; rows are built from these and later looked up by
    /// position.
    /// </summary>
    List<int> m_selectableItems = new List<int>();
    List<SevenDayItem> m_sd_items = new List<SevenDayItem>();
    #endregion

    private void Awake()
    {
        // Builds the list on first load with the default panel type 0.
        ClearAddItems();
    }

    private void ClearAddItems()
    {
        // Keeps the persistent "Selected" sign and destroys every spawned row. Unity defers
        // Destroy to the end of the frame, so the old rows still exist while the new ones are
        // created.
        foreach (Transform it in m_rightItemRoot)
        {
            if (it.name != "Selected")
            {
                Destroy(it.gameObject);
            }
        }

        m_selectableItems.Clear();
        m_sd_items.Clear();
        // Both tables are locked because IsUpgradableEquipment reads item descriptions while the
        // character's items are enumerated.
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (InterMsg.InterItem it in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    switch (m_rightPanelType)
                    {
                        case 0:
                            if (it.mPosition < 0 && IsUpgradableEquipment(it))
                            {
                                m_selectableItems.Add(it.mPosition);
                            }
                            break;
                        case 1:
                            // The position range here matches the one that later chooses the
                            // "beibao" tip sprite.
                            if (it.mPosition >= 0 && it.mPosition < (int)Sys_Bag.equipLimib_Pos.maxPosition && IsUpgradableEquipment(it))
                            {
                                m_selectableItems.Add(it.mPosition);
                            }
                            break;
                    }
                }
            }
        }

        int count = 0;
        foreach (int index in m_selectableItems)
        {
            GameObject go = GameObject.Instantiate(m_prefab_rightItem) as GameObject;
            go.transform.parent = m_rightItemRoot;
            go.transform.localScale = Vector3.one;
            // Rows stack downward 125 units apart; the first row is at y=0, the third at y=-250.
            go.transform.localPosition = new Vector3(0, -125 * count);
            ++count;
            SevenDayItem sdItem = go.GetComponent<SevenDayItem>();
            if (sdItem != null)
            {
                m_sd_items.Add(sdItem);
                // Indexes the item table by position, so the table is assumed to be keyed by
                // mPosition.
                InterMsg.InterItem cpItem = Global.mInterClient.mMainCharacter.mItems[index] as InterMsg.InterItem;
                sdItem.TypeID = cpItem.mTypeID;
                sdItem.Pos = cpItem.mPosition;
                sdItem.init(gameObject, index);
                // The upgrade label is written only for counts above 0, so unupgraded items keep
                // the prefab's text.
                if (cpItem.mUpgradeCount > 0 && sdItem.UpGradeCount != null)
                {
                    sdItem.UpGradeCount.fontSize = 26;
                    sdItem.UpGradeCount.text = "+" + cpItem.mUpgradeCount.ToString();
                }
                if (sdItem.Tips != null)
                {
                    if (cpItem.mPosition >= 0 && cpItem.mPosition < (int)Sys_Bag.equipLimib_Pos.maxPosition)
                    {
                        sdItem.Tips.spriteName = "beibao";
                    }
                    else
                    {
                        sdItem.Tips.spriteName = "shenshang";
                    }
                    sdItem.Tips.MakePixelPerfect();
                    // The tip sprite is chosen and sized but left hidden.
                    sdItem.Tips.gameObject.SetActive(false);
                }
                if (sdItem.Name != null)
                {
                    sdItem.Name.gameObject.SetActive(true);
                }
                // Each row loads on its own coroutine, so names and icons appear after this method
                // returns.
                StartCoroutine(RefreshItem(sdItem));
            }
        }
        // Scrolls the list back to the top after a rebuild.
        m_sld_rightPanelSlider.value = 0f;
        NoneEquipInstantiate(count);
        m_rightSelectedSign.gameObject.SetActive(false);
        // Auto-selects the first real row. With no rows, the preview is hidden and the inject
        // button is blocked.
        if (m_selectableItems.Count > 0)
            Item_Click(m_sd_items[0].gameObject);
        else
        {
            if (m_currentItem != null)
            {
                m_currentItem.gameObject.SetActive(false);
            }
            isCurrentItem = false;
        }
    }

    /// <summary>
    /// Fills one row from its cached description. If the description is missing, it requests it and
    /// retries every 0.5 seconds until the cache holds it. The first call runs with no delay.
    /// </summary>
    private System.Collections.IEnumerator RefreshItem(SevenDayItem mItem, float waitCount = 0f)
    {
        yield return new WaitForSeconds(waitCount);

        if (mItem != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
                {
                    Global.mInterClient.GetItemDesp(mItem.TypeID);
                    StartCoroutine(RefreshItem(mItem, 0.5f));
                }
                else
                {
                    string strName = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);

                    mItem.OpenEffect = true;

                    mItem.StartLoading = true;
                    // The int overload of Random.Range excludes the upper bound, so this yields 0
                    // to 3.
                    mItem.mEffectID = UnityEngine.Random.Range(0, 4);
                    int curItemQua = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;
                    if (mItem.Name != null && mItem.Name.gameObject.activeSelf)
                    {
                        mItem.Name.text = Global.mInterClient.mItemDesp2[mItem.TypeID].mName;
                        // Quality 1 to 5 maps to the colours noted below; any other value gives
                        // white.
                        switch (curItemQua)
                        {
                            case 1://蓝色
                                mItem.Name.color = new Color(0f, 0.69411767f, 1f);
                                break;
                            case 2://紫色
                                mItem.Name.color = new Color(0.94509804f, 0f, 1f);
                                break;
                            case 3://黄色
                                mItem.Name.color = new Color(1f, 0.98039216f, 0f);
                                break;
                            case 4://橙色
                                mItem.Name.color = new Color(1f, 0.5176471f, 0f);
                                break;
                            case 5://红色
                                mItem.Name.color = new Color(1f, 0f, 0f);
                                break;
                            default://其他
                                mItem.Name.color = Color.white;
                                break;
                        }
                    }

                    mItem.EffectColor = EquipUtil.GetEffectColor(curItemQua);
                    // An empty colour string from EquipUtil turns off the row's effect.
                    if (mItem.EffectColor.Equals(string.Empty))
                    {
                        mItem.OpenEffect = false;
                    }

                    // The icon name comes from the description's icon ID. The file is loaded
                    // asynchronously, and the row is passed through as the callback parameter.
                    string strPath = "data/i/" + strName + ".png";
                    Global.netload.LoadData(strPath, LoadDone, mItem);
                }
            }
        }
    }


    /// <summary>
    /// Callback for the icon load. param must be the SevenDayItem given in RefreshItem, and a null
    /// or undecodable result leaves the icon unchanged.
    /// </summary>
    void LoadDone(System.Object retValue, System.Object param)
    {
        byte[] retBytes = retValue as byte[];
        if (retBytes != null)
        {
            Texture2D tex = Global.byte2texture(retBytes);
            if (tex != null)
            {
                SevenDayItem temp = param as SevenDayItem;
                temp.ItemTex.mainTexture = tex;
                tex = null;
            }
            retBytes = null;
        }
    }


    /// <summary>
    ///  默认显示空装备
    /// </summary>
    /// <param name="index"></param>
    private void NoneEquipInstantiate(int index)
    {
        // Pads the list to EmptyEquipNum rows. With 2 real rows and EmptyEquipNum 5, three blanks
        // are placed at y=-250, -375 and -500, below the real rows. With 5 or more real rows, no
        // blanks are added.
        if (index < EmptyEquipNum)
        {
            int count = EmptyEquipNum - index;
            float posY = -125 * index;
            for (int i = 0; i < count; i++)
            {
                GameObject go = GameObject.Instantiate(m_prefab_rightItem) as GameObject;

                go.transform.parent = m_rightItemRoot;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, posY - 125 * i);
                SevenDayItem sdItem = go.GetComponent<SevenDayItem>();

                if (sdItem != null)
                {
                    // Blank rows get no owner and int.MaxValue as their index, so they do not
                    // refer to any real item.
                    sdItem.init(null, int.MaxValue);
                    sdItem.StartLoading = false;
                    sdItem.Loading.SetActive(false);
                    if (sdItem.DianJiLabel != null)
                    {
                        sdItem.DianJiLabel.SetActive(false);
                    }
                    if (sdItem.Tips != null)
                    {
                        sdItem.Tips.gameObject.SetActive(false);
                    }
                }
            }            
        }
    }

    /// <summary>
    /// An item qualifies only if it is equipment, has a positive MaxUpgradeCount and belongs to
    /// none of the excluded categories listed.
    /// </summary>
    public bool IsUpgradableEquipment(InterMsg.InterItem it)
    {
        return InterMsg.InterItemDef.IsEquipment(it.mTypeID)
            && MaxUpgradeCount(it.mTypeID) > 0
            && !InterMsg.InterItemDef.IsMagicEquipment(it.mTypeID)
            && !InterMsg.InterItemDef.IsGemStone(it.mTypeID)
            && !InterMsg.InterItemDef.IsYuanShenEquip(it.mTypeID)
            && !InterMsg.InterItemDef.IsWingEquip(it.mTypeID)
            && !InterMsg.InterItemDef.IsMedalItems(it.mTypeID)
            && !InterMsg.InterItemDef.IsFaBao(it.mTypeID)
            && !InterMsg.InterItemDef.IsMountEquip(it.mTypeID)
            && !InterMsg.InterItemDef.IsfashionCloth(it.mTypeID)
            && !InterMsg.InterItemDef.IsfashionWeapon(it.mTypeID);
    }

    /// <summary>
    /// Reads mHoldType from the cached description. It returns 0 when the description is not cached
    /// yet, so such items are left out of the list.
    /// </summary>
    private int MaxUpgradeCount(int id)
    {
        if (Global.mInterClient.mItemDesp2.ContainsKey(id))
        {
            return Global.mInterClient.mItemDesp2[id].mHoldType;
        }
        return 0;
    }

    /// <summary>
    /// 设置左下角灵力Bar的进度
    /// </summary>
    /// <param name="current"></param>
    /// <param name="max"></param>
    private void SetSpiritProcess(int current, int max)
    {
        // The bar fraction is current over max: 30 and 120 give 0.25 and the label "30/120".
        m_proc_spiritProc.value = (float)current / (float)max;
        m_lbl_procText.text = current + "/" + max;
    }

    /// <summary>
    /// 左下角的装备属性，1、spiritLevel 2、spiritValue 3、WeaponMinHarm
    /// 4、WeaponMaxHarm 5、MagicMinHarm 6、MagicMaxHarm 7、HrmDefence 8、MgcDefence
    /// </summary>
    /// <param name="msg"></param>
    private void SetCurrentItemInfo(string msg)
    {
        // Expects at least eight comma-separated fields; fewer throws on indexing. Field 0 gets a
        // "+" prefix.
        string[] msgArr = msg.Split(',');

        m_currentProps[0].text = "+" + msgArr[0];
        m_currentProps[1].text = msgArr[1];
        m_currentProps[2].text = msgArr[2];
        m_currentProps[3].text = msgArr[3];
        m_currentProps[4].text = msgArr[4];
        m_currentProps[5].text = msgArr[5];
        m_currentProps[6].text = msgArr[6];
        m_currentProps[7].text = msgArr[7];
    }

    /// <summary>
    /// 下部的详细属性
    /// </summary>
    /// <param name="msg"></param>
    private void SetNextItemInfo(string msg)
    {
        string[] msgArr = msg.Split(',');

        m_nextProps[0].text = "+" + msgArr[0];
        m_nextProps[1].text = msgArr[1];
        m_nextProps[2].text = msgArr[2];
        m_nextProps[3].text = msgArr[3];
        m_nextProps[4].text = msgArr[4];
        m_nextProps[5].text = msgArr[5];
        m_nextProps[6].text = msgArr[6];
        m_nextProps[7].text = msgArr[7];

        // Arrows are recomputed from the label text just written, so SetCurrentItemInfo must
        // already have filled the current labels.
        SetArrows();
    }

    /// <summary>
    /// Compares label entries 1, 2, 4 and 6 of the current and next panels and shows arrows 0 to 3
    /// where the next value is strictly higher. Text that does not parse counts as 0.
    /// </summary>
    private void SetArrows()
    {
        int cMagicHarm = 0, nMagicHarm, cDamage, nDamage, cPhyDefence, nPhyDefence;
        int cMagicDefence = 0, nMagicDefence;

        int.TryParse(m_currentProps[1].text, out cMagicHarm);
        int.TryParse(m_currentProps[2].text, out cDamage);
        int.TryParse(m_currentProps[4].text, out cPhyDefence);
        int.TryParse(m_currentProps[6].text, out cMagicDefence);

        int.TryParse(m_nextProps[1].text, out nMagicHarm);
        int.TryParse(m_nextProps[2].text, out nDamage);
        int.TryParse(m_nextProps[4].text, out nPhyDefence);
        int.TryParse(m_nextProps[6].text, out nMagicDefence);

        if (nMagicHarm > cMagicHarm)
        {
            m_arrows[0].SetActive(true);
        }
        else
        {
            m_arrows[0].SetActive(false);
        }

        if (nDamage > cDamage)
        {
            m_arrows[1].SetActive(true);
        }
        else
        {
            m_arrows[1].SetActive(false);
        }
        if (nPhyDefence > cPhyDefence)
        {
            m_arrows[2].SetActive(true);
        }
        else
        {
            m_arrows[2].SetActive(false);
        }
        if (nMagicDefence > cMagicDefence)
        {
            m_arrows[3].SetActive(true);
        }
        else
        {
            m_arrows[3].SetActive(false);
        }
    }

    private void Item_Click(GameObject obj)
    {
        SevenDayItem mItem = obj.GetComponent<SevenDayItem>();
        
        if (mItem != null)
        {
            InterMsg.InterItem cpItem = GetPlayerItemByPos(mItem.Pos);
            // The preview item is created once under m_currentRoot and reused for later clicks.
            if (m_currentItem == null)
            {
                GameObject go = Instantiate(m_prefab_leftItem) as GameObject;
                go.transform.parent = m_currentRoot;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                
                m_currentItem = go.GetComponent<DZCommonItem>();
            }
            m_rightSelectedSign.gameObject.SetActive(true);

            m_rightSelectedSign.localPosition = obj.transform.localPosition + SIGN_OFFSET;
            m_currentItem.gameObject.SetActive(true);
            // cpItem may be null if no item holds that position anymore; it is passed on as is.
            m_currentItem.SetItem(cpItem);
            isCurrentItem = true;
        }
    }

    /// <summary>
    /// Does a linear scan for the first item whose mPosition matches. Returns null when none
    /// matches.
    /// </summary>
    private InterMsg.InterItem GetPlayerItemByPos(int position)
    {
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach( InterMsg.InterItem item in Global.mInterClient.mMainCharacter.mItems.Values )
                {
                    if (item.mPosition == position)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }

    #region button click events
    public void OnHelpButtonClick()
    {
        PubHelp.Instance.ShowHelp("注灵说明", help_text, 99, "Default", 792, 412, 1f);
    }

    public void OnEquippedButtonClick()
    {
        // Sets the type before ClearAddItems, since the rebuild filters on it; the two sprites
        // mark the active tab.
        m_rightPanelType = 0;
        m_spt_equippedButton.spriteName = "zuoan_hong";
        m_spt_packageButton.spriteName = "zuoan_hei";
        ClearAddItems();
    }

    public void OnPackageButtonClick()
    {
        m_rightPanelType = 1;
        m_spt_equippedButton.spriteName = "zuoan_hei";
        m_spt_packageButton.spriteName = "zuoan_hong";
        ClearAddItems();
    }

    public void OnInjectButtonClick()
    {
        // The inject action first requires a selected item, which Item_Click records.
        if ( !isCurrentItem )
        {
            Global.Alert( "请选择装备" );
            return;
        }
    }

    public void OnPressSound()
    {
        Global.OpenCloseSound();
    }

    #endregion
}
