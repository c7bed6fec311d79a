/*
 * Exposes a static Instance that Awake assigns to the component that woke most recently. It
 * declares layout limits, timing constants and show and wait collections, while ClearAll only
 * writes an error-level log entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewFunctionNoticeController : MonoBehaviour {

    private const int MAX_ACHNOTICE_COUNT = 1;	//同时最大显示成就完成个数(1)
    private const int MAX_NOTICE_COUNT = 5; //同时最大显示功能提示数(5)
    private const int INCREASE = 96;	//每个提示框间的坐标相差值
    private const float STARTY = 330.0f;			//第一个开始坐标(330)
    private const float TWEEN_TIME = 0.2f;			//提示框出现、消失时屏幕滑动间隔(0.2)
    private const float FIXED = -0.2f;			//提示框出现、消失时屏幕滑动间隔修正(-0.2)

    //示括成就list
    private List<GameObject> _showAchTips;
    //示括新功能list
    private List<GameObject> _showNotices;
    //等待队列成就list
    private Queue<GameObject> _waitAchTips;
    //等待队列新功能list
    private Queue<GameObject> _waitNotices;
    private NewFunctionNotice _notice;

    private GameObject destroy;

    private static NewFunctionNoticeController _newFuncControl;
    //返回实例
    public static NewFunctionNoticeController Instance
    {
        get { return NewFunctionNoticeController._newFuncControl; }
        // The setter body is empty, so an assignment through Instance has no effect and only Awake
        // sets the backing field.
        private set { }
    }

    void Awake()
    {
        // If a second controller wakes, it replaces the first as Instance.
        _newFuncControl = this;
    }


    //清除所有
    public void ClearAll()
    {
        Debug.LogError("清空所有成就提示！");
    }
}
