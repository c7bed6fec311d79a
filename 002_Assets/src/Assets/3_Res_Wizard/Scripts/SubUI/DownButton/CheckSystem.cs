/*
 * Runs a pop-up tip (TipsObj) that offers to use or buy a consumable, repair oil or HP stone, and
 * also starts auto fighting on listed maps. Item change notices go through WaitItemChange into
 * Process_Item_Change; GetItemDesp fetches the item definition, checks level and job, and queues
 * the type ID in TipObjID. ShowTipObj takes the front of that queue into the tip, spins the icon
 * until it loads, and may start a 5 second countdown that ends in UseOrBuyItem. When the item is
 * missing and QuickBuy is set, UseOrBuyItem requests a shop page, Process_NPCShop finds the goods,
 * GetBuyItemDesp shows a confirm window and SureBuy sends the purchase after a currency check.
 * Separately, panel and PK messages reach StartCheckState, which polls every second on listed maps
 * and schedules StartFight after 5 idle seconds.
 */
using System.Collections;
using System.Collections.Generic;
using InterMsg;
using ZalvaNo;
using UnityEngine;

public class CheckSystem : MonoBehaviour
{
    public UILabel ItemName;
    public UILabel ItemNum;
    public UILabel DespLabel;
    public UILabel ButtonFont;
    public UISprite BGSprite;
    public UISprite ItemEffect;
    public UISprite SelectedEffect;
    public UITexture Loading;
    public UITexture ItemTexture;
    public GameObject TipsObj;

    //点击使用的物品ID
    public int UseItemID = 0;
    //是否快速购买
    public bool QuickBuy = false;
    //是否需要计时
    bool CountTime = false;
    //显示装备tips
    bool ShowEquipTip = false;


    /// <summary>
    /// Type ID that ShowTipObj handles as repair oil; HasRepairOil searches the bag slots for it.
    /// </summary>
    int OilID = 10183;
    /// <summary>
    /// Type ID that CheckHPStone queues when no stone is found; ShowTipObj always sets QuickBuy for
    /// it.
    /// </summary>
    int StoneID = 120109;
    /// <summary>
    /// Type IDs that GetExpendItemIDByPos accepts as consumables; an item of any other type yields
    /// 0 and no tip.
    /// </summary>
    List<int> ExpendItemID = new List<int>();
    /// <summary>
    /// Queue of type IDs waiting to be shown, read and removed at index 0 by ShowTipObj.
    /// GetItemDesp and CheckHPStone append without a duplicate check, so the same ID can be queued
    /// twice.
    /// </summary>
    List<int> TipObjID = new List<int>();
    /// <summary>
    /// Optional tip text per type ID; when an ID has no entry DespLabel keeps its previous text,
    /// because Clear does not reset it.
    /// </summary>
    Dictionary<int, string> ItemTipDesp = new Dictionary<int, string>();
    //需要约束的地图ID
    string[] mapNeedAutoFight = new string[] { "fmfx", "tiankong", "cmsd", "emjt", "chmz", "hywm", "ymwz", "jssd", "hasd", "xzw", "hldx" };
    //使用装备页面选择特效图片序号(1 - 4)
    int SelectedState = 1;
    /// <summary>
    /// Set by GetItemDespByID from the item quality and applied in LoadDone, so the definition
    /// lookup has to run before the icon arrives.
    /// </summary>
    string EffectColor = string.Empty;
    /// <summary>
    /// Copied from UseItemID in UseOrBuyItem before CloseThis runs Clear and resets UseItemID to 0,
    /// so the shop steps still know what to buy.
    /// </summary>
    int BuyItemID = 0;
    /// <summary>
    /// Bag position of the last consumable sent to GetItemDesp. A later change to a slot that no
    /// longer holds a consumable closes the tip only when it matches this position; 0 is both the
    /// reset value and a valid position.
    /// </summary>
    int CachePos = 0;
    /// <summary>
    /// ShopID, GoodID and GoodPos are copied from the shop reply in Process_NPCShop and passed
    /// unchanged to NpcBuy in SureBuy.
    /// </summary>
    uint ShopID = 0;
    int GoodID = 0;
    int GoodPos = 0;

