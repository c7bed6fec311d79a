/*
 * Shows one treasure result item: it resolves the item description by id, then loads a quality
 * frame and an icon image and masks each with MaskShader and MaskTex. Descriptions come from
 * Global.mInterClient.mItemDesp2 when present, and otherwise through the EquipUtil.GetDesp
 * callback SetDesp. Both paths end in Initing, which starts two loads whose tags route the results
 * in LoadDone. The loading indicator stays on until the icon, not the frame, has been applied.
 */
using System;
using UnityEngine;
using ZalvaNo;
public class Treasure_ResultItem : MonoBehaviour
{
    public UITexture ico;
    public Shader MaskShader;
    public Texture2D MaskTex;
    public UITexture Quality;
    public GameObject Loading;
    public UISprite YuanKuang;
    private InterMsg.InterItemDef itemdef;
    private int id;
    public void init(int id)
    {
        this.id = id;
        StartInit();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void StartInit()
    {
        // Each init resets the view, showing loading and clearing both textures so a reused item
        // shows no stale image.
        this.Loading.SetActive(true);
        this.gameObject.SetActive(true);
        Quality.mainTexture = null;
        ico.mainTexture = null;
        if (Global.mInterClient.mItemDesp2 == null || (!Global.mInterClient.mItemDesp2.ContainsKey(id)))
        {
            EquipUtil.GetDesp(id, SetDesp);
        }
        else
        {
            itemdef = Global.mInterClient.mItemDesp2[id];
            Initing();
        }
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    private void Initing()
    {
        // Builds two image paths: the frame comes from the quality (quality 3 gives
        // data/i/eq3.png), and the icon comes from the converted icon id.
        string url = "data/i/eq" + itemdef.mQuality + ".png";
        string str = ToolsID2String.tran(itemdef.mIconID);
        string _url = "data/i/" + str + ".png";

        Global.netload.LoadData(url, new ZalvaNo.LoadCallback(LoadDone), "eq", false);
        Global.netload.LoadData(_url, new ZalvaNo.LoadCallback(LoadDone), "ico", false);
    }
    /// <summary>
    /// 初始化完成
    /// </summary>
    private void InitFinish()
    {
        Loading.SetActive(false);
    }
    /// <summary>
    /// 图片加载完成
    /// </summary>
    /// <param name="retValue"></param>
    /// <param name="param"></param>
    void LoadDone(System.Object retValue, System.Object param)
    {
        byte[] data = (byte[])retValue;
        // Null data or a failed texture conversion leaves the matching widget unset, and for the
        // icon it also leaves the loading indicator visible.
        if (data != null)
        {
            Texture2D _tempTexture2D = Global.byte2texture(data);
            if (_tempTexture2D != null)
            {

                if (param != null)
                {
                    if (param.ToString() == "ico")
                    {
                        // Each load builds a new material with the mask texture bound to _Mask.
                        Material tempMaterial = new Material(MaskShader);
                        tempMaterial.mainTexture = _tempTexture2D as Texture;
                        tempMaterial.SetTexture("_Mask", MaskTex as Texture);
                        ico.material = tempMaterial;
                        InitFinish();
                    }
                    else if (param.ToString() == "eq")
                    {
                        Material tempMaterial = new Material(MaskShader);
                        tempMaterial.mainTexture = _tempTexture2D as Texture;
                        tempMaterial.SetTexture("_Mask", MaskTex as Texture);
                        Quality.material = tempMaterial;
                    }
                }
                _tempTexture2D = null;
            }
            data = null;
        }
    }
    /// <summary>
    /// 设置物品信息
    /// </summary>
    /// <param name="itemDef"></param>
    /// <param name="param"></param>
    private void SetDesp(InterMsg.InterItemDef itemDef, object param)
    {
        // A null description is ignored, so the loading indicator stays on.
        if (itemDef != null)
        {
            itemdef = itemDef;
            Initing();
        }
    }
    /// <summary>
    /// 设置ICO层级
    /// </summary>
    /// <param name="depth"></param>
    public void SetDepth_ICO(int depth)
    {
        ico.depth = depth;
    }
    /// <summary>
    /// 设置品质层级
    /// </summary>
    /// <param name="depth"></param>
    public void SetDepth_EQ(int depth)
    {
        Quality.depth = depth;
    }
    /// <summary>
    /// 设置原框层级
    /// </summary>
    /// <param name="depth"></param>
    public void SetDepth_Kuang(int depth)
    {
        YuanKuang.depth = depth;
    }
}
