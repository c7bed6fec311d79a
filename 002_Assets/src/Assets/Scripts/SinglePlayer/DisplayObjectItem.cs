/*
 * Displays a dropped item on the map with a name label, a pooled shadow, and either a looping
 * flash effect or a four-frame sprite animation. TheInit must be called before rendering, because
 * UpdateShadow uses the spawned shadow without a null check. SetName sets the label, then SetScale
 * derives the sprite name from mResId through NameHander, which also decides whether the item
 * animates, and ChangeIm applies that name. Update renders only while the position is inside the
 * map, and postRender advances either the flash or the animation.
 */
using UnityEngine;

public class DisplayObjectItem : DisplayPixesObject
{
    public InterSource.NetLoaderVDD mVDDLoader;
    GameObject ShadowTK2D;
    tk2dSprite Shadowtk2dSprite;
    public int mResId = 0;
    int mFlashCurID = 0;
    uint mFlashTimer = 0;
    public tk2dSprite mSprite;
    public tk2dSprite ItemEffect;
    private bool mPlayAnimation = false;
    private float mAnimationTime = 0f;
    private int mAnimationCurID = 0;
    public float mScale = 1;
    private int typeID;
    private string MyName = string.Empty;
    private string mSpriteName = string.Empty;

    public void Display_ObjectItem(int x, int y, int id, float scale, int typeID)
    {
        this.mNeedPostRender = true;
        mResId = id;
        this.set_position(x, y);
        mNeedPostRender = true;
        mScale = scale;
        this.typeID = typeID;
    } 

    /// <summary>
    /// Items never report a hit.
    /// </summary>
    public override bool MyHitTest(int x, int y)
    {
        return false;
    } 
 
    public override void SetName(string nameStr, int color, int iconadd, int group_leader, bool Vip)
    {
        MyName = nameStr;
        // The VIP flag is always passed to the base as false.
        base.SetName(nameStr, color, iconadd, group_leader,false); 

        if (mSprite != null)
        {
            mTextName.transform.localScale = new UnityEngine.Vector3(0.13f, 0.13f, 1.0f);
        } 
        else
        {
            mTextName.transform.localScale = new UnityEngine.Vector3(17f, 17f, 1.0f);
        }
        // SetScale rescales the label again in most branches, so the values above only stand for
        // 19000 and 19007, where the label is hidden.
        SetScale();
        ChangeIm(mSpriteName);
        // The flash effect is shown only for items that do not animate.
        if (mPlayAnimation)
        {
            if (ItemEffect.gameObject.activeSelf==true)
            {
                ItemEffect.gameObject.SetActive(false);
            }
        }
        else
        {
            if (ItemEffect.gameObject.activeSelf == false)
            {
                ItemEffect.gameObject.SetActive(true);
            }
        }
        
    }

    public void TheInit(InterSource.NetLoaderVDD loader)
    {
        mVDDLoader = loader;
        if (ShadowTK2D == null)
        {
            // The shadow is spawned once per object and is returned to the same pool in OnDestroy.
            ShadowTK2D = PoolManager.Instance().Spawn("ShadowPool", null).gameObject;
            ShadowTK2D.transform.localScale = new UnityEngine.Vector3(100f, 100f, 1.0f);
            Shadowtk2dSprite = ShadowTK2D.GetComponent<tk2dSprite>();
        } 
        UpdateShadow();
    } 
     
    public override void DestroyTheEnd(bool _destroy)
    {
        if (_destroy)
        {
            base.DestroyTheEnd(_destroy);
        }
        else
        {
            // Without destroying, the item is blanked: an empty label, the default sprite and
            // flash frame 0.
            mTextName.text = string.Empty;
            mSprite.SetSprite("default");
            ItemEffect.SetSprite("0");
            mTextName.text = string.Empty;
        }
    }

    void Update()
    {
        if (DisplayGround.isInMap(mPixelPositionX, mPixelPositionY))
        {
            this.render();
        }
    }

    void OnDestroy()
    {
        if (ShadowTK2D != null)
        {
            PoolManager.Instance().Recycle("ShadowPool", ShadowTK2D.transform);
        }
    }

    public override void render()
    {
        if (mTextName.gameObject.layer != this.gameObject.layer)
        { 
            mTextName.gameObject.layer = this.gameObject.layer;
        }
        this.postRender();
        UpdateShadow();
    }

    void UpdateShadow()
    {
        Vector3 PositionShadow = this.transform.localPosition;
        PositionShadow.x = PositionShadow.x + 20;
        PositionShadow.y = PositionShadow.y - 28;
        // The shadow sits 20 units right of and 28 units below the item, at depth 80.
        PositionShadow.z = 80;
        ShadowTK2D.transform.localPosition = PositionShadow;
        if (Shadowtk2dSprite != null)
        {
            // Forces the first shadow material into render queue 3000, logging each time it held
            // another value.
            if (Shadowtk2dSprite.Collection.materials.Length > 0 && Shadowtk2dSprite.Collection.materials[0].renderQueue != 3000)
            { 
                Debug.Log("DisplayObjectPlayer no 3000  MyName: " + this.MyName + "\t mResId: " + this.mResId);
                Shadowtk2dSprite.Collection.materials[0].renderQueue = 3000;
            }
        }
    }

