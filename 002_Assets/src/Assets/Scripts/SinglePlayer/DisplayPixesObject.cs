using UnityEngine;

/// <summary>
/// A thing on the map: its server id (mParam), kind, cell and pixel position, the layer that holds it,
/// its name label and the sprites it is drawn with. Drawing is the sprites' work; this keeps the state.
/// </summary>
public class DisplayPixesObject : MonoBehaviour
{
    public uint mParam;
    public int mObjectType;
    public int mLogicPositionX;
    public int mLogicPositionY;
    public int mPixelPositionX;
    public int mPixelPositionY;
    public bool mNeedUpdate = true;
    public bool mNeedPostRender = true;
    public bool HideObj;
    public bool mIsMainSlave;
    public bool mIsMars;
    public int mClientDoAction;

    // The colours that the buffs put on the sprites.
    public bool mGreenColor;
    public bool mBlueColor;
    public bool mRedColor;
    public bool mGrayColor;
    public bool mAlphaColor;
    public bool mPetrifaction;
    public bool mDizziness;
    public bool mMofadun;
    public bool mSetectMount;

    public UILabel mTextName;
    public bool mTextNameShow;
    public tk2dSprite Clothing_sprite;
    public tk2dSprite Weapon_sprite;
    public tk2dSprite Wing_sprite;
    public tk2dSprite Mount_sprite;
    public tk2dSprite MoFaDunEffect;

    protected DisplayLayer mOwner;

    public void set_owner(DisplayLayer owner)
    {
        mOwner = owner;
    }

    /// <summary>Puts the object on a map cell; the pixel position is the cell's corner.</summary>
    public virtual void set_position(int x, int y)
    {
        mLogicPositionX = x;
        mLogicPositionY = y;
        mPixelPositionX = x * DisplayGround.mCellWidth;
        mPixelPositionY = y * DisplayGround.mCellHeight;
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(mPixelPositionX, -mPixelPositionY, pos.z);
    }

    public virtual bool MyHitTest(int x, int y)
    {
        return x == mLogicPositionX && y == mLogicPositionY;
    }

    /// <summary>Writes the name over the object in the colour 0xRRGGBB.</summary>
    public virtual void SetName(string nameStr, int color, int iconadd = 0, int group_leader = 0, bool Vip = false)
    {
        if (mTextName == null)
        {
            return;
        }
        mTextName.text = nameStr;
        mTextName.color = RGB(color);
        mTextName.gameObject.SetActive(mTextNameShow);
    }

    public void SetName(string nameStr, int color)
    {
        SetName(nameStr, color, 0, 0, false);
    }

    /// <summary>A colour given as 0xRRGGBB.</summary>
    protected static Color RGB(int color)
    {
        return new Color(((color >> 16) & 0xFF) / 255f, ((color >> 8) & 0xFF) / 255f, (color & 0xFF) / 255f);
    }

    /// <summary>Called each update round; says whether the object is to be drawn.</summary>
    public virtual bool ObjUpdate(int sysTime)
    {
        return !HideObj && gameObject.activeSelf;
    }

    public virtual void render()
    {
    }

    /// <summary>Takes the object off its layer; _destroy also destroys it, else it is kept for reuse.</summary>
    public virtual void DestroyTheEnd(bool _destroy)
    {
        if (mOwner != null)
        {
            mOwner.remove_object(this);
            mOwner = null;
        }
        if (_destroy)
        {
            Destroy(gameObject);
        }
    }
}
