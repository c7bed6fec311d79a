/*
 * Opens and closes UI panels described by a table loaded once into panelDataDic; each entry has a
 * prefab path, parent panels and numeric close conditions. Before a new panel appears,
 * HandleOtherUI hides its open parents into hideDic and destroys the open panels its conditions
 * select. Close destroys a panel and shows its hidden parents again. displayDic holds what is on
 * screen, and openTaskList holds the names whose load is pending. "afmenu" is never instantiated
 * here; it is shown and hidden through the two FullShiled callbacks and a broadcast message.
 */
global using UIManager = AFUIManager;
using UnityEngine;
using System;
using ZalvaNo;
using System.Collections.Generic;

public class AFUIManager
{
    private static AFUIManager instance;

    public delegate object LoadResourceDelegate(string url, ZalvaNo.LoadCallback loadCompleted, object param, bool IsSaveFile = false, string manageTag = null, bool needDecode = true);
    public delegate void OpenCallBack( GameObject go );
    public delegate void FullShiledOpenImpl(object param);
    public delegate void FullShiledCloseImpl(bool all);
    public delegate void InitCallBack(GameObject go, object param);

    /// <summary>
    /// Private so the only instance comes from GetInstance; the panel table is read once here.
    /// </summary>
    private AFUIManager()
    {
        LoadPanelTable();
    }

    public static AFUIManager GetInstance()
    {
        if( instance == null )
        {
            instance = new AFUIManager();
        }
        return instance;
    }

    private Dictionary<string,AFUIData> panelDataDic = new Dictionary<string, AFUIData>();
    private Dictionary<string, GameObject> displayDic = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> hideDic    = new Dictionary<string, GameObject>();
    private Transform winTransform;
    
    LoadResourceDelegate LoadResourceFunction;
    
    public void Open(string name, object param, OpenCallBack callBack = null, bool save = false, bool delayToHandleOtherUI = false)
    {
        Open(name, param, UIRoot, callBack, save, delayToHandleOtherUI);
    }
    
    public void Open( string name, object param, Transform transform, OpenCallBack callBack = null, bool save = false, bool delayToHandleOtherUI = false, InitCallBack initCallBack = null )
    {
        if(isLocked)
        {
            Debug.Log("界面锁定中，无法打开");
            return;
        }
        
        if(!panelDataDic.ContainsKey(name))
        {
            return;
        }
        
        // A panel already on screen is not opened twice, but afmenu may be opened again so its
        // open callback runs again.
        if(displayDic.ContainsKey(name) && !name.Equals("afmenu"))
        {
            return;
        }
        
        AFUIData data = panelDataDic[name];
        // By default other panels are hidden or closed before the load; with delayToHandleOtherUI
        // this waits until LoadResourceDone.
        if(!delayToHandleOtherUI) { HandleOtherUI(data); }

        if(name.Equals("afmenu"))
        {
            if(fullShiledOpenImpl != null)
            {
                fullShiledOpenImpl(param);
            }
            // afmenu is tracked with a null object, because no GameObject of its own is created
            // here.
            displayDic[name] = null;
            return;
        }

        OpenParam op = new OpenParam();
        op.panelData = data;
        op.param = param;
        op.transform = transform;
        op.openCallBack = callBack;
        op.delayToHandleOtherUI = delayToHandleOtherUI;
        op.initCallBack = initCallBack;

        // Registered as pending before loading, so that other panels finishing in the meantime see
        // it in CheckWillBeClose.
        openTaskList.Add(name);
        object retval = LoadResourceFunction( assertPath + data.path, LoadResourceDone, op, save, null, false );
        // A non-null result means the asset is already available, so the open is finished at once;
        // a null result drops the pending entry.
        if( retval != null )
        {
            LoadResourceDone( retval, op );
        }
        else
        {
            openTaskList.Remove(name);
        }
    }

    string assertPath;

    List<string> openTaskList = new List<string>();

