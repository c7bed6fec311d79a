using UnityEngine;

/// <summary>The small map's picture of the current map (tinted by night).</summary>
public class MmsMap : MonoBehaviour
{
    public UITexture mTexture;

    public void SetTexture(Texture tex, Color color)
    {
        if (mTexture != null)
        {
            mTexture.mainTexture = tex;
            mTexture.color = color;
        }
    }
}
