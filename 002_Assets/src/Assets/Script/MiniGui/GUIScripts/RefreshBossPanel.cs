/*
 * A boss refresh list for the current map. Init deserializes a boss list. CreateBossInfoList then
 * reuses or instantiates one BossRefreshInfo row per boss, sorts and positions them, and starts
 * the per-frame countdowns in Update. Entering a map (message 16128) records the map id and, if
 * the content is showing, destroys every row and hides it. Awake stores the component in the
 * static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;
using PublicCopy;
using System.IO;

/// <summary>
/// Boss刷新面板
/// </summary>
public class RefreshBossPanel : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static RefreshBossPanel instance;
    /// <summary>
    /// 打开Boss列表转向
    /// </summary>
    public Transform mTurn;
    /// <summary>
    /// 右上角的boss UI
    /// </summary>
    public GameObject mContent;
    /// <summary>
    /// 展开后的boss列表
    /// </summary>
    public GameObject mBossList;
    /// <summary>
    /// BossLabel 的预制件
    /// </summary>
    public BossRefreshInfo mBossInfoPreb;
    /// <summary>
    /// 第一层
    /// </summary>
    public Transform mGridTransform;
    /// <summary>
    /// 滚动条
    /// </summary>
    public UIScrollView mSrollView;
    /// <summary>
    /// 排序的ID
    /// </summary>
    private int curSortID = 0;
    /// <summary>
    /// 存放当前的boss信息
    /// </summary>
    List<BossRefreshInfo> bossInfoObjList = new List<BossRefreshInfo>();
    /// <summary>
    /// 当前地图的id
    /// </summary>
    private string mapID;
    public class BossSort
    {
        public Transform tran;
        public int sortIndex;
    }
    List<BossSort> aliveBossList = new List<BossSort>();
    List<BossSort> dieBossList = new List<BossSort>();
    /// <summary>
    /// 是否在更新时间
    /// </summary>
    bool isUpdating = false;


    #region UNITY_FUNTIONS
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        mBossList.SetActive(true);
        MsgDispatch.AddListener(16128, OnMapEnter);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(16128, OnMapEnter);
    }
    /// <summary>
    /// 进入地图时记录地图id并清空boss列表
    /// </summary>
    /// <param name="param"></param>
    private void OnMapEnter(object param = null)
    {
        // param must be an InterMap. The cast throws on any other type, and the default null
        // throws on the next line. If the content is hidden, the old rows are kept for reuse.
        InterMap info = (InterMap)param;
        mapID = info.mMap_ID;
        if (mContent.activeSelf)
        {
            Clear();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // isUpdating is true only between CreateBossInfoList and Clear. Rows left inactive after
        // the list shrank get no ticks.
        if (isUpdating)
        {
            for (int i = 0, j = bossInfoObjList.Count; i < j; i++)
            {
                if (bossInfoObjList[i].gameObject.activeSelf)
                {
                    bossInfoObjList[i].UpdateTime(Time.deltaTime * Time.timeScale);
                }
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="stream"></param>
    public void Init(Stream stream)
    {
        mContent.SetActive(true);
        Msg_S_C_Send_Wzsd_Boss_Info p = Global.ProtoDeserialize<Msg_S_C_Send_Wzsd_Boss_Info>(stream);
        List<sWzsdBossInfo> bossInfoList = p.bossList;
        CreateBossInfoList(bossInfoList);
    }
    /// <summary>
    /// 创建boss信息列表
    /// </summary>
    private void CreateBossInfoList(List<sWzsdBossInfo> bossInfoList)
    {
        // curSortID is rebuilt as the count of entries added to aliveBossList, so the other list
        // can be placed directly below them.
        curSortID = 0;

        aliveBossList.Clear();
        dieBossList.Clear();

        for (int i = 0; i < bossInfoList.Count; i++)
        {
            // Rows are reused by index, and extra rows are instantiated under mGridTransform. Rows
            // beyond the new count are deactivated, not destroyed.
            if (i < bossInfoObjList.Count)
            {
                bossInfoObjList[i].gameObject.SetActive(true);
                SortAdd(bossInfoObjList[i].transform, bossInfoList[i].nBossIsDead, bossInfoList[i].nSort, bossInfoList[i].nBossReliveTime);
                bossInfoObjList[i].SetLabelShow(bossInfoList[i].strBossName, bossInfoList[i].nBossIsDead, bossInfoList[i].nBossReliveTime, bossInfoList[i].nPosX, bossInfoList[i].nPosY, mapID);
            }
            else
            {
                BossRefreshInfo bossInfo = UnityEngine.Object.Instantiate(mBossInfoPreb) as BossRefreshInfo;
                bossInfo.transform.parent = mGridTransform;
                bossInfo.transform.localScale = Vector3.one;
                SortAdd(bossInfo.transform, bossInfoList[i].nBossIsDead, bossInfoList[i].nSort, bossInfoList[i].nBossReliveTime);
                bossInfo.SetLabelShow(bossInfoList[i].strBossName, bossInfoList[i].nBossIsDead, bossInfoList[i].nBossReliveTime, bossInfoList[i].nPosX, bossInfoList[i].nPosY, mapID);
                bossInfoObjList.Add(bossInfo);
            }
        }
        for (int i = bossInfoList.Count; i < bossInfoObjList.Count; i++)
        {
            bossInfoObjList[i].gameObject.SetActive(false);
        }
        Sort(aliveBossList);
        Sort(dieBossList);
        // Example: three entries in aliveBossList and two in dieBossList put the first group at y
        // 0, -46 and -92, and the second at -138 and -184.
        SetPosition(aliveBossList, 0);
        SetPosition(dieBossList, curSortID);
        isUpdating = true;

        // Called after every row has been placed, so it works on the new layout.
        mSrollView.ResetPosition();
    }

    /// <summary>
    /// The isAlive argument receives nBossIsDead. A value of 1 goes to aliveBossList, keyed by
    /// sortID, and raises curSortID. Any other value goes to dieBossList, keyed by the relive time.
    /// </summary>
    private void SortAdd(Transform tran, int isAlive, int sortID, int time)
    {
        if (isAlive == 1)
        {
            BossSort bs = new BossSort();
            bs.tran = tran;
            bs.sortIndex = sortID;
            aliveBossList.Add(bs);
            curSortID++;
        }
        else
        {
            BossSort bs = new BossSort();
            bs.tran = tran;
            bs.sortIndex = time;
            dieBossList.Add(bs);
        }
    }

    private void SetPosition(List<BossSort> mBossList, int sortID)
    {
        for (int i = 0; i < mBossList.Count; i++)
        {
            mBossList[i].tran.localPosition = new Vector3(0, -(46 * (i + sortID)), 0);
        }
    }

    /// <summary>
    /// A bubble sort, ascending by sortIndex, that repeats passes until one pass makes no swap;
    /// equal keys keep their order. Keys 30, 10, 20 become 10, 20, 30 in one pass, and a second
    /// pass with no swaps ends the loop.
    /// </summary>
    private void Sort(List<BossSort> mBossList)
    {
        if (mBossList.Count < 2)
        {
            return;
        }

        bool hadChanged = true;
        BossSort tempBoss = new BossSort();
        do
        {
            hadChanged = false;
            for (int i = 0; i < mBossList.Count - 1; i++)
            {
                if (mBossList[i].sortIndex > mBossList[i + 1].sortIndex)
                {
                    tempBoss = mBossList[i];
                    mBossList[i] = mBossList[i + 1];
                    mBossList[i + 1] = tempBoss;
                    hadChanged = true;
                }
            }
        } while (hadChanged);
    }
    #endregion
    #region UI_INTERFACES
    /// <summary>
    /// 展开或收起boss列表
    /// </summary>
    public void OpenOrHideBossList()
    {
        if (mBossList.activeSelf)
        {
            mBossList.SetActive(false);
        }
        else
        {
            mBossList.SetActive(true);
        }
    }

    #endregion

    /// <summary>
    /// Destroys every row, so the next Init instantiates fresh ones. It also hides the content,
    /// re-opens the expanded list and stops the countdowns.
    /// </summary>
    private void Clear()
    {
        foreach (var m in bossInfoObjList)
        {
            Destroy(m.gameObject);
        }
        bossInfoObjList.Clear();

        mContent.SetActive(false);
        mBossList.SetActive(true);

        isUpdating = false;
    }
}
