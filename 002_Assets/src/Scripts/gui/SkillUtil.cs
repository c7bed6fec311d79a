/*
 * Static checks on skill ids against the main character read from Global.mInterClient. They test
 * whether an id belongs to the character's job, whether it is owned, and whether it is one of
 * fixed sets of ids.
 */
using UnityEngine;

public class SkillUtil
{
    public static bool IsMyJobSkill(int skillID)
    {
        int mainCharJob = Global.mInterClient.mMainCharacter.mJob;
        // These two ids count for every job.
        if (skillID == (int)Skill.SkillID.SKILL_HUANHU || skillID == (int)Skill.SkillID.SKILL_TIANFU)
        {
            return true;
        }
        // The ranges are exclusive: ANXING takes 101 to 299, TIANXIANG 401 to 499 and XIAOYAO 501
        // to 999, and any other job gets false.
        if (mainCharJob == (int)NewBehavior.MainCharacter.CHARACTER_JOB.ANXING)
        {
            return skillID > 100 && skillID < 300;
        }
        else if (mainCharJob == (int)NewBehavior.MainCharacter.CHARACTER_JOB.TIANXIANG)
        {
            return skillID > 400 && skillID < 500;
        }
        else if (mainCharJob == (int)NewBehavior.MainCharacter.CHARACTER_JOB.XIAOYAO)
        {
            return skillID > 500 && skillID < 1000;
        }
        return false;
    }
    public static bool IsHasSkill(int skillID)
    {
        return Global.mInterClient.mMainCharacter.mSkills.ContainsKey(skillID);
    }
    public static bool IsUtimateSkill(int skillID)
    {
        switch (skillID)
        {
            case (int)Skill.SkillID.SKILL_XINGCHENGHUIJIEGAN:
            case (int)Skill.SkillID.SKILL_HUSHENBING:
            case (int)Skill.SkillID.SKILL_BIZHENTU:
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// Uses the same three ids as IsUtimateSkill, so both lists must be changed together.
    /// </summary>
    public static bool HaveUtimateSkill()
    {
        int[] skills = {
            (int)Skill.SkillID.SKILL_XINGCHENGHUIJIEGAN, 
            (int)Skill.SkillID.SKILL_HUSHENBING,
            (int)Skill.SkillID.SKILL_BIZHENTU
        };
        foreach (int skill in skills)
        {
            if (Global.mInterClient.mMainCharacter.mSkills.ContainsKey(skill))
            {
                return true;
            }
        }
        return false;
    }
    public static bool IsFirstGetZhudongjineng(int id)
    {
        return id == (int)Skill.SkillID.SKILL_NIXUEJIAN ||
            id == (int)Skill.SkillID.SKILL_QIANKUNMO ||
            id == (int)Skill.SkillID.SKILL_KOUYUYIN;
    }
}
