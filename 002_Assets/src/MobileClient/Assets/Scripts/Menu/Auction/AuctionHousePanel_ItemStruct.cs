/*
 * Drives one recycled row of the auction house purchase list. Init binds a listing and its data
 * index, then defers the actual fill to the end of the frame through the init coroutine. StartInit
 * looks the item up by market ID, fills count, price and remaining-time text, and sets the name
 * once the item definition is known, either from the client cache or through an asynchronous fetch
 * that ends in SetDesp. If any step throws, the row falls back to its loading look and retries
 * after half a second. Button presses are forwarded to the owner through CallBack.
 */
#region Using

using System;
using System.Collections;
using ZalvaNo;
using UnityEngine;

#endregion Using

//------------------------------------------------------------------------------

/// <summary>
/// 拍卖所-购买界面item结构
/// </summary>
public class AuctionHousePanel_ItemStruct : MonoBehaviour
{
    #region Static Private Fields

    /// <summary>
    /// 预置创建标识
    /// </summary>
    private const int systype = 2;
    #endregion Static Private Fields

    #region Fields

    /// <summary>
    /// 点击回调
    /// </summary>
    public Action<MarketMsg.sMarketInfo, GameObject> CallBack;
    /// <summary>
    /// 装备显示的点
    /// </summary>
    public Transform equipsprpartent;
    /// <summary>
    /// 装备显示的预置
    /// </summary>
    public GameObject equipsprprfab;
    /// <summary>
    /// 预置创建的装备脚本
    /// </summary>
    private EquipSpr equipspr;

    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool ISEquipSprinit = false;
    /// <summary>
    /// 显示的名称
    /// </summary>
    public UILabel namelabel;
    /// <summary>
    /// 显示的个数
    /// </summary>
    public UILabel numlabel;
    /// <summary>
    /// 显示的价格图标
    /// </summary>
    public UISprite pricekind;
    /// <summary>
    /// 显示的价格
    /// </summary>
    public UILabel pricenumlabel;
    /// <summary>
    /// 显示的保存时间
    /// </summary>
    public UILabel timehavelabel;
    /// <summary>
    /// 选中标记
    /// </summary>
    public GameObject SelectMark;
    /// <summary>
    /// 当前显示的对象数据
    /// </summary>
    private MarketMsg.sMarketInfo Datetemp = null;
    /// <summary>
    /// 临时物品数据
    /// </summary>
    private InterMsg.InterItem it;
    /// <summary>
    /// 预置物品描述
    /// </summary>
    public InterMsg.InterItemDef itemdef;

    /// <summary>
    /// 当前数据索引
    /// </summary>
    public int Curindex = 0;

    #endregion Fields

    #region Public Methods

  

    /// <summary>
    /// 预置装备显示创建
    /// </summary>
    public void EquipSprInit()
    {
        // The flag ensures the display prefab is created at most once per row, so the list builder
        // and Init can both call this without stacking duplicate clones under the anchor.
        if (ISEquipSprinit == true)
        {
            return;
        }
        ISEquipSprinit = true;
        // The clone is parented under the anchor and reset to origin and unit scale so it takes
        // the anchor's layout; its EquipSpr is kept for StartInit and WaitInit.
        GameObject Clone = Instantiate(equipsprprfab) as GameObject;
        Clone.transform.SetParent(equipsprpartent);
        Clone.transform.localPosition = Vector3.zero;
        Clone.transform.localScale = Vector3.one;
        equipspr = Clone.GetComponent<EquipSpr>();
    }

    /// <summary>
    /// 初始化显示
    /// </summary>
    /// <param name="Datetemp"></param>
    /// <param name="Curindex">数据索引</param>
    public void Init(MarketMsg.sMarketInfo Datetemp, int Curindex)
    {
        EquipSprInit();
        this.gameObject.SetActive(true);
        // The index is stored even when the listing is unchanged, because rows are recycled and
        // the same listing can appear at another scroll position; the owner reads this index on
        // click.
        this.Curindex = Curindex;
        // If this is the same listing object already shown, the labels are current and the
        // deferred fill is skipped.
        if (this.Datetemp == Datetemp)
        {
            return;
        }

        this.Datetemp = Datetemp;
        StopCoroutine(init());
        StartCoroutine(init());
    }

