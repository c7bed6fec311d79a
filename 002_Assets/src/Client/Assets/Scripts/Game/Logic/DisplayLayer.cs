/*
 * Tracks the display objects on one scene map in three lists: all objects, objects updated each
 * frame, and objects drawn after rendering. Objects whose ghost entry has type 501 or 504 are also
 * sorted into two dictionaries keyed by mParam, HideObjs and UnHideObjs. add_object and
 * remove_object keep the lists and dictionaries in step. UpdateObjectActive applies the AfSettings
 * hide options, Hide_PlayerObj toggles the shown entries, and SetHidePlayer moves entries between
 * the dictionaries until UnHideObjs holds DisplayMap.mShowPlayerNum of them. Every read of the
 * shared Global.mInterClient.mMap.mGhosts table is done under a lock on that table, keyed by
 * mParam as a decimal string.
 */
using System.Collections.Generic;
using UnityEngine;

// 场景地图上角色对象显示层
public class DisplayLayer
{
    // 场景中所有的对象（玩家，NPC，怪物，掉落物品）
    public List<DisplayPixesObject> mObjs = new List<DisplayPixesObject>();
    // 需要update的对象
    public List<DisplayPixesObject> mUpdateObjs = new List<DisplayPixesObject>();
    // 需要postrender的对象
    public List<DisplayPixesObject> mPostRenderObjs = new List<DisplayPixesObject>();



    /// <summary>
    /// Objects whose sprites are switched off, keyed by mParam; UnHideObjs below holds the shown
    /// ones, and SetHidePlayer moves entries between the two.
    /// </summary>
    public Dictionary<uint, DisplayPixesObject> HideObjs = new Dictionary<uint, DisplayPixesObject>();
    public Dictionary<uint, DisplayPixesObject> UnHideObjs = new Dictionary<uint, DisplayPixesObject>();

    public DisplayLayer()
    {
    }

    /// <summary>
    /// Only the three lists are emptied; HideObjs and UnHideObjs keep their entries.
    /// </summary>
    public void TheInit()
    { 
        mObjs.Clear();
        mUpdateObjs.Clear();
        mPostRenderObjs.Clear();
    }

