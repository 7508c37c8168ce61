// Grid A* of MapInstance over the scene's zone mask (8 directions, no corner cutting), one PointInfo a cell and OpenItem entries in the
// open list; the path comes back as inflection points, end first.
using System;
using System.Collections.Generic;
using System.Threading;
using Navigation;

public class AStarFindPath
{
    /// <summary>
    /// Costs of a straight and a diagonal step; 14 is 10 times the square root of two, rounded, so
    /// the costs stay integers.
    /// </summary>
    private const int STRAIGHT_COST = 10;
    private const int DIAGONAL_COST = 14;
    /// <summary>
    /// The first four directions are straight and the last four diagonal; FindWay tells them apart
    /// by index (d &gt;= 4), so the order must stay.
    /// </summary>
    private static readonly int[] DIR_X = { 1, -1, 0, 0, 1, 1, -1, -1 };
    private static readonly int[] DIR_Y = { 0, 0, 1, -1, 1, -1, 1, -1 };

    public int m_mask_width;
    public int m_mask_height;

    /// <summary>
    /// Working mask, indexed [x][y], that SetBlock changes; m_v_original keeps the loaded map so
    /// blocks can be undone and a search can ignore them.
    /// </summary>
    private byte[][] m_v;
    private byte[][] m_v_original;
    private bool m_obstruction_open_block;

    /// <summary>
    /// Guards the mask swap in init and every search buffer below; m_points, m_stamp and m_open are
    /// shared by all threads and are only touched inside this lock.
    /// </summary>
    private readonly object m_search_locker = new object();
    /// <summary>
    /// One node per cell at index x * height + y, created on first use and reused by later
    /// searches.
    /// </summary>
    private PointInfo[] m_points;
    /// <summary>
    /// A cell's node belongs to the current search only when its stamp equals m_cur_stamp, so
    /// starting a search takes one increment instead of clearing both arrays.
    /// </summary>
    private int[] m_stamp;
    private int m_cur_stamp;
    private readonly BinaryHeap<OpenItem> m_open = new BinaryHeap<OpenItem>();
    /// <summary>
    /// Per thread, so GenerateInflexPoint reads the path and mask choice of the last FindWay on the
    /// same thread; FindWay must run first on that thread.
    /// </summary>
    private readonly ThreadLocal<List<AStarPoint>> m_last_path = new ThreadLocal<List<AStarPoint>>(() => new List<AStarPoint>());
    private readonly ThreadLocal<bool> m_last_use_original = new ThreadLocal<bool>();

    /// <summary>
    /// When set, cells with the obstruction bit are impassable as well as blocked ones; when clear,
    /// only the block bit stops a walk.
    /// </summary>
    public bool ObstructionAreaOpenBlock
    {
        get { return m_obstruction_open_block; }
        set { m_obstruction_open_block = value; }
    }

    /// <summary>
    /// Growing the buffers for the largest map ahead of time keeps later init and FindWay calls
    /// from reallocating; EnsureBuffers never shrinks them.
    /// </summary>
    public void SetMaxMapSize(int maxWidth, int maxHeight)
    {
        lock (m_search_locker)
        {
            EnsureBuffers(maxWidth * maxHeight);
        }
    }

    /// <summary>
    /// Copies each row into two fresh arrays, truncated or zero-padded to height, outside the lock,
    /// then swaps them in under it so a search never sees half a map; mask needs at least width
    /// rows.
    /// </summary>
    public void init(byte[][] mask, int width, int height)
    {
        byte[][] work = new byte[width][];
        byte[][] original = new byte[width][];
        for (int i = 0; i < width; i++)
        {
            work[i] = new byte[height];
            original[i] = new byte[height];
            Array.Copy(mask[i], work[i], Math.Min(height, mask[i].Length));
            Array.Copy(mask[i], original[i], Math.Min(height, mask[i].Length));
        }
        lock (m_search_locker)
        {
            m_v = work;
            m_v_original = original;
            m_mask_width = width;
            m_mask_height = height;
            EnsureBuffers(width * height);
        }
    }

