// Stand-in for the Unity engine: UnityEngine.AI over one flat walkable plane without obstacles (a path is the straight segment, a sample lies at the query's height, a raycast hits nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }
    public enum NavMeshObstacleShape { Capsule = 0, Box = 1 }

    public sealed partial class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];

        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }

        public int GetCornersNonAlloc(Vector3[] results)
        {
            int n = Math.Min(results.Length, m_Corners.Length);
            Array.Copy(m_Corners, results, n);
            return n;
        }

        public void ClearCorners()
        {
            m_Corners = new Vector3[0];
            status = NavMeshPathStatus.PathInvalid;
        }
    }

    public partial struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public partial struct NavMeshQueryFilter
    {
        public int areaMask { get; set; }
        public int agentTypeID { get; set; }
        /// <summary>
        /// Every area costs 1 here and a set cost is dropped; in Unity a filter keeps a cost for
        /// each area and returns the one that was set.
        /// </summary>
        public float GetAreaCost(int areaIndex) { return 1f; }
        public void SetAreaCost(int areaIndex, float cost) { }
    }

    public partial struct NavMeshLinkData
    {
        public Vector3 startPosition { get; set; }
        public Vector3 endPosition { get; set; }
        public float costModifier { get; set; }
        public bool bidirectional { get; set; }
        public float width { get; set; }
        public int area { get; set; }
        public int agentTypeID { get; set; }
    }

    public partial struct NavMeshLinkInstance
    {
        internal int m_Id;

        public bool valid { get { return NavMesh.IsLinkValid(m_Id); } }
        public Object owner { get { return NavMesh.LinkOwner(m_Id); } set { NavMesh.SetLinkOwner(m_Id, value); } }
        public void Remove() { NavMesh.RemoveLink(this); }
    }

    public partial struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
        public int[] areas;
    }

    public static partial class NavMesh
    {
        public const int AllAreas = -1;

        static readonly Dictionary<int, NavMeshLinkData> s_Links = new Dictionary<int, NavMeshLinkData>();
        static readonly Dictionary<int, Object> s_LinkOwners = new Dictionary<int, Object>();
        static int s_NextLinkId = 1;
        static readonly float[] s_AreaCosts = new float[32];

        public static float avoidancePredictionTime { get; set; } = 2f;
        public static int pathfindingIterationsPerFrame { get; set; } = 100;

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            if (path == null) throw new ArgumentNullException("path");
            // Any two points give a complete two-corner path and true, whatever the area mask;
            // Unity searches the baked mesh and can give a partial or invalid path, or false.
            path.m_Corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, NavMeshQueryFilter filter, NavMeshPath path)
        {
            return CalculatePath(sourcePosition, targetPosition, filter.areaMask, path);
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // maxDistance and areaMask are ignored and the query point itself always counts as a
            // hit; Unity returns false when no mesh lies within maxDistance and otherwise snaps
            // the point onto the mesh.
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, mask = 1, hit = true };
            return true;
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, NavMeshQueryFilter filter)
        {
            return SamplePosition(sourcePosition, out hit, maxDistance, filter.areaMask);
        }

        // Nothing blocks the line: the hit reports the end point, as Unity does when the ray is unobstructed.
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, normal = Vector3.zero, distance = Vector3.Distance(sourcePosition, targetPosition), mask = 1, hit = false };
            return false;
        }

        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, NavMeshQueryFilter filter)
        {
            return Raycast(sourcePosition, targetPosition, out hit, filter.areaMask);
        }

        // An endless plane has no edge.
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity), distance = float.PositiveInfinity, hit = false };
            return false;
        }

        public static NavMeshLinkInstance AddLink(NavMeshLinkData link)
        {
            int id;
            lock (s_Links)
            {
                id = s_NextLinkId++;
                s_Links[id] = link;
            }
            return new NavMeshLinkInstance { m_Id = id };
        }

        /// <summary>
        /// position and rotation are dropped here, while Unity places the link's end points by
        /// them.
        /// </summary>
        public static NavMeshLinkInstance AddLink(NavMeshLinkData link, Vector3 position, Quaternion rotation) { return AddLink(link); }

        public static void RemoveLink(NavMeshLinkInstance handle)
        {
            lock (s_Links)
            {
                s_Links.Remove(handle.m_Id);
                s_LinkOwners.Remove(handle.m_Id);
            }
        }

        internal static bool IsLinkValid(int id) { lock (s_Links) return s_Links.ContainsKey(id); }
        internal static Object LinkOwner(int id) { lock (s_Links) { Object o; return s_LinkOwners.TryGetValue(id, out o) ? o : null; } }
        internal static void SetLinkOwner(int id, Object owner) { lock (s_Links) if (s_Links.ContainsKey(id)) s_LinkOwners[id] = owner; }

        public static int GetAreaFromName(string areaName)
        {
            switch (areaName) { case "Walkable": return 0; case "Not Walkable": return 1; case "Jump": return 2; default: return -1; }
        }

        public static float GetAreaCost(int areaIndex) { return areaIndex >= 0 && areaIndex < 32 ? (s_AreaCosts[areaIndex] == 0f ? 1f : s_AreaCosts[areaIndex]) : 1f; }
        public static void SetAreaCost(int areaIndex, float cost) { if (areaIndex >= 0 && areaIndex < 32) s_AreaCosts[areaIndex] = cost; }
        /// <summary>
        /// Always empty here, unlike Unity, which returns the triangles of the loaded navigation
        /// mesh.
        /// </summary>
        public static NavMeshTriangulation CalculateTriangulation() { return new NavMeshTriangulation { vertices = new Vector3[0], indices = new int[0], areas = new int[0] }; }
        public static void RemoveAllNavMeshData() { }
    }

    // Keeps its shape; the flat plane has nothing to carve.
    public sealed partial class NavMeshObstacle : Behaviour
    {
        public NavMeshObstacleShape shape { get; set; } = NavMeshObstacleShape.Box;
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 1f;
        public bool carving { get; set; }
        public bool carveOnlyStationary { get; set; } = true;
        public float carvingMoveThreshold { get; set; } = 0.1f;
        public float carvingTimeToStationary { get; set; } = 0.5f;
        public Vector3 velocity { get; set; }
    }
}
