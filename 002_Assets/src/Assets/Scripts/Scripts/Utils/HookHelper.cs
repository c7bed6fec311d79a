/*
 * Skill helpers built around one HookController. IsEnoughMp and TryUseMofadun share a cost of
 * spell_def plus spell times the learned level, compared with current MP.
 */
using InterMsg;


public class HookHelper
{
	private HookController controller;

	public HookHelper(HookController controller)
	{
		this.controller = controller;
	}

	/// <summary>
	/// Casts 412 at the character's position only if mMofadun is off, the skill is learned and
	/// defined, and MP covers its cost.
	/// </summary>
	public void TryUseMofadun()
	{
		if (DisplayMap.mTarget.mMofadun)
		{
			return;
		}
		if (!Global.mInterClient.mMainCharacter.mSkills.ContainsKey(412))
		{
			return;
		}
		if (!Global.mInterClient.mSkillDesp.ContainsKey(412))
		{
			return;
		}
		InterMsg.InterSkill interSkill = Global.mInterClient.mMainCharacter.mSkills[412] as InterMsg.InterSkill;
		InterSkillDef interSkillDef = Global.mInterClient.mSkillDesp[412] as InterSkillDef;
		int num = interSkillDef.spell_def + interSkillDef.spell * interSkill.mLevel;
		int mMp = Global.mInterClient.mMainCharacter.mMp;
		if (mMp >= num)
		{
			Global.mInterClient.UseSkill(412, DisplayMap.mTarget.mLogicPositionX, DisplayMap.mTarget.mLogicPositionY, DisplayMap.mTarget.mParam);
		}
	}

	/// <summary>
	/// Skill 100 is always affordable, while a skill that is not learned or has no definition is
	/// not. For example, spell_def 10, spell 3 and level 4 need 22 MP.
	/// </summary>
	public bool IsEnoughMp(int skillID)
	{
		if (skillID == 100)
		{
			return true;
		}

		if (!Global.mInterClient.mMainCharacter.mSkills.ContainsKey(skillID))
		{
			return false;
		}

		if (!Global.mInterClient.mSkillDesp.ContainsKey(skillID))
		{
			return false;
		}
		InterMsg.InterSkill interSkill = Global.mInterClient.mMainCharacter.mSkills[skillID] as InterMsg.InterSkill;
		InterSkillDef interSkillDef = Global.mInterClient.mSkillDesp[skillID] as InterSkillDef;
		int num = interSkillDef.spell_def + interSkillDef.spell * interSkill.mLevel;
		int mMp = Global.mInterClient.mMainCharacter.mMp;
		if (mMp < num)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Casts 505 at the main character's coordinates, passing its id.
	/// </summary>
	public void TryUesZhaoHuan()
	{
		Global.mInterClient.UseSkill(505, Global.mInterClient.mMainCharacter.mX, Global.mInterClient.mMainCharacter.mY, Global.mInterClient.mMainCharacter.mID);
	}

	/// <summary>
	/// True only for the seven listed type ids.
	/// </summary>
	public bool IsStone(int typeID)
	{
		switch (typeID)
		{
			case 120007:
			case 120008:
			case 120009:
			case 120106:
			case 120108:
			case 120109:
			case 120099:
				return true;
			default:
				return false;
		}
	}
}
