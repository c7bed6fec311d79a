using UnityEngine;

/// <summary>The hook (auto battle) settings panel; the back button closes it.</summary>
public class HookPanel : MonoBehaviour
{
    public void comeback_Click()
    {
        gameObject.SetActive(false);
    }
}