    /// <summary>
    /// Completes an open. It removes the pending entry, then gives up if the result is not a
    /// UnityEngine.Object or if a still-pending panel would close this one. Otherwise it
    /// instantiates the panel, initialises it through AFUI, runs both callbacks and queues
    /// AFUIManager_OpenPanelSucceed for the next MsgModule update.
    /// </summary>
    private void LoadResourceDone(object retval, object param )
	{
        OpenParam op = (OpenParam)param;
        if(op.delayToHandleOtherUI)
        {
            HandleOtherUI(op.panelData);
        }
        
        // Removed before CheckWillBeClose, because otherwise a condition such as ">=" would match
        // the panel against itself and it would never appear.
        openTaskList.Remove(op.panelData.name);
        UnityEngine.Object asset = retval as UnityEngine.Object;
        if(asset == null)
        {
            return;
        }
        if(CheckWillBeClose(op))
        {
            return;
        }
        GameObject go = CreatePanel(op, asset);
        if (go == null)
        {
            return;
        }
        AFUI afUI = go.GetComponent<AFUI>();
        if (afUI != null)
		{
            afUI.AFUIInit(op.param);
		}
        if(op.openCallBack != null)
        {
            op.openCallBack(go);
        }
        if(op.initCallBack != null)
        {
            op.initCallBack(go, op.param);
        }

        MsgDispatch.SendMsg("AFUIManager_OpenPanelSucceed", null);
    }
    
    /// <summary>
    /// True when any panel still loading has a condition that selects this one. Example: pending
    /// {type 2, value 5, "&gt;"} against this panel's {type 2, value 3} gives 5 &gt; 3, so this
    /// panel is skipped.
    /// </summary>
    private bool CheckWillBeClose(OpenParam op)
    {
        for(int i = 0; i < openTaskList.Count; i++)
        {
            string name = openTaskList[i];
            AFUIData data = panelDataDic[name];
            if( IsNeedToBeClose( data, op.panelData ) )
            {
                return true;
            }
        }
        
        return false;
    }
    
    private GameObject CreatePanel(OpenParam op, UnityEngine.Object asset)
    {
        GameObject go = UnityEngine.Object.Instantiate(asset) as GameObject;
        if(go == null )
        {
            Debug.Log("Instantiate asset result is null!");
            return null;
        }
        
        // Parenting happens before the scale and position reset, so both end up relative to the UI
        // root or the given parent.
        go.transform.parent = op.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        if (op.panelData == null)
        {
            Debug.Log("op.panelData is null");
            return null;
        }
        if (op.panelData.name == null)
        {
            Debug.Log("op.panelData.name is null");
            return null;
        }

        if (displayDic.ContainsKey(op.panelData.name))
        {
            Debug.Log("一个name为:" + op.panelData.name + "的界面已存在");
        }
        else
        {
            displayDic.Add(op.panelData.name, go);
        }
        return go;
    }

    /// <summary>
    /// Runs for the panel being opened. Each displayed panel listed among its parents is hidden and
    /// moved to hideDic, and each one that its conditions select is destroyed. In both cases the
    /// panel leaves displayDic.
    /// </summary>
    private void HandleOtherUI(AFUIData selfData)
    {
        List<string> removeList = new List<string>();
        foreach( KeyValuePair<string, GameObject> pair in displayDic)
        {
            AFUIData panelData = panelDataDic[pair.Key];
            if( IsParentUI( selfData, panelData ) )
            {
                if(panelData.name.Equals("afmenu"))
                {
                    // Sent with executeRightNow, so the menu is hidden before this method returns
                    // rather than on the next update.
                    MsgDispatch.SendMsg("AFUIManager_HideAFMenu", null, true);
                }
                else
                {
				    pair.Value.SetActive(false);
                }

                if(!hideDic.ContainsKey(pair.Key))
                {
                    hideDic.Add( pair.Key, pair.Value );
                }
                if(!removeList.Contains(pair.Key))
                {
                    removeList.Add(pair.Key);
                }
            }
            else if( IsNeedToBeClose( selfData, panelData ) )
            {
                if(panelData.name.Equals("afmenu"))
                {
                    if(fullShiledCloseImpl != null)
                    {
                        fullShiledCloseImpl(false);
                    }
                }
                else
                {
				    UnityEngine.Object.Destroy( pair.Value );
                }

                // Keys are collected here and removed after the loop, because changing displayDic
                // while enumerating it throws.
                removeList.Add(pair.Key);
            }
        }

        for(int i = 0; i < removeList.Count; i++)
        {
            displayDic.Remove(removeList[i]);
        }
    }

