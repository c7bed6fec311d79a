/*
 * Shows one cell of the gem picker. Setting GemTypeID reads the item definition, colours the name
 * label by quality, strips the gem word from the name, and starts an asynchronous icon load.
 * LoadDone wraps the loaded bytes in a material on the texture. A loading spinner turns until that
 * material exists: Update hides it and refreshes the quality effect each frame. A click passes the
 * type id to the owning GemsPopup.
 */
using UnityEngine;
using System.Linq;
using System;
using DG.Tweening;

public class GemToBeSeclect : MonoBehaviour
{
    /// <summary>
    /// Shared by all cells; the first Start that finds it null fetches it.
    /// </summary>
    public static UIMsgReceive _UIreceiver;

    public GemsPopup GemsPanel;

    private int gemTypeID = 0;

    public UITexture texture;
    public UISprite Loading;
    public UISprite Effect;
    public UILabel mname;
    public Shader shader;

    string EffectColor = string.Empty;

    public int GemTypeID
    {
        get { return gemTypeID; }
        set
        {
            // Definition, colour and icon are reloaded only when the id changes, but the spinner
            // check below runs on every set.
            if (gemTypeID != value)
            {
                gemTypeID = value;

                // The value must be a key of mItemDesp2, or the indexer throws.
                var itemdef = Global.mInterClient.mItemDesp2[value];
                Effect.gameObject.SetActive(true);
                EffectColor = EquipUtil.GetEffectColor(itemdef.mQuality);
                // Qualities 1 to 5 each get their own colour; any other quality shows white.
                switch (itemdef.mQuality)
                {
                    case 1:
                        mname.color = new Color(0 / 255.0f, 177 / 255.0f, 255 / 255.0f);
                        break;
                    case 2:
                        mname.color = new Color(241 / 255f, 0 / 255f, 255 / 255f);
                        break;
                    case 3:

                        mname.color = new Color(255 / 255.0f, 250 / 255.0f, 0 / 255f);
                        break;
                    case 4:

                        mname.color = new Color(255 / 255.0f, 132 / 255.0f, 0 / 255.0f);
                        break;
                    case 5:

                        mname.color = Color.red;
                        break;
                    default:
                        mname.color = Color.white;
                        break;
                }

                mname.text = itemdef.mName.Replace("宝石", string.Empty);
                string iconPath = ToolsID2String.tran(Global.mInterClient.mItemDesp2[value].mIconID);
                 string s = "data/i/" + iconPath + ".png";
                
                    // LoadDone is called with the loaded bytes when the load finishes.
                    Global.netload.LoadData(s, LoadDone);
            }

            if (texture.material == null)
            {
                Loading.gameObject.SetActive(true);
                // The tween lasts 100000 seconds and turns to 800 × 100000 degrees, so the spinner
                // turns 800 degrees per second.
                TweenRotation twr = UITweener.Begin<TweenRotation>(Loading.gameObject, 100000f);
                twr.from = Vector3.zero;
                float s = 800;
                twr.to = new Vector3(0, 0, 100000 * s);
            }
            else
            {
                Loading.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Null bytes or a failed decode leave the material unset, so the spinner keeps turning.
    /// </summary>
    void LoadDone(System.Object retValue, System.Object param)
    {
        byte[] binary = (byte[])retValue;
        if (binary != null)
        {
            Texture2D textureD = Global.byte2texture(binary);
            if (textureD != null)
            {
                Material mat = new Material(shader);
                mat.mainTexture = textureD;
                texture.material = mat;
                textureD = null;
                mat = null;
            }

            binary = null;

        }

    }

    int num = 0;

    public int Num
    {
        get { return num; }
        set
        {
            num = value;
            NumLabel.text = Convert.ToString(num);
        }
    }

    public UILabel NumLabel;

    void Start()
    {

        if (_UIreceiver == null)
        {
            _UIreceiver = Global.mUIReceive.GetComponent<UIMsgReceive>();
        }
    }

    /// <summary>
    /// The type is set before the count, so the definition and icon load start before the label is
    /// filled.
    /// </summary>
    public void Init(int HoleIndex, int GemTypeID, int num)
    {
        this.GemTypeID = GemTypeID;
        Num = num;
    }


    void Update()
    {
        if (texture.material != null)
        {
            Loading.gameObject.SetActive(false);
        }
        StartItemEffect();

    }
    public void BeClick()
    {
        GemsPanel.SelectGem(GemTypeID);
    }

    void StartItemEffect()
    {
        // The effect is shown only when it has an atlas and a colour from the item's quality.
        if (Effect != null && Effect.atlas != null && EffectColor != string.Empty)
        {
            if (!Effect.gameObject.activeSelf)
            {
                Effect.gameObject.SetActive(true);
            }
            EquipUtil.AddItemEffect(Effect, EffectColor);
            if (Effect.color.a <98||Effect.color.a>102)
            {
                Effect.color = Color.white;
            }
        }
        // Hidden again while either the atlas or the colour is missing.
        if (Effect.atlas==null||EffectColor == string.Empty)
        { 
            if (Effect != null && Effect.gameObject.activeSelf)
            {
                Effect.gameObject.SetActive(false);
            }
        }
    }
}
