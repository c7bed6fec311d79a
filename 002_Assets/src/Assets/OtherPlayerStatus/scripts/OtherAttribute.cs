/*
 * Shows another player's equipment and combat attributes in a status panel. Init picks the target
 * name, taking it either from its argument or from the static name remembered by the previous
 * Init, and Start asks the client for that player's info by name. When message 12945 arrives with
 * a player_id, the id is looked up in the map's ghost table and every slot is reset. The player's
 * items are then routed to slots through the position map built in Awake, and the cached ghost
 * drives all labels in _UpdateAttribute. A button, shown only when the local character is level 80
 * or above, flips between the equipment and magic panels.
 */
using UnityEngine;
using ZalvaNo;
using InterMsg;
using System.Collections.Generic;

public class OtherAttribute : CustomBehavior
{
    /// <summary>
    /// Shared across instances and read by OtherMount, so opening the panel with a null argument
    /// reuses the last target set by Init.
    /// </summary>
    public static string lastCharacterName = string.Empty;

    public UISprite suitMark1;
    public UISprite suitMark2;

    /// <summary>
    /// SetAllEquipEmpty calls Init on each of these, so every slot must be assigned before a player
    /// update arrives.
    /// </summary>
    public EquipItem toukui, xianglian, wuqi, xunzhang, huwanZuo, huwanYou, jiezhiZuo, jiezhiYou, 
                     mianJia, yifu, yaodai, xiezi, jianJia, huXi, zuShi, xuefu, anqi, hudun, hunzhu;

    public EquipItem moGuan, moJing, moJin, moYu, moLian, moGu;
    
    /// <summary>
    /// Badges made by CreateStat collect here so that LoadStat can give them all the same transform
    /// and size after creating them.
    /// </summary>
    private List<AttributeStatItem> statArr = new List<AttributeStatItem>();

    public UILabel nameLbl;
    public UISprite Job;

    public UILabel Level,
   Power, life, magic, neiGong,

 DC, MC, SC, AC, MAC, ZhunQue, ShanBi, BaoJi, LUK, Curse, BaoJiForce;
    //状态
    public UIButton magicSwitchButton;
    public GameObject equipmentPanel, magicPanel;

    public UISlider lifeBar, magicBar, neiGongBar;
    public CharacterShow characterShow;
    private string targetName;
    private float hideAfter = -1;

    /// <summary>
    /// Keys are the negative equipment position codes used as keys of the player's item table; the
    /// map is filled once in Awake.
    /// </summary>
    private Dictionary<int, EquipItem> equipDic = new Dictionary<int, EquipItem>();

    public GameObject itemPanel;

    InterGhost interGhost;

    float updateTime = 0; 
    
    /// <summary>
    /// 0 while the equipment panel is shown, 1 while the magic panel is shown.
    /// </summary>
    private int currentPage = 0;
    
    private void Awake()
    {
        // Dictionary.Add throws on a repeated key, so each position code may appear only once;
        // positions left out here are ignored when items are routed.
        equipDic.Add(-4, wuqi);
        equipDic.Add(-6, yifu);
        equipDic.Add(-8, toukui);
        equipDic.Add(-10, jiezhiZuo);
        equipDic.Add(-11, jiezhiYou);
        equipDic.Add(-12, huwanZuo);
        equipDic.Add(-13, huwanYou);
        equipDic.Add(-14, xianglian);

        equipDic.Add(-16, xunzhang);
        equipDic.Add(-18, yaodai);
        equipDic.Add(-20, xiezi);

        equipDic.Add(-142, jianJia);
        equipDic.Add(-140, mianJia);
        equipDic.Add(-144, huXi);
        equipDic.Add(-146, zuShi);
        equipDic.Add(-74, anqi);
        equipDic.Add(-70, xuefu);
        equipDic.Add(-76, hunzhu);
        equipDic.Add(-72, hudun);

        equipDic.Add(-160, moGuan);
        equipDic.Add(-164, moJing);
        equipDic.Add(-162, moJin);
        equipDic.Add(-168, moYu);
        equipDic.Add(-166, moLian);
        equipDic.Add(-170, moGu);
    }

