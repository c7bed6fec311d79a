/*
 * Drives the boss panel's list-and-detail view for several pages, and the page passed to Show
 * decides how boss lists and detail replies are rendered. After each list is built, one visible
 * item is selected automatically, and selecting an item sends a Boss selection request for its
 * page. WildBossDetailResp and PersonalBossDetailResp fill the rewards, the location info, the
 * boss animation and, for personal bosses, the level and scroll requirements. While the panel is
 * enabled, CommonLuaMsg receives the quick-buy shop offer and the owned scroll count. The buy
 * button turns the scroll shortfall into a confirmed shop purchase, and the go button requests
 * entry to the selected personal boss.
 */
using ZalvaNo;
using Common;
using InterMsg;
using Shop;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Boss;

public class BossNormalUIPanel : MonoBehaviour
{
    /// <summary>
    /// Fixed pool filled in order by SetLocationButton; it must hold at least as many buttons as
    /// there are maps with a live boss, or indexing runs past the end.
    /// </summary>
    public List<BossButton> m_locationButtons = new List<BossButton>();
    /// <summary>
    /// Pooled list entries reused by UIUtils.SetUIItemList; an entry's position matches the index
    /// of its data in the list.
    /// </summary>
    List<BossItem> m_bossItems = new List<BossItem>();
    List<CommonRewardItem> m_rewardItems = new List<CommonRewardItem>();
    public BossItem m_prefab_bossItem;
    public CommonRewardItem m_prefab_rewardItem;
    public GameObject m_bossTextureLoading;
    public GameObject m_noBossAliveTip;
    public GameObject m_detailRoot;

    public UIPanel m_bossItemPanel;
    public UIGrid m_bossItemGrid;
    public UIScrollBar m_scrollBar;

    public UIGrid m_rewardItemGrid;

    public Transform m_bossItemRoot;
    public Transform m_rewardItemRoot;
    public GameObject m_locationButtonRoot;
    public UILabel m_lbl_bossHaunts;


    public GameObject m_personalBossDetailRoot;
    public UILabel m_lbl_lowLevelLimit;
    public UILabel m_lbl_require;

    public UIButton m_btn_buyScrolls;
    public UIButton m_btn_go;

    /// <summary>
    /// Set by Show and reset to -1 by Close; OnBossItemClick sends request 101 for pages 0 and 1
    /// and request 104 for page 2.
    /// </summary>
    int m_currentPage = 0;

    /// <summary>
    /// Shop type from the last personal detail reply; CommonLuaMsg accepts a shop item list only
    /// when its type matches this.
    /// </summary>
    int personalPageShopType = 0;

    /// <summary>
    /// The last values shown by SetScrolls; OnBuyScrollsClick buys the difference, and OnGoClick
    /// compares them.
    /// </summary>
    int m_scrollsRequire = 0;
    int m_currentScrolls = 0;
    /// <summary>
    /// True once the scroll offer for the current shop type is cached; a change of shop type clears
    /// it so a new shop list is requested.
    /// </summary>
    bool isQuickBuyInit = false;

    /// <summary>
    /// Taken from the first entry of the matching shop list and used to build the purchase
    /// confirmation and request.
    /// </summary>
    int m_scrollId = 0;
    int m_scrollPrice = 0;
    int m_scrollCurrency = 0;
    string m_scrollName = string.Empty;

    public InnerAnimation m_bossInnerAnim;
    public tk2dSprite m_bossInnerSprite;

    /// <summary>
    /// Stays -1 until a page-2 item is selected; OnGoClick sends it as the boss to enter.
    /// </summary>
    int m_currentPersonalBossnId = -1;

    /// <summary>
    /// Set by SetPersonalDetial: true only for displayType 1 with the level met, false for
    /// displayType 2, and left unchanged for other types.
    /// </summary>
    bool m_isCondition = false;
    /// <summary>
    /// Copied from the selected item's m_alive in OnBossItemClick.
    /// </summary>
    bool m_canChallenge = false;

