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
    public void Change_role_and_change_account_ask_first_then_go_back_to_the_character_panel_or_the_login()
    {
        GameFixture.Scene();
        var heard = new List<string>();
        Action<object> loading = p => heard.Add("loading");
        Action<object> reset = p => heard.Add("reset " + (p ?? "login"));
        MsgDispatch.AddListener(LocalMsgType.LOADINGPANEL, loading);
        MsgDispatch.AddListener(32922, reset);
        Action<object> connect = p => heard.Add("connect");
        MsgDispatch.AddListener(LoginMessage.CONNECT_TO_SERVER, connect);
        var settings = new GameObject("SettingPanel").AddComponent<SettingPanelController>();
        try
        {
            DisplayMap.mIsAutoLogin = true;
            settings.ChangeRoleButton_Click();
            GameFixture.Frames(1);
            ConfirmWindow.Instance.OnCloseClick();
            GameFixture.Frames(1);
            Assert.Empty(heard);
            Assert.True(DisplayMap.mIsAutoLogin);

            settings.ChangeRoleButton_Click();
            GameFixture.Frames(1);
            ConfirmWindow.Instance.OnEnterClick();
            GameFixture.Frames(2);
            // the character list comes again: the loading screen reconnects
            Assert.Equal(new[] { "reset False", "loading", "connect" }, heard);
            Assert.False(DisplayMap.mIsAutoLogin);

            heard.Clear();
            settings.ChangeAccoutButton_Click();
            GameFixture.Frames(1);
            ConfirmWindow.Instance.OnEnterClick();
            GameFixture.Frames(2);
            Assert.Equal(new[] { "reset login" }, heard);
        }
        finally
        {
            MsgDispatch.RemoveListener(LocalMsgType.LOADINGPANEL, loading);
            MsgDispatch.RemoveListener(32922, reset);
            MsgDispatch.RemoveListener(LoginMessage.CONNECT_TO_SERVER, connect);
            UnityEngine.Object.Destroy(settings.gameObject);
        }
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