    private void Start()
    {
        // Init must run before Start; if targetName is still null, no info request is sent.
        if (targetName == null)
        {
            Debug.Log("empty character name");
        }
        else
        {
            Global.mInterClient.InfoPlayer(targetName);
        }
        // Gated on the local main character's level, not on the viewed player's level, which gates
        // the four extra slots in SetPlayerEquip.
        magicSwitchButton.gameObject.SetActive(Global.mInterClient.mMainCharacter.mLevel >= 80);
        // Start runs once per component, so the handler is added once.
        magicSwitchButton.onClick.Add(new EventDelegate(OnEquipPanelButtonClick));
    }

    private void Update()
    {
    }
    public override void Init(object param)
    {
        // A null argument reuses the remembered name; a non-string argument makes targetName null
        // and also stores null as the remembered name.
        if (param == null)
        {
            targetName = lastCharacterName;
        }
        else
        {
            targetName = param as string;
            lastCharacterName = targetName;
        }
    }
    private void OnEnable()
    {
        // Listens only while enabled, paired with the removal in OnDisable.
        MsgDispatch.AddListener(12945,
                new System.Action<object>(UpdatePlayerShow));
    }

    private void OnDisable()
    {
        MsgDispatch.RemoveListener(12945,
                new System.Action<object>(UpdatePlayerShow));
    }
    public void UpdatePlayerShow(System.Object param)
    {
        // Any other payload type is ignored; the uint cast unboxes, so player_id must be stored as
        // a boxed uint, and a missing key throws.
        Dictionary<object, object> d_t = param as Dictionary<object, object>;

        if (d_t != null)
        {
            uint nPlayerId = (uint)d_t["player_id"];
            SetPlayerEquip(nPlayerId);
        }
    }

    /// <summary>
    /// Clears every slot, including the level-gated and magic ones, so items of a previously shown
    /// player don't remain.
    /// </summary>
    public void SetAllEquipEmpty()
    {
        toukui.Init();
        xianglian.Init();
        wuqi.Init();
        xunzhang.Init();
        huwanZuo.Init();
        huwanYou.Init();
        jiezhiZuo.Init();
        jiezhiYou.Init();

        jianJia.Init();
        yifu.Init();
        yaodai.Init();
        xiezi.Init();
        mianJia.Init();
        huXi.Init();
        zuShi.Init();
        anqi.Init();
        xuefu.Init();
        hunzhu.Init();
        hudun.Init();

        moGuan.Init();
        moJing.Init();
        moJin.Init();
        moYu.Init();
        moLian.Init();
        moGu.Init();
    }

    public void SetEquipInfo(EquipItem equipItem, InterItem it, int targetID)
    {
        equipItem.SetEquipInfo(it, targetID);
    }

    public void SetPlayerEquip(uint playerId)
    {
        // Clearing comes first, so if the player is no longer in the map the slots stay empty,
        // while the labels keep showing the previous player because interGhost is not replaced.
        SetAllEquipEmpty();
        InterGhost toPlayerIG = GetPlayer(playerId);
        if (toPlayerIG == null)
        {
            return;
        }
        int level = toPlayerIG.mLevel;
        // Passing true activates the four extra slots; for example, a level 85 player shows them
        // and a level 79 player hides them.
        if (level >= 80)
        {
            HideFourEquip(true);
        }
        else
        {
            HideFourEquip(false);
        }
        
        foreach (int pos in toPlayerIG.mInfoItems.Keys)
        {
            InterItem it = toPlayerIG.mInfoItems[pos] as InterItem;

            // Positions not in equipDic, such as the -122 to -128 range routed by OtherMount, come
            // back null and are skipped.
            EquipItem eq = TryGetEquip(pos);
            if (eq != null)
            {
                SetEquipInfo(eq, it, (int)toPlayerIG.mID);

            }
        }
        
        characterShow.LoadCharacter(toPlayerIG);

        // Cached before _UpdateAttribute, which reads only this field.
        interGhost = toPlayerIG;

        _UpdateAttribute();
    }

