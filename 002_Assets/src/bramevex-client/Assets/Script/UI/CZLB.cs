/*
 * Fills a reward panel from one delimited string. The part before '#' gives a claim state and a
 * raw amount, and the part after lists reward items as id x count. Each item is created from a
 * prefab: if its description is already in the shared item table, its icon loads at once;
 * otherwise the description is requested and RefreshItemDef rechecks every half second until it
 * appears. Loaded icons become materials cached by icon id in ItemMat, so repeated icons share one
 * material. Update animates the selection highlight that Item_Click places.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CZLB : MonoBehaviour
{
    public UILabel TopTip1;
    public UILabel Need;
    public UILabel TopTip2;
    public Transform Item;
    public GameObject ItemPrefab;

	public GameObject YLQ;

    public Shader Item_Shader;

    public UISprite LQButton;
    public UISprite SelectedEffect;

    public UIMsgReceive _UIMsgReceive;

    private List<SevenDayItem> Items = new List<SevenDayItem>();
    private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();

    public string BTMsg = string.Empty;

    /// <summary>
    /// Divisor for the displayed amount; it must be nonzero before SetDate runs, since integer
    /// division by zero throws.
    /// </summary>
    public int DuiHuanLv = 0;

    /// <summary>
    /// Cycles from 1 to 4 and names the highlight frame "0001" to "0004".
    /// </summary>
    private int SelectedState = 1;

    private float mTime = 0;

    void Awake()
    {
        SelectedEffect.gameObject.SetActive(false);
    }

    void Update()
    {

        // Runs only once the highlight has an atlas; the time is divided by timeScale so the 0.2 s
        // step follows real time.
        if (SelectedEffect.atlas != null) 
        {
            mTime += Time.deltaTime / Time.timeScale;
            if (mTime >= 0.2f)
            {
                mTime = 0;
                SelectedState += 1;
                if (SelectedState > 4)
                {
                    SelectedState = 1;
                }
                SelectedEffect.spriteName = "000" + SelectedState.ToString();
            }
        }
    }

    public void SetDate(string msg)
    {
		// State flag "O" shows the YLQ marker and leaves the claim button hidden; "E" shows the
		// button with sprite lingqu_a, and any other flag shows it with lingqu_b.
		if (msg.Split( '#' )[0].Split( '_' )[0] == "O") {
			YLQ.SetActive (true);
		} else {
		    if (msg.Split( '#' )[0].Split( '_' )[0] == "E") {
				LQButton.spriteName = "lingqu_a";
			} else {
				LQButton.spriteName = "lingqu_b";
			}
            LQButton.gameObject.SetActive(true);
		}

        int v = -1;
        // TryParse writes 0 on failure, so an unparsable amount shows 0. For example, amount 6000
        // with DuiHuanLv 10 shows 600, using integer division.
        int.TryParse(msg.Split('#')[0].Split('_')[1], out v);
        TopTip1.text = "[b59a52]累计充值满[-]";
        Need.bitmapFont = Global.RankFont;
        Need.text = (v / DuiHuanLv).ToString();
        TopTip2.text = "[b59a52]元即可领取:[-]";
        // Places the second label 4 units past the right edge of the amount label, at a fixed
        // height of 165.
        TopTip2.transform.localPosition = new Vector3(Need.transform.localPosition.x + Need.localSize.x + 4, 165, 0);

        // Entries look like "<id>x<count>"; an empty entry, such as one after a trailing '_',
        // stops the loop.
        string[] items = msg.Split('#')[1].Split('_');
        for (int i = 0; i < items.Length; i++)
        {
            if (string.IsNullOrEmpty(items[i]))
            {
                break;
            }
            GameObject iprefab = Instantiate(ItemPrefab);
            iprefab.transform.parent = Item.transform;
            iprefab.transform.localScale = Vector3.one;
            // Items are laid out 125 units apart along x, so entry 2 sits at x = 250.
            iprefab.transform.localPosition = new Vector3(125 * i, 0, 0);
            SevenDayItem item = iprefab.GetComponent<SevenDayItem>();
            item.init(gameObject, int.MaxValue);
            item.Num.text = items[i].Split('x')[1];

            bool has = false;
            // The shared item table is read under a lock on itself, the same lock RefreshItemDef
            // takes.
            lock (Global.mInterClient.mItemDesp2)
            {
                int id = -1;
                int.TryParse(items[i].Split('x')[0], out id);
                iprefab.name = id.ToString();
                if (Global.mInterClient.mItemDesp2.ContainsKey(id))
                {
                    has = true;
                    item.TypeID = id;
                    Items.Add(item);
                    string iconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[id].mIconID);
                    item.OpenEffect = true;
                    item.StartLoading = true;
                    // Random.Range with ints excludes the upper bound, so the effect id is 0 to 3.
                    item.mEffectID = Random.Range(0, 4);
                    int quality = Global.mInterClient.mItemDesp2[id].mQuality;
                    item.EffectColor = EquipUtil.GetEffectColor(quality);
                    // A quality with no effect colour turns the effect off.
                    if (item.EffectColor.Equals(string.Empty))
                    {
                        item.OpenEffect = false;
                    }

                    string dataPath = "data/i/" + iconID + ".png";

                    LoadParam param = new LoadParam();
                    param.IconID = iconID;
                    param.ItemTex = item.ItemTex;
                    Global.netload.LoadData(dataPath, LoadDone, param, false);
                }

                if (!has)
                {
                    // Requests the missing description, then polls for it through the string-named
                    // coroutine.
                    Global.mInterClient.GetItemDesp(id, string.Empty);
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("typeid", id);
                    dic.Add("mItem", item);
                    StartCoroutine("UpdataInterDef", dic);
                }
            }
        }
    }

    private class LoadParam
    {
        public string IconID;
        public UITexture ItemTex;
    }

    void LoadDone(object retValue, object param)
    {
        // The cache check comes first, so a second item with the same icon reuses the stored
        // material instead of building another.
        LoadParam p = (LoadParam)param;
        if (ItemMat.ContainsKey(p.IconID))
        {
            p.ItemTex.material = ItemMat[p.IconID];
        }
        else
        {
            // A null download or a failed texture conversion leaves the item's current material as
            // it is.
            byte[] bytes = (byte[])retValue;
            if (bytes != null)
            {
                Texture2D texture = Global.byte2texture(bytes);
                if (null != texture)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = texture;
                    p.ItemTex.material = mat;
                    ItemMat[p.IconID] = mat;
                }
            }
        }
    }

    void LingQing()
    {
        Global.OpenCloseSound();
        Global.mInterClient.IconTalk("jfdh", string.Empty, BTMsg);
    }

    void Item_Click(GameObject obj)
    {
        SevenDayItem item = obj.GetComponent<SevenDayItem>();
        ItemTipPanel.Instance.Init(null, item.Pos, string.Empty, true, true, -1, false);
        ItemTipPanel.Instance.mTargetTip = SelectedEffect.gameObject;
        // The highlight moves under the clicked item's parent, takes its scale and is shifted 48
        // units times that scale: at scale 0.8 it lands 38.4 units right of the item.
        SelectedEffect.gameObject.transform.parent = obj.transform.parent;
        SelectedEffect.gameObject.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
        SelectedEffect.gameObject.transform.localPosition = new Vector3(obj.transform.localPosition.x + 48 * obj.transform.localScale.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
        SelectedEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits half a second before rechecking the item table.
    /// </summary>
    IEnumerator UpdataInterDef(object param)
    {
        yield return new WaitForSeconds(0.5f);
        RefreshItemDef(param);
    }

    /// <summary>
    /// Repeats SetDate's table lookup for one pending item. While the description is still missing,
    /// it schedules another half-second wait, with no retry limit and without re-sending the
    /// request.
    /// </summary>
    void RefreshItemDef(object tmp)
    {
        Dictionary<string, object> dic = (Dictionary<string, object>)tmp;
        int id = (int)dic["typeid"];
        SevenDayItem item = (SevenDayItem)dic["mItem"];
        bool has = false;
        lock (Global.mInterClient.mItemDesp2)
        {
            if (Global.mInterClient.mItemDesp2.ContainsKey(id))
            {
                has = true;
                item.TypeID = id;
                Items.Add(item);
                string iconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[id].mIconID);
                item.OpenEffect = true;
                item.StartLoading = true;
                item.mEffectID = Random.Range(0, 4);
                int quality = Global.mInterClient.mItemDesp2[id].mQuality;
                item.EffectColor = EquipUtil.GetEffectColor(quality);
                if (item.EffectColor.Equals(string.Empty))
                {
                    item.OpenEffect = false;
                }
                string dataPath = "data/i/" + iconID + ".png";
                LoadParam param = new LoadParam();
                param.IconID = iconID;
                param.ItemTex = item.ItemTex;
                Global.netload.LoadData(dataPath, LoadDone2, param, false);
            }

            if (!has)
            {
                dic = new Dictionary<string, object>();
                dic.Add("typeid", id);
                dic.Add("mItem", item);
                StartCoroutine("UpdataInterDef", dic);
            }
        }
    }

    void LoadDone2(object retValue, object param)
    {
        LoadParam p = (LoadParam)param;
        if (ItemMat.ContainsKey(p.IconID))
        {
            p.ItemTex.material = ItemMat[p.IconID];
            return;
        }

        // Unlike LoadDone, a result that is not a byte array is treated here as no data.
        byte[] data = retValue as byte[];
        if (data == null)
        {
            return;
        }

        Texture2D loaded = Global.byte2texture(data);
        if (null == loaded)
        {
            return;
        }

        Material created = new Material(Item_Shader);
        created.mainTexture = loaded;
        p.ItemTex.material = created;
        ItemMat[p.IconID] = created;
    }
}
