/*
 * Shows a recycle panel that lists the main character's upgradable equipment, either worn items
 * (negative positions) or bag items (positions 0–48), as rows on the right. The left side mirrors
 * whichever row is chosen. ClearAddItems rebuilds the list from the shared item table under locks.
 * It places one row per item, pads with blank rows up to EmptyEquipNum, and then selects the first
 * row. Each row gets its name, colour and icon later from a RefreshItem coroutine. That coroutine
 * waits for the item description to arrive, then loads the icon through LoadDone. The two tab
 * buttons set m_rightPanelType and rebuild, so the mode must be set before ClearAddItems runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InterMsg;

public class EquipSpiriteRecyclePanel : CustomBehavior
{
    /// <summary>
    /// The tab sprites for the two modes; the button handlers swap them between "zuoan_hong" for
    /// the active tab and "zuoan_hei" for the other.
    /// </summary>
    public UISprite m_spt_equippedButton;
    public UISprite m_spt_packageButton;

    /// <summary>
    /// Parent of the row clones; each rebuild destroys all of its children except one named
    /// "Selected".
    /// </summary>
    public Transform m_rightItemRoot;
    public Transform m_rightSelectedSign;
    public UISlider m_sld_rightPanelSlider;

    public GameObject m_leftItemLabel;

    public Transform m_currentRoot;

    public GameObject m_prefab_rightItem;
    public GameObject m_prefab_leftItem;

    /// <summary>
    /// Left-side item, created on the first Item_Click and reused after that; it stays null until a
    /// row has been clicked.
    /// </summary>
    private DZCommonItem m_currentItem;
    /// <summary>
    /// Set true by Item_Click and false when a rebuild finds nothing; OnRecycleButtonClick alerts
    /// while it is false.
    /// </summary>
    private bool isCurrentItem=false;

    /// <summary>
    /// Minimum row count; if fewer real items exist, blank rows make up the difference.
    /// </summary>
    public int EmptyEquipNum = 5;

    /// <summary>
    /// 0 lists worn items (mPosition &lt; 0) and 1 lists bag items (0–48); any other value lists
    /// nothing. It defaults to 0, so Awake shows worn items.
    /// </summary>
    private int m_rightPanelType;

    /// <summary>
    /// Positions of the items that passed the filter; the rebuild uses them as keys into mItems.
    /// </summary>
    private List<int> m_selectableItems = new List<int>();
    /// <summary>
    /// Row components in the same order as m_selectableItems; entry 0 is auto-selected after a
    /// rebuild.
    /// </summary>
    private List<SevenDayItem> m_sd_items = new List<SevenDayItem>();

    /// <summary>
    /// Added to a clicked row's local position to place the selection marker.
    /// </summary>
    private static Vector3 SIGN_OFFSET = new Vector3(150f, 0f, 0f);

    const string help_text = "1、回收灵力后，装备的注灵等级还原为0级；\n2、灵力回收后，灵力将返还到拥有的灵力中；\n3、回收注灵3级以上装备的灵力会有少量灵力逃逸掉。\n";

    private void Awake()
    {
        // First build of the list, using the default mode 0.
        ClearAddItems();
    }

    private void ClearAddItems()
    {
        foreach (Transform child in m_rightItemRoot)
        {
            if (child.name != "Selected")
            {
                Destroy(child.gameObject);
            }
        }

        m_selectableItems.Clear();
        m_sd_items.Clear();

        // Takes mItems first and then mItemDesp2, the same order GetPlayerItemByPos uses. The
        // filter reads mItemDesp2 through MaxUpgradeCount.
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (var val in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    var item = (InterItem)val;
                    // Example: an item at -3 passes in mode 0, one at 48 passes in mode 1, and one
                    // at 49 passes in neither.
                    switch (m_rightPanelType)
                    {
                        case 0:
                            if (item.mPosition < 0 && IsUpgradableEquipment(item))
                            {
                                m_selectableItems.Add(item.mPosition);
                            }
                            break;
                        case 1:
                            if (item.mPosition >= 0 && item.mPosition < 49 && IsUpgradableEquipment(item))
                            {
                                m_selectableItems.Add(item.mPosition);
                            }
                            break;
                    }
                }
            }
        }

        // Counts the real rows placed, so row k sits at y = -125*k. Three items land at 0, -125
        // and -250, and j = 3 then tells NoneEquipInstantiate where blanks begin.
        var j = 0;

        foreach (var position in m_selectableItems)
        {
            var clone = (GameObject)Instantiate(m_prefab_rightItem);
            clone.transform.parent = m_rightItemRoot;
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = new Vector3(0, -125 * j);
            ++j;

            var sdItem = clone.GetComponent<SevenDayItem>();
            if (sdItem != null)
            {
                m_sd_items.Add(sdItem);

                var tempItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[position];
                sdItem.TypeID = tempItem.mTypeID;
                sdItem.Pos = tempItem.mPosition;
                sdItem.init(gameObject, position);

                // Only items upgraded at least once get a "+N" label.
                if (tempItem.mUpgradeCount > 0 && sdItem.UpGradeCount != null)
                {
                    sdItem.UpGradeCount.fontSize = 26;
                    sdItem.UpGradeCount.text = "+" + tempItem.mUpgradeCount.ToString();
                }

                if (sdItem.Tips != null)
                {
                    // Picks the tip sprite by the same 0–48 bag range used for filtering, then
                    // hides it straight away.
                    if (tempItem.mPosition >= 0 && tempItem.mPosition < 49)
                    {
                        sdItem.Tips.spriteName = "beibao";
                    }
                    else
                    {
                        sdItem.Tips.spriteName = "shenshang";
                    }

                    sdItem.Tips.MakePixelPerfect();
                    sdItem.Tips.gameObject.SetActive(false);		//选择装备提示放入装备框中
                }

                if ( sdItem.Name != null)
                {
                	sdItem.Name.gameObject.SetActive(true);
                }

                // Name, colour and icon are filled later, one coroutine per row.
                StartCoroutine(RefreshItem(sdItem));
            }
        }

        //重置Scroll View
        m_sld_rightPanelSlider.value = 0;

        //添加空装备
        NoneEquipInstantiate(j);

        //刷新控件显示
        m_rightSelectedSign.gameObject.SetActive(false);
        // Clicking the first row fills the left box. With no rows, the left item (if one exists
        // yet) is hidden and the placeholder label shown instead.
        if (m_selectableItems.Count > 0)
        {
			Item_Click(m_sd_items[0].gameObject);
        }
        else
        {
            if (m_currentItem != null)
            {
                m_currentItem.gameObject.SetActive(false);
                m_leftItemLabel.SetActive(true);
            }
            isCurrentItem = false;
        }
    }

    /// <summary>
    /// Waits waitCount seconds (0 on the first call). If the description for TypeID is not cached
    /// yet, it requests it and starts itself again with a 0.5 s delay. This repeats until the
    /// description is present or mItem is null. Once the description is present, it sets the
    /// effect, name colour and effect colour, then requests the icon bytes.
    /// </summary>
    IEnumerator RefreshItem(SevenDayItem mItem, float waitCount = 0)
    {
        yield return new WaitForSeconds(waitCount);

        if (mItem != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!(Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID)))
                {
                    Global.mInterClient.GetItemDesp(mItem.TypeID);
                    StartCoroutine(RefreshItem(mItem, 0.5f));
                }
                else
                {
                    var strResFile = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);
                    mItem.OpenEffect = true;
                    mItem.StartLoading = true;
                    // UnityEngine.Random.Range with ints excludes the upper bound, so this picks 0
                    // to 3.
                    mItem.mEffectID = Random.Range(0, 4);

                    var iquality = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;

                    if (mItem.Name != null && mItem.Name.gameObject.activeSelf)
                    {
                        mItem.Name.text = Global.mInterClient.mItemDesp2[mItem.TypeID].mName;
                        // Qualities 1–5 map to fixed colours; any other value gives white.
                        switch (iquality)
                        {
                            case 1:
                                mItem.Name.color = new Color(0, 0.69411767f, 1);
                                break;
                            case 2:
                                mItem.Name.color = new Color(0.94509804f, 0, 1);
                                break;
                            case 3:
                                mItem.Name.color = new Color(1, 0.98039216f, 0);
                                break;
                            case 4:
                                mItem.Name.color = new Color(1, 0.5176471f, 0);
                                break;
                            case 5:
                                mItem.Name.color = new Color(1, 0, 0);
                                break;
                            default:
                                mItem.Name.color = Color.white;
                                break;
                        }
                    }

                    mItem.EffectColor = EquipUtil.GetEffectColor(iquality);
                    // An empty effect colour from EquipUtil switches the effect off.
                    if (mItem.EffectColor.Equals(string.Empty))
                    {
                        mItem.OpenEffect = false;
                    }

                    var strPath = "data/i/" + strResFile + ".png";

                    // The row is passed as the callback parameter so LoadDone knows which texture
                    // to set.
                    Global.netload.LoadData(strPath, LoadDone, mItem);
                }
            }
        }
    }

    /// <summary>
    /// Null bytes or a failed texture conversion leave the row's texture as it was.
    /// </summary>
    private void LoadDone(object retValue, object param)
    {
        var retBytes = (byte[])retValue;
        if (retBytes != null)
        {
            var mainTexture = Global.byte2texture(retBytes);
            if (mainTexture != null)
            {
                var mItem = (SevenDayItem)param;
                mItem.ItemTex.mainTexture = mainTexture;
                mainTexture = null;
            }
            retBytes = null;
        }
    }

    /// <summary>
    /// index is the number of real rows. With EmptyEquipNum 5 and index 2, it adds 3 blanks at y
    /// -250, -375 and -500. When index is 5 or more, it adds none.
    /// </summary>
    private void NoneEquipInstantiate(int index)
    {
        if (index < EmptyEquipNum)
        {
            var tempNum = EmptyEquipNum - index;
            var initSingleYPos = -125 * index;
            for (var i = 0; i < tempNum; ++i)
            {
                var clone = (GameObject)Instantiate(m_prefab_rightItem);
                clone.transform.parent = m_rightItemRoot;
                clone.transform.localScale = Vector3.one;
                clone.transform.localPosition = new Vector3(0, initSingleYPos - 125 * i);

                var sdItem = clone.GetComponent<SevenDayItem>();
                if (sdItem != null)
                {
                    // Blank rows get a null target and int.MaxValue as position. They are not
                    // added to m_sd_items, so a rebuild never auto-selects them.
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
    /// Accepts equipment whose MaxUpgradeCount is above zero and which belongs to none of the
    /// excluded categories.
    /// </summary>
    public bool IsUpgradableEquipment(InterMsg.InterItem it)
    {
        return InterItemDef.IsEquipment(it.mTypeID) &&
                MaxUpgradeCount(it.mTypeID) > 0 &&
                !InterItemDef.IsMagicEquipment(it.mTypeID) &&
                !InterItemDef.IsGemStone(it.mTypeID) &&
                !InterItemDef.IsYuanShenEquip(it.mTypeID) &&
                !InterItemDef.IsWingEquip(it.mTypeID) &&
                !InterItemDef.IsMedalItems(it.mTypeID)&&
                !InterItemDef.IsFaBao(it.mTypeID) && !InterItemDef.IsMountEquip(it.mTypeID)
				&& !InterItemDef.IsfashionCloth(it.mTypeID) && !InterItemDef.IsfashionWeapon(it.mTypeID);
    }

    /// <summary>
    /// Returns the description's mHoldType, or 0 when the description is not cached yet. That 0
    /// makes IsUpgradableEquipment reject the item.
    /// </summary>
    private int MaxUpgradeCount(int id)
    {
        if (Global.mInterClient.mItemDesp2.ContainsKey(id))
        {
            return Global.mInterClient.mItemDesp2[id].mHoldType;
        }

        return 0;
    }

    #region NGUI回调

    /// <summary>
    /// Looks up the item by the row's Pos. Objects without a SevenDayItem are ignored.
    /// </summary>
    private void Item_Click(GameObject obj)
    {
		SevenDayItem sdItem = obj.GetComponent<SevenDayItem>();
		if(sdItem != null)
		{
			var itemInter = GetPlayerItemByPos(sdItem.Pos);
			
			//左侧装备框：如果currentItem没被初始化，造一个左侧物品
			if (m_currentItem == null)
			{
				var clone = (GameObject)Instantiate(m_prefab_leftItem);
				clone.transform.parent = m_currentRoot;
				clone.transform.localScale = Vector3.one;
				clone.transform.localPosition = Vector3.zero;
				m_currentItem = clone.GetComponent<DZCommonItem>();
			}
			isCurrentItem = true;
			
			//右侧装备框：按下的背景效果
			m_rightSelectedSign.gameObject.SetActive(true);
			// Example: a row at (0, -250) puts the marker at (150, -250).
			m_rightSelectedSign.localPosition = obj.transform.localPosition + SIGN_OFFSET;
			
			m_currentItem.gameObject.SetActive(true);

			m_currentItem.SetItem(itemInter);
			
			m_leftItemLabel.SetActive(false);
		}


    }

    /// <summary>
    /// Linear scan that returns the first item at the given position, or null if none matches.
    /// </summary>
    private InterItem GetPlayerItemByPos(int position)
    {
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (var val in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    var item = (InterItem)val;
                    if (item.mPosition == position)
                    {
                        return item;
                    }
                }
            }
        }

        return null;
    }

    public void OnHelpButtonClick()
    {
        PubHelp.Instance.ShowHelp("回收说明", help_text, 99);
    }
    /// <summary>
    /// The mode must be set before ClearAddItems, because the rebuild filters on it.
    /// </summary>
    public void OnEquippedButtonClick()
    {
        m_rightPanelType = 0;
        m_spt_equippedButton.spriteName = "zuoan_hong";
        m_spt_packageButton.spriteName = "zuoan_hei";

        ClearAddItems();
    }

    /// <summary>
    /// Same as the worn-items tab, with mode 1 and the sprites swapped.
    /// </summary>
    public void OnPackageButtonClick()
    {
        m_rightPanelType = 1;
        m_spt_equippedButton.spriteName = "zuoan_hei";
        m_spt_packageButton.spriteName = "zuoan_hong";

        ClearAddItems();
    }

    /// <summary>
    /// Alerts when no row has been selected.
    /// </summary>
    public void OnRecycleButtonClick()
    {
        if(!isCurrentItem)
        {
            Global.Alert("请选择装备"); return ;
        }
    }

    #endregion

    public void OnPressSound()
    {
        Global.OpenCloseSound();
    }
}
