/*
 * Checks two pieces of game state in a scene built by GameFixture. The first is the sound
 * manager's UI-effect layer, which follows the sound-effect setting and can be stopped per layer.
 * The second is the skill tables, which are read once a LoopbackClient's entered-map message
 * arrives. Each test restores or disposes what it changes.
 */
using UnityEngine;
using Xunit;

public class CoreDataTests
{
    [Fact]
    public void The_UI_button_sound_plays_on_its_layer_and_stops()
    {
        GameFixture.Scene();
        SoundMgr mgr = GameObject.Find("SoundMgr").GetComponent<SoundMgr>();
        SoundSource fx = mgr.GetSoundInstance(SoundLayer.UIFx);
        bool effects = AfSettings.IsSoundEffectOn;   // the UI's sounds go with the sound-effect setting
        try
        {
            AfSettings.IsSoundEffectOn = false;   // off: silent
            // ApplySetting runs after each change of the setting so the manager has taken it in
            // before the sound is asked for.
            mgr.ApplySetting();
            Global.OpenCloseSound();
            Assert.False(fx.isPlaying);

            AfSettings.IsSoundEffectOn = true;
            mgr.ApplySetting();
            Global.OpenCloseSound();
            Assert.True(fx.isPlaying);
            Assert.Equal("button", fx.Current.soundName);
            Assert.False(mgr.GetSoundInstance(SoundLayer.UIBgm).isPlaying);

            mgr.Stop(SoundLayer.UIFx);
            Assert.False(fx.isPlaying);
        }
        finally
        {
            AfSettings.IsSoundEffectOn = effects;
            mgr.ApplySetting();
        }
    }

    [Fact]
    public void The_skill_tables_give_cool_downs_and_the_definitions_of_each_level()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            loopback.SendCharacter("Mage", job: Global.JOB_MAGICOR);   // a mage reads the mages' rows of the level table
            loopback.Send(WorldTests.Message(Cmd_s2c.cResEnterMap, 100));   // the game entered: the tables are read
            // Each icon-talk message before the one whose text is czxg is dropped, so the table
            // asserts run only after that message.
            while (LoopbackClient.Text(loopback.Next(InterMsg.MsgID.MSG_ICON_TALK)) != "czxg") { }   // read, then the settings asked
            Assert.Equal(1f, SkillParam.skillCD[100]);
            Assert.Equal(0, SkillParam.skillAutoPlay[106]);
            Assert.Equal(2, SkillParam.GetInterSkillDef(401, 2).skill_Lv);
            // Lookups with no matching row give null rather than throwing.
            Assert.Null(SkillParam.GetInterSkillDef(401, 4));
            Assert.Null(SkillParam.GetInterSkillDef(101, 1));
        }
    }
}
