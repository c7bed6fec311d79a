/*
 * Static helpers for item and equipment UI: they classify item type IDs and slot positions, and
 * they look up socketed-gem data for the main character or a nearby ghost. They also set tag,
 * new-item and validity sprites, map quality levels to effect colours, and shorten large numbers.
 * When an item definition is not cached, its description is fetched through the static helper, and
 * a callback finishes the work. Most methods read shared client state from Global.mInterClient.
 */
using UnityEngine;
using InterMsg;

public class EquipUtil
{
    private static int frame = 0;

    /// <summary>
    /// Starts as null, so it must be assigned before either GetDesp overload is called.
    /// </summary>
    public static EquipUtilHelper helper = null;

    private static EquipUtilHelper.GetDespCallBack uw = null;
	
    public EquipUtil()
    {     
		
    }

    /// <summary>
    /// A typeID of 0 returns at once, and the callback is never invoked.
    /// </summary>
    public static void GetDesp(int typeID, EquipUtilHelper.GetDespCallBack callback, object param = null)
    {
        if (typeID == 0)
        {
            return;
        }

        helper.HelpGetDesp(typeID, callback, param);
    }

    public static void GetDesp(string name, EquipUtilHelper.GetDespCallBack callback, object param)
    {
        helper.HelpGetDesp(name, callback, param);
    }

    public static bool CheckHasStone(InterItem it)
    {
        return false;
    }

    /// <summary>
    /// 获取私有装备信息
    /// </summary>
    public static InterMsg.EquipGemInfo GetEquipGemInfo(int position,int targetID)
    {
        // A targetID of -2 or a non-negative equipped slot yields an empty info without any
        // lookup.
        if (targetID == -2 || position > 0)
            return new InterMsg.EquipGemInfo();

        //没有该目标ID，则无法请求查看宝石
        int job = -1;
        // -1 stands for the main character, so it takes the same path as the main character's own
        // ID.
        if(targetID == Global.mInterClient.mMainCharacter.mID || targetID == -1)
        {
            job = Global.mInterClient.mMainCharacter.mJob;
        }
        else if(Global.mInterClient != null && Global.mInterClient.mMap != null && Global.mInterClient.mMap.mMiniGhosts.ContainsKey((uint)targetID))
        {
            job = Global.mInterClient.mMap.mMiniGhosts[(uint)targetID].mGhostJob;
        }

        // A target that is neither the main character nor a known ghost leaves job at -1, and an
        // empty info is returned.
        if (job == -1)
            return new InterMsg.EquipGemInfo();
        // Builds the gem dictionary key from job and slot: job 2 with position -4 gives 2*100 + 4
        // = 204.
        int pos = job * 100 + position * -1;
        return GetEquipGemInfo(pos, targetID, true);
    }

    /// <summary>
    /// Main-character-only form, keyed by the same job*100 - position rule.
    /// </summary>
    public static InterMsg.EquipGemInfo GetEquipGemInfo(int position)
    {
        int job = Global.mInterClient.mMainCharacter.mJob;
        int pos = job * 100 + position * -1;
        return GetEquipGemInfo(pos, -1, true);
    }

    /// <summary>
    /// Reads an already built key from the main character's dictionary, or from the target ghost's
    /// dictionary. On any miss it falls back to an empty EquipGemInfo rather than null.
    /// </summary>
    private static InterMsg.EquipGemInfo GetEquipGemInfo(int pos, int targetID, bool isPrivate)
    {
        if (targetID == Global.mInterClient.mMainCharacter.mID || targetID == -1)
        {
            if (Global.mInterClient.mMainCharacter.mEquipGemInfoDic.ContainsKey(pos))
                return Global.mInterClient.mMainCharacter.mEquipGemInfoDic[pos];
        }
        else
        {
            // The ghost table is locked so that the key check and the read see the same state.
            lock (Global.mInterClient.mMap.mMiniGhosts)
            {
                uint targetIDKey = (uint)targetID;
                if (Global.mInterClient.mMap.mMiniGhosts.ContainsKey(targetIDKey))
                {
                    InterGhost miniGhost = Global.mInterClient.mMap.mMiniGhosts[targetIDKey];
                    if (miniGhost.mEquipGemInfoDic.ContainsKey(pos))
                        return miniGhost.mEquipGemInfoDic[pos];
                }
            }            
        }

        return new InterMsg.EquipGemInfo();
    }

