/*
 * Keeps per-character game options in static fields and mirrors each one into Unity PlayerPrefs,
 * under a key made of the character name plus a fixed option name. CheckAndInit must run first. It
 * sets the key prefix, then does one of two things: on a character's first run it writes the
 * default values, otherwise it loads the stored values into the fields. After that, getters read
 * only the fields, and every public setter updates its field and writes the new value to
 * PlayerPrefs at once. Booleans are stored as 1 or 0 ints; floats and ints are stored as they are.
 * The three SetDefault methods are public, so one group of options can be reset on its own.
 */
using UnityEngine;

/// <summary>
/// All members are static, so the values are shared by the whole process. They switch to another
/// character's values only when CheckAndInit is called again with that name.
/// </summary>
public class AfSettings
{
    /// <summary>
    /// Cached copies of the stored values. They hold the C# defaults (false, 0, 0f) until
    /// CheckAndInit loads or writes them.
    /// </summary>
    static private bool mIsLeftDir;
    static private float mPlayerScale;
    static private float mUIScale;

    static private bool mIsHideGuildPlayers;
    static private bool mIsHideAllPlayers;
    static private bool mIsHideAttendants;
    static private bool mIsMusicOn;
    static private bool mIsSoundEffectOn;
    static private bool mIsRefuseFriend;
    static private bool mIsRefuseTransaction;
    static private bool mIsAutoPlay_WorldVoice;
    static private bool mIsAutoPlay_GuildVoice;
    static private bool mIsAutoPlay_PrivateVoice;
    static private bool mIsAutoPlay_NearbyVoice;
    static private bool mIsAutoPlay_GroupVoice;
    static private bool mIsAutoPlay_HornVoice;

    /// <summary>
    /// Hook group: each auto-use flag has a matching percentage threshold, and the auto-pick flags
    /// have an equipment level. The ints get no range check anywhere in this class.
    /// </summary>
    static private bool mIsAutoUse_HpMdc;
    static private bool mIsAutoUse_MpMdc;
    static private bool mIsAutoUse_Tp;
    static private bool mIsAutoUse_Rd;
    static private int mAutoUse_HpMdc_persents;
    static private int mAutoUse_MpMdc_persents;
    static private int mAutoUse_Tp_persents;
    static private int mAutoUse_Rd_persents;
    static private bool mIsAutoPick_Medicine;
    static private bool mIsAutoPick_Gold;
    static private bool mIsAutoPick_Material;
    static private bool mIsAutoPick_Other;
    static private bool mIsAutoPick_Equip;
    static private int mAutoPick_EquipLevel;

    /// <summary>
    /// Prefix of every PlayerPrefs key built by the private accessors. It is set by CheckAndInit,
    /// so anything stored or read before that call uses the initial value instead.
    /// </summary>
    static private string characterName = string.Empty;

    /// <summary>
    /// Must be called once the character is known and before any property is read. The marker key
    /// decides the branch. If the marker is missing, this is the first run for that name, so the
    /// marker is written and the three default groups are stored through the public setters. If it
    /// is present, Init loads the fields. Example: for name "Hero", the lookup is on key
    /// "HeroIsSettingInit".
    /// </summary>
    static public void CheckAndInit( string characterName)
    {
        // Has to come before HasKey, because the marker lookup is itself prefixed with this name.
        AfSettings.characterName = characterName;
        if( !HasKey("IsSettingInit") )
        {
            // The stored value is never read back in this class; only the key's presence matters.
            SetInt("IsSettingInit", 1);

            SetDefault_Normal();
            SetDefault_Performance();
            SetDefault_Hook();
        }
        else
        {
            Init();
        }
    }

