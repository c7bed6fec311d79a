/*
 * Finds a grid road with A*: TheInit stores the block grid, size and both ends, then findPath
 * searches from the start cell. Cells are keyed as y * width + x, with maps of cost so far and
 * predecessor and an open set ordered by estimated total cost. Straight steps cost 10 and diagonal
 * ones 14. DestroyTheEnd drops only the block grid, so a later search without TheInit treats every
 * in-range cell as open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road finder of the map: A* over the map's cells in the eight directions, around the blocked cells.
/// The road runs from the cell after the start to the end; it is null when no road reaches the end.
/// </summary>
public class ToolsAStar
{
    /// <summary>The cell offsets of the eight directions, clockwise from up (a character's direction numbers).</summary>
    public static readonly int[] DirX = { 0, 1, 1, 1, 0, -1, -1, -1 };
    public static readonly int[] DirY = { -1, -1, 0, 1, 1, 1, 0, -1 };

    private bool[,] mBlock;
    private int mWidth;
    private int mHeight;
    private Vector2 mStart;
    private Vector2 mEnd;

    public void TheInit(bool[,] block, int width, int height, Vector2 start, Vector2 end)
    {
        mBlock = block;
        mWidth = width;
        mHeight = height;
        mStart = start;
        mEnd = end;
    }

    bool Walkable(int x, int y)
    {
        // Out-of-range cells count as blocked; the grid is indexed [x, y].
        return x >= 0 && y >= 0 && x < mWidth && y < mHeight && (mBlock == null || !mBlock[x, y]);
    }

    static int Heuristic(int x, int y, int ex, int ey)
    {
        int dx = Mathf.Abs(x - ex);
        int dy = Mathf.Abs(y - ey);
        // Diagonal-aware estimate: dx=3, dy=1 gives 30 + 4 = 34, which is one diagonal step (14)
        // plus two straight ones (20).
        return 10 * Mathf.Max(dx, dy) + 4 * Mathf.Min(dx, dy);
    }

    public List<Vector2> findPath()
    {
        int sx = (int)mStart.x, sy = (int)mStart.y, ex = (int)mEnd.x, ey = (int)mEnd.y;
        // The start's own cell is never tested, and positions are truncated to whole cells.
        if (!Walkable(ex, ey) || (sx == ex && sy == ey))
        {
            return null;
        }
        Dictionary<int, int> cost = new Dictionary<int, int>();
        Dictionary<int, int> from = new Dictionary<int, int>();
        // Ordered by estimate, then by cell key; an entry can only be removed by its exact pair.
        SortedSet<(int, int)> open = new SortedSet<(int, int)>();
        int start = sy * mWidth + sx;
        cost[start] = 0;
        open.Add((Heuristic(sx, sy, ex, ey), start));
        int goal = ey * mWidth + ex;
        while (open.Count > 0)
        {
            (int f, int cell) = open.Min;
            open.Remove(open.Min);
            if (cell == goal)
            {
                List<Vector2> road = new List<Vector2>();
                // The start is never a key in from, so the walk stops there and leaves it out of
                // the road.
                for (int c = goal; c != start; c = from[c])
                {
                    road.Add(new Vector2(c % mWidth, c / mWidth));
                }
                road.Reverse();
                return road;
            }
            int x = cell % mWidth, y = cell / mWidth;
            for (int d = 0; d < DirX.Length; d++)
            {
                int nx = x + DirX[d], ny = y + DirY[d];
                if (!Walkable(nx, ny))
                {
                    continue;
                }
                int next = ny * mWidth + nx;
                int g = cost[cell] + (DirX[d] != 0 && DirY[d] != 0 ? 14 : 10);
                int old;
                if (cost.TryGetValue(next, out old))
                {
                    if (g >= old)
                    {
                        continue;
                    }
                    // The key is rebuilt from the old cost so that the stale pair is removed
                    // before the cheaper one is added.
                    open.Remove((old + Heuristic(nx, ny, ex, ey), next));
                }
                cost[next] = g;
                from[next] = cell;
                open.Add((g + Heuristic(nx, ny, ex, ey), next));
            }
        }
        return null;
    }

    public void DestroyTheEnd()
    {
        mBlock = null;
    }
}