    /// <summary>
    /// The Contains checks mean adding the same object twice leaves one copy in each list, and the
    /// mNeedUpdate and mNeedPostRender flags decide list membership.
    /// </summary>
    public void add_object( DisplayPixesObject obj )
    {
        if( !mObjs.Contains(obj) )
            mObjs.Add(obj);
        if( obj.mNeedUpdate == true && !mUpdateObjs.Contains(obj) )
            mUpdateObjs.Add(obj);
        if (obj.mNeedPostRender == true && !mPostRenderObjs.Contains(obj))
            mPostRenderObjs.Add(obj);

        // The object matching DisplayMap.mTarget stays in the lists but is never put into either
        // visibility dictionary.
        if (DisplayMap.mTarget != null && obj.mParam == DisplayMap.mTarget.mParam)
            return;

        // Without a client or map there is no ghost table to read, so only list membership is
        // recorded.
        if (Global.mInterClient == null || Global.mInterClient.mMap == null)
            return;
        lock (Global.mInterClient.mMap.mGhosts)
        {
            uint objectID = obj.mParam;
            string mkey = objectID.ToString();
            // Ghost keys are the decimal text of mParam, so mParam 1234 is looked up as "1234".
            if (Global.mInterClient.mMap.mGhosts.ContainsKey(mkey))
            {
                InterMsg.InterGhost ghost = Global.mInterClient.mMap.mGhosts[mkey];
                if(ghost.mType == 501 || ghost.mType == 504)
                {
                    // The object's own HideObj flag picks the dictionary that receives it and
                    // whether its sprites are switched on or off.
                    if (obj.HideObj)
                    {
                        // Removing before Add replaces an existing entry, because Dictionary.Add
                        // throws ArgumentException on a duplicate key.
                        if (HideObjs.ContainsKey(obj.mParam))
                        {
                            HideObjs.Remove(obj.mParam);
                        }
                        HideObjs.Add(obj.mParam, obj);
                        SetPlayerActive(obj, false);
                    }
                    else
                    {
                        if (UnHideObjs.ContainsKey(obj.mParam))
                        {
                            UnHideObjs.Remove(obj.mParam);
                        }
       
                        UnHideObjs.Add(obj.mParam, obj);
                        SetPlayerActive(obj, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// List.Remove returns false for an absent object, so removing an unknown object leaves the
    /// lists unchanged.
    /// </summary>
    public void remove_object( DisplayPixesObject obj )
    {
        mObjs.Remove(obj);
        if( obj.mNeedUpdate == true )
            mUpdateObjs.Remove(obj);
        if (obj.mNeedPostRender == true)
            mPostRenderObjs.Remove(obj);

        if (obj.HideObj)
        {
            if (HideObjs.ContainsKey(obj.mParam))
            {
                HideObjs.Remove(obj.mParam);
            }
        }
        else
        {
            if (UnHideObjs.ContainsKey(obj.mParam))
            {
                UnHideObjs.Remove(obj.mParam);
            }
        }

        // After these checks mParam is in neither dictionary, whatever HideObj says.
        if (UnHideObjs.ContainsKey(obj.mParam))
        {
            UnHideObjs.Remove(obj.mParam);
        }
        if (HideObjs.ContainsKey(obj.mParam))
        {
            HideObjs.Remove(obj.mParam);
        }
    }
    /// <summary>
    /// With isHibe true, this switches off each shown entry whose ghost is type 501, or type 504
    /// with mIsMainSlave false. With false, it turns the clothing back on and restores the other
    /// parts only when the object is not idle. The dictionary itself is never changed inside the
    /// loop, which foreach over Keys requires.
    /// </summary>
    public void Hide_PlayerObj(bool isHibe)
    {
        lock (Global.mInterClient.mMap.mGhosts)
        {
            foreach (uint objectID in UnHideObjs.Keys)
            {
                DisplayPixesObject dpObject = UnHideObjs[objectID];
                if (Global.mInterClient.mMap.mGhosts.ContainsKey(dpObject.mParam.ToString()))
                {
                    if ((Global.mInterClient.mMap.mGhosts[dpObject.mParam.ToString()].mType == 501) || (Global.mInterClient.mMap.mGhosts[dpObject.mParam.ToString()].mType == 504 && !dpObject.mIsMainSlave))
                    {
                        if (isHibe)
                        {
                            SetPlayerActive(dpObject, false);
                        }
                        else
                        {
                            if (dpObject.Clothing_sprite != null)
                                dpObject.Clothing_sprite.gameObject.SetActive(true);

                            // The direct cast requires each matching entry to be a
                            // DisplayObjectPlayer; any other type throws InvalidCastException.
                            DisplayObjectPlayer tObjectPlayer = (DisplayObjectPlayer)dpObject;
                            if (tObjectPlayer.mState != OBJECT_STATE.STATE_IDLE)
                                SetPlayerActive( dpObject , true );
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear scan that returns the first object with this mParam, or null if none has it.
    /// </summary>
    public DisplayPixesObject find_object( uint param )
    {
        for( int i=0; i<mObjs.Count; i++ )
            if( mObjs[i].mParam == param )
                return mObjs[i];
        return null;
    }

    /// <summary>
    /// Objects with mParam 0 are skipped, so a zero-id object at the cell is never returned.
    /// </summary>
    public DisplayPixesObject find_object_position( int x,int y )
    {
        for( int i=0; i<mObjs.Count; i++ )
            if( mObjs[i].mLogicPositionX == x && mObjs[i].mLogicPositionY == y && mObjs[i].mParam > 0 )
                return mObjs[i];
        return null;
    }

    public void  UpdateObjectActive()
    {
        lock (Global.mInterClient.mMap.mGhosts)
        {
            // Ghost types 503 and 999 are left untouched, and the dictionaries are not changed
            // here; only HideObj and sprite activity are updated.
            int tCount = mObjs.Count;
            for (int i = 0; i < tCount; ++i)
            {
                DisplayPixesObject tObj = mObjs[i];
                string mkey = tObj.mParam.ToString();

                if (Global.mInterClient.mMap.mGhosts.ContainsKey(mkey))
                {
                    InterMsg.InterGhost tGhost = Global.mInterClient.mMap.mGhosts[mkey];

                    if (tGhost.mType != 503 && tGhost.mType != 999)
                    {
                        // IsInGuild is checked first, so guild names are compared only when the
                        // main character belongs to a guild.
                        bool tIsInGuild = GuildUtil.IsInGuild() && tGhost.mGuildName.CompareTo(Global.mInterClient.mMainCharacter.mGuildName) == 0;
                        if (tGhost.mType == 501)
                        {
                            // Example: IsHideAllPlayers false, IsHideGuildPlayers true and a
                            // matching guild give visiable false, so the sprites go off and
                            // HideObj becomes true.
                            bool visiable = !(AfSettings.IsHideAllPlayers || (AfSettings.IsHideGuildPlayers && tIsInGuild));
                            SetPlayerActive(tObj, visiable);
                            tObj.HideObj = !visiable;
                        }
                        else
                        {
                            if (tGhost.mType == 504)
                            {
                                SetPlayerActive(tObj, !AfSettings.IsHideAttendants);
                                tObj.HideObj = AfSettings.IsHideAttendants;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// A limit of -1 moves every hidden entry into UnHideObjs and shows or hides all of them
    /// according to DisplayMap.PlayerHide. Each key list is copied first because the dictionaries
    /// change inside the loop, and foreach over a live Keys collection would throw
    /// InvalidOperationException.
    /// </summary>
    public void SetHidePlayer()
    {
        if (DisplayMap.mShowPlayerNum == -1)
        {
            List<uint> list_HideObjs = new List<uint>(HideObjs.Keys);
            foreach (uint sID in list_HideObjs)
            {
                DisplayPixesObject dpObject = (HideObjs[sID] as DisplayPixesObject);
                if (!UnHideObjs.ContainsKey(sID))
                {
                    dpObject.HideObj = true;
                    UnHideObjs.Add(sID, dpObject);
                    if (HideObjs.ContainsKey(sID))
                        HideObjs.Remove(sID);
                }
                if (!DisplayMap.PlayerHide)
                {
                    SetPlayerActive(dpObject, true);
                }
                else
                {
                    SetPlayerActive(dpObject,false);
                }
                DisplayObjectPlayer mp = (dpObject as DisplayObjectPlayer);
                if (mp != null)
                    mp.headgearPos();
            }
            // Clearing also drops hidden entries whose key was already in UnHideObjs and so was
            // not moved.
            HideObjs.Clear();
            return;
        }
        int num = 0;
        // Example: a limit of 5 with 3 shown and 4 hidden gives num 2, so two passes each move one
        // hidden entry, ending with 5 shown and 2 hidden.
        if ((DisplayMap.mShowPlayerNum - UnHideObjs.Count) > 0)
        {
            num = DisplayMap.mShowPlayerNum - UnHideObjs.Count;
            for (int i = 0; i < num; i++)
            {
                if (UnHideObjs.Count < DisplayMap.mShowPlayerNum && HideObjs.Count > 0)
                {
                    List<uint> list_HideObjs = new List<uint>(HideObjs.Keys);

                    foreach (uint objID in list_HideObjs)
                    {
                        DisplayPixesObject dpObject = (HideObjs[objID] as DisplayPixesObject);
                        if (!UnHideObjs.ContainsKey(objID))
                        {
                            dpObject.HideObj = false;
                            UnHideObjs.Add(objID, dpObject);
                            SetPlayerActive(dpObject, true);
                            if (HideObjs.ContainsKey(objID))
                                HideObjs.Remove(objID);
                            DisplayObjectPlayer mp = (dpObject as DisplayObjectPlayer);
                            if (mp != null)
                                mp.headgearPos();
                            // Each pass moves only one entry, so the next pass re-reads the keys
                            // and rechecks the counts before moving another.
                            break;
                        }
                    }
                }
                else
                    break;
            }
        }
        else
        {
            // Example: a limit of 2 with 5 shown gives num 3, so three entries move to HideObjs.
            // When the count already equals the limit, num is 0 and nothing moves.
            num = UnHideObjs.Count - DisplayMap.mShowPlayerNum;
            for (int i = 0; i < num; i++)
            {
                if (UnHideObjs.Count > DisplayMap.mShowPlayerNum)
                {
                    List<uint> list_UnHideObjs = new List<uint>(UnHideObjs.Keys);
                    foreach (uint objID in list_UnHideObjs)
                    {
                        DisplayPixesObject dpObject = (UnHideObjs[objID] as DisplayPixesObject);
                        if (!HideObjs.ContainsKey(objID))
                        {
                            dpObject.HideObj = true;
                            HideObjs.Add(objID, dpObject);

                            SetPlayerActive(dpObject, false);
                            if (UnHideObjs.ContainsKey(objID))
                                UnHideObjs.Remove(objID);
                            DisplayObjectPlayer mp = (dpObject as DisplayObjectPlayer);
                            if (mp != null)
                                mp.headgearPos();
                            break;
                        }
                    }
                }
                else
                    break;
            }
        }


    }


    /// <summary>
    /// Switches the GameObjects of the clothing, weapon, wing and mount sprites and the
    /// MoFaDunEffect on or off, skipping any that are null; nothing else on the object is touched.
    /// </summary>
    public void SetPlayerActive(DisplayPixesObject dpObject, bool active)
    {
        if (dpObject.Clothing_sprite != null)
            dpObject.Clothing_sprite.gameObject.SetActive(active);
        if (dpObject.Weapon_sprite != null)
            dpObject.Weapon_sprite.gameObject.SetActive(active);
        if (dpObject.Wing_sprite != null)
            dpObject.Wing_sprite.gameObject.SetActive(active);
        if (dpObject.Mount_sprite != null)
            dpObject.Mount_sprite.gameObject.SetActive(active);
        if (dpObject.MoFaDunEffect != null)
            dpObject.MoFaDunEffect.gameObject.SetActive(active);
    }

}
