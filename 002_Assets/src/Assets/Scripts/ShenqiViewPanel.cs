/*
 * Lists preview entries in a vertical scroll list built from a pool of cloned rows. Show stores
 * the selected item id and the entry array. init then grows the pool to the array length,
 * refreshes each row through ItemsStrucet, hides surplus rows, and moves the scrollbar toward the
 * selected entry. Each row gets its item definition from the client cache or by an async request,
 * then loads its icon texture over the network. Pressing a row's icon opens the item tip for that
 * entry.
 */
using ZalvaNo;
using System.Collections.Generic;
using UnityEngine;

public class ShenqiViewPanel : MonoBehaviour
{
    public UIPanel scrollview;
    public UIScrollBar scrollbar;
    public GameObject itemtemp;
    public Transform ItemtempPartent;
    private UIGrid itemtempartentgrid;
    /// <summary>
    /// Vertical spacing between cloned rows; row i sits at y = -i * itemwigth.
    /// </summary>
    private float itemwigth=120;
    private int CurSelectShenqiId=0;
    private ShenQi.sShenQiPreviewInfo[] ShenqiShowIds=null;
    /// <summary>
    /// The pool only grows; rows past the current array length are hidden, not destroyed.
    /// </summary>
    private List<ItemsStrucet> items = new List<ItemsStrucet>();
    private int curselectindex=0;
    public UIDragScrollView test;
    private bool ISFrist = true;
  
    void Start() 
    {

    }
    public void Show(int selectshenqiid, ShenQi.sShenQiPreviewInfo[] ids,string shenqides)
    {
        CurSelectShenqiId = selectshenqiid;
        ShenqiShowIds = ids;
        if (itemtempartentgrid == null)
        {
            itemtempartentgrid=ItemtempPartent.GetComponent<UIGrid>();
        }
        init();
    }

    private void init()
    {
        if (ShenqiShowIds == null)
        {
            return;
        }
        if (ShenqiShowIds.Length > items.Count)
        {
            for (int i = items.Count; i < ShenqiShowIds.Length;i++ )
            {
                GameObject cloneitem = GameObject.Instantiate(itemtemp)as GameObject;
                cloneitem.transform.SetParent(ItemtempPartent);
                // The 1-based name is how ItemPress finds its entry: the row named "3" maps to
                // ShenqiShowIds[2].
                cloneitem.name = (i + 1).ToString();
                cloneitem.transform.localScale = Vector3.one;
                cloneitem.transform.localPosition = new UnityEngine.Vector3(itemtemp.transform.localPosition.x, -i*itemwigth, 0);
                ItemsStrucet temp = new ItemsStrucet(cloneitem);
                items.Add(temp);
                GameObject go = cloneitem.transform.Find("ico").gameObject;
                // Only the "ico" child reacts to presses; ItemPress reads its parent row's name.
                UIEventListener.Get(go).onPress += ItemPress;
            }
            itemtempartentgrid.enabled = true;
        }
        // -1 means no match; if several entries share the selected id, the last one wins.
        curselectindex = -1;
        for (int i = 0; i < ShenqiShowIds.Length;i++ )
        {
            if(ShenqiShowIds[i].nItemId==CurSelectShenqiId)
            {
                curselectindex=i;
            }
            // UpdateJuge must come before init, because init reads the NeedUpdate flag that
            // UpdateJuge sets.
            items[i].UpdateJuge(ShenqiShowIds[i]);
            items[i].init();
        }
        for (int i = ShenqiShowIds.Length; i < items.Count;i++ )
        {
            items[i].Show(false);
        }
        if (ISFrist)
        {
            // While ISFrist is set, a press followed by a release is sent to the drag-scroll view
            // before the scrollbar is positioned.
            test.OnPress(true);
            test.OnPress(false);


        }
        if (curselectindex != -1)
        {
            // Scroll position is the selected index over the entry count, so index 3 of 8 gives
            // 0.375; values at or above 1 are capped to 1.
            scrollbar.value = (float)curselectindex / (float)ShenqiShowIds.Length;
            if (scrollbar.value >= 1)
            {
                scrollbar.value = 1;
            }
        }

    }

    private void ItemPress(GameObject g, bool state)
    {
        int index = int.Parse(g.transform.parent.name);
        // Only press-down plays the sound and opens the tip; release does nothing.
        if (state)
        {
            Global.OpenCloseSound();
            ItemTipPanel.Instance.Init(null, ShenqiShowIds[index - 1].nItemId,string.Empty, true, true, -1, false);
        }
    }


