using UnityEngine;
using Xunit;

public class CoreDataTests
{
    [Fact]
    public void The_UI_button_sound_plays_on_its_layer_and_stops()
    {
        GameFixture.Init();
        GameObject root = new GameObject("SoundMgr");
        try
        {
            SoundMgr mgr = root.AddComponent<SoundMgr>();
            for (int layer = 0; layer <= (int)SoundLayer.UIFx; layer++)
            {
                mgr.m_sounds.Add(new GameObject("layer" + layer).AddComponent<SoundSource>());
            }
            GameFixture.Frames(1);

            Global.OpenCloseSound();
            SoundSource fx = mgr.GetSoundInstance(SoundLayer.UIFx);
            Assert.True(fx.isPlaying);
            Assert.Equal("button", fx.Current.soundName);
            Assert.False(mgr.GetSoundInstance(SoundLayer.UIBgm).isPlaying);

            mgr.Stop(SoundLayer.UIFx);
            Assert.False(fx.isPlaying);
        }
        finally
        {
            foreach (SoundSource s in root.GetComponent<SoundMgr>().m_sounds) Object.Destroy(s.gameObject);
            Object.Destroy(root);
            GameFixture.Frames(1);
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
            SkillParam.Init();
            Assert.Equal(1f, SkillParam.skillCD[100]);
            Assert.Equal(0, SkillParam.skillAutoPlay[106]);
            InterMsg.InterSkillDef level2 = SkillParam.GetInterSkillDef(100, 2);
            Assert.Equal(2, level2.skill_Lv);
            Assert.Null(SkillParam.GetInterSkillDef(100, 4));
        }
        finally
        {
            Global.mInterClient = null;
            Object.Destroy(net);
            GameFixture.Frames(1);
        }
    }
}
