/*
 * Fills a reward panel from the GS2U_MSG_VOUCHER message while the component is enabled. The
 * message's "itemname" string is split on '#' into a cost, a value, a sprite name and an optional
 * comma list of reward tokens, and one item widget is spawned per token and matched by name
 * against the shared item definition table. Matched items start an icon download whose callback
 * builds one material per icon id and caches it in ItemMat. Unmatched names are requested from the
 * client and retried every half second through UpdataInterDef and RefreshItemDef. Update animates
 * the selection highlight, which Item_Click moves onto the clicked item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
public class ZGBQ : MonoBehaviour
{		

	public UITexture Nv;
	public UITexture BG;
	public UnityEngine.GameObject ItemPrefab;
	public UnityEngine.Transform Item;
	public UILabel Coast;
	public UILabel Value;
	public Shader Item_Shader;

	public UISprite SelectedEffect;
	public UISprite HuaFei;
	public UISprite JiaZhi;
	public UISprite WuPin;
	public UIMsgReceive _UIMsgReceive;
	private int type;
	/// <summary>
	/// Materials keyed by icon id and shared by every item that uses that icon; ClearDate empties
	/// it on each new message.
	/// </summary>
	private Dictionary<string,Material> ItemMat = new Dictionary<string,Material>();
	public int mFromID = -1;
	
	private List<SevenDayItem> Items = new List<SevenDayItem>();

    #region 选择框的旋转状态

    /// <summary>
    /// Seconds since the last highlight frame change; SelectedState holds the current frame, 1 to
    /// 4.
    /// </summary>
    private float mTime = 0f;
    private int SelectedState = 1;
    #endregion

    #region Unity 周期函数[OnEnable,OnDisable,Start,Update]
    void OnEnable()
    {
        MsgDispatch.AddListener((uint)GS2U_MsgID.GS2U_MSG_VOUCHER, RecieveMessage);
    }


    void OnDisable()
    {
        MsgDispatch.RemoveListener((uint)GS2U_MsgID.GS2U_MSG_VOUCHER, RecieveMessage);
    }

    void Start()
    {
        Nv.mainTexture = Global.TextAssetToTexture("Women/nv_1");
        Nv.MakePixelPerfect();
        if (config.SongShen)
            Nv.transform.localPosition = new Vector3(-521f, -336f, 0);
        BG.mainTexture = Global.TextAssetToTexture("HuoDongKuang/huodong_kuang");
        BG.MakePixelPerfect();
        SelectedEffect.gameObject.SetActive(false);
    }

    void Update()
    {
        if (SelectedEffect.atlas != null)   //避免某些情况下,游戏图集被清理
        {
            // Dividing by timeScale keeps the frame rate in real time: at timeScale 0.5 and
            // deltaTime 0.01, 0.02 is added. Every 0.2 s the frame steps 1, 2, 3, 4 and then back
            // to 1, giving sprite names 0001 to 0004.
            mTime += Time.deltaTime / Time.timeScale;
            if (mTime >= 0.2f)
            {
                mTime = 0f;
                SelectedState++;
                if (SelectedState > 4)
                    SelectedState = 1;
                SelectedEffect.spriteName = "000" + SelectedState.ToString();
            }
        }
    }

    #endregion

    private void ClearDate()
    {

        ItemMat.Clear();
        Items.Clear();
        // Children named Selected are kept, so an object of that name under Item survives each
        // rebuild.
        foreach (UnityEngine.Transform child in Item.transform)
        {
            if (child.name != "Selected")
                Destroy(child.gameObject);
        }
    }

    private void RecieveMessage(System.Object msg)
    {
        ClearDate();
        Dictionary<object, object> data = (Dictionary<object, object>)msg;
        // Fewer than three '#' fields leaves the panel cleared and returns before type or any
        // label changes.
        if (((string)data["itemname"]).Split('#').Length < 3)
            return;
        type = (int)data["type"];
        Coast.text = ((string)data["itemname"]).Split('#')[0];
        // Places the HuaFei sprite at the cost label's x minus its width minus 4; for example, x
        // 100 and width 60 put it at 36.
        HuaFei.transform.localPosition = new Vector3(Coast.transform.localPosition.x - Coast.localSize.x - 4, 20f, 0);
        Value.text = ((string)data["itemname"]).Split('#')[1];
        JiaZhi.transform.localPosition = new Vector3(Value.transform.localPosition.x - Value.localSize.x - 4, -93f, 0);
        WuPin.spriteName = ((string)data["itemname"]).Split('#')[2];
        WuPin.MakePixelPerfect();
        var items = ((string)data["itemname"]).Split('#').Length > 3 ? ((string)data["itemname"]).Split('#')[3].Split(',') : new string[0];
        // Centres the row with a 140-unit step: three items give start -140 and positions -140, 0
        // and 140.
        float start = (items.Length - 1) * -70f;
        for (int i = 0; i < items.Length; i++)
        {
            GameObject _item = (GameObject)Instantiate(ItemPrefab);
            _item.transform.parent = Item.transform;
            _item.transform.localScale = Vector3.one;
            _item.transform.localPosition = new Vector3(start + i * 140, 0f, 0f);
            SevenDayItem _itemScript = _item.GetComponent<SevenDayItem>();
            _itemScript.init(this.gameObject, int.MaxValue);
            string itemName = string.Empty;
            string itemCount = "1";
            itemName = items[i];
            // A token such as Gemx5 gives name Gem and count 5; a token with no x is used whole,
            // with count 1.
            if (items[i].Contains("x"))
            {
                itemName = items[i].Split('x')[0];
                itemCount = items[i].Split('x')[1];
            }
            _itemScript.Num.text = itemCount;
            bool hasResearch = false;
            lock (Global.mInterClient.mItemDesp2)
            {
                // Linear scan of the definition table by name while its lock is held; each
                // matching definition registers the item and starts an icon load.
                foreach (InterMsg.InterItemDef itemDef in Global.mInterClient.mItemDesp2.Values)
                {
                    if (itemName == itemDef.mName)
                    {
                        hasResearch = true;
                        _itemScript.TypeID = itemDef.mTypeID;
                        Items.Add(_itemScript);
                        string texName = ToolsID2String.tran(itemDef.mIconID);
                        _itemScript.OpenEffect = true;
                        _itemScript.StartLoading = true;
                        // Random.Range with int arguments excludes the upper bound, so the effect
                        // id is 0 to 3.
                        _itemScript.mEffectID = UnityEngine.Random.Range(0, 4);
                        _itemScript.EffectColor = EquipUtil.GetEffectColor(itemDef.mQuality);

                        if (_itemScript.EffectColor.Equals(string.Empty))
                            _itemScript.OpenEffect = false;

                        string fileName = "data/i/" + texName + ".png";
                        LoadParam param = new LoadParam();
                        param.IconID = texName;
                        param.ItemTex = _itemScript.ItemTex;
                        Global.netload.LoadData(fileName, new LoadCallback(this.LoadDone), param, false);

                    }

                }
                // With no definition yet, the client is asked for it by name, and the name and
                // widget are passed in a dictionary to UpdataInterDef for a retry after half a
                // second.
                if (!hasResearch)
                {
                    Global.mInterClient.GetItemDesp(0, itemName);
                    Dictionary<string, object> temp = new Dictionary<string, object>();
                    temp.Add("name", itemName);
                    temp.Add("mItem", _itemScript);
                    StartCoroutine("UpdataInterDef", temp);
                }
            }
        }
        // Hides the loading indicator once all widgets are created; icon loads may still be
        // pending.
        _UIMsgReceive.JiaZai.SetActive(false);

    }


    private void LoadDone(System.Object retValue, System.Object param)
    {


        LoadParam data = (LoadParam)param;


        // Icons shared by several items are decoded once, and later callbacks for the same id
        // reuse the cached material. If the bytes are null or fail to decode, nothing is cached
        // and the widget keeps its current material.
        if (ItemMat.ContainsKey(data.IconID))
        {
            data.ItemTex.material = ItemMat[data.IconID];
        }
        else
        {

            byte[] tex = (byte[])retValue;
            if (tex != null)
            {
                Texture2D newTexture = Global.byte2texture(tex);
                if (null != newTexture)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = newTexture;
                    data.ItemTex.material = mat;
                    ItemMat[data.IconID] = mat;

                    newTexture = null;
                }
                tex = null;
            }
        }
    }


    /// <summary>
    /// Waits half a second, then RefreshItemDef looks the name up again. RefreshItemDef starts this
    /// coroutine again while the name is still missing, so retries repeat until the definition
    /// appears.
    /// </summary>
    private IEnumerator UpdataInterDef(System.Object param)
    {
        yield return new WaitForSeconds(0.5f);
        RefreshItemDef(param);



    }

    /// <summary> 
    ///刷新界面显示
    /// </summary> 
    private void RefreshItemDef(System.Object tmp)
    {
        // Unpacks the name and widget packed by RecieveMessage or an earlier retry, then repeats
        // the same name lookup, using LoadDone2 for the icon.
        Dictionary<string, object> param = (Dictionary<string, object>)tmp;
        string temp1 = (string)param["name"];
        SevenDayItem temp2 = (SevenDayItem)param["mItem"];
        bool hasResearch = false;
        lock (Global.mInterClient.mItemDesp2)
        {
            foreach (InterMsg.InterItemDef itemDef in Global.mInterClient.mItemDesp2.Values)
            {
                if (temp1 == itemDef.mName)
                {
                    hasResearch = true;
                    temp2.TypeID = itemDef.mTypeID;
                    Items.Add(temp2);
                    string texName = ToolsID2String.tran(itemDef.mIconID);
                    temp2.OpenEffect = true;
                    temp2.StartLoading = true;
                    temp2.mEffectID = UnityEngine.Random.Range(0, 4);
                    temp2.EffectColor = EquipUtil.GetEffectColor(itemDef.mQuality);

                    if (temp2.EffectColor.Equals(string.Empty))
                        temp2.OpenEffect = false;

                    string fileName = "data/i/" + texName + ".png";
                    LoadParam param2 = new LoadParam();
                    param2.IconID = texName;
                    param2.ItemTex = temp2.ItemTex;
                    Global.netload.LoadData(fileName, new LoadCallback(this.LoadDone2), param2, false);

                }

            }
            if (!hasResearch)
            {
                Global.mInterClient.GetItemDesp(0, temp1);
                Dictionary<string, object> temp = new Dictionary<string, object>();
                temp.Add("name", temp1);
                temp.Add("mItem", temp2);
                StartCoroutine("UpdataInterDef", temp);
            }
        }

    }

    /// <summary>
    /// Same steps as LoadDone, sharing the ItemMat cache, for items whose definitions arrived after
    /// a retry.
    /// </summary>
    private void LoadDone2(System.Object retValue, System.Object param)
    {


        LoadParam data = (LoadParam)param;


        if (ItemMat.ContainsKey(data.IconID))
        {
            data.ItemTex.material = ItemMat[data.IconID];
        }
        else
        {

            byte[] tex = (byte[])retValue;
            if (tex != null)
            {
                Texture2D newTexture = Global.byte2texture(tex);
                if (null != newTexture)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = newTexture;
                    data.ItemTex.material = mat;
                    ItemMat[data.IconID] = mat;

                    newTexture = null;
                }
                tex = null;
            }
        }
    }

    /// <summary>
    /// Requests the gift for the type taken from the last voucher message; before any message
    /// arrives, type is 0.
    /// </summary>
    private void LQ()
    {
        PlaySound();
        Global.mInterClient.GetGift(type);
    }


    /// <summary>
    /// Carries the icon id and target texture to the load callback so it can cache and assign the
    /// material.
    /// </summary>
    private class LoadParam
    {
        public string IconID;
        public UITexture ItemTex;
    }

    void Item_Click(GameObject obj)
    {

        SevenDayItem _itemScript = obj.GetComponent<SevenDayItem>();

        ItemTipPanel.Instance.Init(null, _itemScript.Pos);
        ItemTipPanel.Instance.mTargetTip = SelectedEffect.gameObject;
        SelectedEffect.gameObject.transform.parent = obj.transform.parent;
        SelectedEffect.gameObject.transform.localScale = new Vector3(obj.transform.localScale.x,
            obj.transform.localScale.y, obj.transform.localScale.z);
        // Parents the highlight beside the item and offsets it 48 units right, scaled by the item;
        // an item at x 140 with scale 1 puts it at 188.
        SelectedEffect.gameObject.transform.localPosition = new Vector3(obj.transform.localPosition.x + 48 * obj.transform.localScale.x,
            obj.transform.localPosition.y, obj.transform.localPosition.z);
        SelectedEffect.gameObject.SetActive(true);
    }

    void PlaySound()
    {
        Global.OpenCloseSound();

    }


}
