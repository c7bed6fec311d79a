/*
 * Shows the next feature to unlock and the level it opens at. Refresh scans
 * DisplayGround.FunctionLevel for the smallest level above the main character's, writes it to the
 * labels, and hides the notice when no such entry exists. The static methods act through Instance,
 * which Awake sets, so before that they do nothing.
 */
using UnityEngine;

/// <summary>
/// The notice of the next function to open: the one with the lowest open level above the character's.
/// </summary>
public class FunPreNotice : MonoBehaviour
{
    public static FunPreNotice Instance;
    public UILabel mName;
    public UILabel mLevel;
    public string mNextName = string.Empty;

    void Awake()
    {
        Instance = this;
    }

    public static void Initialze()
    {
        Refresh();
    }

    public static void Refresh()
    {
        if (Instance == null || Global.mInterClient == null || Global.mInterClient.mMainCharacter == null)
        {
            return;
        }
        int level = Global.mInterClient.mMainCharacter.mLevel;
        string next = string.Empty;
        int nextLevel = int.MaxValue;
        foreach (var pair in DisplayGround.FunctionLevel)
        {
            // The test is strictly greater, so a feature at the character's own level counts as
            // open. On a tie, the first entry found is kept. For example, at level 30 with entries
            // 30, 35 and 40, the notice shows 35.
            if (pair.Value > level && pair.Value < nextLevel)
            {
                next = pair.Key;
                nextLevel = pair.Value;
            }
        }
        Instance.mNextName = next;
        // An empty name means every feature is open, so the notice hides. The level label keeps
        // its old text in that case.
        Instance.gameObject.SetActive(next.Length > 0);
        if (Instance.mName != null)
        {
            Instance.mName.text = next;
        }
        if (Instance.mLevel != null && next.Length > 0)
        {
            Instance.mLevel.text = nextLevel + "级开启";
        }
    }

    public static void Hide()
    {
        if (Instance != null)
        {
            Instance.gameObject.SetActive(false);
        }
    }
}
