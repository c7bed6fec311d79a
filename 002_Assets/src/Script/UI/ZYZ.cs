/*
 * Builds a two-camp ranking board from the blackboard message string, rebuilt on start and
 * whenever notification 16240 arrives. The player's camp comes from the first map ghost of type
 * 999. The code fills the title labels, parses campCount entries per camp and sorts them all by
 * points, highest first. It then instantiates one row prefab per entry under the own-camp or
 * other-camp container. With more than five entries per camp, both panels are clipped and the
 * scroll bars are shown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ZYZ : MonoBehaviour
{
    /// <summary>
    /// Row height in UI units; both the rows and the marker are spaced by it.
    /// </summary>
    const int Height = 32;

    public GameObject mPoint;
    public GameObject ParamPref;
    public UIPanel mCampPanel, oCampPanel;
    public UIScrollBar mCampScroll, oCampScroll;
    public Transform mCampTran, oCampTran;
    public UILabel mCampNum, oCampNum;
    public List<UILabel> mCampLabels = new List<UILabel>();
    public List<UILabel> oCampLabels = new List<UILabel>();

    void Awake()
    {
        ZalvaNo.MsgDispatch.AddListener(16240, refresh);
    }

    void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener(16240, refresh);
    }

    void Start()
    {
        if (Global.mInterClient != null)
        {
            setData(Global.mInterClient.mBlackBoardMsg);
        }
    }

    /// <summary>
    /// Reuses Start to re-read mBlackBoardMsg; the notification payload itself is ignored.
    /// </summary>
    void refresh(object param)
    {
        Start();
    }

    public void setData(string msg)
    {
        ClearAllLabels();
        SetCampDate(msg);
    }

    void SetCampDate(string msg)
    {
        if (Global.mInterClient == null || Global.mInterClient.mMap == null)
            return;
        // Stays 0 if no ghost has type 999; then no title labels are set, and every row goes to
        // the other-camp container because entries carry only camp 1 or 2.
        int campId = 0;
        lock (Global.mInterClient.mMap.mGhosts)
        {
            foreach (InterMsg.InterGhost ghost in Global.mInterClient.mMap.mGhosts.Values)
            {
                if (ghost.mType == 999)
                {
                    campId = ghost.mTeamID;
                    break;
                }
            }
        }
        // The first '_' field is the per-camp entry count; field 1 goes with the "魔族" title, field
        // 2 with "神族", and field 3 fills the third own-camp label.
        string[] strs = msg.Split(new char[] { '_' });
        if (strs.Length > 0)
        {
            //decide camp points count status by msg
            int campCount = 0;
            if (int.TryParse(strs[0], out campCount))
            {
                oCampNum.text = mCampNum.text = campCount.ToString();
                // The marker moves down one row per entry: a count of 3 puts it at y = -26 - 96 =
                // -122.
                mPoint.transform.localPosition = new Vector3(0f, -26f - (campCount * Height));
                //set camp title info
                if (strs.Length > 2)
                {
                    // The own camp is always shown through mCampLabels; camps 1 and 2 swap which
                    // side gets which title.
                    switch (campId)
                    {
                        case 1:
                            mCampLabels[0].text = "神族";
                            mCampLabels[1].text = strs[2];
                            oCampLabels[0].text = "魔族";
                            oCampLabels[1].text = strs[1];
                            break;
                        case 2:
                            mCampLabels[0].text = "魔族";
                            mCampLabels[1].text = strs[1];
                            oCampLabels[0].text = "神族";
                            oCampLabels[1].text = strs[2];
                            break;
                        default:
                            break;
                    }
                    if (strs.Length > 3)
                    {
                        mCampLabels[2].text = strs[3];
                    }
                }
                ClearAllParam();
                List<mParam> data = new List<mParam>();
                // Builds campCount × 2 entries alternating camp 1 and camp 2, where entry i comes
                // from the (i+1)th '#' segment as "name_points"; a missing segment leaves an
                // unnamed zero-point entry.
                for (int i = 0; i < campCount * 2; i++)
                {
                    mParam p = new mParam();
                    if (i % 2 == 0)
                        p.Camp = 1;
                    else p.Camp = 2;
                    string[] m = msg.Split(new char[] { '#' });
                    if (m.Length > i + 1)
                    {
                        string[] n = m[i + 1].Split(new char[] { '_' });
                        if (n.Length > 0)
                        {
                            p.Name = n[0];
                            if (n.Length > 1)
                                int.TryParse(n[1], out p.Point);
                        }
                    }
                    data.Add(p);
                }
                // Bubble sort by points, highest first; the strict comparison keeps equal-point
                // entries in their parsed order.
                for (int i = 0; i < data.Count - 1; i++)
                {
                    for (int j = 0; j < data.Count - i - 1; j++)
                    {
                        if (data[j].Point < data[j + 1].Point)
                        {
                            mParam tempParam = data[j];
                            data[j] = data[j + 1];
                            data[j + 1] = tempParam;
                        }
                    }
                }
                bool drag = false;
                if (campCount > 5) drag = true;
                // Separate 1-based rank counters per side, so each container numbers its rows 1,
                // 2, 3… in sorted order.
                int iM = 1, iO = 1;
                for (int i = 0; i < data.Count; i++)
                {
                    GameObject go = Instantiate(ParamPref) as GameObject;
                    ZYZParam param = go.GetComponent<ZYZParam>();
                    if (data[i].Camp == campId)
                    {
                        go.transform.parent = mCampTran;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = new Vector3(0, -(iM - 1) * Height);
                        param.SetParam(true, iM, data[i].Name, data[i].Point, drag);
                        iM++;
                    }
                    else
                    {
                        go.transform.parent = oCampTran;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = new Vector3(0, -(iO - 1) * Height);
                        param.SetParam(false, iO, data[i].Name, data[i].Point, drag);
                        iO++;
                    }
                }
                SetDragScroll(drag);
            }
        }
    }



    void ClearAllLabels()
    {
        foreach (UILabel l in mCampLabels)
        {
            if (l != null) l.text = string.Empty;
        }
        foreach (UILabel l in oCampLabels)
        {
            if (l != null) l.text = string.Empty;
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so old rows are still children while
    /// the new ones are added.
    /// </summary>
    void ClearAllParam()
    {
        foreach (Transform child in mCampTran)
        {
            if (child != null) Destroy(child.gameObject);
        }
        foreach (Transform child in oCampTran)
        {
            if (child != null) Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Resets both scroll bars and containers to the top; with dragging on, the two panels get 246
    /// × 155 clip regions mirrored around x = 0.
    /// </summary>
    void SetDragScroll(bool drag)
    {
        mCampScroll.value = oCampScroll.value = 0;
        mCampTran.localPosition = oCampTran.localPosition = new Vector3(0, -26);
        if (drag)
        {
            mCampPanel.clipping = UIDrawCall.Clipping.SoftClip;
            mCampPanel.clipOffset = oCampPanel.clipOffset = Vector2.zero;
            mCampPanel.baseClipRegion = new Vector4(123f, -77.5f, 246f, 155f);
            oCampPanel.baseClipRegion = new Vector4(-123f, -77.5f, 246f, 155f);
        }
        else
        {
            mCampPanel.clipping = UIDrawCall.Clipping.None;
        }
        mCampScroll.gameObject.SetActive(drag);
        oCampScroll.gameObject.SetActive(drag);
    }
}

/// <summary>
/// One parsed board entry: player name, points, and camp 1 or 2.
/// </summary>
public class mParam
{
    public string Name;
    public int Point, Camp;
}