    /// <summary>
    /// 检查是否是英雄装备
    /// </summary>
    /// <param name="typeID"></param>
    /// <returns></returns>
    public static bool IsHeroEquip(int typeID)
    {
        // Counts as hero equipment when the ID is equipment but not magic equipment, a gem stone
        // or a YuanShen item.
        if (InterItemDef.IsEquipment(typeID) &&
            !InterItemDef.IsMagicEquipment(typeID) &&
            !InterItemDef.IsGemStone(typeID) &&
            !InterItemDef.IsYuanShenEquip(typeID))
        {
            return true;
        }

        return false; 
    }

    public static bool IsCanGemEquip(int typeID)
    {
        // Narrows hero equipment further by excluding medals and wings.
        if (IsHeroEquip(typeID) && !InterItemDef.IsMedalItems(typeID) && !InterItemDef.IsWingEquip(typeID))
            return true;
        return false;
    }

	/// <summary>
	/// 检查是否已经穿入了
	/// </summary>
	/// <param name="it"></param>
	/// <returns></returns>
	public static bool IsItemEquiping(InterItem it)
    {
        return IsItemEquiping(it.mPosition);        
    }

    public static bool IsItemEquiping(int position)
    {
        // Negative positions are worn slots, which matches the negative keys used in Pos2TypeName.
        return position < 0;
    }

	/// <summary>
	/// 检查是否在道具栏中
	/// </summary>
	/// <param name="it"></param>
	/// <returns></returns>
	public static bool IsItemInBag(InterItem it)
    {
        return IsItemInBag(it.mPosition);
    }

    public static bool IsItemInBag(int position)
    {
        // Bag slots run from 0 to 48 inclusive.
        return (position >= 0 && position < 49);
    }

    /// <summary>
    /// 检查装备包裹中的装备是否能穿上
    /// </summary>
    /// <param name="itemDef"></param>
    /// <returns></returns>
    public static bool IsEnoughLevelToEquip(InterItemDef itemDef)
    {
        int myLevel = Global.mInterClient.mMainCharacter.mLevel;
        int myReborn = Global.mInterClient.mMainCharacter.mRebornLevel;

        int needLevel = itemDef.mNeedParam;
        int needReborn = itemDef.mNeedParam2;
        // Reborn level is compared first. A higher reborn level passes whatever the normal level,
        // so reborn 2 against a need of 1 is true even at level 1. Only equal reborn levels fall
        // through to the normal level check.
        if (myReborn > needReborn)
        {
            return true;
        }
        else if (myReborn == needReborn && myLevel >= needLevel)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 需特殊效果的SetSpriteActive
    /// </summary>
    /// <param name="go"></param>
    /// <param name="item"></param>
    public static void SetSpriteXActive(GameObject go, InterItem item)
    {
        if (go == null)
            return;

        // The object is hidden first, so a null item, or an item outside the listed categories,
        // always ends up inactive.
        go.SetActive(false);

        if (item == null)
            return;

        if (InterItemDef.IsGemStone(item.mTypeID) ||
            InterItemDef.IsEquipment(item.mTypeID) ||
            InterItemDef.IsWingEquip(item.mTypeID) ||
            InterItemDef.Isshenqi(item.mTypeID))
        {
            // For gems, equipment, wings and shenqi, the object is shown only when mDuration is
            // zero or below.
            go.SetActive(item.mDuration <= 0);
        }
    }

    /// <summary>
    /// 为装备或是宝石设置宝石级别的标签
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="item"></param>
    public static void SetEquipTag(UISprite sprite, InterItem item)
    {
        if (sprite == null)
            return;

        if (item == null)
        {
            sprite.gameObject.SetActive(false);
            return;
        }

        int type = item.mTypeID;
        // A cached definition is applied at once. Otherwise the definition is requested, and the
        // sprite is passed as the callback parameter, so it keeps its current state until the
        // reply arrives.
        if (Global.mInterClient.mItemDesp2.ContainsKey(type))
        {
            InterItemDef itemDef = Global.mInterClient.mItemDesp2[type];
            SetEquipTag(sprite, itemDef);
        }
        else
        {
            GetDesp(item.mTypeID, AuToSetSpriteTag, sprite);
        }
    }

    private static void AuToSetSpriteTag(InterItemDef itemDef, object param)
    {
        // The parameter is the sprite supplied by SetEquipTag(UISprite, InterItem).
        UISprite temp = (UISprite)param;
        SetEquipTag(temp, itemDef);
    }

	public static void SetEquipTag(UISprite sprite, InterItemDef itemDef)
	{
        if (sprite == null)
            return;

		if (itemDef == null)
		{
			sprite.gameObject.SetActive(false);
			return;
		}
		
        string spriteName = string.Empty;

        switch (itemDef.mTeXiao)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            // Values 1 to 6 build names from the number, so mTeXiao 3 gives "3jie".
            case 6: spriteName = itemDef.mTeXiao + "jie"; break;
            case 10: spriteName = "yuanshen"; break;
            case 100: spriteName = "zuoqi"; break;
            case 1000: spriteName = "jipin"; break;
            case 1003: spriteName = "3tian"; break;
            case 1007: spriteName = "7tian"; break;
            case 1030: spriteName = "30tian"; break;
            // Any other value hides the sprite and leaves its name unchanged.
            default:
                sprite.gameObject.SetActive(false);
                return;
        }

        sprite.spriteName = spriteName;
        sprite.gameObject.SetActive(true);
        // Runs after the name is set, so the size matches the new sprite.
        sprite.MakePixelPerfect();
	}

