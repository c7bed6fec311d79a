/*
 * Shows an item icon through a RewardItem and opens a frame on click, but only once a texture is
 * present. LoadDone5 is a load callback that turns raw bytes into a texture on a new material and
 * hides the loading indicator once the texture is set.
 */
using UnityEngine;
using InterMsg;
using ZalvaNo;

public class ShenLuItem : UnityEngine.MonoBehaviour
{
    private string ImageFormat = ".png";
    public RewardItem PreItem;
    public int itemId;
    public UITexture itemTexture;
    public GameObject frame;
    public string iconHead;
    public GameObject loading;
    string str;

    public Shader Item_Shader;

    public UISprite ItemEffect;
    bool OpenEffect = false;
    private string EffectColor = string.Empty;
    int quality;

    void Awake()
    {
        loading.SetActive(false);
    }

    public void Init(int i)
    {
        itemId = i;
        SetIcon();
    }

    public void OnClick()
    {
        // A click before any texture is set is ignored.
        if (itemTexture.mainTexture == null)
        {
            return;
        }
        
        frame.SetActive(true);
    }

    public void SetIcon()
    {
        PreItem.AutoSetData(itemId);
    }


    private void StartItemEffect()
    {
        UnityEngine.Debug.LogError("该功能已经屏蔽");
    }

    void LoadDone5(object retValue, object param)
    {
        // The callback's result is expected to be a byte array; null ends the callback without
        // changes.
        byte[] bytes = (byte[])retValue;

        if (bytes == null)
        {
            return;
        }

        Texture2D texture = Global.byte2texture(bytes);
        if (texture != null)
        {
            Material material = new Material(Item_Shader);
            material.mainTexture = texture;
            itemTexture.material = material;
            itemTexture.MakePixelPerfect();
        }

        // The loading indicator is hidden only when a texture actually ended up on the widget.
        if (itemTexture.mainTexture != null)
        {
            loading.SetActive(false);
        }
    }
}
