using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's shared hub of static state and helpers.
/// </summary>
public class Global
{
    // Jobs, genders and ghost kinds as the server numbers them.
    public const int JOB_WARRIOR = 100;
    public const int JOB_MAGICOR = 101;
    public const int JOB_TAOIST = 102;
    public const int GENDER_MALE = 200;
    public const int GENDER_FEMALE = 201;

    public const int GAMEOBJECT_NPC = InterMsg.InterGhost.GHOST_TYPE_NPC;
    public const int GAMEOBJECT_OTHER_PLAYER = InterMsg.InterGhost.GHOST_TYPE_PLAYER;
    public const int GAMEOBJECT_MONSTER = InterMsg.InterGhost.GHOST_TYPE_MONSTER;
    public const int GAMEOBJECT_MAPITEM = InterMsg.InterGhost.GHOST_TYPE_MAP_ITEM;
    public const int GAMEOBJECT_SLAVE = InterMsg.InterGhost.GHOST_TYPE_SLAVE;
    public const int GAMEOBJECT_JOB_FUNCTION_NPC = InterMsg.InterGhost.GHOST_TYPE_NEUTRAL;
    public const int GAMEOBJECT_COLLECT = InterMsg.InterGhost.GHOST_TYPE_PLANT;
    public const int GAMEOBJECT_FAKE_PLAYER = InterMsg.InterGhost.GHOST_TYPE_GHOST_ITEM;
    public const int GAMEOBJECT_MAIN_PLAYER = InterMsg.InterGhost.GHOST_TYPE_THIS;

    // The places a character is dressed.
    public const int PARTS_CLOTH = 0;
    public const int PARTS_WEAPON = 1;
    public const int PARTS_WING = 2;
    public const int PARTS_MOUNT = 3;

    // The attack modes (mAttackMode), as the attack-mode answer names them: 100 all, 101 peace, 102 group,
    // 103 guild, 104 good and evil, 105 camp (team).
    public const int PLAYER_ATTACK_ALL = 100;
    public const int PLAYER_ATTACK_PEACE = 101;
    public const int PLAYER_ATTACK_GROUP = 102;
    public const int PLAYER_ATTACK_GUILD = 103;
    public const int PLAYER_ATTACK_KILL = 104;
    public const int PLAYER_ATTACK_TEAM = 105;

    // Where the game's files and servers are (set from config at the start).
    public static string APP_Path = string.Empty;
    public static string ASSERT_PATH = string.Empty;
    public static string AF_PATH = string.Empty;
    public static string INTER_ASSET_PATH = string.Empty;
    public static string platAsset = string.Empty;
    public static string serverkey = string.Empty;
    public static string server = string.Empty;
    public static string serverRes = string.Empty;
    public static string serverIP = string.Empty;
    public static int serverPort;
    public static string TextureFormatMode = string.Empty;

    public static long CurrentRoleID;
    public static long LoginTime;
    public static int isChild;
    public static bool isAutoAgreeFriendRequest;
    public static bool isInDominateTheWorld;
    public static bool isInDBQBFB;
    public static bool isInYZBQFB;
    public static bool isVoicePlaying;
    public static bool ReplaceWelcomeName = true;
    public static string DetectCacheParam = string.Empty;
    public static int eightDiagramsLeftMin;
    public static float uiFactor = 1f;

    // The chat's state between panels.
    public static int currenChatStyle;
    public static int curMainChatStyle;
    public static int lastChatType;
    public static string saveLastChatMsg = string.Empty;
    public static string saveLastWords = string.Empty;
    public static string saveLastName = string.Empty;

    // The fonts and atlas the panels share (loaded by the UI).
    public static UIFont mFont14;
    public static UIFont RankFont;
    public static UIFont ShouChongFont;
    public static UIFont LiBaoMoney;
    public static UIFont QiangHuaFont;
    public static UIFont UpGradeFont;
    public static UIFont ZDLFont;
    public static UIAtlas ItemAtlas;

    /// <summary>What an NPC offers (its mClientDoAction).</summary>
    public enum NPC_DO_ACTION
    {
        NONE = 0,
        CANACCEPT = 1,
        GIVE_AWARD = 2,
    }

    /// <summary>The game's connection (null until the login makes one).</summary>
    public static InterClient mInterClient;
    /// <summary>The UI root's hub.</summary>
    public static UIMsgReceive uiMsgReceive;
    /// <summary>The downloads of the game's assets, from the asset server.</summary>
    public static NetLoad netload = new NetLoad();

    public static string FindRoadTips1 = "当前地图无法自动寻路";
    public static string FindRoadTips2 = "找不到通往目标的路";
    public static string FindRoadTips3 = "目标不在当前地图";

