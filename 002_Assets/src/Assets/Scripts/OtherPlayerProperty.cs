/// <summary>
/// Fills a character sheet for another player chosen by TargetID, with role, soul and mount tabs.
/// SetDate copies that player's record from the shared mMiniGhosts map under a lock, resets the
/// slot buttons, routes each item by its position to a slot, and requests images through
/// Global.netload, whose callbacks attach materials built with Item_Shader. loadStat and CreateStat
/// rebuild the status badges that Stat_Click explains, and Intensify writes enhancement labels.
/// Update flips wing and mount frames on fixed time gaps; Start must run first, since it sets
/// mLoader and tk2dSpriteDefault.
/// </summary>
public class OtherPlayerProperty : UnityEngine.MonoBehaviour
{
    public UIMsgReceive _UiMsgReceive;
    public string TargetName = string.Empty;

    /// <summary>
    /// Key of the shown player in Global.mInterClient.mMap.mMiniGhosts, and, cast to int, in
    /// mTargetEquipWindow. It has to be set before SetDate, loadStat, Intensify or Stat_Click run,
    /// because each of them looks the player up by it.
    /// </summary>
    public uint TargetID;

    public UILabel Label_Name; //称号
    public UILabel Label_Level; //等级
    public UILabel Label_Rebornlevel; //转
    public UILabel Label_Power; //战力
    public UnityEngine.GameObject Power_Title;
    public UILabel Label_GuildName; //行会

    //元神
    public UILabel Label_YuanShenLevel;
    public UISprite Sprite_YuanShenLevel;

    //角色
    public UILabel Label_RoleYuanShen;
    public UISprite Sprite_YuanShen;
    public UISprite mJob;

    public System.Collections.Generic.List<UISprite> mItemSprite = new System.Collections.Generic.List<UISprite>();
    /// <summary>
    /// Anchor for the item tip. ShowPanel moves it under the parent of the pointed-at item's
    /// texture, places it on that texture and hands it to ItemTipPanel as mTargetTip.
    /// </summary>
    public UnityEngine.Transform mItemTip;

    /// <summary>
    /// Each AttributeButton is one equipment slot. Clothing, Weapon, Hat and WingButton are the
    /// large figure layers, and ClothingIcon, WeaponIcon, HatIcon and WingIcon are the small slot
    /// icons for the same items.
    /// </summary>
    public AttributeButton LeftEarring;
    public AttributeButton LeftGem;
    public AttributeButton LeftGloves;
    public AttributeButton RightEarring;
    public AttributeButton RightGem;
    public AttributeButton RightGloves;
    public AttributeButton Medal;
    public AttributeButton Necklace;
    public AttributeButton Shoes;
    public AttributeButton Waistband;
    public AttributeButton Clothing;
    public AttributeButton ClothingIcon;
    public AttributeButton Weapon;
    public AttributeButton WeaponIcon;
    public AttributeButton Hat;
    public AttributeButton HatIcon;
    public AttributeButton WingButton;
    public AttributeButton WingIcon;
    /// <summary>
    /// Wing is drawn by drawWing from the loaded wing animation's frames. Start adds a BoxCollider
    /// to it.
    /// </summary>
    public tk2dSprite Wing;

    /// <summary>
    /// Slot buttons that SetDate hides and resets at the start of every call. AddEquipButton
    /// appends them. The large layers Clothing, Weapon, Hat and WingButton are not in this list, so
    /// SetDate hides or keeps those layers on its own.
    /// </summary>
    System.Collections.Generic.List<AttributeButton>
        EquipItem = new System.Collections.Generic.List<AttributeButton>();

    /// <summary>
    /// Enhancement labels. Intensify writes "+N" into them, and the soul tab clears them.
    /// </summary>
    public UILabel Label_LeftEarring;
    public UILabel Label_RightGem;
    public UILabel Label_LeftGloves;
    public UILabel Label_RightEarring;
    public UILabel Label_RightGloves;
    public UILabel Label_Medal;
    public UILabel Label_Necklace;
    public UILabel Label_Shoes;
    public UILabel Label_Waistband;
    public UILabel Label_Clothing;
    public UILabel Label_Weapon;
    public UILabel Label_Hat;
    public UILabel Label_Wing;

    /// <summary>
    /// Slot containers. ShowSoulPanel moves them to the soul-tab offsets and ShowRolePanel puts
    /// them back at local zero.
    /// </summary>
    public UnityEngine.GameObject obj_LeftEarring;
    public UnityEngine.GameObject obj_RightEarring;
    public UnityEngine.GameObject obj_LeftGloves;
    public UnityEngine.GameObject obj_RightGloves;
    public UnityEngine.GameObject obj_Shoes;
    public UnityEngine.GameObject obj_Necklace;
    public UnityEngine.GameObject obj_Waistband;

    /// <summary>
    /// Fallback body textures for the Clothing layer. SetDate uses them when no clothing item was
    /// placed on the figure, choosing by gender code 201 or 200.
    /// </summary>
    public UnityEngine.Texture2D Clothing_Man;
    public UnityEngine.Texture2D Clothing_Woman;

    /// <summary>
    /// Selects which set of slot positions SetDate reads. When true, the role positions are used
    /// (-62, -4, -6, -8, -10 and on); when false, the soul positions are used (-30, -32, -36, -38
    /// and on). The tab methods set it before calling SetDate.
    /// </summary>
    public bool IsRolePanel = true;

    public UnityEngine.GameObject YuanShenBG;

    /// <summary>
    /// Tab sprites. The active tab gets "biapqian_a" and height 50, and the other two get
    /// "biapqian_b" and height 39.
    /// </summary>
    public UISprite RoleButton;
    public UISprite SoulButton;
    public UISprite MountButton;

    /// <summary>
    /// Shown by SetDate only when the player is level 39 or higher and has mount info.
    /// </summary>
    public UnityEngine.GameObject mMountButton;

    /// <summary>
    /// StatPanel is the parent of the badge instances that CreateStat makes. StatExPanel is the
    /// explanation popup that Stat_Click opens and OnMouseEvent closes.
    /// </summary>
    public UnityEngine.GameObject StatPanel; //Status
    public UnityEngine.GameObject StatExPanel; //State Explain Panel
    public ExplanationBG StatExBG;
    public UILabel StatLabel;

    /// <summary>
    /// Badges in the order CreateStat made them. loadStat uses each badge's index here to choose
    /// its position on screen.
    /// </summary>
    System.Collections.Generic.List<AttributeStatItem> statArr = new System.Collections.Generic.List<AttributeStatItem>();
    /// <summary>
    /// Arming flag for closing StatExPanel; OnMouseEvent explains how it works.
    /// </summary>
    private bool ShowPanelOver2 = false; //滑鼠是否在原件上
    /// <summary>
    /// Maps a slot position to the UITexture shown for that slot. ShowPanel uses it to place the
    /// tip, and SetDate clears and refills it on each call.
    /// </summary>
    System.Collections.Generic.Dictionary<int, UITexture> ItemArr = new System.Collections.Generic.Dictionary<int, UITexture>();
    /// <summary>
    /// Item records shown by the last SetDate. ShowPanel searches this list by mPosition.
    /// </summary>
    System.Collections.Generic.List<InterMsg.InterItem> ItemItArr = new System.Collections.Generic.List<InterMsg.InterItem>();

    /// <summary>
    /// Maps a slot position to its enhancement level. Intensify replaces the whole dictionary on
    /// each call.
    /// </summary>
    System.Collections.Generic.Dictionary<int, int> IntensifyData = new System.Collections.Generic.Dictionary<int, int>(); //强化资料
    /// <summary>
    /// Every material that LoadDone and LoadDone1 build uses this shader.
    /// </summary>
    public UnityEngine.Shader Item_Shader;