    private void HideFourEquip(bool result)
    {
        jianJia.gameObject.SetActive(result);
        mianJia.gameObject.SetActive(result);
        huXi.gameObject.SetActive(result);
        zuShi.gameObject.SetActive(result);
    }

    /// <summary>
    /// Static so OtherMount can reuse it. Returns null when the map, its ghost table or the id is
    /// missing; the check and the read both happen under one lock on the table.
    /// </summary>
    public static InterGhost GetPlayer(uint targetID)
    {
        if (Global.mInterClient.mMap == null || Global.mInterClient.mMap.mMiniGhosts == null)
        {
            return null;
        }
        lock (Global.mInterClient.mMap.mMiniGhosts)
        {
            if (!Global.mInterClient.mMap.mMiniGhosts.ContainsKey(targetID))
            {
                return null;
            }
            return Global.mInterClient.mMap.mMiniGhosts[targetID];
        }
    }

    /// <summary>
    ///item icon
    /// </summary>
    /// <param name="str"></param>
    /// <param name="id"></param>
    private void CreateStat(string str, int id)
    {
        // Loads the badge prefab from Resources on each call and sets its collider to 90 by 90,
        // keeping the prefab's own depth.
        GameObject go = (GameObject)Instantiate(Resources.Load("OtherPlayerStatus/Prefab/PropertyStatItem"));
        BoxCollider box = go.GetComponent<BoxCollider>();
        box.size = new Vector3(90,90,box.size.z);
        AttributeStatItem ss = go.GetComponent<AttributeStatItem>();
        // The badge gets this panel as its target, plus its sprite name and a button id that
        // identifies the badge kind.
        ss._Target = this.gameObject;
        ss.ItemBg.spriteName = str;
        ss.ButtonId = id;
        statArr.Add(ss);
    }

    

    public void Stat_Click(int id)
    {
    }
    /// <summary>
    /// 神力几个装备
    /// </summary>
    /// <param name="isDisplay"></param>
    private void HideGodStoveItems(bool isDisplay)
    {
        // True shows these four slots, false hides them.
        xuefu.gameObject.SetActive(isDisplay);
        anqi.gameObject.SetActive(isDisplay);
        hudun.gameObject.SetActive(isDisplay);
        hunzhu.gameObject.SetActive(isDisplay);
    }

