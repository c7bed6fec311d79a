using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The afmenu (full-shield) windows: UIManager hands it "afmenu" opens and closes. Each open reads the menu
/// file of the message (Resources/AfMenu/&lt;file&gt;), makes a window from its prefab when none is up, and shows
/// the menu item in it; the windows above the game keep their order, the newest being curWindow. A panel whose
/// parent is the afmenu hides it (UIManager's "AFUIManager_HideAFMenu") until it closes: then the window comes
/// back (an open without a message), as it was, or with its last message if it was closed meanwhile.
/// </summary>
public class AfWindowMgr : MonoBehaviour
{
    public const string WINDOW_PREFAB = "UI/Panels/afmenu";
    public const int BASE_DEPTH = 100;

    public static AfWindowMgr Instance;

    /// <summary>The menu files whose main list is a plain list (type 0).</summary>
    public static string[] filenames = { "menu" };

    public AfWindow curWindow;
    private bool mShowing;
    private List<AfWindow> mWindows = new List<AfWindow>();
    private static Dictionary<string, Menu> mMenus = new Dictionary<string, Menu>();
    private float mScaleSize = 1f;
    private FullShieldWindowMsg mLastMsg;

    void Awake()
    {
        Instance = this;
        ZalvaNo.MsgDispatch.AddListener("AFUIManager_HideAFMenu", Hide);
    }

    void Hide(object param)
    {
        if (curWindow != null)
        {
            curWindow.gameObject.SetActive(false);
        }
    }

    public static Menu GetMenu(string fileName)
    {
        Menu menu;
        if (!mMenus.TryGetValue(fileName, out menu))
        {
            TextAsset json = Resources.Load("AfMenu/" + fileName, typeof(TextAsset)) as TextAsset;
            menu = json == null ? null : new JsonParse().Parse<Menu>(json.text);
            mMenus[fileName] = menu;
        }
        return menu;
    }

    /// <summary>Whether an activity's menu item is enabled by the server's list of activity windows.</summary>
    public static bool CheckActivityMenuValid(string name, List<int> windowIDs)
    {
        Menu menu = GetMenu("menu_others");
        AfMenuItem item = menu == null ? null : menu.Get(name);
        if (item == null || windowIDs == null)
        {
            return false;
        }
        return item.WindowID == 0 || windowIDs.Contains(item.WindowID);
    }

    public void Show(FullShieldWindowMsg msg)
    {
        if (msg == null && curWindow != null)
        {
            curWindow.gameObject.SetActive(true);
            return;
        }
        msg = msg ?? mLastMsg;
        if (msg == null)
        {
            return;
        }
        mLastMsg = msg;
        Menu menu = GetMenu(msg.option.jsonFileName);
        if (menu == null || menu.Get(msg.menu) == null)
        {
            Debug.LogError("no menu " + msg.menu + " in " + msg.option.jsonFileName);
            return;
        }
        if (mShowing && isOpen(msg.menu, msg.submenu))
        {
            return;   // asked again by the panel being shown (one that sends its reader back to its own menu)
        }
        if (curWindow == null)
        {
            GameObject prefab = Resources.Load(WINDOW_PREFAB, typeof(GameObject)) as GameObject;
            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one * mScaleSize;
            curWindow = go.GetComponent<AfWindow>() ?? go.AddComponent<AfWindow>();
            mWindows.Add(curWindow);
        }
        mShowing = true;
        try
        {
            curWindow.Show(msg, menu.GroupOf(msg.menu), BASE_DEPTH + mWindows.Count * 10);
        }
        finally
        {
            mShowing = false;
        }
    }

    public bool isOpen(string menu, string submenu)
    {
        return curWindow != null && curWindow.curMainMenu == menu && (submenu == null || curWindow.curSubMenu == submenu);
    }

    public bool FullshieldShowing()
    {
        return curWindow != null && curWindow.gameObject.activeSelf;
    }

    public Transform GetCloseTransform()
    {
        return curWindow == null ? null : curWindow.GetCloseTransform();
    }

    /// <summary>Puts a panel's UIPanels over the window (from depth on); returns the depth of its top one.</summary>
    public int ChangeCurWindowPanel(GameObject panel, int depth = 0)
    {
        int top = BASE_DEPTH + mWindows.Count * 10 + depth;
        foreach (UIPanel p in panel.GetComponentsInChildren<UIPanel>(true))
        {
            p.depth = ++top;
        }
        return top;
    }

    public void SetScaleSize(float size)
    {
        mScaleSize = size;
        foreach (AfWindow window in mWindows)
        {
            window.transform.localScale = Vector3.one * size;
        }
    }

    public void UpdateActivitCount()
    {
        if (curWindow != null)
        {
            curWindow.UpdateTipCount();
        }
    }

    public void RemoveAfWindowLists(GameObject window, bool destroyed)
    {
        mWindows.RemoveAll(w => w == null || w.gameObject == window);
        curWindow = mWindows.Count > 0 ? mWindows[mWindows.Count - 1] : null;
    }

    public void Close()
    {
        if (curWindow != null)
        {
            curWindow.Close();
        }
    }

    public void CloseAllAfWindow()
    {
        while (curWindow != null)
        {
            AfWindow window = curWindow;
            window.Close();
            if (curWindow == window)
            {
                RemoveAfWindowLists(window.gameObject, true);
            }
        }
    }
}
