/*
 * A row in the boss refresh list that shows a boss name and, for a boss that is not up, a
 * countdown. SetLabelShow sets the name colour, the target position and the starting seconds. The
 * owning panel then calls UpdateTime each frame, and a click starts auto-pathing to the stored map
 * and coordinates.
 */
using UnityEngine;

public class BossRefreshInfo : MonoBehaviour
{
    public UILabel mBossInfoLab;
    public UILabel mTimeLab;
    private int mX;
    private int mY;
    /// <summary>
    /// Seconds left on the countdown; at 0 the time label is no longer rewritten.
    /// </summary>
    private float curTime = 0;
    string mBossName = string.Empty;
    private string mapID;
    bool isFirst = true;
    
    public void UpdateTime(float deltaTime)
    {
        // Clamping keeps the countdown from going below 0. Once it reaches 0, GUI_UpdateTime stops
        // writing, so the last shown value stays on the label.
        curTime = Mathf.Clamp(curTime - deltaTime, 0, float.MaxValue);
        GUI_UpdateTime();
    }

    void GUI_UpdateTime()
    {
        if (curTime > 0)
        {         
            // Rounds up, so 0.2 s left still shows one second. For example, 125.3 s becomes 126,
            // shown as "(02:06)", and 605 s shows as "(10:05)". Minutes and seconds each get a
            // leading zero when below 10.
            int iTime = (int)Mathf.CeilToInt(curTime);
            if ((int)(iTime / 60) < 10)
            {
                if ((int)(iTime % 60) < 10)
                {
                    mTimeLab.text = "[beb3a7](0"+(int)(iTime / 60)+":0" + (int)(iTime % 60) +")[-]";
                }
                else
                {
                    mTimeLab.text = "[beb3a7](0"+(int)(iTime / 60)+":" + (int)(iTime % 60)+")[-]";
                }
            }
            else
            {
                if ((int)(iTime % 60) < 10)
                {
                    mTimeLab.text = "[beb3a7](" + (int)(iTime / 60) + ":0" + (int)(iTime % 60)+")[-]";
                }
                else
                {
                    mTimeLab.text = "[beb3a7]("+ (int)(iTime / 60) + ":" + (int)(iTime % 60)+")[-]";
                }
            }
      
        }
    }

    /// <summary>
    /// 设置label的显示
    /// </summary>
    /// <param name="bossName">boss名</param>
    /// <param name="isAlive">是否活着 1活着</param>
    /// <param name="time">如果死了时间</param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="mapID">boss的地图</param>
    public void SetLabelShow(string bossName,int isAlive, int time,int x,int y,string mapID)
    {
        mX = x;
        mY = y;
        mBossName = bossName;

        mBossInfoLab.text = bossName;

        // A value of 1 gives a green name, the fixed "已出现" label and no countdown. Any other value
        // starts the countdown at time seconds.
        if (isAlive == 1)
        {
            curTime = 0;

            mBossInfoLab.text = "[00ff00]" + mBossName + "[-]";
            mTimeLab.text = "[00ff00](已出现)[-]";
        }
        else
        {                   
            mBossInfoLab.text = "[beb3a7]" + mBossName + "[-]";
            
            curTime = time;
        }
        this.mapID = mapID;
    }

    void OnClick()
    {       
        // Stops current movement and clears the task, cross-map and auto-fight flags, then paths
        // to the boss position on the stored map.
        DisplayMap.mLastFindMapX = mX;
        DisplayMap.mLastFindMapY = mY;
        DisplayMap.mTarget.StopMove();
        DisplayMap.mIsDoTask = false ;
        DisplayMap.mIsDoingTask = false;
        DisplayMap.mIsCrossAuto = false ;
        DisplayMap.mAutoFightState = 0;
        DisplayMap.mLastFindMap = mapID;
        DisplayMap.CrossAutoFindRoad(mapID, mX, mY, string.Empty, 1, false, false, 0);
    }
}
