/*
 * Drives an equipment advancement window. The player picks a main item from a filtered, ranked
 * list on the right, fills four material slots from a grid of matching items, and sends the five
 * inventory positions to the client for compositing. Shared state lives in the SelectedItems slots
 * (0 main, 1–4 materials, 5 preview), in MainItem and PreViewItem, and in the tab and picker state
 * integers. Item descriptors may not be cached yet, so several paths request them and retry on a
 * 0.5 s coroutine loop before filling a cell. Replies come through the message dispatcher: a
 * preview payload builds slot 5, and a success plays an effect and then rebuilds everything 2.5 s
 * later.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class JinJie : CustomBehavior
{
    /// <summary>
    /// Carries the icon key and the target texture widget through an asynchronous icon load, so the
    /// callback knows which cache entry to fill and which cell to paint.
    /// </summary>
    private class LoadParam
    {
        public string IconID;
        public UITexture ItemTex;
    }
    /// <summary>
    /// Inventory record of the chosen main item. Item_Click sets it from mMainCharacter.mItems, and
    /// ClearLeftItems and AnimAllStop clear it. CreatAllShowItems, JinJie_Click and SendMsg all
    /// require it.
    /// </summary>
    InterMsg.InterItem MainItem;

    /// <summary>
    /// Result item built by GetTargetItemDesp from MainItem's stats under the server-sent type.
    /// TargetItem_Click shows it, and Item_Click drops it whenever a new main item is picked.
    /// </summary>
    InterMsg.InterItem PreViewItem;

    UIMsgReceive _UIMsgReceive;

    /// <summary>
    /// Slots indexed by role: 0 holds the main item cell, 1–4 the material cells, 5 the preview
    /// cell, and null means empty. Code reads indexes up to 5, so the list must already hold at
    /// least six entries before any handler runs.
    /// </summary>
    public List<SevenDayItem> SelectedItems = new List<SevenDayItem>();

    public Transform LeftItemsTran;

    public Transform RightItemsTran;

    public Transform AllItemsTran;

    public Transform OneKeyButton;

    public Transform JinJieButton;

    public UIScrollBar mScrollBar;

    public UIScrollBar AllShowScrollBar;

    public UISprite HelpButton;

    public UISprite RoleButtonBG;

    public UISprite SpiritButtonBG;

    public UISprite RiderButtonBG;

    public UILabel HelpDespLabel;

    public UILabel RoleButtonLabel;

    public UILabel SpiritButtonLabel;

    public UILabel RiderButtonLabel;

    public GameObject MainShow;

    public GameObject HelpDesp;

    public GameObject AllItemsKuang;

    public GameObject RightItemPrefab;

    public GameObject LeftItemPrefab;

    public GameObject SelectedEffect;

    UIPanel RightItemPanel;

    UIPanel KuangDragPanel;

    public GameObject TeXiao;

    public Shader Item_Shader;

    public int MaxQuality;

    /// <summary>
    /// Inventory positions that are eligible for the current tab, in the order PaiXu leaves them.
    /// The right-hand rows are built from this list, and Item_Click and Selected_Click look
    /// positions up here only.
    /// </summary>
    private List<int> AllmItems = new List<int>();

    /// <summary>
    /// Positions that passed CreatAllShowItems' material filter for the current main item;
    /// OneKey_Click needs at least four.
    /// </summary>
    private List<int> AllShowItems = new List<int>();

    /// <summary>
    /// Picker cells created for AllShowItems, in grid order; OneKey_Click feeds the first four to
    /// Selected_Click.
    /// </summary>
    private List<SevenDayItem> AllUsedItems = new List<SevenDayItem>();

    /// <summary>
    /// Every cell that has been given descriptor data by one of the fill paths in this class.
    /// </summary>
    private List<SevenDayItem> Items = new List<SevenDayItem>();

    /// <summary>
    /// Cache from icon key to material, shared by all the LoadDone callbacks, so each icon becomes
    /// one material that later cells reuse.
    /// </summary>
    private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();

    /// <summary>
    /// mrd, mtr and mr are effect renderers whose render queue SetRenderer ties to the left panel's
    /// depth.
    /// </summary>
    public ParticleRenderQ mrd;

    public TrailRenderer mtr;

    public List<MeshRenderer> mr = new List<MeshRenderer>();

    public AudioSource mAudioSource;

    /// <summary>
    /// True from Success until AnimAllStop (2.5 s); while it is set, JinJie_Click refuses to send.
    /// </summary>
    private bool AnimStart;

    /// <summary>
    /// Guide mode flag from Init. When it is set, handlers point GuideTip at the next step and the
    /// first list row is not selected automatically; Close_Guide clears it.
    /// </summary>
    private bool HasGuide;

    /// <summary>
    /// Active tab, 0, 1 or 2, set by Role_Click, Spirit_Click and Rider_Click; ClearAddItems uses
    /// it to choose the item filter.
    /// </summary>
    private int RightPanelState;

    /// <summary>
    /// Which material slot (1–4) the picker fills, and Selected_Click uses it directly as the
    /// SelectedItems index. A value of 0 builds the grid without showing the frame, as OneKey_Click
    /// does.
    /// </summary>
    private int AllItemsPanelState;

    /// <summary>
    /// Alert texts set in Start: Alert1 asks for a main item first, Alert2 says materials are
    /// insufficient to composite, and Alert3 says materials are insufficient.
    /// </summary>
    private string Alert1;

    private string Alert2;

    private string Alert3;

    /// <summary>
    /// A non-null open parameter must be a boxed bool and becomes HasGuide; any other type throws
    /// on the cast. Null leaves guide mode off.
    /// </summary>
    public override void Init(object param)
    {
        if (param != null)
        {
            HasGuide = (bool)param;
        }
    }
    /// <summary>
    /// Subscribes to dispatcher event 13314 for the component's lifetime. OnDestroy removes the
    /// same handler, so replies stop reaching the window once it is destroyed.
    /// </summary>
    private void Awake()
    {
        ZalvaNo.MsgDispatch.AddListener((object)13314, this.OnNpcTalkWindow);
    }
    private void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener((object)13314, this.OnNpcTalkWindow);
    }
    /// <summary>
    /// The payload must be a dictionary with windowid, talkid and msg keys of exactly the types
    /// cast here; a missing key or a different type throws. Only window 59 is handled. The talkid
    /// chooses the reaction: 0 plays the success sequence, 1 does nothing, and 100 builds the
    /// preview, while other ids are ignored.
    /// </summary>
    private void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>)param;
        int num = (int)dictionary[(object)"windowid"];
        int num2 = (int)dictionary[(object)"talkid"];
        string text = (string)dictionary[(object)"msg"];
        if (num != 59)
        {
            return;
        }
        switch (num2)
        {
            case 0/*0*/:
                this.Success(text);
                break;
            case 1/*1*/:
                this.Default(text);
                break;
            case 100/*100*/:
                this.CreatPreViewItem(text);
                break;
        }
    }
    /// <summary>
    /// Order matters here. Both panels must be fetched before ClearAddItems, because its last step,
    /// ReSetRightDragPanel, writes to RightItemPanel. ClearAddItems(false) then builds the first
    /// list and, in guide mode, shows the first guide prompt.
    /// </summary>
    private void Start()
    {
        this.SetRenderer();
        this._UIMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();
        this.Alert1 = "请先选择你要合成的主装备";
        this.Alert2 = "材料不足，无法合成";
        this.Alert3 = "材料不足";
        this.mScrollBar.barSize = 0.09176f;
        this.mScrollBar.Velvovan_IsChange = true;
        this.AllShowScrollBar.barSize = 0.25f;
        this.AllShowScrollBar.Velvovan_IsChange = true;
        this.SetHelpLabel();
        this.RightItemPanel = this.RightItemsTran.GetComponent<UIPanel>();
        this.KuangDragPanel = this.AllItemsTran.GetComponent<UIPanel>();
        this.ClearAddItems(false);
    }
    /// <summary>
    /// Places the effect renderers at render queue left-panel depth + 3006 (depth 10 gives 3016),
    /// so they sort consistently with that panel. It then hides the effect root until Success. If
    /// LeftItemsTran has no UIPanel, nothing changes and TeXiao keeps its authored state.
    /// </summary>
    private void SetRenderer()
    {
        UIPanel component = this.LeftItemsTran.GetComponent<UIPanel>();
        if (component != null)
        {
            this.mrd.SetRenderQ(component.depth + 3006, false);
            // Reading .material gives the renderer its own material instance, so the queue change
            // does not alter the shared asset.
            this.mtr.material.renderQueue = component.depth + 3006;
            // Null entries in mr are skipped, so the inspector list may contain gaps.
            for (int i = 0; i < this.mr.Count; i++)
            {
                if (this.mr[i] != null)
                {
                    this.mr[i].material.renderQueue = component.depth + 3006;
                }
            }
            this.TeXiao.SetActive(false);
        }
    }
    /// <summary>
    /// Reaction to talkid 1: the message is accepted and nothing happens.
    /// </summary>
    private void Default(object msg)
    {
    }
    /// <summary>
    /// Restarts the sound from the beginning, shows the effect and sets AnimStart to block new
    /// sends.
    /// </summary>
    private void Success(object msg)
    {
        if (this.mAudioSource.isPlaying)
        {
            this.mAudioSource.Stop();
        }
        this.mAudioSource.Play();
        this.TeXiao.SetActive(true);
        this.AnimStart = true;
        // AnimAllStop is scheduled by name, so renaming that method breaks this call silently.
        base.Invoke("AnimAllStop", 2.5f);
    }
    /// <summary>
    /// Ends the success sequence by hiding the effect and clearing AnimStart and MainItem. It then
    /// rebuilds with refresh set to true, so no guide prompt reopens; the rebuild also empties
    /// slots 0–4 and closes the picker.
    /// </summary>
    private void AnimAllStop()
    {
        this.TeXiao.SetActive(false);
        this.AnimStart = false;
        this.MainItem = null;
        this.ClearAddItems(true);
    }
    /// <summary>
    /// GuideTip.ShowGuide calls this by its name string. Clearing HasGuide stops later handlers
    /// from showing prompts.
    /// </summary>
    private void Close_Guide()
    {
        this.HasGuide = false;
        GuideTip.Instance.CloseGuide(true);
    }
    /// <summary>
    /// Switches to tab 0, and clicking the active tab does nothing. The chosen button gets the
    /// selected sprite and a white label, and the other two get the unselected sprite and a muted
    /// brown label. The list is then rebuilt, which also clears every chosen slot.
    /// </summary>
    public void Role_Click()
    {
        if (this.RightPanelState == 0)
        {
            return;
        }
        this.RoleButtonBG.spriteName = "xuanzhong";
        this.SpiritButtonBG.spriteName = "weixuanzhong";
        this.RiderButtonBG.spriteName = "weixuanzhong";
        // Resizes each widget to its new sprite's native size, since the selected and unselected
        // sprites can differ in size.
        this.RoleButtonBG.MakePixelPerfect();
        this.SpiritButtonBG.MakePixelPerfect();
        this.RiderButtonBG.MakePixelPerfect();
        this.RoleButtonLabel.color = new Color(1f, 1f, 1f);
        this.SpiritButtonLabel.color = new Color(0.627451f, 0.5254902f, 0.4392157f);
        this.RiderButtonLabel.color = new Color(0.627451f, 0.5254902f, 0.4392157f);
        this.RightPanelState = 0;
        this.ClearAddItems(false);
    }
    /// <summary>
    /// Same as Role_Click, for tab 1.
    /// </summary>
    public void Spirit_Click()
    {
        if (this.RightPanelState == 1)
        {
            return;
        }
        this.RoleButtonBG.spriteName = "weixuanzhong";
        this.SpiritButtonBG.spriteName = "xuanzhong";
        this.RiderButtonBG.spriteName = "weixuanzhong";
        this.RoleButtonBG.MakePixelPerfect();
        this.SpiritButtonBG.MakePixelPerfect();
        this.RiderButtonBG.MakePixelPerfect();
        this.RoleButtonLabel.color = new Color(0.627451f, 0.5254902f, 0.4392157f);
        this.SpiritButtonLabel.color = new Color(1f, 1f, 1f);
        this.RiderButtonLabel.color = new Color(0.627451f, 0.5254902f, 0.4392157f);
        this.RightPanelState = 1;
        this.ClearAddItems(false);
    }
    /// <summary>
    /// Same as Role_Click, for tab 2.
    /// </summary>
    public void Rider_Click()
    {
        if (this.RightPanelState == 2)
        {
            return;
        }
        this.RoleButtonBG.spriteName = "weixuanzhong";
        this.SpiritButtonBG.spriteName = "weixuanzhong";
        this.RiderButtonBG.spriteName = "xuanzhong";
        this.RoleButtonBG.MakePixelPerfect();
        this.SpiritButtonBG.MakePixelPerfect();
        this.RiderButtonBG.MakePixelPerfect();
        this.RoleButtonLabel.color = new Color(0.627451f, 0.5254902f, 0.4392157f);
        this.SpiritButtonLabel.color = new Color(0.627451f, 0.5254902f, 0.4392157f);
        this.RiderButtonLabel.color = new Color(1f, 1f, 1f);
        this.RightPanelState = 2;
        this.ClearAddItems(false);
    }
    /// <summary>
    /// Shows the full tip of the live main item record. Without a main item, it asks the player to
    /// pick one.
    /// </summary>
    public void Zhu_Click()
    {
        if (this.MainItem != null)
        {
            ItemTipPanel.Instance.Init(this.MainItem, 0, string.Empty, false, true, -1, false);
        }
        else
        {
            Global.Alert(this.Alert1);
        }
    }
    /// <summary>
    /// For material slot 1, a filled slot shows a tip built from the type id alone, without
    /// instance stats. An empty slot toggles the picker: it opens for slot 1 when the frame is
    /// hidden and closes when it is shown, whichever slot it was opened for.
    /// </summary>
    public void Fu1_Click()
    {
        if (this.SelectedItems[1] != null)
        {
            ItemTipPanel.Instance.Init(null, this.SelectedItems[1].TypeID, string.Empty, false, true, -1, false);
        }
        else
        {
            if (!this.AllItemsKuang.activeSelf)
            {
                this.FuZhu1_Click();
            }
            else
            {
                this.CloseAllShowEquip();
            }
        }
    }
    /// <summary>
    /// Same as Fu1_Click, for slot 2.
    /// </summary>
    public void Fu2_Click()
    {
        if (this.SelectedItems[2] != null)
        {
            ItemTipPanel.Instance.Init(null, this.SelectedItems[2].TypeID, string.Empty, false, true, -1, false);
        }
        else
        {
            if (!this.AllItemsKuang.activeSelf)
            {
                this.FuZhu2_Click();
            }
            else
            {
                this.CloseAllShowEquip();
            }
        }
    }
    /// <summary>
    /// Same as Fu1_Click, for slot 3.
    /// </summary>
    public void Fu3_Click()
    {
        if (this.SelectedItems[3] != null)
        {
            ItemTipPanel.Instance.Init(null, this.SelectedItems[3].TypeID, string.Empty, false, true, -1, false);
        }
        else
        {
            if (!this.AllItemsKuang.activeSelf)
            {
                this.FuZhu3_Click();
            }
            else
            {
                this.CloseAllShowEquip();
            }
        }
    }
    /// <summary>
    /// Same as Fu1_Click, for slot 4.
    /// </summary>
    public void Fu4_Click()
    {
        if (this.SelectedItems[4] != null)
        {
            ItemTipPanel.Instance.Init(null, this.SelectedItems[4].TypeID, string.Empty, false, true, -1, false);
        }
        else
        {
            if (!this.AllItemsKuang.activeSelf)
            {
                this.FuZhu4_Click();
            }
            else
            {
                this.CloseAllShowEquip();
            }
        }
    }
    /// <summary>
    /// PreViewItem exists only after a preview reply has been handled. Until then, this reuses the
    /// main-item alert.
    /// </summary>
    public void TargetItem_Click()
    {
        if (this.PreViewItem != null)
        {
            ItemTipPanel.Instance.Init(this.PreViewItem, 0, string.Empty, true, true, -1, false);
        }
        else
        {
            Global.Alert(this.Alert1);
        }
    }
    /// <summary>
    /// Opens the picker for slot 1 and needs a main item in slot 0. AllItemsPanelState must be set
    /// before CreatAllShowItems, which reads it to place the frame.
    /// </summary>
    public void FuZhu1_Click()
    {
        if (this.SelectedItems[0] == null)
        {
            Global.Alert(this.Alert1);
            return;
        }
        this.AllItemsPanelState = 1;
        this.CreatAllShowItems();
    }
    /// <summary>
    /// As FuZhu1_Click, for slot 2.
    /// </summary>
    public void FuZhu2_Click()
    {
        if (this.SelectedItems[0] == null)
        {
            Global.Alert(this.Alert1);
            return;
        }
        this.AllItemsPanelState = 2;
        this.CreatAllShowItems();
    }
    /// <summary>
    /// As FuZhu1_Click, for slot 3.
    /// </summary>
    public void FuZhu3_Click()
    {
        if (this.SelectedItems[0] == null)
        {
            Global.Alert(this.Alert1);
            return;
        }
        this.AllItemsPanelState = 3;
        this.CreatAllShowItems();
    }
    /// <summary>
    /// As FuZhu1_Click, for slot 4.
    /// </summary>
    public void FuZhu4_Click()
    {
        if (this.SelectedItems[0] == null)
        {
            Global.Alert(this.Alert1);
            return;
        }
        this.AllItemsPanelState = 4;
        this.CreatAllShowItems();
    }
    /// <summary>
    /// Builds the material picker. It filters AllmItems down to compatible candidates, lays them
    /// out four per row and fills each cell. When AllItemsPanelState is 1–4, it also positions and
    /// shows the frame. Without a main item it returns before touching the grid. When no candidate
    /// passes, it alerts and leaves the grid empty.
    /// </summary>
    private void CreatAllShowItems()
    {
        if (this.SelectedItems[0] == null || this.MainItem == null)
        {
            return;
        }
        // The frame stays hidden while its contents are replaced, and it is reopened at the end
        // only for a nonzero state.
        if (this.AllItemsKuang.activeSelf)
        {
            this.CloseAllShowEquip();
        }
        // Unity defers Destroy to the end of the frame, so every child is still enumerated, and
        // the new cells coexist with the old ones until then.
        foreach (Transform transform in this.AllItemsTran)
        {
            UnityEngine.Object.Destroy(transform.gameObject);
        }
        this.AllShowItems.Clear();
        this.AllUsedItems.Clear();
        // The matching rule comes from the descriptor of slot 0's type; this indexer throws if
        // that descriptor is not cached.
        int mNeedType = Global.mInterClient.mItemDesp2[this.SelectedItems[0].TypeID].mNeedType;
        foreach (int current in this.AllmItems)
        {
            // Only positions 0–48 can serve as materials. AllmItems may also hold negative
            // positions, and those can only be picked as the main item.
            if (current < 0 || current >= 49)
            {
                continue;
            }
            InterMsg.InterItem interItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[current];
            // A candidate must have the same quality as the main item and must not be the main
            // item itself (compared by position).
            if (Global.mInterClient.mItemDesp2[interItem.mTypeID].mQuality != Global.mInterClient.mItemDesp2[this.MainItem.mTypeID].mQuality || interItem.mPosition == this.SelectedItems[0].Pos)
            {
                continue;
            }
            // Positions already in slots 1–4 are excluded so one item cannot fill two slots. This
            // includes the slot being refilled, so re-picking that slot offers only other items.
            if (this.SelectedItems[1] != null && interItem.mPosition == this.SelectedItems[1].Pos)
            {
                continue;
            }
            if (this.SelectedItems[2] != null && interItem.mPosition == this.SelectedItems[2].Pos)
            {
                continue;
            }
            if (this.SelectedItems[3] != null && interItem.mPosition == this.SelectedItems[3].Pos)
            {
                continue;
            }
            if (this.SelectedItems[4] != null && interItem.mPosition == this.SelectedItems[4].Pos)
            {
                continue;
            }
            // The main item's need type decides what matches. For case 0, the candidate's own need
            // type must be 0. If the main item's mCanFusion is also 3, the candidate must have
            // exactly slot 0's TypeID.
            switch (mNeedType)
            {
                case 0/*0*/:
                    {
                        int mNeedType2 = Global.mInterClient.mItemDesp2[interItem.mTypeID].mNeedType;
                        if (mNeedType2 == 0)
                        {
                            if (Global.mInterClient.mItemDesp2[this.MainItem.mTypeID].mCanFusion == 3)
                            {
                                if (interItem.mTypeID == this.SelectedItems[0].TypeID)
                                {
                                    this.AllShowItems.Add(current);
                                }
                            }
                            else
                            {
                                this.AllShowItems.Add(current);
                            }
                        }
                        break;
                    }
                case 100/*100*/:
                    // Cases 100–102 compare the last three decimal digits of the type ids. With
                    // main type 12345 (suffix 345), case 100 accepts suffixes 345–347, case 101
                    // accepts 344–346 and case 102 accepts 343–345. The sums do not wrap, so a 999
                    // suffix under case 100 matches only 999. Need types outside 0 and 100–102
                    // match nothing.
                    if (interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 || interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 + 1 || interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 + 2)
                    {
                        this.AllShowItems.Add(current);
                    }
                    break;
                case 101/*101*/:
                    // Window of one suffix below to one above the main item's suffix.
                    if (interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 || interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 - 1 || interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 + 1)
                    {
                        this.AllShowItems.Add(current);
                    }
                    break;
                case 102/*102*/:
                    // Window of two suffixes below up to the main item's suffix.
                    if (interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 || interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 - 1 || interItem.mTypeID % 1000 == this.SelectedItems[0].TypeID % 1000 - 2)
                    {
                        this.AllShowItems.Add(current);
                    }
                    break;
            }
        }
        // With no candidates, AllItemsKuang stays hidden; OneKey_Click then sees a count of zero.
        if (this.AllShowItems.Count == 0)
        {
            Global.Alert(this.Alert3);
            return;
        }
        // Cells are laid out four per row. Index n gets column n % 4 and row n / 4, at x = -160 +
        // 100·column and y = 50 - 100·row. For example, the sixth cell (n = 5) lands at (-60,
        // -50).
        int num = 0;
        foreach (int id in this.AllShowItems)
        {
            InterMsg.InterItem interItem2 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[id];
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
            gameObject.transform.parent = this.AllItemsTran;
            gameObject.transform.localScale = Vector3.one;
            int num2 = num / 4;
            int num3 = num % 4;
            gameObject.transform.localPosition = new Vector3(-160f + 100f * (float)num3, 50f - 100f * (float)num2, 0f);
            num++;
            SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
            // A prefab without SevenDayItem still takes a grid place but stays blank and is left
            // out of AllUsedItems, which is then shorter than AllShowItems.
            if (component != null)
            {
                this.AllUsedItems.Add(component);
                if (component.ItemBG != null)
                {
                    component.ItemBG.gameObject.SetActive(true);
                }
                if (component.HideSelect != null)
                {
                    component.HideSelect.SetActive(false);
                }
                component.init(base.gameObject, id);
                if (interItem2.mUpgradeCount > 0 && component.UpGradeCount != null)
                {
                    component.UpGradeCount.fontSize = 26;
                    component.UpGradeCount.text = "+" + interItem2.mUpgradeCount.ToString();
                }
                if (component.Tips != null)
                {
                    component.Tips.gameObject.SetActive(false);
                }
                // If the descriptor is cached, the cell is filled now: type and position, name,
                // quality colour and effect, and an icon load. Otherwise the descriptor is
                // requested and UpdataInterDef retries the fill every 0.5 s.
                bool flag = false;
                lock (Global.mInterClient.mItemDesp2)
                {
                    if (Global.mInterClient.mItemDesp2.ContainsKey(interItem2.mTypeID))
                    {
                        flag = true;
                        component.TypeID = interItem2.mTypeID;
                        component.Pos = interItem2.mPosition;
                        this.Items.Add(component);
                        string iStrVaule = ToolsID2String.tran(Global.mInterClient.mItemDesp2[interItem2.mTypeID].mIconID);
                        component.OpenEffect = true;
                        component.StartLoading = true;
                        // Integer Random.Range excludes its upper bound, so the effect id is 0 to
                        // 3.
                        component.mEffectID = UnityEngine.Random.Range(0, 4);
                        if (component.Name != null)
                        {
                            component.Name.text = Global.mInterClient.mItemDesp2[interItem2.mTypeID].mName;
                            // Names stay hidden in the picker grid, whereas the right list shows
                            // them.
                            component.Name.gameObject.SetActive(false);
                        }
                        int mQuality = Global.mInterClient.mItemDesp2[interItem2.mTypeID].mQuality;
                        component.EffectColor = EquipUtil.GetEffectColor(mQuality);
                        // A quality with no effect colour turns the cell's effect off.
                        if (component.EffectColor.Equals(string.Empty))
                        {
                            component.OpenEffect = false;
                        }
                        // Name colour by quality 1–5; any other value, including 0, gives white.
                        switch (mQuality)
                        {
                            case 1/*1*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(0f, 0.69411767f, 1f);
                                }
                                break;
                            case 2/*2*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(0.94509804f, 0f, 1f);
                                }
                                break;
                            case 3/*3*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(1f, 0.98039216f, 0f);
                                }
                                break;
                            case 4/*4*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(1f, 0.5176471f, 0f);
                                }
                                break;
                            case 5/*5*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(1f, 0f, 0f);
                                }
                                break;
                            default:
                                if (component.Name != null)
                                {
                                    component.Name.color = Color.white;
                                }
                                break;
                        }
                        // The key returned by ToolsID2String.tran forms both the relative icon URL
                        // and the material cache key.
                        string url = "data/i/" + iStrVaule + ".png";
                        JinJie.LoadParam loadParam = new JinJie.LoadParam();
                        loadParam.IconID = iStrVaule;
                        loadParam.ItemTex = component.ItemTex;
                        Global.netload.LoadData(url, new ZalvaNo.LoadCallback(this.LoadDone), loadParam, false);
                    }
                    if (!flag)
                    {
                        Global.mInterClient.GetItemDesp((int)interItem2.mTypeID, string.Empty);
                        Dictionary<string, object> dictionary = new Dictionary<string, object>();
                        dictionary.Add("typeid", (int)interItem2.mTypeID);
                        dictionary.Add("pos", (int)interItem2.mPosition);
                        dictionary.Add("mItem", component);
                        // The coroutine is started by its name string, so renaming UpdataInterDef
                        // breaks this retry silently.
                        base.StartCoroutine("UpdataInterDef", dictionary);
                    }
                }
            }
        }
        // Each slot places the frame at its own fixed spot. State 0 (OneKey_Click) skips this
        // block and the frame stays hidden, but the cells still exist for AllUsedItems.
        if (this.AllItemsPanelState != 0)
        {
            switch (this.AllItemsPanelState)
            {
                case 1/*1*/:
                    this.AllItemsKuang.transform.localPosition = new Vector3(-30f, -110f, 0f);
                    break;
                case 2/*2*/:
                    this.AllItemsKuang.transform.localPosition = new Vector3(317f, -110f, 0f);
                    break;
                case 3/*3*/:
                    this.AllItemsKuang.transform.localPosition = new Vector3(-4f, -240f, 0f);
                    break;
                case 4/*4*/:
                    this.AllItemsKuang.transform.localPosition = new Vector3(290f, -240f, 0f);
                    break;
            }
            // Scroll and clip are reset before showing, so a reopened picker starts at its first
            // row.
            this.ReSetKuangDragPanel();
            this.AllItemsKuang.SetActive(true);
        }
    }
    /// <summary>
    /// Icon callback for picker cells. A material already cached under the key wins, and the
    /// downloaded bytes are then ignored. Otherwise, non-null bytes are decoded into a texture,
    /// wrapped in a new Item_Shader material, applied and cached. Null bytes or a failed decode
    /// leave the cell's material unchanged.
    /// </summary>
    private void LoadDone(object retValue, object param)
    {
        JinJie.LoadParam loadParam = (JinJie.LoadParam)param;
        if (this.ItemMat.ContainsKey(loadParam.IconID))
        {
            loadParam.ItemTex.material = this.ItemMat[loadParam.IconID];
        }
        else
        {
            byte[] array = (byte[])retValue;
            if (array != null)
            {
                Texture2D texture2D = Global.byte2texture(array);
                if (texture2D != null)
                {
                    Material material = new Material(this.Item_Shader);
                    material.mainTexture = texture2D;
                    loadParam.ItemTex.material = material;
                    this.ItemMat[loadParam.IconID] = material;
                    texture2D = null;
                }
                array = null;
            }
        }
    }
    /// <summary>
    /// Only hides the frame. The cells and AllShowItems stay until the next CreatAllShowItems.
    /// </summary>
    public void CloseAllShowEquip()
    {
        this.AllItemsKuang.SetActive(false);
    }
    /// <summary>
    /// Fills all four material slots automatically. It empties slots 1–4 and rebuilds the candidate
    /// grid with state 0, so the frame stays hidden. If at least four candidates exist, it places
    /// the first four by calling Selected_Click for states 1 to 4. The candidates come in AllmItems
    /// order, which is PaiXu's ranking.
    /// </summary>
    public void OneKey_Click()
    {
        if (this.AllItemsKuang.activeSelf)
        {
            this.CloseAllShowEquip();
        }
        if (this.SelectedItems[0] == null)
        {
            Global.Alert(this.Alert1);
            if (this.HasGuide && GuideTip.Instance != null)
            {
                GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, base.gameObject, "Close_Guide", null, "点击关闭", 99, 0, true);
            }
            return;
        }
        // Slots 1–4 are emptied before the rebuild so their positions no longer exclude candidates
        // in CreatAllShowItems.
        for (int i = 1; i < 5; i++)
        {
            if (this.SelectedItems[i] != null)
            {
                UnityEngine.Object.Destroy(this.SelectedItems[i].gameObject);
                this.SelectedItems[i] = null;
            }
        }
        this.AllItemsPanelState = 0;
        this.CreatAllShowItems();
        // Both counts are checked because AllUsedItems can be shorter than AllShowItems when a
        // cell lacks SevenDayItem.
        if (this.AllShowItems.Count < 4 || this.AllUsedItems.Count < 4)
        {
            Global.Alert(this.Alert3);
            if (this.HasGuide && GuideTip.Instance != null)
            {
                GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, base.gameObject, "Close_Guide", null, "点击关闭", 99, 0, true);
            }
            return;
        }
        // Selected_Click writes to the slot named by AllItemsPanelState, so the state is stepped
        // through 1–4 and then restored to 0. Only the fourth call finds all four slots filled, so
        // this loop reaches the SendMsg(0) start once.
        int allItemsPanelState = this.AllItemsPanelState;
        for (int j = 0; j < 4; j++)
        {
            this.AllItemsPanelState = j + 1;
            this.Selected_Click(this.AllUsedItems[j].gameObject);
        }
        this.AllItemsPanelState = allItemsPanelState;
        // In guide mode, the next prompt points at the advance button and calls JinJie_Click by
        // name.
        if (this.HasGuide && GuideTip.Instance != null)
        {
            GuideTip.Instance.ShowGuide(this.JinJieButton, "kuang", 194, 88, 2, base.gameObject, "JinJie_Click", null, "点击进阶", 99, 0, true);
        }
    }
    /// <summary>
    /// Confirms the composite. It needs a main item and all four materials, alerting otherwise, and
    /// it refuses while the success animation runs. The send itself goes through SendMsg(1), which
    /// waits until the main item's descriptor is cached.
    /// </summary>
    public void JinJie_Click()
    {
        if (this.AllItemsKuang.activeSelf)
        {
            this.CloseAllShowEquip();
        }
        if (this.SelectedItems[0] == null || this.MainItem == null)
        {
            Global.Alert(this.Alert1);
            if (this.HasGuide && GuideTip.Instance != null)
            {
                GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, base.gameObject, "Close_Guide", null, "点击关闭", 99, 0, true);
            }
            return;
        }
        if (this.SelectedItems[1] == null || this.SelectedItems[2] == null || this.SelectedItems[3] == null || this.SelectedItems[4] == null)
        {
            Global.Alert(this.Alert2);
            if (this.HasGuide && GuideTip.Instance != null)
            {
                GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, base.gameObject, "Close_Guide", null, "点击关闭", 99, 0, true);
            }
            return;
        }
        if (this.AnimStart)
        {
            Global.Alert("进阶中,请稍候!");
            return;
        }
        base.StopCoroutine("SendMsg");
        base.StartCoroutine(this.SendMsg(1, 0f));
    }
    /// <summary>
    /// Shows the text that SetHelpLabel put into HelpDespLabel during Start, in the shared help
    /// window.
    /// </summary>
    public void HelpOrBack_Click()
    {
        PubHelp.Instance.ShowHelp("进阶规则", this.HelpDespLabel.text, 98, "Default", 792, 412, 1f);
    }
    /// <summary>
    /// Five numbered rules: which equipment kinds can be advanced, and that the one-key button
    /// fills four same-type pieces that can then be swapped. They also say top-grade items cannot
    /// advance, success is certain, and only the main item's refinement, enhancement and gems carry
    /// over.
    /// </summary>
    private void SetHelpLabel()
    {
        this.HelpDespLabel.text = "1、【角色装备】、【坐骑装备】、【元神装备】均可通过合成进阶，获得装备品级的提升。\n2、于右侧列表中，选中并放入需要进阶的【主装备】后，可通过【一键放入材料】按钮，自动填充四件相同类型（前缀及后缀相同）的装备，随即进阶提升主装备品级，放入的材料可自由更换。\n3、已达到【完美】品级的装备无法再进行合成进阶。\n4、装备进阶【成功率】为100%，进阶不会失败。\n5、装备进阶过程中，【仅保留】当前【主装备】的洗炼属性、强化等级、宝石，请谨慎操作。";
    }
    /// <summary>
    /// Destroys and nulls slots 0 through Count-2 and forgets MainItem. With six slots this means
    /// 0–4, so the preview cell in slot 5 is left alone.
    /// </summary>
    private void ClearLeftItems()
    {
        for (int i = 0; i < this.SelectedItems.Count - 1; i++)
        {
            if (this.SelectedItems[i] != null)
            {
                UnityEngine.Object.Destroy(this.SelectedItems[i].gameObject);
            }
        }
        for (int j = 0; j < this.SelectedItems.Count - 1; j++)
        {
            this.SelectedItems[j] = null;
        }
        this.MainItem = null;
    }
    /// <summary>
    /// Rebuilds the right list for the current tab. It removes old rows, hides the marker and the
    /// picker and clears the slots. It then collects eligible positions, ranks them with PaiXu and
    /// creates one row for each, padded to five. The refresh flag only suppresses guide prompts.
    /// </summary>
    private void ClearAddItems(bool refresh = false)
    {
        foreach (Transform transform in this.RightItemsTran)
        {
            // A child named Selected is kept. Item_Click reparents SelectedEffect under this same
            // parent, so the marker is spared when it carries that name.
            if (transform.name != "Selected")
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
        }
        this.SelectedEffect.SetActive(false);
        this.CloseAllShowEquip();
        this.ClearLeftItems();
        this.AllmItems.Clear();
        // The character's item table and the descriptor table both stay locked for the whole scan.
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (InterMsg.InterItem interItem in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    // The test reduces to position < 49, so negative positions pass as well as
                    // 0–48. After PaiXu they come first, and their rows get the shenshang tip
                    // sprite.
                    if (interItem.mPosition < 0 || interItem.mPosition >= 0 && interItem.mPosition < 49)
                    {
                        switch (this.RightPanelState)
                        {
                            // Tab 0 keeps fusible equipment (mCanFusion 1 or 3) that belongs to
                            // none of the excluded categories and has a cached descriptor. Tabs 1
                            // and 2 instead require IsYuanShenEquip with mCanFusion 7, or
                            // IsMountEquip with mCanFusion 9.
                            case 0/*0*/:
                                if (InterMsg.InterItemDef.IsEquipment(interItem.mTypeID) && !InterMsg.InterItemDef.IsMagicEquipment(interItem.mTypeID) && !InterMsg.InterItemDef.IsGemStone(interItem.mTypeID) && !InterMsg.InterItemDef.IsYuanShenEquip(interItem.mTypeID) && !InterMsg.InterItemDef.IsWingEquip(interItem.mTypeID) && !InterMsg.InterItemDef.Isshenqi(interItem.mTypeID) && !InterMsg.InterItemDef.IsMedalItems(interItem.mTypeID) && Global.mInterClient.mItemDesp2.ContainsKey(interItem.mTypeID) && (Global.mInterClient.mItemDesp2[interItem.mTypeID].mCanFusion == 1 || Global.mInterClient.mItemDesp2[interItem.mTypeID].mCanFusion == 3))
                                {
                                    this.AllmItems.Add((int)interItem.mPosition);
                                }
                                break;
                            case 1/*1*/:
                                if (InterMsg.InterItemDef.IsYuanShenEquip(interItem.mTypeID) && Global.mInterClient.mItemDesp2[interItem.mTypeID].mCanFusion == 7)
                                {
                                    this.AllmItems.Add((int)interItem.mPosition);
                                }
                                break;
                            case 2/*2*/:
                                if (InterMsg.InterItemDef.IsMountEquip(interItem.mTypeID) && Global.mInterClient.mItemDesp2[interItem.mTypeID].mCanFusion == 9)
                                {
                                    this.AllmItems.Add((int)interItem.mPosition);
                                }
                                break;
                        }
                    }
                }
            }
        }
        // Ranking must happen before the rows are created, because row order follows AllmItems.
        this.PaiXu();
        int num = 0;
        foreach (int current in this.AllmItems)
        {
            InterMsg.InterItem interItem2 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[current];
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.RightItemPrefab);
            gameObject.transform.parent = this.RightItemsTran;
            gameObject.transform.localScale = Vector3.one;
            // Rows stack downward 125 units apart; the third row (num = 2) sits at y = -250.
            gameObject.transform.localPosition = new Vector3(0f, -125f * (float)num, 0f);
            num++;
            SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
            if (component != null)
            {
                component.init(base.gameObject, current);
                if (interItem2.mUpgradeCount > 0 && component.UpGradeCount != null)
                {
                    component.UpGradeCount.fontSize = 26;
                    component.UpGradeCount.text = "+" + interItem2.mUpgradeCount.ToString();
                }
                if (component.Tips != null)
                {
                    // The tip sprite separates positions 0–48 (beibao) from the rest (shenshang).
                    if (interItem2.mPosition >= 0 && interItem2.mPosition < 49)
                    {
                        component.Tips.spriteName = "beibao";
                    }
                    else
                    {
                        component.Tips.spriteName = "shenshang";
                    }
                    component.Tips.MakePixelPerfect();
                }
                bool flag = false;
                lock (Global.mInterClient.mItemDesp2)
                {
                    if (Global.mInterClient.mItemDesp2.ContainsKey(interItem2.mTypeID))
                    {
                        flag = true;
                        component.TypeID = interItem2.mTypeID;
                        component.Pos = interItem2.mPosition;
                        this.Items.Add(component);
                        string iStrVaule = ToolsID2String.tran(Global.mInterClient.mItemDesp2[interItem2.mTypeID].mIconID);
                        component.OpenEffect = true;
                        component.StartLoading = true;
                        component.mEffectID = UnityEngine.Random.Range(0, 4);
                        if (component.Name != null)
                        {
                            component.Name.text = Global.mInterClient.mItemDesp2[interItem2.mTypeID].mName;
                            component.Name.gameObject.SetActive(true);
                        }
                        int mQuality = Global.mInterClient.mItemDesp2[interItem2.mTypeID].mQuality;
                        component.EffectColor = EquipUtil.GetEffectColor(mQuality);
                        if (component.EffectColor.Equals(string.Empty))
                        {
                            component.OpenEffect = false;
                        }
                        switch (mQuality)
                        {
                            case 1/*1*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(0f, 0.69411767f, 1f);
                                }
                                break;
                            case 2/*2*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(0.94509804f, 0f, 1f);
                                }
                                break;
                            case 3/*3*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(1f, 0.98039216f, 0f);
                                }
                                break;
                            case 4/*4*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(1f, 0.5176471f, 0f);
                                }
                                break;
                            case 5/*5*/:
                                if (component.Name != null)
                                {
                                    component.Name.color = new Color(1f, 0f, 0f);
                                }
                                break;
                            default:
                                if (component.Name != null)
                                {
                                    component.Name.color = Color.white;
                                }
                                break;
                        }
                        string url = "data/i/" + iStrVaule + ".png";
                        JinJie.LoadParam loadParam = new JinJie.LoadParam();
                        loadParam.IconID = iStrVaule;
                        loadParam.ItemTex = component.ItemTex;
                        Global.netload.LoadData(url, new ZalvaNo.LoadCallback(this.LoadDone1), loadParam, false);
                    }
                    if (!flag)
                    {
                        Global.mInterClient.GetItemDesp((int)interItem2.mTypeID, string.Empty);
                        Dictionary<string, object> dictionary = new Dictionary<string, object>();
                        dictionary.Add("typeid", (int)interItem2.mTypeID);
                        dictionary.Add("pos", (int)interItem2.mPosition);
                        dictionary.Add("mItem", component);
                        base.StartCoroutine("UpdataInterDef", dictionary);
                    }
                }
                // num has just been incremented, so num == 1 marks the first row. Outside guide
                // mode, that row is selected at once, so every rebuild makes the top-ranked item
                // the main item.
                if (num == 1 && !this.HasGuide)
                {
                    this.Item_Click(gameObject);
                }
                // On a first build in guide mode, the guide arrow sits on the first row and calls
                // Item_Click by name with the row as its argument.
                if (!refresh && num == 1 && this.HasGuide && GuideTip.Instance != null)
                {
                    GuideTip.Instance.ShowGuide(component.HideSelect.transform, "kuang", 300, 120, 2, base.gameObject, "Item_Click", gameObject, "选择装备", 99, 0, true);
                }
            }
        }
        // No eligible items in guide mode: the guide points at the window's close button instead.
        if (!refresh && num == 0 && this.HasGuide && GuideTip.Instance != null)
        {
            GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, base.gameObject, "Close_Guide", null, "点击关闭", 99, 0, true);
        }
        // Padding comes before the scroll reset, so the blanks are included in the reset layout.
        this.NoneEquipInstantiate(num);
        this.ReSetRightDragPanel();
    }
    /// <summary>
    /// Same caching and decoding as LoadDone, for right-list rows.
    /// </summary>
    private void LoadDone1(object retValue, object param)
    {
        JinJie.LoadParam loadParam = (JinJie.LoadParam)param;
        if (this.ItemMat.ContainsKey(loadParam.IconID))
        {
            loadParam.ItemTex.material = this.ItemMat[loadParam.IconID];
        }
        else
        {
            byte[] array = (byte[])retValue;
            if (array != null)
            {
                Texture2D texture2D = Global.byte2texture(array);
                if (texture2D != null)
                {
                    Material material = new Material(this.Item_Shader);
                    material.mainTexture = texture2D;
                    loadParam.ItemTex.material = material;
                    this.ItemMat[loadParam.IconID] = material;
                    texture2D = null;
                }
                array = null;
            }
        }
    }
    /// <summary>
    /// Pads the list to five rows with blank cells that continue the 125-unit spacing. For example,
    /// index 2 adds three blanks at y = -250, -375 and -500, while five or more real rows add
    /// nothing. Blanks get a null owner, an id of int.MaxValue, and no loading spinner, click hint
    /// or tip.
    /// </summary>
    private void NoneEquipInstantiate(int index)
    {
        if (index < 5)
        {
            int num = 5 - index;
            float num2 = -125f * (float)index;
            for (int i = 0; i < num; i++)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.RightItemPrefab);
                gameObject.transform.parent = this.RightItemsTran;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = new Vector3(0f, num2 - 125f * (float)i, 0f);
                SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
                if (component != null)
                {
                    component.init(null, int.MaxValue);
                    component.StartLoading = false;
                    component.Loading.SetActive(false);
                    if (component.DianJiLabel != null)
                    {
                        component.DianJiLabel.SetActive(false);
                    }
                    if (component.Tips != null)
                    {
                        component.Tips.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handles the talkid 100 reply. Only the text before the first '?' is used; it must not be
    /// "0", and slots 0–4 must all be filled. Slot 5 is then created at (-556, 85) or shown again.
    /// The text must look like type_value, so "12345_678" gives TypeID 12345 and Comat 678. A part
    /// that fails to parse becomes 0.
    /// </summary>
    private void CreatPreViewItem(object date)
    {
        string[] array = ((string)date).Split(new char[]
        {
            '?'
        });
        string text = array[0];
        if (text == "0" || this.SelectedItems[0] == null || this.SelectedItems[1] == null || this.SelectedItems[2] == null || this.SelectedItems[3] == null || this.SelectedItems[4] == null)
        {
            return;
        }
        if (this.SelectedItems[5] == null)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
            gameObject.transform.parent = this.LeftItemsTran;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = new Vector3(-556f, 85f, 0f);
            this.SelectedItems[5] = gameObject.GetComponent<SevenDayItem>();
        }
        else
        {
            this.SelectedItems[5].gameObject.SetActive(true);
        }
        // Covers a prefab that lacks SevenDayItem.
        if (this.SelectedItems[5] == null)
        {
            return;
        }
        // A text without two '_'-separated parts returns here after slot 5 has already been shown,
        // so the cell keeps its earlier contents.
        if (!text.Contains("_") || text.Split(new char[]
        {
            '_'
        }).Length < 2)
        {
            return;
        }
        int num;
        int num2 = 0;
        int.TryParse(text.Split(new char[]
        {
            '_'
        })[0], out num);
        int.TryParse(text.Split(new char[]
        {
            '_'
        })[1], out num2);
        this.SelectedItems[5].TypeID = num;
        if (this.SelectedItems[5].ItemBG != null)
        {
            this.SelectedItems[5].ItemBG.gameObject.SetActive(false);
        }
        // Initialised with int.MaxValue rather than an inventory position, the same id
        // NoneEquipInstantiate passes, because the preview is not in the inventory.
        this.SelectedItems[5].init(base.gameObject, int.MaxValue);
        if (this.SelectedItems[5].UpGradeCount != null)
        {
            // The preview shows the main item's upgrade level, since GetTargetItemDesp copies
            // mUpgradeCount over.
            if (this.MainItem != null && this.MainItem.mUpgradeCount > 0)
            {
                this.SelectedItems[5].UpGradeCount.fontSize = 26;
                this.SelectedItems[5].UpGradeCount.text = "+" + this.MainItem.mUpgradeCount.ToString();
            }
            else
            {
                this.SelectedItems[5].UpGradeCount.text = string.Empty;
            }
        }
        if (this.SelectedItems[5].Tips != null)
        {
            this.SelectedItems[5].Tips.gameObject.SetActive(false);
        }
        base.StartCoroutine(this.TransformItemTip(num, num2, this.SelectedItems[5], 0f));
    }
    /// <summary>
    /// Fills the preview cell once the target type's descriptor is cached. If the descriptor is
    /// missing, it requests it and starts a new copy of itself after 0.5 s. This repeats until the
    /// descriptor arrives or the cell is destroyed, since a destroyed Unity object compares equal
    /// to null.
    /// </summary>
    private IEnumerator TransformItemTip(int TypeID, int Comat, SevenDayItem Target, float waitCount = 0f)
    {
        yield return new WaitForSeconds(waitCount);
        if (Target != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
                {
                    Global.mInterClient.GetItemDesp(TypeID, string.Empty);
                    base.StartCoroutine(this.TransformItemTip(TypeID, Comat, Target, 0.5f));
                }
                else
                {
                    // GetTargetItemDesp runs only on this branch, so PreViewItem is built once the
                    // target type is known.
                    this.Items.Add(Target);
                    this.GetTargetItemDesp(TypeID, Comat);
                    string iStrVaule = ToolsID2String.tran((int)Global.mInterClient.mItemDesp2[TypeID].mIconID);
                    Target.OpenEffect = true;
                    Target.StartLoading = true;
                    Target.mEffectID = UnityEngine.Random.Range(0, 4);
                    if (Target.Name != null)
                    {
                        Target.Name.text = Global.mInterClient.mItemDesp2[TypeID].mName;
                        Target.Name.gameObject.SetActive(true);
                    }
                    int mQuality = Global.mInterClient.mItemDesp2[TypeID].mQuality;
                    Target.EffectColor = EquipUtil.GetEffectColor(mQuality);
                    if (Target.EffectColor.Equals(string.Empty))
                    {
                        Target.OpenEffect = false;
                    }
                    switch (mQuality)
                    {
                        case 1/*1*/:
                            if (Target.Name != null)
                            {
                                Target.Name.color = new Color(0f, 0.69411767f, 1f);
                            }
                            break;
                        case 2/*2*/:
                            if (Target.Name != null)
                            {
                                Target.Name.color = new Color(0.94509804f, 0f, 1f);
                            }
                            break;
                        case 3/*3*/:
                            if (Target.Name != null)
                            {
                                Target.Name.color = new Color(1f, 0.98039216f, 0f);
                            }
                            break;
                        case 4/*4*/:
                            if (Target.Name != null)
                            {
                                Target.Name.color = new Color(1f, 0.5176471f, 0f);
                            }
                            break;
                        case 5/*5*/:
                            if (Target.Name != null)
                            {
                                Target.Name.color = new Color(1f, 0f, 0f);
                            }
                            break;
                        default:
                            if (Target.Name != null)
                            {
                                Target.Name.color = Color.white;
                            }
                            break;
                    }
                    string url = "data/i/" + iStrVaule + ".png";
                    JinJie.LoadParam loadParam = new JinJie.LoadParam();
                    loadParam.IconID = iStrVaule;
                    loadParam.ItemTex = Target.ItemTex;
                    // Same caching and decoding as LoadDone, for the preview cell.
                    Global.netload.LoadData(url, new ZalvaNo.LoadCallback(this.LoadDone2), loadParam, false);
                }
            }
        }
    }
    /// <summary>
    /// Same caching and decoding as LoadDone, for the preview cell.
    /// </summary>
    private void LoadDone2(object retValue, object param)
    {
        JinJie.LoadParam loadParam = (JinJie.LoadParam)param;
        if (this.ItemMat.ContainsKey(loadParam.IconID))
        {
            loadParam.ItemTex.material = this.ItemMat[loadParam.IconID];
        }
        else
        {
            byte[] array = (byte[])retValue;
            if (array != null)
            {
                Texture2D texture2D = Global.byte2texture(array);
                if (texture2D != null)
                {
                    Material material = new Material(this.Item_Shader);
                    material.mainTexture = texture2D;
                    loadParam.ItemTex.material = material;
                    this.ItemMat[loadParam.IconID] = material;
                    texture2D = null;
                }
                array = null;
            }
        }
    }
    /// <summary>
    /// Builds PreViewItem as MainItem's luck, durability, flags, added and strengthened stats,
    /// upgrade count and refinement fields under the new TypeID, with the Comat value from the
    /// reply. The crit rate comes separately through GetCritRate. Without a MainItem, PreViewItem
    /// stays as it was.
    /// </summary>
    private void GetTargetItemDesp(int TypeID, int Comat)
    {
        if (this.MainItem == null)
        {
            return;
        }
        this.PreViewItem = new InterMsg.InterItem();
        this.PreViewItem.mTypeID = TypeID;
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
        this.PreViewItem.mUpgradeCount = this.MainItem.mUpgradeCount;
        this.PreViewItem.mStrongHp = this.MainItem.mStrongHp;
        this.PreViewItem.mStrongMp = this.MainItem.mStrongMp;
        this.PreViewItem.mStrongAc = this.MainItem.mStrongAc;
        this.PreViewItem.mStrongAcMax = this.MainItem.mStrongAcMax;
        this.PreViewItem.mStrongMac = this.MainItem.mStrongMac;
        this.PreViewItem.mStrongMacMax = this.MainItem.mStrongMacMax;
        this.PreViewItem.mStrongDc = this.MainItem.mStrongDc;
        this.PreViewItem.mStrongDcMax = this.MainItem.mStrongDcMax;
        this.PreViewItem.mStrongMc = this.MainItem.mStrongMc;
        this.PreViewItem.mStrongMcMax = this.MainItem.mStrongMcMax;
        this.PreViewItem.mStrongSc = this.MainItem.mStrongSc;
        this.PreViewItem.mStrongScMax = this.MainItem.mStrongScMax;
        // Started partway through the copy, but it sets mCritRate only after its first yield, by
        // which time the remaining fields below are already filled.
        base.StartCoroutine(this.GetCritRate(TypeID, 0f));
        this.PreViewItem.mWashPrayAdd1 = this.MainItem.mWashPrayAdd1;
        this.PreViewItem.mWashPrayAdd2 = this.MainItem.mWashPrayAdd2;
        this.PreViewItem.mWashPrayAdd3 = this.MainItem.mWashPrayAdd3;
        this.PreViewItem.mWashPrayAdd4 = this.MainItem.mWashPrayAdd4;
        this.PreViewItem.mWashPrayflags1 = this.MainItem.mWashPrayflags1;
        this.PreViewItem.mWashPrayflags2 = this.MainItem.mWashPrayflags2;
        this.PreViewItem.mWashPrayflags3 = this.MainItem.mWashPrayflags3;
        this.PreViewItem.mWashPrayflags4 = this.MainItem.mWashPrayflags4;
        this.PreViewItem.mComat_effectiveness = Comat;
    }
    /// <summary>
    /// Uses the target descriptor's crit rate when it is cached. Otherwise it shows the main item's
    /// crit rate in the meantime and retries every 0.5 s. It stops once PreViewItem is cleared, as
    /// Item_Click does.
    /// </summary>
    private IEnumerator GetCritRate(int TypeID, float wait = 0f)
    {
        yield return new WaitForSeconds(wait);
        if (this.PreViewItem != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
                {
                    this.PreViewItem.mCritRate = Global.mInterClient.mItemDesp2[TypeID].mCritRate;
                }
                else
                {
                    if (this.MainItem != null)
                    {
                        this.PreViewItem.mCritRate = this.MainItem.mCritRate;
                    }
                    base.StartCoroutine(this.GetCritRate(TypeID, 0.5f));
                }
            }
        }
    }
    /// <summary>
    /// Reorders AllmItems so positions outside 0–48 come first, then 0–48, each group sorted by
    /// mComat_effectiveness from highest to lowest. In pass i, any later entry with a higher value
    /// is swapped into place i, so values 5, 9, 7 become 9, 5, 7 and then 9, 7, 5. Equal values
    /// keep no guaranteed order.
    /// </summary>
    private void PaiXu()
    {
        List<int> list = new List<int>();
        List<int> list2 = new List<int>();
        foreach (int current in this.AllmItems)
        {
            if (current >= 0 && current < 49)
            {
                list.Add(current);
            }
            else
            {
                list2.Add(current);
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                // Records are read again for each comparison, so list[i] reflects any swap made
                // earlier in the same pass.
                InterMsg.InterItem interItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[list[i]];
                InterMsg.InterItem interItem2 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[list[j]];
                if (interItem.mComat_effectiveness < interItem2.mComat_effectiveness)
                {
                    int num = list[i];
                    list[i] = list[j];
                    list[j] = num;
                }
            }
        }
        for (int k = 0; k < list2.Count; k++)
        {
            for (int l = k; l < list2.Count; l++)
            {
                InterMsg.InterItem interItem3 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[list2[k]];
                InterMsg.InterItem interItem4 = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[list2[l]];
                if (interItem3.mComat_effectiveness < interItem4.mComat_effectiveness)
                {
                    int num2 = list2[k];
                    list2[k] = list2[l];
                    list2[l] = num2;
                }
            }
        }
        // Negative positions are appended first; they are the only entries outside 0–48 that
        // ClearAddItems lets through.
        this.AllmItems.Clear();
        foreach (int current2 in list2)
        {
            this.AllmItems.Add(current2);
        }
        foreach (int current3 in list)
        {
            this.AllmItems.Add(current3);
        }
        list.Clear();
        list2.Clear();
    }
    /// <summary>
    /// Restores the right list's scroll offset, clip region and softness to fixed layout values and
    /// moves the scrollbar to 0, so a rebuilt list starts at its top.
    /// </summary>
    private void ReSetRightDragPanel()
    {
        this.RightItemsTran.localPosition = new Vector3(297f, 128f, 0f);
        this.RightItemPanel.clipOffset = new Vector2(0f, 14f);
        this.RightItemPanel.baseClipRegion = new Vector4(148f, -204f, 328f, 546f);
        this.RightItemPanel.clipSoftness = new Vector2(11f, 11f);
        this.mScrollBar.value = 0f;
    }
    /// <summary>
    /// Same reset for the picker grid, with a 440×200 clip region centred on the origin.
    /// </summary>
    private void ReSetKuangDragPanel()
    {
        this.AllItemsTran.localPosition = Vector3.zero;
        this.KuangDragPanel.clipOffset = Vector2.zero;
        this.KuangDragPanel.baseClipRegion = new Vector4(0f, 0f, 440f, 200f);
        this.AllShowScrollBar.value = 0f;
    }
    /// <summary>
    /// Chooses a right-list row as the main item. It moves the marker to the row, then returns
    /// early for a row with TypeID 0 or for the current main item. Otherwise it drops the preview,
    /// clears the previous materials and fills slot 0 from the row. ClearAddItems calls it for the
    /// first row, and GuideTip calls it by name.
    /// </summary>
    private void Item_Click(GameObject obj)
    {
        SevenDayItem component = obj.GetComponent<SevenDayItem>();
        if (component != null)
        {
            this.CloseAllShowEquip();
            this.SelectedEffect.transform.parent = obj.transform.parent;
            // Only the marker's y changes; its x and z keep their authored values.
            this.SelectedEffect.transform.localPosition = new Vector3(this.SelectedEffect.transform.localPosition.x, obj.transform.localPosition.y, this.SelectedEffect.transform.localPosition.z);
            this.SelectedEffect.SetActive(true);
            if (component.TypeID == 0 || (this.MainItem != null && this.MainItem.mTypeID == component.TypeID && this.MainItem.mPosition == component.Pos))
            {
                if (this.HasGuide && GuideTip.Instance != null)
                {
                    GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, base.gameObject, "Close_Guide", null, "点击关闭", 99, 0, true);
                }
                return;
            }
            if (this.HasGuide && GuideTip.Instance != null)
            {
                GuideTip.Instance.ShowGuide(this.OneKeyButton, "kuang", 194, 88, 3, base.gameObject, "OneKey_Click", null, "一键放入材料", 99, 0, true);
            }
            // The old preview cell is destroyed here, so slot 5 is already null in the loop below.
            if (this.SelectedItems[5] != null)
            {
                UnityEngine.Object.Destroy(this.SelectedItems[5].gameObject);
                this.SelectedItems[5] = null;
            }
            if (this.PreViewItem != null)
            {
                this.PreViewItem = null;
            }
            // Slot 0 is hidden rather than destroyed because it is reused below. Materials 1–4 are
            // destroyed because they were chosen for the previous main item.
            if (this.MainItem != null)
            {
                for (int i = 0; i < this.SelectedItems.Count; i++)
                {
                    if (this.SelectedItems[i] != null)
                    {
                        if (i == 0 || i == 5)
                        {
                            this.SelectedItems[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            UnityEngine.Object.Destroy(this.SelectedItems[i].gameObject);
                            this.SelectedItems[i] = null;
                        }
                    }
                }
            }
            if (this.SelectedItems[0] == null)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
                gameObject.transform.parent = this.LeftItemsTran;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = new Vector3(-556f, 273f, 0f);
                this.SelectedItems[0] = gameObject.GetComponent<SevenDayItem>();
            }
            else
            {
                this.SelectedItems[0].gameObject.SetActive(true);
            }
            this.SelectedItems[0].TypeID = component.TypeID;
            this.SelectedItems[0].Pos = component.Pos;
            int mTypeID = component.TypeID;
            int mPosition = component.Pos;
            // MainItem is looked up by position in AllmItems, the list the row came from.
            foreach (int current in this.AllmItems)
            {
                if (current == mPosition)
                {
                    this.MainItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[current];
                    break;
                }
            }
            if (this.SelectedItems[0].ItemBG != null)
            {
                this.SelectedItems[0].ItemBG.gameObject.SetActive(false);
            }
            // Slot 0 is initialised with the inventory position as its id, unlike the preview
            // cell.
            this.SelectedItems[0].init(base.gameObject, (int)component.Pos);
            if (this.SelectedItems[0].UpGradeCount != null)
            {
                if (this.MainItem != null && this.MainItem.mUpgradeCount > 0)
                {
                    this.SelectedItems[0].UpGradeCount.fontSize = 26;
                    this.SelectedItems[0].UpGradeCount.text = "+" + this.MainItem.mUpgradeCount.ToString();
                }
                else
                {
                    this.SelectedItems[0].UpGradeCount.text = string.Empty;
                }
            }
            if (this.SelectedItems[0].Tips != null)
            {
                this.SelectedItems[0].Tips.gameObject.SetActive(false);
            }
            // Same fill as the picker path: immediate when the descriptor is cached, otherwise it
            // is requested and UpdataInterDef retries.
            bool flag = false;
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(mTypeID))
                {
                    flag = true;
                    this.Items.Add(this.SelectedItems[0]);
                    string iStrVaule = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mTypeID].mIconID);
                    this.SelectedItems[0].OpenEffect = true;
                    this.SelectedItems[0].StartLoading = true;
                    this.SelectedItems[0].mEffectID = UnityEngine.Random.Range(0, 4);
                    if (this.SelectedItems[0].Name != null)
                    {
                        this.SelectedItems[0].Name.text = Global.mInterClient.mItemDesp2[mTypeID].mName;
                        this.SelectedItems[0].Name.gameObject.SetActive(true);
                    }
                    int mQuality = Global.mInterClient.mItemDesp2[mTypeID].mQuality;
                    this.SelectedItems[0].EffectColor = EquipUtil.GetEffectColor(mQuality);
                    if (this.SelectedItems[0].EffectColor.Equals(string.Empty))
                    {
                        this.SelectedItems[0].OpenEffect = false;
                    }
                    switch (mQuality)
                    {
                        case 1/*1*/:
                            if (this.SelectedItems[0].Name != null)
                            {
                                this.SelectedItems[0].Name.color = new Color(0f, 0.69411767f, 1f);
                            }
                            break;
                        case 2/*2*/:
                            if (this.SelectedItems[0].Name != null)
                            {
                                this.SelectedItems[0].Name.color = new Color(0.94509804f, 0f, 1f);
                            }
                            break;
                        case 3/*3*/:
                            if (this.SelectedItems[0].Name != null)
                            {
                                this.SelectedItems[0].Name.color = new Color(1f, 0.98039216f, 0f);
                            }
                            break;
                        case 4/*4*/:
                            if (this.SelectedItems[0].Name != null)
                            {
                                this.SelectedItems[0].Name.color = new Color(1f, 0.5176471f, 0f);
                            }
                            break;
                        case 5/*5*/:
                            if (this.SelectedItems[0].Name != null)
                            {
                                this.SelectedItems[0].Name.color = new Color(1f, 0f, 0f);
                            }
                            break;
                        default:
                            if (this.SelectedItems[0].Name != null)
                            {
                                this.SelectedItems[0].Name.color = Color.white;
                            }
                            break;
                    }
                    string url = "data/i/" + iStrVaule + ".png";
                    // Only the icon key is passed, so LoadDone3 paints whatever cell is in slot 0
                    // when the load completes.
                    Global.netload.LoadData(url, new ZalvaNo.LoadCallback(this.LoadDone3), iStrVaule, false);
                }
                if (!flag)
                {
                    Global.mInterClient.GetItemDesp((int)mTypeID, string.Empty);
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary.Add("typeid", (int)this.SelectedItems[0].TypeID);
                    dictionary.Add("pos", (int)this.SelectedItems[0].Pos);
                    dictionary.Add("mItem", this.SelectedItems[0]);
                    base.StartCoroutine("UpdataInterDef", dictionary);
                }
            }
        }
    }
    /// <summary>
    /// Caching and decoding as in LoadDone, but the target widget is read from SelectedItems[0]
    /// when the callback runs.
    /// </summary>
    private void LoadDone3(object retValue, object param)
    {
        string text = (string)param;
        if (this.ItemMat.ContainsKey(text))
        {
            this.SelectedItems[0].ItemTex.material = this.ItemMat[text];
        }
        else
        {
            byte[] array = (byte[])retValue;
            if (array != null)
            {
                Texture2D texture2D = Global.byte2texture(array);
                if (texture2D != null)
                {
                    Material material = new Material(this.Item_Shader);
                    material.mainTexture = texture2D;
                    this.SelectedItems[0].ItemTex.material = material;
                    this.ItemMat[text] = material;
                    texture2D = null;
                }
                array = null;
            }
        }
    }
    /// <summary>
    /// Puts the clicked picker cell's item into material slot AllItemsPanelState. A cell given here
    /// needs that state to be 1–4, since 0 would overwrite the main slot. The slot cell is created
    /// at its fixed spot on first use, then it takes the type and position, the upgrade label and
    /// the name, colour and icon. Once a main item and all four materials are present, it starts
    /// SendMsg(0).
    /// </summary>
    private void Selected_Click(GameObject obj)
    {
        this.CloseAllShowEquip();
        SevenDayItem component = obj.GetComponent<SevenDayItem>();
        if (component != null)
        {
            // Re-choosing the cell already in the slot returns here after the picker has closed,
            // which also skips the send check at the end.
            if (this.SelectedItems[this.AllItemsPanelState] != null && this.SelectedItems[this.AllItemsPanelState] == component)
            {
                return;
            }
            if (this.SelectedItems[this.AllItemsPanelState] == null)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
                gameObject.transform.parent = this.LeftItemsTran;
                gameObject.transform.localScale = Vector3.one;
                switch (this.AllItemsPanelState)
                {
                    case 1/*1*/:
                        gameObject.transform.localPosition = new Vector3(-730f, 131f, 0f);
                        break;
                    case 2/*2*/:
                        gameObject.transform.localPosition = new Vector3(-382f, 131f, 0f);
                        break;
                    case 3/*3*/:
                        gameObject.transform.localPosition = new Vector3(-705f, -62f, 0f);
                        break;
                    case 4/*4*/:
                        gameObject.transform.localPosition = new Vector3(-409f, -62f, 0f);
                        break;
                }
                this.SelectedItems[this.AllItemsPanelState] = gameObject.GetComponent<SevenDayItem>();
            }
            this.SelectedItems[this.AllItemsPanelState].TypeID = component.TypeID;
            this.SelectedItems[this.AllItemsPanelState].Pos = component.Pos;
            int mTypeID = component.TypeID;
            int mPosition = component.Pos;
            InterMsg.InterItem interItem = null;
            // The inventory record is looked up only for the upgrade label; if it is missing, the
            // label is left empty.
            foreach (int current in this.AllmItems)
            {
                if (current == mPosition)
                {
                    interItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[current];
                    break;
                }
            }
            if (this.SelectedItems[this.AllItemsPanelState].ItemBG != null)
            {
                this.SelectedItems[this.AllItemsPanelState].ItemBG.gameObject.SetActive(false);
            }
            this.SelectedItems[this.AllItemsPanelState].init(base.gameObject, (int)mPosition);
            if (this.SelectedItems[this.AllItemsPanelState].UpGradeCount != null)
            {
                if (interItem != null && interItem.mUpgradeCount > 0)
                {
                    this.SelectedItems[this.AllItemsPanelState].UpGradeCount.fontSize = 26;
                    this.SelectedItems[this.AllItemsPanelState].UpGradeCount.text = "+" + interItem.mUpgradeCount.ToString();
                }
                else
                {
                    this.SelectedItems[this.AllItemsPanelState].UpGradeCount.text = string.Empty;
                }
            }
            if (this.SelectedItems[this.AllItemsPanelState].Tips != null)
            {
                this.SelectedItems[this.AllItemsPanelState].Tips.gameObject.SetActive(false);
            }
            bool flag = false;
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(mTypeID))
                {
                    flag = true;
                    this.Items.Add(this.SelectedItems[this.AllItemsPanelState]);
                    string iStrVaule = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mTypeID].mIconID);
                    this.SelectedItems[this.AllItemsPanelState].OpenEffect = true;
                    this.SelectedItems[this.AllItemsPanelState].StartLoading = true;
                    this.SelectedItems[this.AllItemsPanelState].mEffectID = UnityEngine.Random.Range(0, 4);
                    if (this.SelectedItems[this.AllItemsPanelState].Name != null)
                    {
                        this.SelectedItems[this.AllItemsPanelState].Name.text = Global.mInterClient.mItemDesp2[mTypeID].mName;
                        this.SelectedItems[this.AllItemsPanelState].Name.gameObject.SetActive(true);
                    }
                    int mQuality = Global.mInterClient.mItemDesp2[mTypeID].mQuality;
                    this.SelectedItems[this.AllItemsPanelState].EffectColor = EquipUtil.GetEffectColor(mQuality);
                    if (this.SelectedItems[this.AllItemsPanelState].EffectColor.Equals(string.Empty))
                    {
                        this.SelectedItems[this.AllItemsPanelState].OpenEffect = false;
                    }
                    switch (mQuality)
                    {
                        case 1/*1*/:
                            if (this.SelectedItems[this.AllItemsPanelState].Name != null)
                            {
                                this.SelectedItems[this.AllItemsPanelState].Name.color = new Color(0f, 0.69411767f, 1f);
                            }
                            break;
                        case 2/*2*/:
                            if (this.SelectedItems[this.AllItemsPanelState].Name != null)
                            {
                                this.SelectedItems[this.AllItemsPanelState].Name.color = new Color(0.94509804f, 0f, 1f);
                            }
                            break;
                        case 3/*3*/:
                            if (this.SelectedItems[this.AllItemsPanelState].Name != null)
                            {
                                this.SelectedItems[this.AllItemsPanelState].Name.color = new Color(1f, 0.98039216f, 0f);
                            }
                            break;
                        case 4/*4*/:
                            if (this.SelectedItems[this.AllItemsPanelState].Name != null)
                            {
                                this.SelectedItems[this.AllItemsPanelState].Name.color = new Color(1f, 0.5176471f, 0f);
                            }
                            break;
                        case 5/*5*/:
                            if (this.SelectedItems[this.AllItemsPanelState].Name != null)
                            {
                                this.SelectedItems[this.AllItemsPanelState].Name.color = new Color(1f, 0f, 0f);
                            }
                            break;
                        default:
                            if (this.SelectedItems[this.AllItemsPanelState].Name != null)
                            {
                                this.SelectedItems[this.AllItemsPanelState].Name.color = Color.white;
                            }
                            break;
                    }
                    string url = "data/i/" + iStrVaule + ".png";
                    JinJie.LoadParam loadParam = new JinJie.LoadParam();
                    loadParam.IconID = iStrVaule;
                    loadParam.ItemTex = this.SelectedItems[this.AllItemsPanelState].ItemTex;
                    // Same caching and decoding as LoadDone, into this slot's texture.
                    Global.netload.LoadData(url, new ZalvaNo.LoadCallback(this.LoadDone4), loadParam, false);
                }
                if (!flag)
                {
                    Global.mInterClient.GetItemDesp((int)mTypeID, string.Empty);
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary.Add("typeid", (int)this.SelectedItems[this.AllItemsPanelState].TypeID);
                    dictionary.Add("pos", (int)this.SelectedItems[this.AllItemsPanelState].Pos);
                    dictionary.Add("mItem", this.SelectedItems[this.AllItemsPanelState]);
                    base.StartCoroutine("UpdataInterDef", dictionary);
                }
            }
        }
        // Runs after every placement that leaves all slots full, so swapping any material sends
        // again with the new positions.
        if (this.MainItem != null && this.SelectedItems[1] != null && this.SelectedItems[2] != null && this.SelectedItems[3] != null && this.SelectedItems[4] != null)
        {
            base.StopCoroutine("SendMsg");
            base.StartCoroutine(this.SendMsg(0, 0f));
        }
    }
    /// <summary>
    /// Same caching and decoding as LoadDone, for material slots.
    /// </summary>
    private void LoadDone4(object retValue, object param)
    {
        JinJie.LoadParam loadParam = (JinJie.LoadParam)param;
        string text = loadParam.IconID;
        if (this.ItemMat.ContainsKey(text))
        {
            loadParam.ItemTex.material = this.ItemMat[text];
        }
        else
        {
            byte[] array = (byte[])retValue;
            if (array != null)
            {
                Texture2D texture2D = Global.byte2texture(array);
                if (texture2D != null)
                {
                    Material material = new Material(this.Item_Shader);
                    material.mainTexture = texture2D;
                    loadParam.ItemTex.material = material;
                    this.ItemMat[text] = material;
                    texture2D = null;
                }
                array = null;
            }
        }
    }
    /// <summary>
    /// After the wait it needs the main item's descriptor; if it is missing, it requests it and
    /// restarts itself after 0.5 s. Type 1 (JinJie_Click) shows the close prompt in guide mode and
    /// sends SuperEquipComposite with the descriptor's mCanFusion. Type 0 (Selected_Click) sends
    /// the same five slot positions with mCanFusion - 1, and any other Type sends nothing. MainItem
    /// and slots 0–4 must still be set when the wait ends.
    /// </summary>
    private IEnumerator SendMsg(int Type, float waitCount = 0f)
    {
        yield return new WaitForSeconds(waitCount);
        lock (Global.mInterClient.mItemDesp2)
        {
            if (!Global.mInterClient.mItemDesp2.ContainsKey(this.MainItem.mTypeID))
            {
                Global.mInterClient.GetItemDesp(this.MainItem.mTypeID, string.Empty);
                base.StartCoroutine(this.SendMsg(Type, 0.5f));
            }
            else
            {
                InterMsg.InterItemDef interItemDef = Global.mInterClient.mItemDesp2[this.MainItem.mTypeID];
                int mCanFusion = interItemDef.mCanFusion;
                if (Type != 0)
                {
                    if (Type == 1)
                    {
                        if (this.HasGuide && GuideTip.Instance != null)
                        {
                            GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 72, 72, 2, base.gameObject, "Close_Guide", null, "点击关闭", 99, 0, true);
                        }
                        Global.mInterClient.SuperEquipComposite(this.SelectedItems[0].Pos, this.SelectedItems[1].Pos, this.SelectedItems[2].Pos, this.SelectedItems[3].Pos, this.SelectedItems[4].Pos, int.MaxValue, mCanFusion);
                    }
                }
                else
                {
                    Global.mInterClient.SuperEquipComposite(this.SelectedItems[0].Pos, this.SelectedItems[1].Pos, this.SelectedItems[2].Pos, this.SelectedItems[3].Pos, this.SelectedItems[4].Pos, int.MaxValue, mCanFusion - 1);
                }
            }
        }
    }
    /// <summary>
    /// Started by name with a payload dictionary; after 0.5 s it retries the cell fill.
    /// </summary>
    private IEnumerator UpdataInterDef(object param)
    {
        yield return new WaitForSeconds(0.5f);
        this.RefreshItemDef(param);
    }
    /// <summary>
    /// Retries a cell fill once the type's descriptor has arrived. It fills the cell the same way
    /// as the creating paths but leaves the Name object's visibility as it was. If the descriptor
    /// is still missing, it repacks the same three values and schedules UpdataInterDef again, so
    /// polling continues every 0.5 s.
    /// </summary>
    private void RefreshItemDef(object tmp)
    {
        Dictionary<string, object> dictionary = (Dictionary<string, object>)tmp;
        int num = (int)dictionary["typeid"];
        int num2 = (int)dictionary["pos"];
        SevenDayItem sevenDayItem = (SevenDayItem)dictionary["mItem"];
        bool flag = false;
        lock (Global.mInterClient.mItemDesp2)
        {
            if (Global.mInterClient.mItemDesp2.ContainsKey(num))
            {
                flag = true;
                sevenDayItem.TypeID = num;
                sevenDayItem.Pos = num2;
                this.Items.Add(sevenDayItem);
                string iStrVaule = ToolsID2String.tran(Global.mInterClient.mItemDesp2[num].mIconID);
                sevenDayItem.OpenEffect = true;
                sevenDayItem.StartLoading = true;
                sevenDayItem.mEffectID = UnityEngine.Random.Range(0, 4);
                if (sevenDayItem.Name != null)
                {
                    sevenDayItem.Name.text = Global.mInterClient.mItemDesp2[num].mName;
                }
                int mQuality = Global.mInterClient.mItemDesp2[num].mQuality;
                sevenDayItem.EffectColor = EquipUtil.GetEffectColor(mQuality);
                if (sevenDayItem.EffectColor.Equals(string.Empty))
                {
                    sevenDayItem.OpenEffect = false;
                }
                switch (mQuality)
                {
                    case 1/*1*/:
                        if (sevenDayItem.Name != null)
                        {
                            sevenDayItem.Name.color = new Color(0f, 0.69411767f, 1f);
                        }
                        break;
                    case 2/*2*/:
                        if (sevenDayItem.Name != null)
                        {
                            sevenDayItem.Name.color = new Color(0.94509804f, 0f, 1f);
                        }
                        break;
                    case 3/*3*/:
                        if (sevenDayItem.Name != null)
                        {
                            sevenDayItem.Name.color = new Color(1f, 0.98039216f, 0f);
                        }
                        break;
                    case 4/*4*/:
                        if (sevenDayItem.Name != null)
                        {
                            sevenDayItem.Name.color = new Color(1f, 0.5176471f, 0f);
                        }
                        break;
                    case 5/*5*/:
                        if (sevenDayItem.Name != null)
                        {
                            sevenDayItem.Name.color = new Color(1f, 0f, 0f);
                        }
                        break;
                    default:
                        if (sevenDayItem.Name != null)
                        {
                            sevenDayItem.Name.color = Color.white;
                        }
                        break;
                }
                string url = "data/i/" + iStrVaule + ".png";
                JinJie.LoadParam loadParam = new JinJie.LoadParam();
                loadParam.IconID = iStrVaule;
                loadParam.ItemTex = sevenDayItem.ItemTex;
                Global.netload.LoadData(url, new ZalvaNo.LoadCallback(this.LoadDone6), loadParam, false);
            }
            if (!flag)
            {
                dictionary = new Dictionary<string, object>();
                dictionary.Add("typeid", num);
                dictionary.Add("pos", num2);
                dictionary.Add("mItem", sevenDayItem);
                base.StartCoroutine("UpdataInterDef", dictionary);
            }
        }
    }
    /// <summary>
    /// Same caching and decoding as LoadDone, for cells filled on a retry.
    /// </summary>
    private void LoadDone6(object retValue, object param)
    {
        JinJie.LoadParam loadParam = (JinJie.LoadParam)param;
        if (this.ItemMat.ContainsKey(loadParam.IconID))
        {
            loadParam.ItemTex.material = this.ItemMat[loadParam.IconID];
        }
        else
        {
            byte[] array = (byte[])retValue;
            if (array != null)
            {
                Texture2D texture2D = Global.byte2texture(array);
                if (texture2D != null)
                {
                    Material material = new Material(this.Item_Shader);
                    material.mainTexture = texture2D;
                    loadParam.ItemTex.material = material;
                    this.ItemMat[loadParam.IconID] = material;
                    texture2D = null;
                }
                array = null;
            }
        }
    }
    /// <summary>
    /// Public hook that only forwards to Global.OpenCloseSound.
    /// </summary>
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
