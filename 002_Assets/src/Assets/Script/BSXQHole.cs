/*
 * Drives one gem-socket slot of the equipment inlay panel. Init reads the hole's type and required
 * level from the target, hides the contents while the level is not met, and tints the background
 * by hole type. It then looks up any gem already set in this hole from the character's gem data,
 * keyed by the target's bar ID. Icon and bonus text arrive asynchronously: GetDesp callbacks lead
 * to a network texture load and to a stat calculation from the equipped item. Init must run before
 * the click handlers, which rely on target, gemID and isAlreadyHas.
 */
using ZalvaNo;
using InterMsg;
using UnityEngine;

public class BSXQHole : MonoBehaviour
{
    public GameObject content;
    public UILabel labelNeedLevel;
    public UISprite ColorBG;
    public UITexture texture;
    /// <summary>
    /// 镶嵌物图片光效
    /// </summary>
    public UISprite Effect;
    public UISprite inlay;
    public GameObject Loading;
    public GameObject digoutBtn;
    public Shader shader;
    public XiangQian XiangQianPanel;
    public GameObject buff;
    public UILabel gemName;
    public UILabel gemNum;
    public UISprite arrow;
    [HideInInspector]
    public int gemID;
    [HideInInspector]
    public int type;

    /// <summary>
    /// Set by Init and cleared by InitEmpty; both click handlers return early with an alert while
    /// it is null.
    /// </summary>
    XQZhuangBei target;
    private int mHoleIndex;
    /// <summary>
    /// True when Init found a gem in this hole; InlayClick then does nothing, so an occupied hole
    /// never opens the gem popup.
    /// </summary>
    private bool isAlreadyHas;
   
    /// <summary>
    /// Indexed by hole type in Init; types outside 0 to 5 get white instead.
    /// </summary>
    public static readonly Color[] HoleTypeColors = { 
        new Color(241/255f, 0f, 1f),
        new Color(1f, 132f / 255, 0f),
        new Color(0f, 1f , 0f),
        new Color(1f, 0f, 0f),
        new Color(0, 177f/255, 1f),
        new Color(1f, 250f / 255, 0f)
    };

    public int HoleIndex
    {
        get { return mHoleIndex; }
    }

    /// <summary>
    /// The loading indicator hides as soon as any main texture is present, and the effect sprite is
    /// reapplied every frame while it is visible.
    /// </summary>
    void Update()
    {
        if (texture.mainTexture != null)
        {
            Loading.SetActive(false);
        }
        if (Effect.gameObject.activeSelf)
        {
            EquipUtil.AddItemEffect(Effect, XiangQianPanel.buildEffectSpriteName(gemID));
        }
    }

    public void InitEmpty()
    {
        gemName.text = string.Empty;
        gemNum.text = string.Empty;
        digoutBtn.SetActive(false);
        arrow.gameObject.SetActive(false);
        texture.gameObject.SetActive(false);
        target = null;
        ColorBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// Any reborn level above zero skips the level check. Example: level 30 with needLevel 40 gives
    /// false at reborn 0 and true at reborn 1.
    /// </summary>
    private bool CheckLevelEnough(int needLevel)
    {
        if (Global.mInterClient.mMainCharacter.mRebornLevel > 0)
        {
            return true;
        }
        else
        {
            return Global.mInterClient.mMainCharacter.mLevel >= needLevel;
        }
    }

    public void Init(XQZhuangBei target, int holeIndex)
    {
        this.target = target;
        this.mHoleIndex = holeIndex;

        // Reset before the lookup so a gem from a previously shown item does not carry over; the
        // empty branch below then sees 0 and clears the labels.
        this.gemID = 0;

        type = target.GetHoleType(holeIndex);
        int needLevel = target.GetHoleLevel(holeIndex);

        // The locked path returns before colour, gem and buttons are touched, so those keep
        // whatever state they had while content is hidden.
        if (!CheckLevelEnough(needLevel))
        {
            labelNeedLevel.text = "Lv." + needLevel;
            labelNeedLevel.gameObject.SetActive(true);
            content.SetActive(false);
            return;
        }
        else
        {
            labelNeedLevel.gameObject.SetActive(false);
            content.SetActive(true);
        }

        ColorBG.gameObject.SetActive(true);
        switch (type)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                if (HoleTypeColors.Length > type)
                {
                    ColorBG.color = HoleTypeColors[type];
                }
                else
                {
                    ColorBG.color = Color.white;
                }
                break;
            default:
				ColorBG.color = Color.white;
                break;
        }

        // This local shadows the field and is copied into it only when positive.
        int gemID = GetGemID(target, holeIndex);    		
        if (gemID > 0)
        {
            this.gemID = gemID;
            SetTexture(gemID);
            digoutBtn.SetActive(true);
            isAlreadyHas = true;
            InitAttributeAdd();
        }
        else
        {
            texture.gameObject.SetActive(false);
            isAlreadyHas = false;
            digoutBtn.SetActive(false);
            InitAttributeAdd();
        }
    }

