using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using ZalvaNo;

public class SettingsTests
{
    [Fact]
    public void Settings_are_kept_per_character_across_a_restart()
    {
        GameFixture.Init();
        string saved = Application.persistentDataPath;
        string dir = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        try
        {
            Application.persistentDataPath = dir;
            AfSettings.CheckAndInit("Hero");
            Assert.True(AfSettings.IsMusicOn);
            AfSettings.IsMusicOn = false;
            AfSettings.CheckAndInit("Other");
            Assert.True(AfSettings.IsMusicOn);

            // a restart: the prefs are read again from their file
            Application.persistentDataPath = saved;
            Application.persistentDataPath = dir;
            AfSettings.CheckAndInit("Hero");
            Assert.False(AfSettings.IsMusicOn);
            AfSettings.CheckAndInit("Other");
            Assert.True(AfSettings.IsMusicOn);
        }
        finally
        {
            Application.persistentDataPath = saved;
        }
    }

    [Fact]
    public void The_bottom_menu_s_settings_keep_the_sound_and_hook_choices_restore_them_and_change_role_enters_the_map_again()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        using (var login = LoopbackClient.Login(loopback))
        {
            try
            {
                WorldTests.EnterMap(loopback);
                Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null, 20));
                DownController.Instance.OpenSetting();
                GameFixture.Frames(1);
                SettingPanelController settings = AfWindowMgr.Instance.curWindow.GetComponentInChildren<SettingPanelController>();
                EffectSettingPanel sound = settings.mPerformanceSettingPanel.GetComponent<EffectSettingPanel>();
                settings.Click_Performance();
                GameFixture.Frames(1);
                Assert.True(sound.gameObject.activeSelf);
                sound.m_ToggleList[3].OnClick();   // music off
                Assert.False(AfSettings.IsMusicOn);
                settings.Click_Hook();
                Assert.True(settings.mHookSettingPanel.activeSelf && !sound.gameObject.activeSelf);
                AfSettings.AutoUse_HpMdc_persents = 30;

                // restoring asks first, then each page's defaults come back
                settings.comeback_Click();
                GameFixture.Frames(1);
                ConfirmWindow.Instance.OnEnterClick();
                Assert.True(AfSettings.IsMusicOn);
                Assert.False(sound.m_ToggleList[3].value);
                Assert.Equal(60, AfSettings.AutoUse_HpMdc_persents);

                // change role, refused then confirmed: the login connects again and lists the characters; twice, as
                // the second connection's parts replace the first's
                settings.ChangeRoleButton_Click();
                GameFixture.Frames(1);
                ConfirmWindow.Instance.OnCloseClick();
                GameFixture.Frames(1);
                Assert.NotNull(AfWindowMgr.Instance.curWindow);
                ChangeRoleAndEnter(settings, login);
                using (var again = LoopbackClient.Login(login))
                {
                    DownController.Instance.OpenSetting();
                    GameFixture.Frames(1);
                    ChangeRoleAndEnter(AfWindowMgr.Instance.curWindow.GetComponentInChildren<SettingPanelController>(), again);
                    Assert.NotSame(loopback.Client, Global.mInterClient);

                    // change account, confirmed: back to the login, on its background
                    AFUIManager.GetInstance().Close("login");
                    DownController.Instance.OpenSetting();
                    GameFixture.Frames(1);
                    settings = AfWindowMgr.Instance.curWindow.GetComponentInChildren<SettingPanelController>();
                    settings.ChangeAccoutButton_Click();
                    GameFixture.Frames(1);
                    ConfirmWindow.Instance.OnEnterClick();
                    Assert.True(GameFixture.FramesUntil(() => UnityEngine.Object.FindObjectOfType<LoginPanel>() != null && DisplayMap.mTarget == null));
                }
            }
            finally
            {
                AFUIManager.GetInstance().Close("afmenu");
                AFUIManager.GetInstance().Close("characterpanel");
                AFUIManager.GetInstance().Close("loading");
                DisplayMap.mIsFirstInGame = false;
            }
        }
    }

    static void ChangeRoleAndEnter(SettingPanelController settings, LoopbackClient login)
    {
        settings.ChangeRoleButton_Click();
        GameFixture.Frames(1);
        ConfirmWindow.Instance.OnEnterClick();
        login.Accept();
        login.Next(12288);
        login.Send(WorldTests.Message(Cmd_s2c.cNotifyConnect, LoginMessage.SUCCESS));
        login.Next(12304);
        login.Send(WorldTests.Message(Cmd_s2c.cResCharacterList, 0, 1, 1001L, 20, 100, 200, 0, "Hero"));
        CharacterPanel panel = null;
        Assert.True(GameFixture.FramesUntil(() => (panel = UnityEngine.Object.FindObjectOfType<CharacterPanel>()) != null));
        panel.Btn_EnterORCreateClick();
        Assert.Equal(1001L, login.Next(12352).readInt64());
        login.Send(WorldTests.Message(Cmd_s2c.cResEnterMap, LoginMessage.SUCCESS));
        WorldTests.EnterMap(login);
        Assert.True(GameFixture.FramesUntil(() => DisplayMap.mTarget != null && DisplayMap.mMapName == "xsc", 20));
        Assert.Same(login.Client, Global.mInterClient);
    }

    [Fact]
    public void The_effect_settings_flip_the_quality_effects_and_both_musics_closed_turn_all_music_off()
    {
        GameFixture.Init();
        var go = new GameObject("EffectSetting");
        go.SetActive(false);
        var panel = go.AddComponent<EffectSettingPanel>();
        panel.mEffectButtonList.Add(new GameObject("blue"));
        try
        {
            panel.SelectBlue();
            Assert.Equal((false, 0), (DisplayMap.mBlueEffectFlag, PlayerPrefs.GetInt("blue_effect_flag")));
            panel.SelectBlue();
            Assert.Equal((true, 1), (DisplayMap.mBlueEffectFlag, PlayerPrefs.GetInt("blue_effect_flag")));

            SettingsToggle close = new GameObject("2_Close").AddComponent<SettingsToggle>();
            close.mToggle = close.gameObject.AddComponent<UIToggle>();
            close.mToggle.value = true;
            panel.GameMusic_Click(close);
            Assert.Equal(0, PlayerPrefs.GetInt("isAllMusicOff"));
            panel.IncidentalMusic_Click(close);
            Assert.Equal(1, PlayerPrefs.GetInt("isAllMusicOff"));
        }
        finally
        {
            PlayerPrefs.DeleteKey("isGameMusicOn");
            PlayerPrefs.DeleteKey("isIncidentalMusicOn");
            PlayerPrefs.DeleteKey("isAllMusicOff");
            UnityEngine.Object.Destroy(go);
        }
    }
}
