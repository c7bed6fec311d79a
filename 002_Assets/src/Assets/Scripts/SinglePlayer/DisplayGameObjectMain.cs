using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// The player's own character on the map: it walks and runs cell by cell (telling the server each step),
/// follows a found road to a cell or the joystick's direction, and attacks its target with the skills the hook and the buttons give it.
/// </summary>
public class DisplayGameObjectMain : DisplayObjectPlayer
{
    public DisplayPixesObject AttackTarget;
    public TabEffect mTabEffect;
    public HookController _hookController;
    public int mNewUpdateGap = 100;
    public bool mShowAutoFind;
    public int mAutoFindByWalk;
    public bool mIrremovable;
    public bool mMofadunbegin;
    public bool SpeedUp;
    public int SpeedUpParam;
    public float mStepTime = 0.6f;
    public int mDefaultSkill = 100;

    private GameObject mTargetRing;
    private List<Vector2> mRoad;
    private int mRoadIndex;
    private int mGotoRange;
    private float mNextStep;

    /// <summary>
    /// Only the signs of the offset count, so a far cell gives the direction toward it: from (5,5)
    /// to (9,3) the signs are (1,-1). Returns -1 for the same cell or when no DirX/DirY pair
    /// matches.
    /// </summary>
    public static int GetDir(int fromX, int fromY, int toX, int toY)
    {
        int dx = System.Math.Sign(toX - fromX);
        int dy = System.Math.Sign(toY - fromY);
        for (int i = 0; i < ToolsAStar.DirX.Length; i++)
        {
            if (ToolsAStar.DirX[i] == dx && ToolsAStar.DirY[i] == dy)
            {
                return i;
            }
        }
        return -1;
    }

    public void SetTargetRing(GameObject ring)
    {
        mTargetRing = ring;
    }

    public void InitLoad()
    {
        mState = Actions.ACT_STAND;
        mRoad = null;
    }

    /// <summary>One cell in a direction, told to the server.</summary>
    public void walk(int dir)
    {
        Step(dir, 1);
    }

    /// <summary>Two cells in a direction, told to the server.</summary>
    public void run(int dir)
    {
        Step(dir, 2);
    }

    /// <summary>
    /// Every cell passed is checked, not only the last, so a run over a blocked middle cell is
    /// refused. When a step is refused, nothing is sent and the position stays.
    /// </summary>
    void Step(int dir, int cells)
    {
        if (mIrremovable || dir < 0 || dir >= ToolsAStar.DirX.Length)
        {
            return;
        }
        // E.g. a run (two cells) from (10,10) along DirX 1, DirY 0 ends at (12,10).
        int newx = mLogicPositionX + ToolsAStar.DirX[dir] * cells;
        int newy = mLogicPositionY + ToolsAStar.DirY[dir] * cells;
        for (int i = 1; i <= cells; i++)
        {
            int block = DisplayMap.GetBlockLogic(mLogicPositionX + ToolsAStar.DirX[dir] * i, mLogicPositionY + ToolsAStar.DirY[dir] * i);
            // Above CONNPASS never passes; above FREEPASS passes only with mWalkThrow.
            if (block > GameConstant.CONNPASS || (block > GameConstant.FREEPASS && !mWalkThrow))
            {
                return;
            }
        }
        mPlayer.Direction = dir;
        if (cells == 1)
        {
            Global.mInterClient.Walk(dir, newx, newy);
        }
        else
        {
            Global.mInterClient.Run(dir, newx, newy);
        }
        // The position moves at once, without waiting for the server; MoveTarget later sets the
        // cell the server answers.
        set_position(newx, newy);
    }

    void Awake()
    {
        MsgDispatch.AddListener(InterMsg.MsgID.MOVE, OnMove);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(InterMsg.MsgID.MOVE, OnMove);
    }

