/*
 * Shows one medal entry in the preview list. SetMedalIcon(typeID, level) writes the level label
 * and asks EquipUtil for the item definition. SetDesp then builds the icon path, sets the quality
 * background and name, and starts a network load. LoadDone replaces the loading spinner with the
 * texture. mIconUrl remembers the last path, so asking for the same path again changes nothing.
 */
using UnityEngine;
using InterMsg;

public class MedalIcon : MonoBehaviour {

    public  UITexture mIcon;
    public  UISprite mQualityBG;
    public  GameObject mLoading;
    public  Shader mItemShader;

    public  UILabel medalName;      //勋章名称
    public  UILabel medalLevel;     //勋章阶数
       

    /// <summary>
    /// Empty until SetDesp runs; ShowMedalTips does nothing while it is empty.
    /// </summary>
    string mName = string.Empty;

    private string mIconUrl     = string.Empty;
    private float mLoadingTime = 0;

    private string EffectColor  = string.Empty;



    public void Init()
    {
        mIcon.gameObject.SetActive(false);
        mLoading.SetActive(true);
    }

    void Update()
    {
    }
    /// <summary>
    /// 初始化勋章图标和勋章名称
    /// </summary>
    /// <param name="typeID"></param>
    /// <param name="level"></param>
    public void SetMedalIcon(int typeID,int level)
    {
        EquipUtil.GetDesp(typeID, SetDesp, null);

        // Levels 1 to 15 map to the label text. Example: level 3 gives "三阶". Levels of 16 or more
        // leave the label unchanged.
        string[] Level = new string[15] { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五" };
        if (level < 16)
        {
            medalLevel.text = Level[level - 1] + "阶";
        }
    }

    void SetDesp(InterMsg.InterItemDef interItemDef, System.Object param)
    {
        // The icon path is data/i/ followed by the converted icon id and .png.
        string url = "data/i/" + interItemDef.mIconID.tran() + ".png";
        SetMedalIcon(url, interItemDef.mQuality);
        SetMedalViewLable(interItemDef.mName);
    }


    /// <summary>
    /// 初始化勋章图标和品质背景图 设置内号文本
    /// </summary>
    /// <param name="url"></param>
    /// <param name="quality"></param>
    public void SetMedalIcon(string url, int quality)
    {
        // An unchanged path returns early, so the existing icon and spinner state are kept.
        if (url == mIconUrl)
            return;

        mLoading.SetActive(true);

        mIconUrl = url;

        //装备道具图片的纹理材质设置
        ClearIcon();
        
        EffectColor      = EquipUtil.GetEffectColor(quality);
        mQualityBG.spriteName = EquipUtil.GetEffectColorName(quality);
        SetMedalTexture(mIconUrl);
    }
    /// <summary>
    /// 设置勋章名称文字
    /// </summary>
    /// <param name="name"></param>
    public void SetMedalViewLable(string name)
    {
        //保存勋章名字
        mName               = name;
        medalName.text      = name;
    }

    public void ClearIcon()
    {
        mIcon.mainTexture = null;
        mIcon.material    = null;
        EffectColor        = string.Empty; 
        EquipUtil.AddItemEffect(mQualityBG, EffectColor);
    }


    void SetMedalTexture(string url)
    {
        // Loads only the path most recently stored in mIconUrl.
        if (url == mIconUrl)
            Global.netload.LoadData(url, LoadDone);          
    }

    void LoadDone(object retValue, object param)
    {
        byte[] datas = (byte[])retValue;
        // Missing data or a failed decode leaves the spinner on and the icon hidden.
        if (null == datas)
        {
            return;
        }
        Texture2D texture = Global.byte2texture(datas);
        if (null == texture)
        {
            return;
        }

        mIcon.mainTexture = texture;
        mIcon.gameObject.SetActive(true);
        mLoading.SetActive(false);
    }
    /// <summary>
    /// 点击用于弹出显示 道具tips
    /// </summary>
    public void ShowMedalTips()
    {
        //点击这里将传入  名字 就可以显示tips
        if(mName != string.Empty)
        {
            // The tip is looked up by the stored medal name alone.
            ItemTipPanel.Instance.Init(null, -1, mName, true, true, -1, false);
        }
    }

}
