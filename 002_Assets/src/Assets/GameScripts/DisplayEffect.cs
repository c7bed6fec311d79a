using ZalvaNo;

/// <summary>
/// A skill's effect on the map. Its drawing is the renderer's (not here); starting it tells the game
/// (LocalMsgType.ON_PLAY_EFFECT), which plays its sound.
/// </summary>
public class DisplayEffect
{
    public Eff mEff;
    public DisplayPixesObject mOwner;

    public DisplayEffect(Eff eff, DisplayPixesObject owner)
    {
        mEff = eff;
        mOwner = owner;
    }

    public virtual void start()
    {
        MsgDispatch.SendMsg(LocalMsgType.ON_PLAY_EFFECT, mEff);
    }
}

/// <summary>The effect of a newly got mount, shown on a character.</summary>
public class DisplayEffectLaunchedMount : DisplayEffect
{
    public DisplayEffectLaunchedMount(Eff eff, DisplayPixesObject owner) : base(eff, owner)
    {
    }

    public static void PlayMountEffect(uint ownerID)
    {
        new DisplayEffectLaunchedMount(new Eff { ownerID = ownerID, paramID = ownerID, local = true }, null).start();
    }
}

/// <summary>Makes the effects of skills, and tells the skill buttons when a skill's cool-down begins.</summary>
public class DisplayEffectFactory
{
    /// <summary>A skill's cool-down beginning (LocalMsgType.RIGHTROTARY_SKILLCD), in seconds.</summary>
    public class SkillCDMsg
    {
        public int skillType;
        public float cdTime;
    }

    public static DisplayEffect BuildEffect(Eff eff, DisplayPixesObject owner = null)
    {
        if (eff == null)
        {
            return null;
        }
        if (eff.playCD && eff.ownerID == Global.mInterClient.mMainCharacter.mID)
        {
            SendSkillCDMsg(eff.skill_type);
        }
        return new DisplayEffect(eff, owner);
    }

    public static void SendSkillCDMsg(int skillType)
    {
        float cd;
        if (!SkillParam.skillCD.TryGetValue(skillType, out cd))
        {
            return;
        }
        MsgDispatch.SendMsg(LocalMsgType.RIGHTROTARY_SKILLCD, new SkillCDMsg { skillType = skillType, cdTime = cd });
    }
}