    /// <summary>The joystick's or the keys' direction, sent while held (-1: let go): a step that way, one a step's time.</summary>
    void OnMove(object param)
    {
        int dir = (int)param;
        if (dir < 0 || Time.time < mNextStep)
        {
            return;
        }
        // A joystick step drops any road being walked, so manual control ends a Goto.
        mRoad = null;
        WaitAStep();
        walk(dir);
    }

    /// <summary>The next step waits a step's time (half of it sped up).</summary>
    void WaitAStep()
    {
        // E.g. mStepTime 0.6 gives a step every 0.6 s, or every 0.3 s sped up.
        mNextStep = Time.time + (SpeedUp ? mStepTime / 2 : mStepTime);
    }

    /// <summary>The server's answer to a step: where the character now stands.</summary>
    public void MoveTarget(int newx, int newy)
    {
        set_position(newx, newy);
    }

    /// <summary>Walks the found road to a cell, stopping within range of it.</summary>
    public void Goto(int x, int y, int range = 0)
    {
        mGotoRange = range;
        mRoad = DisplayMap.FindRoad(new Vector2(mLogicPositionX, mLogicPositionY), new Vector2(x, y));
        mRoadIndex = 0;
        // Zero lets the first step go in the next Update without waiting.
        mNextStep = 0;
        if (mRoad == null || mRoad.Count == 0)
        {
            mRoad = null;
            Global.FindRoadTip(Global.FindRoadTips2);
        }
    }

    public void StopMove()
    {
        mRoad = null;
        mState = Actions.ACT_STAND;
        mPlayer.Action = Actions.ACT_STAND;
    }

    public void StopGoto()
    {
        StopMove();
        mShowAutoFind = false;
    }

    void Update()
    {
        if (mRoad == null || Time.time < mNextStep)
        {
            return;
        }
        WaitAStep();
        // mRoad is never empty here, as Goto nulls an empty road.
        Vector2 end = mRoad[mRoad.Count - 1];
        // Arrival is the road used up, or its end within mGotoRange cells on both axes: with range
        // 1, any of the eight neighbours counts.
        if (mRoadIndex >= mRoad.Count || (Mathf.Abs(end.x - mLogicPositionX) <= mGotoRange && Mathf.Abs(end.y - mLogicPositionY) <= mGotoRange))
        {
            StopMove();
            mShowAutoFind = false;
            MsgDispatch.SendMsg(InterMsg.MsgID.GameMsg_GotoEnd);   // arrived: the game goes on (talks, fights, the next map)
            return;
        }
        Vector2 next = mRoad[mRoadIndex++];
        int dir = GetDir(mLogicPositionX, mLogicPositionY, (int)next.x, (int)next.y);
        // -1 (the next cell is the current one) skips the step; the index still moves on.
        if (dir >= 0)
        {
            walk(dir);
        }
    }

    /// <summary>Uses a skill on the attack target (or where the character stands).</summary>
    /// <summary>The skill the hook and the attack button use when none is named.</summary>
    public void SetDefaultSkill(int skillID)
    {
        mDefaultSkill = skillID;
    }

    /// <summary>The living monster nearest the character (null when there is none).</summary>
    public DisplayObjectPlayer FindNearestTarget()
    {
        List<DisplayObjectPlayer> near = FindTargetsWithDis(int.MaxValue, this);
        return near.Count > 0 ? near[0] : null;
    }

    public void attack(int skillID)
    {
        // Zero names the default skill.
        if (skillID == 0)
        {
            skillID = mDefaultSkill;
        }
        if (AttackTarget != null)
        {
            Global.mInterClient.UseSkill(skillID, AttackTarget.mLogicPositionX, AttackTarget.mLogicPositionY, AttackTarget.mParam);
        }
        else
        {
            Global.mInterClient.UseSkill(skillID, mLogicPositionX, mLogicPositionY, mParam);
        }
    }

    /// <summary>A skill used with a buff skill that is on (the hook's 106 and 107).</summary>
    public void attack(int skillID, int buffSkillID)
    {
        attack(skillID);
    }

