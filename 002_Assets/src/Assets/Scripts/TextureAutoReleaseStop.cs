/*
 * Assigns textures once in Awake. A UITexture with no texture gets one from texturepath. Otherwise
 * mRenderer gets the Resources material at texturepath, with its main texture from texturepath1.
 * Either mRenderer or a UITexture must be present.
 */
using UnityEngine;

public class TextureAutoReleaseStop : MonoBehaviour
{


    [SerializeField]
    public Renderer mRenderer;

    public string texturepath;

    public string texturepath1;

    void Awake()
    {
        if (mRenderer == null)
        {
            UITexture tTexture =GetComponent<UITexture>();
            if (tTexture != null)
            {
                if (tTexture.mainTexture == null)
                {
                    tTexture.mainTexture = Global.TextAssetToTexture(texturepath);
                }
                tTexture = null;
                return;
            }
        }
        mRenderer.material = Resources.Load<Material>(texturepath);
        mRenderer.material.mainTexture = Global.TextAssetToTexture(texturepath1);
        mRenderer = null;
    }
}
