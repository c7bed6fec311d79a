using UnityEngine;

/// <summary>Opens a panel after the one it is on closes.</summary>
public class NextOpenPanel : MonoBehaviour
{
    public string NextPanelName = string.Empty;
    public bool OpenNextPanel;

    void OnDestroy()
    {
        if (OpenNextPanel && !string.IsNullOrEmpty(NextPanelName))
        {
            UIManager.GetInstance().OpenCommon(NextPanelName);
        }
    }
}
