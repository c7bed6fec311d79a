/*
 * Runs a refine panel with three parts: a right-hand list of eligible items taken from the main
 * character's items, a left area showing the chosen item, its target and the stone it needs with
 * before and after stats, and a sliding carousel of candidate target types. ClearAddItems rebuilds
 * the list and selects the first row through Item_Click, which sets MainItem, fills the before
 * labels and calls CreatAllPreview; that builds the carousel and sends a preview request whose
 * type ID is negated. The server answers through MsgDispatch NpcTalkWindow_Show, and
 * CreatPreViewItem with TransformItemTip fills the target and stone slots once both item
 * definitions are in Global.mInterClient.mItemDesp2. Several coroutines poll that dictionary every
 * 0.5 seconds until a definition they asked for arrives. SelectedItems, MainItem, PreViewItem,
 * CurShowIndex and isMoveing are shared by all these steps, and ClearLeftItems resets them
 * together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ZalvaNo;

/// <summary>
/// The code indexes the inspector lists directly, so they must be filled to a fixed size:
/// SelectedItems needs at least three slots (0 source item, 1 target, 2 stone); BeforeParam and
/// AfterParam need at least fourteen labels; DespType needs two; Arrows needs three. Slot entries
/// may be null: they are created on demand and nulled again by ClearLeftItems, which keeps the list
/// length.
/// </summary>
public class JingLian : MonoBehaviour
{
    public UIPanel SQSJPanel;
    public Transform LeftItemsTran;
    public Transform RightItemsTran;
    public Transform SQSJTran;
    public UIScrollBar mScrollBar;
    public UISprite HelpButton;
    public UISprite SQButtonBG;
    public UISprite SJButtonBG;
    public UILabel HelpDespLabel;
    public UILabel SQButtonLabel;
    public UILabel SJButtonLabel;
    public GameObject MainShow;
    public GameObject HelpDesp;
    public GameObject RightItemPrefab;
    public GameObject LeftItemPrefab;
    public GameObject SQSJPrefab;
    public GameObject SelectedEffect;
    public GameObject LeftParams;
    public GameObject LeftArrow;
    public GameObject RightArrow;

    /// <summary>
    /// 1-based index of the centred carousel card, compared against SQSJ.mIndex; it stays between 1
    /// and AllmPreview.Count and changes only in the tween completion callbacks MoveLeft and
    /// MoveRight.
    /// </summary>
    public int CurShowIndex = 1;
    public List<UILabel> DespType = new List<UILabel>();
    public List<UILabel> BeforeParam = new List<UILabel>();
    public List<UILabel> AfterParam = new List<UILabel>();
    public List<GameObject> Arrows = new List<GameObject>();
    /// <summary>
    /// Slot 0 holds the item picked from the right list, slot 1 the refine target and slot 2 the
    /// stone; each is instantiated from LeftItemPrefab the first time it is needed after a clear.
    /// </summary>
    public List<SevenDayItem> SelectedItems = new List<SevenDayItem>();
    /// <summary>
    /// Candidate target type IDs for the carousel, filled by CreatAllPreview and sorted by
    /// ascending shenqi level, so card k shows AllmPreview[k-1].
    /// </summary>
    public List<int> AllmPreview = new List<int>();

    public Shader Item_Shader;
    /// <summary>
    /// Stone count required by the last preview reply; CreatPreViewItem writes it through an out
    /// parameter and it is shown as the denominator in the stone slot.
    /// </summary>
    public int NeededStone = 0;

    /// <summary>
    /// Blocks Left_Click and Right_Click while a carousel tween runs; it is cleared by the
    /// completion callback or by ClearLeftItems.
    /// </summary>
    private bool isMoveing = false;
    /// <summary>
    /// Set when CreatAllPreview finds no candidate above the current level; while true
    /// JingLian_Click sends nothing.
    /// </summary>
    private bool isMaxLevel = false;
    /// <summary>
    /// 0 selects the list built with IsfashionWeapon and preview entries with type % 100 == 2; 1
    /// selects IsfashionCloth and the gender-based entries; the tab handlers return early when the
    /// state is unchanged, so the list is not rebuilt needlessly.
    /// </summary>
    private int RightPanelState = 0;
    /// <summary>
    /// Stone type ID from the last preview reply, written by CreatPreViewItem; TransformItemTip
    /// takes its own copy as a parameter.
    /// </summary>
    private int StoneID = 0;
    /// <summary>
    /// Duration in seconds of each carousel slide and of the scale change on every card during that
    /// slide.
    /// </summary>
    private float MoveTime = 0.3f;
    /// <summary>
    /// ShakeX and ShakeTime drive the small bounce played when the carousel is already at its first
    /// or last card.
    /// </summary>
    private float ShakeX = 0.1f;
    private float ShakeTime = 0.3f;
    /// <summary>
    /// Scale given to cards that are not centred; CreatAllPreview sets the same 0.8 literally when
    /// it first builds the cards.
    /// </summary>
    private float mScale = 0.8f;
    /// <summary>
    /// Horizontal spacing between carousel cards in local units: card k sits at x = Distance * (k -
    /// 1), so centring card k moves SQSJTran to x = -Distance * (k - 1).
    /// </summary>
    private float Distance = 238;

    /// <summary>
    /// Positions (keys of mMainCharacter.mItems) of the items listed on the right, in display order
    /// after PaiXu.
    /// </summary>
    private List<int> AllmItems = new List<int>();
    /// <summary>
    /// Card components in creation order, matching AllmPreview; their mIndex runs from 1 upward.
    /// </summary>
    private List<SQSJ> AllmSQSJ = new List<SQSJ>();
    /// <summary>
    /// Collects each item widget once its name, colour and icon load have been set up, from every
    /// path that does so.
    /// </summary>
    private List<SevenDayItem> Items = new List<SevenDayItem>();
    /// <summary>
    /// Live character item chosen from the right list; it supplies the position sent to the server
    /// and the per-item stats copied into PreViewItem.
    /// </summary>
    private InterMsg.InterItem MainItem = null;
    /// <summary>
    /// Synthetic item built by GetTargetItemDesp so the target tip can show the upgraded type
    /// carrying MainItem's own bonuses.
    /// </summary>
    private InterMsg.InterItem PreViewItem = null;
    private UIMsgReceive _UIMsgReceive;
    private UIPanel RightItemPanel = null;
    /// <summary>
    /// Materials keyed by icon ID, shared by every load callback, so a second widget with the same
    /// icon reuses the first material instead of building another from the downloaded bytes.
    /// </summary>
    private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();

    /// <summary>
    /// Carries the icon ID and the texture to fill through Global.netload.LoadData to the callback,
    /// since the callback gets only one user object.
    /// </summary>
    private class LoadParam
    {
        public string IconID;
        public UITexture ItemTex;
    };

    /// <summary>
    /// The listener is added in Awake and removed in OnDestroy, so server replies are handled for
    /// the whole life of the component, even while the list is still being built in Start.
    /// </summary>
    private void Awake()
    {
        MsgDispatch.AddListener((int)MsgIds.NpcTalkWindow_Show, OnNpcTalkWindow);
    }

    private void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)MsgIds.NpcTalkWindow_Show, OnNpcTalkWindow);
    }

    /// <summary>
    /// The payload must be a Dictionary&lt;object, object&gt; with int values under windowid and
    /// talkid and a string under msg. All three are read before the window check, so any
    /// NpcTalkWindow_Show message without them throws here, even one meant for another window.
    /// </summary>
    private void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        int windowid = (int)dict["windowid"];
        int talkid = (int)dict["talkid"];
        string msg = (string)dict["msg"];
        if (windowid != (int)NpcTalkWindowList.JingLian)
            return;

        // Only messages for this window get this far; talk IDs other than the three below are
        // ignored.
        switch (talkid)
        {
            case (int)NpcTalkWindowTalking.ResultFrom_Cs:
                JLResult(msg);
                break;
            // Both reply kinds carry the same comma-separated target and stone data, so they share
            // one parser.
            case (int)NpcTalkWindowTalking.PreviewParam_Cs:
            case (int)NpcTalkWindowTalking.ComPosition_Cs:
                CreatPreViewItem(msg);
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// ClearAddItems at the end builds the first list and, when at least one item qualifies,
    /// selects it, which also builds the carousel and sends the first preview request.
    /// </summary>
    void Start()
    {
        _UIMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();
        mScrollBar.barSize = 0.09176f;
        mScrollBar.Karl_IsChange = true;
        SetHelpLabel();
        // The clip settings of this panel are reset by ReSetRightDragPanel after each rebuild.
        RightItemPanel = RightItemsTran.GetComponent<UIPanel>();
        ClearAddItems();
    }

    #region--界面上部两个按钮--
    /// <summary>
    /// Switches to tab 0. The sprite swap and colours only restyle the two buttons; the reset of
    /// RightPanelState before ClearAddItems is what changes which items and previews are listed.
    /// </summary>
    public void SQ_Click()
    {
        if (RightPanelState == 0)
            return;

        SQButtonBG.spriteName = "xuanzhong";
        SJButtonBG.spriteName = "weixuanzhong";
        SQButtonBG.MakePixelPerfect();
        SJButtonBG.MakePixelPerfect();
        SQButtonLabel.color = new Color(1, 1, 1);
        // Colour of the inactive tab label (RGB 160, 134, 112 over 255); the active one is white.
        SJButtonLabel.color = new Color(160 / 255.0f, 134 / 255.0f, 112 / 255.0f);
        RightPanelState = 0;
        ClearAddItems();
    }

    public void SJ_Click()
    {
        if (RightPanelState == 1)
            return;

        SQButtonBG.spriteName = "weixuanzhong";
        SJButtonBG.spriteName = "xuanzhong";
        SQButtonBG.MakePixelPerfect();
        SJButtonBG.MakePixelPerfect();
        SQButtonLabel.color = new Color(160 / 255.0f, 134 / 255.0f, 112 / 255.0f);
        SJButtonLabel.color = new Color(1, 1, 1);
        RightPanelState = 1;
        ClearAddItems();
    }
    #endregion

    #region--界面中部两个按钮--
    /// <summary>
    /// Slides to the card with the next higher index. To centre card CurShowIndex + 1 the container
    /// moves to x = -Distance * CurShowIndex; with CurShowIndex 2 that is -476, which brings card 3
    /// (at 476) to the centre. CurShowIndex itself only advances in MoveLeft when the tween ends.
    /// On the last card the carousel shakes instead.
    /// </summary>
    public void Left_Click()
    {
        if (isMoveing)
            return;

        if (CurShowIndex < AllmPreview.Count)
        {
            Vector3 mPos = new Vector3(-1 * Distance * CurShowIndex, 0, 0);
            isMoveing = true;
            // iTween calls MoveLeft by name on this GameObject when the slide finishes, which is
            // why that private method has no caller in this class.
            iTween.MoveTo(SQSJTran.gameObject, iTween.Hash("position", mPos, "islocal", true, "time", MoveTime, "EaseType", iTween.EaseType.linear, "oncomplete", "MoveLeft", "oncompletetarget", this.gameObject));
            // The card about to be centred grows to full size and every other card shrinks to
            // mScale over the same MoveTime, so scaling and sliding finish together.
            foreach (SQSJ mcs in AllmSQSJ)
            {
                if (mcs.mIndex == CurShowIndex + 1)
                {
                    mcs.ScaleUp(1f, MoveTime);
                }
                else
                {
                    mcs.ScaleDown(mScale, MoveTime);
                }
            }
        }
        else
        {
            iTween.ShakePosition(SQSJTran.gameObject, new Vector3(ShakeX, 0, 0), ShakeTime);
        }
    }

    /// <summary>
    /// Mirror of Left_Click toward lower indices: centring card CurShowIndex - 1 means x =
    /// -Distance * (CurShowIndex - 2); from card 3 the container moves to -238, centring card 2. On
    /// card 1 it shakes.
    /// </summary>
    public void Right_Click()
    {
        if (isMoveing)
            return;

        if (CurShowIndex > 1)
        {
            Vector3 mPos = new Vector3(-1 * Distance * (CurShowIndex - 2), 0, 0);
            isMoveing = true;
            iTween.MoveTo(SQSJTran.gameObject, iTween.Hash("position", mPos, "islocal", true, "time", MoveTime, "EaseType", iTween.EaseType.linear, "oncomplete", "MoveRight", "oncompletetarget", this.gameObject));
            foreach (SQSJ mcs in AllmSQSJ)
            {
                if (mcs.mIndex == CurShowIndex - 1)
                {
                    mcs.ScaleUp(1f, MoveTime);
                }
                else
                {
                    mcs.ScaleDown(mScale, MoveTime);
                }
            }
        }
        else
        {
            iTween.ShakePosition(SQSJTran.gameObject, new Vector3(ShakeX, 0, 0), ShakeTime);
        }
    }
    #endregion

    #region--界面左边三个选中的装备--
    /// <summary>
    /// Shows the tip for the source slot, preferring the live MainItem so its own stats appear, and
    /// falling back to a tip built from slot 0's type ID only. Nothing happens when both are
    /// missing.
    /// </summary>
    public void mItem_Click()
    {
        if (MainItem == null && SelectedItems[0] == null)
            return;

        if (MainItem == null)
            ItemTipPanel.Instance.Init(null, SelectedItems[0].TypeID, string.Empty, false, true, -1, false);
        else
            ItemTipPanel.Instance.Init(MainItem, 0, string.Empty, false, true, -1, false);
    }

    /// <summary>
    /// Same pattern for the target slot with PreViewItem; this call passes true in the fourth
    /// argument where the source and stone tips pass false.
    /// </summary>
    public void TargetItem_Click()
    {
        if (PreViewItem == null && SelectedItems[1] == null)
            return;

        if (PreViewItem == null)
            ItemTipPanel.Instance.Init(null, SelectedItems[1].TypeID, string.Empty, true, true, -1, false);
        else
            ItemTipPanel.Instance.Init(PreViewItem, 0, string.Empty, true, true, -1, false);
    }

    /// <summary>
    /// The stone slot has no item instance, so its tip is always built from the type ID alone.
    /// </summary>
    public void Stone_Click()
    {
        if (SelectedItems[2] == null)
            return;

        ItemTipPanel.Instance.Init(null, SelectedItems[2].TypeID, string.Empty, false, true, -1, false);
    }
    #endregion

    #region--最底下的精炼按钮和规则按钮--
    /// <summary>
    /// SendMsg(1) keeps the current card's type ID positive, unlike the negated ID sent for
    /// previews.
    /// </summary>
    public void JingLian_Click()
    {
        if (isMaxLevel)
            return;

        SendMsg(1);
    }
    
    /// <summary>
    /// The help text shown is whatever SetHelpLabel put into HelpDespLabel in Start.
    /// </summary>
    public void HelpOrBack_Click()
    {
        PubHelp.Instance.ShowHelp("精炼规则", HelpDespLabel.text, 102, "Default", 792, 412, 1.00f);
    }
    #endregion

    #region--升级详细介绍--
    /// <summary>
    /// Turns on the rise arrows by reading numbers back from the labels that SetBeforeParam and
    /// SetAfterParam wrote, so it must run after both. Type is the target's type % 100. Label text
    /// that does not parse, such as "-" or an empty string, counts as 0. Arrows are only switched
    /// on here; ClearRightLabels switches them off.
    /// </summary>
    private void SetArrows(int Type)
    {
        switch (Type)
        {
            // The defence layout compares the value in label 3 (with its "+ " prefix removed) and
            // the minimums in labels 6 and 10, matching the slots written by the default branch of
            // the parameter setters.
            default:
                int BeforeAc = 0;
                int BeforeMac = 0;
                int BeforeDc = 0;

                // Removing "+ " turns a label like "+ 120" into "120" so TryParse can read it.
                int.TryParse(BeforeParam[3].text.Replace("+ ", string.Empty), out BeforeAc);
                int.TryParse(BeforeParam[6].text, out BeforeMac);
                int.TryParse(BeforeParam[10].text, out BeforeDc);

                int AfterAc = 0;
                int AfterMac = 0;
                int AfterDc = 0;

                int.TryParse(AfterParam[3].text.Replace("+ ", string.Empty), out AfterAc);
                int.TryParse(AfterParam[6].text, out AfterMac);
                int.TryParse(AfterParam[10].text, out AfterDc);

                if (AfterAc > BeforeAc)
                    Arrows[0].SetActive(true);
                if (AfterMac > BeforeMac)
                    Arrows[1].SetActive(true);
                if (AfterDc > BeforeDc)
                    Arrows[2].SetActive(true);
                break;
            // The attack layout compares the minimum attack in label 2 and the prefixed values in
            // labels 7 and 11.
            case 2:
                int BeforeHp = 0;
                int BeforeActMac = 0;
                int BeforeMaxSc = 0;

                int.TryParse(BeforeParam[2].text, out BeforeHp);
                int.TryParse(BeforeParam[7].text.Replace("+ ", string.Empty), out BeforeActMac);
                int.TryParse(BeforeParam[11].text.Replace("+ ", string.Empty), out BeforeMaxSc);

                int AfterHp = 0;
                int AfterActMac = 0;
                int AfterMaxSc = 0;

                int.TryParse(AfterParam[2].text, out AfterHp);
                int.TryParse(AfterParam[7].text.Replace("+ ", string.Empty), out AfterActMac);
                int.TryParse(AfterParam[11].text.Replace("+ ", string.Empty), out AfterMaxSc);

                if (AfterHp > BeforeHp)
                    Arrows[0].SetActive(true);
                if (AfterActMac > BeforeActMac)
                    Arrows[1].SetActive(true);
                if (AfterMaxSc > BeforeMaxSc)
                    Arrows[2].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Fills the left column from MainItem's type definition and its shenqi entry, not from the
    /// item's own bonuses. Each missing piece (item, cached definition, shenqi entry, "type" key)
    /// makes it return quietly, leaving the labels as the preceding clear left them. Labels form
    /// three rows of four: name, value, middle, value, plus label 0 for the power value and label
    /// 13 for the description.
    /// </summary>
    private void SetBeforeParam()
    {
        if (MainItem == null || !Global.mInterClient.mItemDesp2.ContainsKey(MainItem.mTypeID))
            return;

        InterMsg.InterItemDef idef = Global.mInterClient.mItemDesp2[MainItem.mTypeID];
        if (!InterMsg.InterItemDef.shenqi.ContainsKey(MainItem.mTypeID))
            return;

        Dictionary<string, int> mdict = InterMsg.InterItemDef.shenqi[MainItem.mTypeID];

        if (!mdict.ContainsKey("type"))
            return;

        BeforeParam[0].text = "+" + idef.mComatEffectiveness.ToString();

        // type % 100 == 2 selects the attack layout and the hundreds band picks which attack pair
        // is shown. For example, type 102 gives 102 % 100 = 2 and falls in 100..199, so mMC and
        // mMCMax are used. Type 200 gives 0 and takes the default layout.
        switch (mdict["type"] % 100)
        {
            case 2:
                if (mdict["type"] >= 0 && mdict["type"] < 100)
                {
                    BeforeParam[1].text = "物攻";
                    BeforeParam[2].text = idef.mDC.ToString();
                    BeforeParam[4].text = idef.mDCMax.ToString();
                }
                else if (mdict["type"] > 99 && mdict["type"] < 200)
                {
                    BeforeParam[1].text = "魔攻";
                    BeforeParam[2].text = idef.mMC.ToString();
                    BeforeParam[4].text = idef.mMCMax.ToString();
                }
                else if (mdict["type"] > 199 && mdict["type"] < 300)
                {
                    BeforeParam[1].text = "道攻";
                    BeforeParam[2].text = idef.mSC.ToString();
                    BeforeParam[4].text = idef.mSCMax.ToString();
                }
                // In the attack layout row 1 reads min "-" max, while rows 2 and 3 put a single "+
                // "-prefixed value in the middle slot and blank the outer slots.
                BeforeParam[3].text = "-";
                BeforeParam[5].text = "精准";
                BeforeParam[6].text = BeforeParam[8].text = string.Empty;
                BeforeParam[7].text = "+ " + idef.mAccuracy.ToString();
                BeforeParam[9].text = "暴击";
                BeforeParam[10].text = BeforeParam[12].text = string.Empty;
                BeforeParam[11].text = "+ " + idef.mCritRate.ToString();
                break;
            default:
                // In the defence layout HP goes in the middle slot of row 1, and rows 2 and 3 show
                // min "-" max pairs.
                BeforeParam[1].text = "血量";
                BeforeParam[2].text = BeforeParam[4].text = string.Empty;
                BeforeParam[3].text = "+ " + idef.mMaxHp.ToString();
                BeforeParam[5].text = "物防";
                BeforeParam[6].text = idef.mAC.ToString();
                BeforeParam[7].text = "-";
                BeforeParam[8].text = idef.mACMax.ToString();
                BeforeParam[9].text = "魔防";
                BeforeParam[10].text = idef.mMAC.ToString();
                BeforeParam[11].text = "-";
                BeforeParam[12].text = idef.mMACMax.ToString();
                break;
        }

        // The header label is picked by which marker text the description contains, checked in
        // order. The markers and "<br>" are then removed from the displayed description.
        if (!string.IsNullOrEmpty(idef.mDesp2))
        {
            if (idef.mDesp2.Contains("神器属性"))
            {
                DespType[0].text = "神器特性 :";
            }
            else if (idef.mDesp2.Contains("神甲属性"))
            {
                DespType[0].text = "神甲特性 :";
            }
            BeforeParam[13].text = idef.mDesp2.Replace("<br>", string.Empty).Replace("[神器属性]", string.Empty).Replace("[神甲属性]", string.Empty);
        }
        else
        {
            DespType[0].text = BeforeParam[13].text = string.Empty;
        }
    }

    /// <summary>
    /// Same layout as SetBeforeParam, but for the target type and written to AfterParam and
    /// DespType[1]. The first guard passes once CreatLeftItem has created slot 1, which is its only
    /// caller in this class. The last step compares against the before labels, so the source item
    /// must already have been filled in.
    /// </summary>
    private void SetAfterParam(int TypeID, int Comat)
    {
        if ((PreViewItem == null && SelectedItems[1] == null) || !Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
            return;

        InterMsg.InterItemDef idef = Global.mInterClient.mItemDesp2[TypeID];
        if (!InterMsg.InterItemDef.shenqi.ContainsKey(TypeID))
            return;

        Dictionary<string, int> mdict = InterMsg.InterItemDef.shenqi[TypeID];

        if (!mdict.ContainsKey("type"))
            return;

        AfterParam[0].text = "+" + idef.mComatEffectiveness.ToString();

        switch (mdict["type"] % 100)
        {
            case 2:
                if (mdict["type"] >= 0 && mdict["type"] < 100)
                {
                    AfterParam[1].text = "物攻";
                    AfterParam[2].text = idef.mDC.ToString();
                    AfterParam[4].text = idef.mDCMax.ToString();
                }
                else if (mdict["type"] > 99 && mdict["type"] < 200)
                {
                    AfterParam[1].text = "魔攻";
                    AfterParam[2].text = idef.mMC.ToString();
                    AfterParam[4].text = idef.mMCMax.ToString();
                }
                else if (mdict["type"] > 199 && mdict["type"] < 300)
                {
                    AfterParam[1].text = "道攻";
                    AfterParam[2].text = idef.mSC.ToString();
                    AfterParam[4].text = idef.mSCMax.ToString();
                }
                AfterParam[3].text = "-";
                AfterParam[5].text = "精准";
                AfterParam[6].text = AfterParam[8].text = string.Empty;
                AfterParam[7].text = "+ " + idef.mAccuracy.ToString();
                AfterParam[9].text = "暴击";
                AfterParam[10].text = AfterParam[12].text = string.Empty;
                AfterParam[11].text = "+ " + idef.mCritRate.ToString();
                break;
            default:
                AfterParam[1].text = "血量";
                AfterParam[2].text = AfterParam[4].text = string.Empty;
                AfterParam[3].text = "+ " + idef.mMaxHp.ToString();
                AfterParam[5].text = "物防";
                AfterParam[6].text = idef.mAC.ToString();
                AfterParam[7].text = "-";
                AfterParam[8].text = idef.mACMax.ToString();
                AfterParam[9].text = "魔防";
                AfterParam[10].text = idef.mMAC.ToString();
                AfterParam[11].text = "-";
                AfterParam[12].text = idef.mMACMax.ToString();
                break;
        }

        if (!string.IsNullOrEmpty(idef.mDesp2))
        {
            if (idef.mDesp2.Contains("神器属性"))
            {
                DespType[1].text = "神器特性 :";
            }
            else if (idef.mDesp2.Contains("神甲属性"))
            {
                DespType[1].text = "神甲特性 :";
            }
            AfterParam[13].text = idef.mDesp2.Replace("<br>", string.Empty).Replace("[神器属性]", string.Empty).Replace("[神甲属性]", string.Empty);
        }
        else
        {
            DespType[1].text = AfterParam[13].text = string.Empty;
        }

        // Passing type % 100 makes SetArrows use the attack comparison only when the target's own
        // type value ends in 2.
        SetArrows(mdict["type"] % 100);
    }

    /// <summary>
    /// Builds PreViewItem as a copy of MainItem's per-item fields under the target type ID and the
    /// given power value, so its tip shows the upgraded item with the current bonuses. Without a
    /// MainItem it does nothing, and PreViewItem keeps whatever value it had.
    /// </summary>
    private void GetTargetItemDesp(int TypeID, int Comat)
    {
        if (MainItem == null)
            return;

        PreViewItem = new InterMsg.InterItem();
        PreViewItem.mTypeID = TypeID;
        PreViewItem.mLuck = MainItem.mLuck;
        PreViewItem.mDuraMax = MainItem.mDuraMax;
        PreViewItem.mDuration = MainItem.mDuration;
        PreViewItem.mItemFlags = MainItem.mItemFlags;
        PreViewItem.mAddAC = MainItem.mAddAC;
        PreViewItem.mAddMAC = MainItem.mAddMAC;
        PreViewItem.mAddDC = MainItem.mAddDC;
        PreViewItem.mAddMC = MainItem.mAddMC;
        PreViewItem.mAddSC = MainItem.mAddSC;
        PreViewItem.mProtect = MainItem.mProtect;
        PreViewItem.mAddHp = MainItem.mAddHp;
        PreViewItem.mAddMp = MainItem.mAddMp;
        PreViewItem.mUpgradeCount = MainItem.mUpgradeCount;
        PreViewItem.mStrongHp = MainItem.mStrongHp;
        PreViewItem.mStrongMp = MainItem.mStrongMp;
        PreViewItem.mStrongAc = MainItem.mStrongAc;
        PreViewItem.mStrongAcMax = MainItem.mStrongAcMax;
        PreViewItem.mStrongMac = MainItem.mStrongMac;
        PreViewItem.mStrongMacMax = MainItem.mStrongMacMax;
        PreViewItem.mStrongDc = MainItem.mStrongDc;
        PreViewItem.mStrongDcMax = MainItem.mStrongDcMax;
        PreViewItem.mStrongMc = MainItem.mStrongMc;
        PreViewItem.mStrongMcMax = MainItem.mStrongMcMax;
        PreViewItem.mStrongSc = MainItem.mStrongSc;
        PreViewItem.mStrongScMax = MainItem.mStrongScMax;

        // The crit rate comes from the target definition. The coroutine runs its first step at the
        // earliest on the next frame, because WaitForSeconds always yields, so mCritRate is filled
        // in after this method returns.
        StartCoroutine(GetCritRate(TypeID, 0));

        PreViewItem.mWashPrayAdd1 = MainItem.mWashPrayAdd1;
        PreViewItem.mWashPrayAdd2 = MainItem.mWashPrayAdd2;
        PreViewItem.mWashPrayAdd3 = MainItem.mWashPrayAdd3;
        PreViewItem.mWashPrayAdd4 = MainItem.mWashPrayAdd4;
        PreViewItem.mWashPrayflags1 = MainItem.mWashPrayflags1;
        PreViewItem.mWashPrayflags2 = MainItem.mWashPrayflags2;
        PreViewItem.mWashPrayflags3 = MainItem.mWashPrayflags3;
        PreViewItem.mWashPrayflags4 = MainItem.mWashPrayflags4;
        // The power value passed in, taken from the server reply or from the target definition,
        // replaces the source item's value.
        PreViewItem.mComat_effectiveness = Comat;
    }

    /// <summary>
    /// Fills PreViewItem.mCritRate from the target definition. When the definition is not cached
    /// yet it puts in MainItem's crit rate for now and checks again after 0.5 seconds, until the
    /// definition appears. It does not request the definition itself, and it stops once PreViewItem
    /// has been cleared.
    /// </summary>
    private IEnumerator GetCritRate(int TypeID, float wait = 0)
    {
        yield return new WaitForSeconds(wait);
        if (PreViewItem != null)
        {
            // Locks mItemDesp2 as the other readers of that dictionary in this class do.
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
                {
                    PreViewItem.mCritRate = Global.mInterClient.mItemDesp2[TypeID].mCritRate;
                }
                else
                {
                    if (MainItem != null)
                        PreViewItem.mCritRate = MainItem.mCritRate;
                    StartCoroutine(GetCritRate(TypeID, 0.5f));
                }
            }
        }
    }
    #endregion

    #region--接收数据以及返回精炼结果--
    /// <summary>
    /// Parses the text before the first '?' as comma-separated integers. Three fields are TypeID,
    /// StoneID and NeededStone, with Comat left at 0; four fields add Comat as the second value.
    /// For example "1201,60,7" gives TypeID 1201, StoneID 60 and NeededStone 7. Any other field
    /// count is ignored, and a field that does not parse becomes 0.
    /// </summary>
    private void CreatPreViewItem(object date)
    {
        string mstr = ((string)date).Split('?')[0];
        if (!mstr.Contains(","))
            return;

        int TypeID = 0,
            Comat = 0;
        switch (mstr.Split(',').Length)
        {
            case 3:
                int.TryParse(mstr.Split(',')[0], out TypeID);
                // StoneID and NeededStone are written straight into the fields, so they keep the
                // values of the last parsed reply.
                int.TryParse(mstr.Split(',')[1], out StoneID);
                int.TryParse(mstr.Split(',')[2], out NeededStone);
                break;
            case 4:
                int.TryParse(mstr.Split(',')[0], out TypeID);
                int.TryParse(mstr.Split(',')[1], out Comat);
                int.TryParse(mstr.Split(',')[2], out StoneID);
                int.TryParse(mstr.Split(',')[3], out NeededStone);
                break;
            default:
                return;
        }

        // The slots are built by a coroutine because the target and stone definitions may not be
        // cached yet.
        StartCoroutine(TransformItemTip(TypeID, Comat, StoneID, NeededStone, 0));
    }

    /// <summary>
    /// Waits until both the target and stone definitions are in mItemDesp2, asking the client for
    /// both and retrying every 0.5 seconds for as long as either is missing. Its StoneID and
    /// NeededStone parameters hide the fields of the same names.
    /// </summary>
    private IEnumerator TransformItemTip(int TypeID, int Comat, int StoneID, int NeededStone, float waitCount = 0)
    {
        yield return new WaitForSeconds(waitCount);
        lock (Global.mInterClient.mItemDesp2)
        {
            if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID) || !Global.mInterClient.mItemDesp2.ContainsKey(StoneID))
            {
                Global.mInterClient.GetItemDesp(TypeID, string.Empty);
                Global.mInterClient.GetItemDesp(StoneID, string.Empty);
                StartCoroutine(TransformItemTip(TypeID, Comat, StoneID, NeededStone, 0.5f));
            }
            else
            {
                // A reply without a power value (Comat 0) falls back to the value in the target's
                // definition.
                if (Comat == 0)
                    Comat = Global.mInterClient.mItemDesp2[TypeID].mComatEffectiveness;

                // Slot 1 receives the power value and slot 2 the required stone count through the
                // same Date parameter. Both definitions are known to be cached here, which
                // CreatLeftItem relies on.
                CreatLeftItem(1, TypeID, Comat);
                CreatLeftItem(2, StoneID, NeededStone);
            }
        }
    }

    /// <summary>
    /// Fills slot Index (1 for the target, 2 for the stone) and creates its widget at a fixed
    /// left-side position if the slot is empty. Date is the power value for slot 1 and the required
    /// count for slot 2. Pos is int.MaxValue, which also serves as the position SendMsg uses when
    /// there is no MainItem. The caller must make sure mItemDesp2 already holds TypeID, since it is
    /// indexed without a check further down.
    /// </summary>
    private void CreatLeftItem(int Index, int TypeID, int Date)
    {
        if (SelectedItems[Index] == null)
        {
            GameObject msi = Instantiate(LeftItemPrefab) as GameObject;
            msi.transform.parent = LeftItemsTran;
            msi.transform.localScale = Vector3.one;
            switch (Index)
            {
                case 1:
                    msi.transform.localPosition = new Vector3(-427, 12, 0);
                    break;
                case 2:
                    msi.transform.localPosition = new Vector3(-520, -184, 0);
                    break;
            }
            SelectedItems[Index] = msi.GetComponent<SevenDayItem>();
        }
        // init runs before TypeID and Pos are assigned, and the same order is used for slot 0 in
        // Item_Click.
        SelectedItems[Index].init(gameObject, int.MaxValue);
        SelectedItems[Index].TypeID = TypeID;
        SelectedItems[Index].Pos = int.MaxValue;
        if (SelectedItems[Index].ItemBG != null)
        {
            SelectedItems[Index].ItemBG.gameObject.SetActive(false);
        }
        if (SelectedItems[Index].UpGradeCount != null)
        {
            SelectedItems[Index].UpGradeCount.text = string.Empty;
        }
        if (SelectedItems[Index].Tips != null)
        {
            SelectedItems[Index].Tips.gameObject.SetActive(false);
        }
        // Shows "owned/needed" for the stone with NGUI colour markup, red when short. Owning 3 of
        // 7 gives "[ff0000]3[-]/7"; owning 9 of 7 keeps the white tag.
        if (SelectedItems[Index].Num != null && Index == 2)
        {
            int mNum = GetItemNum(TypeID);
            string mColor = "[ffffff]";
            if (mNum >= Date)
            {
                mColor = "[ffffff]";
            }
            else
            {
                mColor = "[ff0000]";
            }
            SelectedItems[Index].Num.text = mColor + mNum.ToString() + "[-]/" + Date.ToString();
        }
        Items.Add(SelectedItems[Index]);

        // Only the target slot rebuilds PreViewItem and the right-hand labels; the stone slot has
        // neither.
        if (Index == 1)
        {
            GetTargetItemDesp(TypeID, Date);
            SetAfterParam(TypeID, Date);
        }

        string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[TypeID].mIconID);
        SelectedItems[Index].OpenEffect = true;
        SelectedItems[Index].StartLoading = true;
        // Random.Range with int bounds excludes the upper bound, so the effect ID is 0 to 3.
        SelectedItems[Index].mEffectID = UnityEngine.Random.Range(0, 4);
        if (SelectedItems[Index].Name != null)
        {
            SelectedItems[Index].Name.text = Global.mInterClient.mItemDesp2[TypeID].mName;
            SelectedItems[Index].Name.gameObject.SetActive(false);
        }
        int Quality = Global.mInterClient.mItemDesp2[TypeID].mQuality;
        SelectedItems[Index].EffectColor = EquipUtil.GetEffectColor(Quality);
        // An empty colour string from EquipUtil turns the item effect off.
        if (SelectedItems[Index].EffectColor.Equals(string.Empty))
        {
            SelectedItems[Index].OpenEffect = false;
        }
        // Name colour by quality 1 to 5; any other quality gives white. The same mapping is
        // repeated for slot 0, the right list, the carousel names and RefreshItemDef.
        switch (Quality)
        {
            case 1:
                if (SelectedItems[Index].Name != null)
                {
                    SelectedItems[Index].Name.color = new Color(0 / 255.0f, 177 / 255.0f, 255 / 255.0f);
                }
                break;
            case 2:
                if (SelectedItems[Index].Name != null)
                {
                    SelectedItems[Index].Name.color = new Color(241 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                }
                break;
            case 3:
                if (SelectedItems[Index].Name != null)
                {
                    SelectedItems[Index].Name.color = new Color(255 / 255.0f, 250 / 255.0f, 0 / 255.0f);
                }
                break;
            case 4:
                if (SelectedItems[Index].Name != null)
                {
                    SelectedItems[Index].Name.color = new Color(255 / 255.0f, 132 / 255.0f, 0 / 255.0f);
                }
                break;
            case 5:
                if (SelectedItems[Index].Name != null)
                {
                    SelectedItems[Index].Name.color = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f);
                }
                break;
            default:
                if (SelectedItems[Index].Name != null)
                {
                    SelectedItems[Index].Name.color = Color.white;
                }
                break;
        }

        // The icon loads asynchronously, and LoadDone applies it to the texture captured in
        // LoadParam.
        string mPath = "data/i/" + IconID + ".png";
        LoadParam mLP = new LoadParam();
        mLP.IconID = IconID;
        mLP.ItemTex = SelectedItems[Index].ItemTex;
        Global.netload.LoadData(mPath, LoadDone, mLP);
    }

    /// <summary>
    /// Applies an icon loaded for CreatLeftItem. An icon already in ItemMat reuses the cached
    /// material and ignores the new bytes. Otherwise the bytes are turned into a texture and a new
    /// Item_Shader material, which is cached. Null bytes or a failed decode leave the widget
    /// unchanged and cache nothing, so a later load of that icon tries again.
    /// </summary>
    private void LoadDone(object retValue, object param)
    {
        LoadParam mLP = (LoadParam)param;

        if (ItemMat.ContainsKey(mLP.IconID))
        {
            mLP.ItemTex.material = ItemMat[mLP.IconID];
        }
        else
        {
            byte[] imgDatas = (byte[])retValue;
            if (null != imgDatas)
            {
                Texture2D texture = Global.byte2texture(imgDatas);
                if (null != texture)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = texture;
                    mLP.ItemTex.material = mat;
                    ItemMat[mLP.IconID] = mat;
                    texture = null;
                }
                imgDatas = null;
            }
        }
    }

    /// <summary>
    /// Only "1" before the first '?' triggers a full rebuild, which clears the left side and
    /// selects the first listed item again. "0" and any other value leave the panel as it is.
    /// </summary>
    private void JLResult(object msg)
    {
        switch (((string)msg).Split('?')[0])
        {
            case "0":
                break;
            case "1":
                ClearAddItems();
                break;
            default:
                break;
        }
    }
    #endregion

    #region--添加右侧重铸列表--
    /// <summary>
    /// Receives the clicked row's GameObject; ClearAddItems also calls it directly for the first
    /// row. Rows without a SevenDayItem are ignored.
    /// </summary>
    private void Item_Click(GameObject obj)
    {
        SevenDayItem mItem = obj.GetComponent<SevenDayItem>();
        if (mItem != null)
        {
            // The highlight moves to the clicked row's y before the same-item check, so clicking
            // the current item only re-shows the highlight.
            SelectedEffect.transform.parent = obj.transform.parent;
            SelectedEffect.transform.localPosition = new Vector3(SelectedEffect.transform.localPosition.x, obj.transform.localPosition.y, SelectedEffect.transform.localPosition.z);
            SelectedEffect.SetActive(true);
            // The same type at the same position is the item already shown, so nothing is cleared
            // and no new preview request is sent.
            if (MainItem != null && MainItem.mTypeID == mItem.TypeID && MainItem.mPosition == mItem.Pos)
            {
                return;
            }

            // Everything on the left, both label columns and the carousel are cleared before the
            // new item is built, so no widgets or arrows from the old selection remain.
            ClearLeftItems();
            ClearLeftLabels();
            ClearRightLabels();

            if (SelectedItems[0] == null)
            {
                GameObject msi = Instantiate(LeftItemPrefab) as GameObject;
                msi.transform.parent = LeftItemsTran;
                msi.transform.localScale = Vector3.one;
                msi.transform.localPosition = new Vector3(-852, 12, 0);
                SelectedItems[0] = msi.GetComponent<SevenDayItem>();
            }
            SelectedItems[0].TypeID = mItem.TypeID;
            SelectedItems[0].Pos = mItem.Pos;
            int mTypeID = mItem.TypeID;
            int mTemNum = mItem.Pos;
            // MainItem is set only when the row's position is in AllmItems. Otherwise it stays
            // null after the clear, and neither the before labels nor the carousel are built.
            foreach (int m in AllmItems)
            {
                if (m == mTemNum)
                {
                    // mItems is keyed by item position, the same key stored in AllmItems and in
                    // each row's Pos.
                    MainItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[m];
                    SetBeforeParam();
                    // CreatAllPreview ends by sending the preview request for the first card, and
                    // the reply later fills slots 1 and 2.
                    CreatAllPreview();
                    break;
                }
            }
            if (SelectedItems[0].ItemBG != null)
            {
                SelectedItems[0].ItemBG.gameObject.SetActive(false);
            }
            SelectedItems[0].init(gameObject, mTemNum);
            if (SelectedItems[0].UpGradeCount != null)
            {
                SelectedItems[0].UpGradeCount.text = string.Empty;
            }
            if (SelectedItems[0].Tips != null)
            {
                SelectedItems[0].Tips.gameObject.SetActive(false);
            }
            // hasDesp decides between filling the widget now and asking for the definition and
            // filling it later through UpdataInterDef.
            bool hasDesp = false;
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(mTypeID))
                {
                    hasDesp = true;
                    Items.Add(SelectedItems[0]);

                    string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mTypeID].mIconID);
                    SelectedItems[0].OpenEffect = true;
                    SelectedItems[0].StartLoading = true;
                    SelectedItems[0].mEffectID = UnityEngine.Random.Range(0, 4);
                    if (SelectedItems[0].Name != null)
                    {
                        SelectedItems[0].Name.text = Global.mInterClient.mItemDesp2[mTypeID].mName;
                        SelectedItems[0].Name.gameObject.SetActive(false);
                    }
                    int Quality = Global.mInterClient.mItemDesp2[mTypeID].mQuality;
                    SelectedItems[0].EffectColor = EquipUtil.GetEffectColor(Quality);
                    if (SelectedItems[0].EffectColor.Equals(string.Empty))
                    {
                        SelectedItems[0].OpenEffect = false;
                    }
                    switch (Quality)
                    {
                        case 1:
                            if (SelectedItems[0].Name != null)
                            {
                                SelectedItems[0].Name.color = new Color(0 / 255.0f, 177 / 255.0f, 255 / 255.0f);
                            }
                            break;
                        case 2:
                            if (SelectedItems[0].Name != null)
                            {
                                SelectedItems[0].Name.color = new Color(241 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                            }
                            break;
                        case 3:
                            if (SelectedItems[0].Name != null)
                            {
                                SelectedItems[0].Name.color = new Color(255 / 255.0f, 250 / 255.0f, 0 / 255.0f);
                            }
                            break;
                        case 4:
                            if (SelectedItems[0].Name != null)
                            {
                                SelectedItems[0].Name.color = new Color(255 / 255.0f, 132 / 255.0f, 0 / 255.0f);
                            }
                            break;
                        case 5:
                            if (SelectedItems[0].Name != null)
                            {
                                SelectedItems[0].Name.color = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f);
                            }
                            break;
                        default:
                            if (SelectedItems[0].Name != null)
                            {
                                SelectedItems[0].Name.color = Color.white;
                            }
                            break;
                    }

                    string mPath = "data/i/" + IconID + ".png";
                    // The icon ID string itself is the callback argument, since LoadDone2 always
                    // writes into slot 0.
                    Global.netload.LoadData(mPath, LoadDone2, IconID);
                }

                if (!hasDesp)
                {
                    // The definition is requested once here; the polling coroutine then waits for
                    // it without asking again.
                    Global.mInterClient.GetItemDesp(mTypeID, string.Empty);
                    Dictionary<string, object> mdict = new Dictionary<string, object>();
                    mdict.Add("typeid", SelectedItems[0].TypeID);
                    mdict.Add("pos", SelectedItems[0].Pos);
                    mdict.Add("mItem", SelectedItems[0]);
                    // Started by method name with one object argument, which matches
                    // UpdataInterDef's single object parameter.
                    StartCoroutine("UpdataInterDef", mdict);
                }
            }
        }
    }

    /// <summary>
    /// Applies slot 0's icon with the same cache rules as LoadDone. It writes to whichever widget
    /// is in SelectedItems[0] when the load finishes, not to a reference captured at request time.
    /// </summary>
    private void LoadDone2(object retValue, object param)
    {
        string IconID = (string)param;

        if (ItemMat.ContainsKey(IconID))
        {
            SelectedItems[0].ItemTex.material = ItemMat[IconID];
        }
        else
        {
            byte[] imgDatas = (byte[])retValue;
            if (null != imgDatas)
            {
                Texture2D texture = Global.byte2texture(imgDatas);
                if (null != texture)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = texture;
                    SelectedItems[0].ItemTex.material = mat;
                    ItemMat[IconID] = mat;
                    texture = null;
                }
                imgDatas = null;
            }
        }
    }
    #endregion

    #region--设置数据--
    /// <summary>
    /// Rebuilds the right list for the current tab. It destroys the old rows, keeping the child
    /// named "Selected", clears the left side, and collects positions whose items pass the tab's
    /// type test and have a cached definition with mCanFusion == 5. It then sorts them with PaiXu,
    /// creates a row per position, pads to five rows and selects the first row. Destroy runs at the
    /// end of the frame, so the old rows still exist while the new ones are added.
    /// </summary>
    private void ClearAddItems()
    {
        foreach (Transform child in RightItemsTran)
        {
            if (child.name != "Selected")
                Destroy(child.gameObject);
        }

        SelectedEffect.SetActive(false);
        ClearLeftItems();
        ClearLeftLabels();
        ClearRightLabels();
        AllmItems.Clear();
        // Locks are taken in the order mItems then mItemDesp2; GetItemNum takes only mItems, so
        // these two locks are never taken the other way round within this class.
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (object obj in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    InterMsg.InterItem mitem = (InterMsg.InterItem)obj;
                    // Any position below 49 passes: -3 and 48 are kept, 49 and above are left out.
                    if (mitem.mPosition < 0 || mitem.mPosition >= 0 && mitem.mPosition < 49)
                    {
                        switch (RightPanelState)
                        {
                            case 0:
                                // An item whose definition is not cached yet fails this test and
                                // is left out of this rebuild rather than waited for.
                                if (InterMsg.InterItemDef.IsfashionWeapon(mitem.mTypeID) && Global.mInterClient.mItemDesp2.ContainsKey(mitem.mTypeID) && Global.mInterClient.mItemDesp2[mitem.mTypeID].mCanFusion == 5)
                                    AllmItems.Add(mitem.mPosition);
                                break;
                            case 1:
                                if (InterMsg.InterItemDef.IsfashionCloth(mitem.mTypeID) && Global.mInterClient.mItemDesp2.ContainsKey(mitem.mTypeID) && Global.mInterClient.mItemDesp2[mitem.mTypeID].mCanFusion == 5)
                                    AllmItems.Add(mitem.mPosition);
                                break;
                        }
                    }
                }
            }
        }
        PaiXu();
        int i = 0;
        foreach (int mItem in AllmItems)
        {
            GameObject msi = Instantiate(RightItemPrefab) as GameObject;
            msi.transform.parent = RightItemsTran;
            msi.transform.localScale = Vector3.one;
            // Rows go downward 125 units apart: row i (from 0) sits at y = -125 * i, and
            // NoneEquipInstantiate continues the same spacing.
            msi.transform.localPosition = new Vector3(-20, -125 * i, 0);
            i++;
            SevenDayItem item = msi.GetComponent<SevenDayItem>();
            if (item != null)
            {
                item.init(gameObject, mItem);
                InterMsg.InterItem mitem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[mItem];
                // The upgrade count is shown only when it is above 0.
                if (mitem.mUpgradeCount > 0 && item.UpGradeCount != null)
                {
                    item.UpGradeCount.fontSize = 26;
                    item.UpGradeCount.text = "+" + mitem.mUpgradeCount.ToString();
                }
                if (item.Tips != null)
                {
                    // The row marker sprite depends on whether the position is 0 to 48 or
                    // negative, the same split PaiXu uses.
                    if (mitem.mPosition >= 0 && mitem.mPosition < 49)
                    {
                        item.Tips.spriteName = "beibao";
                    }
                    else
                    {
                        item.Tips.spriteName = "shenshang";
                    }
                    item.Tips.MakePixelPerfect();
                }

                bool hasDesp = false;
                lock (Global.mInterClient.mItemDesp2)
                {
                    if (Global.mInterClient.mItemDesp2.ContainsKey(mitem.mTypeID))
                    {
                        hasDesp = true;
                        item.TypeID = mitem.mTypeID;
                        item.Pos = mitem.mPosition;
                        Items.Add(item);

                        string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mitem.mTypeID].mIconID);
                        item.OpenEffect = true;
                        item.StartLoading = true;
                        item.mEffectID = UnityEngine.Random.Range(0, 4);
                        if (item.Name != null)
                        {
                            item.Name.text = Global.mInterClient.mItemDesp2[mitem.mTypeID].mName;
                            item.Name.gameObject.SetActive(true);
                        }
                        int Quality = Global.mInterClient.mItemDesp2[mitem.mTypeID].mQuality;
                        item.EffectColor = EquipUtil.GetEffectColor(Quality);
                        if (item.EffectColor.Equals(string.Empty))
                        {
                            item.OpenEffect = false;
                        }
                        switch (Quality)
                        {
                            case 1:
                                if (item.Name != null)
                                {
                                    item.Name.color = new Color(0 / 255.0f, 177 / 255.0f, 255 / 255.0f);
                                }
                                break;
                            case 2:
                                if (item.Name != null)
                                {
                                    item.Name.color = new Color(241 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                                }
                                break;
                            case 3:
                                if (item.Name != null)
                                {
                                    item.Name.color = new Color(255 / 255.0f, 250 / 255.0f, 0 / 255.0f);
                                }
                                break;
                            case 4:
                                if (item.Name != null)
                                {
                                    item.Name.color = new Color(255 / 255.0f, 132 / 255.0f, 0 / 255.0f);
                                }
                                break;
                            case 5:
                                if (item.Name != null)
                                {
                                    item.Name.color = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f);
                                }
                                break;
                            default:
                                if (item.Name != null)
                                {
                                    item.Name.color = Color.white;
                                }
                                break;
                        }

                        string mPath = "data/i/" + IconID + ".png";
                        LoadParam mLP = new LoadParam();
                        mLP.IconID = IconID;
                        mLP.ItemTex = item.ItemTex;
                        Global.netload.LoadData(mPath, LoadDone3, mLP);
                    }

                    // Rows without a cached definition keep their type and position in the
                    // dictionary passed to UpdataInterDef, and are filled in when the definition
                    // arrives.
                    if (!hasDesp)
                    {
                        Global.mInterClient.GetItemDesp(mitem.mTypeID, string.Empty);
                        Dictionary<string, object> mdict = new Dictionary<string, object>();
                        mdict.Add("typeid", mitem.mTypeID);
                        mdict.Add("pos", mitem.mPosition);
                        mdict.Add("mItem", item);
                        StartCoroutine("UpdataInterDef", mdict);
                    }
                }

                // i has already been incremented, so i == 1 means the first row: it is selected at
                // once, which sets MainItem and starts the preview request.
                if (i == 1)
                {
                    Item_Click(msi);
                }
            }
        }
        // i now counts the real rows, so blank rows are added only when fewer than five items
        // qualified.
        NoneEquipInstantiate(i);
        ReSetRightDragPanel();
        // With no rows, nothing called Item_Click, so CreatAllPreview runs here with MainItem
        // null. The level floor stays 1, every matching entry above level 1 becomes a card, and a
        // preview request goes out with position int.MaxValue.
        if (i == 0)
            CreatAllPreview();
    }

    /// <summary>
    /// Applies icons for the right list rows with the same cache and decode rules as LoadDone.
    /// </summary>
    private void LoadDone3(object retValue, object param)
    {
        LoadParam mLP = (LoadParam)param;

        if (ItemMat.ContainsKey(mLP.IconID))
        {
            mLP.ItemTex.material = ItemMat[mLP.IconID];
        }
        else
        {
            byte[] imgDatas = (byte[])retValue;
            if (null != imgDatas)
            {
                Texture2D texture = Global.byte2texture(imgDatas);
                if (null != texture)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = texture;
                    mLP.ItemTex.material = mat;
                    ItemMat[mLP.IconID] = mat;
                    texture = null;
                }
                imgDatas = null;
            }
        }
    }
    #endregion

    #region--右侧精炼预览--
    /// <summary>
    /// Rebuilds the carousel. The current level is read from MainItem's shenqi entry and defaults
    /// to 1. An entry is a candidate when its level is strictly higher and its type fits the tab
    /// and the character. Tab 0 needs type % 100 == 2; tab 1 needs type % 100 == 0 for MALE or 1
    /// for FEMALE. In both tabs the hundreds band must match the job: 0-99 WARRIOR, 100-199 WIZARD,
    /// 200-299 SAOR. This method does not destroy old cards; both of its callers run ClearLeftItems
    /// first.
    /// </summary>
    private void CreatAllPreview()
    {
        AllmPreview.Clear();
        AllmSQSJ.Clear();
        CurShowIndex = 1;
        int mLastTypeID = 1;
        if (MainItem != null && InterMsg.InterItemDef.shenqi.ContainsKey(MainItem.mTypeID))
        {
            Dictionary<string, int> mdict = InterMsg.InterItemDef.shenqi[MainItem.mTypeID];
            if (mdict.ContainsKey("level"))
            {
                mLastTypeID = mdict["level"];
            }
        }

        // Dictionary key order is not guaranteed, so the list is sorted by level after it is
        // filled.
        foreach (int mItem in InterMsg.InterItemDef.shenqi.Keys)
        {
            Dictionary<string, int> mdict = InterMsg.InterItemDef.shenqi[mItem];
            if (mdict.ContainsKey("type") && mdict.ContainsKey("level") && mdict["level"] > mLastTypeID)
            {
                switch (RightPanelState)
                {
                    case 0:
                        if (mdict["type"] % 100 == 2)
                        {
                            switch (Global.mInterClient.mMainCharacter.mJob)
                            {
                                case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.WARRIOR:
                                    // Example: a WIZARD on tab 0 with current level 2 gets an
                                    // entry of type 102 at level 3, since 102 % 100 = 2, 102 is in
                                    // 100..199, and 3 > 2.
                                    if (mdict["type"] >= 0 && mdict["type"] < 100)
                                        AllmPreview.Add(mItem);
                                    break;
                                case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.WIZARD:
                                    if (mdict["type"] > 99 && mdict["type"] < 200)
                                        AllmPreview.Add(mItem);
                                    break;
                                case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.SAOR:
                                    if (mdict["type"] > 199 && mdict["type"] < 300)
                                        AllmPreview.Add(mItem);
                                    break;
                            }
                        }
                        break;
                    case 1:
                        switch (Global.mInterClient.mMainCharacter.mGender)
                        {
                            case (int)InterMsg.InterCharacterInfo.CHARACTER_GENDERS.MALE:
                                if (mdict["type"] % 100 == 0)
                                {
                                    switch (Global.mInterClient.mMainCharacter.mJob)
                                    {
                                        case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.WARRIOR:
                                            if (mdict["type"] >= 0 && mdict["type"] < 100)
                                                AllmPreview.Add(mItem);
                                            break;
                                        case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.WIZARD:
                                            if (mdict["type"] > 99 && mdict["type"] < 200)
                                                AllmPreview.Add(mItem);
                                            break;
                                        case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.SAOR:
                                            if (mdict["type"] > 199 && mdict["type"] < 300)
                                                AllmPreview.Add(mItem);
                                            break;
                                    }
                                }
                                break;
                            case (int)InterMsg.InterCharacterInfo.CHARACTER_GENDERS.FEMALE:
                                if (mdict["type"] % 100 == 1)
                                {
                                    switch (Global.mInterClient.mMainCharacter.mJob)
                                    {
                                        case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.WARRIOR:
                                            if (mdict["type"] >= 0 && mdict["type"] < 100)
                                                AllmPreview.Add(mItem);
                                            break;
                                        case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.WIZARD:
                                            if (mdict["type"] > 99 && mdict["type"] < 200)
                                                AllmPreview.Add(mItem);
                                            break;
                                        case (int)InterMsg.InterCharacterInfo.CHARACTER_JOB.SAOR:
                                            if (mdict["type"] > 199 && mdict["type"] < 300)
                                                AllmPreview.Add(mItem);
                                            break;
                                    }
                                }
                                break;
                        }
                        break;
                }
            }
        }

        // The arrows depend only on the candidate count and CurShowIndex, both already final, so
        // they can be set before the cards exist.
        SetClickArrow();
        SQSJPaiXu();
        int i = 0;
        foreach (int mItem in AllmPreview)
        {
            GameObject msi = Instantiate(SQSJPrefab) as GameObject;
            msi.transform.parent = SQSJTran;
            msi.transform.localScale = Vector3.one;
            // i is incremented after the position is set, so the first card sits at x = 0 and gets
            // mIndex 1, matching the 1-based CurShowIndex.
            msi.transform.localPosition = new Vector3(Distance * i, 0, 0);
            i++;
            SQSJ SQSJItem = msi.GetComponent<SQSJ>();
            if (SQSJItem != null)
            {
                SQSJItem.mTarget = gameObject;
                SQSJItem.TypeID = mItem;
                SQSJItem.mIndex = i;
                AllmSQSJ.Add(SQSJItem);
                StartCoroutine(GetItemDef(SQSJItem, i, 0));
                // The first card starts centred: full scale, background shown and panel depth 99.
                // Every other card starts at 0.8 scale.
                if (i == 1)
                {
                    SQSJItem.mTexture.transform.localScale = Vector3.one;
                    SQSJItem.mBG.gameObject.SetActive(true);
                    SQSJItem.mBG.MakePixelPerfect();
                    SQSJItem.mPanel.depth = 99;
                }
                else
                {
                    SQSJItem.mTexture.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                }
            }
        }
        ReSetSQSJDragPanel();
        // With at least one candidate, SendMsg() asks for a preview of card 1 with its type ID
        // negated. With none, the refine button is blocked through isMaxLevel.
        if (AllmPreview.Count > 0)
        {
            isMaxLevel = false;
            SendMsg();
        }
        else
        {
            isMaxLevel = true;
        }
    }

    /// <summary>
    /// Fills one card once its definition is cached. Until then it asks for the definition again
    /// and retries every 0.5 seconds. It renames the card's GameObject to "TypeID_InnerID", sets
    /// the name colour by quality, and starts the image load. Name alpha is 1 for the first card
    /// and 0.7 for the others, set only here.
    /// </summary>
    private IEnumerator GetItemDef(SQSJ mItem, int index, float waitCount = 0)
    {
        yield return new WaitForSeconds(waitCount);
        if (mItem != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
                {
                    Global.mInterClient.GetItemDesp(mItem.TypeID, string.Empty);
                    StartCoroutine(GetItemDef(mItem, index, 0.5f));
                }
                else
                {
                    mItem.name = mItem.TypeID.ToString() + "_" + Global.mInterClient.mItemDesp2[mItem.TypeID].mInnerID.ToString();
                    if (mItem.mName != null)
                    {
                        mItem.mName.text = Global.mInterClient.mItemDesp2[mItem.TypeID].mName;
                        switch (Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality)
                        {
                            case 1:
                                mItem.mName.color = new Color(0 / 255.0f, 177 / 255.0f, 255 / 255.0f);
                                break;
                            case 2:
                                mItem.mName.color = new Color(241 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                                break;
                            case 3:
                                mItem.mName.color = new Color(255 / 255.0f, 250 / 255.0f, 0 / 255.0f);
                                break;
                            case 4:
                                mItem.mName.color = new Color(255 / 255.0f, 132 / 255.0f, 0 / 255.0f);
                                break;
                            case 5:
                                mItem.mName.color = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f);
                                break;
                            default:
                                mItem.mName.color = Color.white;
                                break;
                        }
                        if (index == 1)
                        {
                            mItem.mName.alpha = 1;
                        }
                        else
                        {
                            mItem.mName.alpha = 0.7f;
                        }
                    }
                    if (mItem.mTexture != null)
                    {
                        bool IsLocal = false;
                        bool IsCache = false;
                        string LocalUrl = Global.ASSERT_PATH.Replace("file://", string.Empty) + "sqsj/" + Global.mInterClient.mItemDesp2[mItem.TypeID].mInnerID.ToString() + ".png";
                        string CacheUrl = Global.APP_Path + "/cache/data/sqsj/" + Global.mInterClient.mItemDesp2[mItem.TypeID].mInnerID.ToString() + ".png";
                        if ((System.IO.File.Exists(LocalUrl)))
                        {
                            IsLocal = true;
                        }
                        if (System.IO.File.Exists(CacheUrl))
                        {
                            IsCache = true;
                        }
                        StartCoroutine(GetTexturn(mItem, IsLocal, IsCache));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the image source: the cache when the file is there, else the bundled file, else
    /// MAINURL. With both present the cache wins. A download error is only logged. An image fetched
    /// from MAINURL is written to the cache path, so the next lookup finds IsCache true.
    /// </summary>
    private IEnumerator GetTexturn(SQSJ mItem, bool IsLocal, bool IsCache)
    {
        string Path;
        if (!IsLocal && !IsCache)
            Path = InterSource.StaticData.MAINURL + "data/sqsj/" + Global.mInterClient.mItemDesp2[mItem.TypeID].mInnerID.ToString() + ".png";
        else if (IsCache)
            Path = "file://" + Global.APP_Path + "/cache/data/sqsj/" + Global.mInterClient.mItemDesp2[mItem.TypeID].mInnerID.ToString() + ".png";
        else
            Path = Global.ASSERT_PATH + "sqsj/" + Global.mInterClient.mItemDesp2[mItem.TypeID].mInnerID.ToString() + ".png";

        WWW getData = new WWW(Path);
        yield return getData;
        if (getData.error != null)
        {
            Debug.Log("WWWError: " + Path + "_Info: " + getData.error);
        }
        else
        {
            if (mItem != null)
            {
                mItem.mTexture.shader = Item_Shader;
                // The texture is applied only while the card still exists; the cache write below
                // does not depend on that.
                mItem.mTexture.mainTexture = Global.byte2texture(getData.bytes);
                mItem.SetTexture();
            }
            if (!IsLocal && !IsCache)
            {
                string NewCacheUrl = Global.APP_Path + "/cache/data/sqsj/" + Global.mInterClient.mItemDesp2[mItem.TypeID].mInnerID.ToString() + ".png";
                Global.WriteBytes(NewCacheUrl, getData.bytes);
            }
        }
    }

    /// <summary>
    /// Pads the right list to five rows with empty rows that have no click target and hide loading,
    /// click label and marker. With 2 real rows, 3 blanks are placed at y = -250, -375 and -500.
    /// Five or more real rows add none.
    /// </summary>
    private void NoneEquipInstantiate(int index)
    {
        if (index < 5)
        {
            int creatCount = 5 - index;
            float Y = -125 * index;
            for (int i = 0; i < creatCount; i++)
            {
                GameObject msi = Instantiate(RightItemPrefab) as GameObject;
                msi.transform.parent = RightItemsTran;
                msi.transform.localScale = Vector3.one;
                msi.transform.localPosition = new Vector3(-20, Y - 125 * i, 0);
                SevenDayItem item = msi.GetComponent<SevenDayItem>();
                if (item != null)
                {
                    item.init(null, int.MaxValue);
                    item.StartLoading = false;
                    item.Loading.SetActive(false);
                    if (item.DianJiLabel != null)
                    {
                        item.DianJiLabel.SetActive(false);
                    }
                    if (item.Tips != null)
                    {
                        item.Tips.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Orders AllmItems: positions 0 to 48 go to HasEquiped and all others, the negative ones after
    /// ClearAddItems' filter, go to NotEquiped. Each group is sorted by descending
    /// mComat_effectiveness, then NotEquiped is listed first. Positions [5, -2, 7] with power 100,
    /// 50 and 300 become [-2, 7, 5].
    /// </summary>
    private void PaiXu()
    {
        List<int> HasEquiped = new List<int>();
        List<int> NotEquiped = new List<int>();
        foreach (int i in AllmItems)
        {
            if (i >= 0 && i < 49)
            {
                HasEquiped.Add(i);
            }
            else
            {
                NotEquiped.Add(i);
            }
        }
        // For each i, every later entry with more power is swapped into slot i, so slot i ends up
        // holding the largest of the rest. j starts at i, and comparing an entry with itself never
        // swaps.
        for (int i = 0; i < HasEquiped.Count; i++)
        {
            for (int j = i; j < HasEquiped.Count; j++)
            {
                InterMsg.InterItem nItemI = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[HasEquiped[i]];
                InterMsg.InterItem nItemJ = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[HasEquiped[j]];
                if (nItemI.mComat_effectiveness < nItemJ.mComat_effectiveness)
                {
                    int temNum = HasEquiped[i];
                    HasEquiped[i] = HasEquiped[j];
                    HasEquiped[j] = temNum;
                }
            }
        }
        for (int i = 0; i < NotEquiped.Count; i++)
        {
            for (int j = i; j < NotEquiped.Count; j++)
            {
                InterMsg.InterItem nItemI = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[NotEquiped[i]];
                InterMsg.InterItem nItemJ = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[NotEquiped[j]];
                if (nItemI.mComat_effectiveness < nItemJ.mComat_effectiveness)
                {
                    int temNum = NotEquiped[i];
                    NotEquiped[i] = NotEquiped[j];
                    NotEquiped[j] = temNum;
                }
            }
        }
        AllmItems.Clear();
        foreach (int mI in NotEquiped)
        {
            AllmItems.Add(mI);
        }
        foreach (int mI in HasEquiped)
        {
            AllmItems.Add(mI);
        }
        HasEquiped.Clear();
        NotEquiped.Clear();
    }

    /// <summary>
    /// Sorts AllmPreview by ascending level with the same swap pattern, so card 1 is the nearest
    /// level above the current one. Every entry has a level here, because CreatAllPreview required
    /// one.
    /// </summary>
    private void SQSJPaiXu()
    {
        for (int i = 0; i < AllmPreview.Count; i++)
        {
            for (int j = i; j < AllmPreview.Count; j++)
            {
                if (InterMsg.InterItemDef.shenqi.ContainsKey(AllmPreview[i]) && InterMsg.InterItemDef.shenqi.ContainsKey(AllmPreview[j]))
                {
                    Dictionary<string, int> mdictI = InterMsg.InterItemDef.shenqi[AllmPreview[i]];
                    Dictionary<string, int> mdictJ = InterMsg.InterItemDef.shenqi[AllmPreview[j]];
                    if (mdictI.ContainsKey("level") && mdictJ.ContainsKey("level"))
                    {
                        if (mdictI["level"] > mdictJ["level"])
                        {
                            int temNum = AllmPreview[i];
                            AllmPreview[i] = AllmPreview[j];
                            AllmPreview[j] = temNum;
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region--数据整理--
    /// <summary>
    /// Adds mZipNum over all items of this type in positions 0 to 48; items at negative positions
    /// are not counted. Two stacks of 4 and 3 give 7.
    /// </summary>
    private int GetItemNum(int TypeID)
    {
        int mCurCount = 0;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int i = 0; i < 49; i++)
            {
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
                {
                    InterMsg.InterItem mTemItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[i];
                    if (mTemItem.mTypeID == TypeID)
                    {
                        mCurCount += mTemItem.mZipNum;
                    }
                }
            }
        }
        return mCurCount;
    }

    /// <summary>
    /// Puts the right list back at its top: container position, NGUI clip offset, clip region
    /// (centre x, y, width, height), softness, and scroll bar at 0.
    /// </summary>
    private void ReSetRightDragPanel()
    {
        RightItemsTran.localPosition = new Vector3(297, 126, 0);
        RightItemPanel.clipOffset = new Vector2(0, 16);
        RightItemPanel.baseClipRegion = new Vector4(127, -204, 366, 546);
        RightItemPanel.clipSoftness = new Vector2(11, 11);
        mScrollBar.value = 0;
    }

    /// <summary>
    /// Puts the carousel back at card 1: SQSJTran at the origin, so card 1 at x = 0 is in the
    /// middle of the 724-wide clip region.
    /// </summary>
    private void ReSetSQSJDragPanel()
    {
        SQSJPanel.transform.localPosition = new Vector3(-185, 143, 0);
        SQSJTran.localPosition = Vector3.zero;
        SQSJPanel.clipOffset = new Vector2(0, 0);
        SQSJPanel.baseClipRegion = new Vector4(0, 0, 724, 200);
    }

    /// <summary>
    /// Destroys the left slot widgets and the carousel cards, nulls every slot while keeping the
    /// list length, and drops MainItem and PreViewItem. The tween is stopped and isMoveing reset
    /// here because the completion callback is what normally clears that flag.
    /// </summary>
    private void ClearLeftItems()
    {
        foreach (Transform child in LeftItemsTran)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in SQSJTran)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < SelectedItems.Count; i++)
        {
            SelectedItems[i] = null;
        }
        MainItem = PreViewItem = null;
        iTween.Stop(SQSJTran.gameObject);
        isMoveing = false;
    }

    private void ClearLeftLabels()
    {
        foreach (UILabel msi in BeforeParam)
        {
            if (msi != null)
            {
                msi.text = string.Empty;
            }
        }
        // DespType[0] belongs to the before column and DespType[1] to the after column, so each is
        // cleared with its own labels.
        DespType[0].text = string.Empty;
    }

    /// <summary>
    /// Also hides every rise arrow, because SetArrows only switches arrows on.
    /// </summary>
    private void ClearRightLabels()
    {
        foreach (UILabel msi in AfterParam)
        {
            if (msi != null)
            {
                msi.text = string.Empty;
            }
        }
        DespType[1].text = string.Empty;

        foreach (GameObject go in Arrows)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sends the current card's type ID to the server together with MainItem's position, or
    /// int.MaxValue when there is none; every other slot argument is int.MaxValue. With Type 0
    /// (preview) the ID is negated: card type 1201 is sent as -1201. Any other Type sends it
    /// unchanged to refine. With no card at CurShowIndex, 0 is sent.
    /// </summary>
    private void SendMsg(int Type = 0)
    {
        int mPos = int.MaxValue;
        if (MainItem != null)
        {
            mPos = MainItem.mPosition;
        }
        int CurrentTypeID = 0;
        foreach (SQSJ mS in AllmSQSJ)
        {
            if (mS.mIndex == CurShowIndex)
            {
                CurrentTypeID = mS.TypeID;
                break;
            }
        }
        if (Type == 0)
            CurrentTypeID = -CurrentTypeID;
        Global.mInterClient.SuperEquipComposite(mPos, int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue, CurrentTypeID);
    }

    /// <summary>
    /// iTween completion callback for Left_Click: it frees the carousel, then advances the index,
    /// updates the arrows and asks for the preview of the newly centred card.
    /// </summary>
    private void MoveLeft()
    {
        isMoveing = false;
        if (CurShowIndex < AllmPreview.Count)
        {
            CurShowIndex += 1;
            SetClickArrow();
            SendMsg();
        }
    }

    /// <summary>
    /// Completion callback for Right_Click, stepping the index down in the same way.
    /// </summary>
    private void MoveRight()
    {
        isMoveing = false;
        if (CurShowIndex > 1)
        {
            CurShowIndex -= 1;
            SetClickArrow();
            SendMsg();
        }
    }

    /// <summary>
    /// LeftArrow stands for moving to higher indices, as Left_Click does. With three cards, index 1
    /// shows only LeftArrow, index 2 both and index 3 only RightArrow; with fewer than two cards
    /// neither is shown.
    /// </summary>
    private void SetClickArrow()
    {
        if (AllmPreview.Count < 2)
        {
            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
        }
        else if (CurShowIndex <= 1)
        {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(false);
        }
        else if (CurShowIndex >= AllmPreview.Count)
        {
            LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
        }
        else
        {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(true);
        }
    }

    private void SetHelpLabel()
    {
        HelpDespLabel.text =
  "1、于右侧列表中，选中待进阶的【神器】或【神甲】后，消耗相应数量的【神装碎片】，即可进阶获得高阶神装。";
    }
    #endregion

    #region--多线程处理--
    /// <summary>
    /// Waits 0.5 seconds, then tries to fill the widget described by param.
    /// </summary>
    private IEnumerator UpdataInterDef(object param)
    {
        yield return new WaitForSeconds(0.5f);
        RefreshItemDef(param);
    }

    /// <summary>
    /// Fills a right-list or slot-0 widget once its definition is cached, the same way the list
    /// builder does, except that the name label's active state is left as it is. Otherwise it
    /// queues itself again through UpdataInterDef without asking for the definition again.
    /// </summary>
    private void RefreshItemDef(object tmp)
    {
        Dictionary<string, object> mdict = (Dictionary<string, object>)tmp;
        int mTypeID = (int)mdict["typeid"];
        int mPos = (int)mdict["pos"];
        SevenDayItem mItem = (SevenDayItem)mdict["mItem"];
        bool hasDesp = false;
        lock (Global.mInterClient.mItemDesp2)
        {
            if (Global.mInterClient.mItemDesp2.ContainsKey(mTypeID))
            {
                hasDesp = true;
                mItem.TypeID = mTypeID;
                mItem.Pos = mPos;
                Items.Add(mItem);

                string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mTypeID].mIconID);
                mItem.OpenEffect = true;
                mItem.StartLoading = true;
                mItem.mEffectID = UnityEngine.Random.Range(0, 4);
                if (mItem.Name != null)
                {
                    mItem.Name.text = Global.mInterClient.mItemDesp2[mTypeID].mName;
                }
                int Quality = Global.mInterClient.mItemDesp2[mTypeID].mQuality;
                mItem.EffectColor = EquipUtil.GetEffectColor(Quality);
                if (mItem.EffectColor.Equals(string.Empty))
                {
                    mItem.OpenEffect = false;
                }
                switch (Quality)
                {
                    case 1:
                        if (mItem.Name != null)
                        {
                            mItem.Name.color = new Color(0 / 255.0f, 177 / 255.0f, 255 / 255.0f);
                        }
                        break;
                    case 2:
                        if (mItem.Name != null)
                        {
                            mItem.Name.color = new Color(241 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                        }
                        break;
                    case 3:
                        if (mItem.Name != null)
                        {
                            mItem.Name.color = new Color(255 / 255.0f, 250 / 255.0f, 0 / 255.0f);
                        }
                        break;
                    case 4:
                        if (mItem.Name != null)
                        {
                            mItem.Name.color = new Color(255 / 255.0f, 132 / 255.0f, 0 / 255.0f);
                        }
                        break;
                    case 5:
                        if (mItem.Name != null)
                        {
                            mItem.Name.color = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f);
                        }
                        break;
                    default:
                        if (mItem.Name != null)
                        {
                            mItem.Name.color = Color.white;
                        }
                        break;
                }

                string mPath = "data/i/" + IconID + ".png";
                LoadParam mLP = new LoadParam();
                mLP.IconID = IconID;
                mLP.ItemTex = mItem.ItemTex;
                Global.netload.LoadData(mPath, LoadDone5, mLP);
            }

            // A fresh dictionary with the same three values is queued for the next try.
            if (!hasDesp)
            {
                mdict = new Dictionary<string, object>();
                mdict.Add("typeid", mTypeID);
                mdict.Add("pos", mPos);
                mdict.Add("mItem", mItem);
                StartCoroutine("UpdataInterDef", mdict);
            }
        }
    }

    /// <summary>
    /// Applies icons for widgets filled late by RefreshItemDef, with the same cache and decode
    /// rules as LoadDone.
    /// </summary>
    private void LoadDone5(object retValue, object param)
    {
        LoadParam mLP = (LoadParam)param;

        if (ItemMat.ContainsKey(mLP.IconID))
        {
            mLP.ItemTex.material = ItemMat[mLP.IconID];
        }
        else
        {
            byte[] imgDatas = (byte[])retValue;
            if (null != imgDatas)
            {
                Texture2D texture = Global.byte2texture(imgDatas);
                if (null != texture)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = texture;
                    mLP.ItemTex.material = mat;
                    ItemMat[mLP.IconID] = mat;
                    texture = null;
                }
                imgDatas = null;
            }
        }
    }
    #endregion

    /// <summary>
    /// Forwards to Global.OpenCloseSound.
    /// </summary>
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
