/*
 * Finds a movement route between two map points, either with the map's A* search alone or, when
 * scene jump points are configured, with Dijkstra over a small graph. The graph's nodes are jump
 * starts, jump ends, the search start and the search end. InitSceneJumps loads the jump points,
 * preset edge costs with their movement lists, and area-to-area jump choices from Lua tables into
 * shared matrices. Each FindPathList call adds temporary edges out of the start and into the end,
 * runs DijFindWay, joins the edges' movement lists into mResultPath and then clears those
 * temporary edges. A second class runs these searches on a worker thread and hands the results
 * back to Lua callbacks through Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class DijFindPath
{
	/// <summary>
	/// Node capacity of the graph. Jump i (1-based) uses node i for its start and i + jumpPointNum
	/// for its end, and the search start and end take 2N+1 and 2N+2, so with N jumps 2N+2 must stay
	/// below 64, which allows at most 30 jumps.
	/// </summary>
	private static readonly int MAXNUM = 64;
	/// <summary>
	/// Marks a missing edge in MGraph; DijFindWay treats any negative weight or distance as
	/// unreachable.
	/// </summary>
	private static readonly int INFINITE = -1;
	/// <summary>
	/// Adjacency matrix of edge costs; MGraph[a, b] pairs with paths[a, b], the movements that walk
	/// that edge.
	/// </summary>
	private float[,] MGraph = new float[MAXNUM, MAXNUM];
	private List<FWMovement>[,] paths = new List<FWMovement>[MAXNUM, MAXNUM];

	/// <summary>
	/// One configured jump, with its points truncated to whole-unit map coordinates; in this class
	/// the search reads only start, end and isSpecialJump.
	/// </summary>
	class JumpPoint
	{
		public class ContinuePoint
		{
			public Vector2 point;
			public string effect;
		}
		public Vector2 start;
		public Vector2 end;
		public bool isSpecialJump;
		public string pointEffect;
		public List<ContinuePoint> cps = new List<ContinuePoint>();
	}
	/// <summary>
	/// Jumps in config order; list position i holds jump number i + 1, which is the number used as
	/// its graph node and as way_config.
	/// </summary>
	List<JumpPoint> mSceneJumps = new List<JumpPoint>();

	/// <summary>
	/// Drops the height and truncates toward zero: (3.7, 5, -2.5) becomes (3, -2).
	/// </summary>
	Vector2 Vector3ToLogicalV2(Vector3 point)
	{
		return new Vector2((int)point.x, (int)point.z);
	}

	/// <summary>
	/// ToArray gives the caller its own array, so clearing mResultPath on the next search does not
	/// empty it.
	/// </summary>
	public FWMovement[] GetDijPath()
	{
		return mResultPath.ToArray();
	}

	public int GetDijLength()
	{
		return mResultPath.Count;
	}

	/// <summary>
	/// Always returns the zero vector, whatever the last search did.
	/// </summary>
	public Vector2 GetNewEndPos()
	{
		return new Vector2(0, 0);
	}
	/// <summary>
	/// Count of parsed jumps, set by InitSceneJumps; it offsets each jump's end node from its start
	/// node.
	/// </summary>
	private int jumpPointNum = 0;

	/// <summary>
	/// Resets one edge to having no cost and no movements.
	/// </summary>
	private void ClearMGraph(int x, int y)
	{
		MGraph[x, y] = INFINITE;
		if (null != paths[x, y])
		{
			paths[x, y] = null;
		}
	}
	/// <summary>
	/// Mirrors mResultPath.Count after each search; FindPathList's return value depends on it.
	/// </summary>
	private int mResultLen = 0;
	private List<FWMovement> mResultPath = new List<FWMovement>();

	/// <summary>
	/// Keyed by start area, then by end area; each list holds the jump choices usable between those
	/// two areas.
	/// </summary>
	private Dictionary<int, Dictionary<int, List<AreaJumpPath>>> mAreaList = new Dictionary<int, Dictionary<int, List<AreaJumpPath>>>();

	/// <summary>
	/// Clears the previous result, builds a route, then may append one jump at its end.
	/// </summary>
	public bool FindPathList(Vector2 start, Vector2 end, float range)
	{
		mResultLen = 0;
		mResultPath.Clear();

		// Without jumps the graph has no nodes to route through, so plain A* is used.
		if (mSceneJumps.Count > 0)
		{
			if (!FindPathListImpl(start, end, range))
			{
				return false;
			}
		}
		else
		{
			mResultPath = AStarFindPath(start, end, range);
			mResultLen = mResultPath.Count;
		}
		// If the route ends within jumoPointRange of a jump start, the first such jump in config
		// order is appended. For example, a route ending at (10, 4) is about 1.41 from a jump
		// starting at (11, 5), which is within 2, so that jump is added with way_config set to its
		// 1-based number.
		if (mResultLen > 0 && !MapInstance.GetInstance().isDisableFindPathOverOptimize())
		{
			Vector2 result_end_points = mResultPath[mResultLen - 1].end_point;

			//尝试闪跃
			for (int i = 0; i < mSceneJumps.Count; ++i)
			{
				if (Vector2.Distance(result_end_points, mSceneJumps[i].start) <= jumoPointRange)
				{
					FWMovement jump_mmove = new FWMovement()
					{
						start_point = mSceneJumps[i].start,
						end_point = mSceneJumps[i].end,
						type = mSceneJumps[i].isSpecialJump ? FWMoveType.SPECIAL_JUMP : FWMoveType.JUMP,
						way_config = i + 1,
					};

					mResultPath.Add(jump_mmove);
					++mResultLen;

					break;
				}
			}
		}

		return mResultLen > 0;
	}

	/// <summary>
	/// Builds this search's edges, runs Dijkstra from the start node to the end node, and joins the
	/// movements of each edge on the found node path.
	/// </summary>
	public bool FindPathListImpl(Vector2 start, Vector2 end, float range)
	{
		//main path
		int start_area = MapInstance.GetInstance().GetAreaNoOfPosition((int)start.x, (int)start.y);
		int end_area = MapInstance.GetInstance().GetAreaNoOfPosition((int)end.x, (int)end.y);

		//初始化顶点
		int startIndex = 2 * mSceneJumps.Count + 1; //start
		int endIndex = 2 * mSceneJumps.Count + 2;   //end
		// Clears any direct edge left from before, because the different-area case adds no direct
		// edge and must not reuse one.
		MGraph[startIndex, endIndex] = INFINITE;
		paths[startIndex, endIndex] = null;

		if (start_area == end_area)
		{
			if (!CalculateSameAreaIndexList(start, end, range, startIndex, endIndex, start_area, end_area))
			{
				return false;
			}
		}
		else if (!CalculateDiffAreaIndexList(start, end, range, startIndex, endIndex, start_area, end_area))
		{
			return false;
		}

		// Returns node indices start-first, e.g. [7, 2, 5, 8] with 3 jumps for start, jump 2
		// start, jump 2 end, end.
		int[] indexs = DijFindWay(MGraph, startIndex, endIndex);
		if (indexs != null)
		{
			for (int i = 0; i < indexs.Length - 1; ++i)
			{
				// An edge that has a cost but no movement list cannot be walked, so the whole
				// result is dropped and the search reports failure.
				if (paths[indexs[i], indexs[i + 1]] == null)
				{
					mResultPath.Clear();
					break;
				}
				foreach (var m in paths[indexs[i], indexs[i + 1]])
				{
					mResultPath.Add(m);
				}
			}
		}

		mResultLen = mResultPath.Count;
		// Removes this search's temporary edges: everything out of the start node and the end node
		// and everything into the end node; jump-to-jump edges loaded at init stay.
		for (int i = 0; i < MAXNUM; ++i)
		{
			ClearMGraph(i, endIndex);
			ClearMGraph(startIndex, i);
			ClearMGraph(endIndex, i);
		}

		return mResultLen > 0;
	}

	/// <summary>
	/// Returns movements that stop range short of end, or an empty list when the map search fails.
	/// </summary>
	List<FWMovement> AStarFindPath(Vector2 start, Vector2 end, float range)
	{
		List<FWMovement> path = new List<FWMovement>();
		if (MapInstance.GetInstance().IsStraightLine(start, end, true))
		{
			FWMovement f = new FWMovement();
			f.start_point = start;
			float distance = Vector2.Distance(start, end);
			// Already within range: a zero-length move at start is still produced, so the path is
			// not empty.
			if (distance <= range)
			{
				f.end_point = start;
			}
			else
			{
				// Walks the straight line to a point range short of end: start (0, 0), end (10, 0)
				// and range 3 give (7, 0).
				f.end_point = (end - start).normalized * (distance - range) + start;
			}
			f.type = FWMoveType.MOVE;

			path.Add(f);
		}
		else
		{
			if (MapInstance.GetInstance().FindWay(start, end, range, false))
			{
				AStarPoint[] aStarPathPoints = MapInstance.GetInstance().getPath();
				// Walks the point array from its last element to its first, and each consecutive
				// pair becomes one move; a single point yields no moves.
				for (int i = aStarPathPoints.Length - 1; i > 0; --i)
				{
					path.Add(new FWMovement()
					{
						start_point = new Vector2(aStarPathPoints[i].x, aStarPathPoints[i].y),
						end_point = new Vector2(aStarPathPoints[i - 1].x, aStarPathPoints[i - 1].y),
						type = FWMoveType.MOVE,
					});
				}
			}
		}

		return path;
	}

	/// <summary>
	/// Sum of segment lengths, used as the edge cost; an empty path costs 0.
	/// </summary>
	float CalcMovePathWeight(List<FWMovement> path)
	{
		float weight = 0;
		for (int i = 0; i < path.Count; ++i)
		{
			FWMovement move = path[i];
			weight += Vector2.Distance(move.start_point, move.end_point);
		}
		return weight;
	}

	/// <summary>
	/// One jump choice between two areas: the jump number to enter at (sIndex), the jump number to
	/// leave from (eIndex), and a configured cost between them.
	/// </summary>
	class AreaJumpPath
	{
		public int sIndex;
		public int eIndex;
		public float weight;
	}

	class JumpPathInfo
	{
		public AreaJumpPath jumpPath;
		public float weight;
	}

	/// <summary>
	/// Across areas only the cheapest candidate by estimate gets edges, and no direct start-to-end
	/// edge is added, so the route has to use a jump.
	/// </summary>
	bool CalculateDiffAreaIndexList(Vector2 start, Vector2 end, float range, int startIndex, int endIndex, int startArea, int endArea)
	{
		List<JumpPathInfo> jpath_weights = new List<JumpPathInfo>();
		// No configured jumps for this area pair means there is no route.
		if (!mAreaList.ContainsKey(startArea) || !mAreaList[startArea].ContainsKey(endArea))
		{
			return false;
		}
		List<AreaJumpPath> paths = mAreaList[startArea][endArea];
		for (int i = 0; i < paths.Count; ++i)
		{
			AreaJumpPath path = paths[i];
			// Estimate: straight-line distance from start to the entry jump's start, plus distance
			// from the exit jump's end to end, plus the configured cost; e.g. 5 + 3 + 20 = 28.
			float weight = Vector2.Distance(start, mSceneJumps[path.sIndex - 1].start) + Vector2.Distance(end, mSceneJumps[path.eIndex - 1].end) + path.weight;
			jpath_weights.Add(new JumpPathInfo()
			{
				jumpPath = paths[i],
				weight = weight,
			});
		}

		jpath_weights.Sort((JumpPathInfo a, JumpPathInfo b) =>
		{
			return a.weight.CompareTo(b.weight);
		});

		//选最优区域, 目前使用weight计算
		CalculateStartAndEndAdjacencyList(start, end, range, startIndex, endIndex, jpath_weights[0].jumpPath.sIndex, jpath_weights[0].jumpPath.eIndex);

		return true;
	}

	/// <summary>
	/// Same area: the direct A* route becomes one edge, and every single jump whose estimate beats
	/// it gets start and end edges, leaving Dijkstra to choose among them.
	/// </summary>
	bool CalculateSameAreaIndexList(Vector2 start, Vector2 end, float range, int startIndex, int endIndex, int start_area, int end_area)
	{
		//path start to end
		float path_direct_weight = int.MaxValue;
		List<FWMovement> path = AStarFindPath(start, end, range);
		if (path.Count > 0)
		{
			MGraph[startIndex, endIndex] = CalcMovePathWeight(path);
			paths[startIndex, endIndex] = path;
			path_direct_weight = MGraph[startIndex, endIndex];
		}

		List<JumpPathInfo> jpath_weights = new List<JumpPathInfo>();
		if (!mAreaList.ContainsKey(start_area) || !mAreaList[start_area].ContainsKey(end_area))
		{
			// No jumps for this area: the direct edge alone decides, and returning true still lets
			// Dijkstra run on it.
			return true;
		}
		List<AreaJumpPath> areaPaths = mAreaList[start_area][end_area];
		for (int i = 0; i < areaPaths.Count; ++i)
		{
			AreaJumpPath areaPath = areaPaths[i];
			// The estimate uses the same jump for entry and exit and adds the loaded weight of
			// that jump's own start-to-end edge.
			float weight = Vector2.Distance(start, mSceneJumps[areaPath.sIndex - 1].start) + Vector2.Distance(end, mSceneJumps[areaPath.sIndex - 1].end) + MGraph[areaPath.sIndex, areaPath.sIndex + jumpPointNum];
			if (weight < path_direct_weight)
			{
				jpath_weights.Add(new JumpPathInfo()
				{
					jumpPath = areaPaths[i],
					weight = weight,
				});
			}
		}

		for (int i = 0; i < jpath_weights.Count; ++i)
		{
			CalculateStartAndEndAdjacencyList(start, end, range, startIndex, endIndex, jpath_weights[i].jumpPath.sIndex, jpath_weights[i].jumpPath.sIndex);
		}

		return true;
	}

	/// <summary>
	/// Adds an edge from the search start to a jump's start node and an edge from a jump's end node
	/// to the search end; a failed A* leg leaves that edge absent.
	/// </summary>
	void CalculateStartAndEndAdjacencyList(Vector2 start, Vector2 end, float range, int sindex, int eindex, int j_sindex, int j_eindex)
	{
		//path start to jump_s
		List<FWMovement> pathStart = AStarFindPath(start, mSceneJumps[j_sindex - 1].start, 0);
		if (pathStart.Count > 0)
		{
			paths[sindex, j_sindex] = pathStart;
			MGraph[sindex, j_sindex] = CalcMovePathWeight(pathStart);
		}

		//path jump_s to end
		List<FWMovement> pathEnd = AStarFindPath(mSceneJumps[j_eindex - 1].end, end, range);
		if (pathEnd.Count > 0)
		{
			// Converts the jump number into the index of its end node.
			j_eindex += jumpPointNum;
			paths[j_eindex, eindex] = pathEnd;
			MGraph[j_eindex, eindex] = CalcMovePathWeight(pathEnd);
		}
	}

	/// <summary>
	/// Largest distance between a route's last point and a jump start at which FindPathList appends
	/// that jump.
	/// </summary>
	int jumoPointRange = 2;
	/// <summary>
	/// Rebuilds all jump data and discards any previous graph, paths and area lists. Lua tables are
	/// 1-based.
	/// </summary>
	public void InitSceneJumps(LuaInterface.LuaTable sceneJumpsTable, LuaInterface.LuaTable jumpWeights, LuaInterface.LuaTable areaListsConfig)
	{
		mSceneJumps.Clear();
		mAreaList.Clear();
		if (sceneJumpsTable == null)
		{
			// Returning here leaves mSceneJumps empty, so searches use A* only; the matrices are
			// not reset.
			return;
		}
		for (int i = 1; i <= sceneJumpsTable.Length; ++i)
		{
			JumpPoint jp = new JumpPoint();
			try
			{
				LuaInterface.LuaTable jump = (LuaInterface.LuaTable)sceneJumpsTable[i];
				jp.isSpecialJump = (bool)jump["IsSpecialJump"];
				jp.start = Vector3ToLogicalV2((Vector3)jump["StartPoint"]);
				jp.end = Vector3ToLogicalV2((Vector3)jump["EndPoint"]);
				jp.pointEffect = (string)jump["PointEffect"];
				LuaInterface.LuaTable continuePoints = (LuaInterface.LuaTable)jump["ContinuesPoint"];
				for (int j = 1; j <= continuePoints.Length; ++j)
				{
					LuaInterface.LuaTable table = (LuaInterface.LuaTable)continuePoints[j];
					JumpPoint.ContinuePoint point = new JumpPoint.ContinuePoint();
					point.point = Vector3ToLogicalV2((Vector3)table["Point"]);
					point.effect = (string)table["Effect"];

					jp.cps.Add(point);
				}

				mSceneJumps.Add(jp);
			}
			catch (System.Exception ex)
			{
				// A bad entry is logged and skipped, so every later jump moves down one position
				// and number from its place in the table.
				QLog.Log("Parse SceneJumps Table Error. ex:{0}", ex.ToString());
			}
		}

		jumpPointNum = mSceneJumps.Count;
		for (int i = 0; i < DijFindPath.MAXNUM; ++i)
		{
			for (int j = 0; j < DijFindPath.MAXNUM; ++j)
			{
				paths[i, j] = null;
				MGraph[i, j] = DijFindPath.INFINITE;
			}
		}

		// The outer key is the from-node and the inner key is the to-node; each entry sets that
		// edge's cost and builds its movement list from Lua x/z points.
		foreach (System.Collections.DictionaryEntry iter in jumpWeights.ToDictTable())
		{
			try
			{
				foreach (System.Collections.DictionaryEntry child_iter in ((LuaInterface.LuaTable)iter.Value).ToDictTable())
				{
					LuaInterface.LuaTable child = (LuaInterface.LuaTable)child_iter.Value;
					int key = System.Convert.ToInt32(iter.Key);
					int childKey = System.Convert.ToInt32(child_iter.Key);
					// Lua numbers arrive boxed as double and must be unboxed as double before
					// narrowing.
					float weight = (float)(double)child["weight"];
					MGraph[key, childKey] = weight;

					// 根据节点信息生成Paths
					LuaInterface.LuaTable pathList = (LuaInterface.LuaTable)child["path_list"];
					for (int i = 1; i <= pathList.Length; ++i)
					{
						LuaInterface.LuaTable fw = (LuaInterface.LuaTable)pathList[i];
						LuaInterface.LuaTable startPoint = (LuaInterface.LuaTable)fw["start_point"];
						LuaInterface.LuaTable endPoint = (LuaInterface.LuaTable)fw["end_point"];
						FWMovement m = new FWMovement();
						m.start_point = new Vector2((float)(double)startPoint["x"], (float)(double)startPoint["z"]);
						m.end_point = new Vector2((float)(double)endPoint["x"], (float)(double)endPoint["z"]);
						m.type = (FWMoveType)System.Convert.ToInt32(fw["move_type"]);
						m.way_config = System.Convert.ToInt32(fw["way_config"]);

						if (paths[key, childKey] == null)
						{
							paths[key, childKey] = new List<FWMovement>();
						}
						paths[key, childKey].Add(m);
					}
				}
			}
			catch (System.Exception ex)
			{
				// A failure skips the rest of that from-node's edges; edges already written stay.
				QLog.Log("Parse Weights Config Table Error. ex:{0}", ex.ToString());
			}
		}

		foreach (System.Collections.DictionaryEntry areaiter in areaListsConfig.ToDictTable())
		{
			try
			{
				int startArea = System.Convert.ToInt32(areaiter.Key);
				LuaInterface.LuaTable table = (LuaInterface.LuaTable)areaiter.Value;
				if(null == table)
				{
					continue;
				}
				foreach (System.Collections.DictionaryEntry childiter in table.ToDictTable())
				{
					int endArea = System.Convert.ToInt32(childiter.Key);
					LuaInterface.LuaTable childTable = (LuaInterface.LuaTable)childiter.Value;
					if (null == childTable)
					{
						continue;
					}
					for (int i = 1; i <= childTable.Length; ++i)
					{
						AreaJumpPath area = new AreaJumpPath();
						// Same-area lists hold bare jump numbers with zero cost; different-area
						// lists hold tables with sindex, eindex and weight.
						if (startArea == endArea)
						{
							area.sIndex = System.Convert.ToInt32(childTable[i]);
							area.eIndex = System.Convert.ToInt32(childTable[i]);
							area.weight = 0;
						}
						else
						{
							LuaInterface.LuaTable path = (LuaInterface.LuaTable)childTable[i];
							area.sIndex = System.Convert.ToInt32(path["sindex"]);
							area.eIndex = System.Convert.ToInt32(path["eindex"]);
							area.weight = (float)(double)path["weight"];
						}
						// Creates the nested dictionary and list on first use for each area pair.
						if (mAreaList.ContainsKey(startArea))
						{
							if (!mAreaList[startArea].ContainsKey(endArea))
							{
								mAreaList[startArea].Add(endArea, new List<AreaJumpPath>());
							}
						}
						else
						{
							mAreaList.Add(startArea, new Dictionary<int, List<AreaJumpPath>>());
							mAreaList[startArea].Add(endArea, new List<AreaJumpPath>());
						}
						mAreaList[startArea][endArea].Add(area);
					}
				}
			}
			catch (System.Exception ex)
			{
				QLog.Log("Parse Area List Config Table Error. ex:{0}", ex.ToString());
			}
		}
	}

	// 狄杰斯特拉(dijkstra)算法-求解指定两个节点之间的最短路径
	//graph代表图对应的邻接矩阵，start:代表求解的起始点，end:代表求解的结束点
	int[] DijFindWay(float[,] graph, int start, int end)
	{
		float[] distance = new float[MAXNUM];//保存源点到各个点的最短距离  
		bool[] uset = new bool[MAXNUM];//保存当前节点剩余要遍历的其他节点  
		int[] backPath = new int[MAXNUM];//保存要求解的节点的前一个节点  

		List<int> path = new List<int>();//保存所有已经求解过的最短路径上的节点
		uset[start] = true;
		//初始化distance数组(若从源点到该顶点有直接的路径或通路，为相应路径或通路长度，否则为 INFINITE)  
		for (int i = 0; i < MAXNUM; i++)
		{
			if (i != start)
			{
				path.Add(i);
				distance[i] = graph[start, i];
				backPath[i] = start;
			}
		}
		//遍历其它顶点  
		while (path.Count > 0)
		{
			int minindex = -1;//判断当前节点是否有能联系的下一个节点，-1：没有下一个节点了  
			// Distances at or above int.MaxValue are never picked.
			float mindistance = int.MaxValue;
			//先计算一圈，找出与其距离最短的节点  
			for (int j = 0; j < MAXNUM; j++)
			{
				if (!uset[j])
				{
					if (mindistance > distance[j])
					{
						// Skips -1, the marker for an unreached node.
						if (distance[j] >= 0)
						{
							mindistance = distance[j];
							minindex = j;
						}
					}
				}
			}

			if (minindex == -1)//当前节点不能联系到下一个节点了  
			{
				break;
			}

			if (!uset[minindex])   //更新当前节点状态  
			{
				uset[minindex] = true;
				path.Remove(minindex);
			}

			// Stops as soon as end is settled, so other nodes may keep unfinished distances.
			if (uset[end])   //如果要求解的节点的最短路径已经求出，跳出循环
			{
				break;
			}

			for (int j = 0; j < MAXNUM; j++)//假设minindex为中间节点，进行搜索，找出更短距离，更新distance数组  
			{
				if (!uset[j])
				{
					if (graph[minindex, j] >= 0)
					{
						//通过搜索出的中间节点连接两个之前不能直接连通顶点求源点到顶点的最短路径  
						if (distance[j] == -1)
						{
							distance[j] = distance[minindex] + graph[minindex, j];
							backPath[j] = minindex;
						}
						else if (distance[j] > distance[minindex] + graph[minindex, j])
						{
							distance[j] = distance[minindex] + graph[minindex, j];
							backPath[j] = minindex;
						}
					}
				}
			}
		}

		if (distance[end] == -1)  //两点之间没有找到最短路径，说明之间没有通路  
		{
			QLog.Log(string.Format("Can't find the path from {0} to {1}", start, end));
			return null;
		}

		// Pushed end-first; ToArray lists stack items from the top down, which yields the path
		// start-first.
		Stack<int> finalPath = new Stack<int>();  //记录求解的节点的最短路径
		finalPath.Push(end);
		int p = end;//保存遍历的顶点的索引  

		while (p != start)
		{
			if (p >= backPath.Length)
			{
				QLog.LogError("[fatal]DijFindWay get error.");
				return null;
			}
			p = backPath[p];//退回路径  
			finalPath.Push(p);
		}

		return finalPath.ToArray();
	}
}

/// <summary>
/// Runs DijFindPath searches on one background thread: FindPathListAsync queues a task, the thread
/// solves it under dijLock, and Update, called from the main thread, hands at most one finished
/// result per call to its Lua callback.
/// </summary>
public class DijFindPathAsync
{
	class FindWayTask
	{
		public Vector2 start;
		public Vector2 end;
		public float range;
		public LuaInterface.LuaFunction callback;
	}

	class FindWayResult
	{
		public FindWayResult(bool success, FWMovement[] path, int pathLength, Vector2 newEndPos, LuaInterface.LuaFunction callback)
		{
			this.success = success;
			this.path = path;
			this.pathLength = pathLength;
			this.newEndPos = newEndPos;
			this.callback = callback;
		}

		public bool success;
		public int pathLength;
		public FWMovement[] path;
		public Vector2 newEndPos;
		public LuaInterface.LuaFunction callback;
	}

	#region private instances
	/// <summary>
	/// dijLock keeps mDij from being replaced during a search; tqLock and rqLock guard the two
	/// queues separately, so queueing a task never waits on a running search.
	/// </summary>
	private object dijLock = new object();
	private object tqLock = new object();
	private object rqLock = new object();
	private Queue<FindWayTask> mTasksQueue = new Queue<FindWayTask>();
	private Queue<FindWayResult> mResultQueue = new Queue<FindWayResult>();
	private System.Threading.Thread mFindThread;
	private bool mThreadRun = true;
	private DijFindPath mDij;
	private int mStackSize = 8 * 1024 * 1024;
	/// <summary>
	/// Static, so it is shared by all instances; Set wakes an idle worker early.
	/// </summary>
	private static readonly System.Threading.AutoResetEvent FindTaskEvent = new System.Threading.AutoResetEvent(false);
	#endregion

	/// <summary>
	/// Starts the worker on the first call. Then waits for any running search, swaps in a new
	/// DijFindPath and drops queued tasks and undelivered results, whose callbacks are never
	/// called.
	/// </summary>
	public void InitSceneJumps(LuaInterface.LuaTable sceneJumps, LuaInterface.LuaTable jumpWeights, LuaInterface.LuaTable areaList)
	{
		if (mFindThread == null)
		{
			mFindThread = new System.Threading.Thread(FindWayInThread, mStackSize);
			mFindThread.Start();
		}

		lock (dijLock)
		{
			mDij = new DijFindPath();
			mDij.InitSceneJumps(sceneJumps, jumpWeights, areaList);
			mTasksQueue.Clear();
			mResultQueue.Clear();
		}
	}

	public void Stop()
	{
		// The worker exits after its current loop pass, which may include a wait of up to 200 ms.
		mThreadRun = false;
	}

	public void Update()
	{
		FindWayResult r = null;
		lock (rqLock)
		{
			if (mResultQueue.Count > 0)
				r = mResultQueue.Dequeue();
		}

		if (r != null)
		{
			// Runs the Lua callback on the calling thread, then releases the function reference.
			r.callback.Call(r.success, r.path, r.pathLength, r.newEndPos);
			r.callback.Dispose();
		}
	}

	void FindWayInThread(object status)
	{
		while (mThreadRun)
		{
			// Stays true only when no task was taken, so the thread sleeps only when the queue is
			// empty.
			bool isIdle = true;
			lock (dijLock)
			{
				FindWayTask task = null;
				lock (tqLock)
				{
					if (mTasksQueue.Count > 0)
					{
						task = mTasksQueue.Dequeue();
						isIdle = false;
					}
				}
				if (task != null)
				{
					FindWayResult result;
					if (mDij.FindPathList(task.start, task.end, task.range))
					{
						result = new FindWayResult(true, mDij.GetDijPath(), mDij.GetDijLength(), mDij.GetNewEndPos(), task.callback);
					}
					else
					{
						result = new FindWayResult(false, null, 0, new Vector2(0, 0), task.callback);
					}

					lock (rqLock)
					{
						mResultQueue.Enqueue(result);
					}
				}
			}
			if (isIdle)
			{
				// Wakes on FindPathListAsync's signal or after 200 ms, so the run flag is checked
				// again regularly.
				FindTaskEvent.WaitOne(200);
			}
		}
	}

	/// <summary>
	/// Tasks queued before the first InitSceneJumps are cleared by that call.
	/// </summary>
	public void FindPathListAsync(Vector2 start, Vector2 end, float range, LuaInterface.LuaFunction callback)
	{
		FindWayTask t = new FindWayTask();
		t.start = start;
		t.end = end;
		t.range = range;
		t.callback = callback;

		lock (tqLock)
		{
			mTasksQueue.Enqueue(t);
		}
		FindTaskEvent.Set();
	}

	public void OnDestroy()
	{
		QLog.Log("DijFindPathAsync thread stop.");
		mThreadRun = false;
	}
}