    public UnityEngine.GameObject RoleItemBg;
    public UnityEngine.GameObject SoulItemBg;

    /// <summary>
    /// Local snapshot of the target's ghost fields. The rest of SetDate reads this snapshot rather
    /// than the shared map entry, so the map's lock is held only while copying.
    /// </summary>
    InterMsg.InterGhost interGhost;
    /// <summary>
    /// Equipment-window records for the target, keyed by mPosition. Intensify rebuilds it on each
    /// call.
    /// </summary>
    System.Collections.Generic.Dictionary<int, InterMsg.InterEquipWindow> interEquipWindow;
    /// <summary>
    /// Saved by loadStat when the player's upgrade count is 5 or more. Stat_Click shows it for
    /// badge id 10.
    /// </summary>
    int mUpgradeCount;

    #region 翅膀

    /// <summary>
    /// Shared animation loader, assigned in Start. Both drawWing and drawMount depend on it.
    /// </summary>
    public InterSource.NetLoaderAnimation mLoader;
    /// <summary>
    /// Handle from LoadAnim for the current wing. drawWing checks it on every tick and draws only
    /// once GetGameObject gives back a tk2dSpriteCollectionData.
    /// </summary>
    private InterSource.DisplayAnim WingAnim = null;
    /// <summary>
    /// Sp_time adds up the scaled-back frame time and mTick is the time of the next wing frame.
    /// Because drawWing loops while mTick &lt; Sp_time, a long frame replays several ticks. For
    /// example, with mGap 0.06, mTick 1.0 and Sp_time 1.2, the loop runs at ticks 1.0, 1.06, 1.12
    /// and 1.18.
    /// </summary>
    float Sp_time;
    float mTick;
    bool AddButton;
    /// <summary>
    /// Set once SetDate has placed an item at wing position -62. drawWing does nothing until this
    /// is set or the mount panel is active.
    /// </summary>
    bool LoadWing;
    /// <summary>
    /// Set when the wing icon id changes. The next drawWing tick then loads a new animation and
    /// clears the flag.
    /// </summary>
    bool ReLoadWing;
    /// <summary>
    /// Frame name given to SetSprite. It runs 1, 2, 3, 0, 1… because it wraps to 0 after 3.
    /// </summary>
    int WingmFrame = 1;
    /// <summary>
    /// Seconds between wing frames. The role and soul tabs set 0.06 and the mount tab sets 0.4.
    /// </summary>
    float mGap = 0.11f;
    /// <summary>
    /// Icon id of the wing animation that was last requested. SetDate compares against it so that
    /// the same wing is not loaded again.
    /// </summary>
    int WingIconID = 0;
    string ImageFormat = ".png"; //产生的图片格式

    #endregion

    void Start()
    {
        AddEquipButton();
        mLoader = DisplayMap.mAnimLoader;
        // The collider is centred on the wing and sized 2.2 by 1 in the wing's local units, which
        // the wing's localScale (set in drawWing) enlarges.
        UnityEngine.BoxCollider wingCollider = (this.Wing as UnityEngine.Component).gameObject.AddComponent<UnityEngine.BoxCollider>();
        wingCollider.center = UnityEngine.Vector3.zero;
        wingCollider.size = new UnityEngine.Vector3(2.2f, 1f, 0);

        // Forces the first drawMount tick to request "mount/" plus mMountID. drawMount returns
        // early while tk2dSpriteDefault is null, so the placeholder collection has to be assigned
        // here.
        mReLoadMount = true;
        tk2dSpriteDefault = DisplayMap.GameItem;
    }


    void OnEnable()
    {
        // The listener for message 32897 is added here and removed in OnDisable, so the popup
        // logic runs only while this panel is enabled.
        ZalvaNo.MsgDispatch.AddListener(32897, OnMouseEvent);
    }

