/*
 * Hosts one full-screen window made of a main menu (AfMenuController), a sub-menu row (AfSubMenu)
 * and a content area (AfMenuContent). Show takes a FullShieldWindowMsg and a parsed Menu, and
 * configures each part in turn: it sets the title and menu list, sets up the sub-menu row, works
 * out the asset path and loads the panel, then applies the shield and the scale. Clicks on menus
 * and sub-menus are turned into new messages and sent back through AfWindowMgr, keeping the
 * current menu file. The methods that read curShowMsg need Show to have run first.
 */
using System;
using UnityEngine;


public class AfWindow : MonoBehaviour
{
    public Vector2 size;
    public AfMenuController afMenuBg;
    public AfSubMenu afSubMenu;
    public AfMenuContent afContent;
    public GameObject shiled;
    public GameObject whole;

    public string curMainMenu = string.Empty;
    public string curSubMenu = string.Empty;
    private string assetbundleName = null;
    /// <summary>
    /// Kept from the last Show; UpdateTipCount, SwitchMenu, ClickSub and Close read its option
    /// without a null check.
    /// </summary>
    private FullShieldWindowMsg curShowMsg;
    /// <summary>
    /// Name of the menu currently shown; AfMenuController reads and writes it to ignore repeat
    /// clicks.
    /// </summary>
    public string lastMenuName = string.Empty;
    private int curActivityMenuKey = 0;

    private bool isGCCollecting = false;

    public Transform GetBtnTransform(string name)
    {
        return this.afMenuBg.GetBtnTransform(name);
    }

    public Transform GetCloseTransform()
    {
        return this.afMenuBg.closeBtnSprite.transform;
    }

    public Transform GetSubBtnTransform(string name)
    {
        return this.afSubMenu.GetBtnTransform(name);
    }

    /// <summary>
    /// 设置界面的透明度。
    /// </summary>
    /// <param name="value">透明度</param>
    public void SetTransparent(float value)
    {
        this.GetComponent<UIPanel>().alpha = value;
    }

    /// <summary>
    /// 设置背景框的透明度。
    /// </summary>
    /// <param name="value">透明度</param>
    public void SetBgTransparent(float value)
    {
        this.afMenuBg.SetBgTransparent(value);
    }

    /// <summary>
    /// 设置sprite的name。
    /// </summary>
    /// <param name="spriteName">sprite的名称</param>
    public void SetBgSpriteName(string spriteName)
    {
        this.afMenuBg.SetBgSpriteName(spriteName);
    }
    public void CloseWithoutRollback()
    {
        GameObject.Destroy(this.gameObject);
        CallGCCollect();
    }

    /// <summary>
    /// 关闭符咒界面，并且将打开前的情况还原。
    /// </summary>
    public void Close(bool callBackFun=true)
    {
        // The window is removed from the manager's list before it is destroyed. Fields are reset
        // after Destroy, which is valid because Unity destroys the object only at the end of the
        // frame.
        AfWindowMgr.Instance.RemoveAfWindowLists(this.gameObject, true);
        GameObject.Destroy(this.gameObject);
        PubHelp.Instance.Close();
        Global.uiMsgReceive.JiaZai.SetActive(false);
        CallGCCollect();
        this.lastMenuName = string.Empty;
        // A close callback only causes a warning to be logged; it is never called.
        if (callBackFun && curShowMsg.closeCallack != null)
        {
            Debug.LogWarning("不需要该功能了，默认不关闭上个界面");
        }
        
    }

    /// <summary>
    /// 获取菜单项的名称。
    /// </summary>
    /// <param name="item">菜单项的名称数组</param>
    /// <returns>菜单项的名称</returns>
    private string[] GetNames(AfMenuItem[] item)
    {
        // Returns the sub-entry names in their original order, which then becomes the order of the
        // buttons in AfSubMenu.
        string[] names = new string[item.Length];
        for (int i = 0; i < names.Length; ++i)
        {
            names[i] = item[i].Name;
        }
        return names;
    }