    private void OnEnable()
    {
        // Listening only between OnEnable and OnDisable means shop and scroll-count replies are
        // ignored while the panel is inactive.
        MsgDispatch.AddListener(16406, CommonLuaMsg);
    }

    private void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, CommonLuaMsg);
    }

    public void Init()
    {
        // Each call adds another handler to the buttons, so Init should run once or every click
        // would fire repeatedly.
        m_btn_buyScrolls.onClick.Add(new EventDelegate(OnBuyScrollsClick));
        m_btn_buyScrolls.onPress.Add(new EventDelegate(Global.OpenCloseSound));

        m_btn_go.onClick.Add(new EventDelegate(OnGoClick));
        m_btn_go.onPress.Add(new EventDelegate(Global.OpenCloseSound));
    }

    public void Clear()
    {
        // Hides the detail areas and every pooled boss item but keeps the items for reuse by the
        // next list.
        m_bossInnerAnim.Clear();
        m_detailRoot.SetActive(false);
        m_lbl_bossHaunts.gameObject.SetActive(false);
        m_personalBossDetailRoot.gameObject.SetActive(false);
        m_locationButtonRoot.SetActive(false);
        for (int i = 0, imax = m_bossItems.Count; i < imax; i++)
        {
            m_bossItems[i].gameObject.SetActive(false);
        }
    }

    public void Show(int page)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // Only activates the panel and records the page; the list and detail replies that arrive
        // later read m_currentPage to pick their layout.
        m_currentPage = page;
    }

    public void Close()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        // -1 matches no page case, so a detail reply that arrives after Close still fills rewards
        // but skips the location and animation steps.
        m_currentPage = -1;
    }

    void SetBossList(List<sBossInfo> datas)
    {
        // Index of the first boss on page 0 with nHaveBoss == 1, or -1 if there is none; used for
        // auto-selection after the list is built.
        int theFirstActiveBoss = -1;
        UIUtils.SetUIItemList<sBossInfo, BossItem>(m_bossItemRoot, m_prefab_bossItem, datas, ref m_bossItems, (s, i, arg3) =>
        {
            // arg3 is the data index; it becomes BossItem.Index, which OnBossItemClick matches
            // against.
            i.Init(m_currentPage, arg3, s.nID, s.nBossId, s.strBossName, s.nLevel);
            i.SetClickEvent(OnBossItemClick);
            if (m_currentPage == 0)
            {
                // Page 0 hides defeated bosses. For example, nHaveBoss values [0, 1, 1] leave
                // items 1 and 2 visible and set theFirstActiveBoss to 1.
                bool isCanKill = s.nHaveBoss == 1;
                i.SetState(isCanKill ? "[00ff00]可击败[-]" : "[ff0000]已击败[-]", isCanKill);
                if (!isCanKill)
                {
                    i.gameObject.SetActive(false);
                }
                else
                {
                    if (theFirstActiveBoss < 0)
                        theFirstActiveBoss = arg3;
                }
            }
            else if (m_currentPage == 1)
            {
                // Page 1 shows the refresh period in the time label instead of a state text.
                i.SetTime(s.nUpdateTime);
            }
        }, () =>
        {
            // This callback runs after the items are set up and counts only the visible ones, so
            // hidden defeated bosses are excluded.
            int bossAlive = 0;
            foreach (var item in m_bossItems)
            {
                if (item.gameObject.activeSelf)
                {
                    bossAlive++;
                }
            }
            // Scrolling is turned on only with more than 4 visible items, and the scroll bar goes
            // back to its start.
            m_bossItemPanel.GetComponent<UIScrollView>().enabled = bossAlive > 4;
            m_scrollBar.value = 0;

            m_noBossAliveTip.gameObject.SetActive(bossAlive <= 0);
            m_detailRoot.gameObject.SetActive(bossAlive > 0);

            // On page 0 the first undefeated boss is selected by its index, because hidden items
            // may come before it; other pages select item 0 whenever anything is visible.
            if (m_currentPage == 0)
            {
                if (theFirstActiveBoss >= 0)
                {
                    m_bossItems[theFirstActiveBoss].InvokeEvent();
                }
            }
            else if (bossAlive > 0) m_bossItems[0].InvokeEvent();
        }, true);
    }

    void SetBossList(List<sPersonBossInfo> datas)
    {
        UIUtils.SetUIItemList<sPersonBossInfo, BossItem>(m_bossItemRoot, m_prefab_bossItem, datas, ref m_bossItems, (s, i, arg3) =>
        {
            i.Init(m_currentPage, arg3, s.nID, s.nBossId, s.strBossName, s.nLevel);
            // With nCanKiller 3 and nBeKiller 1 the difference is 2 > 0, giving green text and
            // alive = true; when the two are equal the text is red and alive is false. Unlike page
            // 0, challenged bosses stay listed.
            i.SetState(s.nCanKiller - s.nBeKiller > 0 ? "[00ff00]可挑战[-]" : "[ff0000]已挑战[-]", s.nCanKiller - s.nBeKiller > 0);
            i.SetClickEvent(OnBossItemClick);
        }, () =>
        {
            int bossAlive = 0;
            foreach (var item in m_bossItems)
            {
                if (item.gameObject.activeSelf)
                {
                    bossAlive++;
                }
            }
            m_bossItemPanel.GetComponent<UIScrollView>().enabled = bossAlive > 4;
            m_scrollBar.value = 0;

            m_noBossAliveTip.gameObject.SetActive(bossAlive <= 0);
            m_detailRoot.gameObject.SetActive(bossAlive > 0);

            // Selects the first entry, which sends the personal-boss selection request.
            if (bossAlive > 0) m_bossItems[0].InvokeEvent();
        }, true);
    }

    void SetRewardItem(List<int> datas)
    {
        UIUtils.SetUIItemList<int, CommonRewardItem>(m_rewardItemRoot, m_prefab_rewardItem, datas, ref m_rewardItems, (s, i, arg3) =>
        {
            i.SetItem(s, false, null);
        }, null, true);
    }

    void SetLocationButton(List<sBossUpdateMap> info)
    {
        // Cleared first so that button k always maps to the k-th map that has a live boss.
        mapList.Clear();
        m_lbl_bossHaunts.gameObject.SetActive(false);
        m_personalBossDetailRoot.gameObject.SetActive(false);
        m_locationButtonRoot.SetActive(true);
        for (int i = 0, imax = m_locationButtons.Count; i < imax; i++)
        {
            m_locationButtons[i].gameObject.SetActive(false);
        }
        // Counts only maps with nHaveBoss == 1. For example, maps [A:0, B:1, C:1] give button 0 =
        // B and button 1 = C, with mapList = [B, C].
        int m_didBtnNum = 0;
        for (int i = 0, imax = info.Count; i < imax; i++)
        {
            if (info[i].nHaveBoss == 1)
            {
                m_locationButtons[m_didBtnNum].gameObject.SetActive(true);
                // The button reports m_didBtnNum back, and OnLocationButtonClick uses it to index
                // mapList.
                m_locationButtons[m_didBtnNum].Init(m_didBtnNum, info[i].strMapName,OnLocationButtonClick);
                mapList.Add(info[i].strMapName);
                m_didBtnNum++;
            }
        }
    }

    void SetLocationText(List<string> info)
    {
        m_lbl_bossHaunts.gameObject.SetActive(true);
        m_personalBossDetailRoot.gameObject.SetActive(false);
        m_locationButtonRoot.SetActive(false);
        StringBuilder sb = new StringBuilder();
        // Joins the map names with a full-width comma: ["X", "Y", "Z"] becomes "X，Y，Z", and an
        // empty list gives an empty label.
        for (int i = 0; i < info.Count; i++)
        {
            sb.Append(info[i]);
            if (i != info.Count - 1)
            {
                sb.Append("，");
            }
        }
        m_lbl_bossHaunts.text = sb.ToString();
    }
    /// <summary>
    /// With a positive requirement, the counts are stored and the label is coloured green when
    /// enough scrolls are owned, otherwise red with the buy button shown. For example, require 3
    /// and own 1 gives a red "3（拥有1个）" plus the buy button. With no requirement both counts become
    /// 0, which hides the label and the buy button and lets OnGoClick's scroll check pass.
    /// </summary>
    void SetScrolls(int scrollRequire, int currentScrolls)
    {
        StringBuilder sb = new StringBuilder();
        if (scrollRequire > 0)
        {
            sb.Remove(0, sb.Length);
            sb.Append("需要副本卷轴：");
            m_currentScrolls = currentScrolls;
            m_scrollsRequire = scrollRequire;
            if (m_scrollsRequire <= m_currentScrolls)
            {
                m_btn_buyScrolls.gameObject.SetActive(false);
                sb.Append("[00ff00]");
            }
            else
            {
                m_btn_buyScrolls.gameObject.SetActive(true);
                sb.Append("[ff0000]");
            }
            sb.AppendFormat("{0}（拥有{1}个）", m_scrollsRequire, m_currentScrolls);
            m_lbl_require.text = sb.ToString();
            m_lbl_require.gameObject.SetActive(true);
        }
        else
        {
            m_scrollsRequire = 0;
            m_currentScrolls = 0;
            m_lbl_require.gameObject.SetActive(false);
            if (m_scrollsRequire <= m_currentScrolls)
            {
                m_btn_buyScrolls.gameObject.SetActive(false);
                sb.Append("[00ff00]");
            }
            else
            {
                m_btn_buyScrolls.gameObject.SetActive(true);
                sb.Append("[ff0000]");
            }
        }
    }

    private void DownLoadIcon(string icon)
    {
    }

    private void OnBossItemClick(int index)
    {
        // Highlights only the item whose Index matches and sends a selection request based on that
        // item's own Page.
        for (int i = 0, imax = m_bossItems.Count; i < imax; i++)
        {
            bool isSelected = m_bossItems[i].Index == index;
            m_bossItems[i].Select(isSelected);
            if (isSelected)
            {
                // Records whether the selected boss can be fought; OnGoClick reads this.
                m_canChallenge = m_bossItems[i].m_alive;
                switch (m_bossItems[i].Page)
                {
                    case 0:
                        Msg_C_S_Choise_Boss msg0 = new Msg_C_S_Choise_Boss();
                        msg0.nID = m_bossItems[i].m_id;
                        Global.SendLuaMsg("Boss", 101, msg0);
                        break;
                    case 1:
                        Msg_C_S_Choise_Boss msg1 = new Msg_C_S_Choise_Boss();
                        msg1.nID = m_bossItems[i].m_id;
                        Global.SendLuaMsg("Boss", 101, msg1);
                        break;
                    case 2:
                        // Only personal-boss selection records the id that the go button sends.
                        m_currentPersonalBossnId = m_bossItems[i].m_id;
                        Msg_S_C_Choise_Person_Boss msg2 = new Msg_S_C_Choise_Person_Boss();
                        msg2.nID = m_bossItems[i].m_id;
                        Global.SendLuaMsg("Boss", 104, msg2);
                        break;
                }
            }
        }
    }

    List<string> mapList = new List<string>();
    void OnLocationButtonClick(int index)
    {
        UIManager.GetInstance().Close("afmenu");
        Msg_C_S_Fly_To fly = new Msg_C_S_Fly_To();
        // The index comes from SetLocationButton, so it points at the map name stored for that
        // button; the menu is closed before the fly request is sent.
        fly.strFlyName = mapList[index];
        Global.SendLuaMsg("Common", 104, fly);
    }

