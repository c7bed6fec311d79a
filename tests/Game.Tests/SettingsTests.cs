/*
 * Checks AfSettings and the settings window opened from DownController's bottom menu. Settings are
 * kept per character name under Application.persistentDataPath. The sound and hook pages share a
 * restore-defaults confirm, and change role and change account both go through the confirm window.
 * The blue quality effect toggle is stored in PlayerPrefs. ChangeRoleAndEnter answers the login's
 * requests over a LoopbackClient, through reconnect, a one-character list and entering the map,
 * and the test runs it twice. Each test closes the windows it opened and resets the flags and
 * prefs it touched in finally blocks.
 */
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
        // The path is pointed at a fresh temp folder, so both names start from defaults, with
        // music on.
        string saved = Application.persistentDataPath;
        string dir = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        try
        {
            Application.persistentDataPath = dir;
            AfSettings.CheckAndInit("Hero");
            Assert.True(AfSettings.IsMusicOn);
            // Music turned off for Hero must leave Other's setting on.
            AfSettings.IsMusicOn = false;
            AfSettings.CheckAndInit("Other");
            Assert.True(AfSettings.IsMusicOn);

            // a restart: the prefs are read again from their file
            Application.persistentDataPath = saved;
            // The path is switched away and back before the re-reads. Hero's choice survives as
            // off and Other's stays on.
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
        // Closed first, so OpenSetting builds a fresh menu.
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
                // The settings controller is found under the window AfWindowMgr holds as current.
                SettingPanelController settings = AfWindowMgr.Instance.curWindow.GetComponentInChildren<SettingPanelController>();
                EffectSettingPanel sound = settings.mPerformanceSettingPanel.GetComponent<EffectSettingPanel>();
                settings.Click_Performance();
                GameFixture.Frames(1);
                Assert.True(sound.gameObject.activeSelf);
                sound.m_ToggleList[3].OnClick();   // music off
                Assert.False(AfSettings.IsMusicOn);
                settings.Click_Hook();
                Assert.True(settings.mHookSettingPanel.activeSelf && !sound.gameObject.activeSelf);
                // Set away from its default, so the restore has something to reset; 60 is expected
                // afterwards.
                AfSettings.AutoUse_HpMdc_persents = 30;

                // restoring asks first, then each page's defaults come back
                settings.comeback_Click();
                GameFixture.Frames(1);
                // Confirming the restore turns music back on, and toggle 3, clicked earlier for
                // music off, reads unselected again.
                ConfirmWindow.Instance.OnEnterClick();
                Assert.True(AfSettings.IsMusicOn);
                Assert.False(sound.m_ToggleList[3].value);
                Assert.Equal(60, AfSettings.AutoUse_HpMdc_persents);

                // change role, refused then confirmed: the login connects again and lists the characters; twice, as
                // the second connection's parts replace the first's
                settings.ChangeRoleButton_Click();
                GameFixture.Frames(1);
                // Closing the first confirm refuses the change, so the settings window stays
                // current.
                ConfirmWindow.Instance.OnCloseClick();
                GameFixture.Frames(1);
                Assert.NotNull(AfWindowMgr.Instance.curWindow);
                ChangeRoleAndEnter(settings, login);
                using (var again = LoopbackClient.Login(login))
                {
                    DownController.Instance.OpenSetting();
                    GameFixture.Frames(1);
                    ChangeRoleAndEnter(AfWindowMgr.Instance.curWindow.GetComponentInChildren<SettingPanelController>(), again);
                    // After the second change role, Global.mInterClient is the newer connection's
                    // client, not the first loopback's.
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
                // Reset so later tests do not start as if in a first game session.
                DisplayMap.mIsFirstInGame = false;
            }
        }
    }

    /// <summary>
    /// Each login.Next returns the client's next request after checking its id, and each Send
    /// answers it. The sends and Next calls must follow the client's own order: connect notice,
    /// character list, enter, then map entry. The map must be xsc, and the login's client must end
    /// up as Global.mInterClient.
    /// </summary>
    static void ChangeRoleAndEnter(SettingPanelController settings, LoopbackClient login)
    {
        settings.ChangeRoleButton_Click();
        GameFixture.Frames(1);
        ConfirmWindow.Instance.OnEnterClick();
        login.Accept();
        login.Next(12288);
        login.Send(WorldTests.Message(Cmd_s2c.cNotifyConnect, LoginMessage.SUCCESS));
        login.Next(12304);
        // One character, Hero with id 1001, so the enter button enters with it and the enter
        // request must carry 1001.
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
    public void The_bottom_menu_s_performance_settings_flip_the_blue_quality_effects_and_keep_the_choice()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())   // in the game
        {
            try
            {
                DownController.Instance.OpenSetting();
                GameFixture.Frames(1);
                SettingPanelController settings = AfWindowMgr.Instance.curWindow.GetComponentInChildren<SettingPanelController>();
                settings.Click_Performance();
                GameFixture.Frames(1);
                EffectSettingPanel panel = settings.mPerformanceSettingPanel.GetComponent<EffectSettingPanel>();
                // The starting state is read first, since it can be either. Each SelectBlue flips
                // the button, DisplayMap.mBlueEffectFlag and the blue_effect_flag pref together.
                // For example, starting shown: the first call gives false, false, 0 and the second
                // true, true, 1.
                bool shown = panel.mEffectButtonList[0].activeSelf;
                panel.SelectBlue();
                Assert.Equal((!shown, !shown, shown ? 0 : 1), (panel.mEffectButtonList[0].activeSelf, DisplayMap.mBlueEffectFlag, PlayerPrefs.GetInt("blue_effect_flag")));
                panel.SelectBlue();
                Assert.Equal((shown, shown, shown ? 1 : 0), (panel.mEffectButtonList[0].activeSelf, DisplayMap.mBlueEffectFlag, PlayerPrefs.GetInt("blue_effect_flag")));
            }
            finally
            {
                // Deleted so the stored choice does not carry into later runs.
                PlayerPrefs.DeleteKey("blue_effect_flag");
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
