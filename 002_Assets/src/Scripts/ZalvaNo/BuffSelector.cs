/*
 * Turns one status index from a status record into client display effects. For the main character,
 * most indexes create or change an entry in the BuffController; the entry gets a key string, a
 * heading, a detail text and the record's dura. The detail text is usually decoded from the
 * record's param. For any object, some indexes also raise visual flags on the DisplayPixesObject
 * or call title and flag methods on a player. The constructor must run first: it stores the
 * controller and fills the title table that index 68 reads. Buff_Hander's bool result carries a
 * flag that only index 0 can change.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Besides the controller reference and the title table, it keeps no state between calls. Each
/// call's effects go to the controller, to the object passed in, to DisplayMap.mTarget, or to a
/// player cast from that object.
/// </summary>
public class BuffSelector
{
    /// <summary>
    /// Every CreateBuffItem and BuffItemChange call in Buff_Hander goes here, and all of them sit
    /// inside isMain branches. It is set only by the constructor and never checked for null, so a
    /// null controller throws NullReferenceException the first time a main-character case reaches
    /// it.
    /// </summary>
    BuffController Buff = null;

    /// <summary>
    /// 称号集合
    /// </summary>
    private Dictionary<int, string> mDevilTitleBuff = new Dictionary<int, string>();

    /// <summary>
    /// 构造函数
    /// </summary>
    public BuffSelector(BuffController buff)
    {
        // The controller is only stored here; nothing is called on it during construction.
        Buff = buff;
        // The dictionary's field initializer creates it empty, so on a new instance this test
        // passes and the table is filled exactly once. A second InitmDevilTitle call on the same
        // instance would throw ArgumentException, because Dictionary.Add rejects a key that is
        // already present.
        if (mDevilTitleBuff.Count <= 0)
        {
            InitmDevilTitle();
        }
    }

    /// <summary>
    /// Fills keys 1 to 20, the only title numbers case 68 of Buff_Hander can look up. Any other
    /// number read from param there throws KeyNotFoundException instead of showing a heading.
    /// </summary>
    private void InitmDevilTitle()
    {
        mDevilTitleBuff.Add(1, "一阶驰天战魂");
        mDevilTitleBuff.Add(2, "二阶洪天战魂");
        mDevilTitleBuff.Add(3, "三阶玄天战灵");
        mDevilTitleBuff.Add(4, "四阶鸿天战灵");
        mDevilTitleBuff.Add(5, "五阶镇天战皇");
        mDevilTitleBuff.Add(6, "六阶通天战皇");
        mDevilTitleBuff.Add(7, "七阶凌天战圣");
        mDevilTitleBuff.Add(8, "八阶傲天战圣");
        mDevilTitleBuff.Add(9, "九阶神威战尊");
        mDevilTitleBuff.Add(10, "十阶至尊战尊");
        // Keys 11 to 20 repeat the ten names of keys 1 to 10 in the same order with the 圣· prefix,
        // so key n + 10 is the counterpart of key n.
        mDevilTitleBuff.Add(11, "圣·驰天战魂");
        mDevilTitleBuff.Add(12, "圣·洪天战魂");
        mDevilTitleBuff.Add(13, "圣·玄天战灵");
        mDevilTitleBuff.Add(14, "圣·鸿天战灵");
        mDevilTitleBuff.Add(15, "圣·镇天战皇");
        mDevilTitleBuff.Add(16, "圣·通天战皇");
        mDevilTitleBuff.Add(17, "圣·凌天战圣");
        mDevilTitleBuff.Add(18, "圣·傲天战圣");
        mDevilTitleBuff.Add(19, "圣·神威战尊");
        mDevilTitleBuff.Add(20, "圣·至尊战尊");
    }


    /// <summary>
    /// Buff操作判断
    /// </summary>
    public bool Buff_Hander(bool isMain, int i, InterMsg.InterStatus ns, DisplayPixesObject obj, bool mMofadun, bool ChangeBuff)
    {
        // In most cases the pattern is the same: only when isMain is true, ChangeBuff picks
        // BuffItemChange over CreateBuffItem, with identical arguments either way. For a non-main
        // object those cases do nothing. Indexes without a case leave the switch untouched and
        // return the mMofadun argument as given. These are 19, 21, 22, 25, 26, 36 to 39, 52, 74 to
        // 77, negatives and anything above 86.
        switch (i)
        {
            // 修改强大的物防状态提示
            case 0:
                #region 修改强大的物防状态提示
                // Case 0 is the only place the return value is reassigned. If obj.mMofadun is
                // already set, the method returns false. Otherwise it sets the flag and returns
                // true, telling the caller that this call switched it on. Trace: the first call on
                // an object with the flag clear returns true; a second call on the same object
                // returns false. This runs for every object, whatever isMain is.
                if (obj.mMofadun)
                {
                    mMofadun = false;
                }
                else
                {
                    mMofadun = true;
                    obj.mMofadun = true;
                }
                // Only the controller entry below is limited to the main character; the flag
                // handling above has already run for any object.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        // ns.dura is forwarded unchanged here and in every other controller call.
                        // This method never reads or converts it; only the controller receives it.
                        Buff.BuffItemChange("buff0", i, InterMsg.PromptString.cStatusFashenlindun, "降低受到的物理和魔法伤害", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff0", i, InterMsg.PromptString.cStatusFashenlindun, "降低受到的物理和魔法伤害", ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改隐身状态提示
            case 1:
                #region 修改隐身状态提示
                // The key "buff2" is shared with case 16. Only this case sets mAlphaColor, and it
                // sets it outside the isMain test, so other objects receiving index 1 get the flag
                // too.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff2", i, InterMsg.PromptString.cStatusYingshen, "进入隐身状态", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff2", i, InterMsg.PromptString.cStatusYingshen, "进入隐身状态", ns.dura);
                    }
                }
                // This flag is set on the passed object even when no controller entry is made.
                obj.mAlphaColor = true;
                break; 
                #endregion
                
            // 修改魔法盾状态提示
            case 2:
                #region 修改魔法盾状态提示
                // Here the literal text is the third argument and the PromptString the fourth, the
                // reverse of cases 0, 1 and 4; case 3 uses the same order as this one. The key
                // "buff13" is shared with cases 9, 30 and 43.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff13", i, "魔法防御增强", InterMsg.PromptString.cStatusMoshenpihu, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff13", i, "魔法防御增强", InterMsg.PromptString.cStatusMoshenpihu, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改幽灵魔盾状态提示
            case 3:
                #region 修改幽灵魔盾状态提示
                // The key "buff8" is also used by cases 8, 29 and 42, each with its own index i
                // and texts.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff8", i, "幽灵魔甲", InterMsg.PromptString.cStatusDoushenpihu, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff8", i, "幽灵魔甲", InterMsg.PromptString.cStatusDoushenpihu, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改中毒状态提示
            case 4:
                #region 修改中毒状态提示
                // Cases 4 and 5 share the key "buff15" and the same third argument; only the
                // fourth text differs. Both also raise mGreenColor for any object.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff15", i, InterMsg.PromptString.cStatusZhongdu, "中毒，持续流失生命", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff15", i, InterMsg.PromptString.cStatusZhongdu, "中毒，持续流失生命", ns.dura);
                    }
                }
                // Set whether or not isMain is true, like the other colour and state flags in this
                // method; nothing here ever clears them.
                obj.mGreenColor = true;
                break;
                #endregion
                
            // 修改减少防御状态提示
            case 5:
                #region 修改减少防御状态提示
                // The same key and heading as case 4, so the two indexes differ in the controller
                // only by i and the detail text.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff15", i, InterMsg.PromptString.cStatusZhongdu, InterMsg.PromptString.cStatusZhongduJianshaofangyu, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff15", i, InterMsg.PromptString.cStatusZhongdu, InterMsg.PromptString.cStatusZhongduJianshaofangyu, ns.dura);
                    }
                }
                obj.mGreenColor = true;
                break;
                #endregion
                
            // 修改生命魔法恢复状态提示
            case 6:
                #region 修改生命魔法恢复状态提示
                if (isMain)
                {
                    string str = String.Empty;
                    // ns.param packs two byte-sized amounts. Bits 0 to 7 become param_m and bits 8
                    // to 15 become param_l, and the masks drop every higher bit. Example: param
                    // 0x0A05 gives param_m 5 and param_l 10. The cStatusHuifuHP line then shows 10
                    // and the cStatusHuifuMP line shows 5.
                    int param_m = ns.param & 0xFF;
                    int param_l = (ns.param >> 8) & 0xFF;
                    // str starts empty, so after these two appends the description is the HP line,
                    // a newline, then the MP line. Each line ends with the cItemTipDian text.
                    str += InterMsg.PromptString.cStatusHuifuHP + " " + param_l + " " + InterMsg.PromptString.cItemTipDian;
                    str += "\n" + InterMsg.PromptString.cStatusHuifuMP + " " + param_m + " " + InterMsg.PromptString.cItemTipDian;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff16", i, "生命魔法恢复加速", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff16", i, "生命魔法恢复加速", str, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改多倍经验加成状态提示
            case 7:
                #region 修改多倍经验加成状态提示
                // The figure is param / 100 plus 100, computed in float and printed with the
                // default double format. Example: param 10000 gives 100 + 100 = 200, so the text
                // ends in 200%经验. Param 0 shows 100%.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff10", i, "多倍经验加成", InterMsg.PromptString.cStatusExpMul + System.Convert.ToDouble(ns.param / 100f + 100f) + "%经验", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff10", i, "多倍经验加成", InterMsg.PromptString.cStatusExpMul + System.Convert.ToDouble(ns.param / 100f + 100f) + "%经验", ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改物防提升状态提示
            case 8:
                #region 修改物防提升状态提示
                // The param value is inserted raw between cStatusACAdd and cItemTipDian; nothing
                // is scaled. Case 9 does the same with cStatusMACAdd.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff8", i, "物理防御提升", InterMsg.PromptString.cStatusACAdd + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff8", i, "物理防御提升", InterMsg.PromptString.cStatusACAdd + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改魔防提升状态提示
            case 9:
                #region 修改魔防提升状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff13", i, "魔法防御提升", InterMsg.PromptString.cStatusMACAdd + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff13", i, "魔法防御提升", InterMsg.PromptString.cStatusMACAdd + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改攻击力药水状态提示
            case 10:
                #region 修改攻击力药水状态提示
                if (isMain)
                {
                    // temp takes everything above the last three digits, and ActualA keeps the
                    // last three digits. The text prints ActualA, a dash, then temp. Example:
                    // param 20015 gives temp 20 and ActualA 15, so the text reads 增加15-20物理攻击力.
                    // The low part must stay below 1000 or it carries into temp.
                    int temp = ns.param / 1000;
                    int ActualA = ns.param - temp * 1000;
                    string str = "增加" + ActualA + "-" + temp + "物理攻击力";
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff9", i, "攻击力药水", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff9", i, "攻击力药水", str, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改魔法力药水状态提示
            case 11:
                #region 修改魔法力药水状态提示
                if (isMain)
                {
                    // Same decoding as case 10: last three digits first, thousands and above
                    // second. Only the label and the key "buff12" differ.
                    int temp = ns.param / 1000;
                    int ActualA = ns.param - temp * 1000;
                    string str = "增加" + ActualA + "-" + temp + "魔法攻击力";
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff12", i, "魔法力药水", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff12", i, "魔法力药水", str, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改道术力药水状态提示
            case 12:
                #region 修改道术力药水状态提示
                if (isMain)
                {
                    // Same decoding as cases 10 and 11. It uses the key "buff6", which cases 33
                    // and 46 reuse.
                    int temp = ns.param / 1000;
                    int ActualA = ns.param - temp * 1000;
                    string str = "增加" + ActualA + "-" + temp + "道术攻击力";
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff6", i, "道术力药水", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff6", i, "道术力药水", str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改怪物掉极品几率提升状态提示
            case 13:
                #region 修改怪物掉极品几率提升状态提示
                // param is divided by 100 in float and printed with one decimal. Example: param
                // 250 gives 2.5, so the text ends in 2.5%. Case 15 uses the same scaling.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff9", i, "怪物掉极品几率提升", InterMsg.PromptString.cStatusMonDropAddProb + System.Convert.ToDouble(ns.param / 100f).ToString("0.0") + "%", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff9", i, "怪物掉极品几率提升", InterMsg.PromptString.cStatusMonDropAddProb + System.Convert.ToDouble(ns.param / 100f).ToString("0.0") + "%", ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改经验持续增长中状态提示
            case 14:
                #region 修改经验持续增长中状态提示
                // The detail text is a fixed prompt and ns.param is not read. The key "buff5" is
                // shared with cases 34 and 47.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff5", i, "经验持续增长中", InterMsg.PromptString.cStatusPaoDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff5", i, "经验持续增长中", InterMsg.PromptString.cStatusPaoDian, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改无敌状态提示
            case 15:
                #region 修改无敌状态提示
                // Same scaling as case 13: param 1000 becomes 10.0%. Only the prompt prefix and
                // the key "buff1" differ.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff1", i, "无敌", InterMsg.PromptString.cStatusWudi + System.Convert.ToDouble(ns.param / 100f).ToString("0.0") + "%", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff1", i, "无敌", InterMsg.PromptString.cStatusWudi + System.Convert.ToDouble(ns.param / 100f).ToString("0.0") + "%", ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改全隐身状态提示
            case 16:
                #region 修改全隐身状态提示
                // Shares "buff2" with case 1 but does not set mAlphaColor, so this index has no
                // effect on the passed object.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff2", i, "全隐身模式", InterMsg.PromptString.cStatusYingshengBig, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff2", i, "全隐身模式", InterMsg.PromptString.cStatusYingshengBig, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改死亡包裹保护状态提示
            case 17:
                #region 修改死亡包裹保护状态提示
                if (isMain)
                {
                    // Unlike cases 13 and 15, param is not divided here before the "0.0" format.
                    // Param 30 shows 30.0%.
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff21", i, "死亡时包裹物品不会掉落,几率", InterMsg.PromptString.cStatusSiwangwupingbaohu + System.Convert.ToDouble(ns.param).ToString("0.0") + "%", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff21", i, "死亡时包裹物品不会掉落,几率", InterMsg.PromptString.cStatusSiwangwupingbaohu + System.Convert.ToDouble(ns.param).ToString("0.0") + "%", ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改PK值下降速度提升状态提示
            case 18:
                #region 修改PK值下降速度提升状态提示
                // param is placed between two prompt pieces with no scaling, so the number in the
                // text is exactly the received value.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff18", i, "PK值下降速度提升", InterMsg.PromptString.cStatusPKDown1 + ns.param + InterMsg.PromptString.cStatusPKDown2, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff18", i, "PK值下降速度提升", InterMsg.PromptString.cStatusPKDown1 + ns.param + InterMsg.PromptString.cStatusPKDown2, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改麻痹状态提示
            case 20:
                #region 修改麻痹状态提示
                // Index 19 has no case, so this block follows 18 directly. Apart from the
                // controller entry, this case raises two flags on the passed object for any
                // receiver.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff11", i, "麻痹", InterMsg.PromptString.cStatusMabi, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff11", i, "麻痹", InterMsg.PromptString.cStatusMabi, ns.dura);
                    }
                }
                // 蒙上阴影
                obj.mPetrifaction = true;
                //变黑
                obj.mGrayColor = true;
                break;
                #endregion

            // 修改增加生命值状态提示
            case 23:
                #region 修改增加生命值状态提示
                // Cases 23 and 28 share the key "buff4"; here the raw param follows the colon in
                // the text.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff4", i, "增加生命值", "增加生命值:" + ns.param, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff4", i, "增加生命值", "增加生命值:" + ns.param, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改增加魔法值状态提示
            case 24:
                #region 修改增加魔法值状态提示
                // The key "buff12" is shared with cases 11, 32 and 45; param is shown unchanged.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff12", i, "增加魔法值", "增加魔法值:" + ns.param, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff12", i, "增加魔法值", "增加魔法值:" + ns.param, ns.dura);
                    }
                }
                break; 
                #endregion
                
            // 修改多倍攻击状态提示
            case 27:
                #region 修改多倍攻击状态提示
                // The multiplier is param / 10000 + 1, printed with two decimals. Example: param
                // 5000 gives 1.50倍, and param 0 gives 1.00倍. Case 41 uses the same formula.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff7", i, "多倍攻击", "多倍攻击:" + System.Convert.ToDouble(ns.param / 10000f + 1f).ToString("0.00") + "倍", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff7", i, "多倍攻击", "多倍攻击:" + System.Convert.ToDouble(ns.param / 10000f + 1f).ToString("0.00") + "倍", ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改HP强化药水状态提示
            case 28:
                #region 修改HP强化药水状态提示
                // param is printed directly as a percentage with no division, so 20 reads
                // HP上限提升20%.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff4", i, "HP强化药水", "HP上限提升" + ns.param + "%", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff4", i, "HP强化药水", "HP上限提升" + ns.param + "%", ns.dura);
                    }
                }
                break;
                #endregion

            // 修改宝石精华增加物理防御状态提示
            case 29:
                #region 修改宝石精华增加物理防御状态提示
                // Cases 29 to 33 reuse the keys of cases 8, 9, 10, 11 and 12, in that order. Each
                // prints its label followed by the raw param.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff8", i, "宝石精华增加物理防御", "宝石精华增加物理防御:" + ns.param, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff8", i, "宝石精华增加物理防御", "宝石精华增加物理防御:" + ns.param, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改宝石精华增加魔法防御状态提示
            case 30:
                #region 修改宝石精华增加魔法防御状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff13", i, "宝石精华增加魔法防御", "宝石精华增加魔法防御:" + ns.param, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff13", i, "宝石精华增加魔法防御", "宝石精华增加魔法防御:" + ns.param, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改宝石精华增加物理攻击状态提示
            case 31:
                #region 修改宝石精华增加物理攻击状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff9", i, "宝石精华增加物理攻击", "宝石精华增加物理攻击:" + ns.param, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff9", i, "宝石精华增加物理攻击", "宝石精华增加物理攻击:" + ns.param, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改宝石精华增加魔法攻击状态提示
            case 32:
                #region 修改宝石精华增加魔法攻击状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff12", i, "宝石精华增加魔法攻击", "宝石精华增加魔法攻击:" + ns.param, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff12", i, "宝石精华增加魔法攻击", "宝石精华增加魔法攻击:" + ns.param, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改宝石精华增加道术攻击状态提示
            case 33:
                #region 修改宝石精华增加道术攻击状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff6", i, "宝石精华增加道术攻击", "宝石精华增加道术攻击:" + ns.param, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff6", i, "宝石精华增加道术攻击", "宝石精华增加道术攻击:" + ns.param, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改经验宝石打怪经验加成状态提示
            case 34:
                #region 修改经验宝石打怪经验加成状态提示
                // The detail text always says 30% and ns.param is not read, whatever value
                // arrives.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff5", i, "经验宝石打怪经验加成", "经验宝石打怪经验加成30%", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff5", i, "经验宝石打怪经验加成", "经验宝石打怪经验加成30%", ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改经验宝石未激活提示
            case 35:
                #region 修改经验宝石未激活提示
                // The only case using "buff17". The raw param is appended after the ".:" at the
                // end of the text.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff17", i, "经验宝石未激活，请穿戴在身上", "经验宝石未激活，请穿戴在身上.:" + ns.param, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff17", i, "经验宝石未激活，请穿戴在身上", "经验宝石未激活，请穿戴在身上.:" + ns.param, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 抢占皇城给占领者增加提示
            case 40:
                #region 抢占皇城给占领者增加提示
                if (isMain)
                {
                    // The param / 100 here is float division, so fractions survive. Example: param
                    // 1250 gives 12.5 and the text 全属性提升12.5%. Case 59 uses integer division
                    // instead.
                    string str = "皇城荣耀：全属性提升" + ns.param / 100f + "%";
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff23", i, "皇城Buff", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff23", i, "皇城Buff", str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改全属性药品状态提示
            case 41:
                #region 修改全属性药品状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        // Same formula as case 27: param 2500 gives 1.25, so the text reads
                        // 全属性提升:1.25倍.
                        Buff.BuffItemChange("buff22", i, "全属性药品", "全属性提升:" + System.Convert.ToDouble(ns.param / 10000f + 1f).ToString("0.00") + "倍", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff22", i, "全属性药品", "全属性提升:" + System.Convert.ToDouble(ns.param / 10000f + 1f).ToString("0.00") + "倍", ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改超级物防药水状态提示
            case 42:
                #region 修改超级物防药水状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        // The same param value is printed on both the maximum and the minimum
                        // line, joined by a newline. Cases 43 to 46 build their text the same way.
                        Buff.BuffItemChange("buff8", i, "超级物防药水", "最大物防提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小物防提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff8", i, "超级物防药水", "最大物防提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小物防提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改超级魔防药水状态提示
            case 43:
                #region 修改超级魔防药水状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff13", i, "超级魔防药水", "最大魔防提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小魔防提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff13", i, "超级魔防药水", "最大魔防提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小魔防提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改超级物攻状态提示
            case 44:
                #region 修改超级物攻状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff9", i, "超级物攻药水", "最大物攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小物攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff9", i, "超级物攻药水", "最大物攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小物攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改超级魔攻状态提示
            case 45:
                #region 修改超级魔攻状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff12", i, "超级魔攻药水", "最大魔攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小魔攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff12", i, "超级魔攻药水", "最大魔攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小魔攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 修改超级道攻状态提示
            case 46:
                #region 修改超级道攻状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff6", i, "超级道攻药水", "最大道攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小道攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff6", i, "超级道攻药水", "最大道攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian + "\n最小道攻提升:" + ns.param + InterMsg.PromptString.cItemTipDian, ns.dura);
                    }
                }
                break;
                #endregion
                
            // 增加烤火状态
            case 47:
                #region 增加烤火状态
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        // Prefixes 烤火: to the same prompt that case 14 shows, under the same key
                        // "buff5"; ns.param is not read.
                        Buff.BuffItemChange("buff5", i, "烤火buff", "烤火:" + InterMsg.PromptString.cStatusPaoDian, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff5", i, "烤火buff", "烤火:" + InterMsg.PromptString.cStatusPaoDian, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改皇城之刃状态提示
            case 48:
                #region 修改皇城之刃状态提示
                // Cases 48 and 51 share the key "buff24" and the same detail text; only the
                // heading and index i differ.
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff24", i, "皇城之刃", "皇城回忆专属", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff24", i, "皇城之刃", "皇城回忆专属", ns.dura);
                    }
                }
                break;
                #endregion

            // 增加VIP攻击加成
            case 49:
                #region 增加VIP攻击加成
                if (isMain)
                {
                    // The raw param follows 最大攻击力+, so param 50 reads 最大攻击力+50.
                    string Str = "最大攻击力+" + ns.param;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff49", i, "VIP攻击加成", Str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff49", i, "VIP攻击加成", Str, ns.dura);
                    }
                }
                break;
                #endregion

            // 增加眩晕状态
            case 50:
                #region 增加眩晕状态
                // Only the flag is set, for any object, and there is no isMain branch. The main
                // character therefore gets no controller entry for this index.
                obj.mDizziness = true;
                break; 
                #endregion

            // 修改皇城回忆状态提示
            case 51:
                #region 修改皇城回忆状态提示
                if (isMain)
                {
                    string Str = "皇城回忆专属";
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff24", i, "皇城回忆", Str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff24", i, "皇城回忆", Str, ns.dura);
                    }
                }
                break;
                #endregion

            // 增加逐日状态提示
            case 53:
                #region 增加逐日状态提示
                // The detail text is fixed and ns.param is ignored, as in case 54.
                if (isMain)
                {
                    string Str = "对前方目标造成巨量伤害";
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff53", i, "逐日剑法", Str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff53", i, "逐日剑法", Str, ns.dura);
                    }
                }
                break;
                #endregion

            // 烈焰剑法提示
            case 54:
                #region 烈焰剑法提示
                if (isMain)
                {
                    string Str = "下次攻击附加巨量伤害";
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff54", i, "烈焰剑法", Str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff54", i, "烈焰剑法", Str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改逆行状态
            case 55:
                #region 修改逆行状态
                // For the main character the title goes to DisplayMap.mTarget, not to obj. For any
                // other object, obj is cast through object to DisplayObjectPlayer, which throws
                // InvalidCastException at run time if obj is not one. Cases 56 to 58 use the same
                // split.
                if (isMain)
                {
                    DisplayMap.mTarget.AddTitle(14);
                }
                else
                {
                    DisplayObjectPlayer player = (DisplayObjectPlayer)(object)obj;
                    player.AddTitle(14);
                }
                break;
                #endregion

            // 白板标志
            case 56:
                #region 白板标志
                // Cases 56, 57 and 58 pass 0, 1 and 2 to CreatFlagBuff, with the same main-target
                // or cast-player split as case 55.
                if (isMain)
                {
                    DisplayMap.mTarget.CreatFlagBuff(0);
                }
                else
                {
                    DisplayObjectPlayer player = (DisplayObjectPlayer)(object)obj;
                    player.CreatFlagBuff(0);
                }
                break;
                #endregion

            // 红名标志
            case 57:
                #region 红名标志
                if (isMain)
                {
                    DisplayMap.mTarget.CreatFlagBuff(1);
                }
                else
                {
                    DisplayObjectPlayer player = (DisplayObjectPlayer)(object)obj;
                    player.CreatFlagBuff(1);
                }
                break;
                #endregion

            // 行会标志
            case 58:
                #region 行会标志
                if (isMain)
                {
                    DisplayMap.mTarget.CreatFlagBuff(2);
                }
                else
                {
                    DisplayObjectPlayer player = (DisplayObjectPlayer)(object)obj;
                    player.CreatFlagBuff(2);
                }
                break;
                #endregion

            // 增加VIP经验加成
            case 59:
                #region 增加VIP经验加成
                if (isMain)
                {
                    // ns.param / 100 is integer division here, so any fraction is dropped.
                    // Example: param 15050 shows 击败怪物获得150%经验, where case 40's float division
                    // would have kept 150.5.
                    string Str = "击败怪物获得" + ns.param / 100 + "%经验";
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff59", i, "VIP经验加成", Str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff59", i, "VIP经验加成", Str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改天山雪莲提示
            case 60:
                #region 修改天山雪莲提示
                if (isMain)
                {
                    // The recovery rates in the text are fixed literals; only the remaining total
                    // at the end comes from ns.param.
                    string Str = "每1秒恢复100点血\n每1秒恢复300点蓝\n剩余总量为" + ns.param;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff60", i, "天山雪莲", Str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff60", i, "天山雪莲", Str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改皇城城主状态提示
            case 61:
                #region 修改皇城城主状态提示
                if (isMain)
                {
                    // Same split as case 10: param 30120 gives temp 30 and ActualA 120, shown as
                    // 攻击力：120-30. Cases 62 to 65 repeat this, each with its own key.
                    int temp = ns.param / 1000;
                    int ActualA = ns.param - temp * 1000;
                    string str = "攻击力：" + ActualA + "-" + temp;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff61", i, "皇城城主", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff61", i, "皇城城主", str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改天下第一状态提示
            case 62:
                #region 修改天下第一状态提示
                if (isMain)
                {
                    int temp = ns.param / 1000;
                    int ActualA = ns.param - temp * 1000;
                    string str = "攻击力：" + ActualA + "-" + temp;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff62", i, "天下第一", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff62", i, "天下第一", str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改最强战士状态提示
            case 63:
                #region 修改最强战士状态提示
                if (isMain)
                {
                    int temp = ns.param / 1000;
                    int ActualA = ns.param - temp * 1000;
                    string str = "攻击力：" + ActualA + "-" + temp;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff63", i, "最强战士", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff63", i, "最强战士", str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改最强法师状态提示
            case 64:
                #region 修改最强法师状态提示
                if (isMain)
                {
                    int temp = ns.param / 1000;
                    int ActualA = ns.param - temp * 1000;
                    string str = "攻击力：" + ActualA + "-" + temp;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff64", i, "最强法师", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff64", i, "最强法师", str, ns.dura);
                    }
                }
                break;
                #endregion

            // 修改最强道士状态提示
            case 65:
                #region 修改最强道士状态提示
                if (isMain)
                {
                    int temp = ns.param / 1000;
                    int ActualA = ns.param - temp * 1000;
                    string str = "攻击力：" + ActualA + "-" + temp;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff65", i, "最强道士", str, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff65", i, "最强道士", str, ns.dura);
                    }
                }
                break;
                #endregion

            // 增加群体治疗提示
            case 66:
                #region 增加群体治疗提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff66", i, "群体治疗", "持续恢复生命", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff66", i, "群体治疗", "持续恢复生命", ns.dura);
                    }
                }
                break;
                #endregion

            // 增加多倍经验加成状态提示
            case 67:
                #region 增加多倍经验加成状态提示
                if (isMain)
                {
                    if (ChangeBuff)
                    {
                        // Unlike case 7, no 100 is added before printing. Param 10000 shows
                        // 100%经验, followed by a second line about stacking.
                        Buff.BuffItemChange("buff67", i, "全服双倍经验", InterMsg.PromptString.cStatusExpMul + System.Convert.ToDouble(ns.param / 100f).ToString() + "%经验" + "\n可和多倍经验道具叠加", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff67", i, "全服双倍经验", InterMsg.PromptString.cStatusExpMul + System.Convert.ToDouble(ns.param / 100f).ToString() + "%经验" + "\n可和多倍经验道具叠加", ns.dura);
                    }
                }
                break;
                #endregion

            // 称号buff
            case 68:
                #region 称号buff
                if (isMain)
                {
                    // param packs four fields by decimal position. The digits from 100000000 up
                    // give the title key. The next three digits give AttMin, then three digits
                    // give AttMax, and the last two give Def. Example: param 512345678 gives key
                    // 5, AttMin 123, AttMax 456 and Def 78.
                    int temp = ns.param / 100000000;
                    int AttMin = ns.param % 100000000 / 100000;
                    int AttMax = ns.param % 100000 / 100;
                    int Def = ns.param % 100;
                    if (ChangeBuff)
                    {
                        // mDevilTitleBuff[temp] throws KeyNotFoundException when temp is outside 1
                        // to 20; any param below 100000000 gives temp 0. The same AttMin-AttMax
                        // range fills all three attack lines, and Def fills both damage-reduction
                        // lines.
                        Buff.BuffItemChange("buff68", i, "" + mDevilTitleBuff[temp], "物理攻击：" + AttMin + "-" + AttMax + "\n魔法攻击：" + AttMin + "-" + AttMax + "\n道术攻击：" + AttMin + "-" + AttMax + "\n物理免伤：" + Def + "%\n魔法免伤：" + Def + "%", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff68", i, "" + mDevilTitleBuff[temp], "物理攻击：" + AttMin + "-" + AttMax + "\n魔法攻击：" + AttMin + "-" + AttMax + "\n道术攻击：" + AttMin + "-" + AttMax + "\n物理免伤：" + Def + "%\n魔法免伤：" + Def + "%", ns.dura);
                    }
                }
                break;
                #endregion

            // 物理攻击特戒状态
            case 69:
                #region 物理攻击特戒状态
                if (isMain)
                {
                    // Integer division by 10 drops the last digit, so param 155 shows 增加15%攻击力.
                    // Cases 70, 71 and 73 scale the same way.
                    int temp = ns.param / 10;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff69", i, "神力特戒", "增加" + temp + "%攻击力", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff69", i, "神力特戒", "增加" + temp + "%攻击力", ns.dura);
                    }
                }
                break;
                #endregion

            // 物理防御特戒状态
            case 70:
                #region 物理防御特戒状态
                if (isMain)
                {
                    // Same param / 10 truncation as case 69; only the key "buff70" and the wording
                    // differ.
                    int temp = ns.param / 10;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff70", i, "防御特戒", "增加" + temp + "%防御力", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff70", i, "防御特戒", "增加" + temp + "%防御力", ns.dura);
                    }
                }
                break;
                #endregion

            // 治愈特戒状态
            case 71:
                #region 治愈特戒状态
                if (isMain)
                {
                    // Same param / 10 truncation: param 25 gives 2, shown as 每秒恢复2%血量.
                    int temp = ns.param / 10;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff71", i, "治愈特戒", "每秒恢复" + temp + "%血量", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff71", i, "治愈特戒", "每秒恢复" + temp + "%血量", ns.dura);
                    }
                }
                break;
                #endregion

            // 复活特戒状态
            case 72:
                #region 复活特戒状态
                if (isMain)
                {
                    // The text is fixed and ns.param is not read; only ns.dura reaches the
                    // controller with it.
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff72", i, "复活特戒", "复活冷却中", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff72", i, "复活特戒", "复活冷却中", ns.dura);
                    }
                }
                break;
                #endregion

            // 吸血特戒状态
            case 73:
                #region 吸血特戒状态
                if (isMain)
                {
                    // Same param / 10 truncation as cases 69 to 71, under the key "buff73".
                    int temp = ns.param / 10;
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff73", i, "嗜血特戒", "增加" + temp + "%吸血", ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff73", i, "嗜血特戒", "增加" + temp + "%吸血", ns.dura);
                    }
                }
                break;
                #endregion

            // 贵族特权
            case 78:
                #region 贵族特权
                if (isMain)
                {
                    // param packs three fields by decimal position. temp1 is everything from the
                    // millions up, temp2 is the thousands group, and temp3 is the last three
                    // digits. Example: param 3050120 gives temp1 3, temp2 50 and temp3 120, so the
                    // text reads 生命上限：3 and then the job label with 50-120.
                    int temp1 = ns.param / 1000000;
                    int temp2 = ns.param / 1000 % 1000;
                    int temp3 = ns.param % 1000;
                    string strjob = String.Empty;
                    // The label comes from Global's main character's mJob, not from obj. Any job
                    // other than 100, 101 or 102 leaves strjob empty, so the second line starts
                    // directly with the numbers.
                    switch (Global.mInterClient.mMainCharacter.mJob)
                    {
                        case 100:
                            strjob = "物理攻击：";
                            break;
                        case 101:
                            strjob = "法术攻击：";
                            break;
                        case 102:
                            strjob = "道术攻击：";
                            break;
                    }
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff78", i, "贵族特权", "生命上限：" + temp1 + "\n" + strjob + temp2 + "-" + temp3, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff78", i, "贵族特权", "生命上限：" + temp1 + "\n" + strjob + temp2 + "-" + temp3, ns.dura);
                    }
                }
                break;
                #endregion

            // 王者特权
            case 79:
                #region 王者特权
                if (isMain)
                {
                    // Same decoding and job label as case 78; only the key "buff79" and the
                    // heading differ.
                    int temp1 = ns.param / 1000000;
                    int temp2 = ns.param / 1000 % 1000;
                    int temp3 = ns.param % 1000;
                    string strjob = String.Empty;
                    switch (Global.mInterClient.mMainCharacter.mJob)
                    {
                        case 100:
                            strjob = "物理攻击：";
                            break;
                        case 101:
                            strjob = "法术攻击：";
                            break;
                        case 102:
                            strjob = "道术攻击：";
                            break;
                    }
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff79", i, "王者特权", "生命上限：" + temp1 + "\n" + strjob + temp2 + "-" + temp3, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff79", i, "王者特权", "生命上限：" + temp1 + "\n" + strjob + temp2 + "-" + temp3, ns.dura);
                    }
                }
                break;
                #endregion

            // 至尊特权
            case 80:
                #region 至尊特权
                if (isMain)
                {
                    // Same decoding and job label as cases 78 and 79, under the key "buff80".
                    int temp1 = ns.param / 1000000;
                    int temp2 = ns.param / 1000 % 1000;
                    int temp3 = ns.param % 1000;
                    string strjob = String.Empty;
                    switch (Global.mInterClient.mMainCharacter.mJob)
                    {
                        case 100:
                            strjob = "物理攻击：";
                            break;
                        case 101:
                            strjob = "法术攻击：";
                            break;
                        case 102:
                            strjob = "道术攻击：";
                            break;
                    }
                    if (ChangeBuff)
                    {
                        Buff.BuffItemChange("buff80", i, "至尊特权", "生命上限：" + temp1 + "\n" + strjob + temp2 + "-" + temp3, ns.dura);
                    }
                    else
                    {
                        Buff.CreateBuffItem("buff80", i, "至尊特权", "生命上限：" + temp1 + "\n" + strjob + temp2 + "-" + temp3, ns.dura);
                    }
                }
                break;
                #endregion

            // 贵族称号
            case 81:
                // Cases 81 to 86 act only for the main character. Unlike cases 55 to 58, the main
                // path casts obj itself to DisplayObjectPlayer rather than using
                // DisplayMap.mTarget, and passes the index to BuffRisingText. Other objects get
                // nothing.
                if (isMain)
                {
                    ((DisplayObjectPlayer)(object)obj).BuffRisingText(i);
                }
                break;
            // 王者称号
            case 82:
                if (isMain)
                {
                    ((DisplayObjectPlayer)(object)obj).BuffRisingText(i);
                }
                break;
            // 至尊称号
            case 83:
                if (isMain)
                {
                    ((DisplayObjectPlayer)(object)obj).BuffRisingText(i);
                }
                break;
            // 贵族蓝名
            case 84:
                if (isMain)
                {
                    ((DisplayObjectPlayer)(object)obj).BuffRisingText(i);
                }
                break;
            // 王者金名
            case 85:
                if (isMain)
                {
                    ((DisplayObjectPlayer)(object)obj).BuffRisingText(i);
                }
                break;
            // 至尊红名
            case 86:
                if (isMain)
                {
                    ((DisplayObjectPlayer)(object)obj).BuffRisingText(i);
                }
                break;
        }
        // Returns the mMofadun argument, which only case 0 reassigns; every other index hands back
        // the caller's value unchanged.
        return mMofadun;
    }
}