    private void LoadStat(InterGhost ig)
    {
       
        // Badges are created in a fixed order: element level, VIP, guild title of exactly 1000,
        // money tier, gem count, ring effects, upgrade count.
        if (ig.yuanshenlevel >= 1)
        {
            CreateStat("yuanshenb", 1);
        }
      

        if (ig.mVip >= 1)
        {
            CreateStat("huangguan", 2);
        }

        if (ig.mGuildTitle == 1000)
        {
            CreateStat("maozi", 3);
        }

        // Money tiers are exclusive: 100000 to 999999 gives id 4, 1000000 to 9999999 gives id 5,
        // and 10000000 or more gives id 6; for example, 2500000 picks yuanbao2. Below 100000 no
        // money badge is made.
        if (ig.mGameMoney >= 100000 && ig.mGameMoney < 1000000)
        {
            CreateStat("yuanbao3", 4);
        }
        else if (ig.mGameMoney >= 1000000 && ig.mGameMoney < 10000000)
        {
            CreateStat("yuanbao2", 5);
        }
        else if (ig.mGameMoney >= 10000000)
        {
            CreateStat("yuanbao1", 6);
        }

        int GemStoneCount = ig.mGemStone;

        // Only counts 5 through 10 make a badge; the sprite name is the count itself, e.g. "7",
        // and starLevelDictionary must hold a key for each of these counts.
        if (5 <= GemStoneCount && GemStoneCount <= 10)
        {
            string strGemStoneCount = GemStoneCount.ToString();
            int id = AttributeUtil.starLevelDictionary[GemStoneCount];
            CreateStat(strGemStoneCount, id);
        }

        // Maps effect indexes to item numbers; index 4 has no entry, so it never yields a badge.
        // The item number serves as both sprite name and id.
        Dictionary<int, int> ringEffect_item = new Dictionary<int, int>();
        ringEffect_item.Add(1, 50103);
        ringEffect_item.Add(2, 50104);
        ringEffect_item.Add(3, 50105);
        ringEffect_item.Add(5, 50107);
        ringEffect_item.Add(6, 50108);
        ringEffect_item.Add(7, 50109);
        ringEffect_item.Add(8, 50110);
        ringEffect_item.Add(9, 50111);

        // The effect mask is passed as a base-2 string, so 5 becomes "101", and hasRingEffect
        // decides for each index whether that effect is present.
        string bitString = System.Convert.ToString(ig.mEquipEffect, 2);
        foreach (KeyValuePair<int, int> kvp in ringEffect_item)
        {
            if (new AttributeUtil().hasRingEffect(bitString, kvp.Key))
            {
                CreateStat(kvp.Value.ToString(), kvp.Value);
            }

        }

        if (ig.mUpgradeCount >= 6)
        {
            CreateStat("qianghua", 100);
        }

        // Runs over every badge in statArr, resetting its position and scale and setting depth 12
        // and a 90 by 90 size.
        for (int i = 0; i < statArr.Count; ++i)
        {
            statArr[i].transform.localPosition = Vector3.zero;
            statArr[i].transform.localScale = Vector3.one;
            statArr[i].ItemBg.depth = 12;
            statArr[i].ItemBg.width = 90;
            statArr[i].ItemBg.height = 90;
        }
    }

    private EquipItem TryGetEquip(int pos)
    {
        // Returns null for positions that have no slot.
        if (equipDic.ContainsKey(pos))
        {
            return equipDic[pos];
        }
        return null;
    }

    public void _UpdateAttribute()
    {
        // Returns without change until a player has been found, since every label reads
        // interGhost.
        if (Global.mInterClient == null || interGhost == null) return;
        // Only the text after the first '-' is shown, so "S1-Hero" shows "Hero"; a name without
        // '-' leaves the label unchanged.
        string[] tmpName =interGhost.mName.Split('-');
        if (tmpName.Length > 1)
        {
            nameLbl.text = tmpName[1];
        }
        

        Power.text = interGhost.mAllce.ToString();
        UpdateSuit(interGhost.mSuitMark);
        // The maximum is shown on both sides and the bar is full, since only the maximum values
        // are read for life, magic and neiGong.
        life.text = interGhost.mMaxHp.ToString() + "/" + interGhost.mMaxHp.ToString();
        lifeBar.value = 1f;

        magic.text = interGhost.mMaxMp.ToString() + "/" + interGhost.mMaxMp.ToString();
        magicBar.value = 1f;

        neiGong.text = interGhost.mMaxNeiGong.ToString() + "/" + interGhost.mMaxNeiGong.ToString();
        neiGongBar.value = 1f;

        // Ranges read as minimum-maximum; for example, mDC 10 and mMaxDC 25 give "10-25".
        DC.text = interGhost.mDC + "-" + interGhost.mMaxDC;
        MC.text = interGhost.mMC + "-" + interGhost.mMaxMC;
        SC.text = interGhost.mSC + "-" + interGhost.mMaxSC;
        AC.text = interGhost.mAC + "-" + interGhost.mMaxAC;
        MAC.text = interGhost.mMAC + "-" + interGhost.mMaxMAC;

        ZhunQue.text = interGhost.mAccuracy.ToString();
        ShanBi.text = interGhost.mDodge.ToString();
        // The crit rate is stored in hundredths of a percent, so 1234 shows as "12.34%".
        BaoJi.text = ((float)interGhost.mCritRate / 100).ToString("#0.00")+"%";
        BaoJiForce.text = interGhost.mCritical.ToString();
        Curse.text = interGhost.mPKValue.ToString();

        UpdateLuck();
        UpdateLevel();
        UpdateJob();

    }

