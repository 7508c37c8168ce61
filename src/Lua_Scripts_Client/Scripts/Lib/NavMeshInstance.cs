/*
 * Wraps Unity's NavMesh for path queries, straight-line checks, walkability tests, runtime links
 * and carved box obstacles. Init must run before everything else, because it creates the reused
 * path object, the corner buffer, the link dictionary and the obstacle list. Ground height comes
 * from TerrainHelper, and a negative height counts as no ground. Links are kept under ids from a
 * rising counter. Obstacles sit in a list matched by position and size, and FindPathList moves an
 * end point that falls inside a recorded obstacle's box.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using LuaInterface;

public class NavMeshInstance : Singleton<NavMeshInstance>
{
    /// <summary>
    /// Reused by every FindPathList call, so its status and corners always describe the latest
    /// query.
    /// </summary>
    NavMeshPath mNavMeshPath;
    /// <summary>
    /// Fixed-size corner buffer from Init; GetCornersNonAlloc writes no more corners than its
    /// length, so longer paths are cut short.
    /// </summary>
    Vector3[] mNavMeshCorners;
    Dictionary<int, NavMeshLinkInstance> mNavMeshLinkInstances;
    /// <summary>
    /// Next link id; it only grows until RemoveAllNavMeshLink resets it to 0, so ids of removed
    /// links are not handed out again before then.
    /// </summary>
    int mNavMeshLinkInstanceNum;
    List<ObstacleInfo> mNavMeshObstacles;
    GameObject mNavMeshObstacleRoot;

    public static NavMeshInstance GetInstance()
    {
        return Singleton<NavMeshInstance>.GetInstance();
    }

    [LuaInterface.DoNotToLua]
    public void OnDestroy()
    {
        RemoveAllNavMeshLink();
    }
    
    /// <summary>
    /// Replaces every collection, so calling it again drops track of existing links and obstacles
    /// without removing them from the NavMesh or the scene.
    /// </summary>
    public void Init(int maxCornerNum = 128)
    {
        mNavMeshPath = new NavMeshPath();
        mNavMeshCorners = new Vector3[maxCornerNum];
        mNavMeshLinkInstances = new Dictionary<int, NavMeshLinkInstance>();
        mNavMeshLinkInstanceNum = 0;
        mNavMeshObstacles = new List<ObstacleInfo>();
        mNavMeshObstacleRoot = null;
    }

    /// <summary>
    /// A null callback returns without searching. The callback gets the success flag, the path
    /// status, the whole corner buffer (entries past cornersCount are left from older paths) and
    /// the count, and is disposed after this one call.
    /// </summary>
    public void FindPathList(Vector3 start, Vector3 end, LuaFunction callback)
    {
        if (callback == null)
        {
            return;
        }

        // An end inside a recorded obstacle is replaced by that obstacle's corner, so the search
        // targets a point outside the carved area.
        Vector3 realEnd = avoidObstacles(end);

        bool result = NavMesh.CalculatePath(start, realEnd, NavMesh.AllAreas, mNavMeshPath);
        int cornersCount = mNavMeshPath.GetCornersNonAlloc(mNavMeshCorners);
        callback.Call(result, mNavMeshPath.status, mNavMeshCorners, cornersCount);
        callback.Dispose();
    }

    public bool IsStraightLine(Vector3 start, Vector3 end)
    {
        // Both ends are moved onto the ground, and NavMesh.Raycast returns true when it hits a
        // mesh edge, so a clear line is the negated result.
        start.y = getPosHeight(start.x, start.z);
        end.y = getPosHeight(end.x, end.z);
        if (start.y < 0 || end.y < 0)
        {
            return false;
        }

        NavMeshHit hit;
        return !NavMesh.Raycast(start, end, out hit, NavMesh.AllAreas);
    }

    /// <summary>
    /// Same 0.5-step walk as the grid version, but every sample is raycast from the original
    /// start_point. The walk stops at the first sample with no ground or with a blocked ray.
    /// last_valid_point gets the previous sample; on the first step that is start_point itself, and
    /// with no stop it is the second-to-last sample.
    /// </summary>
    private bool HandleStraightLine(Vector3 start_point, Vector3 dir, float max_distance, ref Vector3 last_valid_point)
    {
        float distance = 0;
        Vector3 next_start_point = start_point;
        Vector3 dest_point = start_point;

        Vector3 directionVector = dir.normalized;
        while (distance < max_distance)
        {
            next_start_point = dest_point;
            distance += 0.5f;
            if (distance >= max_distance)
            {
                distance = (float)max_distance;
            }

            NavMeshHit hit;
            Vector3 tryMoveDir = directionVector * distance;
            dest_point = start_point + tryMoveDir;

            float height = getPosHeight(dest_point.x, dest_point.z);
            if (height < 0)
            {
                last_valid_point = next_start_point;
                return false;
            }
            // The sample is moved onto the ground height so the raycast runs along the surface
            // rather than at start_point's height.
            dest_point.y = height;

            if (NavMesh.Raycast(start_point, dest_point, out hit, NavMesh.AllAreas))
            {
                last_valid_point = next_start_point;
                return false;
            }
        }
        last_valid_point = next_start_point;
        return true;
    }

    public Vector3 FindStraightEnd(Vector3 pos, Vector3 dir, float maxDistance)
    {
		// Only x and z are checked, so a purely vertical dir returns pos unchanged.
		if (dir.x == 0 && dir.z == 0)
		{
			return pos;
		}

	    Vector3 endPoint = Vector3.zero;
		HandleStraightLine(pos, dir, maxDistance, ref endPoint);
        return endPoint;
    }

    public int CreateNavMeshLink(Vector3 start_pos, Vector3 end_pos, bool bidirectional, float width, float cost_modifier)
    {
        NavMeshLinkInstance nav_mesh_link_instance = NavMesh.AddLink(new NavMeshLinkData() {
            startPosition = start_pos,
            endPosition = end_pos,
            width = width,
            bidirectional = bidirectional,
            costModifier = cost_modifier
        });

        // An invalid link handle means the NavMesh refused the link; -1 tells the caller no id was
        // assigned.
        if (!nav_mesh_link_instance.valid)
        {
            QLog.Log(string.Format("CreateNavMeshLink failed, start_pos: {0}, end_pos: {1}, bidirectional: {2}, width: {3}, cost_modifier: {4}",
                start_pos, end_pos, bidirectional, width, cost_modifier));
            return -1;
        }

        int left_id_index = mNavMeshLinkInstanceNum;
        mNavMeshLinkInstanceNum = mNavMeshLinkInstanceNum + 1;

        mNavMeshLinkInstances[left_id_index] = nav_mesh_link_instance;

        QLog.Log(string.Format("CreateNavMeshLink succ, start_pos: {0}, end_pos: {1}, bidirectional: {2}, width: {3}, cost_modifier: {4}, id: {5}",
            start_pos, end_pos, bidirectional, width, cost_modifier, left_id_index));

        return left_id_index;
    }

    public bool RemoveNavMeshLink(int id)
    {
        NavMeshLinkInstance nav_mesh_link_instance;
        if (mNavMeshLinkInstances.TryGetValue(id, out nav_mesh_link_instance))
        {
            QLog.Log(string.Format("RemoveNavMeshLink succ, id: {0}, valid: {1}", id, nav_mesh_link_instance.valid));
            // The dictionary entry is removed along with the NavMesh link, so a second call with
            // the same id returns false.
            NavMesh.RemoveLink(nav_mesh_link_instance);
            mNavMeshLinkInstances.Remove(id);
            return true;
        }

        QLog.Log(string.Format("RemoveNavMeshLink failed, id: {0}", id));
        return false;
    }

    public void RemoveAllNavMeshLink()
    {
        // Keys are copied first because RemoveNavMeshLink removes entries, and changing a
        // Dictionary while iterating it throws InvalidOperationException.
        int[] keys = mNavMeshLinkInstances.Keys.ToArray();
        for (int i = 0; i < keys.Length; i++)
        {
            RemoveNavMeshLink(keys[i]);
        }

        mNavMeshLinkInstanceNum = 0;
        mNavMeshLinkInstances.Clear();
        QLog.Log(string.Format("RemoveAllNavMeshLink done"));
    }

    /// <summary>
    /// y here is the world z coordinate. A point with no ground, or with no NavMesh surface within
    /// tolerance of the ground point, counts as blocked.
    /// </summary>
    public bool IsBlock(float x, float y, float tolerance = 0.08f)
    {
        float height = getPosHeight(x, y);
        if (height < 0)
        {
            return true;
        }

        NavMeshHit hit;
        return !NavMesh.SamplePosition(new Vector3(x, height, y), out hit, tolerance, NavMesh.AllAreas);
    }

    public void CreateNavMeshObstacle(Vector3 pos, Vector3 size, bool isBlock)
    {
        // The position is moved onto the ground before lookup, so matching and creation both use
        // the grounded height.
        pos.y = getPosHeight(pos.x, pos.z);
        if (pos.y < 0)
        {
            QLog.Log(string.Format("CreateNavMeshObstacle fail, pos: {0}, size: {1}, isBlock: {2}", pos, size, isBlock));
            return;
        }

        GameObject obj = null;
        int index = getNavMeshObstacle(pos, size, ref obj);

        // Four cases: blocking an existing obstacle or unblocking a missing one is skipped,
        // blocking a missing one creates it, and unblocking an existing one destroys it.
        if (isBlock && index >= 0 || !isBlock && index < 0)
        {
            QLog.Log(string.Format("CreateNavMeshObstacle skip, pos: {0}, size: {1}, isBlock: {2}, index: {3}", 
                pos, size, isBlock, index));
        }
        else if (isBlock && index < 0)
        {
            int new_index = createNavMeshObstacle(pos, size);
            QLog.Log(string.Format("CreateNavMeshObstacle create, pos: {0}, size: {1}, isBlock: {2}, index: {3}",
                pos, size, isBlock, new_index));
        }
        else if (!isBlock && index >= 0)
        {
            GameObject.DestroyImmediate(obj);
            // RemoveAt shifts later entries down, so indices returned earlier and the numbers in
            // object names no longer match list positions.
            mNavMeshObstacles.RemoveAt(index);
            QLog.Log(string.Format("CreateNavMeshObstacle destroy, pos: {0}, size: {1}, isBlock: {2}, index: {3}", 
                pos, size, isBlock, index));
        }
    }

    public void RemoveAllNavMeshObstacles()
    {
        for (int i = 0; i < mNavMeshObstacles.Count; ++i)
        {
            GameObject.DestroyImmediate(mNavMeshObstacles[i].obj);
        }
        mNavMeshObstacles.Clear();
        // Dropping the root reference makes the next create build a new root object.
        mNavMeshObstacleRoot = null;
        QLog.Log(string.Format("RemoveAllNavMeshObstacles done"));
    }

    class ObstacleInfo
    {
        public Vector3 pos;
        public Vector3 size;
        public GameObject obj;
    }

    /// <summary>
    /// Adds a box obstacle with carving on, so it cuts a hole in the NavMesh instead of only being
    /// avoided, under a shared root made on first use; returns its list index.
    /// </summary>
    private int createNavMeshObstacle(Vector3 pos, Vector3 size)
    {
        if (mNavMeshObstacleRoot == null)
        {
            mNavMeshObstacleRoot = new GameObject("navMeshObstalces");
        }

        int left_index = mNavMeshObstacles.Count;

        GameObject navMeshObstacleObj = new GameObject();
        navMeshObstacleObj.transform.parent = mNavMeshObstacleRoot.transform;
        navMeshObstacleObj.transform.position = pos;
        navMeshObstacleObj.name = "obstacle" + left_index;
        NavMeshObstacle navMeshObstacle = navMeshObstacleObj.AddComponent<NavMeshObstacle>();
        navMeshObstacle.shape = NavMeshObstacleShape.Box;
        navMeshObstacle.size = size;
        navMeshObstacle.carving = true;
        navMeshObstacle.carvingTimeToStationary = -1.0f;

        ObstacleInfo obstacleInfo = new ObstacleInfo();
        obstacleInfo.pos = pos;
        obstacleInfo.size = size;
        obstacleInfo.obj = navMeshObstacleObj;
        mNavMeshObstacles.Add(obstacleInfo);

        return left_index;
    }

    private int getNavMeshObstacle(Vector3 pos, Vector3 size, ref GameObject obj)
    {
        for (int i = 0; i < mNavMeshObstacles.Count; i++)
        {
            ObstacleInfo obstacleInfo = mNavMeshObstacles[i];
            // Uses Vector3 ==, so an obstacle is found only when both position and size match the
            // stored ones.
            if (obstacleInfo.pos == pos && obstacleInfo.size == size)
            {
                obj = obstacleInfo.obj;
                return i;
            }
        }
        return -1;
    }

    private Vector3 avoidObstacles(Vector3 end)
    {
        for (int i = 0; i < mNavMeshObstacles.Count; ++i)
        {
            ObstacleInfo obstacleInfo = mNavMeshObstacles[i];
            // Treats size as a half-extent on each side and tests only x and z. Example: pos
            // (10,0,10), size (2,1,2) covers x and z 8 to 12, so end (9,0,11) becomes (8,0,8).
            Vector3 startInner = obstacleInfo.pos - obstacleInfo.size;
            Vector3 endInner = obstacleInfo.pos + obstacleInfo.size;

            if (end.x >= startInner.x && end.x <= endInner.x && end.z >= startInner.z && end.z <= endInner.z)
            {
                startInner.y = obstacleInfo.pos.y;
                return startInner;
            }
        }
        return end;
    }

    private float getPosHeight(float x, float z)
    {
        // Callers treat a negative height as no ground at that x, z.
        return TerrainHelper.GetInstance().GetNowPosHeight(x, z);
    }
}