    // Out of the map counts as blocked (bounds taken from the mask itself: the jump planner's thread may read while a new map comes in).
    public byte GetZoneInfo(int x, int y, bool useOriginal)
    {
        byte[][] mask = useOriginal ? m_v_original : m_v;
        if (mask == null || x < 0 || y < 0 || x >= mask.Length || y >= mask[x].Length)
        {
            return SceneConfig.ZONE_TYPE_BLOCK;
        }
        return mask[x][y];
    }

    // Blocks a cell, or gives it back the block state it had in the loaded map.
    public bool SetBlock(int x, int y, bool block)
    {
        // Bounds come from the stored size; a cell off the map, or no map yet, gives false and
        // changes nothing.
        if (m_v == null || x < 0 || y < 0 || x >= m_mask_width || y >= m_mask_height)
        {
            return false;
        }
        if (block)
        {
            m_v[x][y] |= SceneConfig.ZONE_TYPE_BLOCK;
        }
        else
        {
            // Clears the block bit, keeps the cell's other bits, then puts back the loaded map's
            // block bit, so a wall from the map stays a wall.
            m_v[x][y] = (byte)((m_v[x][y] & ~SceneConfig.ZONE_TYPE_BLOCK) | (m_v_original[x][y] & SceneConfig.ZONE_TYPE_BLOCK));
        }
        return true;
    }

    /// <summary>
    /// A cell off the map is never passable, because GetZoneInfo reports it as blocked.
    /// </summary>
    private bool IsPassable(int x, int y, bool useOriginal)
    {
        byte zone = GetZoneInfo(x, y, useOriginal);
        if ((zone & SceneConfig.ZONE_TYPE_BLOCK) != 0)
        {
            return false;
        }
        return !(m_obstruction_open_block && (zone & SceneConfig.ZONE_TYPE_OBSTRUCTION) != 0);
    }

