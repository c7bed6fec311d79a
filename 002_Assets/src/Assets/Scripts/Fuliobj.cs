/*
 * Draws one reward row. SetData turns a ',' list of "typeid*count" entries into item icons laid
 * out in a line, loading each icon asynchronously and caching one material per icon id. When an
 * item's description is not yet known, it is requested and rechecked every 0.5 s until it appears.
 * Clicking an item opens a tip and moves an animated highlight beside it, and the two claim
 * methods send the row's BTMSG to the client. Fuli sets BTMSG, _UIMsgReceive and the button state
 * before calling SetData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
public class Fuliobj : MonoBehaviour
{
    public UILabel NeedParam;
    public UILabel ZaiXian;
    public UISprite LQButtonBG;
    public GameObject YLQ;
    public GameObject LQButton;
    public GameObject Ji;
    public GameObject ItemPanel;
    public Shader Item_Shader;
    public GameObject ItemPrefab;
    /// <summary>
    /// Claim id sent by LingQu or OnLineLinQu; Fuli assigns it.
    /// </summary>
    public string BTMSG = string.Empty;
    public UISprite SelectedEffect;
    public UIMsgReceive _UIMsgReceive;
    float mTime = 0;
    /// <summary>
    /// Current frame, 1 to 4, of the highlight animation.
    /// </summary>
    private int SelectedState = 1;
    /// <summary>
    /// Items whose description was found, either immediately or on a retry.
    /// </summary>
    private List<SevenDayItem> Items = new List<SevenDayItem>();
    /// <summary>
    /// Materials keyed by icon id, so repeated icons share one material.
    /// </summary>
    private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();
    void Awake()
    {
        // The highlight stays hidden until an item is clicked.
        SelectedEffect.gameObject.SetActive(false);
    }
    /// <summary>
    /// While the highlight has an atlas, its frame advances every 0.2 s through sprites "0001" to
    /// "0004" and then back; dividing by timeScale keeps this timing independent of game speed.
    /// </summary>
    void Update()
    {
        if (SelectedEffect.atlas != null)
        {
            mTime += Time.deltaTime / Time.timeScale;
            if (mTime >= 0.2f)
            {
                mTime = 0f;
                SelectedState++;
                if (SelectedState > 4)
                {
                    SelectedState = 1;
                }
                SelectedEffect.spriteName = "000" + SelectedState;
            }
        }

    }
    public void SetData(string msg)
    {
        string[] strs = msg.Split(',');
        for (int i = 0; i < strs.Length; i++)
        {
            if (!string.IsNullOrEmpty(strs[i]))
            {
                GameObject item = (GameObject)Object.Instantiate(ItemPrefab);
                item.transform.parent = ItemPanel.transform;

                // Scale and spacing depend on the segment count, empty segments included. With 7
                // segments the scale is 0.8 and x = -300 + 92.5 * i, so index 3 sits at -22.5.
                // Counts below 6 or above 11 use full scale and 120 spacing.
                switch (strs.Length)
                {
                    case 6:
                        item.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                        item.transform.localPosition = new Vector3(-300 + 108 * i, 0, -1);
                        break;
                    case 7:
                        item.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        item.transform.localPosition = new Vector3(-300 + 92.5f * i, 0, -1);
                        break;
                    case 8:
                        item.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                        item.transform.localPosition = new Vector3(-300 + 81 * i, 0, -1);
                        break;
                    case 9:
                        item.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                        item.transform.localPosition = new Vector3(-300 + 71 * i, 0, -1);
                        break;
                    case 10:
                        item.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                        item.transform.localPosition = new Vector3(-300 + 64 * i, 0, -1);
                        break;
                    case 11:
                        item.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                        item.transform.localPosition = new Vector3(-300 + 58 * i, 0, -1);
                        break;
                    default:
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = new Vector3(-300 + 120 * i, 0, -1);
                        break;
                }

                SevenDayItem temp = item.GetComponent<SevenDayItem>();
                temp.init(gameObject, int.MaxValue);
                // In "typeid*count", the id becomes the object name and the count becomes the
                // label text.
                item.name = strs[i].Split('*')[0];
                temp.Num.text = strs[i].Split('*')[1];
                bool HasChecked = false;
                // The description table is read under a lock on itself; icon setup runs only when
                // the id is already present.
                lock (Global.mInterClient.mItemDesp2)
                {
                    Dictionary<string, object> Data;
                    int TypeID = -1;
                    int.TryParse(strs[i].Split('*')[0], out TypeID);
                    if (Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
                    {
                        HasChecked = true;
                        temp.TypeID = TypeID;
                        Items.Add(temp);
                        string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[TypeID].mIconID);
                        temp.OpenEffect = true;
                        temp.StartLoading = true;
                        // The effect variant is picked at random from 0 to 3.
                        temp.mEffectID = Random.Range(0, 4);
                        int mQuality = Global.mInterClient.mItemDesp2[TypeID].mQuality;
                        temp.EffectColor = EquipUtil.GetEffectColor(mQuality);
                        // An empty color for this quality turns the effect off.
                        if (temp.EffectColor.Equals(string.Empty))
                        {
                            temp.OpenEffect = false;
                        }
                        string FileName = "data/i/" + IconID + ".png";
                        LoadParam _param = new LoadParam();
                        _param.IconID = IconID;
                        _param.ItemTex = temp.ItemTex;
                        Global.netload.LoadData(FileName, LoadDone, _param, false);
                    }
                    // Unknown ids trigger a description request and a retry coroutine started by
                    // method name, so UpdataInterDef must keep its name.
                    if (!HasChecked)
                    {
                        Global.mInterClient.GetItemDesp(TypeID, string.Empty);
                        Data = new Dictionary<string, object>();
                        Data.Add("typeid", TypeID);
                        Data.Add("mItem", temp);
                        StartCoroutine("UpdataInterDef", Data);
                    }

                }

          

            }

        }


    }
    /// <summary>
    /// Carries the icon id and the target texture through the asynchronous load to its callback.
    /// </summary>
    private class LoadParam
    {
        public string IconID;
        public UITexture ItemTex;
    }
    /// <summary>
    /// Reuses the cached material for the icon id if there is one; otherwise it turns the bytes
    /// into a texture and caches a new material with Item_Shader. Null bytes or a failed texture
    /// leave the item's material unchanged.
    /// </summary>
    private void LoadDone(object retValue, object param)
    {
        LoadParam _param = (LoadParam)param;
        if (ItemMat.ContainsKey(_param.IconID))
        {
            _param.ItemTex.material = ItemMat[_param.IconID];
        }
        else
        {
            byte[] tmpBytes = (byte[])retValue;
            if (tmpBytes != null)
            {
                Texture2D _tmpTexture = Global.byte2texture(tmpBytes);
                if (_tmpTexture != null)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = _tmpTexture;
                    _param.ItemTex.material = mat;
                    ItemMat[_param.IconID] = mat;
                    _tmpTexture = null;
                }
                tmpBytes = null;
            }
        }


    }


    /// <summary>
    /// Waits 0.5 s before rechecking the description.
    /// </summary>
    private IEnumerator UpdataInterDef(object param)
    {
        yield return new WaitForSeconds(0.5f);
        RefreshItemDef(param);
    }
    /// <summary>
    /// Repeats SetData's icon setup once the description exists. If it is still missing, the method
    /// schedules itself again, so retries continue every 0.5 s while this object runs coroutines.
    /// </summary>
    void RefreshItemDef(object tmp)
    {
        Dictionary<string, object> Data = (Dictionary<string, object>)tmp;
        int TypeID = (int)Data["typeid"];
        SevenDayItem temp = (SevenDayItem)Data["mItem"];
        bool HasChecked = false;
        lock (Global.mInterClient.mItemDesp2)
        {

            if (Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
            {
                HasChecked = true;
                temp.TypeID = TypeID;
                Items.Add(temp);
                string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[TypeID].mIconID);
                temp.OpenEffect = true;
                temp.StartLoading = true;
                temp.mEffectID = Random.Range(0, 4);
                int mQuality = Global.mInterClient.mItemDesp2[TypeID].mQuality;
                temp.EffectColor = EquipUtil.GetEffectColor(mQuality);
                if (temp.EffectColor.Equals(string.Empty))
                {
                    temp.OpenEffect = false;
                }
                string FileName = "data/i/" + IconID + ".png";
                LoadParam _param = new LoadParam();
                _param.IconID = IconID;
                _param.ItemTex = temp.ItemTex;
                Global.netload.LoadData(FileName, LoadDone2, _param, false);
            }
            // Only the first attempt in SetData requests the description; retries only wait and
            // recheck.
            if (!HasChecked)
            {
                Data = new Dictionary<string, object>();
                Data.Add("typeid", TypeID);
                Data.Add("mItem", temp);
                StartCoroutine("UpdataInterDef", Data);
            }

        }
    }
    /// <summary>
    /// Same caching rule as LoadDone, used for icons set up on a retry.
    /// </summary>
    private void LoadDone2(object retValue, object param)
    {
        LoadParam _param = (LoadParam)param;
        if (ItemMat.ContainsKey(_param.IconID))
        {
            _param.ItemTex.material = ItemMat[_param.IconID];
        }
        else
        {
            byte[] tmpBytes = (byte[])retValue;
            if (tmpBytes != null)
            {
                Texture2D _tmpTexture = Global.byte2texture(tmpBytes);
                if (_tmpTexture != null)
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = _tmpTexture;
                    _param.ItemTex.material = mat;
                    ItemMat[_param.IconID] = mat;
                    _tmpTexture = null;
                }
                tmpBytes = null;
            }
        }
    }
    /// <summary>
    /// Opens the tip for the clicked item's Pos and moves the highlight under the item's parent at
    /// the item's scale. It places the highlight 48 * scale to the right, so at scale 0.8 the
    /// offset is 38.4 units.
    /// </summary>
    private void Item_Click(GameObject obj)
    {
        SevenDayItem temp = obj.GetComponent<SevenDayItem>();
        ItemTipPanel.Instance.Init(null, temp.Pos, string.Empty, true, true, -1, false);
        ItemTipPanel.Instance.mTargetTip = SelectedEffect.gameObject;
        SelectedEffect.gameObject.transform.parent = obj.transform.parent;
        SelectedEffect.gameObject.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
        SelectedEffect.gameObject.transform.localPosition = new Vector3(obj.transform.localPosition.x + 48 * obj.transform.localScale.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
        SelectedEffect.gameObject.SetActive(true);
    }
    /// <summary>
    /// Claim for the level list; here BTMSG carries the 1000 offset added by Fuli.
    /// </summary>
    public void LingQu()
    {
        Global.OpenCloseSound();
        Global.mInterClient.IconTalk("djlb", string.Empty, BTMSG);
    }
    /// <summary>
    /// Claim for the online list, using the button id exactly as the server sent it.
    /// </summary>
    public void OnLineLinQu()
    {
        Global.OpenCloseSound();
        Global.mInterClient.IconTalk("newcountdown", string.Empty, BTMSG);
    }
}