    public void postRender(int fix = 0)
    {
        if (mPlayAnimation == false)
        {
            // The flash frame advances at most once per call, when more than 120 units of
            // Global.getTime have passed since the last advance.
            if (mFlashTimer + 120 < Global.getTime())
            {
                mFlashCurID++;
                mFlashTimer = Global.getTime();
            }
            if (mFlashCurID >= 20)
            {
                mFlashCurID = 0;
            }
            // Of the 20-step cycle, only frames 0 to 9 are drawn; during steps 10 to 19 the effect
            // keeps frame 9, and then the cycle wraps to 0.
            if (mFlashCurID >= 10 || ItemEffect == null)
            {
                return;
            }
            EffectChangeIm();
        }
        else
        {
            // Dividing by the time scale keeps the 0.2 s frame time independent of slowed or
            // sped-up game time; frames cycle from 0 to 3 and are appended to the sprite name, as
            // in Coin_2.
            mAnimationTime += Time.deltaTime / Time.timeScale;
            if (mAnimationTime >= 0.2f)
            {
                mAnimationCurID++;
                mAnimationCurID = mAnimationCurID > 3 ? 0 : mAnimationCurID;
                mAnimationTime = 0;
                ChangeIm(mSpriteName + mAnimationCurID);
            }
        }
    } 

    public void EffectChangeIm()
    {
        ItemEffect.SetSprite(mFlashCurID.ToString()); 
    }

	void SetScale()
	{
		// The name is stored in mSpriteName, while the local copy keeps the NameHander result for
		// the checks below even if ChangeSpriteForGem replaces mSpriteName.
		string _mSpriteName = mSpriteName = NameHander(mResId);
		ChangeSpriteForGem ();
        mTextName.gameObject.SetActive(true);
		if (_mSpriteName == "19000" || _mSpriteName == "19007" || _mSpriteName == "Hp"
		    || _mSpriteName == "Mp") {  
			if (_mSpriteName == "Hp" || _mSpriteName == "Mp")
			{
                mSprite.transform.localScale = new UnityEngine.Vector3(100f, 100f, 1.0f);
                mTextName.transform.localScale = new UnityEngine.Vector3(0.005f, 0.005f, 1.0f);
			}
			else
			{
				mSprite.transform.localScale = new UnityEngine.Vector3(120, 120, 1.0f); 
			}	
            mTextName.gameObject.SetActive(false);
		} 
		else if( _mSpriteName == "gem_d")
		{
            mSprite.transform.localScale = new UnityEngine.Vector3(100f, 100f, 1.0f);
			mTextName.text = (MyName + "宝箱");
            mTextName.transform.localScale = new UnityEngine.Vector3(0.005f, 0.005f, 1.0f);
		} else 
		{ 
            mSprite.transform.localScale = new UnityEngine.Vector3(100f, 100f, 1.0f);
            mTextName.transform.localScale = new UnityEngine.Vector3(0.005f, 0.005f, 1.0f);;
		} 
	}

   
    void ChangeSpriteForGem()
    {
        if (!mSpriteName.StartsWith("gem_")) return;
        mPlayAnimation = false;

        // OnGetDespDone replaces mSpriteName with a gem sprite chosen by the quality of the item
        // for typeID.
        EquipUtil.GetDesp(typeID, OnGetDespDone,null);

    }

    void OnGetDespDone(InterMsg.InterItemDef itemDef,object param)
    {
        mSpriteName = GetGemSprite(itemDef.mQuality);
    }


    string GetGemSprite(int quality)
    {
        switch (quality)
        {
            case 1: return "gem_lv";
            case 2: return "gem_lan";
            case 3: return "gem_zi";
            case 4: return "gem_hong";
            case 5: return "gem_cheng";
            default: return "gem_baiyin";
        }
    }

    void ChangeIm(string str)
    {
        // Unknown names are ignored, so a missing frame leaves the current sprite in place.
        if (mSprite.Collection.IsValidSpriteName(str) == false) return;
      
        mSprite.SetSprite(str);
    }


    string NameHander(int mResId)
    {
        string mSpriteName = "gem_";
        // The first switch maps the id's string form to a sprite name; any id it does not list
        // keeps the name gem_.
        switch (ToolsID2String.tran(mResId))
        {
            case "00015":
            case "00016":
            case "00017":
                mSpriteName = "Hp";
                mPlayAnimation = false;
                break;
            case "00022":
            case "00023":
            case "00024":
                mSpriteName = "Mp";
                mPlayAnimation = false;
                break;
            case "19000":
                mSpriteName = "19000";
                mPlayAnimation = false;
                break;
            case "19007":
                mSpriteName = "19007";
                mPlayAnimation = false;
                break;
            case "19008":
                mSpriteName = "Coin_";
                break;
            default:
                break;
        }
        // Whether the item animates is decided here and in the switch below: every id whose value
        // divided by 10000 is not listed there animates.
        mPlayAnimation = false;
        // Integer division picks the range: 35012 / 10000 = 3 gives d_3, which overrides any name
        // set by the first switch.
        switch (mResId / 10000)
        {
            case 02:
                mSpriteName = "d_2";
                break;
            case 03:
                mSpriteName = "d_3";
                break;
            case 04:
                mSpriteName = "d_4";
                break;
            case 05:
                mSpriteName = "d_5";
                break;
            case 06:
                mSpriteName = "d_6";
                break;
            case 07:
                mSpriteName = "d_7";
                break;
            case 9:
                mSpriteName = "d_9";
                break;
            case 10:
                mSpriteName = "d_10";
                break;
            case 70:
                mSpriteName = "d_70";
                break;
            case 71:
                mSpriteName = "d_71";
                break;
            case 72:
                mSpriteName = "d_72";
                break;
            case 73:
                mSpriteName = "d_73";
                break;
            default:
                mPlayAnimation = true;
                break;

        }

        return mSpriteName;
    }
}
