/*
 * Builds a collapsible menu: a header label that toggles a grid of child rows. Rows come from the
 * "submenus" ID list as DropDownSubMenu items. With no list and index 2, the menu instead holds
 * one nested DropDownMenu per gem level, each filled with per-type IDs and pointing back at this
 * menu as its target. Children talk upward with SendMessage: sub clicks, counts and slider
 * refreshes pass from row to level menu to top menu and on to the outer target. HideOtherMenu and
 * ChangeMenuPos let the parent keep one level open and shift later levels. SetMenuParam must run
 * before Click_Main does anything.
 */
using ZalvaNo;
using System.Collections.Generic;
using UnityEngine;

public class DropDownMenu : MonoBehaviour {
    public UILabel mMainMenuLabel;
    public Transform mClickArrow;
    public UIGrid SubMenuGrid;
    public GameObject SCMenuPrefab;
    public GameObject SubMenuPrefab;
    public bool CurIsShow;
    public int mIndex;
    public List<int> SubMenuID = new List<int>();

    /// <summary>
    /// Base row height for the grid; nested gem-level menus use 3 less, applied in Reposition.
    /// </summary>
    private int CellHeight = 57;
    private bool Inited;
    private bool IsSCGem;
    private int GemLevelNum = 0;
    private int OutPutNum = 0;
    private string mTitle = string.Empty;
    /// <summary>
    /// Nested per-level menus, filled only on a menu built with index 2 and no sub-menu list.
    /// </summary>
    private List<DropDownMenu> allGemMenu = new List<DropDownMenu>();
    private List<DropDownSubMenu> mSubMenuObj = new List<DropDownSubMenu>();
    private GameObject mTarget;
    private DropDownSubMenu ClickedSub;