    /// <summary>
    /// With no gem the labels clear at once; otherwise they are filled later in OnGetDesp once the
    /// gem definition arrives.
    /// </summary>
    private void InitAttributeAdd()
    {
        if (gemID == 0)
        {
            gemNum.text = string.Empty;
            gemName.text = string.Empty;
            arrow.gameObject.SetActive(false);
            return;
        }

        EquipUtil.GetDesp(gemID, OnGetDesp, null);
    }

    void OnGetDesp(InterItemDef gemDef, object param)
    {
        // Uses the item the character holds at the target's equipment position; with nothing there
        // the bonus shows "0". The gem label takes two characters starting at index 2 of the gem's
        // name.
        int position = target.GetEquipPosition();
        if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(position))
        {
            InterItem it = Global.mInterClient.mMainCharacter.mItems[position] as InterItem;
            InterItemDef itemDef = Global.mInterClient.mItemDesp2[it.mTypeID];
            gemNum.text = CaculateAttribute(it, itemDef, gemDef);
        }
        else
        {
            gemNum.text = "0";
        }
        gemNum.color = Color.green;
        gemName.text = gemDef.mName.Substring(2, 2) + ":";
        arrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// 镶嵌人物装备属性
    /// </summary>
    private string CaculateAttribute(InterItem it, InterItemDef itemDef, InterItemDef gemDef)
    {
        // Scale factor for the item's stats, e.g. mDurationMax 101 gives (101 - 1) / 1000 = 0.1.
        float buffData = (gemDef.mDurationMax - 1) / 1000f;
        switch (gemDef.SubType)
        {
            case 100:     // hp mp
                {
                    return CaculateHpMPGem(itemDef.mMaxHp, itemDef.mMaxMp, buffData);
                }
            case 101:       //ac
                {
                    return CaculateImpl(itemDef.mAC, itemDef.mACMax, buffData);
                }
            case 102:       //mac
                {
                    return CaculateImpl(itemDef.mMAC, itemDef.mMACMax, buffData);
                }
            case 103:       //dc
                {
                    return CaculateImpl(itemDef.mDC, itemDef.mDCMax, buffData);
                }
            case 104:       //mc
                {
                    return CaculateImpl(itemDef.mMC, itemDef.mMCMax, buffData);
                }
            case 105:       //sc
                {
                    return CaculateImpl(itemDef.mSC, itemDef.mSCMax, buffData);
                }
            default:        //数据错误时
                Debug.Log("宝石类型错误,typeID=" + gemID);
                return string.Empty;
        }
    }
    /// <summary>
    /// 计算身上装备附上宝石后状态值的具体情况
    /// </summary>
    /// <param name="baseDataDown">装备最小加成状态</param>
    /// <param name="baseDataUP">装备最大加成状态</param>
    /// <param name="buffData">增加倍数</param>
    private string CaculateImpl(int baseDataDown, int baseDataUP, float buffData)
    {
        // Each bound is scaled and truncated toward zero. Example: 25 and 40 at 0.1 give 2 and 4,
        // shown as "2-4"; 30 and 30 give "3".
        int ac = (int)(baseDataDown * buffData);
        int ac1 = (int)(baseDataUP * buffData);
        return ac == ac1 ? ac.ToString() : ac + "-" + ac1;
    }

    private string CaculateHpMPGem(int hp, int mp, float buffData)
    {
        // Example: hp 500 and mp 200 at 0.1 give "50/20".
        int hp1 = (int)(hp * buffData);
        int mp1 = (int)(mp * buffData);

        return hp1 + "/" + mp1;
    }