    private void UpdateLuck()
    {

        LUK.text = interGhost.mLuckyValue.ToString();
    }
    private void UpdateLevel()
    {
        // Shifts the label 12 units left for each character beyond three: "100" lands at x -124
        // and "85" at -112. Reborn text adds the "[n转]" suffix, uses six characters as the base
        // and adds a 35-unit shift, so "85[2转]" lands at -159.
        if (interGhost.mRebornLevel <= 0)
        {
            Level.text = interGhost.mLevel.ToString();
            Level.transform.localPosition =
           new Vector3(-120 - (Level.text.Length - 3) * 12 - 4, -1, 0);
        }
        else
        {
            Level.text = interGhost.mLevel.ToString() +"[" + interGhost.mRebornLevel + "转]";
            Level.transform.localPosition =
                  new Vector3(-120 - (Level.text.Length - 6) * 12 -35 -4, -1, 0);
        }

    }
    private void UpdateJob()
    {
        // Any other job value leaves the previous icon in place.
        switch (interGhost.mGhostJob)
        {
            case Global.JOB_WARRIOR:
                Job.spriteName = "zhanshi";

                break;
            case Global.JOB_MAGICOR:
                Job.spriteName = "fashi";
                break;
            case Global.JOB_TAOIST:
                Job.spriteName = "daoshi";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 称号
    /// </summary>
    /// <param name="suitMark"></param>
    private void UpdateSuit(int suitMark)
    {
        int ba, shen, zai;
        // ParseSuit splits the mark into three parts; only ba and shen are used here.
        Global.ParseSuit(suitMark, out ba, out shen, out zai);
        // A ba of 1, 2 or 3 puts its rank icon in the first mark; other values leave the first
        // mark as it was.
        switch (ba)
        {
            case 1:
                suitMark1.gameObject.SetActive(true);
                suitMark1.spriteName = "rank_icon_ba";
                suitMark1.name = "100";

                break;
            case 2:
                suitMark1.gameObject.SetActive(true);
                suitMark1.spriteName = "rank_icon_sheng";
                suitMark1.name = "100";
                break;
            case 3:
                suitMark1.gameObject.SetActive(true);
                suitMark1.spriteName = "rank_icon_zai";
                suitMark1.name = "100";
                break;
        }

        // The numbered shen icon, e.g. "rank_icon_shen3" for shen 3, goes to the second mark when
        // ba is set and to the first mark otherwise.
        if (shen > 0)
        {
            if (ba > 0)
            {
                suitMark2.gameObject.SetActive(true);
                suitMark2.spriteName = "rank_icon_shen" + shen;
                suitMark2.name = shen.ToString();
            }
            else
            {
                suitMark1.gameObject.SetActive(true);
                suitMark1.spriteName = "rank_icon_shen" + shen;
                suitMark1.name = shen.ToString();
            }
        }
    }

    void OnEquipPanelButtonClick()
    {
        // The button label names the page the next click will open; the button needs a child named
        // "Text" that has a UILabel.
        switch (currentPage)
        {
            case 0:
                equipmentPanel.SetActive(false);
                magicPanel.SetActive(true);
                magicSwitchButton.transform.Find("Text").GetComponent<UILabel>().text = "角  色";
                currentPage = 1;
                break;
            case 1:
                equipmentPanel.SetActive(true);
                magicPanel.SetActive(false);
                magicSwitchButton.transform.Find("Text").GetComponent<UILabel>().text = "魔  饰";
                currentPage = 0;
                break;
        }   
    }
}
