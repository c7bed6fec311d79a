/*
 * Holds static skill tables built from two JSON text assets under Resources, plus a fixed row
 * table. ParamSkillCDJson fills cooldown and auto-play values per magic ID. ParseSkillLevelJson
 * groups level rows for the main character's job into lists of three definitions per skill. Init
 * runs these in that order, clearing the level table between them, and returns early once Initflag
 * is set. GetInterSkillDef then reads a definition by skill ID and level;
 * Global.mInterClient.mMainCharacter must exist before Init, because both parsers read its name or
 * job.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using InterMsg;

public class SkillParam
{
    /// <summary>
    /// Skill ID to its level definitions: index 0 holds level 1, index 2 holds level 3.
    /// </summary>
    public static Dictionary<int, List<InterSkillDef>> skillDefDesp = new Dictionary<int, List<InterSkillDef>>();
    public static Dictionary<string, string> SkillName = new Dictionary<string, string>();

    private static bool Initflag = false;
    public SkillParam()
    {
        
    }

    public static Dictionary<int, float> skillCD = new Dictionary<int, float>();
    /// <summary>
    /// Auto-play value per magic ID. Skill treats 1 as on and 2 as off, and saves changes to
    /// PlayerPrefs under the same key this parser reads.
    /// </summary>
    public static Dictionary<int, int> skillAutoPlay = new Dictionary<int, int>();

    /// <summary>
    /// Item ID to the first skill ID seen with that item; later rows with the same item leave the
    /// entry as it is.
    /// </summary>
    public static Dictionary<int, int> skillItem2SkillID = new Dictionary<int, int>();

    /// <summary>
    /// Column 0 of each row is a skill ID. Skill.StartSkill uses column 2 as the starting CD and
    /// columns 5 and 6 to derive a magic value for skills not yet learned.
    /// </summary>
    public static int[,] data = new int[,]
    {
        {102, 1, 0, 12, 0, 0, 0},
        {101, 1, 0, 8, 0, 0, 0},
        {103, 0, 0, 3, 3, 0, 0},
        {104, 0, 0, 18, 4, 5, 3},
        {105, 0, 3, 30, 4, 15, 0},
        {106, 0, 10, -1, 5, 20, 5},
        {107, 0, 10, 45, 4, 0, 0},
        {401, 0, 0, 3, 2, 4, 4},
        {405, 0, 0, 12, 4, 4, 5},
        {411, 0, 0, 54, 4, 16, 0},
        {402, 0, 8, 8, 0, 80, 0},
        {412, 0, 0, 35, 0, 180, 30},
        {409, 0, 0, 45, 3, 60, 25},
        {414, 0, 0, -1, 5, 100, 40},
        {503, 0, 0, 28, 3, 15, 0},
        {504, 0, 0, 3, 3, 4, 5},
        {505, 0, 0, 12, 4, 20, 20},
        {514, 0, 0, -1, 5, 20, 10},
        {502, 1, 0, 8, 0, 0, 0},
        {512, 0, 0, 48, 0, 60, 10},
        {509, 0, 0, 45, 0, 40, 0},
        {507, 0, 0, 50, 0, 60, 0}
    };

    public static void Init()
    {
        if(Initflag)
        {
            return;
        }

        ParamSkillCDJson();
        // ParseSkillLevelJson inserts with Add, which throws on a key that is already there, so
        // the table must be empty first.
        skillDefDesp.Clear();
        ParseSkillLevelJson();
    }

    public static void ParamSkillCDJson()
    {
        int autoPlay = 0;
        string id = string.Empty;
        TextAsset txt = Resources.Load("Skill/magicdef", typeof(TextAsset)) as TextAsset;
        JsonData myJD = JsonMapper.ToObject(txt.text);
        for (int i = 0; i < myJD.Count; ++i)
        {
            JsonData _jd = myJD[i];
            int magiceId = int.Parse(_jd["MagicID"].ToString());
            float cooldown = float.Parse(_jd["cooldown"].ToString());
            id = magiceId.ToString();
            // The key is the magic ID followed by the character name, so the value is stored per
            // character; a saved value overrides the JSON autoplay default.
            if (PlayerPrefs.HasKey(id + Global.mInterClient.mMainCharacter.mName))
            {
                autoPlay = PlayerPrefs.GetInt(id + Global.mInterClient.mMainCharacter.mName);
            }
            else
            {
                autoPlay = int.Parse(_jd["autoplay"].ToString());
            }
            // Only the very first insert uses Add. Every later one uses the indexer, which both
            // inserts new IDs and overwrites values from an earlier load.
            if (skillCD.Count <= 0)
            {
                skillCD.Add(magiceId, cooldown);
            }
            else
            {
                skillCD[magiceId] = cooldown;
            }
            if (skillAutoPlay.Count <= 0)
            {
                skillAutoPlay.Add(magiceId, autoPlay);
            }
            else
            {
                skillAutoPlay[magiceId] = autoPlay;
            }
        }
    }

    public static void ParseSkillLevelJson()
    {
        TextAsset txt = Resources.Load("Skill/skill_level", typeof(TextAsset)) as TextAsset;
        JsonData myJD = JsonMapper.ToObject(txt.text);
        int from = 0;
        int to = 0;
        // The job picks a slice of rows: 100 reads rows 0 to 20, 101 reads rows 21 to 68, 102
        // reads rows 69 to the end, and any other job reads every row.
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case 100:
                from = 0;
                to = 21;
                break;
            case 101:
                from = 21;
                to = 69;
                break;
            case 102:
                from = 69;
                to = myJD.Count;
                break;

            default:
                from = 0;
                to = myJD.Count;
                break;
        }

        string id = string.Empty;
        List<InterSkillDef> defs = new List<InterSkillDef>();
        int skillId;

        for (; from < to; ++from)
        {
            // Rows are keyed by 1-based strings, so loop index 0 reads key "1".
            id = (from + 1).ToString();
            JsonData _jd = myJD[id];
            InterSkillDef def = new InterSkillDef();
            skillId = int.Parse(_jd["id"].ToString());
            def.skill_id = skillId;
            def.skill_Lv = int.Parse(_jd["level"].ToString());
            def.skillName = _jd["name"].ToString();
            def.skillCost = int.Parse(_jd["lvup_cost"].ToString());
            def.skillNeedLv = int.Parse(_jd["need_player_lv"].ToString());
            def.skill_Type = int.Parse(_jd["param3"].ToString());

			def.skillNeedItem = int.Parse(_jd["item_id"].ToString());

            def.desp = _jd["dec"].ToString();

            if (!skillItem2SkillID.ContainsKey(def.skillNeedItem))
            {
                skillItem2SkillID.Add(def.skillNeedItem, skillId);
            }

            // Only skill 201 takes its CD from param1; every other definition keeps the default
            // skill_CD.
            if (skillId == 201)
            {
                def.skill_CD = int.Parse(_jd["param1"].ToString());
            }

            defs.Add(def);

            // Every third row closes a group keyed by the third row's skill ID, so a skill's three
            // levels must sit next to each other. Job 100's 21 rows give 7 groups, and fewer than
            // three rows left at the end of a range are dropped.
            if (defs.Count >= 3)
            {
                skillDefDesp.Add(skillId, defs);
                defs = new List<InterSkillDef>();
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown skill or a level outside 1 to 3; level 2 returns defs[1].
    /// </summary>
    public static InterSkillDef GetInterSkillDef(int skill_id,int level)
    {
        if (skillDefDesp.ContainsKey(skill_id))
        {
            List<InterSkillDef> defs = skillDefDesp[skill_id];
            if (level > 0 && level <= 3)
            {
                return defs[level - 1];
            }
        }
        return null;
    }
}
