using UnityEngine;
using ZalvaNo;

/// <summary>
/// The content area of the afmenu window: the panel of the chosen menu item, made from its prefab
/// (Resources) and given the window's parameter as an AFUI panel is, or, as a menu panel (CustomBehavior), the
/// parameter (Init) and the menu it shows (Requestor).
/// </summary>
public class AfMenuContent : MonoBehaviour
{
    public GameObject curContent;
    public FullShieldWindowMsg curMsg;

    public void SetWhichMenu(FullShieldWindowMsg msg)
    {
        curMsg = msg;
    }

    public void RemoveCurrent()
    {
        if (curContent != null)
        {
            Destroy(curContent);
            curContent = null;
        }
    }

    public void ShowPanel(string path, object param, int depth)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("no panel " + path);
            return;
        }
        curContent = Instantiate(prefab) as GameObject;
        curContent.transform.parent = transform;
        curContent.transform.localPosition = Vector3.zero;
        curContent.transform.localScale = Vector3.one;
        foreach (UIPanel panel in curContent.GetComponentsInChildren<UIPanel>(true))
        {
            panel.depth += depth;
        }
        AFUI afUI = curContent.GetComponent<AFUI>();
        if (afUI != null)
        {
            afUI.AFUIInit(param);
        }
        CustomBehavior content = curContent.GetComponent<CustomBehavior>();
        if (content != null)
        {
            content.Init(param);
            content.Requestor(curMsg);
        }
    }
}
