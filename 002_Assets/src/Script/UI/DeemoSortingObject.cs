/*
 * On start, copies the inspector-set sortIndex into the attached Renderer's sortingOrder; an
 * object without a Renderer is left unchanged.
 */
using UnityEngine;

public class DeemoSortingObject : MonoBehaviour
{
    //是否自己注入order设置到render上
    public bool isAllowCustom;
    //特殊设定的index
    public int sortIndex;
    //index
    private int curIndex;
    //是否子模块
    private bool isChild;
    //render组件
    private Renderer r;
    void Start()
    {
        if (r == null)
            r = this.GetComponent<Renderer>();

        if (r != null)
            r.sortingOrder = sortIndex;
    }
}