    /// <summary>
    /// 为装备包设置不同颜色的效果
    /// </summary>
    /// <param name="ItemEffect"></param>
    /// <param name="quality"></param>
    public static void AddItemEffect(UISprite ItemEffect, int quality)
    {
        // Quality goes through GetEffectColor, so a disabled quality passes an empty string.
        AddItemEffect(ItemEffect, GetEffectColor(quality));
    }

    public static void AddItemEffect(UISprite ItemEffect, string EffectColor)
    {
    }

    public static string GetEffectColor(int quality)
    {
        // Quality 1 to 5 maps to a colour name only while the matching DisplayMap flag is set. Any
        // other case returns an empty string.
        string color = string.Empty;
        switch (quality)
        {
            case 1: if (DisplayMap.mBlueEffectFlag) { color = "Blue"; } break;
            case 2: if (DisplayMap.mPurpleEffectFlag) { color = "Purple"; } break;
            case 3: if (DisplayMap.mGoldenEffectFlag) { color = "Yellow"; } break;
            case 4: if (DisplayMap.mOrangeEffectFlag) { color = "Orange"; } break;
            case 5: if (DisplayMap.mRedEffectFlag) { color = "Red"; } break;
        }

        return color;
    }

    public static string GetEffectColorName(int quality)
    {
        // Uses the same quality and flag rules as GetEffectColor, but returns "eq1" to "eq5".
        string color = string.Empty;
        switch (quality)
        {
            case 1: if (DisplayMap.mBlueEffectFlag) { color = "eq1"; } break;
            case 2: if (DisplayMap.mPurpleEffectFlag) { color = "eq2"; } break;
            case 3: if (DisplayMap.mGoldenEffectFlag) { color = "eq3"; } break;
            case 4: if (DisplayMap.mOrangeEffectFlag) { color = "eq4"; } break;
            case 5: if (DisplayMap.mRedEffectFlag) { color = "eq5"; } break;
            default: color = string.Empty; break;
        }

        return color;
    }