    /// <summary>
    /// A panel counts as a parent only if its name appears in self's table entry.
    /// </summary>
    private bool IsParentUI(AFUIData self, AFUIData target)
    {
        return self.parentList.Contains(target.name);
    }
    
    /// <summary>
    /// One satisfied condition of self is enough to close target.
    /// </summary>
    private bool IsNeedToBeClose(AFUIData self, AFUIData target)
    {
        List<AFUICondition> conList = self.conditionList;
        for(int i = 0; i < conList.Count; i++)
        {
            if(IsConditionSatisfy(conList[i], target))
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// A condition applies only when target has one with the same conditionType. Self's value is
    /// then compared with target's using self's operator; for example, self {1, 4, "=="} against
    /// target {1, 4} gives true.
    /// </summary>
    private bool IsConditionSatisfy(AFUICondition selfCondition, AFUIData target)
    {
        AFUICondition targetCondition = TryGetCondition(target, selfCondition.conditionType);
        
        if(targetCondition == null)
        {
            return false;
        }
        
        return IsCompareSatisfy(selfCondition, targetCondition);
    }
    
    private AFUICondition TryGetCondition(AFUIData target, int conditionType)
    {
        // The first condition of the given type wins; later ones with the same type are ignored.
        List<AFUICondition> conList = target.conditionList;
        for(int i = 0; i < conList.Count; i++)
        {
            AFUICondition con = conList[i];
            if(con.conditionType == conditionType)
            {
                return con;
            }
        }
        return null;
    }
    
    private bool IsCompareSatisfy(AFUICondition selfCondition, AFUICondition targetCondition)
    {
        int v1 = selfCondition.value;
        int v2 = targetCondition.value;
        string ct = selfCondition.compareType;

        switch(ct)
        {
            case ">":
                return v1 > v2;
            case ">=":
                return v1 >= v2;
            case "<":
                return v1 < v2;
            case "<=":
                return v1 <= v2;
            case "==":
                return v1 == v2;
            case "!=":
                return v1 != v2;
            // "<>" is accepted but never matches, unlike "!=".
            case "<>":
                return false;
            default:
                // Any other operator string is logged and treated as not satisfied.
                Debug.Log("AFUIManager : Illegal compareType :" + ct);
                break;
        }
        
        return false;
    }


    /// <summary>The panel table that ships with the game (Resources/UI/PanelTable): name, prefab path, parents,
    /// close conditions.</summary>
    private void LoadPanelTable()
    {
        // Panels load synchronously from Resources, and their table paths are relative to
        // UI/Panels/.
        LoadResourceFunction = LoadFromResources;
        assertPath = "UI/Panels/";
        TextAsset table = Resources.Load<TextAsset>("UI/PanelTable");
        if (table == null)
        {
            return;
        }
        // The table is a JSON array. Each entry needs name and path, while parents and conditions
        // (type, value, compare) are optional.
        foreach (LitJson.JsonData entry in LitJson.JsonMapper.ToObject(table.text))
        {
            AFUIData data = new AFUIData();
            data.name = (string)entry["name"];
            data.path = (string)entry["path"];
            if (entry.ContainsKey("parents"))
            {
                foreach (LitJson.JsonData parent in entry["parents"])
                {
                    data.parentList.Add((string)parent);
                }
            }
            if (entry.ContainsKey("conditions"))
            {
                foreach (LitJson.JsonData c in entry["conditions"])
                {
                    AFUICondition condition = new AFUICondition();
                    condition.conditionType = (int)c["type"];
                    condition.value = (int)c["value"];
                    condition.compareType = (string)c["compare"];
                    data.conditionList.Add(condition);
                }
            }
            // A later entry with the same name replaces the earlier one.
            panelDataDic[data.name] = data;
        }
    }

    /// <summary>A panel's prefab from Resources (a blank one where its prefab does not ship).</summary>
    private static object LoadFromResources(string url, ZalvaNo.LoadCallback loadCompleted, object param, bool IsSaveFile, string manageTag, bool needDecode)
    {
        // The callback, param and flags are ignored and the result is returned directly. It is
        // null when nothing loads at that path, which Open treats as a failed open.
        return Resources.Load<GameObject>(url);
    }

    /// <summary>The UI root panels go under: the scene's "UI" object.</summary>
    private Transform UIRoot
    {
        get
        {
            // Cached after the first hit. While no "UI" object exists this stays null and the
            // search repeats on each access.
            if (winTransform == null)
            {
                GameObject ui = GameObject.Find("UI");
                winTransform = ui != null ? ui.transform : null;
            }
            return winTransform;
        }
    }

    /// <summary>Opens a panel under the UI root, or under the parent given in place of the open callback
    /// (the login panels go under the login root); a panel of the older kind (CustomBehavior) takes the parameter
    /// (Init) unless the caller initialises it.</summary>
    public void OpenCommon(string name, object param = null, object callBackOrParent = null, InitCallBack initCallBack = null, bool save = false)
    {
        // callBackOrParent is either a Transform or an OpenCallBack. The cast that does not match
        // yields null, so only one of parent and callback is used.
        Transform parent = callBackOrParent as Transform;
        // When no init callback is given, InitCustom runs after AFUIInit and after the open
        // callback.
        Open(name, param, parent ?? UIRoot, callBackOrParent as OpenCallBack, save, false, initCallBack ?? InitCustom);
    }

    static void InitCustom(GameObject go, object param)
    {
        CustomBehavior panel = go.GetComponent<CustomBehavior>();
        if (panel != null)
        {
            panel.Init(param);
        }
    }

    public void Close(string name)
    {
        // afmenu has no object to destroy. It is closed through the close callback, and only when
        // it is marked as displayed.
        if (name.Equals("afmenu"))
        {
            if (displayDic.ContainsKey(name) && fullShiledCloseImpl != null)
            {
                fullShiledCloseImpl(false);
            }
            displayDic.Remove(name);
            ShowHidden(name);
            return;
        }
        // Dropping the pending entry keeps a panel that is still loading out of other panels'
        // CheckWillBeClose.
        openTaskList.Remove(name);
        GameObject go;
        if (displayDic.TryGetValue(name, out go))
        {
            displayDic.Remove(name);
            if (go != null)
            {
                UnityEngine.Object.Destroy(go);
            }
            ShowHidden(name);
        }
    }

    /// <summary>Shows again the panels that the closed one hid.</summary>
    private void ShowHidden(string closed)
    {
        AFUIData data;
        if (!panelDataDic.TryGetValue(closed, out data))
        {
            return;
        }
        // Each parent found in hideDic goes back on screen and into displayDic; parents that were
        // destroyed instead stay closed.
        foreach (string parent in data.parentList)
        {
            GameObject go;
            if (!hideDic.TryGetValue(parent, out go))
            {
                continue;
            }
            hideDic.Remove(parent);
            if (parent.Equals("afmenu"))
            {
                if (fullShiledOpenImpl != null)
                {
                    fullShiledOpenImpl(null);
                }
            }
            else if (go != null)
            {
                go.SetActive(true);
            }
            displayDic[parent] = go;
        }
    }

    public void CloseAll(string except)
    {
        string name;
        // The key list is rebuilt on each pass because Close changes displayDic, and ShowHidden
        // may bring hidden panels back into it; those are then closed too. The loop stops when
        // only except remains, and a null except closes everything.
        while ((name = new List<string>(displayDic.Keys).Find(key => key != except)) != null)
        {
            Close(name);
        }
    }

    public void CloseAllAfwindow()
    {
        if (fullShiledCloseImpl != null)
        {
            fullShiledCloseImpl(true);
        }
        // Only the afmenu entry is dropped; other panels and hideDic are left as they are.
        displayDic.Remove("afmenu");
    }

    public void SetFullShiledOpenImpl(FullShiledOpenImpl impl)
    {
        fullShiledOpenImpl = impl;
    }

    public void SetFullShiledCloseImpl(FullShiledCloseImpl impl)
    {
        fullShiledCloseImpl = impl;
    }

    private FullShiledOpenImpl fullShiledOpenImpl;
    private FullShiledCloseImpl fullShiledCloseImpl;


    bool isLocked;
    
    /// <summary>
    /// Carries one open request's arguments through the load so that LoadResourceDone can finish
    /// it.
    /// </summary>
    public class OpenParam
    {
        public AFUIData panelData;
        public object param;
        public Transform transform;
        public OpenCallBack openCallBack;
        public bool delayToHandleOtherUI;
        public InitCallBack initCallBack;
    }
}