    /// <summary>The head sprites of each job.</summary>
    public static Dictionary<int, string> boyHeadDic = new Dictionary<int, string>
    {
        { JOB_WARRIOR, "head_zhanshi_nan" }, { JOB_MAGICOR, "head_fashi_nan" }, { JOB_TAOIST, "head_daoshi_nan" },
    };
    public static Dictionary<int, string> girlHeadDic = new Dictionary<int, string>
    {
        { JOB_WARRIOR, "head_zhanshi_nv" }, { JOB_MAGICOR, "head_fashi_nv" }, { JOB_TAOIST, "head_daoshi_nv" },
    };

    public static GameObject mGameReceive;
    public static GameObject mUIReceive;
    public static UIAnchor mRTAnchor;
    public static AudioSource UIOpen;

    /// <summary>A short notice for the player (LocalMsgType.SHOWALERT).</summary>
    public static void Alert(string msg)
    {
        ZalvaNo.MsgDispatch.SendMsg(LocalMsgType.SHOWALERT, msg);
    }

    public static void FindRoadTip(string tip)
    {
        Alert(tip);
    }

    /// <summary>A lua system's request: a protobuf message (or a text) as the bytes of InterClient's lua message.</summary>
    public static void SendLuaMsg<T>(string system, int id, T msg)
    {
        if (mInterClient == null)
        {
            return;
        }
        byte[] bytes;
        if (msg == null)
        {
            bytes = new byte[0];
        }
        else if (msg is string)
        {
            bytes = System.Text.Encoding.UTF8.GetBytes(msg as string);
        }
        else
        {
            MemoryStream stream = new MemoryStream();
            ProtoBuf.Serializer.NonGeneric.Serialize(stream, msg);
            bytes = stream.ToArray();
        }
        mInterClient.ByteLuaMsg(system, id, bytes);
    }

