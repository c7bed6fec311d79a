/*
 * Coordinates the chapter cards so that opening one splits the list. Cards up to the chosen one
 * move under leftParent and later ones under rightParent, and both groups slide to the marks to
 * make room for the info panel. SetChoseObject uses the current selection and isOpen to open,
 * close or switch. Closing slides the right group back, and InitRingTaskListPos returns every card
 * to the grid. Colliders are off while the groups move.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class RingTaskList : MonoBehaviour
{
    public Transform leftMark;
    public Transform rightMark;
    public Transform markParent;

    public Transform leftParent;
    public Transform rightParent;
    public Transform grid;
    public List<GameObject> ringTask;

    private GameObject beClickObject;
    /// <summary>
    /// This card's panel is closed when the selection switches to another card.
    /// </summary>
    private GameObject lastBeClickObject;

    public UIScrollView scroll;

    /// <summary>
    /// Becomes true only when the opening slide completes, and false when the cards return to the
    /// grid.
    /// </summary>
    private bool isOpen;

    private float aniSpeed = 0.3f;

    [HideInInspector]
    public bool isClickSameObj = true;

    public void SetChoseObject(GameObject obj)//当点击任务块时
    {
        if (beClickObject != null)
        {
            if (obj == beClickObject) //如果点击的是同一个已经展开的object,则关闭并返回,初始化lastBeClickObject != null,beClickObject = null
            {
                isClickSameObj = true;
                
                if (isOpen)//当已经显示出整个界面的时候,可移动的(展开并未选中)
                {
                    CloseTaskInfo(true);
                    obj.GetComponent<RingTask>().CloseTaskInfoPanel();
                }
                else//否则为已经展开并选中(即为展开任务信息界面状态)
                {
                    // Reached when the same card is clicked while the list is not fully open, for
                    // example after its panel was closed, so it opens again.
                    OpenTaskInfo();
                }
            }
            else//点击的是另外的object,且已经展开,则选中当前点击项并关闭之前选项,并记录上一点击项
            {
                if (isOpen)
                {
                    // The close ends in InitRingTaskListPos, which sees isClickSameObj false and
                    // opens the newly chosen card.
                    CloseTaskInfo(true);
                    lastBeClickObject.GetComponent<RingTask>().CloseTaskInfoPanel();
                    lastBeClickObject = obj;
                    beClickObject = obj;
                    isClickSameObj = false;
                }
                else
                {
                    lastBeClickObject = obj;
                    beClickObject = obj;
                    OpenTaskInfo();
                }
            }
        }
        else
        {
            lastBeClickObject = obj;
            beClickObject = obj;
            isClickSameObj = true;
            OpenTaskInfo();
        }
    }
    public void OpenTaskInfo()
    {
        // The marks sit under the grid while their x positions are read as tween targets, and they
        // return to markParent at the end.
        leftMark.parent = grid;
        rightMark.parent = grid;

        scroll.restrictWithinPanel = false;
        scroll.enabled = false;
        SetRingTaskCol(false);
        beClickObject.GetComponent<RingTask>().OpenTaskInfoPanel();
        int curIndex = ringTask.IndexOf(beClickObject);
        // leftParent goes to the chosen card and rightParent to the next one. For the last card,
        // rightParent keeps its old position and holds no cards.
        leftParent.localPosition = beClickObject.transform.localPosition;
        if (curIndex < ringTask.Count - 1)
        {
            rightParent.localPosition = ringTask[curIndex + 1].transform.localPosition;
        }
        for (int i = 0; i < ringTask.Count; i++)
        {
            if (i <= curIndex)
            {
                ringTask[i].transform.parent = leftParent;
            }
            else
            {
                ringTask[i].transform.parent = rightParent;
            }
        }
        // Only the right tween's completion sets isOpen and turns colliders back on, and both
        // tweens share one duration.
        leftParent.DOLocalMoveX(leftMark.localPosition.x, aniSpeed, false);
        rightParent.DOLocalMoveX(rightMark.localPosition.x, aniSpeed, false).OnComplete(
            () =>
            {
                isOpen = true;//完全展开
                SetRingTaskCol(true);
            }
            );
        leftMark.parent = markParent;
        rightMark.parent = markParent;
    }

    public void CloseTaskInfo(bool needAni = true)
    {
        //当关闭时暂时禁用所有任务的碰撞盒
        SetRingTaskCol(false);
        if (needAni)
        {
            // Only the right group slides back, by 539 units. The left group is not moved before
            // the cards return to the grid.
            rightParent.DOLocalMoveX(rightParent.localPosition.x - 539, aniSpeed, false).OnComplete(
                () =>
                {
                    InitRingTaskListPos();
                }
                );
        }
        else
        {
            rightParent.localPosition = new Vector3(rightParent.localPosition.x - 539, rightParent.localPosition.y, rightParent.localPosition.z);
            InitRingTaskListPos();
        }        
    }
    void InitRingTaskListPos()
    {
        //走到这里来说明已经点击了返回键或整个panel发生偏移,此时需要重新启用碰撞盒
        SetRingTaskCol(true);
        scroll.enabled = true;
        isOpen = false;
        for (int i = 0; i < ringTask.Count; i++)
        {
            // Reparenting leaves leftParent and rightParent where they are, and each open
            // positions them again.
            ringTask[i].transform.parent = grid;
        }
        if(!isClickSameObj)//如果不是当前选中的项则继续,不关闭打开即重新选中(上次点击项未改变,回到选中起始位置)
        {
            OpenTaskInfo();
        }
    }
    void SetRingTaskCol(bool result)
    {
        for (int i = 0; i < ringTask.Count; i++)
        {
            // Every card must carry a BoxCollider, because the GetComponent result is used without
            // a check.
            ringTask[i].GetComponent<BoxCollider>().enabled = result;
        }
    }
}
