/*
 * Drives an equipment-upgrade window: it lists the player's upgradable items on the right, fills
 * fixed left-hand slots for the chosen item, its upgraded preview, the stone cost, the gold cost
 * and an optional luck item, and sends upgrade requests through Global.mInterClient.UpgradeEquip.
 * Server replies arrive as talk messages in OnNpcTalkWindow, which routes them by window and talk
 * id to parsers that fill the stone ids, the luck list, the before and after stat columns, the
 * costs and the result. ClearAddItems rebuilds the right list and resets the left side. Item_Click
 * selects an entry and requests its data. QHResult reselects the same entry after each attempt so
 * the next level's data is requested. Item descriptions are fetched lazily, so several coroutines
 * poll Global.mInterClient.mItemDesp2 every half second until an entry appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using UnityEngine;

public class NewQiangHua : CustomBehavior
{
    /// <summary>
    /// Chance in percent from field 13 of the after-parameter message; the luck item's bonus is
    /// added to it for display.
    /// </summary>
    [HideInInspector]
    public int BaseSuccess;
    /// <summary>
    /// Parsed from field 12 of the after-parameter message.
    /// </summary>
    [HideInInspector]
    public int NeededLevel;
    /// <summary>
    /// Stone count needed for one attempt; cells showing the owned count turn red when it is below
    /// this.
    /// </summary>
    [HideInInspector]
    public int NeededStone;
    /// <summary>
    /// Gold needed for one attempt, compared with bound plus unbound money for the cost cell.
    /// </summary>
    [HideInInspector]
    public int NeededGold;
    /// <summary>
    /// Set when a stone other than AllmStone[0] is chosen; it switches QiangHua_Click to mode 3,
    /// and every reselection or clear resets it.
    /// </summary>
    [HideInInspector]
    public bool UseProStone;
    /// <summary>
    /// Two labels whose text is picked by the character's job in Start.
    /// </summary>
    public List<UILabel> AtkType = new List<UILabel>();
    /// <summary>
    /// Current stat column: index 0 gets a "+" prefix, 1–7 take raw fields, 8–10 are set to "-"; at
    /// least 11 labels are needed.
    /// </summary>
    public List<UILabel> BeforeParam = new List<UILabel>();
    /// <summary>
    /// Upgraded stat column, laid out like BeforeParam and compared with it in SetArrows.
    /// </summary>
    public List<UILabel> AfterParam = new List<UILabel>();
    /// <summary>
    /// Four arrows, one for each stat pair compared in SetArrows.
    /// </summary>
    public List<GameObject> Arrows = new List<GameObject>();
    public UIScrollBar mScrollBar;
    public UISprite HelpButton;
    public UISprite NeedYB;
    public UISprite StarsBG;
    public UISprite AllStoneBG;
    public UILabel SuccessLabel;
    public UILabel AutoBuyStoneLabel;
    public UILabel AutoBuyStoneLabel1;
    public UILabel NeedGoldLabel;
    public UISprite m_spt_equippedButton;
    public UISprite m_spt_packageButton;
    public Transform LeftItemsTran;
    public Transform RightItemsTran;
    public Transform AllItemsTran;
    public Transform AllStonesTran;
    public Transform QiangHuaButton;
    public GameObject Gou;
    public GameObject MainShow;
    public GameObject HelpDesp;
    public GameObject AllLucksKuang;
    public GameObject RightItemPrefab;
    public GameObject LeftItemPrefab;
    public GameObject SelectedEffect;
    public GameObject LeftParams;
    public GameObject TeXiao;
    public GameObject AllStones;
    public GameObject AutoBuyStoneGou;
    public GameObject AutoBuyStoneObj;
    public GameObject StarPrefab;
    public GameObject m_go_buyStarDialog;
    public UISlider m_sld_rightItemSlider;
    /// <summary>
    /// Slots 0–4 are fixed: 0 current item, 1 upgraded preview, 2 stone cost, 3 gold cost, 4 luck
    /// item; entries from 5 up are the choices in the stone picker. Slots 0–4 are indexed directly,
    /// so the list needs at least five entries before any of them is touched.
    /// </summary>
    public List<SevenDayItem> SelectedItems = new List<SevenDayItem>();
    public List<ParticleSystem> Shoots = new List<ParticleSystem>();
    public List<UISprite> AllStars = new List<UISprite>();
    /// <summary>
    /// Minimum number of rows in the right list; NoneEquipInstantiate pads the list with blank rows
    /// up to this count.
    /// </summary>
    public int EmptyEquipNum = 5;
    public UIGrid StarGrid;
    public UIPanel LeftItemsPanel;
    public ParticleRenderQ mRenderQ;
    public AudioSource mAudioSource;
    public Transform m_buyStarButton;
    public UIToggle m_tgl_noNoticeAgain;
    public UILabel m_lbl_bugStarText;
    /// <summary>
    /// Item positions that pass the filter in ClearAddItems, reordered by PaiXu; each row in the
    /// right list matches one entry.
    /// </summary>
    private List<int> AllmItems = new List<int>();
    /// <summary>
    /// Luck item type ids from the window-48 message; CreatAllLuck shows at most the first two.
    /// </summary>
    private List<int> AllmLuck = new List<int>();
    /// <summary>
    /// Stone choices for MainItem built by SetAllStone: index 0 is the common stone for the next
    /// level, and the rest are the professional stones the player holds.
    /// </summary>
    private List<int> AllmStone = new List<int>();
    /// <summary>
    /// Row components in the right list, searched by position in QHResult to find the row of the
    /// upgraded item.
    /// </summary>
    private List<SevenDayItem> RightEquips = new List<SevenDayItem>();
    /// <summary>
    /// Raised only while QHResult calls Item_Click, so that reselecting the current item is not
    /// swallowed by the same-item early return.
    /// </summary>
    private bool Refresh;
    private bool AutoBuyLuck;
    private bool AutoBuyStone;
    private bool HasGuide;
    private int RightPanelType;
    private int RightPanelState;
    /// <summary>
    /// Stone type id from field 8 of the after-parameter message; QiangHua_Click sends it when no
    /// luck item is shown.
    /// </summary>
    private int StoneID;
    /// <summary>
    /// Base ids from AllStoneInit; the upgrade count is added to them to get the stone for a given
    /// level.
    /// </summary>
    private int Com1StoneID;
    private int Pro1StoneID;
    /// <summary>
    /// Level reached on success: the preview slot's "+N" text when it parses, otherwise the current
    /// count plus one.
    /// </summary>
    private int SucLevel;
    private string Alert1;
    /// <summary>
    /// Inventory object of the selected item, taken from mMainCharacter.mItems, so it can change as
    /// that dictionary's object changes.
    /// </summary>
    private InterMsg.InterItem MainItem;
    /// <summary>
    /// Copy of MainItem with the upgraded stats from the server, shown by TargetItem_Click.
    /// </summary>
    private InterMsg.InterItem PreViewItem;
    private UIMsgReceive _UIMsgReceive;
    private UIPanel RightItemPanel;

    /// <summary>
    /// Any non-null param is cast to bool and turns on the tutorial guide; a non-bool value throws
    /// InvalidCastException.
    /// </summary>
    public override void Init(object param)
    {
        if (param != null)
        {
            HasGuide = (bool)param;
        }
    }

    private void Awake()
    {
        // Message 13314 carries talk-window text; message 32912 carries an item type id whose
        // count UpdateLuckNum refreshes.
        MsgDispatch.AddListener((object)13314, new Action<object>(OnNpcTalkWindow));
        MsgDispatch.AddListener((object)32912, new Action<object>(UpdateLuckNum));
        // The auto-buy stone row starts hidden.
        AutoBuyStoneObj.SetActive(false);
        Global.mInterClient.IconTalk("UpgradeSystem", string.Empty, "100");
        Global.mInterClient.IconTalk("FusionSystem", string.Empty, "100");
        // Particles render above the left panel by a fixed queue offset from its depth.
        mRenderQ.SetRenderQ(LeftItemsPanel.depth + 3005, false);
    }

    private void OnDestroy()
    {
        // Removes the listeners registered in Awake so that a destroyed window gets no more
        // messages.
        MsgDispatch.RemoveListener((object)13314, new Action<object>(OnNpcTalkWindow));
        MsgDispatch.RemoveListener((object)32912, new Action<object>(UpdateLuckNum));
    }

    private void OnNpcTalkWindow(object param)
    {
        // The payload must be a Dictionary with "windowid", "talkid" and "msg"; a missing key or a
        // wrong type throws.
        Dictionary<object, object> msgs = (Dictionary<object, object>)param;
        int windowId = (int)msgs[(object)"windowid"];
        int talkId = (int)msgs[(object)"talkid"];
        string msg = (string)msgs[(object)"msg"];
        switch (windowId)
        {
            // Window 48 with talk 0 carries the luck item list; other talk ids for that window are
            // ignored.
            case 48:
                if (talkId != 0)
                    break;
                AllLuckInit(msg);
                break;
            // Window 50 carries the upgrade data: 0 is the after-stats and costs, 1 the result, 2
            // the stone base ids, 10 the before-stats. Any other id is dropped.
            case 50:
                switch (talkId)
                {
                    case 0:
                        SetAfterParam(msg);
                        break;
                    case 1:
                        QHResult(msg);
                        break;
                    case 2:
                        AllStoneInit(msg);
                        break;
                    case 10:
                        SetBeforeParam(msg);
                        break;
                }
                break;
        }
    }

    private void Start()
    {
        this.SuccessLabel.gameObject.SetActive(false);
        this.NeedGoldLabel.text = string.Empty;
        this._UIMsgReceive = Global.uiMsgReceive;
        // Picks the attack label text by job; any other job keeps the labels' existing text.
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case 100:
                this.AtkType[0].text = this.AtkType[1].text = "物攻";
                break;
            case 101:
                this.AtkType[0].text = this.AtkType[1].text = "魔攻";
                break;
            case 102:
                this.AtkType[0].text = this.AtkType[1].text = "道攻";
                break;
        }
        this.Alert1 = "请先选择装备";
        // Fixed scroll thumb size; Karl_IsChange is a flag on this project's scroll bar.
        this.mScrollBar.barSize = 0.081633f;
        this.mScrollBar.Karl_IsChange = true;
        this.RightItemPanel = this.RightItemsTran.GetComponent<UIPanel>();
    }

    /// <summary>
    /// Takes the text before the first '?', splits it on '_', and uses the first two fields as
    /// Com1StoneID and Pro1StoneID, e.g. "1000_2000?..." gives 1000 and 2000. Empty fields are
    /// skipped but still count by index, and a field that fails to parse becomes 0.
    /// </summary>
    private void AllStoneInit(object msg)
    {
        string[] array = ((string)msg).Split('?')[0].Split('_');
        for (int index = 0; index < array.Length; ++index)
        {
            if (!string.IsNullOrEmpty(array[index]))
            {
                int result = 0;
                int.TryParse(array[index], out result);
                if (index == 0)
                    this.Com1StoneID = result;
                else if (index == 1)
                    this.Pro1StoneID = result;
            }
        }
        // Rebuilds the list and left slots now that the stone ids are known.
        this.ClearAddItems();
    }

    /// <summary>
    /// Builds the stone choices for MainItem. With Com1StoneID 1000, Pro1StoneID 2000, upgrade
    /// count 2 and max level 5, index 0 is 1002, then 2002, 2003 and 2004 are added only if the bag
    /// holds at least one of each.
    /// </summary>
    private void SetAllStone()
    {
        this.AllmStone.Clear();
        if (this.MainItem != null)
        {
            int num = this.MaxUpgradeLevel(this.MainItem.mTypeID);
            // An item already at its max level gets no stones, so the picker stays empty.
            if (num > this.MainItem.mUpgradeCount)
            {
                this.AllmStone.Add(this.Com1StoneID + this.MainItem.mUpgradeCount);
                for (int mUpgradeCount = this.MainItem.mUpgradeCount; mUpgradeCount < num; ++mUpgradeCount)
                {
                    if (this.GetItemNum(this.Pro1StoneID + mUpgradeCount) > 0)
                        this.AllmStone.Add(this.Pro1StoneID + mUpgradeCount);
                }
            }
        }
    }

    /// <summary>
    /// Replaces AllmLuck with every non-empty '_' field before the first '?'; a field that fails to
    /// parse is added as 0.
    /// </summary>
    private void AllLuckInit(object msg)
    {
        string[] array = ((string)msg).Split('?')[0].Split('_');
        this.AllmLuck.Clear();
        for (int index = 0; index < array.Length; ++index)
        {
            if (!string.IsNullOrEmpty(array[index]))
            {
                int result = 0;
                int.TryParse(array[index], out result);
                this.AllmLuck.Add(result);
            }
        }
    }

    /// <summary>
    /// Toggles auto-buy for stones and keeps the tick mark in step; QiangHua_Click reads the flag
    /// only when AutoBuyLuck is off.
    /// </summary>
    public void AutoBuyStone_Click()
    {
        if (this.AutoBuyStone)
        {
            this.AutoBuyStone = false;
            this.AutoBuyStoneGou.SetActive(false);
        }
        else
        {
            this.AutoBuyStone = true;
            this.AutoBuyStoneGou.SetActive(true);
        }
    }

    /// <summary>
    /// After waitCount seconds, writes "&lt;name&gt; short, spend &lt;Cost&gt; to buy" into the two
    /// auto-buy labels. If the description is not cached yet, it requests it and starts itself
    /// again after 0.5 s, repeating until the entry exists.
    /// </summary>
    private IEnumerator GetItemName(int TypeID, string Cost, float waitCount = 0f)
    {
        yield return (object)new WaitForSeconds(waitCount);
        lock (Global.mInterClient.mItemDesp2)
        {
            if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
            {
                Global.mInterClient.GetItemDesp(TypeID, string.Empty);
                this.StartCoroutine(this.GetItemName(TypeID, Cost, 0.5f));
            }
            else
            {
                string str = Global.mInterClient.mItemDesp2[TypeID].mName;
                int mQuality = Global.mInterClient.mItemDesp2[TypeID].mQuality;
                string hexStr;
                // NGUI colour tag by item quality 1–5; any other quality is white.
                switch (mQuality)
                {
                    case 1:
                        hexStr = "[00b1ff]";
                        break;
                    case 2:
                        hexStr = "[f100ff]";
                        break;
                    case 3:
                        hexStr = "[fffa00]";
                        break;
                    case 4:
                        hexStr = "[ff8400]";
                        break;
                    case 5:
                        hexStr = "[ff0000]";
                        break;
                    default:
                        hexStr = "[ffffff]";
                        break;
                }
                string content = hexStr + str + "[-]";
                this.AutoBuyStoneLabel.text = content + "[ebdcb8]不足，消耗[-]";
                this.AutoBuyStoneLabel1.text = Cost + " [ebdcb8]购买[-]";
                // Refreshes the label's NGUI text before its width is read below; this is skipped
                // when the label has no bitmap font.
                if ((UnityEngine.Object)this.AutoBuyStoneLabel.bitmapFont != (UnityEngine.Object)null)
                    this.AutoBuyStoneLabel.UpdateNGUIText();
                // Puts the currency icon 3 units past the right edge of the first label (x +
                // width/2 + 3), then starts the cost label at the icon's right edge. This chains
                // the three pieces so they do not overlap whatever the name length.
                this.NeedYB.transform.localPosition = new Vector3(this.AutoBuyStoneLabel.transform.localPosition.x + (float)(this.AutoBuyStoneLabel.width / 2) + 3f, this.NeedYB.transform.localPosition.y, this.NeedYB.transform.localPosition.z);
                this.AutoBuyStoneLabel1.transform.localPosition = new Vector3(this.NeedYB.transform.localPosition.x + (float)this.NeedYB.width, this.AutoBuyStoneLabel1.transform.localPosition.y, this.AutoBuyStoneLabel1.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Shows the tooltip for the current item; it does nothing until an item is selected.
    /// </summary>
    public void mItem_Click()
    {
        if (this.MainItem == null)
            return;
        ItemTipPanel.Instance.Init(this.MainItem, 0, string.Empty, false, true, -1, false);
    }

    public void TargetItem_Click()
    {
        if (this.PreViewItem == null)
            return;
        // Same tooltip for the preview copy; the fourth argument is true here and false for the
        // real item.
        ItemTipPanel.Instance.Init(this.PreViewItem, 0, string.Empty, true, true, -1, false);
    }

    /// <summary>
    /// Tooltip by type id for the stone cost slot; the slot is null until SetAfterParam creates it.
    /// </summary>
    public void Stone_Click()
    {
        if ((UnityEngine.Object)this.SelectedItems[2] == (UnityEngine.Object)null)
            return;
        ItemTipPanel.Instance.Init((InterMsg.InterItem)null, this.SelectedItems[2].TypeID, string.Empty, false, true, -1, false);
    }

    public void Gold_Click()
    {
        if ((UnityEngine.Object)this.SelectedItems[3] == (UnityEngine.Object)null)
            return;
        ItemTipPanel.Instance.Init((InterMsg.InterItem)null, this.SelectedItems[3].TypeID, string.Empty, false, true, -1, false);
    }

    /// <summary>
    /// The luck slot acts three ways: if it is filled and visible it shows a tooltip, if the picker
    /// is closed it opens it through Jia_Click, and otherwise it closes the picker.
    /// </summary>
    public void Luck_Click()
    {
        if ((UnityEngine.Object)this.SelectedItems[4] != (UnityEngine.Object)null && this.SelectedItems[4].gameObject.activeSelf)
            ItemTipPanel.Instance.Init((InterMsg.InterItem)null, this.SelectedItems[4].TypeID, string.Empty, false, true, -1, false);
        else if (!this.AllLucksKuang.activeSelf)
            this.Jia_Click();
        else
            this.CloseAllShowLuck();
    }

    /// <summary>
    /// Opens the stone picker, or shows the select-first alert when no item is chosen.
    /// </summary>
    public void SelectStoneClick()
    {
        if (this.MainItem == null)
            Global.Alert(this.Alert1);
        else
            this.CreatAllStones();
    }

    public void Jia_Click()
    {
        if (this.MainItem == null)
            Global.Alert(this.Alert1);
        else
            this.CreatAllLuck();
    }

    /// <summary>
    /// Removes the luck item: auto-buy-luck is turned off by toggling, the picker is closed, slot 4
    /// is hidden but kept for reuse, and the label goes back to the base chance.
    /// </summary>
    public void UnLoadLuck()
    {
        if (this.AutoBuyLuck)
            this.CheckBox_Click();
        this.AllLucksKuang.SetActive(false);
        if ((UnityEngine.Object)this.SelectedItems[4] != (UnityEngine.Object)null)
            this.SelectedItems[4].gameObject.SetActive(false);
        this.SuccessLabel.text = this.BaseSuccess.ToString() + "%";
    }

    /// <summary>
    /// Toggles on the tick's visibility, not on AutoBuyLuck, so the two must stay in step;
    /// UnLoadLuck and Item_Click call this only when the flag is on, which turns it off.
    /// </summary>
    public void CheckBox_Click()
    {
        if (this.Gou.activeSelf)
        {
            this.AutoBuyLuck = false;
            this.Gou.SetActive(false);
        }
        else
        {
            this.AutoBuyLuck = true;
            this.Gou.SetActive(true);
        }
    }

    /// <summary>
    /// Sends one upgrade attempt for MainItem. The stone argument is slot 4's type id when the luck
    /// slot is visible, otherwise StoneID. With AutoBuyLuck on, a luck item whose Pos is
    /// int.MaxValue (not found in the bag) is sent as a negated id, and the mode is 3 with a
    /// professional stone or 1 otherwise. With AutoBuyLuck off the mode is 3 for a professional
    /// stone, 5 when AutoBuyStone is set, else 1.
    /// </summary>
    public void QiangHua_Click()
    {
        // The guide step moves on to the close button even when the click is rejected for having
        // no item.
        if (this.HasGuide && GuideTip.Instance != null)
            GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, ((UnityEngine.Component)this).gameObject, "Close_Guide", (object)null, "点击关闭", 99, 0, true);
        // Open pickers are closed before anything is sent.
        if (this.AllLucksKuang.activeSelf)
            this.CloseAllShowLuck();
        if (this.AllStones.activeSelf)
            this.CloseAllShowStone();
        if (this.MainItem == null)
        {
            Global.Alert(this.Alert1);
        }
        else
        {
            if (this.AutoBuyLuck)
            {
                if ((UnityEngine.Object)this.SelectedItems[4] != (UnityEngine.Object)null && this.SelectedItems[4].gameObject.activeSelf)
                {
                    if (this.SelectedItems[4].Pos == int.MaxValue)
                    {
                        if (this.UseProStone)
                            Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, -this.SelectedItems[4].TypeID, 3);
                        else
                            Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, -this.SelectedItems[4].TypeID, 1);
                    }
                    else if (this.UseProStone)
                        Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.SelectedItems[4].TypeID, 3);
                    else
                        Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.SelectedItems[4].TypeID, 1);
                }
                else if (this.UseProStone)
                    Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.StoneID, 3);
                else
                    Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.StoneID, 1);
            }
            else if ((UnityEngine.Object)this.SelectedItems[4] != (UnityEngine.Object)null && this.SelectedItems[4].gameObject.activeSelf)
            {
                if (this.UseProStone)
                    Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.SelectedItems[4].TypeID, 3);
                else if (this.AutoBuyStone)
                    Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.SelectedItems[4].TypeID, 5);
                else
                    Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.SelectedItems[4].TypeID, 1);
            }
            else if (this.UseProStone)
                Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.StoneID, 3);
            else if (this.AutoBuyStone)
                Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.StoneID, 5);
            else
                Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, this.StoneID, 1);
        }
    }

    /// <summary>
    /// Selects a right-list row. It moves the highlight to that row, and unless the row is already
    /// the current item (with Refresh off), it resets the luck and stone choices and asks for data
    /// at the row's position. It creates slots 0 and 1 when needed and fills them, the upgrade
    /// labels and the stars. Reselecting the current item only advances the guide.
    /// </summary>
    private void Item_Click(GameObject obj)
    {
        SevenDayItem component = obj.GetComponent<SevenDayItem>();
        if ((UnityEngine.Object)component == (UnityEngine.Object)null)
            return;
        this.CloseAllShowLuck();
        // The highlight is reparented to the row's parent and takes only the row's y, so it keeps
        // its own x and z.
        this.SelectedEffect.transform.parent = obj.transform.parent;
        this.SelectedEffect.transform.localPosition = new Vector3(this.SelectedEffect.transform.localPosition.x, obj.transform.localPosition.y, this.SelectedEffect.transform.localPosition.z);
        this.SelectedEffect.SetActive(true);
        if (!this.Refresh && this.MainItem != null && (this.MainItem.mTypeID == component.TypeID && this.MainItem.mPosition == component.Pos))
        {
            if (!this.HasGuide || !((UnityEngine.Object)GuideTip.Instance != (UnityEngine.Object)null))
                return;
            GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, ((UnityEngine.Component)this).gameObject, "Close_Guide", (object)null, "点击关闭", 99, 0, true);
        }
        else
        {
            if (this.HasGuide && (UnityEngine.Object)GuideTip.Instance != (UnityEngine.Object)null)
                GuideTip.Instance.ShowGuide(this.QiangHuaButton, "kuang", 194, 88, 3, ((UnityEngine.Component)this).gameObject, "QiangHua_Click", (object)null, "点击强化", 99, 0, true);
            // A new item starts with auto-buy-luck off and the common stone.
            if (this.AutoBuyLuck)
                this.CheckBox_Click();
            this.UseProStone = false;
            // Two requests with int.MaxValue as the stone argument, mode 2 then mode 0, for the
            // chosen position.
            Global.mInterClient.UpgradeEquip(component.Pos, int.MaxValue, 2);
            Global.mInterClient.UpgradeEquip(component.Pos, int.MaxValue, 0);
            if ((UnityEngine.Object)this.SelectedItems[0] == (UnityEngine.Object)null)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
                gameObject.transform.parent = this.LeftItemsTran;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = new Vector3(-761f, 220f);
                this.SelectedItems[0] = gameObject.GetComponent<SevenDayItem>();
            }
            if ((UnityEngine.Object)this.SelectedItems[1] == (UnityEngine.Object)null)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
                gameObject.transform.parent = this.LeftItemsTran;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = new Vector3(-356f, 220f);
                this.SelectedItems[1] = gameObject.GetComponent<SevenDayItem>();
            }
            this.SelectedItems[0].TypeID = this.SelectedItems[1].TypeID = component.TypeID;
            this.SelectedItems[0].Pos = this.SelectedItems[1].Pos = component.Pos;
            int pos = component.Pos;
            // MainItem is set only when the row's position is among AllmItems; otherwise the
            // previous MainItem stays.
            using (List<int>.Enumerator enumerator = this.AllmItems.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    int current = enumerator.Current;
                    if (current == pos)
                    {
                        this.MainItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[(object)current];
                        // The stone choices depend on MainItem's upgrade count, so they are
                        // rebuilt right after MainItem changes.
                        this.SetAllStone();
                        break;
                    }
                }
            }
            if ((UnityEngine.Object)this.SelectedItems[0].ItemBG != (UnityEngine.Object)null)
                this.SelectedItems[0].ItemBG.gameObject.SetActive(true);
            if ((UnityEngine.Object)this.SelectedItems[1].ItemBG != (UnityEngine.Object)null)
                this.SelectedItems[1].ItemBG.gameObject.SetActive(true);
            this.SelectedItems[0].init(((UnityEngine.Component)this).gameObject, component.Pos);
            this.SelectedItems[1].init(((UnityEngine.Component)this).gameObject, component.Pos);
            if ((UnityEngine.Object)this.SelectedItems[0].UpGradeCount != (UnityEngine.Object)null)
            {
                // The list row and slot 0 show "+N" only when the item is already upgraded; at 0
                // the text is empty.
                if (this.MainItem != null && this.MainItem.mUpgradeCount > 0)
                    component.UpGradeCount.fontSize = this.SelectedItems[0].UpGradeCount.fontSize = 26;
                component.UpGradeCount.text = this.SelectedItems[0].UpGradeCount.text = this.MainItem == null || this.MainItem.mUpgradeCount <= 0 ? string.Empty : "+" + this.MainItem.mUpgradeCount.ToString();
            }
            if ((UnityEngine.Object)this.SelectedItems[1].UpGradeCount != (UnityEngine.Object)null && this.MainItem != null)
            {
                this.SelectedItems[1].UpGradeCount.fontSize = 26;
                // The preview slot shows the next level, e.g. "+3" for an item at 2;
                // GetTargetItemDesp later reads this text back as SucLevel.
                this.SelectedItems[1].UpGradeCount.text = "+" + (this.MainItem.mUpgradeCount + 1).ToString();
            }
            if (this.MainItem != null)
            {
                this.SetStar(this.MainItem.mUpgradeCount, this.MainItem.mTypeID);
            }
            if ((UnityEngine.Object)this.SelectedItems[0].Tips != (UnityEngine.Object)null)
                this.SelectedItems[0].Tips.gameObject.SetActive(false);
            if ((UnityEngine.Object)this.SelectedItems[1].Tips != (UnityEngine.Object)null)
                this.SelectedItems[1].Tips.gameObject.SetActive(false);
            if ((UnityEngine.Object)this.SelectedItems[0].Name != (UnityEngine.Object)null)
                this.SelectedItems[0].Name.gameObject.SetActive(false);
            if ((UnityEngine.Object)this.SelectedItems[1].Name != (UnityEngine.Object)null)
                this.SelectedItems[1].Name.gameObject.SetActive(false);
            // Icons load in the background; each coroutine retries until the description is
            // cached.
            this.StartCoroutine(this.RefreshItem(this.SelectedItems[0], 0f));
            this.StartCoroutine(this.RefreshItem(this.SelectedItems[1], 0f));
        }
    }

    /// <summary>
    /// After waitCount seconds, loads icon, name colour and glow for mItem from its cached
    /// description. If it is missing, it requests it and retries every 0.5 s. A destroyed item
    /// (Unity null) ends the chain.
    /// </summary>
    private IEnumerator RefreshItem(SevenDayItem mItem, float waitCount = 0f)
    {
        yield return (object)new WaitForSeconds(waitCount);
        if ((UnityEngine.Object)mItem != (UnityEngine.Object)null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
                {
                    Global.mInterClient.GetItemDesp(mItem.TypeID, string.Empty);
                    this.StartCoroutine(this.RefreshItem(mItem, 0.5f));
                }
                else
                {
                    string iconName = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);
                    mItem.OpenEffect = true;
                    mItem.StartLoading = true;
                    // Random effect variant 0–3, since the int overload of Random.Range excludes
                    // the upper bound.
                    mItem.mEffectID = UnityEngine.Random.Range(0, 4);
                    int quality = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;
                    // The name is coloured only when its label is visible; colours match the
                    // quality tags in GetItemName.
                    if ((UnityEngine.Object)mItem.Name != (UnityEngine.Object)null && mItem.Name.gameObject.activeSelf)
                    {
                        mItem.Name.text = Global.mInterClient.mItemDesp2[mItem.TypeID].mName;
                        switch (quality)
                        {
                            case 1:
                                mItem.Name.color = new Color(0.0f, 0.6941177f, 1f);
                                break;
                            case 2:
                                mItem.Name.color = new Color(0.9450981f, 0.0f, 1f);
                                break;
                            case 3:
                                mItem.Name.color = new Color(1f, 0.9803922f, 0.0f);
                                break;
                            case 4:
                                mItem.Name.color = new Color(1f, 0.5176471f, 0.0f);
                                break;
                            case 5:
                                mItem.Name.color = new Color(1f, 0.0f, 0.0f);
                                break;
                            default:
                                mItem.Name.color = Color.white;
                                break;
                        }
                    }
                    mItem.EffectColor = EquipUtil.GetEffectColor(quality);
                    // Qualities with no effect colour turn the glow off.
                    if (mItem.EffectColor.Equals(string.Empty))
                        mItem.OpenEffect = false;
                    // The SevenDayItem goes along as the callback state so that LoadDone knows
                    // which cell gets the texture.
                    Global.netload.LoadData(string.Format("data/i/{0}.png", (object)iconName), new LoadCallback(this.LoadDone), (object)mItem, false);
                }
            }
        }
    }

    /// <summary>
    /// Callback for the icon load: null bytes or a failed conversion leave the cell's texture
    /// unchanged.
    /// </summary>
    private void LoadDone(object retValue, object param)
    {
        byte[] numArray = (byte[])retValue;
        if (numArray == null)
            return;
        Texture2D texture2D = Global.byte2texture(numArray);
        if ((UnityEngine.Object)texture2D != (UnityEngine.Object)null)
        {
            ((SevenDayItem)param).ItemTex.mainTexture = (Texture)texture2D;
            texture2D = (Texture2D)null;
        }
        numArray = (byte[])null;
    }

    /// <summary>
    /// Handles a click in whichever picker is open. In the luck picker it fills slot 4 with the
    /// chosen item, shows its bag count and recomputes the chance. In the stone picker,
    /// AllmStone[0] selects the common stone (mode 0 request), and any other entry selects a
    /// professional stone (mode 4) and sets the preview level from that stone.
    /// </summary>
    private void Selected_Click(GameObject obj)
    {
        SevenDayItem component = obj.GetComponent<SevenDayItem>();
        if ((UnityEngine.Object)component == (UnityEngine.Object)null)
            return;
        if (this.AllLucksKuang.activeSelf)
        {
            this.CloseAllShowLuck();
            // Clicking the slot-4 item itself while the picker is open only closes the picker.
            if ((UnityEngine.Object)this.SelectedItems[4] != (UnityEngine.Object)null && (UnityEngine.Object)this.SelectedItems[4] == (UnityEngine.Object)component)
                return;
            if ((UnityEngine.Object)this.SelectedItems[4] == (UnityEngine.Object)null)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
                gameObject.transform.parent = this.LeftItemsTran;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = new Vector3(-457f, -111f);
                this.SelectedItems[4] = gameObject.GetComponent<SevenDayItem>();
            }
            else
                this.SelectedItems[4].gameObject.SetActive(true);
            this.SelectedItems[4].TypeID = component.TypeID;
            this.SelectedItems[4].Pos = component.Pos;
            if ((UnityEngine.Object)this.SelectedItems[4].ItemBG != (UnityEngine.Object)null)
                this.SelectedItems[4].ItemBG.gameObject.SetActive(true);
            this.SelectedItems[4].init(((UnityEngine.Component)this).gameObject, component.Pos);
            if ((UnityEngine.Object)this.SelectedItems[4].UpGradeCount != (UnityEngine.Object)null)
                this.SelectedItems[4].UpGradeCount.text = string.Empty;
            if ((UnityEngine.Object)this.SelectedItems[4].Tips != (UnityEngine.Object)null)
                this.SelectedItems[4].Tips.gameObject.SetActive(false);
            if ((UnityEngine.Object)this.SelectedItems[4].Name != (UnityEngine.Object)null)
                this.SelectedItems[4].Name.gameObject.SetActive(false);
            this.SelectedItems[4].Num.text = this.GetItemNum(component.TypeID).ToString();
            this.StartCoroutine(this.RefreshItem(this.SelectedItems[4], 0f));
            this.StopCoroutine("GetAddLuckPoint");
            this.StartCoroutine(this.GetAddLuckPoint(this.SelectedItems[4].TypeID, 0f));
        }
        else
        {
            if (!this.AllStones.activeSelf)
                return;
            if (this.AllmStone == null || this.AllmStone.Count == 0)
            {
                Debug.Log((object)"!!!AllmStone");
            }
            else
            {
                // Index 0 is the common stone, so the preview goes back to current level + 1.
                if (component.TypeID == this.AllmStone[0])
                {
                    this.UseProStone = false;
                    if ((UnityEngine.Object)this.SelectedItems[1] != (UnityEngine.Object)null && (UnityEngine.Object)this.SelectedItems[1].UpGradeCount != (UnityEngine.Object)null && this.MainItem != null)
                    {
                        this.SelectedItems[1].UpGradeCount.fontSize = 26;
                        this.SelectedItems[1].UpGradeCount.text = "+" + (this.MainItem.mUpgradeCount + 1).ToString();
                    }
                    if (this.MainItem != null)
                        Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, component.TypeID, 0);
                }
                else
                {
                    this.UseProStone = true;
                    using (List<int>.Enumerator enumerator = this.AllmStone.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            if (component.TypeID == enumerator.Current)
                            {
                                if ((UnityEngine.Object)this.SelectedItems[1] != (UnityEngine.Object)null && (UnityEngine.Object)this.SelectedItems[1].UpGradeCount != (UnityEngine.Object)null && this.MainItem != null)
                                {
                                    this.SelectedItems[1].UpGradeCount.fontSize = 26;
                                    // A professional stone's offset from Pro1StoneID gives its
                                    // level: with Pro1StoneID 2000, stone 2003 shows "+4".
                                    this.SelectedItems[1].UpGradeCount.text = "+" + (enumerator.Current - this.Pro1StoneID + 1).ToString();
                                }
                                if (this.MainItem != null)
                                    Global.mInterClient.UpgradeEquip(this.MainItem.mPosition, component.TypeID, 4);
                                break;
                            }
                        }
                    }
                }
                this.CloseAllShowStone();
            }
        }
    }

    /// <summary>
    /// Updates slot 4's count from the type id in the message, only while slot 4 exists and is
    /// visible.
    /// </summary>
    private void UpdateLuckNum(object msg)
    {
        if (!((UnityEngine.Object)this.SelectedItems[4] != (UnityEngine.Object)null) || !this.SelectedItems[4].gameObject.activeSelf)
            return;
        this.SelectedItems[4].Num.text = this.GetItemNum((int)msg).ToString();
    }

    /// <summary>
    /// After waitCount seconds, shows BaseSuccess plus the item's mLuck, capped at 100: base 60
    /// with luck 50 shows "100%". It retries every 0.5 s until the description is cached.
    /// </summary>
    private IEnumerator GetAddLuckPoint(int TypeID, float waitCount = 0f)
    {
        yield return (object)new WaitForSeconds(waitCount);
        lock (Global.mInterClient.mItemDesp2)
        {
            if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
            {
                Global.mInterClient.GetItemDesp(TypeID, string.Empty);
                this.StartCoroutine(this.GetAddLuckPoint(TypeID, 0.5f));
            }
            else
            {
                InterMsg.InterItemDef interItemDef = Global.mInterClient.mItemDesp2[TypeID];
                int mLuck = interItemDef.mLuck;
                int num = this.BaseSuccess + mLuck;
                if (num > 100)
                    num = 100;
                this.SuccessLabel.text = num.ToString() + "%";
            }
        }
    }

    /// <summary>
    /// Draws one star per reachable level for the item type, with the first Level stars as "xing1"
    /// and the rest "xing2". Star sprites are pooled in AllStars and reused across calls. The buy
    /// button goes 45 units right of the last visible star. A type id of 0 or less just clears the
    /// stars, which is how ClearParamLabels uses it.
    /// </summary>
    private void SetStar(int Level, int mTypeID = 0)
    {
        Debug.Log((object)string.Format("Level : {0}   typeId : {1}", (object)Level, (object)mTypeID));
        this.ClearStars();
        this.m_buyStarButton.gameObject.SetActive(false);
        if (mTypeID <= 0)
            return;
        int num = this.MaxUpgradeLevel(mTypeID);
        // 20 plus 30 per star: a max level of 5 gives a width of 130.
        this.StarsBG.width = 20 + 30 * num;
        this.StarsBG.gameObject.SetActive(true);
        for (int index = 0; index < num; ++index)
        {
            UISprite uiSprite = (UISprite)null;
            if (this.AllStars.Count > index)
            {
                uiSprite = this.AllStars[index];
            }
            else
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.StarPrefab);
                gameObject.transform.parent = ((UnityEngine.Component)this.StarGrid).transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                uiSprite = gameObject.GetComponent<UISprite>();
                this.AllStars.Add(uiSprite);
            }
            uiSprite.spriteName = index >= Level ? "xing2" : "xing1";
            uiSprite.gameObject.SetActive(true);
        }
        // Hidden pooled stars from a longer earlier row are skipped by the grid.
        this.StarGrid.hideInactive = true;
        this.StarGrid.Reposition();
        if (num <= 0)
            return;
        this.m_buyStarButton.gameObject.SetActive(true);
        Transform theLastActiveChild = this.GetTheLastActiveChild(((UnityEngine.Component)this.StarGrid).transform);
        if (!((UnityEngine.Object)theLastActiveChild != (UnityEngine.Object)null))
            return;
        this.m_buyStarButton.localPosition = theLastActiveChild.localPosition + new Vector3(45f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Scans children from the last one back and returns the first active one; with none active it
    /// returns the first child, and with no children it returns null.
    /// </summary>
    private Transform GetTheLastActiveChild(Transform parent)
    {
        Transform transform = (Transform)null;
        for (int index = parent.childCount - 1; index >= 0; --index)
        {
            transform = parent.GetChild(index);
            if (transform.gameObject.activeSelf)
                return transform;
        }
        return transform;
    }

    /// <summary>
    /// Hides every pooled star and the background without destroying them.
    /// </summary>
    private void ClearStars()
    {
        using (List<UISprite>.Enumerator enumerator = this.AllStars.GetEnumerator())
        {
            while (enumerator.MoveNext())
                enumerator.Current.gameObject.SetActive(false);
        }
        this.StarsBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds PreViewItem by copying MainItem and filling the upgraded values from the
    /// comma-separated after-parameters. Field 0 is mComat_effectiveness, 1 mStrongHp, 2–5 the Ac
    /// and Mac min/max. Fields 6 and 7 go to the Dc, Mc or Sc pair for jobs 100, 101 or 102, and
    /// the other pairs keep MainItem's values. At least eight fields are needed or indexing throws.
    /// </summary>
    private void GetTargetItemDesp(string nextparam)
    {
        if (this.MainItem == null)
            return;
        this.PreViewItem = new InterMsg.InterItem();
        this.PreViewItem.mTypeID = this.MainItem.mTypeID;
        this.PreViewItem.mLuck = this.MainItem.mLuck;
        this.PreViewItem.mDuraMax = this.MainItem.mDuraMax;
        this.PreViewItem.mDuration = this.MainItem.mDuration;
        this.PreViewItem.mItemFlags = this.MainItem.mItemFlags;
        this.PreViewItem.mAddAC = this.MainItem.mAddAC;
        this.PreViewItem.mAddMAC = this.MainItem.mAddMAC;
        this.PreViewItem.mAddDC = this.MainItem.mAddDC;
        this.PreViewItem.mAddMC = this.MainItem.mAddMC;
        this.PreViewItem.mAddSC = this.MainItem.mAddSC;
        this.PreViewItem.mProtect = this.MainItem.mProtect;
        this.PreViewItem.mAddHp = this.MainItem.mAddHp;
        this.PreViewItem.mAddMp = this.MainItem.mAddMp;
        this.SucLevel = this.MainItem.mUpgradeCount + 1;
        if ((UnityEngine.Object)this.SelectedItems[1] != (UnityEngine.Object)null && (UnityEngine.Object)this.SelectedItems[1].UpGradeCount != (UnityEngine.Object)null)
            int.TryParse(this.SelectedItems[1].UpGradeCount.text.Replace("+", string.Empty), out this.SucLevel);
        this.PreViewItem.mUpgradeCount = this.SucLevel;
        int.TryParse(nextparam.Split(',')[1], out this.PreViewItem.mStrongHp);
        this.PreViewItem.mStrongMp = this.MainItem.mStrongMp;
        int.TryParse(nextparam.Split(',')[2], out this.PreViewItem.mStrongAc);
        int.TryParse(nextparam.Split(',')[3], out this.PreViewItem.mStrongAcMax);
        int.TryParse(nextparam.Split(',')[4], out this.PreViewItem.mStrongMac);
        int.TryParse(nextparam.Split(',')[5], out this.PreViewItem.mStrongMacMax);
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case 100:
                int.TryParse(nextparam.Split(',')[6], out this.PreViewItem.mStrongDc);
                int.TryParse(nextparam.Split(',')[7], out this.PreViewItem.mStrongDcMax);
                this.PreViewItem.mStrongMc = this.MainItem.mStrongMc;
                this.PreViewItem.mStrongMcMax = this.MainItem.mStrongMcMax;
                this.PreViewItem.mStrongSc = this.MainItem.mStrongSc;
                this.PreViewItem.mStrongScMax = this.MainItem.mStrongScMax;
                break;
            case 101:
                this.PreViewItem.mStrongDc = this.MainItem.mStrongDc;
                this.PreViewItem.mStrongDcMax = this.MainItem.mStrongDcMax;
                int.TryParse(nextparam.Split(',')[6], out this.PreViewItem.mStrongMc);
                int.TryParse(nextparam.Split(',')[7], out this.PreViewItem.mStrongMcMax);
                this.PreViewItem.mStrongSc = this.MainItem.mStrongSc;
                this.PreViewItem.mStrongScMax = this.MainItem.mStrongScMax;
                break;
            case 102:
                this.PreViewItem.mStrongDc = this.MainItem.mStrongDc;
                this.PreViewItem.mStrongDcMax = this.MainItem.mStrongDcMax;
                this.PreViewItem.mStrongMc = this.MainItem.mStrongMc;
                this.PreViewItem.mStrongMcMax = this.MainItem.mStrongMcMax;
                int.TryParse(nextparam.Split(',')[6], out this.PreViewItem.mStrongSc);
                int.TryParse(nextparam.Split(',')[7], out this.PreViewItem.mStrongScMax);
                break;
        }
        this.PreViewItem.mCritRate = this.MainItem.mCritRate;
        this.PreViewItem.mWashPrayAdd1 = this.MainItem.mWashPrayAdd1;
        this.PreViewItem.mWashPrayAdd2 = this.MainItem.mWashPrayAdd2;
        this.PreViewItem.mWashPrayAdd3 = this.MainItem.mWashPrayAdd3;
        this.PreViewItem.mWashPrayAdd4 = this.MainItem.mWashPrayAdd4;
        this.PreViewItem.mWashPrayflags1 = this.MainItem.mWashPrayflags1;
        this.PreViewItem.mWashPrayflags2 = this.MainItem.mWashPrayflags2;
        this.PreViewItem.mWashPrayflags3 = this.MainItem.mWashPrayflags3;
        this.PreViewItem.mWashPrayflags4 = this.MainItem.mWashPrayflags4;
        int.TryParse(nextparam.Split(',')[0], out this.PreViewItem.mComat_effectiveness);
    }

    /// <summary>
    /// Parses label pairs 1, 2, 4 and 6 as ints and shows each arrow only when the after-value is
    /// strictly greater; text that fails to parse counts as 0.
    /// </summary>
    private void SetArrows()
    {
        int result1 = 0;
        int.TryParse(this.BeforeParam[1].text, out result1);
        int result2 = 0;
        int.TryParse(this.AfterParam[1].text, out result2);
        int result3 = 0;
        int.TryParse(this.BeforeParam[2].text, out result3);
        int result4 = 0;
        int.TryParse(this.AfterParam[2].text, out result4);
        int result5 = 0;
        int.TryParse(this.BeforeParam[4].text, out result5);
        int result6 = 0;
        int.TryParse(this.AfterParam[4].text, out result6);
        int result7 = 0;
        int.TryParse(this.BeforeParam[6].text, out result7);
        int result8 = 0;
        int.TryParse(this.AfterParam[6].text, out result8);
        this.Arrows[0].SetActive(result2 > result1);
        this.Arrows[1].SetActive(result4 > result3);
        this.Arrows[2].SetActive(result6 > result5);
        this.Arrows[3].SetActive(result8 > result7);
    }

    /// <summary>
    /// Fills the current-stats column from the comma fields before the first '?'; it needs at least
    /// eight fields.
    /// </summary>
    private void SetBeforeParam(object msg)
    {
        string[] strArray = ((string)msg).Split('?')[0].Split(',');
        this.BeforeParam[0].text = "+" + strArray[0];
        this.BeforeParam[1].text = strArray[1];
        this.BeforeParam[2].text = strArray[2];
        this.BeforeParam[3].text = strArray[3];
        this.BeforeParam[4].text = strArray[4];
        this.BeforeParam[5].text = strArray[5];
        this.BeforeParam[6].text = strArray[6];
        this.BeforeParam[7].text = strArray[7];
        string str;
        this.BeforeParam[8].text = str = "-";
        this.BeforeParam[10].text = str;
        this.BeforeParam[9].text = str;
    }

    /// <summary>
    /// Parses the after-stats and cost message, then rebuilds the preview item, the cost slots 2
    /// and 3, the success label and the arrows. Fields 0–7 are stats, 8 the stone id, 9 the stone
    /// count, 10 the type id shown in the gold slot, 11 the gold amount and 12 the level. Field 13
    /// (base chance) and field 14 (auto-buy cost) are optional.
    /// </summary>
    private void SetAfterParam(object msg)
    {
        string nextParam = ((string)msg).Split('?')[0];
        string[] strArray = nextParam.Split(',');
        this.AfterParam[0].text = "+" + strArray[0];
        this.AfterParam[1].text = strArray[1];
        this.AfterParam[2].text = strArray[2];
        this.AfterParam[3].text = strArray[3];
        this.AfterParam[4].text = strArray[4];
        this.AfterParam[5].text = strArray[5];
        this.AfterParam[6].text = strArray[6];
        this.AfterParam[7].text = strArray[7];
        string str;
        this.AfterParam[8].text = str = "-";
        this.AfterParam[10].text = str;
        this.AfterParam[9].text = str;
        // Runs before StoneID and costs are parsed, since it needs only the stat fields.
        this.GetTargetItemDesp(nextParam);
        int.TryParse(strArray[8], out this.StoneID);
        int.TryParse(strArray[9], out this.NeededStone);
        int result1 = 0;
        int.TryParse(strArray[10], out result1);
        int.TryParse(strArray[11], out this.NeededGold);
        int.TryParse(strArray[12], out this.NeededLevel);
        if (strArray.Length > 13)
        {
            int.TryParse(strArray[13], out this.BaseSuccess);
            // The chance label shows the base value when no luck item is shown; otherwise it is
            // recomputed with the luck bonus and the luck item's count is refreshed.
            if ((UnityEngine.Object)this.SelectedItems[4] == (UnityEngine.Object)null || !this.SelectedItems[4].gameObject.activeSelf)
            {
                this.SuccessLabel.text = this.BaseSuccess.ToString() + "%";
            }
            else
            {
                this.SelectedItems[4].Num.text = this.GetItemNum(this.SelectedItems[4].TypeID).ToString();
                this.StopCoroutine("GetAddLuckPoint");
                this.StartCoroutine(this.GetAddLuckPoint(this.SelectedItems[4].TypeID, 0.0f));
            }
        }
        this.SetArrows();
        if (this.AllStones.activeSelf)
            this.CloseAllShowStone();
        if ((UnityEngine.Object)this.SelectedItems[2] == (UnityEngine.Object)null)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
            gameObject.transform.parent = this.LeftItemsTran;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = new Vector3(-767.5f, -157.5f);
            this.SelectedItems[2] = gameObject.GetComponent<SevenDayItem>();
        }
        this.SelectedItems[2].TypeID = this.StoneID;
        // Cost slots are not bag items, so their position is int.MaxValue.
        this.SelectedItems[2].Pos = int.MaxValue;
        if ((UnityEngine.Object)this.SelectedItems[2].ItemBG != (UnityEngine.Object)null)
            this.SelectedItems[2].ItemBG.gameObject.SetActive(true);
        this.SelectedItems[2].init(((UnityEngine.Component)this).gameObject, int.MaxValue);
        if ((UnityEngine.Object)this.SelectedItems[2].Num != (UnityEngine.Object)null)
        {
            int itemNum = this.GetItemNum(this.StoneID);
            // Red count when the bag holds fewer stones than needed, e.g. "[ff0000]3[-]/5".
            string content = !(itemNum >= this.NeededStone) ? "[ff0000]" : "[ffffff]";
            this.SelectedItems[2].Num.text = content + itemNum.ToString() + "[-]/" + this.NeededStone.ToString();
            // The auto-buy text names AllmStone[0], the common stone, not StoneID.
            if (strArray.Length > 14 && this.AllmStone != null && this.AllmStone.Count > 0)
            {
                string Cost = strArray[14];
                this.StartCoroutine(this.GetItemName(this.AllmStone[0], Cost, 0.0f));
            }
        }
        if ((UnityEngine.Object)this.SelectedItems[2].Name != (UnityEngine.Object)null)
            this.SelectedItems[2].Name.gameObject.SetActive(false);
        if ((UnityEngine.Object)this.SelectedItems[2].UpGradeCount != (UnityEngine.Object)null)
            this.SelectedItems[2].UpGradeCount.text = string.Empty;
        if ((UnityEngine.Object)this.SelectedItems[2].Tips != (UnityEngine.Object)null)
            this.SelectedItems[2].Tips.gameObject.SetActive(false);
        this.StartCoroutine(this.RefreshItem(this.SelectedItems[2], 0.0f));
        if ((UnityEngine.Object)this.SelectedItems[3] == (UnityEngine.Object)null)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
            gameObject.transform.parent = this.LeftItemsTran;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = new Vector3(-652.5f, -157.5f);
            this.SelectedItems[3] = gameObject.GetComponent<SevenDayItem>();
        }
        this.SelectedItems[3].TypeID = result1;
        this.SelectedItems[3].Pos = int.MaxValue;
        if ((UnityEngine.Object)this.SelectedItems[3].ItemBG != (UnityEngine.Object)null)
            this.SelectedItems[3].ItemBG.gameObject.SetActive(true);
        this.SelectedItems[3].init(((UnityEngine.Component)this).gameObject, int.MaxValue);
        if ((UnityEngine.Object)this.SelectedItems[3].Num != (UnityEngine.Object)null)
        {
            // Bound and unbound money are added before comparing with the cost, and both sides go
            // through GetShortNum.
            long num = Global.mInterClient.mMainCharacter.mGameMoney + Global.mInterClient.mMainCharacter.mGameMoneyBind;
            string str1 = !(num >= (long)this.NeededGold) ? "[ff0000]" : "[ffffff]";
            this.SelectedItems[3].Num.text = str1 + this.GetShortNum(num) + "[-]/" + this.GetShortNum((long)this.NeededGold);
        }
        if ((UnityEngine.Object)this.SelectedItems[3].Name != (UnityEngine.Object)null)
            this.SelectedItems[3].Name.gameObject.SetActive(false);
        if ((UnityEngine.Object)this.SelectedItems[3].UpGradeCount != (UnityEngine.Object)null)
            this.SelectedItems[3].UpGradeCount.text = string.Empty;
        if ((UnityEngine.Object)this.SelectedItems[3].Tips != (UnityEngine.Object)null)
            this.SelectedItems[3].Tips.gameObject.SetActive(false);
        this.StartCoroutine(this.RefreshItem(this.SelectedItems[3], 0.0f));
    }

    /// <summary>
    /// Handles an attempt result: "1" plays the success effect and sound, and any other text is
    /// taken as failure. If MainItem is still below its max level, its list row is reselected
    /// (Refresh bypasses the same-item check) to fetch the next level. At max, the luck item is
    /// removed and the whole window is rebuilt, which drops the item from the list.
    /// </summary>
    private void QHResult(object msg)
    {
        string str = ((string)msg).Split('?')[0];
        // Any result ends the guide.
        this.HasGuide = false;
        bool flag = false;
        switch (str)
        {
            case "0":
                flag = false;
                break;
            case "1":
                flag = true;
                break;
        }
        // The effect starts only when it is not already showing, and TeXiaoEnd hides it 1.3 s
        // later.
        if (flag && !this.TeXiao.activeSelf)
        {
            this.TeXiao.SetActive(true);
            if (this.mAudioSource.isPlaying)
                this.mAudioSource.Stop();
            this.mAudioSource.Play();
            this.CancelInvoke("TeXiaoEnd");
            this.Invoke("TeXiaoEnd", 1.3f);
        }
        if (this.MainItem == null)
            return;
        using (List<SevenDayItem>.Enumerator enumerator = this.RightEquips.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                SevenDayItem current = enumerator.Current;
                if ((UnityEngine.Object)current != (UnityEngine.Object)null && current.Pos == this.MainItem.mPosition)
                {
                    // The row label shows SucLevel, the level that was being attempted, whatever
                    // the result text.
                    if (this.SucLevel > 0 && (UnityEngine.Object)current.UpGradeCount != (UnityEngine.Object)null)
                    {
                        current.UpGradeCount.fontSize = 26;
                        current.UpGradeCount.text = "+" + this.SucLevel.ToString();
                    }
                    // The comparison reads MainItem's current mUpgradeCount against
                    // MaxUpgradeLevel.
                    if (this.MainItem.mUpgradeCount < this.MaxUpgradeLevel(this.MainItem.mTypeID))
                    {
                        this.Refresh = true;
                        this.Item_Click(((UnityEngine.Component)current).gameObject);
                        this.Refresh = false;
                        break;
                    }
                    this.UnLoadLuck();
                    this.UseProStone = false;
                    this.ClearAddItems();
                    break;
                }
            }
        }
    }

    private void TeXiaoEnd()
    {
        this.TeXiao.SetActive(false);
    }

    /// <summary>
    /// Empties the stars, both stat columns, the arrows and the chance, and sets BaseSuccess to 0.
    /// </summary>
    private void ClearParamLabels()
    {
        this.SetStar(0);
        using (List<UILabel>.Enumerator enumerator = this.BeforeParam.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UILabel current = enumerator.Current;
                if ((UnityEngine.Object)current != (UnityEngine.Object)null)
                    current.text = string.Empty;
            }
        }
        using (List<UILabel>.Enumerator enumerator = this.AfterParam.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UILabel current = enumerator.Current;
                if ((UnityEngine.Object)current != (UnityEngine.Object)null)
                    current.text = string.Empty;
            }
        }
        using (List<GameObject>.Enumerator enumerator = this.Arrows.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                GameObject current = enumerator.Current;
                if ((UnityEngine.Object)current != (UnityEngine.Object)null)
                    current.SetActive(false);
            }
        }
        this.BaseSuccess = 0;
        this.SuccessLabel.text = string.Empty;
    }

    public void HelpOrBack_Click()
    {
        string content = "1、强化成功优先消耗绑定金币，强化失败不消耗金币；\n2、强化失败不掉级，但会消耗强化次数，使用元宝可以保证100%成功几率；\n3、强化次数用完之后，可以购买次数继续强化；\n4、血符不能被强化。";
        PubHelp.Instance.ShowHelp("强化说明", content, 98, "Default", 792, 412, 1f);
    }

    /// <summary>
    /// Rebuilds the whole window. It destroys the right rows except one named "Selected", clears
    /// the left slots and labels, then collects matching items. Type 0 takes negative positions
    /// filtered by RightPanelState. Type 1 takes positions 0–48 limited to plain equipment. Both
    /// keep only items below their max level. It sorts the matches, creates a row for each 125
    /// units apart, and pads with blank rows. The first row is auto-selected, or becomes the guide
    /// target when the guide is active.
    /// </summary>
    private void ClearAddItems()
    {
        foreach (Transform current in this.RightItemsTran)
        {
            if (((UnityEngine.Object)current).name != "Selected")
                UnityEngine.Object.Destroy((UnityEngine.Object)current.gameObject);
        }
        this.SelectedEffect.SetActive(false);
        this.CloseAllShowLuck();
        this.ClearLeftItems();
        this.ClearParamLabels();
        this.AllmItems.Clear();
        this.RightEquips.Clear();
        // Inventory is locked before descriptions, the same order used elsewhere in this class.
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (object value in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    InterMsg.InterItem current = (InterMsg.InterItem)value;
                    switch (this.RightPanelType)
                    {
                        case 0:
                            if (current.mPosition < 0 && current.mUpgradeCount < this.MaxUpgradeLevel(current.mTypeID))
                            {
                                switch (this.RightPanelState)
                                {
                                    case 0:
                                        if (InterMsg.InterItemDef.IsEquipment(current.mTypeID) && !InterMsg.InterItemDef.IsMagicEquipment(current.mTypeID) && (!InterMsg.InterItemDef.IsGemStone(current.mTypeID) && !InterMsg.InterItemDef.IsYuanShenEquip(current.mTypeID)) && (!InterMsg.InterItemDef.IsWingEquip(current.mTypeID) && !InterMsg.InterItemDef.IsMedalItems(current.mTypeID) && (!InterMsg.InterItemDef.IsFaBao(current.mTypeID) && !InterMsg.InterItemDef.IsMountEquip(current.mTypeID)) && !InterMsg.InterItemDef.IsfashionCloth(current.mTypeID) && !InterMsg.InterItemDef.IsfashionWeapon(current.mTypeID)))
                                        {
                                            this.AllmItems.Add(current.mPosition);
                                            break;
                                        }
                                        break;
                                    case 1:
                                        if (InterMsg.InterItemDef.IsYuanShenEquip(current.mTypeID))
                                        {
                                            this.AllmItems.Add(current.mPosition);
                                            break;
                                        }
                                        break;
                                    case 2:
                                        if (InterMsg.InterItemDef.IsMountEquip(current.mTypeID))
                                        {
                                            this.AllmItems.Add(current.mPosition);
                                            break;
                                        }
                                        break;
                                }
                            }
                            break;
                        case 1:
                            if (current.mPosition >= 0 && current.mPosition < 49 && (current.mUpgradeCount < this.MaxUpgradeLevel(current.mTypeID) && InterMsg.InterItemDef.IsEquipment(current.mTypeID)) && (!InterMsg.InterItemDef.IsMagicEquipment(current.mTypeID) && !InterMsg.InterItemDef.IsGemStone(current.mTypeID) && (!InterMsg.InterItemDef.IsYuanShenEquip(current.mTypeID) && !InterMsg.InterItemDef.IsWingEquip(current.mTypeID)) && (!InterMsg.InterItemDef.IsMedalItems(current.mTypeID) && !InterMsg.InterItemDef.IsFaBao(current.mTypeID) && !InterMsg.InterItemDef.IsMountEquip(current.mTypeID)) && (!InterMsg.InterItemDef.IsfashionCloth(current.mTypeID) && !InterMsg.InterItemDef.IsfashionWeapon(current.mTypeID))))
                            {
                                this.AllmItems.Add(current.mPosition);
                                break;
                            }
                            break;
                    }
                }
            }
        }
        this.PaiXu();
        int index1 = 0;
        SevenDayItem mItem = (SevenDayItem)null;
        using (List<int>.Enumerator enumerator = this.AllmItems.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                int current1 = enumerator.Current;
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.RightItemPrefab);
                gameObject.transform.parent = this.RightItemsTran;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = new Vector3(0.0f, -125f * (float)index1);
                ++index1;
                SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
                if ((UnityEngine.Object)component != (UnityEngine.Object)null)
                {
                    this.RightEquips.Add(component);
                    InterMsg.InterItem interItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[(object)current1];
                    component.TypeID = interItem.mTypeID;
                    component.Pos = interItem.mPosition;
                    component.init(((UnityEngine.Component)this).gameObject, current1);
                    if (interItem.mUpgradeCount > 0 && (UnityEngine.Object)component.UpGradeCount != (UnityEngine.Object)null)
                    {
                        component.UpGradeCount.fontSize = 26;
                        component.UpGradeCount.text = "+" + interItem.mUpgradeCount.ToString();
                    }
                    if ((UnityEngine.Object)component.Tips != (UnityEngine.Object)null)
                    {
                        // Picks the bag or worn sprite from the position range, then hides the
                        // tag.
                        if (interItem.mPosition >= 0 && interItem.mPosition < 49)
                            component.Tips.spriteName = "beibao";
                        else
                            component.Tips.spriteName = "shenshang";
                        component.Tips.MakePixelPerfect();
                        component.Tips.gameObject.SetActive(false);
                    }
                    if ((UnityEngine.Object)component.Name != (UnityEngine.Object)null)
                        component.Name.gameObject.SetActive(true);
                    this.StartCoroutine(this.RefreshItem(component, 0.0f));
                    // index1 has already been incremented, so 1 means the first row.
                    if (index1 == 1)
                    {
                        if (this.HasGuide && (UnityEngine.Object)GuideTip.Instance != (UnityEngine.Object)null)
                            mItem = component;
                        else
                            this.Item_Click(gameObject);
                    }
                }
            }
        }
        // The list scroll is reset to the top after each rebuild.
        this.m_sld_rightItemSlider.value = 0.0f;
        this.NoneEquipInstantiate(index1);
        if (!((UnityEngine.Object)mItem != (UnityEngine.Object)null))
            return;
        GuideTip.Instance.ShowGuide(mItem.HideSelect.transform, "kuang", 300, 120, 2, ((UnityEngine.Component)this).gameObject, "Item_Click", (object)((UnityEngine.Component)mItem).gameObject, "选择装备", 99, 0, true);
    }

    /// <summary>
    /// Returns the global stone max level, lowered to the item's mHoldType when its description is
    /// cached and smaller: a global 10 with mHoldType 6 gives 6. With no cached description the
    /// global value is used.
    /// </summary>
    private int MaxUpgradeLevel(int mTypeID)
    {
        int num = Global.mInterClient.mUpStoneMaxLevel;
        if (Global.mInterClient.mItemDesp2.ContainsKey(mTypeID) && Global.mInterClient.mItemDesp2[mTypeID].mHoldType < num)
            num = Global.mInterClient.mItemDesp2[mTypeID].mHoldType;
        return num;
    }

    /// <summary>
    /// Adds blank rows so the list shows at least EmptyEquipNum rows: with 2 items and
    /// EmptyEquipNum 5, three blanks go at y −250, −375 and −500. Blanks have no owner and position
    /// int.MaxValue, and their loading indicator, click label and tag are hidden.
    /// </summary>
    private void NoneEquipInstantiate(int index)
    {
        if (index >= this.EmptyEquipNum)
            return;
        int num = this.EmptyEquipNum - index;
        float num1 = -125f * (float)index;
        for (int index1 = 0; index1 < num; ++index1)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.RightItemPrefab);
            gameObject.transform.parent = this.RightItemsTran;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = new Vector3(0.0f, num1 - 125f * (float)index1);
            SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
            if ((UnityEngine.Object)component != (UnityEngine.Object)null)
            {
                component.init((GameObject)null, int.MaxValue);
                component.StartLoading = false;
                component.Loading.SetActive(false);
                if ((UnityEngine.Object)component.DianJiLabel != (UnityEngine.Object)null)
                    component.DianJiLabel.SetActive(false);
                if ((UnityEngine.Object)component.Tips != (UnityEngine.Object)null)
                    component.Tips.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the stone picker with one cell per AllmStone entry, reusing SelectedItems entries from
    /// index 5 up and creating missing ones under AllStonesTran. Cells are 100 units apart starting
    /// at x −50, and the background's left edge is at −110 with width 100·(n−1)+120; three stones
    /// give cells at −50, 50 and 150 and a width of 320. Cells left over from a longer earlier list
    /// stay hidden.
    /// </summary>
    private void CreatAllStones()
    {
        if (this.MainItem == null)
            return;
        if (this.AllStones.activeSelf)
            this.CloseAllShowStone();
        foreach (Transform current in this.AllStonesTran)
            current.gameObject.SetActive(false);
        int num = 0;
        for (int count = 5; count < this.AllmStone.Count + 5; ++count)
        {
            if (this.SelectedItems.Count < count + 1)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
                gameObject.transform.parent = this.AllStonesTran;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
                this.SelectedItems.Add(component);
                this.SelectedItems[count] = component;
                ++num;
            }
            else
            {
                this.SelectedItems[count].gameObject.SetActive(true);
                ++num;
            }
            this.AllStoneBG.pivot = UIWidget.Pivot.Left;
            this.AllStoneBG.transform.localPosition = new Vector3(-110f, 0.0f);
            this.AllStoneBG.width = 100 * (num - 1) + 120;
            if ((UnityEngine.Object)this.SelectedItems[count] != (UnityEngine.Object)null && this.SelectedItems[count].gameObject.activeSelf)
            {
                this.SelectedItems[count].transform.localPosition = new Vector3((float)(100 * (num - 1)) - 50f, 0.0f);
                if ((UnityEngine.Object)this.SelectedItems[count].ItemBG != (UnityEngine.Object)null)
                    this.SelectedItems[count].ItemBG.gameObject.SetActive(true);
                if ((UnityEngine.Object)this.SelectedItems[count].Name != (UnityEngine.Object)null)
                    this.SelectedItems[count].Name.gameObject.SetActive(false);
                int num1 = 0;
                if (this.AllmStone == null || this.AllmStone.Count == 0)
                {
                    Debug.Log((object)"!!!AllmStone");
                }
                else
                {
                    num1 = this.AllmStone[count - 5];
                    if ((UnityEngine.Object)this.SelectedItems[count].Num != (UnityEngine.Object)null)
                        this.SelectedItems[count].Num.text = this.GetItemNum(num1).ToString();
                    if ((UnityEngine.Object)this.SelectedItems[count].UpGradeCount != (UnityEngine.Object)null)
                        this.SelectedItems[count].UpGradeCount.text = string.Empty;
                    if ((UnityEngine.Object)this.SelectedItems[count].Tips != (UnityEngine.Object)null)
                        this.SelectedItems[count].Tips.gameObject.SetActive(false);
                    if ((UnityEngine.Object)this.SelectedItems[count].Name != (UnityEngine.Object)null)
                        this.SelectedItems[count].Name.gameObject.SetActive(false);
                    // The cell's position is looked up in the bag by type id, or int.MaxValue when
                    // none is held.
                    this.SelectedItems[count].init(((UnityEngine.Component)this).gameObject, this.GetItemPos(num1));
                    this.SelectedItems[count].TypeID = num1;
                    this.SelectedItems[count].Pos = this.GetItemPos(num1);
                    this.StartCoroutine(this.RefreshItem(this.SelectedItems[count], 0.0f));
                }
            }
        }
        // Opening the stone picker closes the luck picker.
        this.AllStones.SetActive(true);
        this.CloseAllShowLuck();
    }

    /// <summary>
    /// Shows the luck picker with cells for at most the first two AllmLuck ids, at x −100 and 0.
    /// Old cells are destroyed except the child named "UnLoad". With no luck ids it only logs and
    /// the picker stays closed.
    /// </summary>
    private void CreatAllLuck()
    {
        if (this.MainItem == null)
            return;
        if (this.AllLucksKuang.activeSelf)
            this.CloseAllShowLuck();
        foreach (Transform current in this.AllItemsTran)
        {
            if (((UnityEngine.Object)current).name != "UnLoad")
                UnityEngine.Object.Destroy((UnityEngine.Object)current.gameObject);
        }
        int num1 = 0;
        using (List<int>.Enumerator enumerator = this.AllmLuck.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                int current = enumerator.Current;
                if (num1 < 2)
                {
                    GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
                    gameObject.transform.parent = this.AllItemsTran;
                    gameObject.transform.localScale = Vector3.one;
                    int num2 = num1 % 4;
                    gameObject.transform.localPosition = new Vector3((float)(-100 + 100 * num2), 0.0f);
                    ++num1;
                    SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
                    if ((UnityEngine.Object)component != (UnityEngine.Object)null)
                    {
                        if ((UnityEngine.Object)component.ItemBG != (UnityEngine.Object)null)
                            component.ItemBG.gameObject.SetActive(true);
                        component.init(((UnityEngine.Component)this).gameObject, this.GetItemPos(current));
                        if ((UnityEngine.Object)component.Name != (UnityEngine.Object)null)
                            component.Name.gameObject.SetActive(false);
                        if ((UnityEngine.Object)component.UpGradeCount != (UnityEngine.Object)null)
                            component.UpGradeCount.text = string.Empty;
                        if ((UnityEngine.Object)component.Tips != (UnityEngine.Object)null)
                            component.Tips.gameObject.SetActive(false);
                        component.TypeID = current;
                        component.Pos = this.GetItemPos(current);
                        this.StartCoroutine(this.RefreshItem(component, 0.0f));
                    }
                }
            }
        }
        if (num1 == 0)
        {
            Debug.Log((object)"mItemDesp!!!SubType201");
        }
        else
        {
            this.AllLucksKuang.SetActive(true);
            this.CloseAllShowStone();
        }
    }

    /// <summary>
    /// Returns the mPosition of the first bag slot 0–48 holding this type, or int.MaxValue when
    /// none does.
    /// </summary>
    private int GetItemPos(int ID)
    {
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int index = 0; index < 49; ++index)
            {
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey((object)index))
                {
                    InterMsg.InterItem interItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[(object)index];
                    if (interItem.mTypeID == ID)
                        return interItem.mPosition;
                }
            }
        }
        return int.MaxValue;
    }

    /// <summary>
    /// Reorders AllmItems: positions outside 0–48 come first, then bag positions 0–48. Within each
    /// group, every later entry is compared with each slot in turn. It is swapped in when its
    /// upgrade count is higher, or failing that test its quality is higher, or failing both its
    /// combat value is higher.
    /// </summary>
    private void PaiXu()
    {
        List<int> intList1 = new List<int>();
        List<int> intList2 = new List<int>();
        using (List<int>.Enumerator enumerator = this.AllmItems.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                int current = enumerator.Current;
                if (current >= 0 && current < 49)
                    intList1.Add(current);
                else
                    intList2.Add(current);
            }
        }
        for (int index1 = 0; index1 < intList1.Count; ++index1)
        {
            for (int index2 = index1; index2 < intList1.Count; ++index2)
            {
                InterMsg.InterItem interItem1 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[(object)intList1[index1]];
                InterMsg.InterItem interItem2 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[(object)intList1[index2]];
                if (interItem1.mUpgradeCount < interItem2.mUpgradeCount)
                {
                    int intList3 = intList1[index1];
                    intList1[index1] = intList1[index2];
                    intList1[index2] = intList3;
                }
                else if (interItem1.mQuality < interItem2.mQuality)
                {
                    int intList3 = intList1[index1];
                    intList1[index1] = intList1[index2];
                    intList1[index2] = intList3;
                }
                else if (interItem1.mComat_effectiveness < interItem2.mComat_effectiveness)
                {
                    int intList3 = intList1[index1];
                    intList1[index1] = intList1[index2];
                    intList1[index2] = intList3;
                }
            }
        }
        for (int index1 = 0; index1 < intList2.Count; ++index1)
        {
            for (int index2 = index1; index2 < intList2.Count; ++index2)
            {
                InterMsg.InterItem interItem1 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[(object)intList2[index1]];
                InterMsg.InterItem interItem2 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[(object)intList2[index2]];
                if (interItem1.mUpgradeCount < interItem2.mUpgradeCount)
                {
                    int intList3 = intList2[index1];
                    intList2[index1] = intList2[index2];
                    intList2[index2] = intList3;
                }
                else if (interItem1.mQuality < interItem2.mQuality)
                {
                    int intList3 = intList2[index1];
                    intList2[index1] = intList2[index2];
                    intList2[index2] = intList3;
                }
                else if (interItem1.mComat_effectiveness < interItem2.mComat_effectiveness)
                {
                    int intList3 = intList2[index1];
                    intList2[index1] = intList2[index2];
                    intList2[index2] = intList3;
                }
            }
        }
        this.AllmItems.Clear();
        using (List<int>.Enumerator enumerator = intList2.GetEnumerator())
        {
            while (enumerator.MoveNext())
                this.AllmItems.Add(enumerator.Current);
        }
        using (List<int>.Enumerator enumerator = intList1.GetEnumerator())
        {
            while (enumerator.MoveNext())
                this.AllmItems.Add(enumerator.Current);
        }
        intList1.Clear();
        intList2.Clear();
    }

    /// <summary>
    /// Destroys every child of LeftItemsTran and nulls slots 0–4; stone picker cells from index 5
    /// up live elsewhere and are kept. MainItem and PreViewItem are cleared, so later clicks alert
    /// until an item is chosen again.
    /// </summary>
    private void ClearLeftItems()
    {
        foreach (Transform current in this.LeftItemsTran)
            UnityEngine.Object.Destroy((UnityEngine.Object)current.gameObject);
        for (int index = 0; index < 5; ++index)
            this.SelectedItems[index] = (SevenDayItem)null;
        this.UseProStone = false;
        this.MainItem = this.PreViewItem = (InterMsg.InterItem)null;
    }

    /// <summary>
    /// Moves the right list and its clip region back to their start values and puts the scroll bar
    /// at the top.
    /// </summary>
    private void ReSetRightDragPanel()
    {
        this.RightItemsTran.localPosition = new Vector3(306f, 180f);
        this.RightItemPanel.clipOffset = new Vector2(0.0f, 12f);
        this.RightItemPanel.baseClipRegion = new Vector4(148f, -232f, 328f, 590f);
        this.RightItemPanel.clipSoftness = new Vector2(1f, 1f);
        this.mScrollBar.value = 0.0f;
    }

    public void CloseAllShowStone()
    {
        this.AllStones.SetActive(false);
    }

    public void CloseAllShowLuck()
    {
        this.AllLucksKuang.SetActive(false);
    }

    /// <summary>
    /// Adds up mZipNum over bag slots 0–48 whose type matches, so stacks in several slots are
    /// summed; it returns 0 when none match.
    /// </summary>
    private int GetItemNum(int TypeID)
    {
        int num = 0;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int index = 0; index < 49; ++index)
            {
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey((object)index))
                {
                    InterMsg.InterItem mItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[(object)index];
                    if (mItem.mTypeID == TypeID)
                        num += mItem.mZipNum;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Shortens money for display with "e" for 100,000,000, "w" for 10,000 and "k" for 1,000,
    /// truncating rather than rounding: 123456789 gives "1e2345w6k", 56789 gives "5w6k", 1500 gives
    /// "1k", and 999 or less is printed as is.
    /// </summary>
    private string GetShortNum(long num)
    {
        if (num > 99999999L)
        {
            long num4 = num / 100000000L;
            long num5 = num - num4 * 100000000L;
            long num6 = num5 / 10000L;
            long num7 = num5 - num6 * 10000L;
            long num8 = num7 / 1000L;
            return num4.ToString() + "e" + (object)num6 + "w" + (object)num8 + "k";
        }
        if (num > 9999L)
        {
            long num4 = num / 10000L;
            long num5 = num - num4 * 10000L;
            long num6 = num5 / 1000L;
            return num4.ToString() + "w" + (object)num6 + "k";
        }
        if (num <= 999L)
            return num.ToString();
        return (num / 1000L).ToString() + "k";
    }

    /// <summary>
    /// Named as the callback string in the guide steps; it ends the guide and closes its overlay
    /// when one exists.
    /// </summary>
    private void Close_Guide()
    {
        this.HasGuide = false;
        if (!((UnityEngine.Object)GuideTip.Instance != (UnityEngine.Object)null))
            return;
        GuideTip.Instance.CloseGuide(true);
    }

    /// <summary>
    /// Shows the buy dialog with the given amount put into its prompt.
    /// </summary>
    private void ShowBuyStarDialog(string money)
    {
        this.m_go_buyStarDialog.SetActive(true);
        this.m_lbl_bugStarText.text = string.Format("是否消耗{0}金币购买一次强化次数？", (object)money);
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// Switches to the worn-items list, swaps the tab sprites and rebuilds the window.
    /// </summary>
    public void OnEquippedButtonClick()
    {
        this.RightPanelType = 0;
        this.m_spt_equippedButton.spriteName = "zuoan_hong";
        this.m_spt_packageButton.spriteName = "zuoan_hei";
        this.ClearAddItems();
    }

    /// <summary>
    /// Switches to the bag list (positions 0–48), swaps the tab sprites and rebuilds the window.
    /// </summary>
    public void OnPackageButtonClick()
    {
        this.RightPanelType = 1;
        this.m_spt_equippedButton.spriteName = "zuoan_hei";
        this.m_spt_packageButton.spriteName = "zuoan_hong";
        this.ClearAddItems();
    }

    public void OnBuyStarClick()
    {
        this.ShowBuyStarDialog("99999");
    }

    public void OnBuyStarSubmitClick()
    {
        this.m_go_buyStarDialog.SetActive(false);
    }

    public void OnBuyStarCancelClick()
    {
        this.m_go_buyStarDialog.SetActive(false);
    }
}