    /// <summary>
    /// 显示符咒界面。
    /// </summary>
    /// <param name="msgValid">消息的具体值</param>
    /// <param name="menuInfo">菜单的信息</param>
    public void Show(FullShieldWindowMsg msgValid, Menu menuInfo, int AfWindowLastDepth)
    {
        CallGCCollect();
        string binName = string.Empty;
        AfMenuItem item = menuInfo.Get(msgValid.menu);
        this.curShowMsg = msgValid;
        this.curMainMenu = msgValid.menu;
        this.curSubMenu = msgValid.submenu;
        int type = menuInfo.type;
        // These promotional menus are shown without the left menu list.
        if (this.afContent && (curMainMenu == "首充" || curMainMenu == "每日充值" || curMainMenu == "七日狂欢" || curMainMenu == "1元礼包" || curMainMenu == "全民红包1"))
        {
            afMenuBg.gameObject.SetActive(false);
        }
        else
        {
            afMenuBg.gameObject.SetActive(true);
        }
        
        // A type of -1 is resolved here: it becomes 0 when the menu file is in
        // AfWindowMgr.filenames, otherwise 3. Type 3 then falls into the default layout in
        // AfMenuController (x = 126, width 165).
        if (CheckMenuInArray(msgValid.option.jsonFileName) && type == -1)
        {
            type = 0;
        }
        else if (type == -1)
        {
            type = 3;
        }
		// The menu file's own title takes priority over the selected entry's title or name.
		if (!string.IsNullOrEmpty(menuInfo.title))
		{
			afMenuBg.SetTitle(menuInfo.title);
		}
		else
		{
			afMenuBg.SetTitle(item);
		}

        if (msgValid.option.showMainList)
        {
            afMenuBg.Show(menuInfo, item, type);
        }
        else
        {
            afMenuBg.ShowBg(msgValid.menu);
        }
		
        // Without a sub-menu the row is cleared and the entry's own path is loaded; otherwise the
        // row is built and the path comes from the chosen sub-entry.
        if (msgValid.submenu == null)
        {
            
                    afSubMenu.Close();
            
            binName = item.Path;
        }
        else
        {

            if (item.Style == "fullshield")
            {
                afSubMenu.Show(GetNames(item.SubMenus), msgValid.submenu, type);
            }
            else if (item.Style != null && item.Style.Contains("little"))
            {
                afSubMenu.LittleWindowShow(GetNames(item.SubMenus), msgValid.submenu);
            }
            else
            {

                    afSubMenu.Show(GetNames(item.SubMenus), msgValid.submenu, type);
            
               
            }
            afSubMenu.SetCurMenu(msgValid.menu);
            binName = item.GetSubPath(msgValid.submenu);
        }
        
        
        
        

        // The old content is removed before the new panel is shown, so only one panel is present
        // at a time.
        afContent.SetWhichMenu(msgValid);
        //清空所有孩子
        afContent.RemoveCurrent();

        if (msgValid != null)
        {          
            afContent.ShowPanel(binName, msgValid.param, AfWindowLastDepth);
        }
        else
        {
            afContent.ShowPanel(binName, null, AfWindowLastDepth);
        }
        if (msgValid.option.hasShiled)
        {
            shiled.SetActive(true);
        }
        else
        {
            shiled.SetActive(false);
        }
        // Both factors multiply: a uiFactor of 1.2 and an option scale of 0.9 give 1.08.
        whole.transform.localScale = Vector3.one * Global.uiFactor;
        whole.transform.localScale = whole.transform.localScale * msgValid.option.scale;
    }

    private bool CheckMenuInArray(string name)
    {
        // Exact, case-sensitive comparison with each name in the manager's list.
        foreach(string item in AfWindowMgr.filenames)
        {
            if (item.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 显示符咒界面。
    /// </summary>
    /// <param name="msg">传递的参数</param>
    public void Show(FullShieldWindowMsg msg = null)
    {
        // Goes through the manager rather than calling the Show above directly, so the manager
        // chooses the menu data and depth.
        AfWindowMgr.Instance.Show(msg);
    }



    /// <summary>
    /// 更新图标上的小红点的数量。
    /// </summary>
    public void UpdateTipCount()
    {
        if (curShowMsg.option.jsonFileName == "menu_others" || curShowMsg.option.jsonFileName == "menu_activity")
        {
            this.afMenuBg.UpdateActivityMenuCount();
        }
    }

    /// <summary>
    /// 切换菜单。
    /// </summary>
    /// <param name="menuName">菜单名</param>
    private void SwitchMenu(string menuName)
    {
        FullShieldWindowMsg msg = new FullShieldWindowMsg(menuName, null, null);
        // If the new message's default menu file differs from the current one, its option is
        // replaced with a fresh FullShieldOption pointing at the current file. Navigation stays
        // within this menu file, and the other option fields take FullShieldOption's defaults.
        if (curShowMsg.option.jsonFileName != msg.option.jsonFileName)
        {
            msg.option = new FullShieldOption();
            msg.option.jsonFileName = curShowMsg.option.jsonFileName;
        }
        Show(msg);
    }

    public void ClickSub(string menu, string submenu)
    {
        // Uses the same file-keeping rule as SwitchMenu, with the sub-menu name set.
        FullShieldWindowMsg msg = new FullShieldWindowMsg(menu, submenu, null);
        if (curShowMsg.option.jsonFileName != msg.option.jsonFileName)
        {
            msg.option = new FullShieldOption();
            msg.option.jsonFileName = curShowMsg.option.jsonFileName;
        }
        Show(msg);
    }

    public void ClickMenuItem(string name)
    {
        SwitchMenu(name);
    }

    [ContextMenu("Reshape")]
    void Reshape()
    {
        RealReshape();
    }
	
    public void RealReshape()
    {
        Vector3 loc = this.whole.transform.localPosition;        
        this.whole.transform.localPosition = loc;

        afMenuBg.Reshape();

        loc = this.afSubMenu.transform.localPosition;
        // Aligns the sub-menu row with the window's left edge: a width of 1000 puts it at x =
        // -500.
        loc.x = size.x / 2 * -1;
        this.afSubMenu.transform.localPosition = loc;
        
        
    }

    public static int GetLimitLevel(string name)
    {
        // A linear scan over the keys; it returns -1 when the name is not present.
        foreach (string key in DisplayGround.FunctionLevel.Keys)
        {
            if (key == name)
            {
                int level = DisplayGround.FunctionLevel[key];
                return level;
            }
        }
        return -1;


    }

    void CallGCCollect()
    {
        
    }

    void RealGCCollect()
    {
        
    }
}
