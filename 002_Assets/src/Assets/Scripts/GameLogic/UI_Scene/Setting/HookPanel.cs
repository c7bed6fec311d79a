using UnityEngine;

/// <summary>The hook (auto battle) settings page of the settings panel: the potions, return and pick-up settings
/// that HookController follows (AfSettings, kept per character).</summary>
public class HookPanel : MonoBehaviour
{
    /// <summary>The settings' restore (SettingPanelController's "恢复默认设置"): the hook's defaults.</summary>
    public void comeback_Click()
    {
        AfSettings.SetDefault_Hook();
    }
}