    public void AttackButton(int skillID)
    {
        attack(skillID);
    }

    /// <summary>Takes the target (the nearest monster when there is none and one is to be found) as the game's own targeting
    /// does and goes to it; the arrival, at once when it is in reach, starts the fight (GameMsgReceive's processGotoEnd).
    /// False when there is nothing to attack.</summary>
    public bool autoAttack(bool findNew)
    {
        DisplayObjectPlayer target = AttackTarget as DisplayObjectPlayer;
        // A dead target counts as none. A target that is not a DisplayObjectPlayer is never
        // checked for death.
        if (AttackTarget == null || (target != null && target.mState == Actions.ACT_DIE))
        {
            AttackTarget = null;
            if (findNew)
            {
                List<DisplayObjectPlayer> near = FindTargetsWithDis(int.MaxValue, this);
                if (near.Count > 0)
                {
                    AttackTarget = near[0];
                }
            }
        }
        if (AttackTarget == null)
        {
            return false;
        }
        target = AttackTarget as DisplayObjectPlayer;
        DisplayMap.mLastFindTargetName = target != null ? target.mName : string.Empty;
        DisplayMap.mLastFindTargetID = AttackTarget.mParam;
        // Already adjacent: the arrival is sent at once; otherwise the road stops one cell short.
        if (Mathf.Abs(AttackTarget.mLogicPositionX - mLogicPositionX) <= 1 && Mathf.Abs(AttackTarget.mLogicPositionY - mLogicPositionY) <= 1)
        {
            MsgDispatch.SendMsg(InterMsg.MsgID.GameMsg_GotoEnd);
        }
        else
        {
            Goto(AttackTarget.mLogicPositionX, AttackTarget.mLogicPositionY, 1);
        }
        return true;
    }

    /// <summary>The living monsters within a pixel distance of a target, the nearest first.</summary>
    public List<DisplayObjectPlayer> FindTargetsWithDis(int dis, DisplayPixesObject target)
    {
        List<DisplayObjectPlayer> list = new List<DisplayObjectPlayer>();
        if (target == null || DisplayMap.mLayerMid == null)
        {
            return list;
        }
        foreach (DisplayPixesObject obj in DisplayMap.mLayerMid.mObjs)
        {
            DisplayObjectPlayer p = obj as DisplayObjectPlayer;
            if (p != null && p != this && p.mObjectType == GameObjectType.GO_MONSTER && p.mState != Actions.ACT_DIE && Distance(p, target) <= dis)
            {
                list.Add(p);
            }
        }
        // List.Sort is not stable, so monsters at equal distance come in no fixed order.
        list.Sort((a, b) => Distance(a, target).CompareTo(Distance(b, target)));
        return list;
    }

    public int FindTargetWithDis(int dis, DisplayPixesObject target)
    {
        return FindTargetsWithDis(dis, target).Count;
    }

    /// <summary>Whether the target is the monster nearest the character.</summary>
    public bool IsNearest(int dis, DisplayPixesObject target)
    {
        List<DisplayObjectPlayer> near = FindTargetsWithDis(dis, this);
        return near.Count > 0 && near[0] == target;
    }

    /// <summary>
    /// Whole pixels, truncated: dx 3, dy 4 gives 5; dx 1, dy 1 gives 1. Squares are taken in long
    /// so large offsets don't overflow int.
    /// </summary>
    static long Distance(DisplayPixesObject a, DisplayPixesObject b)
    {
        long dx = a.mPixelPositionX - b.mPixelPositionX;
        long dy = a.mPixelPositionY - b.mPixelPositionY;
        return (long)System.Math.Sqrt(dx * dx + dy * dy);
    }

    public void FubenNavigateWithSpan()
    {
    }

    public void addPlantLoading()
    {
    }

    public void Add_Exp(int value, int multiple)
    {
    }

    public void dead()
    {
        // The road is dropped before dying so Update takes no more steps.
        StopMove();
        die();
    }
}
