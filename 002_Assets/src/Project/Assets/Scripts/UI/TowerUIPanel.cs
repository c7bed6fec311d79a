/*
 * Drives the tower panel. On Awake it wires up the buttons and asks TowerSystem for the tower
 * view, and while enabled it listens for openLuaWnd messages addressed to the TANGTIAN window. A
 * view reply stores the cleared layer, the player's own rank, the free wipe count and the wipe
 * rewards, then redraws the layer strip, the power, the rewards and the unlock hint before
 * requesting rank page 1. That rank reply fills the top role icons and is cached, and later pages
 * go straight to the open dialog. The wipe and detail buttons hand these cached fields to
 * m_dialog.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using ZalvaNo;
public class TowerUIPanel : CustomBehavior
{
    public CommonItemPro m_prefab_item;

    public UILabel m_openGemPanelTitle;
    public UISprite m_openGemEquipIcon;
    public UILabel m_openGemEquipLabel;

    public UIButton m_btn_challenge;
    public UIButton m_btn_wipe;
    public UIButton m_btn_detail;
    public UIEventTrigger m_btn_help;

    public UILabel m_power;
    public UILabel m_wipeTip;

    public TowerUIDialog m_dialog;

    public Transform m_rewardRoot;

    public List<TowerUIRoleIcon> m_rankRoles;
    public List<TowerUILayer> m_layers;
    /// <summary>
    /// Cache of the latest rank page 1. Each page-1 reply replaces it rather than appending, and it
    /// is passed to the dialog when details open.
    /// </summary>
    private List<TongTianTa.sRankList> m_rankListFirstPage = new List<TongTianTa.sRankList>();

    protected List<CommonItemPro> m_rewards;

    private List<TongTianTa.sItemList> m_wipeRewards;
    /// <summary>
    /// Free wipes left from the last view reply. Above zero, the panel shows the wipe button and
    /// tip instead of challenge and power.
    /// </summary>
    private int m_wipeCount = 0;

    /// <summary>
    /// Highest cleared layer from the server. SetOpenGemEquip subtracts it, so it must be set
    /// before that call.
    /// </summary>
    private int m_currentLayer = 0;
    private int m_currentRank = 0;

    const string HELP_TEXT =
       "1.通天塔一共100层；\r\n" +
       "2.通关指定层可解锁指定魂石镶嵌的部位；\r\n" +
       "3.通天塔每日可扫荡一次；\r\n" +
       "4.每日扫荡历史通关的所有关卡；\r\n" +
       "5.扫荡次数每日0点重置。";
    public override void Init(object param)
    {
    }

    void Awake()
    {
        InitEvent();
        // The answer is handled in CommonLuaMsg, which only receives it while the component is
        // enabled.
        TowerSystem.Req_ViewInfo();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so each enable registers exactly one listener.
        MsgDispatch.AddListener((int)UIMsg.E_MSG.openLuaWnd, CommonLuaMsg);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((int)UIMsg.E_MSG.openLuaWnd, CommonLuaMsg);
    }

    void InitEvent()
    {
        m_btn_challenge.onClick.Add(new EventDelegate(OnChallengeClick));
        m_btn_challenge.onPress.Add(new EventDelegate((EventDelegate.Callback)Global.OpenCloseSound));

        m_btn_wipe.onClick.Add(new EventDelegate(OnWipeClick));
        m_btn_wipe.onPress.Add(new EventDelegate((EventDelegate.Callback)Global.OpenCloseSound));

        m_btn_detail.onClick.Add(new EventDelegate(OnDetialClick));
        m_btn_detail.onPress.Add(new EventDelegate((EventDelegate.Callback)Global.OpenCloseSound));

        m_btn_help.onPress.Add(new EventDelegate(() => { OnHelpPress(true); }));
        m_btn_help.onRelease.Add(new EventDelegate(() => { OnHelpPress(false); }));
        m_btn_help.onPress.Add(new EventDelegate((EventDelegate.Callback)Global.OpenCloseSound));
    }

    void SetCurrentLayer(int layer)
    {
        // At layer 100 or above, the challenge button takes the alternate sprite; only the first
        // UISprite found under the button is changed.
        m_btn_challenge.GetComponentsInChildren<UISprite>()[0].spriteName = layer >= 100 ? "button_3" : "button_1";

        // Picks the first layer of the visible group of four: layer 5 gives (5/4)*4+1 = 5, layer 3
        // gives 1 and layer 4 gives 5. Layer 100 is pinned to 97 so the last group still ends at
        // 100.
        int layerStart = layer == 100 ? 97 : (layer / 4) * 4 + 1;


        TowerUILayer.State state = TowerUILayer.State.Lock;

        for (int i = 0, len2 = m_layers.Count; i < m_layers.Count; ++i)
        {
            // Slot n is current when n = layer + 1, passed when n <= layer, and locked otherwise.
            // For example, with layer 5 and four slots starting at 5, slot 5 is passed, slot 6 is
            // current, and slots 7 and 8 are locked.
            state = layer == layerStart + i - 1 ? TowerUILayer.State.Curr : (layer > layerStart + i - 1 ? TowerUILayer.State.Pass : TowerUILayer.State.Lock);
            m_layers[i].SetData(layerStart + i, state);
        }

        m_wipeTip.text = string.Format("[9a8c7d]扫荡至第[ffffff]{0}[-]层", layer);
    }

    void SetPower(int power)
    {
        m_power.text = power.ToString();
    }

    void SetReward(List<TongTianTa.sItemList> rewards)
    {
        // Builds the reward row from m_prefab_item under m_rewardRoot, with m_rewards passed by
        // ref as the item list. Each entry gets its item id, its count and a name font size of 16.
        UIUtils.SetUIItemList(m_rewardRoot, m_prefab_item, rewards, ref m_rewards, (data, item, index) =>
        {
            item.SetItem(data.nId, false);
            item.SetNum(data.nNum);
            item.m_lbl_name.fontSize = 16;
        },
        null,
        true);
    }

    void SetOpenGemEquip(int pos, int layer)
    {
        // The remaining count is the unlock layer minus m_currentLayer, so unlock layer 30 with 22
        // cleared shows 8.
        m_openGemPanelTitle.text = string.Format("通关第{0}层（还差{1}层）", layer, layer - m_currentLayer);
        m_openGemEquipLabel.text = EquipUtil.Pos2TypeName(pos);
        string icon = string.Empty;
        // Paired positions (-10/-11 and -12/-13) share one icon, and any unlisted position leaves
        // the sprite name empty.
        switch (pos)
        {
            case -4:
                icon = "icon_wuqi";
                break;
            case -6:
                icon = "icon_yifu";
                break;
            case -8:
                icon = "icon_toukui";
                break;
            case -10:
            case -11:
                icon = "icon_jiezhi";
                break;
            case -12:
            case -13:
                icon = "icon_huwan";
                break;
            case -14:
                icon = "icon_xianglian";
                break;
            case -16:
                icon = "icon_xunzhang";
                break;
            case -18:
                icon = "icon_yaodai";
                break;
            case -20:
                icon = "icon_xiezi";
                break;
            case -70:
                icon = "icon_shenfu";
                break;
            case -72:
                icon = "icon_shendun";
                break;
            case -74:
                icon = "icon_shenjian";
                break;
            case -76:
                icon = "icon_shenzhu";
                break;
        }
        m_openGemEquipIcon.spriteName = icon;
    }
    private void CommonLuaMsg(object param)
    {
        // The payload must hold windowid, talkid and msg entries of these types, or the lookups
        // and casts throw.
        Dictionary<object, object> _dicData = (Dictionary<object, object>)param;
        int nWndID = (int)_dicData["windowid"];
        int nTalkID = (int)_dicData["talkid"];
        System.IO.Stream msgData = (System.IO.Stream)_dicData["msg"];

        // Messages for other windows and unknown talk ids are ignored.
        if (nWndID == (int)UIWindowID.TANGTIAN)
        {
            switch (nTalkID)
            {
                case (int)MSG.MSG_TONGTIANTA_VIEW:
                    TongTianTa.Msg_S_C_TongTianTa_View viewInfo = Global.ProtoDeserialize<TongTianTa.Msg_S_C_TongTianTa_View>(msgData);
                    ViewInfoResp(viewInfo);
                    break;
                case (int)MSG.MSG_TONGTIANTA_RANK:
                    TongTianTa.Msg_S_C_TongTianTaRank rankInfo = Global.ProtoDeserialize<TongTianTa.Msg_S_C_TongTianTaRank>(msgData);
                    RankInfoResp(rankInfo);
                    break;
            }
        }
    }

    private void ViewInfoResp(TongTianTa.Msg_S_C_TongTianTa_View viewInfo)
    {
        m_currentLayer = viewInfo.nTongTianTaCengShu;
        m_currentRank = viewInfo.nSelfRank;
        m_wipeCount = viewInfo.nFreeSaoDangTimes;
        m_wipeRewards = viewInfo.listItem_b;

        SetCurrentLayer(viewInfo.nTongTianTaCengShu);
        SetPower(viewInfo.nNeedCombat);
        SetReward(viewInfo.listItem_a);
        SetOpenGemEquip(viewInfo.nType, viewInfo.nUnlockFloor);

        // Challenge and wipe modes are exclusive: with 0 free wipes only challenge and power show,
        // and with 1 or more only wipe and its tip show.
        m_btn_challenge.gameObject.SetActive(m_wipeCount <= 0);
        m_power.gameObject.SetActive(m_wipeCount <= 0);
        m_btn_wipe.gameObject.SetActive(m_wipeCount > 0);
        m_wipeTip.gameObject.SetActive(m_wipeCount > 0);

        // Chains the rank request onto the view reply, so the role icons load after the panel
        // state is set.
        TowerSystem.Req_RankInfo(1);
    }

    private void RankInfoResp(TongTianTa.Msg_S_C_TongTianTaRank rankInfo)
    {
        // Page 1 replaces the cache and fills the icons in rank order; icons beyond the returned
        // entries are shown as empty.
        if (rankInfo.nPage == 1)
        {
            m_rankListFirstPage.Clear();
            m_rankListFirstPage.AddRange(rankInfo.strRankList);

            for (int i = 0, len = m_rankRoles.Count; i < len; ++i)
            {
                if (i < m_rankListFirstPage.Count)
                {
                    TongTianTa.sRankList friend = m_rankListFirstPage[i];
                    m_rankRoles[i].SetData(friend.nJob, friend.nSex, friend.strName);
                }
                else
                {
                    m_rankRoles[i].SetEmpty();
                }
            }
        }
        else if (rankInfo.nPage > 1 && m_dialog.m_obj_rankContent.activeSelf)
        {
            m_dialog.AddRankData(rankInfo.nPage, rankInfo.strRankList);
        }
    }

    private void OnChallengeClick()
    {
        TowerSystem.Req_Fight();
    }

    private void OnWipeClick()
    {
        // Uses data from the last view reply, so before any reply this passes layer 0 and null
        // rewards.
        m_dialog.InitWipeData(m_currentLayer, m_wipeRewards);
    }

    private void OnDetialClick()
    {
        // Opens the rank details with the cached page 1, the player's own rank and the cleared
        // layer from the last view reply.
        m_dialog.InitRankData(m_currentRank, m_currentLayer, m_rankListFirstPage);
    }

    private void OnHelpPress(bool press)
    {
        // Press shows the help text and greys the button; release closes it and restores white.
        if (press)
        {
            PubHelp.Instance.ShowHelp("通天塔说明", HELP_TEXT, 99);
            m_btn_help.GetComponent<UISprite>().color = Color.gray;
            Global.OpenCloseSound();
        }
        else
        {
            PubHelp.Instance.Close();
            m_btn_help.GetComponent<UISprite>().color = Color.white;
        }
    }
}
