/*
 * Shows one equipment slot in the spirit panel in one of three states: an empty marker, a spinning
 * loader while the image loads, or the loaded equipment texture with its upgrade count. Callers
 * switch between these states with NoEquip, LoadingImage and ShowEquipImage, and pass in the item
 * and its quality through SetInterItem and SetQuality. Every frame, Update reads that stored item
 * and quality to refresh the crossed-out marker, the tags and the quality border, and it animates
 * the selection shine and the loader. A click sends the slot's equipIdentifier to the Spirit
 * component on spiritPanel.
 */
using System.Collections.Generic;


using UnityEngine;

using System.IO;



public class SpiritEquipItem : MonoBehaviour

{

    public UITexture equipImage;

    public UISprite particleSelected;

    public int equipIdentifier;

    public GameObject spiritPanel;

    public GameObject loadCircle;                                  // 转动loading

    public GameObject empty;                      /* 空 */

    /// <summary>
    /// Seconds of unscaled time since the last shine frame; it is reset each time it reaches 0.2.
    /// </summary>
    private float mTime = 0;

    private float loadingTime = 0;                                // loading转动时间

    public UITexture uiTexture;



    public UILabel upGradeCount;                  /* 物品升级次数 */

    public GameObject spriteX;                                     /*不可用状态？符号*/



    private InterMsg.InterItem it;                                 /*物品的数据*/



    //1.13　边框根据该物品品质、颜色

    public UISprite ItemEffect;

    public List<UISprite> mItemSprite = new List<UISprite>();     //ico边框集合

    /// <summary>
    /// Current shine frame, from 1 to 4; it is appended to "000" to form the sprite name.
    /// </summary>
    private int ShinePicState = 1;                                 // 发光图片切换状态1

    /// <summary>
    /// Border colour name set by SetQuality; while it is empty, StartItemEffect keeps the border
    /// hidden.
    /// </summary>
    private string EffectColor = string.Empty;




    #region Unity回调



    void Start()

    {




        ItemEffect.gameObject.SetActive(false);



        // Each non-null border sprite is pointed at the shared item atlas; null entries in the
        // list are skipped.
        foreach (UISprite sprite in mItemSprite)
        {
            if (sprite != null)
            {
                sprite.atlas = Global.ItemAtlas;
            }
        }

        UIEventListener.Get(this.gameObject).onClick = OnEquipClick;

        if (uiTexture != null)
        {
            Texture logotex = Resources.Load("CommonTex/wupingk", typeof(Texture)) as Texture;
            uiTexture.mainTexture = logotex;

        }

    }







    void Update()

    {



        if (particleSelected.gameObject.activeSelf)

        {

            // Dividing by timeScale keeps the shine speed the same when game time is slowed or
            // sped up.
            mTime += Time.deltaTime / Time.timeScale;



            // Every 0.2 s the frame advances 1, 2, 3, 4 and then wraps, e.g. state 4 becomes 5 and
            // is reset to 1, giving sprite "0001".
            if (mTime >= 0.2f)

            {

                mTime = 0;

                ShinePicState++;



                if (ShinePicState > 4)

                {

                    ShinePicState = 1;

                }



                if (particleSelected != null)
                {
                    particleSelected.spriteName = "000" + ShinePicState;
                }

            }

        }



        if (loadCircle.activeSelf)

        {

            loadingTime += Time.deltaTime;



            // The loader turns at most one -8 degree step about z per frame, once 0.01 s has
            // passed, so its speed follows the frame rate: at 60 frames a second it turns about
            // 480 degrees a second.
            if (loadingTime >= 0.01f)

            {

                loadingTime = 0;



                loadCircle.transform.Rotate(new Vector3(0f, 0f, -8f), Space.Self);

            }

        }



        // These calls run every frame against the item last given to SetInterItem, so changes to
        // that item show up without any further call.
        StartItemEffect();

        EquipUtil.SetSpriteXActive(spriteX, it);

        EquipTagAdder.AddTag(equipImage, it);

        if (equipImage != null && equipImage.material != null)
            equipImage.MakePixelPerfect();//防止外显图有偏差

    }



    /// <summary>