    public bool FindWay(AStarPoint start, AStarPoint end, bool useOriginal)
    {
        // The thread's path and mask choice are reset before the lock, so a failed search leaves
        // an empty path for GenerateInflexPoint.
        List<AStarPoint> path = m_last_path.Value;
        path.Clear();
        m_last_use_original.Value = useOriginal;
        lock (m_search_locker)
        {
            // The start is only checked to be on the map, the end only to be passable.
            if (m_v == null || start.x < 0 || start.y < 0 || start.x >= m_mask_width || start.y >= m_mask_height || !IsPassable(end.x, end.y, useOriginal))
            {
                return false;
            }
            if (start.x == end.x && start.y == end.y)
            {
                path.Add(start);
                return true;
            }

            int width = m_mask_width;
            EnsureBuffers(width * m_mask_height);
            // A new stamp makes every node from earlier searches stale.
            m_cur_stamp++;
            // Entries left in the heap by a search that stopped at the end are dropped here.
            while (m_open.Count > 0)
            {
                m_open.Remove();
            }

            // Cells are numbered column by column: with a height of 100, cell (3,7) is 307; Touch
            // gets x and y back by division and remainder.
            int startIndex = start.x * m_mask_height + start.y;
            int endIndex = end.x * m_mask_height + end.y;
            // The start gets g 0 and enters the heap with f equal to its heuristic.
            PointInfo startPoint = Touch(startIndex, end);
            startPoint.g = 0;
            OpenItem item = new OpenItem(start.x, start.y, Heuristic(start.x, start.y, end));
            m_open.Add(ref item);

            bool found = false;
            OpenItem cur = new OpenItem();
            // Runs while Front still gives an entry; an empty heap means the end can't be reached.
            while (m_open.Front(ref cur))
            {
                m_open.Remove();
                int curIndex = cur.x * m_mask_height + cur.y;
                // The goal test is made when the end is taken from the heap, not when it is first
                // pushed.
                if (curIndex == endIndex)
                {
                    found = true;
                    break;
                }
                PointInfo curPoint = m_points[curIndex];
                int curG = curPoint.g;
                // A cell may sit in the heap several times; an entry whose f is above the cell's
                // current g + h was pushed before a cheaper route was found and is skipped.
                if (cur.f > curG + curPoint.h)
                {
                    continue;
                }
                for (int d = 0; d < 8; d++)
                {
                    int nx = cur.x + DIR_X[d];
                    int ny = cur.y + DIR_Y[d];
                    if (!IsPassable(nx, ny, useOriginal))
                    {
                        continue;
                    }
                    bool diagonal = d >= 4;
                    // No corner cutting: a diagonal step from (5,5) to (6,6) also needs (6,5) and
                    // (5,6) passable.
                    if (diagonal && (!IsPassable(cur.x + DIR_X[d], cur.y, useOriginal) || !IsPassable(cur.x, cur.y + DIR_Y[d], useOriginal)))
                    {
                        continue;
                    }
                    int nIndex = nx * m_mask_height + ny;
                    int g = curG + (diagonal ? DIAGONAL_COST : STRAIGHT_COST);
                    // A cell already reached in this search by a route no longer than this one is
                    // left alone.
                    if (m_stamp[nIndex] == m_cur_stamp && m_points[nIndex].g <= g)
                    {
                        continue;
                    }
                    // Touch resets the node only on its first reach in this search; the cheaper
                    // cost and parent overwrite it and its older heap entries go stale.
                    PointInfo nextPoint = Touch(nIndex, end);
                    nextPoint.g = g;
                    nextPoint.dir = (byte)d;
                    nextPoint.Parent = curPoint;
                    OpenItem next = new OpenItem(nx, ny, g + nextPoint.h);
                    m_open.Add(ref next);
                }
            }
            if (!found)
            {
                return false;
            }

            // from the end back to the start
            for (PointInfo p = m_points[endIndex]; p != null; p = p.Parent)
            {
                path.Add(new AStarPoint(p.x, p.y));
            }
        }
        return true;
    }

    // Fills the points where the last path found turns, end first and start last; the end is pulled back along the path to the cell nearest range away.
    public void GenerateInflexPoint(ref List<AStarPoint> inflexPoints, float range)
    {
        inflexPoints.Clear();
        List<AStarPoint> path = m_last_path.Value;
        // No path found on this thread gives an empty list.
        if (path.Count == 0)
        {
            return;
        }
        AStarPoint end = path[0];
        int first = 0;
        // Moves forward while the next point's distance from the end is nearer range, stopping at
        // the first point that isn't: on (0,0),(1,0),(2,0),(3,0) with range 2 the distances
        // 0,1,2,3 give first 2; range 0 keeps the end.
        while (first < path.Count - 1 && Math.Abs(Dist(path[first + 1], end) - range) < Math.Abs(Dist(path[first], end) - range))
        {
            first++;
        }
        inflexPoints.Add(path[first]);
        // An inner point is kept when the step into it and the step out differ: in
        // (0,0),(1,0),(2,1) the steps (1,0) and (1,1) make (1,0) a turn.
        for (int i = first + 1; i < path.Count - 1; i++)
        {
            int dx1 = path[i].x - path[i - 1].x;
            int dy1 = path[i].y - path[i - 1].y;
            int dx2 = path[i + 1].x - path[i].x;
            int dy2 = path[i + 1].y - path[i].y;
            if (dx1 != dx2 || dy1 != dy2)
            {
                inflexPoints.Add(path[i]);
            }
        }
        // The start is added unless the pull-back already reached it.
        if (first < path.Count - 1)
        {
            inflexPoints.Add(path[path.Count - 1]);
        }
        // Smoothing walks the same mask the search used on this thread.
        SmoothInflexPoints(inflexPoints, m_last_use_original.Value);
    }

