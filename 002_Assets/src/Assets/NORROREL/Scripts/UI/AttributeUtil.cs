/*
 * Turns stat ids into color-tagged label strings and tests ring flags kept as a string of '0' and
 * '1' characters.
 */
using System;
using System.Collections.Generic;
using InterMsg;
using ZalvaNo;

public class AttributeUtil
{

    /// <summary>
    /// Maps each key from 5 to 10 to that key plus two.
    /// </summary>
    public static Dictionary<int, int> starLevelDictionary = new Dictionary<int, int>()
    {
            {5,7},{6,8},{7,9},{8,10},{9,11},{10,12}
    };

    public string GetStatTest(int id, InterGhost interGhost)
    {
        // The table is rebuilt on every call, so the text for ids 1 and 100 reflects the ghost's
        // current values. interGhost must not be null, and an id missing from the table throws
        // KeyNotFoundException.
        Dictionary<int, string> mStatHash = new Dictionary<int, string>();
        mStatHash.Add(1, "[f29e0c]元神" + interGhost.yuanshenlevel + "级[-]");
        mStatHash.Add(2, "[f29e0c]VIP会员[-]");
        mStatHash.Add(3, "[f29e0c]行会老大[-]");
        mStatHash.Add(4, "[f29e0c]大富翁[-]");
        mStatHash.Add(5, "[f29e0c]大财神[-]");
        mStatHash.Add(6, "[f29e0c]富甲天下[-]");
        mStatHash.Add(7, "[f29e0c]五芒星耀[-]");
        mStatHash.Add(8, "[f29e0c]六合凤翼[-]");
        mStatHash.Add(9, "[f29e0c]七曜龙焰[-]");
        mStatHash.Add(10, "[f29e0e]八面威风[-]");
        mStatHash.Add(11, "[f29e0e]九天揽月[-]");
        mStatHash.Add(12, "[f29e0e]十方俱灭[-]");
        // If GetCompleteUpgradePercent returns 0.15, the text shows "15%".
        mStatHash.Add(100, "[f29e0e]全身强化" + interGhost.mUpgradeCount + "级\n追加强化属性" + (Global.mInterClient.GetCompleteUpgradePercent(interGhost.mUpgradeCount) * 100f) + "%[-]");
        mStatHash.Add(50103, "[f29e0c]麻痹神戒[-]");
        mStatHash.Add(50104, "[f29e0c]护身神戒[-]");
        mStatHash.Add(50105, "[f29e0c]复活神戒[-]");
        mStatHash.Add(50107, "[f29e0c]反击神戒[-]");
        mStatHash.Add(50108, "[f29e0c]隐身神戒[-]");
        mStatHash.Add(50109, "[f29e0c]嗜血神戒[-]");
        mStatHash.Add(50110, "[f29e0c]幸运神戒[-]");
        mStatHash.Add(50111, "[f29e0c]暴击神戒[-]");

        return mStatHash[id];
    }

    public bool hasRingEffect(String flags, int rightPosition)
    {
        // Positions are counted from the right, starting at 1. For "0101", position 1 is '1' and
        // gives true, position 2 is '0' and gives false, and position 5 is past the start and
        // gives false without indexing.
        return flags.Length >= rightPosition && flags[flags.Length - rightPosition] == '1';
    }
}