    void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener(32897, OnMouseEvent);
    }

    /// <summary>
    /// Closes the popup on the second message 11 after it opens. Stat_Click clears ShowPanelOver2
    /// when it opens the popup. While the popup is open and the flag is false, any message sets the
    /// flag to (message == 11), so a first 11 only arms it. A later 11 with the flag set closes the
    /// popup. A non-11 message while armed changes nothing.
    /// </summary>
    void OnMouseEvent(object param)
    {
        // The param must be a boxed int; any other type throws an InvalidCastException here.
        int mMsg = (int)param;
        if (StatExPanel.activeSelf && mMsg == 11 &&
            ShowPanelOver2)
        {
            StatExPanel.SetActive(false);
            ShowPanelOver2 = false;
        }
        else if (StatExPanel.activeSelf && !ShowPanelOver2)
        {
            ShowPanelOver2 = mMsg == 11;
        }
    }


    void Update()
    {
        // Both animations advance here, on every frame, whichever tab is showing. Each draw method
        // decides for itself whether to draw.
        drawWing();

        drawMount();

        if (mMountLoading)
        {
            // The spinner steps once per frame that lasts at least 0.01 s after division by
            // timeScale, turning 8 degrees each time. Its speed therefore follows the frame rate,
            // for example about 480 degrees a second at 60 fps.
            mLoadingTime += UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
            if (mLoadingTime >= 0.01f)
            {
                if (!mTargetMountLoading.gameObject.activeSelf)
                {
                    mTargetMountLoading.gameObject.SetActive(true);
                }
                mLoadingTime = 0f;
                mTargetMountLoading.Rotate(new UnityEngine.Vector3(0f, 0f, -8f));
            }
        }
        else if (mTargetMountLoading.gameObject.activeSelf)
        {
            mTargetMountLoading.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Appends the fourteen slot icon buttons in a fixed order. The large layers Clothing, Weapon,
    /// Hat and WingButton are left out.
    /// </summary>
    void AddEquipButton() // - 翅膀装备
    {
        if (AddButton)
            return;
        EquipItem.Add(LeftEarring);
        EquipItem.Add(LeftGem);
        EquipItem.Add(LeftGloves);
        EquipItem.Add(RightEarring);
        EquipItem.Add(RightGem);
        EquipItem.Add(RightGloves);
        EquipItem.Add(Medal);
        EquipItem.Add(Necklace);
        EquipItem.Add(Shoes);
        EquipItem.Add(Waistband);
        EquipItem.Add(ClothingIcon);
        EquipItem.Add(WeaponIcon);
        EquipItem.Add(HatIcon);
        EquipItem.Add(WingIcon);
    }

    void drawWing()
    {
        // Runs when a wing was found or the mount tab is open. Frames are drawn only while
        // mRolePanel is active, but mTick still advances otherwise, so returning to the role tab
        // does not replay a backlog of frames.
        if (!LoadWing && !mMountPanel.activeSelf)
            return;
        Sp_time += UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
        while (mTick < Sp_time)
        {
            if (mRolePanel.activeSelf)
            {
                if (ReLoadWing) //是否替换翅膀
                {
                    string szName;
                    // The wing asset key is "in/" plus the icon id; for example, 310003 gives
                    // "in/310003".
                    szName = "in/" + WingIconID;
                    ReLoadWing = false;
                    WingAnim = mLoader.LoadAnim(szName, false, false);
                    
                    // Scale depends on the wing icon: ids 310001 and 310002 use 140, ids 310003 to
                    // 310006 use 130, and any other id uses 120.
                    switch (WingIconID)
                    {
                        case 310001:
                        case 310002:
                            Wing.transform.localScale = new UnityEngine.Vector3(140, 140, 1);
                            break;
                        case 310003:
                        case 310004:
                        case 310005:
                        case 310006:
                            Wing.transform.localScale = new UnityEngine.Vector3(130, 130, 1);
                            break;
                        default:
                            Wing.transform.localScale = new UnityEngine.Vector3(120, 120, 1);
                            break;
                    }
                }
                if (WingAnim != null)
                {
                    tk2dSpriteCollectionData temp = WingAnim.GetGameObject() as tk2dSpriteCollectionData;
                    if (temp != null)
                    {
                        // The sorting layer is set only when the new collection differs from the
                        // one the sprite holds now, which means on the first frame after a wing
                        // change.
                        if (Wing.Collection != temp)
                        {
                            Wing.GetComponent<UnityEngine.Renderer>().sortingLayerName = "Layer 1";
                        }
                        // Frames are looked up by the names "0" to "3" in the loaded collection.
                        Wing.SetSprite(temp, WingmFrame.ToString());
                        WingmFrame++;
                        if (WingmFrame > 3)
                        {
                            WingmFrame = 0;
                        }
                    }
                }
            }

            mTick += mGap;
        }
    }

    /// <summary>
    /// Rebuilds the whole sheet for TargetID in the current tab mode. It is called again on each
    /// tab switch.
    /// </summary>
    public void SetDate()
    {
        // Returns without changing anything when the map or its ghost table has not been created.
        if (Global.mInterClient.mMap == null)
            return;
        if (Global.mInterClient.mMap.mMiniGhosts == null)
            return;
        AddEquipButton();
        // If the target is not in the map, only the default male clothing is shown (with Weapon
        // and Hat turned on in role mode). The method then returns, leaving the labels, slots and
        // badges from the previous target in place.
        lock (Global.mInterClient.mMap.mMiniGhosts)
        {
            if (!Global.mInterClient.mMap.mMiniGhosts.ContainsKey(TargetID))
            {
                Clothing.BuiTexture.mainTexture = Clothing_Man;
                Clothing.transform.localScale = UnityEngine.Vector3.one;
                if (IsRolePanel)
                {
                    Clothing.gameObject.SetActive(true);
                    Weapon.gameObject.SetActive(true);
                    Hat.gameObject.SetActive(true);
                }
                return;
            }
        }

        if (interGhost == null)
            interGhost = new InterMsg.InterGhost();
        // Copies the target's fields under the same lock used elsewhere for mMiniGhosts. The items
        // are indexed by mPosition, so if two items share a position, the later one wins.
        lock (Global.mInterClient.mMap.mMiniGhosts)
        {
            interGhost.mLevel = Global.mInterClient.mMap.mMiniGhosts[TargetID].mLevel;
            interGhost.mRebornLevel = Global.mInterClient.mMap.mMiniGhosts[TargetID].mRebornLevel;
            interGhost.mName = Global.mInterClient.mMap.mMiniGhosts[TargetID].mName;
            interGhost.yuanshenlevel = Global.mInterClient.mMap.mMiniGhosts[TargetID].yuanshenlevel;
            interGhost.mAllce = Global.mInterClient.mMap.mMiniGhosts[TargetID].mAllce;
            interGhost.mGhostJob = Global.mInterClient.mMap.mMiniGhosts[TargetID].mGhostJob;
            interGhost.mInfoMounts = Global.mInterClient.mMap.mMiniGhosts[TargetID].mInfoMounts;
            interGhost.mGhostGender = Global.mInterClient.mMap.mMiniGhosts[TargetID].mGhostGender;
            interGhost.mGemStone = Global.mInterClient.mMap.mMiniGhosts[TargetID].mGemStone;  //镶神石
            interGhost.mUpgradeCount = Global.mInterClient.mMap.mMiniGhosts[TargetID].mUpgradeCount; //强化

            interGhost.mInfoItems.Clear();
            foreach (InterMsg.InterItem c in Global.mInterClient.mMap.mMiniGhosts[TargetID].mInfoItems.Values)
            {
                interGhost.mInfoItems[c.mPosition] = c;
            }
        }

        string szTemp;
        string szImage;
        bool Bexist = false;
        bool isCWHRole = false;
        UITexture target = null;
        bool isRoleClothing = false; //衣服是否角色

        // Holds the slot button that receives the current item's upgrade count at the
        // SetUpgradeCount call further down.
        AttributeButton mAttributeButton = new AttributeButton();

        // Emptied so that ShowPanel only finds items from this call.
        ItemArr.Clear();
        ItemItArr.Clear();
        // Every slot is hidden, given position 0, stripped of its texture and re-initialised. A
        // slot shows again only when an item below activates its texture.
        for (int i = 0; i < EquipItem.Count; i++)
        {
            EquipItem[i].ClearData();
            EquipItem[i].gameObject.SetActive(false);
            EquipItem[i].buttonPos = 0;
            EquipItem[i].BuiTexture.mainTexture = null;
            EquipItem[i].StartLoading = false;
            EquipItem[i].Init();
        }

        // Wing, Weapon and Hat start hidden, and only items found below turn them back on.
        // Clothing keeps its current active state and only has its scale reset.
        Wing.gameObject.SetActive(false);
        Weapon.gameObject.SetActive(false);
        Hat.gameObject.SetActive(false);
        Clothing.transform.localScale = UnityEngine.Vector3.one;

        // Level and reborn level are written only when they are positive, so a zero leaves the
        // text from before. A reborn level of 3 shows as "[3转]".
        if (interGhost.mLevel > 0)
        {
            Label_Level.text = interGhost.mLevel.ToString();
        }
        if (interGhost.mRebornLevel > 0)
            Label_Rebornlevel.text = "[" + interGhost.mRebornLevel + "转]";

        Label_Name.text = interGhost.mName;
        Label_Power.text = interGhost.mAllce.ToString();

        Label_GuildName.text = string.Empty;

        //元神
        if (interGhost.yuanshenlevel > 0)
        {
            Label_RoleYuanShen.text = interGhost.yuanshenlevel.ToString();
        }
        else
        {
            Sprite_YuanShenLevel.spriteName = "default";
            Label_RoleYuanShen.text = "0";
        }

        //加入职业
        switch (interGhost.mGhostJob)
        {
            case 100:
                mJob.spriteName = "zhanshi";
                break;
            case 101:
                mJob.spriteName = "fashi";
                break;
            case 102:
                mJob.spriteName = "daoshi";
                break;
        }

        // Badges are rebuilt from the live map entry before the items are placed.
        loadStat();
        foreach (InterMsg.InterItem tmp in interGhost.mInfoItems.Values)
        {
            Bexist = false;
            isCWHRole = false;
            if (IsRolePanel)
            {
                switch (tmp.mPosition)
                {
                    // Wing slot. LoadWing turns on drawWing, and ReLoadWing is raised only when
                    // the item's icon id differs from the last one, so the same wing is not loaded
                    // twice. The wing item is also recorded in ItemItArr and ItemArr here.
                    case -62://翅膀
                        Bexist = true;
                        target = WingIcon.BuiTexture;
                        WingIcon.buttonPos = tmp.mPosition;
                        LoadWing = true;

                        if (WingIconID != Global.mInterClient.mItemDesp2[tmp.mTypeID].mIconID)
                        {
                            ReLoadWing = true;
                            WingIconID = Global.mInterClient.mItemDesp2[tmp.mTypeID].mIconID;
                        }
                        Wing.gameObject.SetActive(true);
                        WingIcon.gameObject.SetActive(true);
                        ItemItArr.Add(tmp);
                        ItemArr[tmp.mPosition] = target;
                        WingButton.buttonPos = tmp.mPosition;
                        mAttributeButton = WingIcon;
                        break;
                    // Weapon, clothing and hat set isCWHRole. Their target is the large figure
                    // layer, and the small icon is loaded separately in the isCWHRole block below.
                    case -4://武器 
                        isCWHRole = true;
                        Bexist = true;
                        target = Weapon.gameObject.GetComponent<UITexture>();
                        Weapon.buttonPos = tmp.mPosition;
                        WeaponIcon.buttonPos = tmp.mPosition;
                        mAttributeButton = WeaponIcon;
                        break;
                    // Seeing clothing at -6 stops the gender fallback after the loop from
                    // replacing the figure's body texture.
                    case -6: //布衣外观
                        isRoleClothing = true;
                        isCWHRole = true;
                        Bexist = true;
                        target = Clothing.gameObject.GetComponent<UITexture>();
                        Clothing.buttonPos = tmp.mPosition;
                        ClothingIcon.buttonPos = tmp.mPosition;
                        mAttributeButton = ClothingIcon;
                        break;
                    case -8://帽子
                        isCWHRole = true;
                        Bexist = true;
                        target = Hat.gameObject.GetComponent<UITexture>();
                        Hat.buttonPos = tmp.mPosition;
                        HatIcon.buttonPos = tmp.mPosition;
                        mAttributeButton = HatIcon;
                        break;
                    // The remaining role positions each load straight into their own slot button's
                    // texture.
                    case -10:
                        Bexist = true;
                        target = LeftEarring.BuiTexture;
                        LeftEarring.buttonPos = tmp.mPosition;
                        mAttributeButton = LeftEarring;
                        break;
                    case -11:
                        Bexist = true;
                        target = RightEarring.BuiTexture;
                        RightEarring.buttonPos = tmp.mPosition;
                        mAttributeButton = RightEarring;
                        break;
                    case -12:
                        Bexist = true;
                        target = LeftGloves.BuiTexture;
                        LeftGloves.buttonPos = tmp.mPosition;
                        mAttributeButton = LeftGloves;
                        break;
                    case -13:
                        Bexist = true;
                        target = RightGloves.BuiTexture;
                        RightGloves.buttonPos = tmp.mPosition;
                        mAttributeButton = RightGloves;
                        break;
                    case -14:
                        Bexist = true;
                        target = Necklace.BuiTexture;
                        Necklace.buttonPos = tmp.mPosition;
                        mAttributeButton = Necklace;
                        break;
                    case -16:
                        Bexist = true;
                        target = Medal.BuiTexture;
                        Medal.buttonPos = tmp.mPosition;
                        mAttributeButton = Medal;
                        break;
                    case -18:
                        Bexist = true;
                        target = Waistband.BuiTexture;
                        Waistband.buttonPos = tmp.mPosition;
                        mAttributeButton = Waistband;
                        break;
                    case -20:
                        Bexist = true;
                        target = Shoes.BuiTexture;
                        Shoes.buttonPos = tmp.mPosition;
                        mAttributeButton = Shoes;
                        break;
                    case -24:
                        Bexist = true;
                        target = LeftGem.BuiTexture;
                        LeftGem.buttonPos = tmp.mPosition;
                        mAttributeButton = LeftGem;
                        break;
                    case -22:
                        Bexist = true;
                        target = RightGem.BuiTexture;
                        RightGem.buttonPos = tmp.mPosition;
                        mAttributeButton = RightGem;
                        break;
                }
            }
            else
            {
                // In soul mode, the enhancement labels are cleared once for each item. Soul
                // positions never set isCWHRole, so weapon, clothing and hat icons load directly
                // into the large layers, which ShowSoulPanel hides after this method returns.
                Label_Wing.text = string.Empty;
                Label_Weapon.text = string.Empty;
                Label_Clothing.text = string.Empty;
                Label_Hat.text = string.Empty;
                Label_LeftEarring.text = string.Empty;
                Label_RightEarring.text = string.Empty;
                Label_LeftGloves.text = string.Empty;
                Label_RightGloves.text = string.Empty;
                Label_Necklace.text = string.Empty;
                Label_Medal.text = string.Empty;
                Label_Waistband.text = string.Empty;
                Label_Shoes.text = string.Empty;
                Label_RightGem.text = string.Empty;

                switch (tmp.mPosition)
                {
                    case -30://武器
                        Bexist = true;
                        target = Weapon.gameObject.GetComponent<UITexture>();
                        Weapon.buttonPos = tmp.mPosition;
                        WeaponIcon.buttonPos = tmp.mPosition;
                        mAttributeButton = WeaponIcon;
                        break;
                    case -32://布衣
                        Bexist = true;
                        target = Clothing.gameObject.GetComponent<UITexture>();
                        Clothing.buttonPos = tmp.mPosition;
                        ClothingIcon.buttonPos = tmp.mPosition;
                        mAttributeButton = ClothingIcon;
                        break;
                    case -36://帽子
                        Bexist = true;
                        target = Hat.gameObject.GetComponent<UITexture>();
                        Hat.buttonPos = tmp.mPosition;
                        HatIcon.buttonPos = tmp.mPosition;
                        mAttributeButton = HatIcon;
                        break;
                    case -40:
                        Bexist = true;
                        target = LeftEarring.BuiTexture;
                        LeftEarring.buttonPos = tmp.mPosition;
                        mAttributeButton = LeftEarring;
                        break;
                    case -41:
                        Bexist = true;
                        target = RightEarring.BuiTexture;
                        RightEarring.buttonPos = tmp.mPosition;
                        mAttributeButton = RightEarring;
                        break;
                    case -38:
                        Bexist = true;
                        target = LeftGloves.BuiTexture;
                        LeftGloves.buttonPos = tmp.mPosition;
                        mAttributeButton = LeftGloves;
                        break;
                    case -39:
                        Bexist = true;
                        target = RightGloves.BuiTexture;
                        RightGloves.buttonPos = tmp.mPosition;
                        mAttributeButton = RightGloves;
                        break;
                    case -48:
                        Bexist = true;
                        target = Necklace.BuiTexture;
                        Necklace.buttonPos = tmp.mPosition;
                        mAttributeButton = Necklace;
                        break;
                    case -42:
                        Bexist = true;
                        target = Waistband.BuiTexture;
                        Waistband.buttonPos = tmp.mPosition;
                        mAttributeButton = Waistband;
                        break;
                    case -44:
                        Bexist = true;
                        target = Shoes.BuiTexture;
                        Shoes.buttonPos = tmp.mPosition;
                        mAttributeButton = Shoes;
                        break;
                    case -46:
                        Bexist = true;
                        target = LeftGem.BuiTexture;
                        LeftGem.buttonPos = tmp.mPosition;
                        mAttributeButton = LeftGem;
                        break;
                }
            }
            if (Bexist)
            {
                // The icon path is "data/i/" plus ToolsID2String.tran of the item's icon id, plus
                // ImageFormat. It is read under the mItemDesp2 lock.
                lock (Global.mInterClient.mItemDesp2)
                {
                    szTemp = ToolsID2String.tran(Global.mInterClient.mItemDesp2[tmp.mTypeID].mIconID);
                    szImage = "data/i/" + szTemp + ImageFormat;
                }
                mAttributeButton.SetUpgradeCount(tmp.mUpgradeCount);

                // For a figure item, the first request loads the slot icon into the matching Icon
                // texture through LoadDone. szImage is then switched to "data/in/" plus mInnerID
                // plus ".png", so the second request fills the large layer. For example, a weapon
                // sends its icon to WeaponIcon and its "data/in" image to Weapon.
                if (isCWHRole)
                {
                    UITexture target2 = new UITexture();
                    switch (tmp.mPosition)
                    {
                        case -4:
                            target2 = WeaponIcon.BuiTexture;
                            break;
                        case -6:
                            target2 = ClothingIcon.BuiTexture;
                            break;
                        case -8:
                            target2 = HatIcon.BuiTexture;
                            break;
                    }

                    Global.netload.LoadData(szImage, LoadDone, target2, false);
                    target2.gameObject.SetActive(true);
                    szImage = "data/in/" + Global.mInterClient.mItemDesp2[tmp.mTypeID].mInnerID + ".png";
                }

                // LoadParam carries the isCWHRole flag to LoadDone1, which resizes the widget only
                // for figure layers.
                var loadParam = new LoadParam();
                loadParam.isCWHRole = isCWHRole;
                loadParam.texture = target;
                Global.netload.LoadData(szImage, LoadDone1, loadParam, false);

                // The texture is shown at once, and its image appears when the load callback runs.
                target.gameObject.SetActive(true);
                ItemItArr.Add(tmp);
                ItemArr[tmp.mPosition] = target;
            }
        }

        // Without clothing on the figure, gender 201 gets Clothing_Woman and 200 gets
        // Clothing_Man. Any other code keeps the current texture. In soul mode this branch always
        // runs, because isRoleClothing is only set by the role case -6.
        if (!isRoleClothing)
        {
            if (interGhost.mGhostGender == 201) //女
            {
                Clothing.BuiTexture.mainTexture = Clothing_Woman;
            }
            else if (interGhost.mGhostGender == 200) //男
            {
                Clothing.BuiTexture.mainTexture = Clothing_Man;
            }
        }

        RoleCWHPos();

        // Enhancement labels are filled only on the role tab.
        if (IsRolePanel)
        {
            Intensify(); //强化
        }

        // The mount button needs both a level of 39 or more and non-null mount info. At level 38
        // it is hidden whatever the mount data holds.
        if (interGhost.mLevel >= 39)
        {
            if (interGhost.mInfoMounts != null)
            {
                mMountButton.SetActive(true);
                SetectMount();
            }
            else
            {
                mMountButton.SetActive(false);
            }
        }
        else
        {
            mMountButton.SetActive(false);
        }
    }

    /// <summary>
    /// Load callback for the small icons of figure items. Null data is skipped. Otherwise a new
    /// material is built with Item_Shader around the decoded texture and assigned, and the scale is
    /// reset to one.
    /// </summary>
    void LoadDone(object retValue, object param)
    {
        byte[] goData = (byte[])retValue;
        UITexture target = (UITexture)param;
        if (goData != null)
        {
            UnityEngine.Texture2D tmpTex = Global.byte2texture(goData);
            if (tmpTex != null)
            {
                UnityEngine.Material material = new UnityEngine.Material(Item_Shader);
                material.mainTexture = tmpTex;
                target.material = material;
                target.gameObject.transform.localScale = UnityEngine.Vector3.one;
                tmpTex = null;
            }
        }
    }

    /// <summary>
    /// Load callback for all other slot images. For figure layers it clears mainTexture and sizes
    /// the widget to the image, so a 120×200 PNG gives a 120×200 widget. For slot icons only the
    /// scale is reset. In both cases a new Item_Shader material is assigned.
    /// </summary>
    void LoadDone1(object retValue, object param)
    {
        byte[] goData = (byte[])retValue;
        var loadParam = (LoadParam)param;

        if (goData != null)
        {
            UnityEngine.Texture2D tmpTex = Global.byte2texture(goData);
            if (tmpTex != null)
            {
                if (loadParam.isCWHRole) //自行创建主角
                {
                    loadParam.texture.mainTexture = null;
                    loadParam.texture.transform.localScale = UnityEngine.Vector3.one;

                    loadParam.texture.width = tmpTex.width;
                    loadParam.texture.height = tmpTex.height;
                }
                else
                {
                    loadParam.texture.transform.localScale = UnityEngine.Vector3.one;
                }
                UnityEngine.Material material = new UnityEngine.Material(Item_Shader);
                material.mainTexture = tmpTex;
                loadParam.texture.material = material;
                tmpTex = null;
            }
        }
    }

    void SetectMount()
    {
    }

    /// <summary>
    /// The phase returned by GetPhase for mType_id selects one of six sprite names for values 1 to
    /// 6. Any other value keeps the previous sprite, which MakePixelPerfect then resizes to its
    /// atlas size.
    /// </summary>
    void SelectMountPhase(InterMsg.InterMountDef interMountDef)
    {
        switch (InterMsg.InterMountDef.GetPhase(interMountDef.mType_id))
        {
            case 1:
                mMountPhase.spriteName = "yi";
                break;
            case 2:
                mMountPhase.spriteName = "er";
                break;
            case 3:
                mMountPhase.spriteName = "san";
                break;
            case 4:
                mMountPhase.spriteName = "si";
                break;
            case 5:
                mMountPhase.spriteName = "wu";
                break;
            case 6:
                mMountPhase.spriteName = "liu";
                break;
        }
        mMountPhase.MakePixelPerfect();
    }

    void SelectStarLevel(InterMsg.InterMountDef interMountDef)
    {
    }

    /// <summary>
    /// Integer division by 10000000 keeps the leading digits of mType_id; for example, 30000123
    /// gives 3, which is "jueshen". Values outside 1 to 6 keep the current sprite. The 1.1 scale is
    /// applied after MakePixelPerfect.
    /// </summary>
    void SelectMountTitle(InterMsg.InterMountDef interMountDef)
    {
        switch (interMountDef.mType_id / 10000000)
        {
            case 1:
                mMountTitle.spriteName = "yingju";
                break;
            case 2:
                mMountTitle.spriteName = "zhanxiang";
                break;
            case 3:
                mMountTitle.spriteName = "jueshen";
                break;
            case 4:
                mMountTitle.spriteName = "shixi";
                break;
            case 5:
                mMountTitle.spriteName = "qiling";
                break;
            case 6:
                mMountTitle.spriteName = "baize";
                break;
        }
        mMountTitle.MakePixelPerfect();
        mMountTitle.transform.localScale = new UnityEngine.Vector3(1.1f, 1.1f, 1f);
    }

    #region 坐骑

    /// <summary>
    /// The tab methods switch between mRolePanel and mMountPanel. drawWing draws frames only while
    /// mRolePanel is active.
    /// </summary>
    public UnityEngine.GameObject mRolePanel;
    public UnityEngine.GameObject mMountPanel;
    public UISprite mMountTitle;
    public UISprite mMountPhase;
    public tk2dSprite mMountTK2DSprite;
    public UILabel mNowLife;
    public UILabel mNowDC;
    public UILabel mNowAC;
    public UILabel mNowMC;
    public UILabel mNowPower;
    public System.Collections.Generic.List<UISprite> mMountStar = new System.Collections.Generic.List<UISprite>();
    //loading
    public UnityEngine.Transform mTargetMountLoading;
    float mLoadingTime;
    /// <summary>
    /// True from the moment drawMount requests a mount until its first frame is drawn. While it is
    /// true, Update spins mTargetMountLoading.
    /// </summary>
    bool mMountLoading;

    //动画
    InterSource.DisplayAnim mMountAnim = null;
    /// <summary>
    /// drawMount does nothing until this is true.
    /// </summary>
    bool mLoadMount;
    bool mReLoadMount;
    /// <summary>
    /// The mount asset key is "mount/" plus this id, and the id also selects the sprite scale.
    /// </summary>
    int mMountID = 1;
    int mMountFrame = 1;

    /// <summary>
    /// Works like Sp_time and mTick for the wing, with a fixed gap of 0.12 s.
    /// </summary>
    float mMountSp_time;
    float mMountTick;
    float mMountGap = 0.12f;

    /// <summary>
    /// Placeholder collection from DisplayMap.GameItem. Its "default" sprite is shown while a mount
    /// loads.
    /// </summary>
    tk2dSpriteCollectionData tk2dSpriteDefault;

    void drawMount()
    {
        if (!mLoadMount || tk2dSpriteDefault == null)
            return;
        mMountSp_time += UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
        while (mMountTick < mMountSp_time)
        {
            if (mReLoadMount)
            {
                // The placeholder sprite goes up and mMountLoading is set before the request, so
                // the spinner shows until the real frames arrive.
                mMountTK2DSprite.SetSprite(tk2dSpriteDefault, "default");
                mMountLoading = true;
                mMountAnim = null;
                string name = "mount/" + mMountID.ToString();
                mReLoadMount = false;
                mMountAnim = mLoader.LoadAnim(name, false, false);

                // Scale by mount id: 1, 3 and 6 use 100, 2 uses 80, 4 uses 90 and 5 uses 95. Other
                // ids keep the previous scale.
                switch (mMountID)
                {
                    case 1:
                    case 3:
                    case 6:
                        mMountTK2DSprite.transform.localScale = new UnityEngine.Vector3(100, 100, 1);
                        break;
                    case 2:
                        mMountTK2DSprite.transform.localScale = new UnityEngine.Vector3(80, 80, 1);
                        break;
                    case 4:
                        mMountTK2DSprite.transform.localScale = new UnityEngine.Vector3(90, 90, 1);
                        break;
                    case 5:
                        mMountTK2DSprite.transform.localScale = new UnityEngine.Vector3(95, 95, 1);
                        break;
                }
            }
            if (mMountAnim != null)
            {
                tk2dSpriteCollectionData temp = mMountAnim.GetGameObject() as tk2dSpriteCollectionData;
                if (temp != null)
                {
                    mMountLoading = false;
                    mMountTK2DSprite.SetSprite(temp, mMountFrame.ToString());
                    int px = mMountAnim.mVDD.getPX(mMountFrame);
                    int py = mMountAnim.mVDD.getPy(mMountFrame);
                    // pxe works out to px and pye to py. With px 10 and py -4, the sprite is
                    // placed at (110, -134, -0.002).
                    int pxe = 24 - (24 - px);
                    int pye = 16 - (16 - py);
                    mMountTK2DSprite.gameObject.transform.localPosition = new UnityEngine.Vector3(100 + pxe, -130 + pye, -0.002f);
                    // Same 1, 2, 3, 0 frame cycle as the wing.
                    mMountFrame++;
                    if (mMountFrame > 3)
                    {
                        mMountFrame = 0;
                    }
                }
            }
            mMountTick += mMountGap;
        }
    }

    #endregion

    /// <summary>
    /// Rebuilds the target's enhancement levels from mTargetEquipWindow and writes "+N" labels for
    /// slots that SetDate turned on. It returns without changes when TargetID has no entry.
    /// </summary>
    public void Intensify()
    {
        lock (Global.mInterClient.mTargetEquipWindow)
        {
            if (!Global.mInterClient.mTargetEquipWindow.ContainsKey((int)TargetID))
                return;
            interEquipWindow = null;
            if (interEquipWindow == null)
            {
                interEquipWindow = new System.Collections.Generic.Dictionary<int, InterMsg.InterEquipWindow>();
                // The values come in untyped and are cast. Dictionary.Add throws if two records
                // share an mPosition.
                foreach (object c in Global.mInterClient.mTargetEquipWindow[(int)TargetID].Values)
                {
                    InterMsg.InterEquipWindow temp = (InterMsg.InterEquipWindow)c;
                    interEquipWindow.Add(temp.mPosition, temp);
                }
            }

            IntensifyData.Clear();
            IntensifyData = null;
            IntensifyData = new System.Collections.Generic.Dictionary<int, int>();

            foreach (InterMsg.InterEquipWindow tmp in interEquipWindow.Values)
            {
                // Positions 1xx, 2xx and 3xx with the same last two digits map to the same slot.
                // For example, 302 with level 7 stores IntensifyData[-6] = 7 and shows "+7" on
                // Label_Clothing if ClothingIcon is active. Position 311 and any unlisted position
                // are ignored.
                switch (tmp.mPosition)
                {
                    case 100:
                    case 200:
                    case 300:
                        IntensifyData.Add(-4, tmp.mLevel);
                        if (WeaponIcon.gameObject.activeSelf)
                        {
                            Label_Weapon.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 101:
                    case 201:
                    case 301:
                        IntensifyData.Add(-14, tmp.mLevel);
                        if (Necklace.gameObject.activeSelf)
                        {
                            Label_Necklace.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 102:
                    case 202:
                    case 302:
                        IntensifyData.Add(-6, tmp.mLevel);
                        if (ClothingIcon.gameObject.activeSelf)
                        {
                            Label_Clothing.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 103:
                    case 203:
                    case 303:
                        IntensifyData.Add(-10, tmp.mLevel);
                        if (LeftEarring.gameObject.activeSelf)
                        {
                            Label_LeftEarring.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 104:
                    case 204:
                    case 304:
                        IntensifyData.Add(-11, tmp.mLevel);
                        if (RightEarring.gameObject.activeSelf)
                        {
                            Label_RightEarring.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 105:
                    case 205:
                    case 305:
                        IntensifyData.Add(-12, tmp.mLevel);
                        if (LeftGloves.gameObject.activeSelf)
                        {
                            Label_LeftGloves.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 106:
                    case 206:
                    case 306:
                        IntensifyData.Add(-13, tmp.mLevel);
                        if (RightGloves.gameObject.activeSelf)
                        {
                            Label_RightGloves.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 107:
                    case 207:
                    case 307:
                        IntensifyData.Add(-16, tmp.mLevel);
                        if (Medal.gameObject.activeSelf)
                        {
                            Label_Medal.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 108:
                    case 208:
                    case 308:
                        IntensifyData.Add(-18, tmp.mLevel);
                        if (Waistband.gameObject.activeSelf)
                        {
                            Label_Waistband.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 109:
                    case 209:
                    case 309:
                        IntensifyData.Add(-20, tmp.mLevel);
                        if (Shoes.gameObject.activeSelf)
                        {
                            Label_Shoes.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 110:
                    case 210:
                    case 310:
                        IntensifyData.Add(-22, tmp.mLevel);
                        if (RightGem.gameObject.activeSelf)
                        {
                            Label_RightGem.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 112:
                    case 212:
                    case 312:
                        IntensifyData.Add(-8, tmp.mLevel);
                        if (HatIcon.gameObject.activeSelf)
                        {
                            Label_Hat.text = "+" + tmp.mLevel;
                        }
                        break;
                    case 311:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Opens the item tip for the first shown item whose mPosition equals key. If nothing matches,
    /// nothing happens.
    /// </summary>
    void ShowPanel(int key)
    {
        for (int i = 0; i < ItemItArr.Count; i++)
        {
            if (ItemItArr[i].mPosition == key)
            {
                ItemTipPanel.Instance.Init(ItemItArr[i], 0, string.Empty, true, true, (int)TargetID, false);
                // The x passed here is the world-space x of the item's texture.
                ItemTipPanel.Instance.SetLocalPositionX(ItemArr[ItemItArr[i].mPosition].gameObject.transform.position.x);
                // mItemTip is reparented first, so the localPosition set below is read in the same
                // parent space as the texture.
                mItemTip.parent = ItemArr[ItemItArr[i].mPosition].gameObject.transform.parent;
                // For weapon, clothing and hat, the tip is placed at the small icon rather than
                // the large figure layer that ItemArr holds for those positions.
                switch (ItemItArr[i].mPosition)
                {
                    case -8:
                    case -6:
                    case -4:
                        switch (ItemItArr[i].mPosition)
                        {
                            case -4:
                                mItemTip.localPosition = WeaponIcon.BuiTexture.gameObject.transform.localPosition;
                                break;
                            case -6:
                                mItemTip.localPosition = ClothingIcon.BuiTexture.gameObject.transform.localPosition;
                                break;
                            case -8:
                                mItemTip.localPosition = HatIcon.BuiTexture.gameObject.transform.localPosition;
                                break;
                        }
                        break;
                    default:
                        mItemTip.localPosition = ItemArr[ItemItArr[i].mPosition].gameObject.transform.localPosition;
                        break;
                }
                ItemTipPanel.Instance.mTargetTip = mItemTip.gameObject;
                mItemTip.gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Destroys the old badges and creates new ones from the live map entry in a fixed order. That
    /// order decides where each badge is placed. If the target is missing, it returns before
    /// anything is destroyed.
    /// </summary>
    void loadStat()
    {
        lock (Global.mInterClient.mMap.mMiniGhosts)
        {
            if (!Global.mInterClient.mMap.mMiniGhosts.ContainsKey(TargetID))
                return;
            for (int i = statArr.Count - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(statArr[i].gameObject);
            }
            statArr.Clear();
        }
        InterMsg.InterGhost temp;
        lock (Global.mInterClient.mMap.mMiniGhosts)
        {
            // temp is the shared map entry itself, which is read after the lock is released.
            temp = Global.mInterClient.mMap.mMiniGhosts[TargetID];
        }

        //元神 
        if (temp.yuanshenlevel > 0)
        {
            CreateStat("yuanshenb", 1);
        }
        //VIP 
        if (temp.mVip > 0)
        {
            CreateStat("huangguan", 2);
        }

        //鱼人 
        if (temp.mGuildTitle == 1000)
        {
            CreateStat("maozi", 3);
        }

        //大富翁 大财神 富甲天下
        if (temp.mGameMoney >= 100000 && temp.mGameMoney < 1000000)
            CreateStat("yuanbao3", 4);
        else if (temp.mGameMoney >= 1000000 && temp.mGameMoney < 10000000)
            CreateStat("yuanbao2", 5);
        else if (temp.mGameMoney >= 10000000)
            CreateStat("yuanbao1", 6);

        // Gemstone values 5, 6 and 7 use sprites "5" to "7" with ids 7 to 9.
        switch (temp.mGemStone)
        {
            case 5:
                CreateStat("5", 7);
                break;
            case 6:
                CreateStat("6", 8);
                break;
            case 7:
                CreateStat("7", 9);
                break;
        }

        //戒指处理
        InterMsg.InterItem EarringLeft = null;
        // For the listed ring types, both the sprite name and the badge id are the type id; for
        // example, 50108 gives sprite "50108" with id 50108, which Stat_Click matches.
        if (temp.mInfoItems.ContainsKey(-10))
        {
            EarringLeft = temp.mInfoItems[-10] as InterMsg.InterItem;
            switch (EarringLeft.mTypeID)
            {
                case 50103:
                case 50104:
                case 50105:
                case 50107:
                case 50108:
                case 50109:
                case 50110:
                case 50111:
                    CreateStat(EarringLeft.mTypeID.ToString(), EarringLeft.mTypeID);
                    break;
            }
        }
        if (temp.mInfoItems.ContainsKey(-11))
        {
            // The item at -11 is badged only when its type differs from the item at -10, so two
            // identical rings produce one badge.
            if (EarringLeft == null || EarringLeft.mTypeID != (temp.mInfoItems[-11] as InterMsg.InterItem).mTypeID)
            {
                EarringLeft = temp.mInfoItems[-11] as InterMsg.InterItem;
                switch (EarringLeft.mTypeID)
                {
                    case 50103:
                    case 50104:
                    case 50105:
                    case 50107:
                    case 50108:
                    case 50109:
                    case 50110:
                    case 50111:
                        CreateStat(EarringLeft.mTypeID.ToString(), EarringLeft.mTypeID);
                        break;
                }
            }
        }

        if (temp.mUpgradeCount >= 5)
        {
            mUpgradeCount = temp.mUpgradeCount;
            CreateStat("8", 10);
        }

        // The first seven badges go in a row at x = -218.86 + i × 70.75 and y -182.5, so index 6
        // sits at x 205.64. Indexes 7 and 8 go on a second row at about the row's two ends.
        float x = -218.86f;
        float xgap = 70.75f;
        for (int i = 0; i < statArr.Count; i++)
        {
            statArr[i].transform.localPosition = new UnityEngine.Vector3(x + (i * xgap), -182.5f, -2f);
            if (i == 6)
                break;
        }

        if (statArr.Count > 7)
        {
            statArr[7].transform.localPosition = new UnityEngine.Vector3(-219, -116, 0f);
            if (statArr.Count > 8)
            {
                statArr[8].transform.localPosition = new UnityEngine.Vector3(205f, -116, 0f);
            }
        }
    }

    /// <summary>
    /// Returns the main character's mGemStone, or 0 when there is no main character yet.
    /// </summary>
    public int CheckStarLevel()
    {
        if (Global.mInterClient.mMainCharacter == null)
            return 0;
        return Global.mInterClient.mMainCharacter.mGemStone;
    }

    /// <summary>
    /// Returns the last decimal digit of num: 1234 gives 4, and -7 gives 7 because only the final
    /// character is parsed.
    /// </summary>
    public int GetLastInt(int num)
    {
        string str = num.ToString();
        str = str.Substring(str.Length - 1);
        int b = 0;
        int.TryParse(str, out b);
        return b;
    }

    /// <summary>
    /// Each call loads and instantiates the badge prefab under StatPanel at scale 43.2. It stores
    /// this panel's GameObject and id on the badge, and appends it to statArr.
    /// </summary>
    void CreateStat(string str, int id)
    {
        UnityEngine.GameObject _itemBG = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)(UnityEngine.Resources.Load(
            "OtherPlayerStatus/Prefab/PropertyStatItem")));
        _itemBG.transform.parent = StatPanel.transform;
        _itemBG.transform.localScale = new UnityEngine.Vector3(43.2f, 43.2f, 1f);
        AttributeStatItem temp = _itemBG.GetComponent<AttributeStatItem>();
        temp._Target = gameObject;
        temp.ItemBg.spriteName = str;
        temp.ButtonId = id;
        statArr.Add(temp);
    }

    /// <summary>
    /// Sets the popup text for a badge id, using NGUI colour markup. It places the popup 90 units
    /// right of the badge that has this id, at y -200. An unknown id leaves the old text but still
    /// opens the popup.
    /// </summary>
    public void Stat_Click(int id)
    {
        switch (id)
        {

            //元神0 
            case 1:
                // The soul level is read live from the map. If the target is gone, the previous
                // text stays.
                lock (Global.mInterClient.mMap.mMiniGhosts)
                {
                    if (Global.mInterClient.mMap.mMiniGhosts.ContainsKey(TargetID))
                    {
                        InterMsg.InterGhost temp = Global.mInterClient.mMap.mMiniGhosts[TargetID];
                        StatLabel.text = "[f29e0c]元神" + temp.yuanshenlevel.ToString() + "级[-]";
                    }
                }
                break;
            //VIP 
            case 2:
                StatLabel.text = "[f29e0c]VIP会员[-]";
                break;
            //鱼人 
            case 3:
                StatLabel.text = "[f29e0c]行会老大[-]";
                break;

            //大富翁 大财神 富甲天下
            case 4:
                StatLabel.text = "[f29e0c]大富翁[-]";
                break;
            case 5:
                StatLabel.text = "[f29e0c]大财神[-]";
                break;
            case 6:
                StatLabel.text = "[f29e0c]富甲天下[-]";
                break;

            //三级魔戒
            case 7:
                StatLabel.text = "[f29e0c]五芒星耀[-]";
                break;
            case 8:
                StatLabel.text = "[f29e0c]六合凤翼[-]";
                break;
            case 9:
                StatLabel.text = "[f29e0c]七曜龙焰[-]";
                break;
            //全身强化
            case 10:
                // Shows the mUpgradeCount stored by the last loadStat.
                StatLabel.text = "[f29e0e]全身强化" + mUpgradeCount + "级[-]";
                break;
            //糖果戒指
            case 50103:
                StatLabel.text = "[f29e0c]麻痹神戒[-]";
                break;
            case 50104:
                StatLabel.text = "[f29e0c]护身神戒[-]";
                break;
            case 50105:
                StatLabel.text = "[f29e0c]复活神戒[-]";
                break;
            case 50107:
                StatLabel.text = "[f29e0c]反击神戒[-]";
                break;
            case 50108:
                StatLabel.text = "[f29e0c]隐身神戒[-]";
                break;
            case 50109:
                StatLabel.text = "[f29e0c]嗜血神戒[-]";
                break;
            case 50110:
                StatLabel.text = "[f29e0c]幸运神戒[-]";
                break;
            case 50111:
                StatLabel.text = "[f29e0c]暴击神戒[-]";
                break;
        }
        for (int i = 0; i < statArr.Count; i++)
        {
            if (statArr[i].ButtonId == id)
            {
                StatExPanel.transform.localPosition = new UnityEngine.Vector3(statArr[i].transform.localPosition.x + 90f, -200f, -1f);
            }
        }
        // Cleared so that the next message 11 in OnMouseEvent only arms closing, rather than
        // closing the popup that was just opened.
        ShowPanelOver2 = false;
        StatExPanel.SetActive(true);
    }

    public void ShowRolePanel()
    {
        RoleButton.spriteName = "biapqian_a";
        SoulButton.spriteName = "biapqian_b";
        MountButton.spriteName = "biapqian_b";
        RoleButton.height = 50;
        SoulButton.height = MountButton.height = 39;
        IsRolePanel = true;
        Sprite_YuanShenLevel.gameObject.SetActive(false);
        Label_Power.gameObject.SetActive(true);
        Label_RoleYuanShen.gameObject.SetActive(true);
        Sprite_YuanShen.gameObject.SetActive(true);
        Clothing.gameObject.SetActive(true);
        YuanShenBG.SetActive(false);
        Power_Title.SetActive(true);
        SoulItemBg.SetActive(false);
        RoleItemBg.SetActive(true);
        // Slot containers return to local zero before SetDate, which undoes the offsets from
        // ShowSoulPanel.
        obj_LeftEarring.transform.localPosition = UnityEngine.Vector3.zero;
        obj_RightEarring.transform.localPosition = UnityEngine.Vector3.zero;
        obj_LeftGloves.transform.localPosition = UnityEngine.Vector3.zero;
        obj_RightGloves.transform.localPosition = UnityEngine.Vector3.zero;
        obj_Shoes.transform.localPosition = UnityEngine.Vector3.zero;
        obj_Necklace.transform.localPosition = UnityEngine.Vector3.zero;
        obj_Waistband.transform.localPosition = UnityEngine.Vector3.zero;
        // Clothing is turned on before this call. SetDate never hides Clothing once the target is
        // found, so the role figure keeps its body layer.
        SetDate();

        mRolePanel.SetActive(true);
        mMountPanel.SetActive(false);
        // A wing frame every 0.06 s on this tab.
        mGap = 0.06f;
    }

    public void ShowSoulPanel()
    {
        SoulButton.spriteName = "biapqian_a";
        RoleButton.spriteName = "biapqian_b";
        MountButton.spriteName = "biapqian_b";
        SoulButton.height = 50;
        RoleButton.height = MountButton.height = 39;
        IsRolePanel = false;
        // SetDate runs before the hides below. Its items switch their target textures on, and the
        // SetActive(false) calls that follow decide what finally shows in soul mode.
        SetDate();
        Sprite_YuanShenLevel.gameObject.SetActive(true);
        Label_Power.gameObject.SetActive(true);
        Power_Title.SetActive(true);
        Label_RoleYuanShen.gameObject.SetActive(true);
        Sprite_YuanShen.gameObject.SetActive(true);
        Clothing.gameObject.SetActive(false);
        Weapon.gameObject.SetActive(false);
        Hat.gameObject.SetActive(false);
        Wing.gameObject.SetActive(false);
        WingIcon.gameObject.SetActive(false);
        RoleItemBg.SetActive(false);
        SoulItemBg.SetActive(true);
        YuanShenBG.SetActive(true);
        obj_LeftEarring.transform.localPosition = new UnityEngine.Vector3(0, 43, 0);
        obj_RightEarring.transform.localPosition = new UnityEngine.Vector3(0, 43, 0);
        obj_LeftGloves.transform.localPosition = new UnityEngine.Vector3(0, 94, 0);
        obj_RightGloves.transform.localPosition = new UnityEngine.Vector3(0, 94, 0);
        obj_Shoes.transform.localPosition = new UnityEngine.Vector3(-84.7f, 0, 0);
        obj_Necklace.transform.localPosition = new UnityEngine.Vector3(0, -430, 0);
        obj_Waistband.transform.localPosition = new UnityEngine.Vector3(-42.2f, 0, 0);
        Label_Weapon.text = string.Empty;
        Label_Necklace.text = string.Empty;
        Label_Clothing.text = string.Empty;
        Label_LeftEarring.text = string.Empty;
        Label_RightEarring.text = string.Empty;
        Label_LeftGloves.text = string.Empty;
        Label_RightGloves.text = string.Empty;
        Label_Medal.text = string.Empty;
        Label_Waistband.text = string.Empty;
        Label_Shoes.text = string.Empty;
        Label_RightGem.text = string.Empty;
        Label_Hat.text = string.Empty;

        mRolePanel.SetActive(true);
        mMountPanel.SetActive(false);
        mGap = 0.06f;
    }

    /// <summary>
    /// Does not call SetDate. Because drawWing also runs while the mount panel is open, the wing
    /// clock keeps ticking at the slower 0.4 s gap, but no frames are drawn while mRolePanel is
    /// off.
    /// </summary>
    public void ShowMountPanel()
    {
        MountButton.spriteName = "biapqian_a";
        RoleButton.spriteName = "biapqian_b";
        SoulButton.spriteName = "biapqian_b";
        MountButton.height = 50;
        RoleButton.height = SoulButton.height = 39;
        mMountPanel.SetActive(true);
        mRolePanel.SetActive(false);
        mGap = 0.4f;
    }

    /// <summary>
    /// Clothing gets a fixed position. Hat and weapon offsets depend on
    /// Global.mInterClient.mMainCharacter.mGender, with 201 using the first pair and any other
    /// value the second.
    /// </summary>
    void RoleCWHPos()
    {
        Clothing.transform.localPosition = new UnityEngine.Vector3(-9f, -36, -2);

        if (Global.mInterClient.mMainCharacter.mGender == 201) //女
        {
            Hat.transform.localPosition = new UnityEngine.Vector3(-9f, 34f, -3);
            Weapon.transform.localPosition = new UnityEngine.Vector3(-92f, 7f, -4);
        }
        else
        {
            Hat.transform.localPosition = new UnityEngine.Vector3(-9f, 35f, -3);
            Weapon.transform.localPosition = new UnityEngine.Vector3(-102f, -5f, -4);
        }
    }

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// Passed as the object param of Global.netload.LoadData, so that LoadDone1 gets both the
    /// target texture and whether it is a figure layer.
    /// </summary>
    private class LoadParam
    {
        public bool isCWHRole;
        public UITexture texture;
    }
}