    public static void OpenAFMenuWindow(string menu)
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(menu));
    }

    /// <summary>Loads an item's icon into a texture; <paramref name="done"/> hears the item's definition first.</summary>
    public static void LoadItemIcon(int typeID, UITexture texture, Action<InterMsg.InterItemDef> done = null)
    {
        EquipUtil.GetDesp(typeID, (def, param) =>
        {
            if (done != null)
            {
                done(def);
            }
            netload.LoadData("data/i/" + def.mIconID.tran() + ".png", (bytes, p) =>
            {
                if (bytes != null && texture != null)
                {
                    texture.mainTexture = byte2texture((byte[])bytes);
                }
            });
        });
    }

    /// <summary>The server's markup in a text as NGUI's: line breaks, font colours.</summary>
    public static string TipStringHander(string desp)
    {
        if (string.IsNullOrEmpty(desp))
        {
            return desp;
        }
        return desp.Replace("<br>", "\n").Replace("<br/>", "\n").Replace("</br>", string.Empty)
            .Replace("<font color='#", "[").Replace("'>", "]").Replace("</font>", string.Empty);
    }

    /// <summary>A state number as its bits, lowest first.</summary>
    public static List<int> ControlList(string stat)
    {
        int number;
        int.TryParse(stat, out number);
        List<int> bits = new List<int>();
        for (int i = 0; i < 32; i++)
        {
            bits.Add(GetBit(number, i));
        }
        return bits;
    }

    /// <summary>The number that <paramref name="count"/> bits of a state make from bit <paramref name="start"/> on.</summary>
    public static int getControlList(List<int> bits, int start, int count)
    {
        int value = 0;
        for (int i = 0; i < count && start + i < bits.Count; i++)
        {
            value |= bits[start + i] << i;
        }
        return value;
    }

    public static bool HasRecharge()
    {
        return mInterClient != null && mInterClient.mMainCharacter.mVcoinAccu > 0;
    }

    // The currencies, as the shops name them: gold 19000, bound gold 19007, ingots 19008, bound ingots 19009.
    public static string GetCurrencyIcon(int currency)
    {
        switch (currency)
        {
            case 19000: return "jinbi";
            case 19007: return "bangjin";
            case 19008: return "yuanbao";
            case 19009: return "bangyuan";
            default: return string.Empty;
        }
    }

    public static string GetCurrencyName(int currency)
    {
        switch (currency)
        {
            case 19000: return "金币";
            case 19007: return "绑定金币";
            case 19008: return "元宝";
            case 19009: return "绑定元宝";
            default: return string.Empty;
        }
    }

    /// <summary>Whether the character has <paramref name="num"/> of a currency; if not, says so when asked to (a buy does;
    /// a price label that only colours itself does not).</summary>
    public static bool CheckMoneyEnough(int currency, long num, bool showTip = false)
    {
        InterMsg.InterCharacter me = mInterClient.mMainCharacter;
        long have;
        switch (currency)
        {
            case 19000: have = me.mGameMoney; break;
            case 19007: have = me.mGameMoneyBind; break;
            case 19008: have = me.mVCoin; break;
            case 19009: have = me.mVCoinBind; break;
            default: have = GetItemNum(currency); break;
        }
        if (have < num && showTip)
        {
            Alert("您的" + GetCurrencyName(currency) + "不足");
        }
        return have >= num;
    }

    /// <summary>How many of an item the bag holds.</summary>
    public static int GetItemNum(int typeId)
    {
        return ItemUtil.CountItemNumber(typeId);
    }

    public static InterMsg.InterItem GetItemInBagById(int typeId)
    {
        lock (mInterClient.mMainCharacter.mItems)
        {
            foreach (InterMsg.InterItem item in mInterClient.mMainCharacter.mItems.Values)
            {
                if (item.mTypeID == typeId && item.mPosition >= 0 && item.mPosition < 75)
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>Asks the "Shop" lua system for a shop's goods.</summary>
    public static void RequestShopItem(int shopType)
    {
        Shop.Msg_C_S_Shop_Notify_Item req = new Shop.Msg_C_S_Shop_Notify_Item();
        req.nType = shopType;
        SendLuaMsg("Shop", (int)ShopProtocol.C2S_NOTIFY_ITEM, req);
    }

    public static void BuyShopItem(int id, int count)
    {
        Shop.Msg_C_S_Shop_Buy req = new Shop.Msg_C_S_Shop_Buy();
        req.nID = id;
        req.nCount = count;
        SendLuaMsg("Shop", (int)ShopProtocol.C2S_BUY_ITEM, req);
    }

    // Names: a name may carry the area it comes from, as S100-name (the form the guild window gives a new guild).
    private static readonly Regex AreaCode = new Regex(@"^S\d+-");

    public static string ChangeAreaNumber(string name)
    {
        return name ?? string.Empty;
    }

    public static string RemoveAreaNumber(string name)
    {
        return string.IsNullOrEmpty(name) ? string.Empty : AreaCode.Replace(name, string.Empty);
    }

    public static string GetNameNOAreaCode(string name)
    {
        return RemoveAreaNumber(name);
    }

    /// <summary>A monster's or NPC's name without the number that tells its copies apart.</summary>
    public static string RemoveLastNum(string name)
    {
        return string.IsNullOrEmpty(name) ? string.Empty : name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
    }

    public static string RemoveNameLastNum(string name)
    {
        return RemoveLastNum(name);
    }

    public static string RemoveNumber(string name)
    {
        return string.IsNullOrEmpty(name) ? string.Empty : Regex.Replace(name, @"\d", string.Empty);
    }

    /// <summary>A cloth id past 100000000 encodes a special appearance rather than an item.</summary>
    public static bool IsGoodSkill(int cloth)
    {
        return cloth > 100000000;
    }

    public static string GetRoleJobSpriteName(int job)
    {
        switch (job)
        {
            case JOB_WARRIOR: return "zhanshi";
            case JOB_MAGICOR: return "fashi";
            case JOB_TAOIST: return "daoshi";
            default: return string.Empty;
        }
    }

    /// <summary>A suit mark: its kind, its level and its strike level, by thousands, tens and ones.</summary>
    public static void ParseSuit(int mark, out int type, out int level, out int strikeLevel)
    {
        type = mark / 10000;
        level = mark / 100 % 100;
        strikeLevel = mark % 100;
    }

    public static bool checkBagFull()
    {
        return GetBeiBaoNumHave() == 0;
    }

    /// <summary>The bag's red point: the free slots left (0: full; the bottom menu shows eight or fewer).</summary>
    public static int GetBeiBaoNumHave()
    {
        if (mInterClient == null)
        {
            return (int)BagType.DEPOT_SIZE;
        }
        int used = 0;
        foreach (object key in mInterClient.mMainCharacter.mItems.Keys)
        {
            if (InterMsg.InterItemDef.IsPosInBag((int)key))
            {
                used++;
            }
        }
        return Math.Max(0, (int)BagType.DEPOT_SIZE - used);
    }

    public static void AFDebug(string msg)
    {
        Debug.Log(msg);
    }

    /// <summary>The web host of the game's assets and pages.</summary>
    public static string GetBestIP()
    {
        return config.defaultIP;
    }

    public static string GetRoleJobStr(int job)
    {
        switch (job)
        {
            case JOB_WARRIOR: return "战士";
            case JOB_MAGICOR: return "法师";
            case JOB_TAOIST: return "道士";
            default: return string.Empty;
        }
    }

    /// <summary>The colour of an item's name by its quality (ItemQuality), as an NGUI colour code.</summary>
    public static string GetNameColor(int quality)
    {
        return "[" + GetNameColorInt(quality).ToString("x6") + "]";
    }

    public static int GetNameColorInt(int quality)
    {
        switch (quality)
        {
            case ItemQuality.Blue: return 0x00b1ff;
            case ItemQuality.Purple: return 0xf100ff;
            case ItemQuality.Orange: return 0xff8400;
            case ItemQuality.Gold: return 0xfffa00;
            case ItemQuality.Red: return 0xff0000;
            default: return 0xffffff;
        }
    }

    /// <summary>A screen wider than 2:1 (the notch phones).</summary>
    public static bool IsIPhoneX()
    {
        return (float)Screen.width / Screen.height > 2f;
    }

    /// <summary>A screen narrower than 3:2 (the tablets).</summary>
    public static bool IsIpadScreen()
    {
        return (float)Screen.width / Screen.height < 1.5f;
    }

    /// <summary>Sizes a background of the given design height to cover the screen.</summary>
    public static void AdjustBGSize(UIWidget bg, int designHeight)
    {
        if (bg == null)
        {
            return;
        }
        bg.height = designHeight;
        bg.width = Mathf.CeilToInt(designHeight * (float)Screen.width / Screen.height);
    }

    public static void RemoveTexResoure(UnityEngine.Object texture, bool unload)
    {
        if (texture != null && unload)
        {
            Resources.UnloadAsset(texture);
        }
    }

    public static string[] SplitString(string str, char separator)
    {
        return string.IsNullOrEmpty(str) ? new string[0] : str.Split(separator);
    }

    /// <summary>The descendant of <paramref name="parent"/> with the given name (itself first).</summary>
    public static GameObject FindChildGameObject(GameObject parent, string name)
    {
        if (parent == null)
        {
            return null;
        }
        if (parent.name == name)
        {
            return parent;
        }
        foreach (Transform child in parent.transform)
        {
            GameObject found = FindChildGameObject(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>Whether bit <paramref name="index"/> (0 the lowest) of <paramref name="number"/> is set.</summary>
    public static int GetBit(int number, int index)
    {
        return (number >> index) & 1;
    }

    /// <summary>The bits of <paramref name="number"/>, lowest first, as '0' and '1'.</summary>
    public static string ParseBinary(int number)
    {
        StringBuilder sb = new StringBuilder(32);
        for (int i = 0; i < 32; i++)
        {
            sb.Append(GetBit(number, i) == 1 ? '1' : '0');
        }
        return sb.ToString();
    }

    /// <summary>The milliseconds since the game started.</summary>
    public static uint getTime()
    {
        return (uint)(Time.realtimeSinceStartup * 1000);
    }

    public static byte[] ReadBytes(string path)
    {
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    public static void WriteBytes(string path, byte[] bytes)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllBytes(path, bytes);
    }

    public static Texture2D byte2texture(byte[] bytes)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(bytes);
        return texture;
    }

    /// <summary>A picture kept as a TextAsset under Resources, as a texture (blank when it is absent).</summary>
    public static Texture2D TextAssetToTexture(string path)
    {
        Texture2D texture = new Texture2D(2, 2);
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset != null)
        {
            texture.LoadImage(asset.bytes);
        }
        texture.name = path;
        return texture;
    }

    /// <summary>A protobuf message read from a stream (a lua reply's body).</summary>
    public static T ProtoDeserialize<T>(Stream stream)
    {
        return ProtoBuf.Serializer.Deserialize<T>(stream);
    }

    /// <summary>Whether a function is open to the character's level; when not, and <paramref name="showTip"/>, says from what level.</summary>
    public static bool CheckFunActive(string name, bool showTip = true)
    {
        InterMsg.Level need = FunctionManager.Instance.GetOpenLevel(name);
        if (need == null || mInterClient == null || mInterClient.mMainCharacter == null)
        {
            return true;
        }
        bool active = mInterClient.mMainCharacter.mLevelWithReborn >= need;
        if (!active && showTip)
        {
            Alert(need + "开启");
        }
        return active;
    }

    // Sounds of the UI.
    public static void OpenCloseSound()
    {
        PlayUISound("button", 0f);
    }

    public static void PlayTabSound()
    {
        PlayUISound("TabClick", 0f);
    }

    public static void PlaySkillPageSound()
    {
        PlayUISound("skillPage", 0f);
    }

    public static void UIOpenSound()
    {
        if (UIOpen != null)
        {
            UIOpen.Play();
        }
    }

    public static void UICloseSound(float delay = 0f)
    {
        PlayUISound("interface", delay);
    }

    private static void PlayUISound(string sound, float delay)
    {
        if (SoundMgr.Instance != null)
        {
            SoundMgr.Instance.PlaySound(SoundLayer.UIFx, sound, 1f, delay);
        }
    }
}