    /// <summary>
    /// Currency code of the matched goods; only PriceType % 100 is read, so 101 is handled like 1.
    /// </summary>
    int PriceType = 0;
    int GoodPrice = 0;
    /// <summary>
    /// Seconds left in the use countdown; Clear puts it back to 5.
    /// </summary>
    int TimeLimit = 5;
    /// <summary>
    /// Every item panel click, double click or close message resets the fight check, PK flag and
    /// CanSellRet messages rerun the map check, and shop list results go to Process_NPCShop.
    /// Listeners are added on each enable.
    /// </summary>
    void OnEnable()
    {
        MsgDispatch.AddListener((int)MsgID.ItemChangePanelEquipDoubleClick, ReSetState);
        MsgDispatch.AddListener((int)MsgID.ItemChangePanelEquipClick, ReSetState);
        MsgDispatch.AddListener((int)MsgID.ItemChangePanelPackClick, ReSetState);
        MsgDispatch.AddListener((int)MsgID.ItemChangePanelPackDoubleClick, ReSetState);
        MsgDispatch.AddListener((int)MsgID.ItemChangePanelExpendClick, ReSetState);
        MsgDispatch.AddListener((int)MsgID.ItemChangerPanelClose, ReSetState);
        MsgDispatch.AddListener((int)MsgID.PKFlagChanged, StartCheckState);
        MsgDispatch.AddListener((int)MsgID.VCoinShopListResult, Process_NPCShop);
        MsgDispatch.AddListener((int)MsgID.CanSellRet, StartCheckState);
    }

    /// <summary>
    /// A null param is ignored; any other value is handled later through a coroutine.
    /// </summary>
    void Item_Change(object param)
    {
        //确保物品释放之后重新赋值
        if (param != null)
        {
            StartCoroutine(WaitItemChange(param));
        }


    }

    IEnumerator WaitItemChange(object param)
    {
        // The wait is 3 seconds only when LoadingPanel.Instance exists at the time of the call,
        // otherwise 0.
        float wait = 0;
        if (LoadingPanel.Instance != null)
        {
            wait += 3;
        }

        yield return new WaitForSeconds(wait);
        if (param != null)
        {
            Process_Item_Change(param);
        }
    }