#region luamsg

    private void CommonLuaMsg(object param)
    {
        // param must be a Dictionary<object, object> holding an int "windowid", an int "talkid"
        // and a Stream "msg".
        System.Collections.Generic.Dictionary<object, object> objectDics = (System.Collections.Generic.Dictionary<object, object>)param;
        int windowid = (int)objectDics["windowid"];
        int talkid = (int)objectDics["talkid"];
        System.IO.Stream stream = (System.IO.Stream)objectDics["msg"];
        // Only window 10006 is handled: talkid 1 carries a shop item list, and talkid 2 carries an
        // owned-item count.
        if (windowid == 10006 && stream != null)
        {
            try
            {
                switch (talkid)
                {
                    case 1:
                        Msg_S_C_Shop_Send_Item msg1 = Global.ProtoDeserialize<Msg_S_C_Shop_Send_Item>(stream);
                        if (msg1 != null)
                        {
                            // Accepted only when it is for the personal page's shop type and has
                            // entries; the first entry is treated as the scroll offer.
                            if (personalPageShopType == msg1.nType && msg1.itemList.Count > 0)
                            {
                                m_scrollPrice = msg1.itemList[0].nPrice;
                                m_scrollCurrency = msg1.itemList[0].nCostID;
                                m_scrollId = msg1.itemList[0].nID;
                                // m_scrollName is filled inside the lookup callback, not by this
                                // line.
                                EquipUtil.GetDesp(msg1.itemList[0].nItemID, (it, p) =>
                                {
                                    m_scrollName = it.mName;
                                }, null);
                                isQuickBuyInit = true;
                            }
                        }
                        break;
                    case 2:

                        Msg_S_C_Num_Item msg2 = Global.ProtoDeserialize<Msg_S_C_Num_Item>(stream);
                        // Keeps the current requirement and updates only the owned count, which
                        // refreshes the label colour and the buy button.
                        SetScrolls(m_scrollsRequire, msg2.nCount);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Deserialisation or handling errors are logged and not rethrown.
                UnityEngine.Debug.LogError(e.Message);
            }
        }
    }

    public void WildBossInfoResp(Msg_S_C_Boss_List info)
    {
        SetBossList(info.bosslist);
    }

    public void WildBossDetailResp(Msg_S_C_Boss_Info info)
    {
        // Only the item ids from the drop list are passed on to the reward grid.
        List<int> rewardItems = new List<int>();
        for (int i = 0, imax = info.dropList.Count; i < imax; i++)
        {
            rewardItems.Add(info.dropList[i].nItemId);
        }
        SetRewardItem(rewardItems);

        // Page 0 shows clickable fly-to buttons for maps with a live boss, and page 1 lists every
        // map name as text; other pages show neither and draw no animation here.
        switch (m_currentPage)
        {
            case 0:
                SetLocationButton(info.updatemap);
                m_bossInnerAnim.StartDraw(info.nBossId.ToString());
                break;
            case 1:
                List<string> locationText = new List<string>();
                for (int i = 0, imax = info.updatemap.Count; i < imax; i++)
                {
                    locationText.Add(info.updatemap[i].strMapName);
                }
                SetLocationText(locationText);
                m_bossInnerAnim.StartDraw(info.nBossId.ToString());
                break;
        }

    }

    private void SetPersonalDetial(Level lv, int power, int displayType, int scrollRequire, int currentScrolls)
    {
        m_lbl_bossHaunts.gameObject.SetActive(false);
        m_personalBossDetailRoot.gameObject.SetActive(true);
        m_locationButtonRoot.SetActive(false);
        StringBuilder sb = new StringBuilder();

        // displayType 1 compares the required Level with the main character's mLevelWithReborn;
        // displayType 2 always shows the power requirement in red and marks the condition unmet.
        if (displayType == 1)
        {
            sb.Append("最低挑战等级：");
            if (lv <= Global.mInterClient.mMainCharacter.mLevelWithReborn)
            {
                sb.Append("[00ff00]");
                m_isCondition = true;
            }
            else
            {
                sb.Append("[ff0000]");
                m_isCondition = false;
            }
            sb.Append(lv);
        }
        else if (displayType == 2)
        {
            m_isCondition = false;
            sb.Append("最低挑战攻击力：");
            sb.Append("[ff0000]");
            sb.Append(power);
        }

        m_lbl_lowLevelLimit.text = sb.ToString();

        // The scroll requirement is applied after the level line, so both labels refresh together
        // for each detail reply.
        SetScrolls(scrollRequire, currentScrolls);
    }

    private void OnBuyScrollsClick()
    {
        // The shortfall decides the purchase. For example, require 5 and own 2 gives nums = 3, and
        // a price of 10 quotes 30 in the confirmation; a shortfall of 0 or less does nothing.
        int nums = m_scrollsRequire - m_currentScrolls;
        if (nums > 0)
        {
            ConfirmWindowParam confirmWin = new ConfirmWindowParam();
            confirmWin.text = string.Format("是否花费{0}{1}购买{2}个{3}", m_scrollPrice * nums, Global.GetCurrencyName(m_scrollCurrency), nums, m_scrollName);
            confirmWin.enterTitle = "确认";
            confirmWin.closeTitle = "取消";

            // The lambda captures nums, so the purchase uses the count shown in the confirmation
            // text.
            confirmWin.clickbutton = (submit) =>
            {
                if (submit)
                {
                    Msg_C_S_Shop_Buy msg = new Msg_C_S_Shop_Buy();
                    msg.nID = m_scrollId;
                    msg.nCount = nums;
                    msg.nParam1 = 1;
                    Global.SendLuaMsg("Shop", 101, msg);
                }
            };
            // The confirmation parameters are dispatched under message id 32879; the purchase is
            // sent only if the callback receives true.
            MsgDispatch.SendMsg(32879, confirmWin, false);
        }
    }

    private void OnGoClick()
    {
        // The enter request is sent every time, but the menu closes only when enough scrolls are
        // owned, the level condition holds and the selected boss can be challenged.
        Msg_C_S_Enter_Person msg = new Msg_C_S_Enter_Person();
        msg.nID = m_currentPersonalBossnId;
        Global.SendLuaMsg("Boss", 111, msg);
        if ((m_currentScrolls >= m_scrollsRequire) && m_isCondition && m_canChallenge)
        {
            UIManager.GetInstance().Close("afmenu");
        }
    }

    public void PersonalBossInfoResp(Msg_S_C_Person_Boss_List info)
    {
        SetBossList(info.bosslist);
    }

    public void PersonalBossDetailResp(Msg_S_C_Person_Boss_Info info)
    {
        List<int> rewardItems = new List<int>();
        for (int i = 0, imax = info.dropList.Count; i < imax; i++)
        {
            rewardItems.Add(info.dropList[i].nItemId);
        }
        SetRewardItem(rewardItems);
        // The Level is built from the required level and reborn count, and the reel counts are
        // passed as the scroll requirement and scroll ownership.
        SetPersonalDetial(new Level(info.nNeedLevel, info.nNeedReborn), info.nNeedGongJi, info.nDisplayType, info.nNeedReel, info.nHaveReel);
        m_bossInnerAnim.StartDraw(info.nBossId.ToString());
        // A different shop type makes the cached scroll offer invalid; the same type reuses it
        // without another request.
        if (personalPageShopType != info.nShopType)
        {
            isQuickBuyInit = false;
        }
        personalPageShopType = info.nShopType;
        //请求快捷兑换类表
        if (!isQuickBuyInit)
        {
            Msg_C_S_Shop_Notify_Item msg = new Msg_C_S_Shop_Notify_Item();
            msg.nType = personalPageShopType;
            Global.SendLuaMsg("Shop", 100, msg);
        }
    }

    public BossItem GetBossItemByIndex(int index)
    {
        // Returns null when index is at or past the end of the pooled list.
        if (m_bossItems.Count > index)
        {
            return m_bossItems[index];
        }
        return null;
    }
    public void OnGoClick_Guide()
    {
        // Public entry that runs the same go action as the button.
        OnGoClick();
    }

#endregion
}