    /// 下载图片

    /// </summary>

    /// <param name="retValue"></param>

    /// <param name="param"></param>

    private void LoadPicDown(object retValue, object param)

    {

        // The downloaded bytes arrive as an object; if they are null, the texture is left
        // unchanged.
        byte[] vRetValue = (byte[])retValue;



        if (vRetValue != null)

        {



            Texture2D tex = Global.byte2texture(vRetValue);



            uiTexture.mainTexture = tex;



            if (uiTexture.mainTexture == null)

            {

                Global.AFDebug("File Not Found\nAssets/Resources/" + vRetValue);

            }

        }

    }



    private void OnClickTest(GameObject obj)

    {

        Debug.Log("click test");

    }



    #endregion



    #region "公共方法"



    /// <summary>

    /// 没有装备

    /// </summary>

    public void NoEquip()

    {

        // Clearing the colour makes the next Update hide the quality border.
        EffectColor = string.Empty;

        loadCircle.SetActive(false);

        equipImage.gameObject.SetActive(false);



        empty.SetActive(true);

    }



    /// <summary>

    /// 有装备，进行贴图的加载操作

    /// </summary>

    public void LoadingImage()

    {

        // 开始显示转动
        loadCircle.SetActive(true);



        // 开始加载装备

        equipImage.gameObject.SetActive(false);

        empty.SetActive(false);

    }



    /// <summary>
    /// The stored item is read each frame by Update for the crossed-out marker and the tags.
    /// </summary>
    public void SetInterItem(InterMsg.InterItem it)

    {

        this.it = it;



    }



    /// <summary>
    /// If the colour returned for this quality is empty, the border stays hidden.
    /// </summary>
    public void SetQuality(int quality)

    {

        EffectColor = EquipUtil.GetEffectColor(quality);

    }



    /// <summary>

    /// 完成加载

    /// </summary>

    public void ShowEquipImage(Material mat, Texture2D tex, int upgradecount = -1)

    {

        // Material and texture are set before the image is activated, so it never appears with
        // stale content.
        equipImage.material = mat;

        equipImage.mainTexture = tex;

        loadCircle.SetActive(false);

        equipImage.gameObject.SetActive(true);

        empty.SetActive(false);



        // Only positive counts are shown, e.g. 3 shows "+3"; 0 and the default -1 clear the label.
        if (upgradecount > 0)

        {

            upGradeCount.text = "+" + upgradecount;
        }

        else
        {

            upGradeCount.text = string.Empty;

        }



    }



    /// <summary>

    /// 打开候选框

    /// </summary>

    public void OpenParticleSelected()

    {
    }



    /// <summary>

    /// 关闭候选框

    /// </summary>

    public void CloseParticleSelected()

    {

    }

    #endregion



    #region "私有方法"



    /// <summary>

    /// 装备的点击事件

    /// </summary>

    private void OnEquipClick(GameObject obj)

    {

        // spiritPanel must carry a Spirit component; the identifier tells it which slot was
        // clicked.
        spiritPanel.GetComponent<Spirit>().OnEquipItemClick(this.equipIdentifier, this.gameObject);

    }



    /// <summary>

    /// 物品的颜色特殊效果设置

    /// </summary>

    private void StartItemEffect()

    {

        // The border is shown only when the sprite, its atlas and a colour are all present, and it
        // is activated only if it is not already active.
        if (ItemEffect != null && ItemEffect.atlas != null && EffectColor != string.Empty)

        {

            EquipUtil.AddItemEffect(ItemEffect, EffectColor);



            if (!ItemEffect.gameObject.activeSelf)

            {

                ItemEffect.gameObject.SetActive(true);

            }



            if (ItemEffect.color.a < 98f || ItemEffect.color.a > 102)

            {

                ItemEffect.color = Color.white;

            }



        }



        // Hides the border again once the atlas or the colour is gone, e.g. after NoEquip.
        if (ItemEffect.atlas == null || EffectColor == string.Empty)

        {

            if (ItemEffect != null && ItemEffect.gameObject.activeSelf)

                ItemEffect.gameObject.SetActive(false);

        }



    }



    #endregion





}
