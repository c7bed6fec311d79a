using System;
using System.IO;
using UnityEngine;
using Xunit;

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
}
