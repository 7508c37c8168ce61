/*
 * Holds the grid map that client pathfinding and area queries run on. Searches and zone lookups go
 * to a shared AStarFindPath, and async requests go to a shared DijFindPathAsync; the static
 * constructor makes both once. CreateZoneInfo must run before SetBlock or SetGearBlock, because
 * they read the m_v_original copy it fills. AllocNewArray must run before CreateAreaNoInfo, which
 * only copies into an existing array. The public FindWay fills resultPathList, which getPath and
 * getPathLength then read, and IsStraightLine and FindStraightEnd share one static end-point
 * buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using LuaInterface;

public class MapInstance : Singleton<MapInstance>
{
    List<AStarPoint> m_inflex_vec = new List<AStarPoint>();
    /// <summary>
    /// Filled by the public FindWay and read by getPath and getPathLength; each FindWay call clears
    /// it first, so it only ever holds the latest search.
    /// </summary>
    public List<AStarPoint> resultPathList = new List<AStarPoint>();
    /// <summary>
    /// When false, the private FindWay skips the search and returns a two-point list, and SetBlock
    /// and SetGearBlock change nothing and return false.
    /// </summary>
    private bool m_use_zone_info = true;

    static AStarFindPath m_find_way;

    private string mOutPutPathName = "findWayPath/outPath_x3d_original.txt";

    /// <summary>
    /// Copy of the mask given to CreateZoneInfo, indexed [x][y]; SetBlock and SetGearBlock read it
    /// to put a cleared cell back to its starting state.
    /// </summary>
    public byte[][] m_v_original;

    /// <summary>
    /// Area number per cell, indexed [x][y]; AllocNewArray allocates it, CreateAreaNoInfo fills it
    /// and GetAreaNoOfPosition reads it.
    /// </summary>
    public byte[][] m_area_no_info;

    static DijFindPathAsync mDijAsync;

    /// <summary>
    /// Output buffer of HandleStraightLine shared by IsStraightLine and FindStraightEnd, so each
    /// call overwrites what the previous one left; being a struct, FindStraightEnd hands out a
    /// copy.
    /// </summary>
    static Vector2 mFindStraightEndPoint = new Vector2();

    /// <summary>
    /// When true, getPath also writes the path over the map as a text file through printPath.
    /// </summary>
    private bool mPrintMap = false;

    
    private bool mDisableFindPathOverOptimize = false;
    

    public static MapInstance GetInstance()
    {
        return Singleton<MapInstance>.GetInstance();
    }

    /// <summary>
    /// Runs once before the type is first used, so both finders exist before any GetInstance call;
    /// they are static and shared by every instance.
    /// </summary>
    static MapInstance() 
	{
        mDijAsync = new DijFindPathAsync();
        m_find_way = new AStarFindPath();
    }

    /// <summary>
    ///  more frequently ,so [DoNotToLua]
    /// </summary>
    [LuaInterface.DoNotToLua]
	public void Update()
	{
	    // Passes this tick on to the async finder; OnDestroy later sets that static finder to
	    // null.
	    mDijAsync.Update();
	}

    public void InitSceneJumps(LuaTable sceneJumps, LuaTable jumpWeights, LuaTable areaList)
    {
        mDijAsync.InitSceneJumps(sceneJumps, jumpWeights, areaList);
    }
    /// <summary>
    /// The result comes back through callback, not through resultPathList.
    /// </summary>
    public void FindPathListAsync(Vector2 start, Vector2 end, float range, LuaFunction callback)
    {
        mDijAsync.FindPathListAsync(start, end, range, callback);
    }

    public void SetMaxMapSize(int maxWidth, int maxHeight)
    {
        if (m_find_way != null)
        {
            m_find_way.SetMaxMapSize(maxWidth, maxHeight);
        }
        
    }

    /// <summary>
    /// Copies mem_mask cell by cell into new arrays, so m_v_original stays separate from any later
    /// change to mem_mask; mem_mask itself then goes to the A* finder. mem_mask needs at least
    /// mask_width rows of mask_height bytes, or the copy throws IndexOutOfRangeException.
    /// </summary>
    public void CreateZoneInfo(byte[][] mem_mask, int mask_width, int mask_height)
    {
        m_v_original = new byte[mask_width][];

        for (int i = 0; i < mask_width; i++)
        {
            m_v_original[i] = new byte[mask_height];
        }

        for (int i = 0; i < mask_width; i++)
        {
            for (int j = 0; j < mask_height; j++)
            {
                m_v_original[i][j] = mem_mask[i][j];
            }
        }

        m_find_way.init(mem_mask, mask_width, mask_height);
    }

    public void CreateAreaNoInfo(byte[][] mem_mask, int mask_width, int mask_height)
    {
        // A null mask clears the array, so GetAreaNoOfPosition returns 0 everywhere until
        // AllocNewArray runs again.
        if (mem_mask == null)
        {
            m_area_no_info = null;
            QLog.LogError("mem_mask == null, set m_area_no_info = null");
            return;
        }


        // Copies into the array AllocNewArray made, so mask_width and mask_height must not exceed
        // the sizes it was given.
        if (m_area_no_info != null)
        {
            for (int i = 0; i < mask_width; i++)
            {
                for (int j = 0; j < mask_height; j++)
                {
                    m_area_no_info[i][j] = mem_mask[i][j];
                }
            }
        }
        else
        {
            QLog.LogError("m_area_no_info is null !");
        }

    }

    /// <summary>
    ///  more frequently ,so [DoNotToLua]
    /// </summary>
    [LuaInterface.DoNotToLua]
    public void AllocNewArray(int maxWidth, int maxHeight)
    {
        // Replaces any earlier array with zeroed cells, so every area number reads 0 until
        // CreateAreaNoInfo copies data in.
        m_area_no_info = new byte[maxWidth][];
        for (int i = 0; i < maxWidth; ++i)
        {
            m_area_no_info[i] = new byte[maxHeight];
        }
    }
    /// <summary>
    /// Returns 0 both when no array exists and when x or y lies outside it, since the
    /// IndexOutOfRangeException is caught and logged with the scene id; a 0 therefore cannot tell
    /// area 0 from a miss.
    /// </summary>
    public int GetAreaNoOfPosition(int x, int y)
    {
        if (m_area_no_info == null)
        {
            return 0;
        }

        try
        {
            return m_area_no_info[x][y];
        }
        catch (Exception e)
        {
            QLog.LogError(String.Format("GetAreaNoOfPosition Error: mapid={0}, xPos={1}, yPos={2}, error= {3}",
                TerrainHelper.GetInstance().GetCurrentSceneId(), x, y, e.Message));
            return 0;
        }
    }

    /// <summary>
    /// With zone info off, the result is the list end, start and the call succeeds without a
    /// search. Otherwise the A* search runs, and only on success does GenerateInflexPoint fill
    /// inflex_vec using range.
    /// </summary>
    private bool FindWay(ref AStarPoint start, ref AStarPoint end, ref List<AStarPoint> inflex_vec, float range, bool use_orignal)
	{
		inflex_vec.Clear();
        if (m_use_zone_info == false) 
		{
			inflex_vec.Add(end);
			inflex_vec.Add(start);
			return true;
		}
		
		bool ret_value = m_find_way.FindWay(start, end, use_orignal);

		if (ret_value) 
		{
			m_find_way.GenerateInflexPoint(ref inflex_vec, range);
		}
		
		return ret_value;
    }

    /// <summary>
    /// Truncates both coordinates toward zero, e.g. (3.7, -0.5) becomes (3, 0), then searches into
    /// resultPathList. A result of one point is reported as failure even when the search itself
    /// succeeded.
    /// </summary>
    public bool FindWay(Vector2 start, Vector2 end, float range, bool use_orignal = false)
    {
        AStarPoint start_point = new AStarPoint((int)start.x, (int)start.y); ;
        AStarPoint end_point = new AStarPoint((int)end.x, (int)end.y); ;

        resultPathList.Clear();
        bool bSuc = FindWay(ref start_point, ref end_point, ref resultPathList, range, use_orignal);
        if (resultPathList.Count == 1)
        {
            bSuc = false;
        }
        return bSuc;
    }

	/* 即使两点之间没有障碍物，但如果两点之间存在其他跳跃区域，那么这条直线路径同样是不成立的，因为跳跃区域也像障碍物一样阻断了通路
	 * 参数filterJump表示是否过滤掉跳跃区域。当用户使用代码触发直线移动时，参数值为false，即要考虑跳跃区域的阻断；而当用户点击鼠标移动或者
	 * 请求AI移动时，参数值为true，即直接略过跳跃区域，不再考虑。
	 */
	public bool IsStraightLine(Vector2 start_point, Vector2 end_point, bool filterJump=false)
    {
        // dir is left unnormalized so its length sets how far to walk; equal points give a zero
        // length, the loop never runs, and the answer is true.
        Vector2 dir = end_point - start_point;
        float max_distance = (float)dir.magnitude;
        return HandleStraightLine(start_point, dir, max_distance, filterJump, ref mFindStraightEndPoint);
    }

    /// <summary>
    /// Samples points every 0.5 units from start_point, and the final sample is clamped to
    /// max_distance. It stops at the first sample in a blocked cell, in a jump cell when filterJump
    /// is false, or on a diagonal step between two blocked or two jump corner cells.
    /// last_valid_point gets the sample before the stopping one, truncated to whole cells. With no
    /// stop it gets the second-to-last sample, so max_distance 1.2 samples 0.5, 1.0 and 1.2 and
    /// reports the 1.0 point.
    /// </summary>
    private bool HandleStraightLine(Vector2 start_point, Vector2 dir, float max_distance, bool filterJump, ref Vector2 last_valid_point)
    {

        float distance = 0;
        Vector2 next_start_point = start_point;
        Vector2 dest_point = start_point;

        // Normalizing makes distance a true length whatever dir's magnitude; a zero dir normalizes
        // to zero, so every sample stays on start_point.
        Vector2 directionVector = dir.normalized;

        while (distance < max_distance)
        {
            
            // Keeps the previous sample, which is what gets reported as the last valid point.
            next_start_point = dest_point;
            distance += 0.5f;
            // The clamp puts the final sample exactly at max_distance and makes it the last pass
            // of the loop.
            if (distance >= max_distance)
            {
                distance = (float)max_distance;
            }

            Vector2 tryMoveDir = directionVector * distance;
            dest_point = start_point + tryMoveDir;

			//如果filterJump为true，即当使用鼠标右键点击移动、AI移动等情况下，就忽略掉跳跃区域，让逻辑认为一切在线路搜寻路径上的
			//全部都是普通移动点(既不是跳跃点，也不是障碍物)
			if (IsBlock((int)dest_point.x, (int)dest_point.y) || (!filterJump && IsJumpArea(dest_point)))
            {
                last_valid_point.x = (int)next_start_point.x;
                last_valid_point.y = (int)next_start_point.y;
                return false;
            }                

            //对于跳点(x,y_1)和(x+1, y_2)，如果前者是障碍物而且后者不是障碍物，那么这两点间是不通的。
            //但是如果使用近似作差的方法，得到的结果是2个位置是直接可以移动的。下面一段代码就是为了获取差绝对值。
            int x_difference = (int)next_start_point.x - (int)dest_point.x;
            int y_difference = (int)next_start_point.y - (int)dest_point.y;
            // Each 0.5 step moves each axis by at most half a cell, so a cell index changes by at
            // most 1 per axis and the sum below can only reach 2 on a diagonal step.
            if (x_difference < 0)
            {
                x_difference = -x_difference;
            }
            if (y_difference < 0)
            {
                y_difference = -y_difference;
            }
            //这里之所以要判断差之和是否为2，只有和为2的时候即(1,1)的时候才能按照障碍物来处理，如果的结果是1，说明XY轴的位置只有一个不同
            //对于地图来讲即相邻，下面的条件判断式在相邻的步伐中必定是不成立的，既只影响近似算法造成的问题
            if (x_difference + y_difference == 2)
            {
                //不filterJump时，如果i-1和i两点都是跳跃区域，那么也认为不通；filterJump时，跳跃区域不影响任何逻辑。
                if ((IsBlock((int)next_start_point.x, (int)dest_point.y) && IsBlock((int)dest_point.x, (int)next_start_point.y)) ||       
                    (!filterJump && IsJumpArea((int)next_start_point.x, (int)dest_point.y) && IsJumpArea((int)dest_point.x, (int)next_start_point.y))
                    )
                {
                    last_valid_point.x = (int)next_start_point.x;
                    last_valid_point.y = (int)next_start_point.y;
                    return false;
                }
            }
        }
        last_valid_point.x = (int)next_start_point.x;
        last_valid_point.y = (int)next_start_point.y;
        return true;
    }
	
	/// <summary>
	/// A zero dir returns player_pos unchanged with its fractions. Otherwise the whole-cell point
	/// from the shared buffer is returned. Example: from (0,0) along (1,0) with max 2 and nothing
	/// blocked, the samples are 0.5, 1.0, 1.5 and 2.0, and the result is 1.5 truncated, i.e. (1,0).
	/// </summary>
	public Vector2 FindStraightEnd(Vector2 player_pos, Vector2 dir, float max_distance, bool filterJump=false)
    {
        if ((dir.x == 0.0f) && (dir.y == 0.0f))
        {
            return player_pos;
        }

        HandleStraightLine(player_pos, dir, max_distance, filterJump, ref mFindStraightEndPoint);
        return mFindStraightEndPoint;
    }

    /// <summary>
    /// ToArray returns a new array, so changing it leaves resultPathList untouched.
    /// </summary>
    public AStarPoint[] getPath()
    {
        AStarPoint[] array = resultPathList.ToArray();
        if (mPrintMap)
        {
            printPath(array);
        }
        return array;
    }    


    
    
    //flag == false means can move
    public bool SetBlock(Vector2 pos, bool flag)
    {
        if (m_find_way == null)
        {
            return false;
        }

        // Bounds are checked on the float values, so x = -0.5 is rejected even though it would
        // truncate to cell 0.
        if (pos.x < 0 || pos.x >= m_find_way.m_mask_width || pos.y < 0 || pos.y >= m_find_way.m_mask_height)
        {
            return false;
        }

        bool ret = false;
        if (m_use_zone_info == true)
        {
            // Clearing restores the starting state rather than forcing open: a cell whose original
            // mask value is 1 stays blocked. This reads m_v_original, so CreateZoneInfo must have
            // run.
            if (flag == false)
            {
                flag = m_v_original[(int)pos.x][(int)pos.y] == 1;
            }
            ret = m_find_way.SetBlock((int)pos.x, (int)pos.y, flag);
        }

        // False when zone info is off or the position is out of range; otherwise whatever the
        // finder's SetBlock returns.
        return ret;
    }

    //flag == false means can move
    public bool SetGearBlock(Vector2 pos, bool flag)
    {
        // Runs the same steps as SetBlock(Vector2, bool) and is the call that the segment and quad
        // SetBlock overloads rely on.
        if (m_find_way == null)
        {
            return false;
        }

        if (pos.x < 0 || pos.x >= m_find_way.m_mask_width || pos.y < 0 || pos.y >= m_find_way.m_mask_height)
        {
            return false;
        }

        bool ret = false;
        if (m_use_zone_info == true)
        {
            if (flag == false)
            {
                flag = m_v_original[(int)pos.x][(int)pos.y] == 1;
            }
            ret = m_find_way.SetBlock((int)pos.x, (int)pos.y, flag);
        }
        return ret;
    }
	
	public void SetBlock(Vector2 first_pos, Vector2 second_pos, bool flag)
    {
        // Marks a segment by recursive bisection: each level sets the midpoint, and a piece
        // shorter than 0.5 (squared length under 0.25) sets only its first point. Example: (0,0)
        // to (1,0) sets 0.5, 0.25, 0, 0.75 along x, all in cell (0,0).
        if ((first_pos - second_pos).sqrMagnitude < 0.25)
        {

            SetGearBlock(first_pos, flag);
            return;
        }
        Vector2 third_pos = first_pos + (second_pos - first_pos) * 0.5f;

        SetGearBlock(third_pos, flag);
        SetBlock(first_pos, third_pos, flag);
        SetBlock(third_pos, second_pos, flag);

    }

    public void SetBlock(Vector2 first_pos, Vector2 second_pos, Vector2 third_pos, Vector2 fourth_pos, bool flag)
    {
        // Takes the four points as corners in order. fifth is the midpoint of the first–third
        // diagonal, and sixth to ninth are the four edge midpoints, giving four smaller quads that
        // all share fifth. Each level sets fifth; once the diagonal is shorter than 0.5, only the
        // first edge's midpoint is set.
        if ((first_pos - third_pos).sqrMagnitude < 0.25)
        {
            SetGearBlock(first_pos + (second_pos - first_pos) * 0.5f, flag);
            return;
        }

        Vector2 fifth_pos = first_pos + (third_pos - first_pos) * 0.5f;
        Vector2 sixth_pos = first_pos + (second_pos - first_pos) * 0.5f;
        Vector2 seventh_pos = second_pos + (third_pos - second_pos) * 0.5f;
        Vector2 eighth_pos = third_pos + (fourth_pos - third_pos) * 0.5f;
        Vector2 ninth_pos = fourth_pos + (first_pos - fourth_pos) * 0.5f;

        SetGearBlock(fifth_pos, flag);
        SetBlock(first_pos, sixth_pos, fifth_pos, ninth_pos, flag);
        SetBlock(sixth_pos, second_pos, seventh_pos, fifth_pos, flag);
        SetBlock(fifth_pos, seventh_pos, third_pos, eighth_pos, flag);
        SetBlock(ninth_pos, fifth_pos, eighth_pos, fourth_pos, flag);

    }

    public bool IsBlock(Vector2 pos,bool use_original=false)
    {
        return IsBlock((int)pos.x, (int)pos.y, use_original);
    }
    public bool IsBlock(int x,int y,bool use_original=false)
    {
        // A cell is blocked when its block bit is set, or when its obstruction bit is set while
        // the finder's switch from SetObstructionAreaBlock is on; use_original asks the finder for
        // its original zone data.
        byte zone_info = GetZoneInfo(x, y, use_original);
		if ((zone_info & SceneConfig.ZONE_TYPE_BLOCK) == SceneConfig.ZONE_TYPE_BLOCK)
		{
			return true;
		}

	    //障碍区也是一类阻挡，当开启障碍区阻挡开关时也返回阻挡
		if ((zone_info & SceneConfig.ZONE_TYPE_OBSTRUCTION) != 0 && m_find_way.ObstructionAreaOpenBlock == true)
		{
			return true;
		}

		return false;
    }

	public bool IsShadowArea(int x,int y)
	{
		return (GetZoneInfo(x, y, false) & SceneConfig.ZONE_TYPE_SHADOW) != 0;
    }

	public bool IsSafeArea(int x,int y)
	{
		return (GetZoneInfo(x, y, false) & SceneConfig.ZONE_TYPE_SAFE) != 0;
    }
    public bool IsSafeArea(Vector2 pos)
    {
        return (GetZoneInfo(pos, false) & SceneConfig.ZONE_TYPE_SAFE) != 0;
    }

	public bool IsFlyArea(int x,int y)
	{
		return (GetZoneInfo(x, y, false) & SceneConfig.ZONE_TYPE_FLY) != 0;
    }
    public bool IsFlyArea(Vector2 pos)
    {
        return (GetZoneInfo(pos, false) & SceneConfig.ZONE_TYPE_FLY) != 0;
    }


	public bool IsJumpArea(Vector2 pos)
	{
		return (GetZoneInfo(pos, false) & SceneConfig.ZONE_TYPE_JUMP) != 0;
    }

	public bool IsJumpArea(int x,int y)
	{
		return (GetZoneInfo(x, y, false) & SceneConfig.ZONE_TYPE_JUMP) != 0;
	}

    public bool IsSpecialArea(Vector2 pos, int special_type)
    {
        // Only the low 8 bits of special_type count: 256 casts to 0 and always gives false, while
        // 17 tests bits 0 and 4 and is true if either is set.
        return (GetZoneInfo(pos, false) & (byte)special_type) != 0;
    }

    public bool IsSwimArea(int x,int y)
	{
		return (GetZoneInfo(x, y, false) & SceneConfig.ZONE_TYPE_SWIM) != 0;
	}

	//障碍区
	public bool IsObstructionArea(int x, int y)
	{
		if ((GetZoneInfo(x, y, false) & SceneConfig.ZONE_TYPE_OBSTRUCTION) != 0)
		{
			return true;
		}
	    return false;
	}

	public bool IsObstructionArea(Vector2 pos)
	{
		if ((GetZoneInfo(pos, false) & SceneConfig.ZONE_TYPE_OBSTRUCTION) != 0)
		{
			return true;
		}
		return false;
	}

	public void SetObstructionAreaBlock(bool is_open = false)
	{
		// Lives on the finder, so it changes the obstruction test in IsBlock; calling with no
		// argument turns it off.
		m_find_way.ObstructionAreaOpenBlock = is_open;
	}

    private byte GetZoneInfo(Vector2 pos, bool use_original)
    {
        return GetZoneInfo((int)pos.x, (int)pos.y, use_original);
    }

    private byte GetZoneInfo(int x, int y, bool use_original)
    {
        return m_find_way.GetZoneInfo(x, y, use_original);
    }

    public void setPrintMap(bool is_print_map)
    {
        mPrintMap = is_print_map;
    }

    public bool isDisableFindPathOverOptimize()
    {
        return mDisableFindPathOverOptimize;
    }

    public void setDisableFindPathOverOptimize(bool disable)
    {
        mDisableFindPathOverOptimize = disable;
        QLog.Log("MapInstance::setDisableFindPathOverOptimize {0}", disable);
    }

    public int getPathLength()
    {
        return resultPathList.Count;
    }

    static Vector3 mUpPoint;
    static Vector3 mDownPoint;

    public bool canHitTerrain(float x, float y)
    {
        // Grid (x, y) maps to world (y/2, z = x/2). Example: (10, 4) casts from (2, 500, 5) down
        // to (2, -500, 5), and the result is true when any collider on the terrain layer crosses
        // that segment.
        mUpPoint.Set(y / 2, 500, x / 2);
        mDownPoint.Set(y / 2, -500, x / 2);

        return Physics.Linecast(mUpPoint, mDownPoint, 1 << CommonConst.TerrainLayer);
    }

    private void printPath(AStarPoint[] path)
    {
        // Directory part is everything up to and including the last '/'; it is created when
        // absent, and FileMode.Create then overwrites any earlier file.
        string dirPath = mOutPutPathName.Substring(0, mOutPutPathName.LastIndexOf("/") + 1);
        if (!Directory.Exists(dirPath))
        {
            Directory.CreateDirectory(dirPath);
        }
        FileStream fs_path = new FileStream(@mOutPutPathName, FileMode.Create);
        StreamWriter sw_path = new StreamWriter(fs_path, System.Text.Encoding.Default);

        char[][] printerMap = new char[m_find_way.m_mask_width][];
        for (int ii = 0; ii < m_find_way.m_mask_width; ii++)
        {
            printerMap[ii] = new char[m_find_way.m_mask_height];
        }
        // Base layer: 'X' for blocked cells, then 'S' for safe and 'B' for obstruction, the later
        // test winning when a cell matches several.
        for (int y = 0; y < m_find_way.m_mask_height; y++)
        {
            for (int x = 0; x < m_find_way.m_mask_width; x++)
            {
                Vector2 currentPos = new Vector2(x, y);
                printerMap[x][y] = IsBlock(currentPos) ? 'X' : ' ';
                if (IsSafeArea(currentPos))
                {
                    printerMap[x][y] = 'S';
                }
                if (IsObstructionArea(currentPos))
                {
                    printerMap[x][y] = 'B';
                }
            }
        }

        // Path layer drawn over the base: index 0 gets 'E', the last point 'S', the rest 'R', and
        // the cells between each point and the one before it are filled with 'R'.
        for (int i = 0; i < path.Length; i++)
        {
            int currentX = path[i].x;
            int currentY = path[i].y;

            if (i == 0)
            {
                printerMap[currentX][currentY] = 'E';
            }
            else
            {
                if (i == path.Length - 1)
                {
                    printerMap[currentX][currentY] = 'S';
                }
                else
                {
                    printerMap[currentX][currentY] = 'R';
                }
                int nextX = path[i - 1].x;
                int nextY = path[i - 1].y;

                int dis_offset_x = nextX - currentX;
                int dis_offset_y = nextY - currentY;
                // Steps are the larger axis distance, moving -1, 0 or 1 per axis. Example: from
                // (2,2) toward (2,6) that is 4, so (2,3), (2,4), (2,5) get 'R' while the two ends
                // keep their own marks.
                int pointPathLength = Mathf.Abs(dis_offset_x) <= Mathf.Abs(dis_offset_y) ? Mathf.Abs(dis_offset_y) : Mathf.Abs(dis_offset_x);

                if (dis_offset_x > 0)
                {
                    dis_offset_x = 1;
                }
                else if (dis_offset_x < 0)
                {
                    dis_offset_x = -1;
                }

                if (dis_offset_y > 0)
                {
                    dis_offset_y = 1;
                }
                else if (dis_offset_y < 0)
                {
                    dis_offset_y = -1;
                }
                int innerMoveX = currentX;
                int innerMoveY = currentY;

                for (int j = 0; j < (pointPathLength - 1); j++)
                {
                    innerMoveX = innerMoveX + dis_offset_x;
                    innerMoveY = innerMoveY + dis_offset_y;

                    printerMap[innerMoveX][innerMoveY] = 'R';
                }
            }
        }

        // Writes row by row, one line per y with x going left to right, so the text shows the map
        // as rows of cells.
        for (int y = 0; y < m_find_way.m_mask_height; y++)
        {
            for (int x = 0; x < m_find_way.m_mask_width; x++)
            {
                sw_path.Write(printerMap[x][y]);
            }
            sw_path.Write(Environment.NewLine);
        }


        sw_path.Close();
        fs_path.Close();
    }

    public void setOutPutPathName(AStarPoint start, AStarPoint end, int searchCount, string mapId)
    {
        // Only changes where the next printPath writes; the name carries the map id, search count
        // and start and end cells.
        mOutPutPathName = string.Format("findWayPath/outPath_x3d_original_{0}_{1}_({2},{3})_({4},{5}).txt", mapId, searchCount, start.x, start.y, end.x, end.y);
    }

    [LuaInterface.DoNotToLua]
    public void OnDestroy()
    {
        // Sets the static async finder, which every instance shares, to null after shutting it
        // down.
        mDijAsync.OnDestroy();
        mDijAsync = null;
    }

}
