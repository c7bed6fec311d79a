/*
 * Reads and writes a bool through the linked UIToggle when one is set, and otherwise through a
 * private field.
 */
using UnityEngine;

/// <summary>An on/off choice of the settings panels.</summary>
public class SettingsToggle : MonoBehaviour
{
    public UIToggle mToggle;
    private bool mValue;

    public bool Get()
    {
        return mToggle != null ? mToggle.value : mValue;
    }

    public void Set(bool value)
    {
        mValue = value;
        if (mToggle != null)
        {
            mToggle.value = value;
        }
    }
}
