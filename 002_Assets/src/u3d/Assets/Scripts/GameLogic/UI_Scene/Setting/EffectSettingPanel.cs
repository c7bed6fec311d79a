/*
 * Performance tab of the settings window. It maps toggles and buttons onto stored preferences and
 * onto live display and sound state. The entries of m_ToggleList are bound by index to AfSettings
 * options: RefreshToggle loads them, and OnToggleChange writes them back and applies display or
 * sound changes at once. Other handlers write unprefixed PlayerPrefs keys directly, mirror them
 * into DisplayMap statics and ask DisplayMap to refresh. These cover the colored effect switches,
 * the visible player limit, a high or low performance preset and two music switches. Several of
 * these keys use an inverted encoding where 0 means on or high.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectSettingPanel : MonoBehaviour
{
    public List<GameObject> mEffectButtonList;
    public SettingsToggle mGameMusicOpen, mGameMusicClose;
    public SettingsToggle mIncidentalMusicOpen, mIncidentalMusicClose;
    public SettingsToggle mPeopleNumHigh, mPeopleNumMiddle, mPeopleNumLow;
    public SettingsToggle mPerformanceHigh, mPerformanceLow;
    public List<UIToggle> m_ToggleList;

    void Start()
    {
        // Toggle values are loaded before this panel's handler is attached, so filling them in
        // does not run OnToggleChange and write the settings back.
        RefreshToggle();
        InitToggle();
    }

    /// <summary>
    /// Flips the button's active state and treats the new state as the setting. Shown means 1 in
    /// "blue_effect_flag" and DisplayMap.mBlueEffectFlag true. The next four methods repeat this
    /// with list indices 1 to 4, so mEffectButtonList needs five entries.
    /// </summary>
    public void SelectBlue()
    {
        if (mEffectButtonList[0].activeSelf)
        {
            mEffectButtonList[0].SetActive(false);
            PlayerPrefs.SetInt("blue_effect_flag", 0);
            DisplayMap.mBlueEffectFlag = false;
        }
        else
        {
            mEffectButtonList[0].SetActive(true);
            PlayerPrefs.SetInt("blue_effect_flag", 1);
            DisplayMap.mBlueEffectFlag = true;
        }
    }

    public void SelectPurple()
    {
        if (mEffectButtonList[1].activeSelf)
        {
            mEffectButtonList[1].SetActive(false);
            PlayerPrefs.SetInt("purple_effect_flag", 0);
            DisplayMap.mPurpleEffectFlag = false;
        }
        else
        {
            mEffectButtonList[1].SetActive(true);
            PlayerPrefs.SetInt("purple_effect_flag", 1);
            DisplayMap.mPurpleEffectFlag = true;
        }
    }

    public void SelectGolden()
    {
        if (mEffectButtonList[2].activeSelf)
        {
            mEffectButtonList[2].SetActive(false);
            PlayerPrefs.SetInt("golden_effect_flag", 0);
            DisplayMap.mGoldenEffectFlag = false;
        }
        else
        {
            mEffectButtonList[2].SetActive(true);
            PlayerPrefs.SetInt("golden_effect_flag", 1);
            DisplayMap.mGoldenEffectFlag = true;
        }
    }

    public void SelectOrange()
    {
        if (mEffectButtonList[3].activeSelf)
        {
            mEffectButtonList[3].SetActive(false);
            PlayerPrefs.SetInt("orange_effect_flag", 0);
            DisplayMap.mOrangeEffectFlag = false;
        }
        else
        {
            mEffectButtonList[3].SetActive(true);
            PlayerPrefs.SetInt("orange_effect_flag", 1);
            DisplayMap.mOrangeEffectFlag = true;
        }
    }

    public void SelectRed()
    {
        if (mEffectButtonList[4].activeSelf)
        {
            mEffectButtonList[4].SetActive(false);
            PlayerPrefs.SetInt("red_effect_flag", 0);
            DisplayMap.mRedEffectFlag = false;
        }
        else
        {
            mEffectButtonList[4].SetActive(true);
            PlayerPrefs.SetInt("red_effect_flag", 1);
            DisplayMap.mRedEffectFlag = true;
        }
    }

    /// <summary>
    /// Writes the limit to "show_player_num" and to DisplayMap.mShowPlayerNum, then calls
    /// SetHidePlayer so visibility is reapplied with the new value. The three other limit methods
    /// do the same with 20, 50 and 0.
    /// </summary>
    public void SelectNoLimit()
    {
        PlayerPrefs.SetInt("show_player_num", -1);
        DisplayMap.mShowPlayerNum = -1;
        DisplayMap.mLayerMid.SetHidePlayer();
    }

    public void SelectLimit_20()
    {
        PlayerPrefs.SetInt("show_player_num", 20);
        DisplayMap.mShowPlayerNum = 20;
        DisplayMap.mLayerMid.SetHidePlayer();
    }

    public void SelectLimit_50()
    {
        PlayerPrefs.SetInt("show_player_num", 50);
        DisplayMap.mShowPlayerNum = 50;
        DisplayMap.mLayerMid.SetHidePlayer();
    }

    public void SelectLimit_0()
    {
        PlayerPrefs.SetInt("show_player_num", 0);
        DisplayMap.mShowPlayerNum = 0;
        DisplayMap.mLayerMid.SetHidePlayer();
    }

    /// <summary>
    /// If the key is missing or holds 1, this selects the low preset: 1 in "Performance_flag" and 0
    /// in the four detail flags. Any other stored value selects high: 0 and four 1s. Only
    /// PlayerPrefs and the toggle are touched; DisplayMap is left as it is.
    /// </summary>
    void SetPerformance()
    {
        if (!PlayerPrefs.HasKey("Performance_flag") || PlayerPrefs.GetInt("Performance_flag") == 1)
        {
            PlayerPrefs.SetInt("Performance_flag", 1);
            PlayerPrefs.SetInt("level_flag", 0);
            PlayerPrefs.SetInt("oneNPC_flag", 0);
            PlayerPrefs.SetInt("onePlayer_flag", 0);
            PlayerPrefs.SetInt("hideWing_flag", 0);
            mPerformanceLow.Set(true);
        }
        else
        {
            PlayerPrefs.SetInt("Performance_flag", 0);
            PlayerPrefs.SetInt("level_flag", 1);
            PlayerPrefs.SetInt("oneNPC_flag", 1);
            PlayerPrefs.SetInt("onePlayer_flag", 1);
            PlayerPrefs.SetInt("hideWing_flag", 1);
            mPerformanceHigh.Set(true);
        }
    }

    /// <summary>
    /// Each detail method below persists its flag as 1 or 0, mirrors it into DisplayMap, then calls
    /// the DisplayMap refresh. The refresh must come after the flag change so it sees the new
    /// value.
    /// </summary>
    void SelectLevel(bool value)
    {
        if (!value)
        {
            PlayerPrefs.SetInt("level_flag", 0);
            DisplayMap.mLevelFlag = false;
        }
        else
        {
            PlayerPrefs.SetInt("level_flag", 1);
            DisplayMap.mLevelFlag = true;
        }
        DisplayMap.RefreshGhostNameLevel();
    }

    void SelectHideWing(bool value)
    {
        if (!value)
        {
            PlayerPrefs.SetInt("hideWing_flag", 0);
            DisplayMap.mHideWing = false;
        }
        else
        {
            PlayerPrefs.SetInt("hideWing_flag", 1);
            DisplayMap.mHideWing = true;
        }
        DisplayMap.RefreshGhostCloth(501, 2);
    }

    void SelectOneNPC(bool value)
    {
        if (!value)
        {
            PlayerPrefs.SetInt("oneNPC_flag", 0);
            DisplayMap.mUseNPCLast = false;
        }
        else
        {
            PlayerPrefs.SetInt("oneNPC_flag", 1);
            DisplayMap.mUseNPCLast = true;
        }
        DisplayMap.RefreshGhostCloth(500, 0);

    }

    void SelectOnePlayer(bool value)
    {
        if (!value)
        {
            PlayerPrefs.SetInt("onePlayer_flag", 0);
            DisplayMap.mUsePlayerLast = false;
        }
        else
        {
            PlayerPrefs.SetInt("onePlayer_flag", 1);
            DisplayMap.mUsePlayerLast = true;
        }
        // The same first argument is refreshed once for each second argument from 0 to 3.
        DisplayMap.RefreshGhostCloth(501, 0);
        DisplayMap.RefreshGhostCloth(501, 1);
        DisplayMap.RefreshGhostCloth(501, 2);
        DisplayMap.RefreshGhostCloth(501, 3);
    }

    /// <summary>
    /// Restores the AfSettings performance defaults, then reloads the toggles. The handler is
    /// attached by now, so each toggle whose value changes can run OnToggleChange, which writes the
    /// same default back and applies its display or sound effect.
    /// </summary>
    public void comeback_Click()
    {
        AfSettings.SetDefault_Performance();
        RefreshToggle();
    }

    public void Performance_Click(SettingsToggle toggle)
    {
        // Only the toggle being switched on acts, and its object name picks the preset. "1_High"
        // stores 0 in Performance_flag and turns all four detail flags on; "2_Low" stores 1 and
        // turns them off. Any other name does nothing.
        if (toggle.Get())
        {
            switch (toggle.gameObject.name)
            {
                case "1_High":
                    {
                        PlayerPrefs.SetInt("Performance_flag", 0);
                        SelectLevel(true);
                        SelectHideWing(true);
                        SelectOneNPC(true);
                        SelectOnePlayer(true);
                    }
                    break;

                case "2_Low":
                    {
                        PlayerPrefs.SetInt("Performance_flag", 1);
                        SelectLevel(false);
                        SelectHideWing(false);
                        SelectOneNPC(false);
                        SelectOnePlayer(false);
                    }
                    break;
            }
        }
    }

    public void PeopleNum_Click(SettingsToggle toggle)
    {
        // Maps the switched-on toggle by object name: "1_High" to 50, "2_Middle" to 20, "3_Low" to
        // 0. The -1 limit is not reachable from here.
        if (toggle.Get())
        {
            switch (toggle.gameObject.name)
            {
                case "1_High":
                    {
                        SelectLimit_50();
                    }
                    break;

                case "2_Middle":
                    {
                        SelectLimit_20();
                    }
                    break;

                case "3_Low":
                    {
                        SelectLimit_0();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Reads the inverted music keys, where 0 means on. A stored 0 selects the Open toggle and 1
    /// selects the Close toggle. A missing key reads as 0, so Open is chosen. isAllMusicOff is then
    /// recomputed.
    /// </summary>
    void CheckAllSound()
    {
        if (PlayerPrefs.GetInt("isGameMusicOn") == 0)
        {
            mGameMusicOpen.Set(true);
        }
        else if (PlayerPrefs.GetInt("isGameMusicOn") == 1)
        {
            mGameMusicClose.Set(true);
        }
        if (PlayerPrefs.GetInt("isIncidentalMusicOn") == 0)
        {
            mIncidentalMusicOpen.Set(true);
        }
        else if (PlayerPrefs.GetInt("isIncidentalMusicOn") == 1)
        {
            mIncidentalMusicClose.Set(true);
        }

        ChangeMusic();
    }

    public void GameMusic_Click(SettingsToggle toggle)
    {
        if (!toggle.Get())
            return;

        // Open stores 0 and Close stores 1. A name matching neither leaves the key unchanged, but
        // ChangeMusic still runs.
        switch (toggle.gameObject.name)
        {
            case "1_Open":
                {
                    PlayerPrefs.SetInt("isGameMusicOn", 0);
                }
                break;

            case "2_Close":
                {
                    PlayerPrefs.SetInt("isGameMusicOn", 1);
                }
                break;
        }
        ChangeMusic();
    }

    public void IncidentalMusic_Click(SettingsToggle toggle)
    {
        if (!toggle.Get())
            return;
        switch (toggle.gameObject.name)
        {
            case "1_Open":
                {
                    PlayerPrefs.SetInt("isIncidentalMusicOn", 0);
                }
                break;

            case "2_Close":
                {
                    PlayerPrefs.SetInt("isIncidentalMusicOn", 1);
                }
                break;
        }
        ChangeMusic();
    }

    void ChangeMusic()
    {
        // Writes 1 only when both keys hold 1, meaning both are closed. Example: game music 1 and
        // incidental 0 gives 0.
        if (PlayerPrefs.GetInt("isIncidentalMusicOn") == 1 && PlayerPrefs.GetInt("isGameMusicOn") == 1)
        {
            PlayerPrefs.SetInt("isAllMusicOff", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isAllMusicOff", 0);
        }
    }

    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }

    void InitToggle()
    {
        for (int i = 0, imax = m_ToggleList.Count; i < imax; i++)
        {
            // The same handler is attached to every toggle; it finds which one fired through
            // UIToggle.current.
            m_ToggleList[i].onChange.Add(new EventDelegate(OnToggleChange));
        }
    }

    void RefreshToggle()
    {
        // The index order must match the cases in OnToggleChange and the list order set on the
        // component, and the list needs at least 13 entries. Indices 3 and 4 are inverted: a
        // checked toggle means music or sound effects off.
        m_ToggleList[0].value = AfSettings.IsHideGuildPlayers;
        m_ToggleList[1].value = AfSettings.IsHideAllPlayers;
        m_ToggleList[2].value = AfSettings.IsHideAttendants;
        m_ToggleList[3].value = !AfSettings.IsMusicOn;
        m_ToggleList[4].value = !AfSettings.IsSoundEffectOn;
        m_ToggleList[5].value = AfSettings.IsRefuseFriend;
        m_ToggleList[6].value = AfSettings.IsRefuseTransaction;
        m_ToggleList[7].value = AfSettings.IsAutoPlay_WorldVoice;
        m_ToggleList[8].value = AfSettings.IsAutoPlay_GuildVoice;
        m_ToggleList[9].value = AfSettings.IsAutoPlay_PrivateVoice;
        m_ToggleList[10].value = AfSettings.IsAutoPlay_NearbyVoice;
        m_ToggleList[11].value = AfSettings.IsAutoPlay_GroupVoice;
        m_ToggleList[12].value = AfSettings.IsAutoPlay_HornVoice;
    }

    void OnToggleChange()
    {
        int nIndex = -1;
        int nMax = m_ToggleList.Count;
        bool bSelect = false;
        // Finds the toggle that fired by reference. If it is not in the list, nIndex stays -1 and
        // the default case does nothing.
        for (int i = 0; i < nMax; i++)
        {
            if (m_ToggleList[i] == UIToggle.current)
            {
                nIndex = i;
                bSelect = UIToggle.current.value;
                break;
            }
        }

        switch (nIndex)
        {
            case 0:
                // The hide options take effect at once through UpdateObjectActive on
                // DisplayMap.mLayerMid.
                AfSettings.IsHideGuildPlayers = bSelect;
                DisplayMap.mLayerMid.UpdateObjectActive();
                break;
            case 1:
                AfSettings.IsHideAllPlayers = bSelect;
                DisplayMap.mLayerMid.UpdateObjectActive();
                break;
            case 2:
                AfSettings.IsHideAttendants = bSelect;
                DisplayMap.mLayerMid.UpdateObjectActive();
                break;
            case 3:
                // Inverted mapping. Example: checking toggle 3 gives bSelect true, so IsMusicOn
                // becomes false and SoundMgr receives false for music.
                AfSettings.IsMusicOn = !bSelect;
                SoundMgr.Instance.SetSoundStatus(SoundType.Music, AfSettings.IsMusicOn);
                break;
            case 4:
                AfSettings.IsSoundEffectOn = !bSelect;
                SoundMgr.Instance.SetSoundStatus(SoundType.SoundEffect, AfSettings.IsSoundEffectOn);
                break;
            case 5:
                // The social and voice options are only stored here; no immediate action is taken
                // in this method.
                AfSettings.IsRefuseFriend = bSelect;
                break;
            case 6:
                AfSettings.IsRefuseTransaction = bSelect;
                break;
            case 7:
                AfSettings.IsAutoPlay_WorldVoice = bSelect;
                break;
            case 8:
                AfSettings.IsAutoPlay_GuildVoice = bSelect;
                break;
            case 9:
                AfSettings.IsAutoPlay_PrivateVoice = bSelect;
                break;
            case 10:
                AfSettings.IsAutoPlay_NearbyVoice = bSelect;
                break;
            case 11:
                AfSettings.IsAutoPlay_GroupVoice = bSelect;
                break;
            case 12:
                AfSettings.IsAutoPlay_HornVoice = bSelect;
                break;
            default:
                break;
        }
    }

}
