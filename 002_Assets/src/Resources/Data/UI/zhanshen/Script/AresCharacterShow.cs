/// <summary>The war god's figure: the weapon and clothing of the equipment it shows.</summary>
public class AresCharacterShow : CharacterShow
{
    public void SetWeapon(InterMsg.InterItemDef def)
    {
        Inner().weaponID = def.mResourceID;
        LoadInner(mInner);
    }

    public void SetClothing(InterMsg.InterItemDef def)
    {
        Inner().clothID = def.mResourceID;
        LoadInner(mInner);
    }

    private InnerResource Inner()
    {
        if (mInner == null)
        {
            mInner = new InnerResource();
        }
        return mInner;
    }
}
