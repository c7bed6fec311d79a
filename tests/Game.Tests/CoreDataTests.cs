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
        bool music = AfSettings.IsMusicOn;   // the UI's two layers go with the music setting
        try
        {
            AfSettings.IsMusicOn = false;   // off: silent
            mgr.ApplySetting();
            Global.OpenCloseSound();
            Assert.False(fx.isPlaying);

            AfSettings.IsMusicOn = true;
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
            AfSettings.IsMusicOn = music;
            mgr.ApplySetting();
        }
    }

    [Fact]
    public void The_skill_tables_give_cool_downs_and_the_definitions_of_each_level()
    {
        GameFixture.Init();
        GameObject net = new GameObject("Network");
        Global.mInterClient = net.AddComponent<InterClient>();
        try
        {
            Global.mInterClient.mMainCharacter.mJob = 101;   // a mage reads the mages' rows of the level table
            SkillParam.Init();
            Assert.Equal(1f, SkillParam.skillCD[100]);
            Assert.Equal(0, SkillParam.skillAutoPlay[106]);
            InterMsg.InterSkillDef level2 = SkillParam.GetInterSkillDef(401, 2);
            Assert.Equal(2, level2.skill_Lv);
            Assert.Null(SkillParam.GetInterSkillDef(401, 4));
            Assert.Null(SkillParam.GetInterSkillDef(101, 1));
        }
        finally
        {
            Global.mInterClient = null;
            Object.Destroy(net);
            GameFixture.Frames(1);
        }
    }
}
