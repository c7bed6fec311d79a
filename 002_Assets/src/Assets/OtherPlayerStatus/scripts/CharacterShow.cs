/*
 * Shows a character's figure by loading three textures from ids. LoadCharacter copies a ghost's
 * cloth, weapon, wing, gender and job ids into a fresh InnerResource, and LoadInner keeps it in
 * mInner and requests each image through Global.netload. Each image is set when its load returns.
 * A weapon or wing id of 0 clears that image instead of loading one.
 */
using UnityEngine;

/// <summary>
/// The figure of a character in the other-player and ranking views: cloth, weapon and wing images by item id.
/// </summary>
public class CharacterShow : MonoBehaviour
{
    public UITexture mCloth;
    public UITexture mWeapon;
    public UITexture mWing;
    public InnerResource mInner;

    /// <summary>The image path of an item's figure.</summary>
    public static string ConstructInnerPath(int innerid)
    {
        // For example, id 57 gives "in/57.png".
        return "in/" + innerid + ".png";
    }

    public void LoadCharacter(InterMsg.InterGhost player)
    {
        // A null ghost leaves the figure that is already shown unchanged.
        if (player == null)
        {
            return;
        }
        InnerResource inner = new InnerResource();
        inner.clothID = player.mCloth;
        inner.weaponID = player.mWeapon;
        inner.wingID = player.mWing;
        inner.genderID = player.mGhostGender;
        inner.jobID = player.mGhostJob;
        LoadInner(inner);
    }

    public void LoadInner(InnerResource inner)
    {
        mInner = inner;
        LoadTexture(mCloth, inner.ConstructClothPath());
        LoadTexture(mWeapon, inner.weaponID == 0 ? null : inner.ConstructWeaponPath());
        // The wing takes its path from the item id alone, not from gender or job.
        LoadTexture(mWing, inner.wingID == 0 ? null : ConstructInnerPath(inner.wingID));
    }

    void LoadTexture(UITexture target, string path)
    {
        if (target == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(path))
        {
            // Clears the image at once, so a piece that is now missing does not keep the last
            // figure's texture.
            target.mainTexture = null;
            return;
        }
        Global.netload.LoadResource(path, delegate(object retValue, object param)
        {
            // A result that is not a Texture2D leaves the image empty.
            target.mainTexture = retValue as Texture2D;
        }, null);
    }
}
