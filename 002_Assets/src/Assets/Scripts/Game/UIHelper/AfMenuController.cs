/*
 * Builds and manages the left-hand main menu of an AfWindow: it parses a menu description from a
 * Resources JSON file, keeps only the active entries, creates one button per entry under `items`,
 * lays them out by a numeric type, and, when more than seven buttons exist, adds a clipped
 * scrolling panel once. Selection state is pushed to the buttons with SendMessage. Clicks come
 * back through ClickHandler and are forwarded to the owning AfWindow (`afFullShield`), which
 * rebuilds the whole window. The last awakened instance is kept in a static field so the static
 * helpers can reach it, which means those helpers need Awake to have run first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class AfMenuController : MonoBehaviour
{
    public BoxCollider BgCollider;
    public UISprite DiBG;
    public GameObject closeBtn;
    public UISprite di;
    public ItemSize itemSize;
    public GameObject itemPref;
    public GameObject items;
    public UILabel titleLbl;
    public AfWindow afFullShield;
    public GameObject closeBtnSprite;
    public GameObject bgCloseClick;
    public GameObject ScrollPref;
    public int type = 0;

    public UISprite ItemListBg;
    public UISprite ItemButtonListBg;

    /// <summary>
    /// Set in Awake; each new instance overwrites it, so the static helpers always act on the most
    /// recently awakened controller.
    /// </summary>
    private static AfMenuController Instance;

    /// <summary>
    /// Button GameObjects in display order; indexes line up with `_butttonList` as filled by
    /// initMenu.
    /// </summary>
    private List<GameObject> _itemList = new List<GameObject>();
    /// <summary>
    /// Filtered menu entries (active ones only, with the round entry removed when that feature is
    /// closed) that the buttons were built from.
    /// </summary>
    private List<AfMenuItem> _butttonList = new List<AfMenuItem>();
    private Dictionary<GameObject, string> _panel_path_map = new Dictionary<GameObject, string>();
    /// <summary>
    /// Both scroll fields are filled only by the one-time scroll setup in initMenu; a non-null
    /// MenuItemsScrollBar marks that setup as already done.
    /// </summary>
    private UIScrollView mScrollView;
    private UIScrollBar MenuItemsScrollBar;

    private static ConfirmWindow.OKorCancle sz;

    /// <summary>
    /// Only hides the button list background; the title argument is not used here.
    /// </summary>
    public void ShowBg(string title)
    {
        this.ItemButtonListBg.gameObject.SetActive(false); //隐藏

    }

    public void Show(Menu menus, AfMenuItem menuSelected, int type = 0)
    {
        // The background is shown first; initMenu then hides it again for type 5.
        this.ItemButtonListBg.gameObject.SetActive(true);  //显示

        // The height counts every entry in the menu file, including inactive or skipped ones: 5
        // entries give 100 + 4 * 95 = 480.
        this.ItemButtonListBg.height = 100 + (menus.menus.Length - 1) * 95;

        initMenu(menus, type);
        // bindex records the first match, so if two active buttons share the selected name, only
        // the first is selected and the later one is unselected.
        int bindex = -1;
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i].activeSelf)
            {
                if (_itemList[i].GetComponent<MenuInfo>().Item.Name == menuSelected.Name && bindex == -1)
                {
                    // SendMessage calls a method named ButtonSelect on every component of the
                    // button that has one; the type lets the receiver vary the look per layout.
                    _itemList[i].SendMessage("ButtonSelect", type);

                    bindex = i;
                }
                else
                {
                    _itemList[i].SendMessage("ButtonUnselect", type);
                }
            }
        }
        // Stored after the buttons are built so that ChangeButtonSelect reuses the same type when
        // it reselects later.
        this.type = type;
    }

    /// <summary>
    /// 根据按钮名称返回其在菜单栏中的位置。
    /// </summary>
    /// <param name="name">按钮名称</param>
    /// <returns></returns>
    public Transform GetBtnTransform(string name)
    {
        // Searches inactive buttons as well and returns the first whose menu entry name matches,
        // or null if no button matches.
        for (int i = 0; i < _itemList.Count; ++i)
        {
            if (_itemList[i].GetComponent<MenuInfo>().Item.Name == name)
            {
                return _itemList[i].transform;
            }
        }

        return null;
    }

    public bool ContainsTab(string tab)
    {
        // Checks the filtered list, so an entry that is inactive or skipped in initMenu is
        // reported as absent.
        foreach(AfMenuItem item in _butttonList)
        {
            if(item.Name.CompareTo(tab) == 0)
                return true;
        }
        return false;
    }

    public static string GetJsonString(string url)
    {
        // The path is relative to a Resources folder, without the file extension; a missing asset
        // raises an exception instead of returning null.
        TextAsset json = Resources.Load(url, typeof(TextAsset)) as TextAsset;
        if (json == null)
        {
            throw new Exception("Load TextAsset Fail  " + url);
        }
        return json.text;
    }

    /// <summary>
    /// 读取配置文件，并且创建菜单。
    /// </summary>
    /// <param name="fileName">配置文件的位置</param>
    /// <returns>创建的菜单</returns>
    public Menu ReadJson(string fileName)
    {
        // Menu files are looked up under the AfMenu folder, so the fileName "x" loads
        // Resources/AfMenu/x.
        string json = GetJsonString("AfMenu/" + fileName); 
        Menu menu = CreateMenu(json);
        return menu;
    }

    /// <summary>
    /// 根据不同的类型，初始化菜单。
    /// </summary>
    /// <param name="menu"></param>
    private void initMenu(Menu menu, int type = 0)
    {
        // Type 5 swaps in the alternative list background; every other type hides it and leaves
        // ItemButtonListBg as Show set it.
        if (type == 5)
        {
            this.ItemListBg.gameObject.SetActive(true);
            this.ItemButtonListBg.gameObject.SetActive(false);
        }
        else
        {
            this.ItemListBg.gameObject.SetActive(false);
        }

        if (menu == null || menu.menus == null)
        {
            Debug.LogError("No Menu Info ");
            return;
        }
        // The list is rebuilt from scratch on each call, so repeated Show calls do not pile up
        // entries.
        this._butttonList.Clear();
        for (int i = 0, end = menu.menus.Length; i < end; i++)
        {
            // The round entry is left out entirely while DisplayMap.mIsOpenRound is false, even
            // when it is marked active.
            if (menu.menus[i].Name == "轮回" && !DisplayMap.mIsOpenRound) continue;
            if (menu.menus[i].Active)
            {
                this._butttonList.Add(menu.menus[i]);
            }
        }
        // The callback gets each data entry with its button and index. It binds the entry, places
        // the button by index, and makes sure a UIDragScrollView exists so that dragging a button
        // scrolls the list.
        UIUtils.SetUIObjectList<AfMenuItem>(this.items.transform, this.itemPref, this._butttonList, ref this._itemList, 
            delegate(AfMenuItem data, GameObject item, int index)
        {
            SetMenuInfo(item, data, type);
            ChangeItemTransform(item, index, type);
            UIDragScrollView dsv = item.GetComponent<UIDragScrollView>();

            if (dsv == null)
            {
                item.AddComponent<UIDragScrollView>();
            }
        });
        // Runs at most once per controller: after the scroll bar exists, later menus with more
        // than seven buttons reuse the panel and scroll view added here. Types other than 0 and 5
        // get no scrolling.
        if (_itemList.Count > 7 && MenuItemsScrollBar == null)
        {
            //给menu菜单加collider已经拖拽条
            if (type == 0)
            {
                UIPanel subPanel = items.AddComponent<UIPanel>();
                // One level above the window's panel, so the clipped list draws on top of it.
                subPanel.depth = afFullShield.GetComponent<UIPanel>().depth + 1;
                subPanel.clipping = UIDrawCall.Clipping.SoftClip;
                subPanel.clipOffset = new Vector2(0, -33);  //调偏移量
                subPanel.baseClipRegion = new Vector4(135, -245, 200, 590);  //物体size  
               
                mScrollView = items.AddComponent<UIScrollView>();
                mScrollView.movement = UIScrollView.Movement.Vertical;
                mScrollView.showScrollBars = UIScrollView.ShowCondition.Always;


                // The scroll bar is created as a sibling of `items` rather than a child, so it
                // stays put while the clipped content moves.
                GameObject SV = GameObject.Instantiate(ScrollPref) as GameObject;
                SV.transform.parent = items.transform.parent;
                SV.transform.localScale = Vector3.one;
                SV.transform.localPosition = new Vector3(-436, 0 + 256, 0);
                MenuItemsScrollBar = SV.GetComponent<UIScrollBar>();
                mScrollView.verticalScrollBar = MenuItemsScrollBar;
                MenuItemsScrollBar.value = 0;
                MenuItemsScrollBar.barSize = 0.08136f;
                // Both the value and barSize are set above before this flag is raised.
                MenuItemsScrollBar.Karl_IsChange = true; //强制更新

                GameObject mItemListBg = this.ItemListBg.gameObject; //Item_List_Bg
                // The collider on the background lets a drag on empty space between buttons also
                // scroll the list.
                mItemListBg.AddComponent<BoxCollider>();  //用原有的Panel尺寸
                this.ItemListBg.autoResizeBoxCollider = true;
                mItemListBg.AddComponent<UIDragScrollView>().scrollView = items.GetComponent<UIScrollView>();
            }
            else if (type == 5)
            {
                UIPanel subPanel = items.AddComponent<UIPanel>();
                subPanel.depth = afFullShield.GetComponent<UIPanel>().depth + 1;
                subPanel.clipping = UIDrawCall.Clipping.SoftClip;
                subPanel.clipOffset = new Vector2(0, -23);
                // 600 - 51 = 549, the clip height for this layout.
                subPanel.baseClipRegion = new Vector4(269.44f, -245, 200, 600-51);  //700-151=549;

                UIScrollView uiScrollView = items.AddComponent<UIScrollView>();
                uiScrollView.movement = UIScrollView.Movement.Vertical;
                uiScrollView.showScrollBars = UIScrollView.ShowCondition.Always;

                uiScrollView.enabled = false;  //务必先关了，不然menuitem很诡异的显示

                GameObject SV = GameObject.Instantiate(ScrollPref) as GameObject;  //原拖动条
                SV.transform.parent = items.transform.parent;
                // Scaled to zero, so this scroll bar exists only to drive the scroll view and
                // cannot be seen.
                SV.transform.localScale = Vector3.zero;
                SV.transform.localPosition = Vector3.zero;
                MenuItemsScrollBar = SV.GetComponent<UIScrollBar>();
                uiScrollView.verticalScrollBar = MenuItemsScrollBar;
                MenuItemsScrollBar.barSize = 0;

                GameObject goBG = this.ItemListBg.gameObject;
                // Given a fixed size here, unlike type 0, which lets the sprite resize its
                // collider.
                goBG.AddComponent<BoxCollider>().size = new Vector3(180f, 560f, 0f);
                goBG.AddComponent<UIDragScrollView>().scrollView = items.GetComponent<UIScrollView>();
                uiScrollView.enabled = true;
            }
        }
    }

    /// <summary>
    /// 设置背景框的透明度。
    /// </summary>
    /// <param name="value">背景框透明度</param>
    public void SetBgTransparent(float value)
    {
        di.alpha = value;
    }

    /// <summary>
    /// 设置sprite的name。
    /// </summary>
    /// <param name="spriteName">sprite的name</param>
    public void SetBgSpriteName(string spriteName)
    {
        di.spriteName = spriteName;
    }
    
    /// <summary>
    /// Needs an awakened instance; it throws if Awake has never run.
    /// </summary>
    public static void InstanceSetTitle(string title)
    {
        Instance.SetTitle(title);
    }

    /// <summary>
    /// 设置某个界面的标题。
    /// </summary>
    /// <param name="title">标题</param>
    public void SetTitle(string title)
    {
        // The map title also turns off the click-outside-to-close object.
        if (title == "地图")
        {
            this.bgCloseClick.SetActive(false);
        }
        titleLbl.text = title;
        // Spacing rule: any ASCII letter or digit gives 0; otherwise 4 characters give 20, 5 give
        // 0, and any other length gives 48. For example "1元礼包" gives 0 because of the digit,
        // "战斗力分析" gives 0, and a two-character title gives 48.
        if (CheckTitle(title))
        {
            titleLbl.spacingX = 0;
        }
        else if (title.Length == 4)
        {
            titleLbl.spacingX = 20; 
        }
        else if (title.Length == 5)
        {
            titleLbl.spacingX = 0;
        }
        else
        {
            titleLbl.spacingX = 48;
        }
    }
    /// <summary>
    /// Prefers the entry's own title and falls back to its name when the title is null or empty.
    /// </summary>
    public void SetTitle(AfMenuItem item)
    {
		if (!string.IsNullOrEmpty(item.title))
		{
			SetTitle(item.title);
		}
		else
		{
			SetTitle(item.Name);
		}
    }
    private bool CheckTitle(string title)
    {
        char[] cs = title.ToCharArray();
        for(int i = 0; i < cs.Length; i++)
        {

            // The ranges are ASCII codes: 48–57 are digits, 65–90 are uppercase letters and 97–122
            // are lowercase letters.
            if ((cs[i] > 47 && cs[i] < 58) || (cs[i] > 64 && cs[i] < 91) || (cs[i] > 96 && cs[i] < 123))
            {
                return true;
            }

        }


        return false;
    }
    private void Awake()
    {
        Instance =this;
    }
    public static void SetTitleLabelSpacingX(int spaceX)
    {
        Instance.titleLbl.spacingX = spaceX;
    }

    #region ChangeItemTransform
    /// <summary>
    /// Places the item from the current `_itemList.Count` rather than from an index; the list
    /// argument is not read. With 3 items and type 0, y = -23.6 + (1 - 3) * 84.6 = -192.8.
    /// </summary>
    private void ChangeItemTransform(GameObject mItem , List<GameObject> _itemListm,int type = 0)
    {
        int itemCount = _itemList.Count;
        Vector3 v3 = mItem.transform.localPosition;
        switch (type)
        {
            case 0:
                mItem.transform.localPosition = new Vector3(104.98f, -23.6f + (1 - itemCount) * 84.6f, v3.z);
                mItem.GetComponent<UISprite>().width = 122;
                break;
            case 5:
                mItem.transform.localPosition = new Vector3(276, -25 + (1 - itemCount) * 80, v3.z);
                mItem.GetComponent<UISprite>().width = 144;
                break;
            default:
                mItem.transform.localPosition = new Vector3(126, -23.6f + (1 - itemCount) * 84.6f, v3.z);
                mItem.GetComponent<UISprite>().width = 165;
                break;
        }
    }
    /// <summary>
    /// This is the index-based layout used by initMenu, with rows 80 units apart. For type 0 at
    /// index 2, y = -23.6 - 160 = -183.6; type 5 uses x = 276 and width 144, and any other type
    /// uses x = 126 and width 165.
    /// </summary>
    private void ChangeItemTransform(GameObject mItem, int index, int type = 0)
    {  
        
        Vector3 v3 = mItem.transform.localPosition;
        switch (type)
        {
            case 0:
                mItem.transform.localPosition = new Vector3(104.98f, -23.6f - index * 80, v3.z);
                mItem.GetComponent<UISprite>().width = 122;
                break;
            case 5:
                mItem.transform.localPosition = new Vector3(276, -25 - index * 80, v3.z);
                mItem.GetComponent<UISprite>().width = 144;
                break;
            default:
                mItem.transform.localPosition = new Vector3(126, -23.6f - index * 80, v3.z);
                mItem.GetComponent<UISprite>().width = 165;
                break;
        }
        
    }

    #endregion

    /// <summary>
    /// 设置菜单的信息。
    /// </summary>
    /// <param name="mItem"></param>
    /// <param name="item"></param>
    /// <param name="type"></param>
    private void SetMenuInfo(GameObject mItem, AfMenuItem item, int type)
    {
        MenuInfo mMenuInfo = mItem.GetComponent<MenuInfo>();
        mMenuInfo.Item = item;
        // The back reference lets the button's MenuInfo call back into this controller.
        mMenuInfo.Controller = this;
        if (type == 5)    //大厅的按钮不接受选中效果的影响
        {
            mMenuInfo.ShowSelectEffect = false;
        }
        else
        {
            mMenuInfo.ShowSelectEffect = true;
        }
    }

    /// <summary>
    /// 更新所有活动按钮的数量。
    /// </summary>
    public void UpdateActivityMenuCount()
    {      
        // Walks the live children of `items`, so each child must carry a MenuInfo component.
        for (int i = 0; i < items.transform.childCount; i++)
        {
            MenuInfo info = items.transform.GetChild(i).GetComponent<MenuInfo>();
            info.RefreshCount();
        }
    }


    private Menu CreateMenu(string json)
    {
        JsonParse parser = new JsonParse();
        Menu menu = parser.Parse<Menu>(json);
        return menu;
    }

    /// <summary>
    /// 按钮的点击事件。
    /// </summary>
    /// <param name="item"></param>
    /// <param name="go"></param>
    public void ClickHandler(AfMenuItem item, GameObject go)
    {
        // A click on the menu that is already shown is ignored, with no sound and no reload.
        if (item.Name == this.afFullShield.lastMenuName)
        {
            return;
        }
        Global.OpenCloseSound();
        if (_itemList.Count > 7 && MenuItemsScrollBar != null)
        {
        }
        // The window rebuilds itself for the new menu, which calls Show here again.
        afFullShield.ClickMenuItem(item.Name);
    }

    //多处出现修改同一个问题时，直接使用。
    public static void ChangeMenuButtonWithName(string name)
    {
        int index = -1;
        MenuInfo mi = null;
        // Matches on the label text shown on the button, not on the entry name used elsewhere.
        for (int i = 0; i < Instance._itemList.Count; ++i)
        {
            mi = Instance._itemList[i].GetComponent<MenuInfo>();
            if (mi.nameLabel.text == name)
            {
                index = i;
                break;
            }
        }

        // Returns without change when no label matches or when that menu is already the current
        // one; index -1 short-circuits, so a null `mi` is never read.
        if (index == -1 || mi.nameLabel.text == Instance.afFullShield.lastMenuName)
        {
            return;
        }
        // lastMenuName is updated first, so a later ClickHandler on this button is treated as a
        // repeat.
        Instance.afFullShield.lastMenuName = mi.nameLabel.text;
        Instance.ChangeButtonSelect(Instance._itemList[index]);
    }
    /// <summary>
    /// Only active buttons receive a message; the selected one is sent the type stored by Show.
    /// </summary>
    private void ChangeButtonSelect(GameObject go)
    {
        foreach (GameObject mItem in _itemList)
        {
            if (mItem.activeSelf)
            {
                if (go != mItem)
                {
                    mItem.SendMessage("ButtonUnselect");
                }
                else
                {
                    mItem.SendMessage("ButtonSelect", type);
                }
            }
        }
    }

    /// <summary>
    /// 关闭按钮的事件。
    /// </summary>
    public void Close()
    {
        Global.UICloseSound(0f);  //不延迟
        // When the shop content is open, it gets its own close handling before the window goes
        // away.
        if (this.afFullShield && this.afFullShield.curMainMenu == "商城" && this.afFullShield.afContent && this.afFullShield.afContent.curContent)
        {
            Mall mall = this.afFullShield.afContent.curContent.GetComponent<Mall>();
            mall.CloseButton_Click();
        }

        // Closing the combat-power analysis page opens the attribute page in "afmenu" instead.
        if (this.afFullShield && this.afFullShield.curMainMenu == "战斗力分析")
        {
            UIManager.GetInstance().Open("afmenu",
                        new FullShieldWindowMsg("属性", null, null));
        }

        // These steps run in order, so the shop and analysis handling above happen even when the
        // pending offline reward prompt then stops the close.
        if (OfflineRewardCloseHandler())
            return;

        // Buttons are destroyed before `_itemList` is cleared, and the window itself is closed
        // last.
        DestoryMenuItems();
        gameObject.SetActive(false);
        _itemList.Clear();
        afFullShield.Close(true);
    }


    public bool OfflineRewardCloseHandler()
    {
        if (afFullShield != null )
        {
            // The prompt is raised only when the offline tab is in the current menu and rewards
            // are waiting.
            if( ContainsTab("离线挂机") && OfflineHookSystem.HasRewards)
            {

                ConfirmWindowParam param = new ConfirmWindowParam();
                // On OK the rewards are requested and the window is closed through UIManager; on
                // cancel nothing happens and the window stays open.
                param.clickbutton = (ok) => {
                    if (ok)
                    {
                        OfflineHookSystem.Req_GetRewards();
                        UIManager.GetInstance().Close("afmenu");
                    }
                };
                param.text = "你有离线挂机奖励未领取，是否关闭该界面？";
                param.enterTitle = "确定";
                param.closeTitle = "取消";
                // The confirm dialog is raised through the message dispatcher with this message id
                // and the parameter object.
                ZalvaNo.MsgDispatch.SendMsg(32879, param, false);
                return true;
            }
        }
        return false;
    }

    private void DestoryMenuItems()
    {
        // Unity defers Object.Destroy to the end of the frame, so childCount stays the same while
        // this loop runs.
        for (int i = 0; i < this.items.transform.childCount; i++)
        {
            GameObject go = this.items.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(go);
        }
    }

    /// <summary>
    /// 销毁某个界面。
    /// </summary>
    /// <param name="panel">界面</param>
    public void DestroyPanel(GameObject panel)
    {
        if (panel == null)
        {
            return;
        }
        panel.SetActive(false);
        _panel_path_map.Remove(panel);
        UnityEngine.Object.Destroy(panel);
    }

    //Vector2=diBG //地图
    //Vector3 = CloseButton //地图
    public void Reshape(Vector2 pDi, Vector3 pButton)
    {
        di.width = DiBG.width = (int)pDi.x;
        closeBtn.transform.localPosition = pButton;
    }

    /// <summary>
    /// Sizes the backgrounds and collider from the window size. For a size of 1000 x 600, the inner
    /// sprite becomes 984 x 584 and the close button moves to (530, 264); integer division means a
    /// width of 1001 also gives 530.
    /// </summary>
    public void Reshape()
    {
        // Returns without change when the inner background is not assigned.
        if(DiBG==null)
            return;
        int w = (int)this.afFullShield.size.x;
        int h = (int)this.afFullShield.size.y;
        di.width = w;
        di.height = h;

        //使用的是九格的sprite，其实是三份sprite拼接成的
        DiBG.width = w - 16;  //因为要贴边，所以－16（w边）
        DiBG.height = h - 16;  //因为要贴边，所以－16（h边）

        closeBtn.transform.localPosition = new Vector3(w / 2 + 30 , h / 2 -36, closeBtn.transform.localPosition.z);
		BgCollider.size = new Vector3(w,h,0);
    }
}