    // Drops the turns that a straight walk can skip: from the start, go each time to the farthest point in sight.
    private void SmoothInflexPoints(List<AStarPoint> points, bool useOriginal)
    {
        if (points.Count <= 2)
        {
            return;
        }
        List<AStarPoint> kept = new List<AStarPoint>();
        // Points run end first, so the walk starts at the last index, the path's start.
        int cur = points.Count - 1;
        kept.Add(points[cur]);
        while (cur > 0)
        {
            int next = cur - 1;
            // Checks from index 0, the end, toward cur, so the first clear line reaches the
            // farthest point; with none, the neighbouring point is taken without a check.
            for (int j = 0; j < cur - 1; j++)
            {
                if (LineClear(points[cur], points[j], useOriginal))
                {
                    next = j;
                    break;
                }
            }
            cur = next;
            kept.Add(points[cur]);
        }
        // kept runs start first; it is written back reversed so the list stays end first.
        points.Clear();
        for (int i = kept.Count - 1; i >= 0; i--)
        {
            points.Add(kept[i]);
        }
    }

    // Walks from a to b in half-cell steps: every cell passed is passable and no step cuts a blocked corner.
    private bool LineClear(AStarPoint a, AStarPoint b, bool useOriginal)
    {
        float dx = b.x - a.x;
        float dy = b.y - a.y;
        float dist = (float)Math.Sqrt(dx * dx + dy * dy);
        if (dist <= 0f)
        {
            return true;
        }
        float ux = dx / dist;
        float uy = dy / dist;
        int px = a.x;
        int py = a.y;
        float d = 0f;
        while (d < dist)
        {
            // The last step is clamped to dist so the cell of b itself is checked.
            d = Math.Min(d + 0.5f, dist);
            int cx = (int)(a.x + ux * d);
            int cy = (int)(a.y + uy * d);
            if (!IsPassable(cx, cy, useOriginal))
            {
                return false;
            }
            // When both coordinates change in one step, the two cells beside that corner must be
            // passable, the same rule FindWay keeps for diagonals.
            if (cx != px && cy != py && (!IsPassable(px, cy, useOriginal) || !IsPassable(cx, py, useOriginal)))
            {
                return false;
            }
            px = cx;
            py = cy;
        }
        return true;
    }

    private static float Dist(AStarPoint a, AStarPoint b)
    {
        float dx = a.x - b.x;
        float dy = a.y - b.y;
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Octile distance: 10 per step, minus 6 for each diagonal that replaces two straight steps; dx
    /// 3, dy 1 gives 40 - 6 = 34, one diagonal and two straight steps.
    /// </summary>
    private static int Heuristic(int x, int y, AStarPoint end)
    {
        int dx = Math.Abs(x - end.x);
        int dy = Math.Abs(y - end.y);
        return STRAIGHT_COST * (dx + dy) + (DIAGONAL_COST - 2 * STRAIGHT_COST) * Math.Min(dx, dy);
    }

    // The cell's node, made fresh for this search the first time the search reaches it.
    private PointInfo Touch(int index, AStarPoint end)
    {
        PointInfo p = m_points[index];
        if (p == null)
        {
            // A cell's node is made once and kept across searches.
            p = new PointInfo(index / m_mask_height, index % m_mask_height);
            m_points[index] = p;
        }
        // A node stamped by an older search is reset and gets a heuristic toward this search's
        // end.
        if (m_stamp[index] != m_cur_stamp)
        {
            m_stamp[index] = m_cur_stamp;
            p.reset();
            p.x = index / m_mask_height;
            p.y = index % m_mask_height;
            p.h = Heuristic(p.x, p.y, end);
        }
        return p;
    }

    private void EnsureBuffers(int size)
    {
        // A larger stamp array starts all zero, so the counter restarts at 0; FindWay increments
        // before use, so no zero stamp counts as current.
        if (m_stamp == null || m_stamp.Length < size)
        {
            m_stamp = new int[size];
            m_cur_stamp = 0;
        }
        if (m_points == null || m_points.Length < size)
        {
            m_points = new PointInfo[size];
        }
    }
}