    void Process_Item_Change(object param)
    {
        if (param != null)
        {
            // Expects a Dictionary<string, int> with a "position" key; other types are ignored,
            // and a dictionary without that key throws KeyNotFoundException.
            Dictionary<string, int> paramInfo = param as Dictionary<string, int>;
            if (paramInfo != null)
            {
                int pos = (int)paramInfo["position"];
                // Positions listed in IsEquipInRole return here before any other check.
                if (IsEquipInRole(pos) == true)
                {
                    return;
                }
                //判断血瓶石头状态
                if (pos == (int)EquipType.XT_XPSHOE)
                {
                    CancelInvoke("CheckHPStone");
                    Invoke("CheckHPStone", 0.5f);
                }



                //判断消耗品 -后台改过位置，保存1 - 49
                if (pos >= 0 && pos < (int)BagType.DEPOT_SIZE)
                {
                    // Within the bag range only slots holding a consumable type start a definition
                    // check, and CachePos remembers that slot for the close rule below.
                    int itemID = GetExpendItemIDByPos(pos);
                    if (itemID > 0)
                    {
                        CachePos = pos;
                        StartCoroutine(GetItemDesp(itemID));
                    }
                    else
                    {
                        // The slot holds no consumable now; the open tip closes only when this is
                        // the slot that opened it, so changes to other slots leave it up.
                        if (TipsObj.activeSelf == true)
                        {
                            if (CachePos == pos)
                            {
                                CachePos = 0;
                                CloseThis();
                            }

                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Checks the definition cache every 0.1 s and requests the definition on each miss, with no
    /// retry limit. Once cached, items the character can't use (level too low, or a nonzero
    /// mNeedType that differs from the job) are dropped. If the tip already shows this type, the
    /// count is refreshed or the tip closes at zero; otherwise the type ID is queued.
    /// </summary>
    IEnumerator GetItemDesp(int typeid)
    {
        yield return new WaitForSeconds(0.1f);
        if (Global.mInterClient != null)
        {
            if (Global.mInterClient.mItemDesp2 != null)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(typeid))
                {
                    Global.mInterClient.GetItemDesp(typeid, string.Empty);
                    StartCoroutine(GetItemDesp(typeid));
                }
                else
                {
                    InterItemDef def = Global.mInterClient.mItemDesp2[typeid] as InterItemDef;
                    //等级不足
                    if (EquipUtil.IsEnoughLevelToEquip(def) == false)
                    {
                        yield break;
                    }

                    // An mNeedType of 0 lets any job pass.
                    if (def.mNeedType != 0)
                    {
                        if (def.mNeedType != Global.mInterClient.mMainCharacter.mJob)
                        {
                            yield break;
                        }
                    }

                    //修改消耗品时候才判断数量
                    if (TipsObj.activeSelf == true && typeid == UseItemID)
                    {
                        int num = ItemUtil.CountItemNumber(UseItemID);
                        if (num > 0)
                        {
                            ItemNum.text = num.ToString();
                        }
                        else
                        {
                            CloseThis();
                        }
                    }
                    else
                    {
                        // Queued without a duplicate check; ShowTipObj displays it later.
                        TipObjID.Add(typeid);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Does nothing while the tip is visible or the queue is empty. Clear runs first so that
    /// counters, invokes and the icon from the previous tip don't carry over.
    /// </summary>
    void ShowTipObj()
    {
        //当前没有显示，并且有可显示的物品
        if (TipObjID.Count > 0)
        {
            if (TipsObj.activeSelf == false)
            {
                Clear();
                int usitemID = TipObjID[0];

                if (ItemTipDesp.ContainsKey(usitemID))
                {
                    DespLabel.text = ItemTipDesp[usitemID];
                }
                UseItemID = usitemID;
                // Oil in the bag gives a plain use with countdown; no oil gives quick buy without
                // countdown. A stone is always quick buy and keeps CountTime false from Clear, and
                // any other item shows its count and counts down.
                if (usitemID == OilID)
                {
                    //判断有没有修理油，有就不快速购买，没有就快速购买
                    if (HasRepairOil() == true)
                    {
                        QuickBuy = false;
                        CountTime = true;
                    }
                    else
                    {
                        QuickBuy = true;
                    }
                    // Oil and stone share one background sprite, other consumables use another.
                    BGSprite.spriteName = "kuang20";
                }
                else if (usitemID == StoneID)
                {
                    QuickBuy = true;
                    BGSprite.spriteName = "kuang20";
                }
                else
                {
                    ItemNum.text = ItemUtil.CountItemNumber(UseItemID).ToString();
                    QuickBuy = false;
                    CountTime = true;
                    BGSprite.spriteName = "kuang21";
                }
                TipsObj.SetActive(true);
                // Rotates the icon every 0.01 s as a loading spinner until LoadDone cancels it.
                InvokeRepeating("ChangeTextureRota", 0, 0.01f);
                StartCoroutine(GetItemDespByID(UseItemID, 0));
                // Must run after QuickBuy and CountTime are set, since it picks the button label
                // from them.
                ChangeButtonFont();
                // The shown ID leaves the queue here. ShowEquipTip becomes true only when the
                // queue is now empty, so CloseThis opens the item change panel only after the last
                // queued tip.
                TipObjID.RemoveAt(0);
                ShowEquipTip = false;
                if (TipObjID.Count == 0)
                {
                    ShowEquipTip = true;
                }
            }
        }
    }

    /// <summary>
    /// QuickBuy takes priority over the countdown. The countdown ticks once per second starting
    /// after 1 s, and this call has to follow Clear so that only one AutoCountTime repeat is
    /// running.
    /// </summary>
    void ChangeButtonFont()
    {
        if (QuickBuy == true)
        {
            ButtonFont.text = "购买并使用";
        }
        else
        {
            if (CountTime == true)
            {

                ButtonFont.text = "使用 [00ff00](" + TimeLimit + "S)[-]";
                InvokeRepeating("AutoCountTime", 1, 1);
            }
            else
            {
                ButtonFont.text = "使用";
            }
        }
    }

    /// <summary>
    /// With TimeLimit 5 the label starts at 5S and shows 4, 3, 2, 1 on the first four ticks; on the
    /// fifth tick the value reaches 0, the repeat stops and the item is used or bought
    /// automatically.
    /// </summary>
    void AutoCountTime()
    {
        TimeLimit--;

        if (TimeLimit > 0)
        {
            ButtonFont.text = "使用 [00ff00](" + TimeLimit + "S)[-]";
        }
        else
        {
            CancelInvoke("AutoCountTime");
            UseOrBuyItem();
        }

    }

    /// <summary>
    /// Cancels any pending fight check and start, then decides again from the current map whether
    /// to poll.
    /// </summary>
    void ReSetState(object param)
    {
        CancelFight();
        StartCheckState(null);
    }

    /// <summary>
    /// A map qualifies when its mMap_ID contains any listed entry as a substring, not only on an
    /// exact match. On a match polling starts after 1 s and repeats every second; otherwise pending
    /// checks are cancelled.
    /// </summary>
    void StartCheckState(object param)
    {
        if (Global.mInterClient != null)
        {

            if (Global.mInterClient.mMap != null)
            {
                foreach (string n in mapNeedAutoFight)
                {
                    if (Global.mInterClient.mMap.mMap_ID.Contains(n) == true)
                    {
                        InvokeRepeating("CheckFightState", 1, 1);
                        return;
                    }
                }
            }
        }
        CancelFight();
    }

    //取消战斗
    void CancelFight()
    {
        CancelInvoke("CheckFightState");
        CancelInvoke("StartFight");
    }

    void CheckFightState()
    {
        // Acts only when a target exists with mState 0 and DisplayMap.mAutoFightState is 0; any
        // other state lets polling continue unchanged.
        if (DisplayMap.mTarget != null)
        {
            if (DisplayMap.mTarget.mState == 0)
            {
                //没启动自动战斗
                if (DisplayMap.mAutoFightState == 0)
                {
                    //5秒之后开始战斗
                    CancelFight();
                    Invoke("StartFight", 5);
                }
            }
        }

    }

    /// <summary>
    /// Turns auto fight on and restarts polling at once, so if mAutoFightState drops back to 0 the
    /// 5 second restart is scheduled again.
    /// </summary>
    void StartFight()
    {
        DisplayMap.mAutoFightState = 2;
        DisplayMap.mStartFindTarget = true;
        InvokeRepeating("CheckFightState", 0, 1);
    }



    /// <summary>
    /// Returns true only when the slot exists and its durability is below 1; a missing client,
    /// character or slot gives false.
    /// </summary>
    bool CheckZeroDuraPos(int pos)
    {
        if (Global.mInterClient != null)
        {
            if (Global.mInterClient.mMainCharacter != null)
            {
                lock (Global.mInterClient.mMainCharacter.mItems)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos) == true)
                    {
                        InterItem item = Global.mInterClient.mMainCharacter.mItems[pos] as InterItem;
                        //耐久为0
                        if (item.mDuration < 1)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    //穿着装备的数据不变化，不能修改
    bool IsEquipInRole(int pos)
    {
        // The thirteen worn positions, including the HP stone slot and the mount.
        if (pos == (int)EquipType.XT_WEAPON ||
            pos == (int)EquipType.XT_ARMET ||
            pos == (int)EquipType.XT_CLOTHING ||
            pos == (int)EquipType.XT_NECKLACE ||
            pos == (int)EquipType.XT_BELT ||
            pos == (int)EquipType.XT_FINERY1 ||
            pos == (int)EquipType.XT_FINERY2 ||
            pos == (int)EquipType.XT_FINERY3 ||
            pos == (int)EquipType.XT_FINERY4 ||
            pos == (int)EquipType.XT_WAISTBAND ||
            pos == (int)EquipType.XT_XPSHOE ||
            pos == (int)EquipType.XT_BADGE ||
            pos == (int)EquipType.XT_MOUNT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans all items by mPosition rather than by dictionary key, locking mItems and then
    /// mItemDesp2. Returns an empty string when no item is at pos or its definition is not cached;
    /// no definition request is made.
    /// </summary>
    string GetItemNameByPos(int pos, bool needcolor = true)
    {
        if (Global.mInterClient != null)
        {
            if (Global.mInterClient.mMainCharacter != null)
            {
                lock (Global.mInterClient.mMainCharacter.mItems)
                {
                    foreach (object obj in Global.mInterClient.mMainCharacter.mItems.Values)
                    {
                        InterItem item = obj as InterItem;
                        if (item.mPosition == pos)
                        {
                            lock (Global.mInterClient.mItemDesp2)
                            {
                                if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID) == true)
                                {
                                    InterItemDef def = Global.mInterClient.mItemDesp2[item.mTypeID] as InterItemDef;
                                    string itemname = def.mName;
                                    int quality = def.mQuality;
                                    string color = "[ffffff]";
                                    // Unknown quality values fall back to white, the same as
                                    // Default.
                                    switch (quality)
                                    {
                                        case (int)ItemQuality.Default: { color = "[ffffff]"; break; }
                                        case (int)ItemQuality.Blue: { color = "[00b1ff]"; break; }
                                        case (int)ItemQuality.Purple: { color = "[f100ff]"; break; }
                                        case (int)ItemQuality.Gold: { color = "[fffa00]"; break; }
                                        case (int)ItemQuality.Orange: { color = "[ff8400]"; break; }
                                        case (int)ItemQuality.Red: { color = "[ff0000]"; break; }
                                        default: { color = "[ffffff]"; break; }
                                    }
                                    if (needcolor == true)
                                    {
                                        itemname = color + itemname + "[-]";
                                    }
                                    return itemname;
                                }
                            }

                        }
                    }
                }
            }
        }

        return string.Empty;
    }
    //获取消耗品ID
    int GetExpendItemIDByPos(int pos)
    {
        // Scans every item by mPosition; returns 0 when nothing is at pos or its type is not in
        // ExpendItemID.
        if (Global.mInterClient != null)
        {
            if (Global.mInterClient.mMainCharacter != null)
            {
                lock (Global.mInterClient.mMainCharacter.mItems)
                {
                    foreach (object obj in Global.mInterClient.mMainCharacter.mItems.Values)
                    {
                        InterItem item = obj as InterItem;
                        if (item.mPosition == pos)
                        {
                            if (ExpendItemID.Contains(item.mTypeID) == true)
                            {
                                return item.mTypeID;
                            }
                        }
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Retries every 0.5 s until the definition is cached. It then sets the colored name and
    /// EffectColor and asks netload for the icon at data/i/&lt;name&gt;.png, which arrives in
    /// LoadDone.
    /// </summary>
    IEnumerator GetItemDespByID(int typeid, float waittime = 0)
    {
        yield return new WaitForSeconds(waittime);
        if (Global.mInterClient != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(typeid) == false)
                {
                    Global.mInterClient.GetItemDesp(typeid, string.Empty);
                    StartCoroutine(GetItemDespByID(typeid, 0.5f));
                }
                else
                {
                    InterItemDef def = Global.mInterClient.mItemDesp2[typeid] as InterItemDef;
                    int quality = def.mQuality;
                    EffectColor = EquipUtil.GetEffectColor(quality);
                    string color = "[ffffff]";
                    switch (quality)
                    {
                        case (int)ItemQuality.Default: { color = "[ffffff]"; break; }
                        case (int)ItemQuality.Blue: { color = "[00b1ff]"; break; }
                        case (int)ItemQuality.Purple: { color = "[f100ff]"; break; }
                        case (int)ItemQuality.Gold: { color = "[fffa00]"; break; }
                        case (int)ItemQuality.Orange: { color = "[ff8400]"; break; }
                        case (int)ItemQuality.Red: { color = "[ff0000]"; break; }
                        default: { color = "[ffffff]"; break; }
                    }
                    ItemName.text = color + def.mName + "[-]";
                    string filename = ToolsID2String.tran(def.mIconID);
                    string filepath = "data/i/" + filename + ".png";
                    Global.netload.LoadData(filepath, LoadDone, null, false);
                }
            }
        }
    }

    /// <summary>
    /// A null byte array or a failed texture conversion leaves the loading spinner running. On
    /// success the spin stops, the rotation is reset and the quality effect is added.
    /// </summary>
    void LoadDone(System.Object retValue, System.Object param)
    {
        byte[] bytes = (byte[])retValue;
        if (bytes != null)
        {
            Texture2D icon = Global.byte2texture(bytes);
            if (icon != null)
            {
                CancelInvoke("ChangeTextureRota");
                ItemTexture.transform.localEulerAngles = Vector3.zero;
                ItemTexture.mainTexture = icon;
                EquipUtil.AddItemEffect(ItemEffect, EffectColor);
                icon = null;
            }
            bytes = null;
        }
    }
    //旋转图片
    void ChangeTextureRota()
    {
        // Turns the icon 8 degrees per call; at one call per 0.01 s that is a steady spin.
        ItemTexture.transform.localEulerAngles = ItemTexture.transform.localEulerAngles - new Vector3(0, 0, 8);
    }
    /// <summary>
    /// Looks only at keys 0 to DEPOT_SIZE - 1, so oil in equipment slots is not counted.
    /// </summary>
    bool HasRepairOil()
    {
        if (Global.mInterClient != null)
        {
            if (Global.mInterClient.mMainCharacter != null)
            {
                lock (Global.mInterClient.mMainCharacter.mItems)
                {

                    for (int i = 0; i < (int)BagType.DEPOT_SIZE; i++)
                    {
                        if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i) == true)
                        {
                            InterItem item = Global.mInterClient.mMainCharacter.mItems[i] as InterItem;
                            if (item.mTypeID == OilID)
                            {
                                return true;
                            }

                        }


                    }
                }


            }


        }
        return false;
    }

    /// <summary>
    /// Queues the stone tip only when HasHPStone finds none; ShowTipObj displays it later.
    /// </summary>
    void CheckHPStone()
    {
        if (HasHPStone() == false)
        {
            TipObjID.Add(StoneID);
        }
    }

    /// <summary>
    /// An occupied XT_XPSHOE slot counts whatever item it holds; otherwise the bag slots are
    /// searched for a type IsStone accepts.
    /// </summary>
    bool HasHPStone()
    {
        if (Global.mInterClient != null)
        {
            if (Global.mInterClient.mMainCharacter != null)
            {
                lock (Global.mInterClient.mMainCharacter.mItems)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey((int)EquipType.XT_XPSHOE) == true)
                    {
                        return true;
                    }
                    for (int i = 0; i < (int)BagType.DEPOT_SIZE; i++)
                    {
                        if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i) == true)
                        {
                            InterItem item = Global.mInterClient.mMainCharacter.mItems[i] as InterItem;
                            if (IsStone(item.mTypeID) == true)
                            {
                                return true;
                            }

                        }
                    }
                }


            }


        }
        return false;
    }

    /// <summary>
    /// Seven type IDs count as stones, StoneID among them.
    /// </summary>
    bool IsStone(int typeID)
    {
        if (typeID == 120007 ||
            typeID == 120008 ||
            typeID == 120009 ||
            typeID == 120099 ||
            typeID == 120106 ||
            typeID == 120108 ||
            typeID == 120109)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resets tip state and stops every timer this class starts for the tip, but it neither hides
    /// TipsObj nor clears DespLabel or ItemName. The icon is switched to the Loading texture so
    /// that no stale icon shows while the next one loads.
    /// </summary>
    void Clear()
    {
        ButtonFont.text = string.Empty;
        ItemNum.text = string.Empty;

        UseItemID = 0;
        TimeLimit = 5;
        QuickBuy = false;
        CountTime = false;
        CancelInvoke("AutoCountTime");

        CancelInvoke("ChangeTextureRota");
        CancelInvoke("SetSelectedEffect");
        SelectedEffect.gameObject.SetActive(false);
        ItemTexture.transform.localEulerAngles = Vector3.zero;
        if (Loading != null)
        {
            if (Loading.mainTexture != null)
            {
                ItemTexture.mainTexture = Loading.mainTexture;
            }
        }

    }

    /// <summary>
    /// Cycles 1 to 4: from 4 it goes to 5, wraps to 1 and sets sprite "0001".
    /// </summary>
    void SetSelectedEffect()
    {
        SelectedState++;
        if (SelectedState > 4)
        {
            SelectedState = 1;
        }
        SelectedEffect.spriteName = "000" + SelectedState.ToString();
    }

    //其实需要的只是使用
    public void UseOrBuyItem()
    {
        // Uses the lowest bag slot below DEPOT_SIZE that holds UseItemID and passes its position,
        // type and mZipNum. A purchase starts only when none is found and QuickBuy is set. The tip
        // closes in every case.
        bool hasflag = false;
        if (Global.mInterClient != null)
        {
            if (Global.mInterClient.mMainCharacter != null)
            {
                lock (Global.mInterClient.mMainCharacter.mItems)
                {
                    for (int i = 0; i < (int)BagType.DEPOT_SIZE; i++)
                    {

                        if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i) == true)
                        {
                            InterItem item = Global.mInterClient.mMainCharacter.mItems[i] as InterItem;
                            if (item.mTypeID == UseItemID)
                            {
                                hasflag = true;
                                Global.mInterClient.BagUseItem(item.mPosition, item.mTypeID, item.mZipNum);
                                break;
                            }

                        }
                    }

                }


            }


        }

        if (hasflag == false)
        {
            if (QuickBuy == true)
            {
                BuyItemID = UseItemID;
                // The reply comes back as VCoinShopListResult and is handled in Process_NPCShop.
                Global.mInterClient.VcoinShopList((short)VShopPageList.VSPL_VIP_NPC_2, 0);
            }
        }
        CloseThis();
    }

    /// <summary>
    /// Expects a Dictionary&lt;object, object&gt; with "page", "srcid" and "data" keys, and handles
    /// only the VSPL_VIP_NPC_2 page. The first goods entry whose type_id equals BuyItemID is
    /// stored; if none matches an alert names the page and item.
    /// </summary>
    void Process_NPCShop(object param)
    {

        if (param == null)
        {
            return;
        }
        //page就是活动ID
        Dictionary<object, object> dict = param as Dictionary<object, object>;
        if (dict != null)
        {
            if (dict.ContainsKey("page") == true)
            {
                int pageid = (int)dict["page"];
                if (pageid == (int)VShopPageList.VSPL_VIP_NPC_2)
                {
                    ShopID = (uint)dict["srcid"];
                    List<InterGoods> goodslist = (List<InterGoods>)dict["data"];
                    foreach (InterGoods good in goodslist)
                    {
                        if (good.type_id == BuyItemID)
                        {
                            GoodPos = good.pos;
                            GoodID = good.good_id;
                            PriceType = good.price_type;
                            GoodPrice = good.price;
                            // Any earlier confirm coroutine is stopped first so that only one
                            // dialog is prepared. Stop and start both use the string form, because
                            // StopCoroutine by name only reaches coroutines that were started by
                            // name.
                            StopCoroutine("GetBuyItemDesp");
                            StartCoroutine("GetBuyItemDesp");
                            return;
                        }
                    }
                    Global.Alert("商城" + (int)VShopPageList.VSPL_VIP_NPC_2 + "页未找到物品" + BuyItemID.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.5 s and repeats until the definition of BuyItemID is cached, then asks through a
    /// confirm window whether to spend GoodPrice of the currency on the colored item; the answer
    /// goes to SureBuy.
    /// </summary>
    IEnumerator GetBuyItemDesp()
    {
        yield return new WaitForSeconds(0.5f);
        if (Global.mInterClient != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(BuyItemID) == false)
                {
                    Global.mInterClient.GetItemDesp(BuyItemID, string.Empty);
                    StartCoroutine("GetBuyItemDesp");
                }
                else
                {
                    InterItemDef def = Global.mInterClient.mItemDesp2[BuyItemID] as InterItemDef;
                    int quality = def.mQuality;
                    string color = "[ffffff]";
                    switch (quality)
                    {
                        case (int)ItemQuality.Default: { color = "[ffffff]"; break; }
                        case (int)ItemQuality.Blue: { color = "[00b1ff]"; break; }
                        case (int)ItemQuality.Purple: { color = "[f100ff]"; break; }
                        case (int)ItemQuality.Gold: { color = "[fffa00]"; break; }
                        case (int)ItemQuality.Orange: { color = "[ff8400]"; break; }
                        case (int)ItemQuality.Red: { color = "[ff0000]"; break; }
                        default: { color = "[ffffff]"; break; }
                    }
                    ConfirmWindowParam msg = new ConfirmWindowParam();
                    msg.windowTitle = "购买提示";
                    msg.text = "是否花费 [00ff00]" + GoodPrice + "[-] " + PriceTypeToString() + "购买并使用 " + color + def.mName + "[-] ?";
                    msg.enterTitle = "确定";
                    msg.closeTitle = "取消";
                    msg.clickbutton = SureBuy;
                    MsgDispatch.SendMsg((int)MsgID.ConfirmWindow, msg, false);
                }
            }
        }
    }

    /// <summary>
    /// Same % 100 reduction as PriceTypeToBool, e.g. 102 gives the bound yuanbao name; unknown
    /// codes show the same name as code 1.
    /// </summary>
    string PriceTypeToString()
    {
        switch (PriceType % 100)
        {
            case 0:
                return "金币";
            case 1:
                return "元宝";
            case 2:
                return "绑定元宝";
            case 3:
                return "绑定金币";
            default:
                return "元宝";
        }
    }

    /// <summary>
    /// Buys one unit, and only when the player confirmed and PriceTypeToBool finds enough currency.
    /// </summary>
    void SureBuy(bool result)
    {
        if (result == true)
        {
            if (PriceTypeToBool() == true)
            {
                Global.mInterClient.NpcBuy(ShopID, (ushort)VShopPageList.VSPL_VIP_NPC_2, GoodPos, GoodID, BuyItemID, 1);
            }
        }
    }

    /// <summary>
    /// Compares the matching balance with GoodPrice and alerts on shortage. For codes 1 and 2 it
    /// also opens the afmenu recharge window, and unknown codes return false with no message.
    /// </summary>
    bool PriceTypeToBool()
    {
        switch (PriceType % 100)
        {
            case 0:
                if (Global.mInterClient.mMainCharacter.mGameMoney >= GoodPrice)
                {
                    return true;
                }
                else
                {
                    Global.Alert("金币不足，购买失败！");
                    return false;
                }
            case 1:
                if (Global.mInterClient.mMainCharacter.mVCoin >= GoodPrice)
                {
                    return true;
                }
                else
                {
                    Global.Alert("您当前元宝不足，请充值！");
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
                    return false;
                }
            case 2:
                if (Global.mInterClient.mMainCharacter.mVCoinBind >= GoodPrice)
                {
                    return true;
                }
                else
                {
                    Global.Alert("您当前绑定元宝不足，请充值！");
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
                    return false;
                }

            case 3:
                if (Global.mInterClient.mMainCharacter.mGameMoneyBind >= GoodPrice)
                {
                    return true;
                }
                else
                {
                    Global.Alert("绑定金币不足，购买失败！");
                    return false;
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Opens the item detail panel only while the tip holds an item.
    /// </summary>
    public void Item_Click()
    {
        if (UseItemID > 0)
        {
            ItemTipPanel.Instance.Init(null, UseItemID, string.Empty, true, true, -1, false);
        }
    }

    /// <summary>
    /// Clear runs before the tip is hidden. When this was the last queued tip, the item change
    /// panel is opened once and the flag is cleared.
    /// </summary>
    public void CloseThis()
    {
        Clear();
        TipsObj.SetActive(false);
        if (ShowEquipTip == true)
        {
            ShowEquipTip = false;
            Global.uiMsgReceive._ChatMessage.ShowItemChangePanel();
        }
    }

    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
}