    /// <summary>
    /// Copies every stored option into its field without writing anything back. PlayerPrefs returns
    /// 0 for a missing key, so an option that was never written reads as false, 0 or 0f rather than
    /// its default. A bool is true only when the stored int is exactly 1; 2 or -1 read as false.
    /// </summary>
    static private void Init()
    {
        mIsLeftDir = GetInt("IsLeftDir") == 1;
        mPlayerScale = GetFloat("PlayerScale");
        mUIScale = GetFloat("UIScale");

        mIsHideGuildPlayers = GetInt("IsHideGuildPlayers") == 1;
        mIsHideAllPlayers = GetInt("IsHideAllPlayers") == 1;
        mIsHideAttendants = GetInt("IsHideAttendants") == 1;
        mIsMusicOn = GetInt("IsMusicOn") == 1;
        mIsSoundEffectOn = GetInt("IsSoundEffectOn") == 1;
        mIsRefuseFriend = GetInt("IsRefuseFriend") == 1;
        mIsRefuseTransaction = GetInt("IsRefuseTransaction") == 1;
        mIsAutoPlay_WorldVoice = GetInt("IsAutoPlay_WorldVoice") == 1;
        mIsAutoPlay_GuildVoice = GetInt("IsAutoPlay_GuildVoice") == 1;
        mIsAutoPlay_PrivateVoice = GetInt("IsAutoPlay_PrivateVoice") == 1;
        mIsAutoPlay_NearbyVoice = GetInt("IsAutoPlay_NearbyVoice") == 1;
        mIsAutoPlay_GroupVoice = GetInt("IsAutoPlay_GroupVoice") == 1;
        mIsAutoPlay_HornVoice = GetInt("IsAutoPlay_HornVoice") == 1;

        mIsAutoUse_HpMdc = GetInt("IsAutoUse_HpMdc") == 1;
        mIsAutoUse_MpMdc = GetInt("IsAutoUse_MpMdc") == 1;
        mIsAutoUse_Tp =  GetInt("IsAutoUse_Tp") == 1;
        mIsAutoUse_Rd =  GetInt("IsAutoUse_Rd") == 1;
        mAutoUse_HpMdc_persents = GetInt("AutoUse_HpMdc_persents");
        mAutoUse_MpMdc_persents = GetInt("AutoUse_MpMdc_persents");
        mAutoUse_Tp_persents = GetInt("AutoUse_Tp_persents");
        mAutoUse_Rd_persents = GetInt("AutoUse_Rd_persents");
        mIsAutoPick_Medicine = GetInt("IsAutoPick_Medicine") == 1;
        mIsAutoPick_Gold = GetInt("IsAutoPick_Gold") == 1;
        mIsAutoPick_Material = GetInt("IsAutoPick_Material") == 1;
        mIsAutoPick_Other = GetInt("IsAutoPick_Other") == 1;
        mIsAutoPick_Equip = GetInt("IsAutoPick_Equip") == 1;
        mAutoPick_EquipLevel = GetInt("AutoPick_EquipLevel");
    }

    /// <summary>
    /// Every accessor prefixes the key with characterName, so each character name gets its own set
    /// of entries. Example: SetInt("IsMusicOn", 1) for "Hero" writes key "HeroIsMusicOn".
    /// </summary>
    static private void SetInt(string key,int value)
    {
        PlayerPrefs.SetInt(characterName+ key, value);
    }
    static private void SetFloat(string key,float value)
    {
        PlayerPrefs.SetFloat(characterName + key, value);
    }
    static private void SetString(string key, string value)
    {
        PlayerPrefs.SetString(characterName + key, value);
    }

    /// <summary>
    /// The getters return the PlayerPrefs fallback of 0 or 0f when the prefixed key does not exist;
    /// no other default is supplied.
    /// </summary>
    static private int GetInt(string key)      
    {
        return PlayerPrefs.GetInt(characterName + key);
    }
    static private float GetFloat(string key)  
    {
        return PlayerPrefs.GetFloat(characterName + key);
    }
    static private string GetString(string key)
    {
        return PlayerPrefs.GetString(characterName + key);
    }