    /// <summary>
    /// Returns 0 when the character has no gem data for this bar ID; callers treat only values
    /// above 0 as a gem.
    /// </summary>
    private int GetGemID(XQZhuangBei target, int HoleIndex)
    {
        int barID = target.GetBarID();
        EquipGemInfo info;
        if (!Global.mInterClient.mMainCharacter.mEquipGemInfoDic.TryGetValue(barID, out info))        //不存在
        {
            return 0;
        }
        else
        {
           return info.GetGem(HoleIndex);
        }
    }

    public void SelectGem(int ItemTypeID)
    {
        // The field is set before SetTexture because SetTexture builds the effect sprite name from
        // the field, not from its parameter.
        gemID = ItemTypeID;
        Effect.spriteName = XiangQianPanel.buildEffectSpriteName(gemID);
        Effect.gameObject.SetActive(Effect.spriteName != string.Empty);
        SetTexture(ItemTypeID);
        InitAttributeAdd();
    }

    /// <summary>
    /// Effect visibility is set first, so it is updated even for gemTypeID 0, which clears the
    /// material and starts no load.
    /// </summary>
    private void SetTexture(int gemTypeID)
    {
        Effect.spriteName = XiangQianPanel.buildEffectSpriteName(gemID);
        bool value = !string.IsNullOrEmpty(Effect.spriteName);
        Effect.gameObject.SetActive(value);
        if (gemTypeID == 0)
        {
            texture.material = null;
            return;
        }
        EquipUtil.GetDesp(gemTypeID, OnGetDespCallBack, null);
    }

    void OnGetDespCallBack(InterItemDef itemDef, object param)
    {
        // The icon path comes from the converted icon ID; the loading indicator stays on until
        // LoadGemTextureDone finishes or Update sees a texture.
        string name = ToolsID2String.tran(itemDef.mIconID);
        string pMath = @"data/i/" + name + ".png";
        Loading.SetActive(true);
        Global.netload.LoadData(pMath, LoadGemTextureDone, null, false);
    }

    /// <summary>
    /// A null download or failed decode returns early, leaving the texture hidden and the loading
    /// indicator showing. Each successful load builds a new material from the slot's shader.
    /// </summary>
    void LoadGemTextureDone(object retValue, object param)
    {
        byte[] lbd = (byte[])retValue;
        if (lbd == null)
        {
            return;
        }
        Texture2D tex = Global.byte2texture(lbd);
        if (tex == null)
        {
            return;
        }
             
        Material m = new Material(shader);
        m.mainTexture = tex;
        texture.material = m;        
		texture.color = Color.white;
        tex = null;
        m = null;
        lbd = null;
        texture.gameObject.SetActive(true);
        Loading.SetActive(false);
    }

    public void InlayClick()
    {      
        if (target == null)
        {
            Global.Alert("当前无可镶嵌的装备");
            return;
        }
        if (isAlreadyHas)
        {
            return;
        }
        XiangQianPanel.OtherClick();
        // The slot's local position and the two side flags below are handed to the popup; holes 1
        // and 3 count as top, holes 2 and 3 as right.
        Vector3 pos = this.transform.localPosition;

        bool onTop = HoleIndex == 1 || HoleIndex == 3;
        bool onRight = HoleIndex == 2 || HoleIndex == 3;
        XiangQianPanel.ConfirmWindowCollider.SetActive(false);
        XiangQianPanel.gemsPopup.Init(this, pos.x, pos.y, onTop, onRight);
    }

    public void DigoutClick()
    {
        if (target == null)
        {
            Global.Alert("请先选择装备");
            return;
        }

        XiangQianPanel.OtherClick();
        // DigoutResult is registered as the button callback and the confirmation window is
        // attached to the panel's collider object.
        ConfirmWindowParam cwParam1;
        cwParam1 = new ConfirmWindowParam();
        cwParam1.text = "是否摘取宝石？";
        cwParam1.clickbutton = DigoutResult;
        cwParam1.attach = XiangQianPanel.ConfirmWindowCollider;
        MsgDispatch.SendMsg(32879, cwParam1, false);
    }

    public void DigoutResult(bool result)
    {
        // The sound plays for either answer; only a confirmed choice sends the removal request,
        // which receives HoleIndex plus one, so hole 0 is sent as 1.
        XiangQianPanel.PlaySound();
        if (result)
            Global.mInterClient.netReqDestroyStone(target.GetBarID(), HoleIndex + 1, int.MaxValue );
    }
}
