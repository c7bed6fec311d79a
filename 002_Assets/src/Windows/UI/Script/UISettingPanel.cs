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

    /// <summary>The back button: the panel closes.</summary>
    public void comeback_Click()
    {
        gameObject.SetActive(false);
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