    /// <summary>
    /// Fills a sample menu with the eight IDs 130001 to 130008 at index 0.
    /// </summary>
    private void Test()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("menuname", "测试测试");
        List<int> subs = new List<int>();
        for (int i = 130001; i < 130009; ++i)
        {
            subs.Add(i);
        }
        param.Add("submenus", subs);
        SetMenuParam(param, 0);
    }

    public void SetMenuParam(object param, int index, GameObject target = null, bool scgem = false)
    {
        // Index, target and gem flag are stored before the null checks, so they are set even when
        // param is missing; Inited stays false in that case.
        mIndex = index;
        mTarget = target;
        IsSCGem = scgem;

        if (param == null)
            return;

        Dictionary<string, object> para = param as Dictionary<string, object>;
        if (para == null)
            return;

        if (para.ContainsKey("menuname"))
        {
            mTitle = (string)para["menuname"];
            mMainMenuLabel.text = mTitle;
        }

        if (para.ContainsKey("submenus"))
        {
            SubMenuID.Clear();
            mSubMenuObj.Clear();

            // SubMenuID now refers to the caller's own list object; an empty list creates no rows.
            SubMenuID = para["submenus"] as List<int>;

            if (SubMenuID.Count > 0)
                CreatSubMenus();
        }
        else
        {
            if (mIndex == 2)
            {
                //添加2-9级
                allGemMenu.Clear();
                // Creates levels 2 up to mGemStoneMaxLevel inclusive, each hidden until this menu
                // opens; a maximum of 9 gives eight nested menus.
                for (int i = 2; i < Global.mInterClient.mGemStoneMaxLevel + 1; ++i)
                {
                    GameObject objMenu = Instantiate(SCMenuPrefab) as GameObject;
                    objMenu.transform.parent = SubMenuGrid.transform;
                    objMenu.transform.localScale = Vector3.one;
                    objMenu.transform.localPosition = Vector3.zero;
                    DropDownMenu tmp = objMenu.GetComponent<DropDownMenu>();
                    SetGemMenuDate(tmp, i);
                    allGemMenu.Add(tmp);
                    objMenu.SetActive(false);
                }
            }
        }
        Inited = true;
    }

    private void SetGemMenuDate(DropDownMenu main, int index)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        List<int> subs = new List<int>();

        string color = string.Empty;
        // Colour tags pair the levels 2-3, 4-5, 6-7 and 8-9; any other level is white.
        switch (index)
        {
            case 2:
            case 3:
                color = "[00b1ff]";
                break;
            case 4:
            case 5:
                color = "[f100ff]";
                break;
            case 6:
            case 7:
                color = "[fffa00]";
                break;
            case 8:
            case 9:
                color = "[ff8400]";
                break;
            default:
                color = "[ffffff]";
                break;
        }

        param.Add("menuname", color + index.ToString() + "级宝石" + "[-]");
        for (int i = 0; i < Global.mInterClient.mGemStoneTypeMax; ++i)
        {
            // IDs step by 100 per gem type and by 1 per level: level 3 gives 130002 for type 0 and
            // 130102 for type 1.
            subs.Add(129999 + index + 100 * i);
        }
        param.Add("submenus", subs);
        // Passing this object as target, with scgem true, makes the nested menu route clicks,
        // counts and layout messages back here.
        main.SetMenuParam(param, index, gameObject, true);
    }

    //处理主菜单的打开与关闭子菜单
    public void Click_Main()
    {
        if (!Inited)
            return;

        // Toggles the open state; it is also called from code to collapse menus that are open.
        SetSubs(!CurIsShow);
    }

    #region 内部处理
    private void SetSubs(bool show)
    {
        if (show)
        {
            // The flipped arrow marks the open state, and the parent is asked to collapse every
            // other open level.
            mClickArrow.localEulerAngles = new Vector3(180, 0, 0);
            mClickArrow.localPosition = new Vector3(114, 2, 0);
            if (mTarget != null)
            {
                mTarget.SendMessage("HideOtherMenu", this, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            mClickArrow.localEulerAngles = Vector3.zero;
            mClickArrow.localPosition = new Vector3(114, -2, 0);

            // Closing the top gem menu first collapses any open level, so their offsets are undone
            // before they are hidden.
            if (mIndex == 2 && mTitle == "宝石")
            {
                foreach (DropDownMenu tmp in allGemMenu)
                {
                    if (tmp.CurIsShow)
                        tmp.Click_Main();
                }
            }
        }

        if (mIndex == 2 && mTitle == "宝石")
        {
            foreach (DropDownMenu tmp in allGemMenu)
            {
                // Rows are reset to the origin and laid out later by Reposition; hidden ones stay
                // stacked at zero.
                tmp.transform.localPosition = Vector3.zero;
                tmp.gameObject.SetActive(show);
            }
        }
        else
        {
            foreach (DropDownSubMenu tmp in mSubMenuObj)
            {
                tmp.transform.localPosition = Vector3.zero;
                tmp.gameObject.SetActive(show);
                tmp.IsShowIcon(show);
            }
        }

        // Must be set before ChangeMenuPos is sent, since the parent reads CurIsShow to choose the
        // shift direction.
        CurIsShow = show;

        if (mTarget != null)
        {
            mTarget.SendMessage("ChangeMenuPos", this, SendMessageOptions.DontRequireReceiver);
        }

        if (show)
        {
            // Grid layout runs 0.05 seconds later, through Invoke, on the rows just activated.
            Invoke("Reposition", 0.05f);
        }
    }

    private void CreatSubMenus()
    {
        foreach (int subID in SubMenuID)
        {
            GameObject objMenu = Instantiate(SubMenuPrefab) as GameObject;
            objMenu.transform.parent = SubMenuGrid.transform;
            objMenu.transform.localScale = Vector3.one;
            objMenu.transform.localPosition = Vector3.zero;
            DropDownSubMenu tmp = objMenu.GetComponent<DropDownSubMenu>();
            if (tmp != null)
            {
                tmp.SetSubMenuParam(subID, gameObject);
                mSubMenuObj.Add(tmp);
            }
            objMenu.SetActive(false);
        }
    }

    //隐藏掉所有其他菜单
    private void HideOtherMenu(DropDownMenu clicked)
    {
        // Called by a nested menu through SendMessage when it opens; every other open level closes
        // through its own Click_Main.
        foreach (DropDownMenu tmp in allGemMenu)
        {
            if (tmp != clicked)
            {
                if (tmp.CurIsShow)
                    tmp.Click_Main();
            }
        }
    }

    //改变菜单的位置
    private void ChangeMenuPos(DropDownMenu clicked)
    {
        foreach (DropDownMenu tmp in allGemMenu)
        {
            // Only levels after the clicked one move, by its row count times its grid cell height.
            // For example, 8 rows at height 54 shift them 432 down on open and back up on close.
            if (tmp.mIndex > clicked.mIndex)
            {
                if (clicked.CurIsShow)
                    tmp.transform.localPosition -= new Vector3(0, clicked.SubMenuID.Count * clicked.SubMenuGrid.cellHeight, 0);
                else
                    tmp.transform.localPosition += new Vector3(0, clicked.SubMenuID.Count * clicked.SubMenuGrid.cellHeight, 0);
            }
        }
    }

    //子项目被点击
    private void mSub_Clicked(DropDownSubMenu sub)
    {
        if (sub != null)
        {
            // Remembered so FreshNum can later send FreshSlider for this row.
            ClickedSub = sub;
            if (mTarget != null)
            {
                // A nested level menu forwards to its parent's mSub_Clicked, which then sends
                // Item_Click to the outer target, so a click climbs one level at a time.
                if (IsSCGem)
                    mTarget.SendMessage("mSub_Clicked", sub, SendMessageOptions.DontRequireReceiver);
                else
                    mTarget.SendMessage("Item_Click", sub, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    //计算当前菜单中产出了多少宝石
    private void AddNum(int add)
    {
        // Nested level menus total their own rows' counts and also pass each delta up, so the top
        // menu's OutPutNum sums all levels.
        if (IsSCGem)
        {
            GemLevelNum += add;
            if (GemLevelNum > 0)
                mMainMenuLabel.text = mTitle + " [00ff00](" + GemLevelNum + ")[-]";
            else
                mMainMenuLabel.text = mTitle;

            if (mTarget != null)
                mTarget.SendMessage("AddNum", add, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            OutPutNum += add;
            if (OutPutNum > 0)
                mMainMenuLabel.text = mTitle + " [00ff00](" + OutPutNum + ")[-]";
            else
                mMainMenuLabel.text = mTitle;
        }
    }

    /// <summary>
    /// 刷新产出宝石数量
    /// </summary>
    public void FreshNum()
    {
        // Counters are zeroed before the children report again through AddNum; otherwise the
        // counts would add onto the old totals.
        OutPutNum = 0;
        GemLevelNum = 0;

        if (mIndex == 2 && mTitle == "宝石")
        {
            foreach (DropDownMenu tmp in allGemMenu)
            {
                // Each level recounts its rows, whose AddNum reaches the level and, through it,
                // this menu.
                tmp.FreshNum();
            }
        }
        else
        {
            foreach (DropDownSubMenu tmp in mSubMenuObj)
            {
                tmp.GetmNum();
                // Only the row last clicked in this menu triggers FreshSlider on the target.
                if (ClickedSub != null && ClickedSub.mID == tmp.mID)
                {
                    if (mTarget != null)
                        mTarget.SendMessage("FreshSlider", tmp, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Relay for nested level menus: a row's FreshSlider reaches the top menu here and is passed on
    /// to its own target.
    /// </summary>
    private void FreshSlider(DropDownSubMenu cursub)
    {
        if (mTarget != null)
            mTarget.SendMessage("FreshSlider", cursub, SendMessageOptions.DontRequireReceiver);
    }

    void Reposition()
    {
        if (IsSCGem)
        {
            // Nested level rows use a cell height of 54; all others use 57.
            SubMenuGrid.cellHeight = CellHeight - 3;
        }
        else
        {
            SubMenuGrid.cellHeight = CellHeight;
        }
        
        SubMenuGrid.animateSmoothly = true;
        SubMenuGrid.Reposition();
    }

    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
    #endregion
}
