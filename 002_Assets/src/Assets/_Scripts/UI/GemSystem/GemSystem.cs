/*
 * Handles gems for the main character: it sends gem requests to the server through
 * Global.SendLuaMsg under the SYSTEM key, scans bag slots and per-equipment gem records to work
 * out red-point notices, parses per-job suit tier tables, and turns gem stats into display text.
 * Every bag scan locks mMainCharacter.mItems and walks slots 0 up to EST_EQUIPSPACE_HOLD.
 * Red-point results are stored in the shared static NoticeTree under keys of the form
 * "equipPos/hole", and GetRedPointStatus reads them back. Hole notices depend on tower floor
 * thresholds that SetPosActiveData loads; until it runs, every position's requirement reads as 0.
 * Suit tiers are cached in static fields for one job at a time.
 */
using System.Collections.Generic;
using System.IO;

public class GemSystem
{
    public static readonly string SYSTEM = "GemStone";
    public static readonly string NAME = "魂石";

    /// <summary>
    /// Number of gem holes per equipment position. It sets the length of each GetPosNotice array
    /// and bounds every hole loop, so hole indices run from 0 to 3.
    /// </summary>
    public static readonly int EQUIP_HOLD_COUNT = 4; //装备对应魂石孔的数量
    public static readonly int MAX_TOTAL_LEVEL = 600;//装备对应魂石满级时的魂石等级

    //装备孔位（-4武器 -6衣服 -8头盔 -14项链 -12手链 -13手链 -10戒指 -11戒指 -18腰带 -20靴子）
    public static readonly int[] EQUIP_POS_ARRAY = { -4, -6, -8, -14, -12, -13, -10, -11, -18, -20, -70, -72, -74, -76, -16 };

    /// <summary>
    /// 魂石红点系统
    /// </summary>
    private static NoticeTree m_redPointData = new NoticeTree();

