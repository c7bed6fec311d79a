using UnityEngine;

/// <summary>
/// The display settings: the UI camera's size range for the screen (the UI scale setting picks a size in it)
/// and the game camera's.
/// </summary>
public class UISettingPanel : MonoBehaviour
{
    public static float mUICameraMinSize = 1f;
    public static float mUICameraMaxSize = 1.22f;
    public static float mGameCameraMinSize = 1f;
    public static float mGameCameraMaxSize = 1f;

    public static float GetUICameraSizeByScale(float scale)
    {
        return Mathf.Lerp(mUICameraMinSize, mUICameraMaxSize, scale);
    }

    /// <summary>The settings' restore (SettingPanelController's "恢复默认设置"): the display's defaults, applied.</summary>
    public void comeback_Click()
    {
        AfSettings.SetDefault_Normal();
        InitSetting();
    }

    /// <summary>Applies the saved UI scale.</summary>
    public static void InitSetting()
    {
        if (UICamera.mainCamera != null)
        {
            UICamera.mainCamera.orthographicSize = GetUICameraSizeByScale(AfSettings.UIScale);
        }
    }
}