    /// <summary>
    /// Wraps one cloned row: it caches the row's child widgets and fills them from one preview
    /// entry.
    /// </summary>
    private class ItemsStrucet
    {
        public ShenQi.sShenQiPreviewInfo id = new ShenQi.sShenQiPreviewInfo();
        public string CurShenqiKind = "4";
        public UITexture IcoSprite;
        public UISprite Effect;
        public UILabel NameLabel;
        public UILabel LevelLabel;
        public GameObject Loading;
        public GameObject gameObject;
        public bool NeedUpdate;
        private InterMsg.InterItemDef itemdef;

        public ItemsStrucet(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
        public void UpdateJuge( ShenQi.sShenQiPreviewInfo id)
        {
            // NeedUpdate is cleared first, so an entry equal to the stored one leaves the row as
            // it is when init runs.
            NeedUpdate = false;
            if (this.id == id)
            {
                return;
            }
            // A stored nItemId of 0 means the row was never filled, so the child widgets are
            // looked up once and their texts cleared.
            if (this.id.nItemId==0)
            {
                IcoSprite = gameObject.transform.Find("ico").GetComponent<UITexture>();
                Effect = gameObject.transform.Find("Effect").GetComponent<UISprite>();
                NameLabel = gameObject.transform.Find("nameLabel").GetComponent<UILabel>();
                LevelLabel = gameObject.transform.Find("LevelLabel").GetComponent<UILabel>();
                Loading = gameObject.transform.Find("Loading").gameObject;
                Effect.spriteName=string.Empty;
                NameLabel.text = string.Empty;
                LevelLabel.text = string.Empty;
            }
            this.id = id;
            NeedUpdate = true;
            
        }
        public void Show(bool State)
        {
            gameObject.SetActive(State);
        }
        public void init()
        {
            Show(true);
            if (!NeedUpdate)
            {
                return;
            }
            // Uses the client's cached definition when present. Otherwise it requests one, and
            // SetDesp fills the row only if the callback brings a non-null definition.
            if (!Global.mInterClient.mItemDesp2.ContainsKey(id.nItemId))
            {
                EquipUtil.GetDesp(id.nItemId, SetDesp, null);
            }
            else
            {
                itemdef = Global.mInterClient.mItemDesp2[id.nItemId];
                InitStart();
            }
        }
        private void InitStart()
        {
            NameLabel.text = "[ff0000]" + itemdef.mName;
            Effect.spriteName = "eq" + itemdef.mQuality;
            LevelLabel.text = "[beb3a7]" + numchange(id.nLevel) + "阶" + numchange(id.nGrade) + "星";
            string strResID = ToolsID2String.tran(itemdef.mIconID);
            string strFile = "data/i/" + strResID + ".png";
            // LoadDone receives the loaded bytes.
            Global.netload.LoadData(strFile, LoadDone, null, false);
        }
        void LoadDone(System.Object retValue, System.Object param)
        {
            byte[] bts = (byte[])retValue;
            if (bts != null)
            {
                Texture2D tex = Global.byte2texture(bts);
                if (tex != null)
                {
                    IcoSprite.mainTexture = tex;
                    tex = null;
                    // The loading object is hidden only when bytes arrive and convert to a
                    // texture.
                    if (Loading != null)
                    {
                        Loading.SetActive(false);
                    }
                }
                bts = null;
            }
        }
        void SetDesp(InterMsg.InterItemDef itemDef, object param)
        {
            if (itemDef != null)
            {
                itemdef = itemDef;
                InitStart();
            }
        } 
        /// <summary>
        /// Values up to 10 map directly through numchange1, which gives null for 0 and negatives.
        /// 11-99 become tens, "十", then units: 23 gives numchange1(2) + "十" + numchange1(3), and 20
        /// omits the units. 100 or more gives an empty string.
        /// </summary>
        private string numchange(int num)
        {
            string retstr = string.Empty;
            if (num <= 10)
            {
                retstr = numchange1(num);
            }
            else if (num < 100)
            {
                int num1 = num / 10;
                int num2 = num % 10;
                retstr += numchange1(num1);
                retstr += "十";
                if (num2 > 0)
                {
                    retstr += numchange1(num2);
                }
            }
            return retstr;
        }
        private string numchange1(int num)
        {
            switch (num)
            {
                case 1:
                    return "一";
                case 2:
                    return "二";
                case 3:
                    return "三";
                case 4:
                    return "四";
                case 5:
                    return "五";
                case 6:
                    return "六";
                case 7:
                    return "七";
                case 8:
                    return "八";
                case 9:
                    return "九";
                case 10:
                    return "十";
            }
            return null;
        }
    }
}
