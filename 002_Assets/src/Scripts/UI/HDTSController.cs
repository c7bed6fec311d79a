/*
 * Shows or hides menu buttons by feature state. Each child under buttonRoots is keyed by the text
 * of its "title" label, and UpdateButtonState sets each button active per Global.CheckFunActive,
 * then repositions both grids. Awake builds the map, publishes the singleton and listens for
 * MSG_FunctionUpdated, which refreshes only the named feature's button.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;

public class HDTSController : MonoBehaviour {

    public static HDTSController Instance;
    
    public UIMsgReceive _UIMsgReceive;
    public UIGrid m_topGrid;
    public UIGrid m_downGrid;
    public List<Transform> buttonRoots;

    public Dictionary<string, GameObject> buttonMap = new Dictionary<string, GameObject>();

	// Use this for initialization
	void Awake () {
        // The map is built and refreshed before Instance is published and the listener added.
        InitButtonMap();
        Instance = this;
        MsgDispatch.AddListener((int)GameMsg.MsgType.MSG_FunctionUpdated, FunctionHandler);
	}
    
    /// <summary>
    /// A null or empty speFun refreshes every button. Otherwise only the mapped button is
    /// refreshed, and unknown names are ignored. Both grids are repositioned either way.
    /// </summary>
    public void UpdateButtonState(string speFun = null)
    {//更新所有按钮状态
        if (string.IsNullOrEmpty(speFun))
        {
            foreach (KeyValuePair<string, GameObject> kv in buttonMap)
            {
                kv.Value.SetActive(Global.CheckFunActive(kv.Key));
            }
        }
        else
        {
            GameObject tmpGameObject = null;
            if(buttonMap.TryGetValue(speFun, out tmpGameObject)){
                tmpGameObject.SetActive(Global.CheckFunActive(speFun));
            }
        }
        m_topGrid.Reposition();
        m_downGrid.Reposition();
    }

    void InitButtonMap() {//初始化映射表
    	foreach(Transform root in buttonRoots) {
    		foreach(Transform item in root) {
                // Every child of a root must have a child named "title". Buttons with an empty
                // title are skipped, and for duplicate titles the first button wins.
                UILabel mLabel = item.Find("title").GetComponent<UILabel>();
                if (mLabel && !string.IsNullOrEmpty(mLabel.text) && !buttonMap.ContainsKey(mLabel.text)) {
                    buttonMap.Add(mLabel.text, item.gameObject);
                }
            }    		
    	}
        UpdateButtonState();
    }
    void FunctionHandler(object param)
    {
        FunctionManager.Fun fun = (FunctionManager.Fun)param;
        UpdateButtonState(fun.name);
    }
    /// <summary>
    /// Hides every mapped button without repositioning the grids.
    /// </summary>
    public void Clear()
    {
        foreach(GameObject button in  buttonMap.Values)
        {
            button.SetActive(false);
        }
    }
}