    public static Color GetEffectLabelColor(int quality)
    {
        // Stays white for unknown qualities or disabled flags.
        Color color = Color.white;
        switch (quality)
        {
            case 1: if (DisplayMap.mBlueEffectFlag) { color = new Color(0f, 0.69411767f, 1f); } break;
            case 2: if (DisplayMap.mPurpleEffectFlag) { color = new Color(0.94509804f, 0f, 1f); } break;
            case 3: if (DisplayMap.mGoldenEffectFlag) { color = new Color(1f, 0.98039216f, 0f); } break;
            case 4: if (DisplayMap.mOrangeEffectFlag) { color = new Color(1f, 0.5176471f, 0f); } break;
            case 5: if (DisplayMap.mRedEffectFlag) { color = new Color(1f, 0f, 0f); } break;
        }

        return color;
    }

    public static string GetEffectColorCode(int quality)
    {
        return Global.GetNameColor(quality);
    }

    private static int GetFrame()
    {
        // Counts 1, 2, 3 and then wraps to 0, so successive calls return 1, 2, 3, 0, 1 and so on.
        frame++;
        frame = frame > 3 ? 0 : frame;
        return frame;
    }

	/// <summary>
	/// 检查是否新得到的装备，是新得到则显示NEW的图标
	/// </summary>
    public static void SetEquipNewTip(UISprite sprite, InterItem item)
    {
        if (sprite == null)
            return;

        // A null item and an item that is not new both hide the sprite.
        if (item == null || !item.mIsNewGet)
        {
            sprite.gameObject.SetActive(false);
            return;
        }

        if (item.mIsNewGet)
        {
            sprite.spriteName = "newget";
            sprite.MakePixelPerfect();
            sprite.gameObject.SetActive(true);
        }
    }

    public static string GetNumberShortString(long num)
    {
        long Big = 0;
        long Small = 0;
        // Uses "e" for units of 100000000 and "w" for units of 10000, truncating the rest. For
        // example, 123456789 gives Big 1, leaving 23456789, then Small 2345, which yields
        // "1e2345w".
        if (num > 99999999)//1億
        {
            Big = num / 100000000;
            num -= (Big * 100000000);
            Small = num / 10000;
            return Big + "e" + Small + "w";
        }
        else if (num > 9999)//1萬
        {
            // 54321 becomes "5w". Values up to 9999, including negatives, are returned as plain
            // digits.
            Small = num / 10000;
            return Small + "w";
        }
        else
        {
            return num.ToString();
        }
    }

    public static bool HasPray(InterItem item)
    {
        // True if any one of the twelve pray fields is positive.
        return item.mPrayDc > 0      ||
               item.mPrayDcMax > 0   ||
               item.mPrayMc > 0      ||
               item.mPrayMcMax > 0   ||
               item.mPraySc > 0      ||
               item.mPrayScMax > 0   ||
               item.mPrayAc > 0      ||
               item.mPrayAcMax > 0   ||
               item.mPrayMac > 0     ||
               item.mPrayMacMax > 0  ||
               item.mPrayReduceCrit > 0 ||
               item.mPrayReduceCritPrec > 0;
    }

    public static string Pos2TypeName(int pos)
    {
        string name = string.Empty;
        // Each ring and bracelet name covers two adjacent slots. Any unlisted position returns an
        // empty string.
        switch (pos)
        {
            case -4:    name = "武器";  break;
            case -6:    name = "衣服";  break;
            case -8:    name = "头盔";  break;
            case -10:
            case -11:   name = "戒指";  break;
            case -12:
            case -13:   name = "护腕";  break;
            case -14:   name = "项链";  break;
            case -16:   name = "勋章";  break;
            case -18:   name = "腰带";  break;
            case -20:   name = "鞋子";  break;
            case -70:   name = "神符";  break;
            case -72:   name = "神盾";  break;
            case -74:   name = "神剑";  break;
            case -76:   name = "神珠";  break;
            case -160:  name = "魔冠"; break;
            case -164:  name = "魔镜"; break;
            case -168:  name = "魔玉"; break;
            case -162:  name = "魔巾"; break;
            case -166:  name = "魔链"; break;
            case -170:  name = "魔鼓"; break;
        }

        return name;
    }
}