    /// <summary>
    /// 控制协程
    /// </summary>
    /// <returns></returns>
    IEnumerator init()
    {
        yield return new WaitForEndOfFrame();
        StartInit();

    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    public void WaitInit()
    {
        // Blanks every text, hides the price icon and, once the equipment display exists, switches
        // it to its loading look; used for fresh rows and by the retry path in StartInit.
        namelabel.text = string.Empty;
        numlabel.text = string.Empty;
        pricenumlabel.text = string.Empty;
        timehavelabel.text = string.Empty;
        pricekind.gameObject.SetActive(false);
        if (equipspr != null)
        {
            equipspr.SetLoadingShow(true);
        }


    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    private void StartInit()
    {
        try
        {
            // The market ID is parsed as a long and used as the key into the main character's
            // auction item table; a non-numeric ID or a key not yet present throws and sends
            // control to the catch below.
            it = Global.mInterClient.mMainCharacter.mItemsTypeDic_AuctionHouse[long.Parse(Datetemp.strMarketID)];
            equipspr.EquipSprInit(it, false, true);
            pricenumlabel.text = Datetemp.nPrice + "";
            numlabel.text = Datetemp.nCount + "";
            if (Datetemp.nRemainTime <= 0)
            {
                timehavelabel.text = "已过期";
            }
            else
            {
                // Remaining seconds are shown in the largest whole unit: 7200 gives h=2 and shows
                // hours; 3700 gives h=1, m=1 and still shows 1 hour; 150 gives h=0, m=2 and shows
                // 2 minutes; under 60 gives m=0 and is shown as 1 minute.
                int h = Datetemp.nRemainTime / 3600;
                int m = Datetemp.nRemainTime / 60 - h * 60;
                if (h > 0)
                {
                    timehavelabel.text = h + "小时";
                }
                else if (m > 0)
                {
                    timehavelabel.text = m + "分钟";
                }
                else
                {
                    timehavelabel.text = "1分钟";
                }
            }

            pricekind.gameObject.SetActive(true);

            // The name needs the definition for its quality colour: a cached definition is used at
            // once, otherwise EquipUtil.GetDesp fetches it and SetDesp fills the name later.
            if (Global.mInterClient.mItemDesp2 == null || !Global.mInterClient.mItemDesp2.ContainsKey(Datetemp.nItemID))
            {
                EquipUtil.GetDesp(Datetemp.nItemID, SetDesp, null);
            }
            else
            {
                itemdef = Global.mInterClient.mItemDesp2[Datetemp.nItemID];
                Initing();
            }
        }
        catch
        {
            // Any failure above resets the row to loading and retries the whole fill after half a
            // second, repeating until it succeeds.
            WaitInit();
            Invoke("StartInit", 0.5f);
        }
    }
    private void Initing()
    {
        namelabel.text = (Global.GetNameColor(itemdef.mQuality) + Datetemp.strItemName);
    }

    private void SetDesp(InterMsg.InterItemDef itemDef, object param)
    {
        // A null definition leaves the name label as it was.
        if (itemDef != null)
        {
            this.itemdef = itemDef;
            Initing();
        }
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    public void Btn_Buy()
    {
        // Both this and Btn_ShopRemove pass the current listing and this row's GameObject to the
        // same callback, so the owner decides what the press means.
        if (CallBack != null)
        {
            CallBack(Datetemp, this.gameObject);
        }
    }

    /// <summary>
    /// 删除按钮
    /// </summary>
    public void Btn_ShopRemove()
    {
        if (CallBack != null)
        {
            CallBack(Datetemp, this.gameObject);
        }

    }

    public void Test(string str)
    {
        namelabel.text = str;
    }

    #endregion Public Methods

}