    /// <summary>
    /// Used only for the first-run marker in CheckAndInit.
    /// </summary>
    static private bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(characterName + key);
    }

    /// <summary>
    /// Each assignment goes through the property setter, so the default is both cached and
    /// persisted. Example: PlayerScale becomes 0.6f in the field and under the key name +
    /// "PlayerScale".
    /// </summary>
    static public void SetDefault_Normal()
    {
        IsLeftDir = true;
        PlayerScale = 0.6f;
        UIScale = 0.4f;
    }

    /// <summary>
    /// Turns all hide and refuse options off, and turns music, sound effects and all six voice
    /// auto-play channels on.
    /// </summary>
    static public void SetDefault_Performance()
    {
        IsHideGuildPlayers = false;
        IsHideAllPlayers = false;
        IsHideAttendants = false;
        IsMusicOn = true;
        IsSoundEffectOn = true;
        IsRefuseFriend = false;
        IsRefuseTransaction = false;
        IsAutoPlay_WorldVoice = true;
        IsAutoPlay_GuildVoice = true;
        IsAutoPlay_PrivateVoice = true;
        IsAutoPlay_NearbyVoice = true;
        IsAutoPlay_GroupVoice = true;
        IsAutoPlay_HornVoice = true;
    }

    /// <summary>
    /// Auto-use of HpMdc and MpMdc is on at 60; Tp and Rd are off at 20. All five auto-pick
    /// categories are on, with equipment level 1.
    /// </summary>
    static public void SetDefault_Hook()
    {
        IsAutoUse_HpMdc = true;
        IsAutoUse_MpMdc = true;
        IsAutoUse_Tp = false;
        IsAutoUse_Rd = false;
        AutoUse_HpMdc_persents = 60;
        AutoUse_MpMdc_persents = 60;
        AutoUse_Tp_persents = 20;
        AutoUse_Rd_persents = 20;
        IsAutoPick_Medicine = true;
        IsAutoPick_Gold = true;
        IsAutoPick_Material = true;
        IsAutoPick_Other = true;
        IsAutoPick_Equip = true;
        AutoPick_EquipLevel = 1;
    }

	#region Normal
    /// <summary>
    /// Same pattern for every property below: the getter returns the cached field, and the setter
    /// stores the field and then persists it. The cache and PlayerPrefs stay equal only while
    /// writes go through these setters.
    /// </summary>
    static public bool IsLeftDir
    {
        get
        {
            return mIsLeftDir;
        }
        set
        {
            mIsLeftDir = value;
            // Stored as 1 for true and 0 for false, which matches Init's "== 1" test.
            SetInt("IsLeftDir", value ? 1 : 0);
        }
    }

    static public float PlayerScale
    {
        get
        {
            return mPlayerScale;
        }
        set
        {
            mPlayerScale = value;
            // Persisted as a float, so it must be read back with GetFloat, as Init does; the int
            // and float entries of PlayerPrefs are not interchangeable.
            SetFloat("PlayerScale", value);
        }
    }

    static public float UIScale
    {
        get
        {
            return mUIScale;
        }
        set
        {
            mUIScale = value;
            SetFloat("UIScale", value);
        }
    }
	#endregion

	#region Performance
	static public bool IsHideGuildPlayers
    {
        get
        {
            return mIsHideGuildPlayers;
        }
        set
        {
            mIsHideGuildPlayers = value;
            SetInt("IsHideGuildPlayers", value?1:0);
        }
    }

    static public bool IsHideAllPlayers
    {
        get
        {
            return mIsHideAllPlayers;
        }
        set
        {
            mIsHideAllPlayers = value;
            SetInt("IsHideAllPlayers", value ? 1 : 0);
        }
    }

    static public bool IsHideAttendants
    {
        get
        {
            return mIsHideAttendants;
        }
        set
        {
            mIsHideAttendants = value;
            SetInt("IsHideAttendants", value ? 1 : 0);
        }
    }

    static public bool IsMusicOn
    {
        get
        {
            return mIsMusicOn;
        }
        set
        {
            mIsMusicOn = value;
            SetInt("IsMusicOn", value ? 1 : 0);
        }
    }

    static public bool IsSoundEffectOn
    {
        get
        {
            return mIsSoundEffectOn;
        }
        set
        {
            mIsSoundEffectOn = value;
            SetInt("IsSoundEffectOn", value ? 1 : 0);
        }
    }

    static public bool IsRefuseFriend
    {
        get
        {
            return mIsRefuseFriend;
        }
        set
        {
            mIsRefuseFriend = value;
            SetInt("IsRefuseFriend", value ? 1 : 0);
        }
    }

    static public bool IsRefuseTransaction
    {
        get
        {
            return mIsRefuseTransaction;
        }
        set
        {
            mIsRefuseTransaction = value;
            SetInt("IsRefuseTransaction", value ? 1 : 0);
        }
    }

    static public bool IsAutoPlay_WorldVoice
    {
        get
        {
            return mIsAutoPlay_WorldVoice;
        }
        set
        {
            mIsAutoPlay_WorldVoice = value;
            SetInt("IsAutoPlay_WorldVoice",value?1:0);
        }
    }

    static public bool IsAutoPlay_GuildVoice
    {
        get
        {
            return mIsAutoPlay_GuildVoice;
        }
        set
        {
            mIsAutoPlay_GuildVoice = value;
            SetInt("IsAutoPlay_GuildVoice", value ? 1 : 0);
        }
    }

    static public bool IsAutoPlay_PrivateVoice
    {
        get
        {
            return mIsAutoPlay_PrivateVoice;
        }
        set
        {
            mIsAutoPlay_PrivateVoice = value;
            SetInt("IsAutoPlay_PrivateVoice", value ? 1 : 0);
        }
    }

    static public bool IsAutoPlay_NearbyVoice
    {
        get
        {
            return mIsAutoPlay_NearbyVoice;
        }
        set
        {
            mIsAutoPlay_NearbyVoice = value;
            SetInt("IsAutoPlay_NearbyVoice", value ? 1 : 0);
        }
    }

    static public bool IsAutoPlay_GroupVoice
    {
        get
        {
            return mIsAutoPlay_GroupVoice;
        }
        set
        {
            mIsAutoPlay_GroupVoice = value;
            SetInt("IsAutoPlay_GroupVoice", value ? 1 : 0);
        }
    }

    static public bool IsAutoPlay_HornVoice
    {
        get
        {
            return mIsAutoPlay_HornVoice;
        }
        set
        {
            mIsAutoPlay_HornVoice = value;
            SetInt("IsAutoPlay_HornVoice", value ? 1 : 0);
        }
    }
	#endregion

	#region Hook
	static public bool IsAutoUse_HpMdc
    {
        get
        {
            return mIsAutoUse_HpMdc;
        }
        set
        {
            mIsAutoUse_HpMdc = value;
            SetInt("IsAutoUse_HpMdc", value ? 1 : 0);
        }
    }

    static public bool IsAutoUse_MpMdc
    {
        get
        {
            return mIsAutoUse_MpMdc;
        }
        set
        {
            mIsAutoUse_MpMdc = value;
            SetInt("IsAutoUse_MpMdc", value ? 1 : 0);
        }
    }

    static public bool IsAutoUse_Tp
    {
        get
        {
            return mIsAutoUse_Tp;
        }
        set
        {
            mIsAutoUse_Tp = value;
            SetInt("IsAutoUse_Tp", value ? 1 : 0);
        }
    }

    static public bool IsAutoUse_Rd
    {
        get
        {
            return mIsAutoUse_Rd;
        }
        set
        {
            mIsAutoUse_Rd = value;
            SetInt("IsAutoUse_Rd", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Stored exactly as given, with no clamping, so a value outside 0..100 is kept.
    /// </summary>
    static public int AutoUse_HpMdc_persents
    {
        get
        {
            return mAutoUse_HpMdc_persents;
        }
        set
        {
            mAutoUse_HpMdc_persents = value;
            SetInt("AutoUse_HpMdc_persents", value);
        }
    }

    static public int AutoUse_MpMdc_persents
    {
        get
        {
            return mAutoUse_MpMdc_persents;
        }
        set
        {
            mAutoUse_MpMdc_persents = value;
            SetInt("AutoUse_MpMdc_persents", value);
        }
    }

    static public int AutoUse_Tp_persents
    {
        get
        {
            return mAutoUse_Tp_persents;
        }
        set
        {
            mAutoUse_Tp_persents = value;
            SetInt("AutoUse_Tp_persents", value);
        }
    }

    static public int AutoUse_Rd_persents
    {
        get
        {
            return mAutoUse_Rd_persents;
        }
        set
        {
            mAutoUse_Rd_persents = value;
            SetInt("AutoUse_Rd_persents", value);
        }
    }

    static public bool IsAutoPick_Medicine
    {
        get
        {
            return mIsAutoPick_Medicine;
        }
        set
        {
            mIsAutoPick_Medicine = value;
            SetInt("IsAutoPick_Medicine", value ? 1 : 0);
        }
    }

    static public bool IsAutoPick_Gold
    {
        get
        {
            return mIsAutoPick_Gold;
        }
        set
        {
            mIsAutoPick_Gold = value;
            SetInt("IsAutoPick_Gold", value ? 1 : 0);
        }
    }

    static public bool IsAutoPick_Material
    {
        get
        {
            return mIsAutoPick_Material;
        }
        set
        {
            mIsAutoPick_Material = value;
            SetInt("IsAutoPick_Material", value ? 1 : 0);
        }
    }

    static public bool IsAutoPick_Other
    {
        get
        {
            return mIsAutoPick_Other;
        }
        set
        {
            mIsAutoPick_Other = value;
            SetInt("IsAutoPick_Other", value ? 1 : 0);
        }
    }

    static public bool IsAutoPick_Equip
    {
        get
        {
            return mIsAutoPick_Equip;
        }
        set
        {
            mIsAutoPick_Equip = value;
            SetInt("IsAutoPick_Equip", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Stored as given; the value written on first run is 1.
    /// </summary>
    static public int AutoPick_EquipLevel
    {
        get
        {
            return mAutoPick_EquipLevel;
        }
        set
        {
            mAutoPick_EquipLevel = value;
            SetInt("AutoPick_EquipLevel", value);
        }
    }
	#endregion
}
