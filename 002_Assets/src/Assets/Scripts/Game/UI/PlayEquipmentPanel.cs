/*
 * Builds and maintains a character equipment panel from the main character's equipped items. While
 * it is enabled, it listens on the message dispatcher, and equipment-position messages rerun
 * loadEquip. loadEquip resets the slot buttons, walks the character's item table under a lock,
 * routes each item to a slot by its position and starts icon downloads through Global.netload. The
 * large weapon and clothing images are held back until the walk ends, so that special overlay
 * variants can take precedence over the plain item image. Downloads return through LoadDone
 * callbacks that turn the bytes into textures or shader materials. Update steps a timed wing
 * animation, and other handlers fill in the name, job, level and suit marks, open item tips with
 * action buttons, and switch between the equipment and MoShi subpanels.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using System;
using DG.Tweening;

/// <summary>
/// Unity calls OnEnable before Start on the first activation, so loadEquip runs before Start and
/// has to build the slot list itself through AddEquipButton.
/// </summary>
public class PlayEquipmentPanel : CustomBehavior
{
    public UILabel nameLbl;
    public UISprite Job;
    public UILabel Level;
    public UISprite suitMark1;
    public UISprite suitMark2;
    /// <summary>
    /// Page toggle state: 0 while m_obj_equipPanel is shown and 1 while m_obj_moShiPanel is shown.
    /// It starts at 0 and only OnEquipPanelButtonClick flips it.
    /// </summary>
    private int m_currentPage;
    public UIButton m_btn_panelSwitch;
    public GameObject m_obj_equipPanel;
    public GameObject m_obj_moShiPanel;

    /// <summary>
    /// Shared tip object that ShowPanel reparents under whichever slot button was clicked.
    /// </summary>
    public Transform mItemTip;
    /// <summary>
    /// Item whose tip buttons were built last; Itensify, Refine and ForgePray act on it.
    /// </summary>
    private InterMsg.InterItem mSelectItem;


    /// <summary>
    /// Each slot button gets its buttonPos set to the equipped item's position in loadEquip, and
    /// ShowPanel uses that value to find the item again.
    /// </summary>
    public AttributeButton LeftRing;
    public AttributeButton LeftBracelet;
    public AttributeButton RightRing;
    public AttributeButton RightBracelet;
    public AttributeButton MianJia;
    public AttributeButton JianJia;
    public AttributeButton HuXi;
    public AttributeButton ZuShi;
    public AttributeButton Medal;
    public AttributeButton Necklace;
    public AttributeButton Shoes;
    public AttributeButton Waistband;
    public AttributeButton Clothing;
    /// <summary>
    /// ClothingIcon and WeaponIcon are the small thumbnail slots; Clothing and Weapon hold the
    /// large body images drawn on the character.
    /// </summary>
    public AttributeButton ClothingIcon;
    public AttributeButton Weapon;
    public AttributeButton WeaponIcon;
    public AttributeButton HatIcon;
    public AttributeButton AnqiIcon;
    public AttributeButton XuefuIcon;
    public AttributeButton HunzhuIcon;
    public AttributeButton HuduIcon;
    /// <summary>
    /// Sprite whose frames drawWing swaps every mGap seconds while a wing item is equipped.
    /// </summary>
    public tk2dSprite Wing;

    /// <summary>
    /// Target texture for LoadWingTexture, filled through the shared LoadHuangChengEquip callback.
    /// </summary>
    public UITexture wingTexture;

    public UIEventTrigger m_moShiEquipHelp;

    public AttributeButton MoGuan;
    public AttributeButton MoJing;
    public AttributeButton MoYu;
    public AttributeButton MoJin;
    public AttributeButton MoLian;
    public AttributeButton MoGu;

    /// <summary>
    /// Slot buttons that loadEquip resets in bulk, 25 entries after AddEquipButton; the large
    /// Weapon and Clothing buttons are not in it, so loadEquip handles them separately.
    /// </summary>
    private readonly List<AttributeButton> EquipItem = new List<AttributeButton>();
    /// <summary>
    /// Default body textures cached by ShowNake when no clothing is worn.
    /// </summary>
    private Texture2D Clothing_Man;
    private Texture2D Clothing_Woman;

    /// <summary>
    /// Shader for the per-icon materials created in LoadDone4 and LoadDone5.
    /// </summary>
    public Shader Item_Shader;
    

    /// <summary>
    /// Callback state for LoadDone5. isCWHRole marks the large weapon or clothing image, which gets
    /// a mainTexture sized pixel-perfect instead of a shader material.
    /// </summary>
    private class LoadParam5
    {
        public UITexture texture;
        public bool isCWHRole;
    }

    /// <summary>
    /// Its EditorUpdate is called on each wing animation step in drawWing.
    /// </summary>
    public RenderQueueBySprite renderQueue;

    //按装备位置存放icon的texture
    private Dictionary<int, UITexture> ItemArr = new Dictionary<int, UITexture>();  
    /// <summary>
    /// Items that have a visible slot, searched by ShowPanel; cleared and refilled by every
    /// loadEquip.
    /// </summary>
    private List<InterMsg.InterItem> ItemItArr = new List<InterMsg.InterItem>();

    private bool ShowPanelOver2 = false;
    /// <summary>
    /// Only read for its count at the end of loadStat.
    /// </summary>
    private List<AttributeStatItem> statArr = new List<AttributeStatItem>();

    // 翅膀数据
    private InterSource.DisplayAnim WingAnim;
    /// <summary>
    /// Gate for drawWing; set only when loadEquip finds an item at position -62.
    /// </summary>
    private bool LoadWing = false;
    /// <summary>
    /// Set only when the equipped wing's icon ID differs from WingIconID, so a reload with the same
    /// wing keeps the running animation instead of reloading it.
    /// </summary>
    private bool ReLoadWing = false; //是否更换翅膀
    private int WingIconID = 0;
    /// <summary>
    /// Frame name for the next SetSprite, cycling 1, 2, 3, 0, 1, ... as the counter passes 3 and
    /// wraps to 0.
    /// </summary>
    private int WingmFrame = 1;
    /// <summary>
    /// Accumulated time that the wing animation has to catch up to.
    /// </summary>
    private float Sp_time = 0;
    /// <summary>
    /// Time at which the next wing frame is due; advanced by mGap per frame.
    /// </summary>
    private float mTick = 0f;
    /// <summary>
    /// Seconds per wing frame, roughly nine frames per second.
    /// </summary>
    private float mGap = 0.11f;

    /// <summary>
    /// Flags reset at the start of each loadEquip and used after the item walk to decide which body
    /// images to load.
    /// </summary>
    private bool isHasWeapon = false;
    private bool isHasClothing = false;
    private bool isHasShenQi = false;
    private bool isHasShenjia = false;
    private bool isHasHuangChengZhiRen = false;
    private int huangChengZhiRenInnerId = 0;

    /// <summary>
    /// Set from items at positions -100002 and -100004 with a nonzero type ID; they take precedence
    /// over all other weapon and clothing images.
    /// </summary>
    private bool hasHCHYWeapon = false;
    private bool hasHCHYCloth = false;
    private int HCHYWeaponId = 0;
    private int HCHYClothId = 0;

    //图片后缀
    private string ImageFormat = ".png";

    /// <summary>
    /// Item whose tip was opened by ShowPanel; Resurrection unequips by its position.
    /// </summary>
    private InterMsg.InterItem TargetItem;

    /// <summary>
    /// Pending large-image requests for the weapon (-4) and clothing (-6); null when no such item
    /// was found, which makes the TryLoadNormal methods do nothing.
    /// </summary>
    private TempLoadParam weaponParam = null;
    private TempLoadParam clothParam = null;

    private int shenqiTypeID = 0;
    /// <summary>
    /// When nonzero, LoadClothInnerProcess loads this type's image through StartAsyncLoadShenjia
    /// instead of the normal clothing image.
    /// </summary>
    private int shenjiaTypeID = 0;

    //女模型 武器坐标
    private readonly Dictionary<int, UnityEngine.Vector3> womenWeaponPosDic = new Dictionary<int, UnityEngine.Vector3>()
    {
        {100 , new Vector3(-327, -9, -4)},
        {101 , new Vector3(-327, -9, -4)},
        {102 , new Vector3(-327, -9, -4)}
    };
    //男模型 武器坐标
    private readonly Dictionary<int, UnityEngine.Vector3> manWeaponPosDic = new Dictionary<int, UnityEngine.Vector3>()
    {
        {100 , new Vector3(-327, -9, -4)},
        {101 , new Vector3(-327, -9, -4)},
        {102 , new Vector3(-327, -9, -4)}
    };

    /// <summary>
    /// Holds the URL and callback state for a deferred weapon or clothing load until the precedence
    /// checks have run.
    /// </summary>
    class TempLoadParam
    {
        public LoadParam5 lp5;
        public string url;
    }
    

    /// <summary>
    /// Subscribes the four handlers and reloads the equipment every time the panel becomes active,
    /// so the view matches the character state at that moment.
    /// </summary>
    void OnEnable()
    {
        MsgDispatch.AddListener(16134, RefreshPosition);
        MsgDispatch.AddListener(16137, UpdateAttribute);
        MsgDispatch.AddListener(16421, UpdateSuit);
        MsgDispatch.AddListener(32897, OnMouseEvent);

        loadEquip();
    }

    /// <summary>
    /// Removes the same four delegates that OnEnable added, keeping the subscriptions paired with
    /// the panel's active state.
    /// </summary>
    void OnDisable()
    {
        MsgDispatch.RemoveListener(16134, RefreshPosition);
        MsgDispatch.RemoveListener(16137, UpdateAttribute);
        MsgDispatch.RemoveListener(16421, UpdateSuit);
        MsgDispatch.RemoveListener(32897, OnMouseEvent);
    }

    // Use this for initialization
    void Start()
    {
        // The slot list must exist before the suit, attribute and stat updates run; loadEquip has
        // already filled the slots by this point.
        AddEquipButton();
        UpdateSuit();
        UpdateAttribute();
        loadStat();

        // The level-80 check runs once here, so a character who reaches level 80 while the panel
        // exists does not see the switch button until Start runs again.
        this.m_btn_panelSwitch.gameObject.SetActive(Global.mInterClient.mMainCharacter.mLevel >= 80);
        // Fixed placement of the large clothing and weapon images; AdjustWeaponPosition can move
        // the weapon later.
        this.Clothing.transform.localPosition = new Vector3(-200, -78, 0);
        this.Weapon.transform.localPosition = new Vector3(-290, -14, 0);
        this.m_btn_panelSwitch.onClick.Add(new EventDelegate(OnEquipPanelButtonClick));

        // Holding the help trigger shows the help popup and releasing it hides it again, through
        // OnMoShiHelpPress.
        this.m_moShiEquipHelp.onPress.Add(new EventDelegate(() => { this.OnMoShiHelpPress(true); }));
        this.m_moShiEquipHelp.onRelease.Add(new EventDelegate(() => { this.OnMoShiHelpPress(false); }));
    }

    void Update()
    {
        // Advances the wing animation each frame; drawWing returns at once when no wing is
        // equipped.
        drawWing();
    }

    /// <summary>
    /// Shows the MianJia, JianJia, HuXi and ZuShi slots only at level 80 or above; loadEquip still
    /// fills them when they are hidden.
    /// </summary>
    void SetFourEquipShow()
    {
        if(Global.mInterClient.mMainCharacter.mLevel >= 80)
        {
            this.MianJia.gameObject.SetActive(true);
            this.JianJia.gameObject.SetActive(true);
            this.HuXi.gameObject.SetActive(true);
            this.ZuShi.gameObject.SetActive(true);
        }
        else
        {
            this.MianJia.gameObject.SetActive(false);
            this.JianJia.gameObject.SetActive(false);
            this.HuXi.gameObject.SetActive(false);
            this.ZuShi.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The dispatcher argument is ignored. The suit state is read again from mSuitMark and drawn on
    /// the two marks.
    /// </summary>
    void UpdateSuit(object param = null)
    {
        SetFourEquipShow();

        suitMark1.gameObject.SetActive(true);
        suitMark2.gameObject.SetActive(true);
        int type, level, strikeLevel;
        // Splits the packed mSuitMark into a type, a level and a strike level; only type and level
        // are used here.
        Global.ParseSuit(Global.mInterClient.mMainCharacter.mSuitMark, out type, out level, out strikeLevel);
        // Types outside 0 to 3 match no case, so suitMark1 keeps whatever sprite and name it had
        // before.
        switch (type)
        {
            case 0:
                suitMark1.spriteName = "rank_icon_ba0";
                suitMark1.name = "000";
                break;
            case 1:
                suitMark1.spriteName = "rank_icon_ba";
                suitMark1.name = "100";
                break;
            case 2:
                suitMark1.spriteName = "rank_icon_sheng";
                suitMark1.name = "200";
                break;
            case 3:
                suitMark1.spriteName = "rank_icon_zai";
                suitMark1.name = "300";
                break;
        }

        // The level picks the sprite by suffix, so level 3 gives "rank_icon_shen3", and the level
        // is also written into the object name.
        suitMark2.spriteName = "rank_icon_shen" + level;
        suitMark2.name = level.ToString();
    }

    // 刷新装备位置
    private void RefreshPosition(object param)
    {
        // The message must carry a Dictionary<string, int> with a "position" key; any other
        // payload makes the lookup throw.
        Dictionary<string, int> jsq = param as Dictionary<string, int>;
        int type = jsq["position"];

        // Non-negative positions are ignored. -24 goes to UpdateMoxieshi, and every other negative
        // position triggers a full loadEquip.
        if (type >= 0)
        {
            return;
        }
        else if (type == -24)
        {
            UpdateMoxieshi();
        }
        else
        {
            loadEquip();
        }
    }

    public void StatClick(int id)
    {

    }

    // 显示装备方框
    public void ShowPanel(AttributeButton button)
    {
        // Linear search for the first shown item at the button's position; if none matches, no tip
        // opens.
        int position = button.buttonPos;
        foreach (InterMsg.InterItem item in ItemItArr)
        {
            if (item.mPosition == position)
            {
                TargetItem = item;
                // A new button map is built on every click, so buttons from an earlier item never
                // carry over.
                Dictionary<string, ItemTipButtonMsg.ClickCallBack> buttonParam = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
                SetItemTipPanelButton(buttonParam, item);
                // The buttons are set before Init runs for the item.
                ItemTipPanel.Instance.InitButton(buttonParam);
                ItemTipPanel.Instance.Init(item, 0, string.Empty, false, true, -1, false);
                // Parenting the tip to the clicked button with a zero local offset places it on
                // top of that slot.
                this.mItemTip.transform.parent = button.transform;
                this.mItemTip.transform.localPosition = Vector3.zero;
                this.mItemTip.gameObject.SetActive(true);
                ItemTipPanel.Instance.mTargetTip = this.mItemTip.gameObject;
                break;
            }
        }
    }

    // 设置物品提示按钮
    private void SetItemTipPanelButton(Dictionary<string, ItemTipButtonMsg.ClickCallBack> buttonParam, InterMsg.InterItem item)
    {
        // Saving the item here is what lets the strengthen, spirit and pray callbacks act on it
        // later.
        mSelectItem = item;
        // No unequip button is offered for positions -70, -72, -74, -76 and -16, which loadEquip
        // maps to the XuefuIcon, HuduIcon, AnqiIcon, HunzhuIcon and Medal slots.
        if (item.mPosition != -70 && item.mPosition != -72 && item.mPosition != -74
            && item.mPosition != -76 && item.mPosition != -16)
        {
            buttonParam.Add("ResurrectionButton", new ItemTipButtonMsg.ClickCallBack(Resurrection));
        }

        // The strengthen button only appears while upgrades remain; an item at 5 of 5 gets none.
        if (item.mUpgradeCount < item.mMaxUpgradeCount)
        {

            buttonParam.Add("ItensifyButton", new ItemTipButtonMsg.ClickCallBack(Itensify));
        }

        if (item.mSpiritLevel < item.mMaxSpiritLevel)
        {
            buttonParam.Add("RefineButton", new ItemTipButtonMsg.ClickCallBack(Refine));
        }

        // Items with a pray maximum of zero get no pray button.
        if (item.mMaxPrayCount > 0)
        {
            buttonParam.Add("PrayButton", new ItemTipButtonMsg.ClickCallBack(ForgePray));
        }
    }

    //读取身上的装备，并显示贴图
    void loadEquip()                        
    {
        // Clears every piece of state the precedence logic reads, so results from an earlier load
        // cannot leak into this one.
        weaponParam = null;
        clothParam = null;
        hasHCHYWeapon = false;
        hasHCHYCloth = false;
        isHasHuangChengZhiRen = false;

        //初始化部分值
        isHasWeapon = false;
        isHasClothing = false;
        LoadWing = false;
        string imgurl;                              //路径信息
        UITexture ui_tex = null;                    //Texture 相关信息
        AttributeButton ui_component = null;        //AttributeButton 相关信息
        ItemArr.Clear();                            //Icon信息～
        ItemItArr.Clear();                          //Item 信息

        // Rebuilt here because OnEnable can call this method before Start has run.
        AddEquipButton();
        foreach (var i in EquipItem)
        {
            // Returns each slot to an empty state before it is refilled; slots with no item stay
            // empty afterwards.
            i.ClearData();                          //清除数据
            i.HideTexture();                        //清除所有贴图
            i.buttonPos = 0;
            i.BuiTexture.mainTexture = null;
            i.StartLoading = false;
            if (i.Loading != null) i.Loading.SetActive(false);
            i.Init();
        }
        // Weapon is not in EquipItem, so its large image is hidden separately.
        Weapon.HideTexture();
        // The wing stays hidden unless the item walk finds a wing at -62.
        Wing.gameObject.SetActive(false);
        Clothing.gameObject.SetActive(true);

        //主体部分，加载身上的装备图标
        lock (Global.mInterClient.mMainCharacter.mItems)        
        {
            foreach (var element in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                InterMsg.InterItem item = (InterMsg.InterItem)element;

                bool v = false; //是否需要加载新的图
                bool isCWHEquip = false;    //是否角色形象装备(武器/衣服)
                switch (item.mPosition)
                {
                    // These overlay positions only record their inner ID for the later precedence
                    // step, and a type ID of 0 counts as empty. They are not added to ItemItArr,
                    // so they never open a tip.
                    case -100004:
                        if(item.mTypeID != 0)
                        {
                            this.hasHCHYCloth = true;
                            this.HCHYClothId = Global.mInterClient.mItemDesp2[item.mTypeID].mInnerID; 
                        }
                        break;
                    case -100002:
                        if (item.mTypeID != 0)
                        {
                            this.hasHCHYWeapon = true;
                            this.HCHYWeaponId = Global.mInterClient.mItemDesp2[item.mTypeID].mInnerID;
                        }
                        break;
                    case -100000:
                        if(item.mTypeID != 0)
                        {
                            this.isHasHuangChengZhiRen = true;
                            this.huangChengZhiRenInnerId = Global.mInterClient.mItemDesp2[item.mTypeID].mInnerID;
                        }
                        break;
                    // The wing animation is only reloaded when the icon ID changes; its slot entry
                    // is null because drawWing renders it as a sprite.
                    case -62:
                        LoadWing = true;
                        if (WingIconID != Global.mInterClient.mItemDesp2[item.mTypeID].mIconID)
                        {
                            ReLoadWing = true;
                            WingIconID = Global.mInterClient.mItemDesp2[item.mTypeID].mIconID;
                        }
                        Wing.gameObject.SetActive(true);
                        ItemItArr.Add(item);
                        ItemArr[item.mPosition] = null;
                        break;
                    // The weapon fills two targets: the large Weapon texture is ui_tex and the
                    // WeaponIcon thumbnail is ui_component. Both get the position, so clicking
                    // either one can open the tip.
                    case -4:
                        v = true;
                        ui_tex = Weapon.BuiTexture;
                        ui_component = WeaponIcon;
                        ui_component.buttonPos = item.mPosition;
                        isCWHEquip = true;
                        Weapon.buttonPos = item.mPosition;
                        isHasWeapon = true;
                        break;
                    // Same two-target handling as the weapon, for the clothing body image and the
                    // ClothingIcon thumbnail.
                    case -6:
                        v = true;
                        ui_tex = Clothing.BuiTexture;
                        ui_component = ClothingIcon;
                        ui_component.buttonPos = item.mPosition;
                        isCWHEquip = true;
                        Clothing.buttonPos = item.mPosition;
                        isHasClothing = true;
                        break;
                    case -8:
                        v = true;
                        ui_tex = HatIcon.BuiTexture;
                        ui_component = HatIcon;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -10:
                        v = true;
                        ui_tex = LeftRing.BuiTexture;
                        ui_component = LeftRing;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -11:
                        v = true;
                        ui_tex = RightRing.BuiTexture;
                        ui_component = RightRing;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -12:
                        v = true;
                        ui_tex = LeftBracelet.BuiTexture;
                        ui_component = LeftBracelet;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -13:
                        v = true;
                        ui_tex = RightBracelet.BuiTexture;
                        ui_component = RightBracelet;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -14:
                        v = true;
                        ui_tex = Necklace.BuiTexture;
                        ui_component = Necklace;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -16:
                        v = true;
                        ui_tex = this.Medal.BuiTexture;
                        ui_component = this.Medal;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -18:
                        v = true;
                        ui_tex = Waistband.BuiTexture;
                        ui_component = Waistband;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -20:
                        v = true;
                        ui_tex = Shoes.BuiTexture;
                        ui_component = Shoes;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -140:
                        v = true;
                        ui_tex = MianJia.BuiTexture;
                        ui_component = MianJia;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -142:
                        v = true;
                        ui_tex = JianJia.BuiTexture;
                        ui_component = JianJia;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -144:
                        v = true;
                        ui_tex = HuXi.BuiTexture;
                        ui_component = HuXi;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -146:
                        v = true;
                        ui_tex = ZuShi.BuiTexture;
                        ui_component = ZuShi;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -74:
                        v = true;
                        ui_tex = AnqiIcon.BuiTexture;
                        ui_component = AnqiIcon;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -70:
                        v = true;
                        ui_tex = XuefuIcon.BuiTexture;
                        ui_component = XuefuIcon;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -76:
                        v = true;
                        ui_tex = HunzhuIcon.BuiTexture;
                        ui_component = HunzhuIcon;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -72:
                        v = true;
                        ui_tex = HuduIcon.BuiTexture;
                        ui_component = HuduIcon;
                        ui_component.buttonPos = item.mPosition;
                        break;

                    case -160:
                        v = true;
                        ui_tex = this.MoGuan.BuiTexture;
                        ui_component = this.MoGuan;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -164:
                        v = true;
                        ui_tex = this.MoJing.BuiTexture;
                        ui_component = this.MoJing;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -168:
                        v = true;
                        ui_tex = this.MoYu.BuiTexture;
                        ui_component = this.MoYu;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -162:
                        v = true;
                        ui_tex = this.MoJin.BuiTexture;
                        ui_component = this.MoJin;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -166:
                        v = true;
                        ui_tex = this.MoLian.BuiTexture;
                        ui_component = this.MoLian;
                        ui_component.buttonPos = item.mPosition;
                        break;
                    case -170:
                        v = true;
                        ui_tex = this.MoGu.BuiTexture;
                        ui_component = this.MoGu;
                        ui_component.buttonPos = item.mPosition;
                        break;
                }

                //更新具体贴图需要动作
                if (v)
                {
                    lock (Global.mInterClient.mItemDesp2)
                    {
                        // The icon URL is built from the converted icon ID as "data/i/<id>.png".
                        String innerId = ToolsID2String.tran(Global.mInterClient.mItemDesp2[item.mTypeID].mIconID); //得到贴图
                        imgurl = "data/i/" + innerId + ImageFormat;                                   //路径
                        ui_component.StartLoading = true;
                    }
                    // The slot gets its item data now; the texture arrives later through a
                    // callback.
                    ui_component.SetItem(item);                                     //给Item里方框贴图

                    //设置武器、衣服缩略图
                    if (isCWHEquip)
                    {
                        UITexture ui_tex2 = null;
                        switch (item.mPosition)
                        {
                            case -4:
                                ui_tex2 = WeaponIcon.BuiTexture;
                                break;
                            case -6:
                                ui_tex2 = ClothingIcon.BuiTexture;
                                break;
                            case -8:
                                ui_tex2 = HatIcon.BuiTexture;
                                break;
                            default:
                                break;
                        }
                        if (ui_tex2 != null)
                        {
                            Global.netload.LoadData(imgurl, LoadDone4, ui_tex2, false);
                            ui_tex2.gameObject.SetActive(true);
                        }
                        imgurl = "data/in/" + Global.mInterClient.mItemDesp2[item.mTypeID].mInnerID + ".png";
                    }

                    //加载信息，获取装备贴图～
                    var lp5 = new LoadParam5();
                    lp5.isCWHRole = isCWHEquip;
                    lp5.texture = ui_tex;
                    // The weapon and clothing requests are only stored, because the overlay flags
                    // are not known until every item has been walked. If two items share a
                    // position, the later one replaces the earlier request.
                    if (item.mPosition == -4)   //武器、衣服延后加载
                    {
                        var param = new TempLoadParam();
                        param.lp5 = lp5;
                        param.url = imgurl;
                        this.weaponParam = param;
                    }
                    else if (item.mPosition == -6)
                    {
                        var param = new TempLoadParam();
                        param.lp5 = lp5;
                        param.url = imgurl;
                        this.clothParam = param;
                    }
                    else
                    {
                        // All other slots start their download at once, with LoadDone5 applying a
                        // shader material.
                        Global.netload.LoadData(imgurl, LoadDone5, lp5, false);
                    }

                    //显示贴图 及 更新信息
                    if (ui_tex != null)
                    {
                        ui_tex.gameObject.SetActive(true);
                    }
                    // Registers the item for ShowPanel and records the slot texture under its
                    // position.
                    ItemItArr.Add(item);
                    ItemArr[item.mPosition] = ui_tex;
                }
            }
        }
        
        // Runs after the loop so that every precedence flag has been set, whatever order the items
        // were stored in.
        LoadWeaponInnerProcess();
        LoadClothInnerProcess();
    }

    /// <summary>
    /// Sends the stored plain weapon request, if any, through LoadDone5.
    /// </summary>
    private void TryLoadNormalWeapon()
    {
        if(this.weaponParam == null)
        {
            return;
        }

        Global.netload.LoadData(this.weaponParam.url, LoadDone5, this.weaponParam.lp5, false);
    }

    private void TryLoadNormalCloth()
    {
        if (this.clothParam == null)
        {
            return;
        }
        Global.netload.LoadData(this.clothParam.url, LoadDone5, this.clothParam.lp5, false);
    }

    /// <summary>
    /// Weapon image precedence: the HCHY weapon first, then HuangChengZhiRen, then the plain weapon
    /// image.
    /// </summary>
    private void LoadWeaponInnerProcess()
    {
        if (this.hasHCHYWeapon)
        {
            this.TryLoadHCHYWeapon();
            return;
        }

        if (this.TryLoadHuangChengZhiRen())
        {
            return;
        }

        TryLoadNormalWeapon();
    }

    /// <summary>
    /// Clothing image precedence: the HCHY cloth first, then the shenjia type, then the plain
    /// clothing request followed by the default body check.
    /// </summary>
    private void LoadClothInnerProcess()
    {
        if (this.hasHCHYCloth)
        {
            this.TryLoadHCHYCloth();
            return;
        }

        if (this.shenjiaTypeID != 0)
        {
            this.StartAsyncLoadShenjia(this.shenjiaTypeID);
            return;
        }

        TryLoadNormalCloth();

        // ShowNake only draws the default body when neither isHasClothing nor isHasShenjia is set,
        // so the request queued just above is not overwritten.
        ShowNake();
    }
   
    void UpdateMoxieshi()
    {
    } 

    /// <summary>
    /// True if any item sits at position -84; TryLoadHuangChengZhiRen uses it as an alternative to
    /// a normal weapon.
    /// </summary>
    private bool CheckHasShenqi()
    {
        return this.CheckHasEquipImpl(-84);
    }

    /// <summary>
    /// Same position check for -86.
    /// </summary>
    private bool CheckHasShenjia()
    {
        return this.CheckHasEquipImpl(-86);
    }

    //查找某个位置是否有装备
    private bool CheckHasEquipImpl(int position)
    {
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (var element in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                InterMsg.InterItem item = (InterMsg.InterItem)element;
                if (item.mPosition == position)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Puts downloaded bytes into the large Weapon texture; a null download or a destroyed Weapon
    /// stops it before anything is assigned.
    /// </summary>
    private void LoadDone2(object retValue, object param)
    {
        byte[] web = (byte[])retValue;
        if (web == null)
        {
            return;
        }

        Texture2D uw = Global.byte2texture(web);
        if (Weapon == null)
        {
            return;
        }
        Weapon.BuiTexture.mainTexture = uw;
        Weapon.BuiTexture.MakePixelPerfect();  //像素对齐
        Weapon.BuiTexture.gameObject.SetActive(true);
    }

    /// <summary>
    /// Two-step load: EquipUtil.GetDesp provides the item definition, and its callback builds the
    /// image URL from the inner ID.
    /// </summary>
    private void StartAsyncLoadShenjia(int typeID)
    {
        EquipUtil.GetDesp(typeID, this.GetShenJiaDespCallBack, null);
    }

    /// <summary>
    /// The URL follows the same "data/in/&lt;innerID&gt;.png" pattern as the other body images, and
    /// the result goes to LoadDone3.
    /// </summary>
    private void GetShenJiaDespCallBack(InterMsg.InterItemDef itemDef, object param)
    {
        string innerID = itemDef.mInnerID.ToString();
        string imgurl = "data/in/" + innerID + ".png";
        Global.netload.LoadData(imgurl, LoadDone3, null, false);
    }

    /// <summary>
    /// Puts the downloaded shenjia image into the large Clothing texture, sized pixel-perfect.
    /// </summary>
    private void LoadDone3(object retValue, object param)
    {
        byte[] web = (byte[])retValue;
        if (web == null)
        {
            return;
        }

        Texture2D uw = Global.byte2texture(web);
        if (Clothing == null)
        {
            return;
        }

        Clothing.BuiTexture.mainTexture = uw;
        Clothing.BuiTexture.MakePixelPerfect();
        Clothing.BuiTexture.gameObject.SetActive(true);
    }

    /// <summary>
    /// Gender 201 selects the "CommonTex/nv" texture and any other value selects "CommonTex/nan";
    /// both come from text assets through Global.TextAssetToTexture.
    /// </summary>
    private void ShowNake()
    {
        if (!isHasClothing && !isHasShenjia)
        {
            if (DisplayMap.mTarget.mGender == 201)
            {
                Clothing_Woman = Global.TextAssetToTexture("CommonTex/nv") as Texture2D;
                this.Clothing.BuiTexture.mainTexture = Clothing_Woman;
            }
            else
            {
                Clothing_Man = Global.TextAssetToTexture("CommonTex/nan") as Texture2D;
                this.Clothing.BuiTexture.mainTexture = Clothing_Man;
            }
            Clothing.BuiTexture.MakePixelPerfect();
            Clothing.BuiTexture.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes isHasShenQi as a side effect. It loads the overlay when a weapon or a -84 item is
    /// present together with the -100000 item, and returns true so the plain weapon request is
    /// skipped.
    /// </summary>
    private bool TryLoadHuangChengZhiRen()
    {
        isHasShenQi = CheckHasShenqi();
        if ((isHasWeapon || isHasShenQi) && isHasHuangChengZhiRen)
        {
            string imgurl = "data/in/" + huangChengZhiRenInnerId + ".png";
            Global.netload.LoadData(imgurl, LoadHuangChengEquip, Weapon.BuiTexture, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the HCHY weapon image straight into the large weapon texture through the shared
    /// callback.
    /// </summary>
    private void TryLoadHCHYWeapon()
    {
        string imgurl = "data/in/" + HCHYWeaponId + ".png";
        Global.netload.LoadData(imgurl, LoadHuangChengEquip, Weapon.BuiTexture, false);
    }

    /// <summary>
    /// Loads the HCHY cloth image straight into the large clothing texture through the shared
    /// callback.
    /// </summary>
    private void TryLoadHCHYCloth()
    {
        string imgurl = "data/in/" + HCHYClothId + ".png";
        Global.netload.LoadData(imgurl, LoadHuangChengEquip, Clothing.BuiTexture, false);
    }

    /// <summary>
    /// Shared callback whose param is the target UITexture. A null download or a failed conversion
    /// leaves the target untouched.
    /// </summary>
    private void LoadHuangChengEquip(object retValue, object param)
    {
        UITexture target = (UITexture)param;
        byte[] web = (byte[])retValue;
        if (web == null)
        {
            return;
        }

        Texture2D uw = Global.byte2texture(web);
        if (uw == null)
        {
            return;
        }
        target.mainTexture = uw;
        target.MakePixelPerfect();
        target.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same inner-ID URL pattern, sent to wingTexture through the shared callback.
    /// </summary>
    private void LoadWingTexture(int innerID)
    {
        string imgurl = "data/in/" + innerID + ".png";
        Global.netload.LoadData(imgurl, LoadHuangChengEquip, this.wingTexture, false);
    }

    /// <summary>
    /// Thumbnail callback that wraps the image in a new material using Item_Shader instead of
    /// setting mainTexture.
    /// </summary>
    private void LoadDone4(object retValue, object param)
    {
        byte[] web = (byte[])retValue;
        UITexture ui_comp = (UITexture)param;
        if (web == null) return;
        Texture2D uw = Global.byte2texture(web);
        if (uw == null) return;
        Material material = new Material(Item_Shader);
        material.mainTexture = uw;
        ui_comp.material = material;
    }

    /// <summary>
    /// Removes every occurrence of str, so ("a-b-c", "-") returns "abc".
    /// </summary>
    private string ReplaceChar(string msg, string str)
    {
        msg = msg.Replace(str, string.Empty);
        return msg;
    }

    /// <summary>
    /// The texture is checked first, then the bytes, then the conversion; any failure returns
    /// quietly.
    /// </summary>
    private void LoadDone5(object retValue, object param)
    {
        byte[] web = (byte[])retValue;
        LoadParam5 lp5 = (LoadParam5)param;
        if (lp5.texture == null) return;
        if (web == null) return;
        Texture2D uw = Global.byte2texture(web);
        if (uw == null) return;

        // Body images are set as mainTexture and resized pixel-perfect so the character art keeps
        // its own size; icons get a per-load material instead.
        if (lp5.isCWHRole)
        {
            lp5.texture.mainTexture = uw;
        }
        else
        {
            Material material = new Material(Item_Shader);
            material.mainTexture = uw;
            lp5.texture.material = material;
        }
        if (lp5.isCWHRole) lp5.texture.MakePixelPerfect();
    }

    // 更新名字、职业、等级
    void UpdateAttribute(object param = null)
    {
        // Matches the dispatcher's one-argument signature and forwards to _UpdateAttribute.
        _UpdateAttribute();
    }

    /// <summary>
    /// Each condition that holds calls CreateStat with an icon name and an ID.
    /// </summary>
    void loadStat()
    {
        if (Global.mInterClient.mMainCharacter.yuanshenlevel > 0)
        {
            CreateStat("yuanshenb", 1);
        }

        if (VIP.VIPTIME > 0)
        {
            CreateStat("huangguan", 2);
        }

        if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)
        {
            CreateStat("maozi", 3);
        }

        // Money bands: 100,000 to 999,999 gives yuanbao3, 1,000,000 to 9,999,999 gives yuanbao2,
        // and 10,000,000 or more gives yuanbao1; anything below 100,000 adds nothing.
        if (Global.mInterClient.mMainCharacter.mGameMoney >= 100000 && Global.mInterClient.mMainCharacter.mGameMoney < 1000000)
        {
            CreateStat("yuanbao3", 4);
        }
        else if (Global.mInterClient.mMainCharacter.mGameMoney >= 1000000 && Global.mInterClient.mMainCharacter.mGameMoney < 10000000)
        {
            CreateStat("yuanbao2", 5);
        }
        else if (Global.mInterClient.mMainCharacter.mGameMoney >= 10000000)
        {
            CreateStat("yuanbao1", 6);
        }

        int stone = Global.mInterClient.mMainCharacter.mGemStone;
        // Values 5 to 10 look up their ID in AttributeUtil.starLevelDictionary, so a stone value
        // of 7 uses key 7 and the name "7".
        if (stone >= 5 && stone <= 10)
        {
            string idStr = stone.ToString();
            int id = AttributeUtil.starLevelDictionary[stone];
            CreateStat(idStr, id);
        }

        // Effect key to stat ID; key 4 is absent, so it never produces a stat.
        Dictionary<int, int> equipWingDic = new Dictionary<int, int>
        {
            { 1, 50103 },
            { 2, 50104 },
            { 3, 50105 },
            { 5, 50107 },
            { 6, 50108 },
            { 7, 50109 },
            { 8, 50110 },
            { 9, 50111 },
        };
        AttributeUtil util = new AttributeUtil();
        // The effect flags are turned into a base-2 string, so 5 becomes "101", and hasRingEffect
        // checks that string for each key.
        string effectString = Convert.ToString((Global.mInterClient.mMainCharacter.mEquipEffect), 2);
        foreach (var pair in equipWingDic) 
        {
            if (util.hasRingEffect(effectString, pair.Key))
            {
                CreateStat(pair.Value.ToString(), pair.Value);
            }
        }

        // A stat is added once mUpgradeCount reaches 6 or more.
        if (Global.mInterClient.mMainCharacter.mUpgradeCount >= 6)
        {
            CreateStat("qianghua", 100);
        }

        int num = statArr.Count;
    }

    void CreateStat(String str, int id)
    {
    }

    // 绘制翅膀的特效
    void drawWing()
    {
        if (LoadWing == false)
        {
            return;
        }

        // Dividing by timeScale cancels game-time scaling, so the animation runs in real time.
        Sp_time += Time.deltaTime / Time.timeScale;
        // Example: with Sp_time at 0.25 and mTick at 0, the loop runs at mTick 0, 0.11 and 0.22,
        // draws three frames and leaves mTick at 0.33.
        while (mTick < Sp_time)
        {
            if (ReLoadWing)	// 刷新新的
            {
                // The animation is loaded as "in/<iconID>", and the flag is cleared so the load
                // happens once per wing change.
                string anim_name = "in/" + WingIconID;
                ReLoadWing = false;
                WingAnim = DisplayMap.mAnimLoader.LoadAnim(anim_name, false, false);

                // 适配各翅膀的缩放与位置
                switch (WingIconID)
                {
                    case 310001:
                        this.Wing.transform.localScale = new Vector3(100, 100, 1);
                        this.Wing.transform.localPosition = new Vector3(-202, 0, 0);
                        break;
                    case 310002:
                        this.Wing.transform.localScale = new Vector3(100, 100, 1);
                        this.Wing.transform.localPosition = new Vector3(-208, 12, 0);
                        break;
                    case 310003:
                        this.Wing.transform.localScale = new Vector3(90, 90, 1);
                        this.Wing.transform.localPosition = new Vector3(-200, -17, 0);
                        break;
                    case 310004:
                        this.Wing.transform.localScale = new Vector3(100, 100, 1);
                        this.Wing.transform.localPosition = new Vector3(-200, 16, 0);
                        break;
                    case 310005:
                        this.Wing.transform.localScale = new Vector3(100, 100, 1);
                        this.Wing.transform.localPosition = new Vector3(-200, 16, 0);
                        break;
                    case 310006:
                        this.Wing.transform.localScale = new Vector3(100, 100, 1);
                        this.Wing.transform.localPosition = new Vector3(-205, -7, 0);
                        break;
                    case 310007:
                        this.Wing.transform.localScale = new Vector3(120, 120, 1);
                        this.Wing.transform.localPosition = new Vector3(-200, 16, 0);
                        break;
                    case 310008:
                        this.Wing.transform.localScale = new Vector3(110, 110, 1);
                        this.Wing.transform.localPosition = new Vector3(-186, -23, 0);
                        break;
                    case 310009:
                        this.Wing.transform.localScale = new Vector3(110, 110, 1);
                        this.Wing.transform.localPosition = new Vector3(-224, -30, 0);
                        break;
                    case 310010:
                        this.Wing.transform.localScale = new Vector3(130, 130, 1);
                        this.Wing.transform.localPosition = new Vector3(-188, -8, 0);
                        break;
                    default:
                        this.Wing.transform.localScale = new Vector3(120, 120, 1);
                        this.Wing.transform.localPosition = new Vector3(-201, -6, 0);
                        break;
                }
            }

            if (WingAnim != null)
            {
                // The loaded animation provides a sprite collection, and frames are picked from it
                // by their numeric names.
                tk2dSpriteCollectionData ctrl = WingAnim.GetGameObject();
                tk2dSprite spr = this.Wing.GetComponent<tk2dSprite>();
                renderQueue.EditorUpdate();
                if (ctrl != null)
                {
                    spr.SetSprite(ctrl, WingmFrame.ToString());
                    WingmFrame++;
                    if (WingmFrame > 3)
                    {
                        WingmFrame = 0;
                    }
                }
            }
            // Advancing by a fixed gap instead of setting mTick to Sp_time keeps the frame rate
            // steady over time.
            mTick += mGap;
        }
    }

    public void _UpdateAttribute()
    {
        // Returns without changing anything until the client and the main character exist.
        if (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null)
        {
            return;
        }

        // Only the part after the first '-' is shown, so "s1-Hero" shows "Hero"; a name without
        // '-' leaves the label unchanged.
        string[] msg = Global.mInterClient.mMainCharacter.mName.Split('-');                                //截取当前玩家name
        if (msg.Length > 1)
        {
            nameLbl.text = msg[1];
        }

        UpdateJob();
        UpdateLevel();
    }

    private void UpdateLevel()
    {
        if(Global.mInterClient.mMainCharacter.mRebornLevel <= 0)
        {
            Level.text = (Global.mInterClient.mMainCharacter.mLevel).ToString();
            // The label shifts left 12 units per character beyond 3: "85" gives -120 + 12 - 4 =
            // -112, and "100" gives -124.
            Level.transform.localPosition = new Vector3(-120 - (Level.text.Length - 3) * 12 - 4, -1, 0);
        }
        else
        {
            // The reborn form adds the rebirth count in brackets, so level 85 with 2 rebirths
            // becomes "85[2转]", which is 6 characters long and gives x = -159.
            Level.text = Global.mInterClient.mMainCharacter.mLevel.ToString() + "[" + Global.mInterClient.mMainCharacter.mRebornLevel + "转]";
            Level.transform.localPosition = new Vector3(-120 - (Level.text.Length - 6) * 12 - 35 - 4, -1, 0);
        }
    }

    private void UpdateJob()
    {
        // Job IDs 100 to 102 each pick a sprite; any other ID leaves the previous sprite in place.
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case 100:
                this.Job.spriteName = "zhanshi";
                break;

            case 101:
                this.Job.spriteName = "fashi";
                break;

            case 102:
                this.Job.spriteName = "daoshi";
                break;
        }
    }
    
    /*调整武器坐标，匹配角色形象*/
    public void AdjustWeaponPosition()
    {
        // Both body images are resized pixel-perfect before the weapon is placed by gender and
        // job.
        Clothing.BuiTexture.MakePixelPerfect();
        Weapon.BuiTexture.MakePixelPerfect();
        int characterJob = Global.mInterClient.mMainCharacter.mJob;
        if (Global.mInterClient.mMainCharacter.mGender == 201)
        {
            Weapon.transform.localPosition = womenWeaponPosDic[characterJob];
        }
        else
        {
            Weapon.transform.localPosition = manWeaponPosDic[characterJob];
        }
    }

    /*将装备框装入列表*/
    private void AddEquipButton()
    {
        // Cleared first so repeated calls from Start and loadEquip never add a button twice.
        this.EquipItem.Clear();
        this.EquipItem.Add(this.LeftRing);
        this.EquipItem.Add(this.MianJia);
        this.EquipItem.Add(this.LeftBracelet);
        this.EquipItem.Add(this.RightRing);
        this.EquipItem.Add(this.JianJia);
        this.EquipItem.Add(this.HuXi);
        this.EquipItem.Add(this.ZuShi);
        this.EquipItem.Add(this.RightBracelet);
        this.EquipItem.Add(this.Medal);
        this.EquipItem.Add(this.Necklace);
        this.EquipItem.Add(this.Shoes);
        this.EquipItem.Add(this.Waistband);
        this.EquipItem.Add(this.ClothingIcon);
        this.EquipItem.Add(this.WeaponIcon);
        this.EquipItem.Add(this.HatIcon);
        this.EquipItem.Add(this.AnqiIcon);
        this.EquipItem.Add(this.XuefuIcon);
        this.EquipItem.Add(this.HunzhuIcon);
        this.EquipItem.Add(this.HuduIcon);

        this.EquipItem.Add(this.MoGuan);
        this.EquipItem.Add(this.MoJing);
        this.EquipItem.Add(this.MoYu);
        this.EquipItem.Add(this.MoJin);
        this.EquipItem.Add(this.MoLian);
        this.EquipItem.Add(this.MoGu);
    }

    #region EquipButtons

    private void OnMouseEvent(object param)
    {
        // The payload must be a boxed int, or the cast throws.
        int flag = (int)param;
    }

    private void Resurrection()
    {
        // Unequips the item at the position of the last tip opened through ShowPanel.
        Global.mInterClient.UndressItem(TargetItem.mPosition);
    }

    private void Itensify()
    {
        // Opens strengthening for the item saved by SetItemTipPanelButton.
        ForgeUIPanel.Cus_Strengthen(mSelectItem);
    }

    private void Refine()
    {
        // Opens spirit refining for the saved item.
        ForgeUIPanel.Cus_Spirit(mSelectItem);
    }

    private void ForgePray()
    {
        // Opens praying for the saved item.
        ForgeUIPanel.Cus_Pray(mSelectItem);
    }

    #endregion EquipButtons

    #region UpgradeButton

    private void UpGradeWing()
    {
        // Opens the "afmenu" window with a message naming the wing page.
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("翅膀升阶"));
    }

    private void UpGradeMedal()
    {
        // Opens the same window with a message naming the medal page.
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("勋章"));
    }

    #endregion UpgradeButton
    private void OnEquipPanelButtonClick()
    {
        // Swaps the two subpanels, relabels the button to name the other page, and flips
        // m_currentPage; the button needs a child named "Text" with a UILabel.
        switch (this.m_currentPage)
        {
            case 0:
                this.m_obj_equipPanel.SetActive(false);
                this.m_obj_moShiPanel.SetActive(true);
                this.m_btn_panelSwitch.transform.Find("Text").GetComponent<UILabel>().text = "角  色";
                this.m_currentPage = 1;
                break;
            case 1:
                this.m_obj_equipPanel.SetActive(true);
                this.m_obj_moShiPanel.SetActive(false);
                this.m_btn_panelSwitch.transform.Find("Text").GetComponent<UILabel>().text = "魔  饰";
                this.m_currentPage = 0;
                break;
        }
    }
    
    //点击魔饰帮助按钮
    private const string MO_SHI_HELP_TEXT = "1.从轮回神殿内收集到足够的魔饰碎片后即可前往无双城的装备合成处合成；\r\n2.魔饰在角色死亡后有一定的概率掉落；";
    /// <summary>
    /// Press shows the help popup, grays the trigger's sprite and plays the open/close sound;
    /// release closes the popup and restores the sprite to white.
    /// </summary>
    private void OnMoShiHelpPress(bool press)
    {
        if(press)
        {
            PubHelp.Instance.ShowHelp("魔饰说明", MO_SHI_HELP_TEXT, 99, "Default", 792, 412, 1f);
            this.m_moShiEquipHelp.GetComponentInChildren<UISprite>().color = Color.gray;
            Global.OpenCloseSound();
        }
        else
        {
            PubHelp.Instance.Close();
            this.m_moShiEquipHelp.GetComponentInChildren<UISprite>().color = Color.white;
        }
    }

}