    /// <summary>
    /// 获取魂石红点状态
    /// </summary>
    public static int GetRedPointStatus(string keyStr)
    {
        // Returns what the NoticeTree aggregates for the key. Statuses are written only by
        // UpdateRedPointData, with keys such as "-4/0" for the weapon position's first hole.
        return m_redPointData.GetTotalStatus(keyStr);
    }
    /// <summary>
    /// 获取魂石系统基础信息
    /// </summary>
    public static void Req_BaseInfo()
    {
        // The base-info request sends an empty string as its body rather than a message object.
        Global.SendLuaMsg(SYSTEM, (int)(SubMsgType.C_S_Gem_Stone), string.Empty);
    }
    /// <summary>
    /// 获取指定位置的魂石经验
    /// </summary>
    public static void Req_GemsExp(int equipPos)
    {
        GemStoneMsg.Msg_C_S_Gem_Stone_Pos_Exp msg1 = new GemStoneMsg.Msg_C_S_Gem_Stone_Pos_Exp();
        msg1.nPos = equipPos;
        Global.SendLuaMsg(SYSTEM, (int)(SubMsgType.C_S_Gem_Stone_Exp), msg1);
    }
    /// <summary>
    /// 吞噬魂石
    /// </summary>
    public static void Req_Devour(int equipPos, int gemType, List<int> gemPosList)
    {
        GemStoneMsg.Msg_C_S_Gem_Stone_Devour msg = new GemStoneMsg.Msg_C_S_Gem_Stone_Devour();
        msg.nPosDevour = equipPos;
        msg.nType = gemType;
        msg.posList.AddRange(gemPosList);
        Global.SendLuaMsg(SYSTEM, (int)(SubMsgType.C_S_Devour_Gem_Stone), msg);
    }
    /// <summary>
    /// 镶嵌魂石
    /// </summary>
    public static void Req_Inset(int equipPos, int gemType, int gemPos)
    {
        GemStoneMsg.Msg_C_S_Gem_Stone_Set msg = new GemStoneMsg.Msg_C_S_Gem_Stone_Set();
        msg.nPosSet = equipPos;
        msg.nType = gemType;
        msg.nPos = gemPos;
        Global.SendLuaMsg(SYSTEM, (int)(SubMsgType.C_S_Gem_Stone_Set), msg);
    }
    /// <summary>
    /// 得到背包中所有魂石，predicate筛选器【可选参数】【为空时返回全部魂石】
    /// </summary>
    public static List<InterMsg.InterItem> PacksackGems(System.Predicate<InterMsg.InterItem> predicate = null)
    {
        // The result starts empty, so a bag without gems yields an empty list, never null.
        List<InterMsg.InterItem> gems = new List<InterMsg.InterItem>();
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int pos = 0; pos < (int)EShortcutType.EST_EQUIPSPACE_HOLD; pos++)
            {
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
                {
                    InterMsg.InterItem item= Global.mInterClient.mMainCharacter.mItems[pos] as InterMsg.InterItem;
                    // gems.Contains keeps one item object from being added twice if it sits under
                    // more than one slot key. A null predicate accepts every gem.
                    if (ItemUtil.IsGem(item.mTypeID) && !gems.Contains(item))
                    {
                        if (predicate==null || predicate(item))
                        {
                            gems.Add(item);
                        }
                    }
                }
            }
        }
        return gems;
    }

    /// <summary>
    /// 装备实际位置值改变（刷新红点存储的索引对应的值）
    /// </summary>
    public static void UpdateRedPointData()
    {
        // If the client or main character is missing, or the function is inactive, nothing is
        // written and earlier statuses in m_redPointData stay as they were.
        if (Global.mInterClient && Global.mInterClient.mMainCharacter != null && Global.CheckFunActive(NAME, false))
        {
            // Collects the distinct gem subtypes in the bag. GetPosNotice only needs to know
            // whether a subtype is present, not how many gems there are.
            List<int> gemTypes = new List<int>();
            lock (Global.mInterClient.mMainCharacter.mItems)
            {
                for (int pos = 0; pos < (int)EShortcutType.EST_EQUIPSPACE_HOLD; pos++)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
                    {
                        InterMsg.InterItem item = Global.mInterClient.mMainCharacter.mItems[pos] as InterMsg.InterItem;
                        if (ItemUtil.IsGem(item.mTypeID) && !gemTypes.Contains(item.mSubType))
                        {
                            gemTypes.Add(item.mSubType);
                        }
                    }
                }
            }
            for (int i = 0, count = EQUIP_POS_ARRAY.Length; i < count; ++i)
            {
                int[] notices = GetPosNotice(EQUIP_POS_ARRAY[i], gemTypes);
                for (int j = 0, count2 = notices.Length; j < count2; ++j)
                {
                    // Every hole of every listed position is written, zeros included, so a hole
                    // that no longer qualifies is cleared. Example: if hole 2 of the weapon
                    // position is flagged, key "-4/2" is set to 1.
                    m_redPointData.SetStatus(notices[j], EQUIP_POS_ARRAY[i] + "/" + j);
                }
            }
        }
    }
    /// <summary>
    /// 魂石系统红点(每次逐个考虑数量，效率低下未考虑物品ID的情况)
    /// </summary>
    public static int GetRedPoint()
    {
        // Runs the same scan as UpdateRedPointData but writes nothing to the notice tree. It
        // returns 1 at the first flagged hole, and 0 when no hole qualifies or the guard fails.
        if (Global.mInterClient && Global.mInterClient.mMainCharacter != null && Global.CheckFunActive(NAME, false))
        {
            List<int> gemTypes = new List<int>();
            lock (Global.mInterClient.mMainCharacter.mItems)
            {
                for (int pos = 0; pos < (int)EShortcutType.EST_EQUIPSPACE_HOLD; pos++)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
                    {
                        InterMsg.InterItem item = Global.mInterClient.mMainCharacter.mItems[pos] as InterMsg.InterItem;
                        if (ItemUtil.IsGem(item.mTypeID) && !gemTypes.Contains(item.mSubType))
                        {
                            gemTypes.Add(item.mSubType);
                        }
                    }
                }
            }
            for (int i = 0, count = EQUIP_POS_ARRAY.Length; i < count; ++i)
            {
                int[] notices = GetPosNotice(EQUIP_POS_ARRAY[i], gemTypes);
                for (int j = 0, count2 = notices.Length; j < count2; ++j)
                {
                    if (notices[j] > 0)
                    { return 1; }
                }
            }
        }
        return 0;
    }
    
    #region 套装属性描述
    /// <summary>
    /// One suit tier. level is its 1-based index in the table, requireGemLevel is the gem level
    /// that unlocks it, and props holds its stat lines. Neither constructor assigns name.
    /// </summary>
    public class SuitInfo
    {
        public int level;
        public string name;
        public int requireGemLevel;
        public List<EquipProperty> props;
        public SuitInfo(int level, int requireGemLevel, List<EquipProperty> props)
        {
            this.level = level;
            this.requireGemLevel = requireGemLevel;
            this.props = props;
        }
        public SuitInfo(int level, int requireGemLevel)
        {
            this.level = level;
            this.requireGemLevel = requireGemLevel;
            this.props = new List<EquipProperty>();
        }
    }

    /// <summary>
    /// suitMap holds the tiers for the job stored in SUIT_Job, keyed by level. LoadSuitProps
    /// refills it whenever the requested job changes.
    /// </summary>
    private static Dictionary<int, SuitInfo> suitMap = new Dictionary<int, SuitInfo>();
    private static int SUIT_Job = (int)ENUM_JOB.ENUM_JOB_NONE;
    /// <summary>
    /// cur can only be a tier whose requirement gemLevel already meets, and next only one whose
    /// requirement is above gemLevel. Each stays null when no tier fits or when loading fails. The
    /// int sentinels record whether any tier was picked.
    /// </summary>
    public static void GetSuitInfo(int job, int gemLevel, out SuitInfo cur, out SuitInfo next)
    {
        cur = null;
        next = null;
        if (LoadSuitProps(job))
        {
            int min = int.MinValue, max = int.MaxValue;
            foreach (var item in suitMap.Values)
            {
                if (item.requireGemLevel <= gemLevel && item.requireGemLevel > min)
                {
                    min = item.level;
                }
                if (item.requireGemLevel > gemLevel && item.requireGemLevel < max)
                {
                    max = item.level;
                }
            }
            if (min != int.MinValue)
            {
                cur = suitMap[min];
            }
            if (max != int.MaxValue)
            {
                next = suitMap[max];
            }
        }
    }
    /// <summary>
    /// Returns true when suitMap is ready for job. A job equal to SUIT_Job returns true at once
    /// without touching the map, and that includes the initial none value while the map is still
    /// empty. If the table has no record for the job, it returns false and keeps the previous job's
    /// tiers and SUIT_Job.
    /// </summary>
    private static bool LoadSuitProps(int job)
    {
        if (SUIT_Job != job)
        {
            // The record id is 10000000 plus the job value; for example, job 2 looks up 10000002.
            int suitId = 10000000 + job;
            if (Global.mInterClient.mSuitSetDesp.ContainsKey(suitId))
            {
                // The map is cleared only after the record is known to exist, so a missing record
                // leaves the old tiers in place.
                suitMap.Clear();
                try
                {
                    Dictionary<string, object> suit = Global.mInterClient.mSuitSetDesp[suitId]
                        as Dictionary<string, object>;
                    // iSize gives the tier count. Each paramlist entry holds parallel data:
                    // strAttribs split on ':' names the stats, iValue holds their numbers in the
                    // same order, size says how many pairs to read, and suitNum is the gem level
                    // the tier requires.
                    int count = (int)suit["iSize"];
                    List<EquipProperty> lastEqpList = null;
                    for (int i = 0; i < count; i++)
                    {
                        Dictionary<string, object> param = (suit["paramlist"] as
                            List<Dictionary<string, object>>)[i];
                        List<int> ivalues = param["iValue"] as List<int>;
                        string[] attribs = (param["strAttribs"] as string).Split(new char[] { ':' },
                            System.StringSplitOptions.RemoveEmptyEntries);
                        int num = (int)param["size"];
                        int suitNum = (int)param["suitNum"];
                        List<EquipProperty> eqpList = new List<EquipProperty>();
                        // Tier i is stored under key i+1 before its stats are parsed. eqpList is
                        // filled afterwards through the shared list reference.
                        suitMap.Add(i + 1, new SuitInfo(i + 1, suitNum, eqpList));
                        //遍历属性并添加
                        int dcMin = 0, dcMax = 0;
                        int mdcMin = 0, mdcMax = 0;
                        int mcMin = 0, mcMax = 0;
                        int mmcMin = 0, mmcMax = 0;
                        int scMin = 0, scMax = 0;
                        int msMin = 0, msMax = 0;
                        int acMin = 0, acMax = 0;
                        int acmMin = 0, acmMax = 0;
                        int macMin = 0, macMax = 0;
                        int macmMin = 0, macmMax = 0;
                        int rcMin = 0, rcMax = 0;
                        int rcpMin = 0, rcpMax = 0;
                        int hp_presMin = 0, hp_presMax = 0;
                        int hpMin = 0, hpMax = 0;
                        // Only the first size names are read. An unrecognised name is ignored, and
                        // a repeated name keeps its last value.
                        for (int j = 0; j < num; j++)
                        {
                            switch (attribs[j])
                            {
                                case "dc":
                                    dcMin = ivalues[j];
                                    break;
                                case "mdc":
                                    mdcMin = ivalues[j];
                                    break;
                                case "mc":
                                    mcMin = ivalues[j];
                                    break;
                                case "mmc":
                                    mmcMin = ivalues[j];
                                    break;
                                case "sc":
                                    scMin = ivalues[j];
                                    break;
                                case "msc":
                                    msMin = ivalues[j];
                                    break;
                                case "ac":
                                    acMin = ivalues[j];
                                    break;
                                case "acm":
                                    acmMin = ivalues[j];
                                    break;
                                case "mac":
                                    macMin = ivalues[j];
                                    break;
                                case "macm":
                                    macmMin = ivalues[j];
                                    break;
                                case "rc":
                                    rcMin = ivalues[j];
                                    break;
                                case "rcp":
                                    rcpMin = ivalues[j];
                                    break;
                                case "hp_pres":
                                    hp_presMin = ivalues[j];
                                    break;
                                case "hp":
                                    hpMin = ivalues[j];
                                    break;
                            }
                        }
                        //物理攻击
                        if (dcMin != 0 || mdcMin != 0)
                        {
                            // Each paired stat becomes one line holding two values and is added
                            // only when either value is non-zero. rc, rcp and hp become
                            // single-value lines.
                            eqpList.Add(new EquipProperty("物理攻击", dcMin, mdcMin));
                        }
                        //魔法攻击
                        if (mcMin != 0 || mmcMin != 0)
                        {
                            eqpList.Add(new EquipProperty("魔法攻击", mcMin, mmcMin));
                        }
                        //道术攻击
                        if (scMin != 0 || msMin != 0)
                        {
                            eqpList.Add(new EquipProperty("道术攻击", scMin, msMin));
                        }

                        //物理防御
                        if (acMin != 0 || acmMin != 0)
                        {
                            eqpList.Add(new EquipProperty("物理防御", acMin, acmMin));
                        }
                        //魔法防御
                        if (macMin != 0 || macmMin != 0)
                        {
                            eqpList.Add(new EquipProperty("魔法防御", macMin, macmMin));
                        }
                        //暴击抗性
                        if (rcMin != 0)
                        {
                            eqpList.Add(new EquipProperty("暴击抗性", rcMin));
                        }
                        //暴击免伤
                        if (rcpMin != 0)
                        {
                            eqpList.Add(new EquipProperty("暴击免伤", rcpMin));
                        }
                        //生命
                        if (hpMin != 0)
                        {
                            eqpList.Add(new EquipProperty("生命", hpMin));
                        }

                        //属性应是递增的(从表中读取的属性不是后面覆盖前面的，都是读取出来的真实值)
                        if (lastEqpList != null)//等级较低范围的属性
                        {
                            // Each stat in this tier is added to the same-named stat of the
                            // previous tier, which already holds a running total. Example: hp 100
                            // in tier 1 and 50 in tier 2 gives tier 2 a life line of 150, and a
                            // tier 3 with 20 then shows 170. A stat absent from the previous tier
                            // keeps its own value.
                            foreach (var item in eqpList)//当前属性
                            {
                                EquipProperty equip = EquipProperty.FindPropFromListByName(lastEqpList, item.name);
                                if (equip != null)
                                {
                                    if (item.value != null && equip.value != null)
                                    {
                                        item.value += equip.value;
                                    }
                                    if (item.max != null && equip.max != null)
                                    {
                                        item.max += equip.max;
                                    }
                                }
                            }
                        }
                        lastEqpList = eqpList;
                    }
                    // SUIT_Job is set only after every tier has been parsed, so later calls for
                    // this job skip the reload.
                    SUIT_Job = job;
                    return true;
                }
                catch (System.Exception e)
                {
                    // Any failed cast or lookup logs the exception and resets SUIT_Job, so the
                    // next call for the job parses again. suitMap may still hold the tiers parsed
                    // before the failure.
                    UnityEngine.Debug.LogError(e);
                    SUIT_Job = (int)ENUM_JOB.ENUM_JOB_NONE;
                    return false;
                }
            }
            return false;
        }
        return true;
    }
    #endregion
    #region 魂石红点
    /// <summary>
    /// 指定孔的魂石红点（装备指定孔位）
    /// </summary>
    /// <returns>int[cnt],int非负,0表示无显示，>0表示有显示</returns>
    private static int[] GetPosNotice(int pos, List<int> gemTypes)
    {
        // Returns one entry per hole. All entries stay 0 while TowerSystem.Floor is below the
        // position's requirement.
        int[] array = new int[EQUIP_HOLD_COUNT];
        if (TowerSystem.Floor >= GetTowerFloorRequired(pos))
        {
            Dictionary<int, InterMsg.EquipGemInfo> equipGems = Global.mInterClient.mMainCharacter.mEquipGemInfoDic;
            for (int i = 0; i < EQUIP_HOLD_COUNT; ++i)
            {
                int gem = 0;
                if (equipGems.ContainsKey(pos))
                {
                    // gem stays 0 when the position has no gem record.
                    gem = equipGems[pos].GetGem(i);
                }
                //判断背包中是否有该孔位类型的魂石
                if (gemTypes.Contains(100 + i))
                {
                    // Hole i takes gem subtype 100 + i, the same numbering GetGemTypeName uses. A
                    // hole is flagged only when the bag holds that subtype and the hole's current
                    // gem is not at max; for example, a subtype 101 gem in the bag flags hole 1
                    // unless its gem is maxed.
                    if (InterMsg.InterGemDef.IsMaxGem(gem))
                    {
                        array[i] = 0;//不应该参与运算
                    }
                    else
                    {
                        array[i] = 1;
                    }
                }
            }
        }
        return array;
    }

    /// <summary>
    /// Adds up the levels of the position's hole gems. Empty holes, ids without a definition and
    /// positions without a record add nothing, so those cases give 0. Example: gem levels 10, 10
    /// and 5 with one empty hole give 25.
    /// </summary>
    public static int GetEquipGemLevel(int pos)
    {
        Dictionary<int, InterMsg.EquipGemInfo> gemInfoDic = Global.mInterClient.mMainCharacter.mEquipGemInfoDic;
        InterMsg.EquipGemInfo info = null;
        InterMsg.InterGemDef gem = null;
        if (gemInfoDic.ContainsKey(pos))
        {
            info = gemInfoDic[pos];
        }
        int totalLevel = 0;
        for (int i = 0; i < EQUIP_HOLD_COUNT; ++i)
        {
            if (info!=null)
            {
                gem = InterMsg.InterGemDef.GetData(info.GetGem(i));
                if (gem!=null)
                {
                    totalLevel += gem.level;
                }
            }
        }
        return totalLevel;
    }
    /// <summary>
    /// 获取魂石晶石属性描述(有属性无描述)
    /// </summary>
    public static string GetPropText(InterMsg.InterGemDef gemDef, int job = (int)ENUM_JOB.ENUM_JOB_NONE)
    {
        if (gemDef != null)
        {
            if (gemDef.attmin > 0 || gemDef.attmax > 0)
            {
                string attrName = "攻击";
                switch (job)
                {
                    case (int)ENUM_JOB.ENUM_JOB_WARRIOR: { attrName = "物理攻击"; } break;
                    case (int)ENUM_JOB.ENUM_JOB_MAGE: { attrName = "魔法攻击"; } break;
                    case (int)ENUM_JOB.ENUM_JOB_TAOIST: { attrName = "道术攻击"; } break;
                }
                return new EquipProperty(attrName, gemDef.attmin, gemDef.attmax).ToString();
            }
            else if (gemDef.hp > 0)
            {
                return new EquipProperty("生命上限", gemDef.hp, true).ToString();
            }
            else if (gemDef.acmin > 0 || gemDef.acmax > 0)
            {
                return new EquipProperty("物理防御", gemDef.acmin, gemDef.acmax).ToString();
            }
            else if (gemDef.macmin > 0 || gemDef.macmax > 0)
            {
                return new EquipProperty("魔法防御", gemDef.macmin, gemDef.macmax).ToString();
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Codes 100 to 103 line up with hole indices 0 to 3 in GetPosNotice; any other code gets the
    /// fallback name.
    /// </summary>
    public static string GetGemTypeName(int type)
    {
        switch (type)
        {
            case 100: return "攻击魂石";
            case 101: return "物防魂石";
            case 102: return "魔防魂石";
            case 103: return "生命魂石";
            default: return "其他魂石";
        }
    }
    #endregion

    #region 魂石孔位开启爬塔层数需求
    // 孔位开启数据
    private static Dictionary<int, int> m_towerFloorRequiredMap = new Dictionary<int, int>();
    /// <summary>
    /// Replaces the whole floor-requirement table from a server message, mapping each position to
    /// the tower floor required before its holes can raise notices. A duplicate position in one
    /// message makes Dictionary.Add throw after the table has already been cleared.
    /// </summary>
    public static void SetPosActiveData(Stream stream)
    {
        var message = Global.ProtoDeserialize<GemStoneMsg.Msg_S_C_Gem_Stone_Pos_Open_Info>(stream);
        m_towerFloorRequiredMap.Clear();
        foreach (var item in message.stonePosList)
        {
            m_towerFloorRequiredMap.Add(item.nPos, item.nOpenCengShu);
        }
    }
    /// <summary>
    /// A position with no entry needs floor 0.
    /// </summary>
    public static int GetTowerFloorRequired(int pos)
    {
        if (m_towerFloorRequiredMap.ContainsKey(pos))
        {
            return m_towerFloorRequiredMap[pos];
        }
        return 0;
    }
    #endregion
}
