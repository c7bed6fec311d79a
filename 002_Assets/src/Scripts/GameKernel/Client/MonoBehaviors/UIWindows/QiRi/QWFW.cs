/*
 * Shows a reward offer built by the public RecieveMessage. The part of "itemname" before '#' goes
 * into Money, and the part after it is a comma list of item names, each optionally followed by 'x'
 * and a count. Names are matched to item definitions by scanning mItemDesp2. Unmatched names are
 * requested through GetItemDesp and retried every 0.5 s by UpdataInterDef and RefreshItemDef.
 * Icons load asynchronously, and LoadDone and LoadDone2 share one Material per icon through
 * ItemMat. Clicking an item shows its tip and moves the animated SelectedEffect marker next to it.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class QWFW : MonoBehaviour
{
    public UITexture Nv;
    public UITexture BG;
    public GameObject ItemPrefab;
    public UIMsgReceive _UIMsgReceive;
    public Transform Item;
    public UILabel Money;
    public UnityEngine.Shader Item_Shader;
    public int mFromID = -1;
    private string[] mItems;
    public UISprite Sprite2;
    public UISprite Sprite4;
    public UIAtlas mAtlas;
    /// <summary>
    /// Material cache keyed by icon string, so items with the same icon share one Material built
    /// with Item_Shader for as long as this component lives.
    /// </summary>
    Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();
    private List<SevenDayItem> Items = new List<SevenDayItem>();
    public  UISprite SelectedEffect;
    int SelectedState = 1;
    int type = 0;
    /// <summary>
    /// Unscaled seconds accumulated since the marker last changed frame in Update.
    /// </summary>
    float mTime = 0;
    void Awake()
    {
        // The marker stays hidden until Item_Click first places it.
        SelectedEffect.gameObject.SetActive(false);
    }
    void Start()
    {
        Nv.mainTexture = Global.TextAssetToTexture("Women/nv_3");
        Nv.MakePixelPerfect();
        // When config.SongShen is set, the figure gets a fixed position; otherwise only x changes
        // and y keeps its scene value.
        if (config.SongShen)
        {
            Nv.transform.localPosition = new Vector3(-724, -265, 0);//调整位置 
        }
        else
        {
            Nv.transform.localPosition = new Vector3(-635, Nv.transform.localPosition.y, 0);//调整位置 
        }
        BG.mainTexture = Global.TextAssetToTexture("HuoDongKuang/huodong_kuang");
        BG.MakePixelPerfect();
    }
    void Update()
    {
        if (SelectedEffect.atlas != null)
        {
            // Dividing by timeScale undoes game-speed scaling, so the marker advances through
            // frames 0001 to 0004 every 0.2 real seconds.
            mTime += Time.deltaTime / Time.timeScale;
            if (mTime >= 0.2f)
            {
                mTime = 0f;
                SelectedState++;
                if (SelectedState > 4)
                {
                    SelectedState = 1;
                }
                SelectedEffect.spriteName = "000" + SelectedState.ToString();
            }
        }
    }

    public void RecieveMessage(object msg)
    {
        Dictionary<object, object> data = (Dictionary<object, object>)msg;

        type = (int)data["type"];
        // itemname must contain '#', because the [1] index on the next line throws otherwise.
        Money.text = ((string)data["itemname"]).Split('#')[0];
        mItems = ((string)data["itemname"]).Split('#')[1].Split(',');
        Sprite2.atlas = Sprite4.atlas = mAtlas;
        // Only types 4 and 6 change the sprites; any other type keeps the names they already had.
        switch (type)
        {
            case 4:
                Sprite2.spriteName = "shuangbeilaixi";
                Sprite2.gameObject.transform.localPosition = new Vector3(70, 5, 0);
                Sprite4.spriteName = "zuihoujihui";
                break;
            case 6:
                Sprite2.spriteName = "wuchaosuozhi";
                Sprite2.gameObject.transform.localPosition = new Vector3(26, 20, 0);
                Sprite4.spriteName = "xianliangfashou";
                break;

        }
        Sprite2.MakePixelPerfect();
        Sprite4.MakePixelPerfect();
        // Centers the row on x = 0 with a spacing of 140: three items start at -140 and sit at
        // -140, 0 and 140.
        float y = (mItems.Length - 1) * -70f;
        for (int i = 0; i < mItems.Length; i++)
        {
            GameObject gm = (GameObject)GameObject.Instantiate(ItemPrefab);
            gm.transform.parent = Item.transform;
            gm.transform.localScale = new Vector3(1f, 1f, 1f);
            gm.transform.localPosition = new Vector3(y + i * 140f, 0f, 0f);
            SevenDayItem item = gm.GetComponent<SevenDayItem>();
            item.init(gameObject, int.MaxValue);
            string id = string.Empty;
            string num = "1";
            id = mItems[i];
            if (mItems[i].Contains("x"))
            {
                id = mItems[i].Split('x')[0];
                num = mItems[i].Split('x')[1];
            }
            item.Num.text = num;

            // The scan does not stop at the first match; each definition with this name sets
            // TypeID, adds the item to Items and starts an icon load.
            bool isExist = false;
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (InterMsg.InterItemDef each in Global.mInterClient.mItemDesp2.Values)
                {
                    if (id == each.mName)
                    {
                        isExist = true;
                        item.TypeID = each.mTypeID;
                        Items.Add(item);
                        string icon = ToolsID2String.tran(each.mIconID);

                        item.OpenEffect = true;
                        item.StartLoading = true;
                        item.mEffectID = UnityEngine.Random.Range(0, 4);
                        item.EffectColor = EquipUtil.GetEffectColor(each.mQuality);
                        if (item.EffectColor.Equals(string.Empty))
                            item.OpenEffect = false;

                        string path = "data/i/" + icon + ".png";
                        LoadParam mLoadParam = new LoadParam();
                        mLoadParam.IconID = icon;
                        mLoadParam.ItemTex = item.ItemTex;
                        Global.netload.LoadData(path, LoadDone, mLoadParam);
                    }
                }
                // An unknown name is requested by name with type 0 and retried after 0.5 s. The
                // name and the item are packed into one dictionary because a coroutine started by
                // its string name takes a single argument.
                if (!isExist)
                {
                    Global.mInterClient.GetItemDesp(0, id);
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("name", id);
                    param.Add("mItem", item);
                    StartCoroutine("UpdataInterDef", param);
                }
            }
        }
        // JiaZai is hidden once all items are created, whether or not their definitions were
        // found.
        _UIMsgReceive.JiaZai.SetActive(false);
    }
    void LoadDone(object retValue, object param)
    {
        LoadParam mLoadParam = (LoadParam)param;
        // A cached Material takes priority over the newly arrived bytes, so only the first load
        // for each IconID builds a Material.
        if (ItemMat.ContainsKey(mLoadParam.IconID))
        {
            mLoadParam.ItemTex.material = ItemMat[mLoadParam.IconID];
        }
        else
        {
            byte[] texdata = (byte[])retValue;
            if (texdata != null)
            {
                Texture2D tex = Global.byte2texture(texdata);

                if (tex != null)
                {
                    Material mt = new Material(Item_Shader);
                    mt.mainTexture = tex;
                    mLoadParam.ItemTex.material = mt;
                    ItemMat[mLoadParam.IconID] = mt;
                    tex = null;
                }
                texdata = null;

            }
        }
    }

    private IEnumerator UpdataInterDef(object param)
    {
        // Waits 0.5 s before looking the name up again in mItemDesp2.
        yield return new WaitForSeconds(0.5f);
        RefreshItemDef(param);
    }

    //刷新道具名称定义Type
    private void RefreshItemDef(object tmp)
    {
        // Repeats RecieveMessage's lookup for one pending item. If the name is still unknown, it
        // requests it again and reschedules itself, so retries continue every 0.5 s until the name
        // appears.
        Dictionary<string, object> dic = (Dictionary<string, object>)tmp;
        string name = (string)dic["name"];
        SevenDayItem item = (SevenDayItem)dic["mItem"];
        bool isExist = false;
        lock (Global.mInterClient.mItemDesp2)
        {
            foreach (InterMsg.InterItemDef each in Global.mInterClient.mItemDesp2.Values)
            {
                if (name == each.mName)
                {
                    isExist = true;
                    item.TypeID = each.mTypeID;
                    Items.Add(item);
                    string icon = ToolsID2String.tran(each.mIconID);

                    item.OpenEffect = true;
                    item.StartLoading = true;
                    item.mEffectID = UnityEngine.Random.Range(0, 4);
                    item.EffectColor = EquipUtil.GetEffectColor(each.mQuality);
                    if (item.EffectColor.Equals(string.Empty))
                        item.OpenEffect = false;

                    string path = "data/i/" + icon + ".png";
                    LoadParam mLoadParam = new LoadParam();
                    mLoadParam.IconID = icon;
                    mLoadParam.ItemTex = item.ItemTex;
                    Global.netload.LoadData(path, LoadDone2, mLoadParam);
                }
            }
            if (!isExist)
            {
                Global.mInterClient.GetItemDesp(0, name);
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("name", name);
                param.Add("mItem", item);
                StartCoroutine("UpdataInterDef", param);
            }
        }
    }
    /// <summary>
    /// Same caching as LoadDone, used for items whose definition arrived late.
    /// </summary>
    void LoadDone2(object retValue, object param)
    {
        LoadParam mLoadParam = (LoadParam)param;
        if (ItemMat.ContainsKey(mLoadParam.IconID))
        {
            mLoadParam.ItemTex.material = ItemMat[mLoadParam.IconID];
        }
        else
        {
            byte[] texdata = (byte[])retValue;
            if (texdata != null)
            {
                Texture2D tex = Global.byte2texture(texdata);
                if (tex != null)
                {
                    Material mt = new Material(Item_Shader);
                    mt.mainTexture = tex;
                    mLoadParam.ItemTex.material = mt;
                    ItemMat[mLoadParam.IconID] = mt;
                    tex = null;
                }
                texdata = null;

            }
        }
    }
    /// <summary>
    /// Carries the target texture and the icon key through the loader's single param object.
    /// </summary>
    class LoadParam
    {
        public UITexture ItemTex;
        public string IconID;
    }
    void LQ()
    {
        PlaySound();
        // Claims with the type from the last message, which is 0 before any message arrives.
        Global.mInterClient.GetGift(type);
    }
    void Item_Click(GameObject obj)
    {
        SevenDayItem item = obj.GetComponent<SevenDayItem>();
        // The tip is opened with item.Pos rather than the TypeID set by the lookup.
        ItemTipPanel.Instance.Init(null, item.Pos);
        ItemTipPanel.Instance.mTargetTip = SelectedEffect.gameObject;
        SelectedEffect.gameObject.transform.parent = obj.transform.parent;
        SelectedEffect.gameObject.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
        // Places the marker in the clicked item's parent, shifted right by 48 units times the
        // item's x scale, so 48 at scale 1.
        SelectedEffect.gameObject.transform.localPosition = new Vector3(obj.transform.localPosition.x + 48f * obj.transform.localScale.x,
             obj.transform.localPosition.y, obj.transform.localPosition.z);
        SelectedEffect.gameObject.SetActive(true);
    }
    void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
