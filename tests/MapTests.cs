// Map, path finding, area of interest and movement: the obstacle map as the scene change hands it to MapInstance, queried and
// planned on from Lua through the wraps, the jump planner's worker thread, NavMesh over laid ground, and AOI callbacks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests build a map with MapBytes and hand it over through LoadMap. The singletons they touch
/// (MapInstance, NavMeshInstance, Aoi) outlive a single test, so tests that change jumps,
/// obstacles, links or callbacks undo those changes in finally blocks.
/// </summary>
public class MapTests
{
    /// <summary>
    /// Each cell flag is a single bit, so flags combine with |, as with the safe block at (1,8).
    /// </summary>
    const byte BLOCK = 1, WAY = 2, SAFE = 4, SHADOW = 8, JUMP = 16, SWIM = 32, FLY = 64;

    /// <summary>
    /// A string is written as its int length followed by its ASCII bytes; the length counts
    /// characters, which equals the byte count only for ASCII text.
    /// </summary>
    static void Str(BinaryWriter w, string s) { w.Write(s.Length); w.Write(Encoding.ASCII.GetBytes(s)); }

    // A map file in the layout TerrainLoader reads: header, the fileHeadRead sections, tile data, one tile sprite, the masks, one water, one grid.
    static byte[] MapBytes(int width, int height, Func<int, int, byte> zone, Func<int, int, byte> area, int version = 11)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        // The file opens with a fixed magic value and then the version. The version parameter
        // defaults to 11, and the refusal test passes 10.
        w.Write(0x534D4150); w.Write(version);
        // The height and width written here are the sizes that the zone and area loops below fill,
        // one byte per cell each.
        w.Write(64); Str(w, "tiles"); w.Write(height); w.Write(width); w.Write(1);
        w.Write(3); w.Write(0); w.Write(1); w.Write(0); w.Write(width * height * 2);
        w.Write(1); w.Write(1); Str(w, "ground");
        // "mini" is read back as minimap_info.minimap_path in the zone test.
        w.Write(32); w.Write(48); Str(w, "mini");
        w.Write(8); w.Write(9); Str(w, "air");
        // The last int of the background section, 13, is read back as
        // background_info.ori_map_height.
        Str(w, "bg"); w.Write(1f); w.Write(2f); w.Write(0.5f); w.Write(10); w.Write(11); w.Write(12); w.Write(13);
        w.Write(new byte[] { 7, 7, 7 });
        // A single tile sprite named "tree"; its last int, 5, is read back as its shield_level.
        w.Write(2); Str(w, "tree"); w.Write(1); w.Write(3.5f); w.Write(4.5f); w.Write(1); w.Write(2); w.Write(3); w.Write(4); w.Write(90f); w.Write(1f); w.Write(1f); w.Write(5);
        // Both masks are written column by column, with x in the outer loop and y in the inner, so
        // cell (x, y) sits at offset x × height + y of each mask.
        for (int x = 0; x < width; x++) for (int y = 0; y < height; y++) w.Write(zone(x, y));
        for (int x = 0; x < width; x++) for (int y = 0; y < height; y++) w.Write(area(x, y));
        // A single water entry, whose ushorts 1 to 4 are read back as water_grid_list.
        Str(w, "water"); w.Write(0.5f); foreach (ushort u in new ushort[] { 1, 2, 3, 4 }) w.Write(u); w.Write(2f);
        // A single 20-byte grid entry ending in flags 9u; cutting 30 bytes off the end removes it
        // and the last 10 bytes of the 25-byte water entry.
        w.Write(6); w.Write(7); foreach (ushort u in new ushort[] { 5, 6, 7, 8 }) w.Write(u); w.Write(9u);
        return ms.ToArray();
    }

    // 12 x 10 cells: a wall at x = 6 for y < 8 (a gap at y = 8, 9), area 1 left of it and 2 right of it.
    static byte WallMap(int x, int y) { return (byte)(x == 6 && y < 8 ? BLOCK : 0); }
    /// <summary>
    /// Areas split on the wall column: x 0 to 5 is area 1 and x 6 and up is area 2, so (2,2) is in
    /// area 1 and (9,2) in area 2.
    /// </summary>
    static byte Areas(int x, int y) { return (byte)(x < 6 ? 1 : 2); }

    // As the scene change does: the map_data TextAsset of the scene's data bundle goes through TerrainHelper to TerrainLoader and
    // MapInstance, the scene change and its obstacle map asked for from Lua.
    static TerrainLoader LoadMap(byte[] map)
    {
        TerrainHelper helper = TerrainHelper.GetInstance();
        // The scene change is started from Lua through the TerrainHelper wrap before its obstacle
        // map is supplied.
        Lua("TerrainHelper.GetInstance():ChangeScene('maptest', 'maptest_base', UnityEngine.Vector3.zero, false, nil)");
        string file = Path.Combine(TestWorld.Root, "maptestdata");
        // The bundle file is text: a header line, then one tab-separated TextAsset line with the
        // name and a base64 body, which LoadFromFile turns back into a TextAsset holding the map
        // bytes.
        File.WriteAllText(file, "UnityStandInBundle\nTextAsset\tmaptest_obstacle\t" + Convert.ToBase64String(map) + "\n");
        AssetBundle bundle = AssetBundle.LoadFromFile(file);
        ConfigData config = new ConfigData();
        config.map_config_dic.Add("map_data", bundle.LoadAsset<TextAsset>("maptest_obstacle"));
        // Unload(false) closes the bundle but keeps the loaded TextAsset, which the config still
        // holds.
        bundle.Unload(false);
        // ChangeSceneObstacle looks the config up by name, so this key must match the string
        // passed to it next.
        helper.SceneConfigFile["maptest_obstacle"] = config;
        Lua("TerrainHelper.GetInstance():ChangeSceneObstacle('maptest_obstacle')");
        // The returned loader is the one that parsed the map; a refused map leaves its mask_width
        // at 0.
        return helper.GetTerrainLoader();
    }

    static object[] Lua(string chunk)
    {
        return TestWorld.Lua().lua.DoString(chunk);
    }

    [Fact]
    public void ObstacleAndConfigLoadsWithNoSceneNameStillReportTheyAreDone()
    {
        TestWorld.Reset();
        int done = 0;
        // Each callback counts one completion; with a null scene name both are still called, so
        // done reaches 2 although no map or config exists.
        SceneObstacleLoadManager.GetInstance().OnSceneObstacleLoad = () => done++;
        SceneObstacleLoadManager.GetInstance().LoadSceneObstacle(null, "no_such_map");
        SceneConfigLoadManager.GetInstance().OnSceneConfigLoad = () => done++;
        SceneConfigLoadManager.GetInstance().LoadSceneConfig(null, "no_such_map", false);
        Assert.Equal(2, done);
    }

    [Fact]
    public void MapFileHandedOnBySceneChangeAnswersZoneQueriesFromLua()
    {
        TestWorld.Reset();
        // Row y = 0 for x 0 to 5 carries one flag per cell, from SAFE at x 0 to WAY at x 5; every
        // other cell follows WallMap.
        byte[] zones = { SAFE, SHADOW, JUMP, SWIM, FLY, WAY };
        TerrainLoader loader = LoadMap(MapBytes(12, 10, (x, y) => y == 0 && x < 6 ? zones[x] : WallMap(x, y), Areas));

        Assert.Equal("mini", loader.minimap_info.minimap_path);
        Assert.Equal(13, loader.background_info.ori_map_height);
        Assert.Equal("tree", loader.tile_sprites[0].name);
        Assert.Equal(5, loader.tile_sprites[0].shield_level);
        Assert.Equal(new ushort[] { 1, 2, 3, 4 }, loader.waters[0].water_grid_list);
        Assert.Equal(9u, loader.grids[0].flags);

        // Table positions map to cells by dropping the fraction: {x = 2.2, y = 0.7} is cell (2,0),
        // the JUMP cell, and {5.5, 3.5} is (5,3), left of the wall. (12,0) lies past the last
        // column 11 and counts as blocked. IsSpecialArea with 2 tests the WAY bit of (5,0). (1,0)
        // is SHADOW, not SAFE.
        object[] r = Lua(@"local m = MapInstance.GetInstance()
            return { m:IsBlock(6, 3), m:IsBlock({x = 5.5, y = 3.5}), m:IsBlock(12, 0), m:IsSafeArea(0, 0), m:IsShadowArea(1, 0),
                m:IsJumpArea({x = 2.2, y = 0.7}), m:IsSwimArea(3, 0), m:IsFlyArea(4, 0), m:IsSpecialArea({x = 5, y = 0}, 2),
                m:IsSafeArea(1, 0), m:GetAreaNoOfPosition(2, 2), m:GetAreaNoOfPosition(9, 2) }");
        object[] got = ((LuaTable)r[0]).ToArray();
        // Area numbers come back as Lua numbers, hence the doubles 1.0 and 2.0.
        Assert.Equal(new object[] { true, false, true, true, true, true, true, true, true, false, 1.0, 2.0 }, got);
    }

    [Fact]
    public void MapFileOfAnotherVersionOrCutShortIsRefusedAndLeavesNoWalkableCell()
    {
        TestWorld.Reset();
        byte[] map = MapBytes(12, 10, WallMap, Areas);
        Assert.Equal(0, LoadMap(MapBytes(12, 10, WallMap, Areas, 10)).mask_width);
        // Dropping the last 30 bytes ends the file partway through the water entry.
        byte[] cut = new byte[map.Length - 30];
        Array.Copy(map, cut, cut.Length);
        TerrainLoader loader = LoadMap(cut);
        Assert.Equal(0, loader.mask_width);
        // With no map accepted, every cell reads as blocked, so no path between two cells exists.
        Assert.True(MapInstance.GetInstance().IsBlock(1, 1));
        Assert.False(MapInstance.GetInstance().FindWay(new Vector2(1, 1), new Vector2(2, 2), 0));
    }

    [Fact]
    public void StraightWalkGoesInHalfCellStepsAndStopsAtBlocksJumpsAndCutCorners()
    {
        TestWorld.Reset();
        // (3,4) and (4,3) blocked: the diagonal from (3,3) to (4,4) cuts between them; a jump strip at y = 6.
        LoadMap(MapBytes(12, 10, (x, y) => (x == 3 && y == 4) || (x == 4 && y == 3) ? BLOCK : y == 6 && x < 6 ? JUMP : WallMap(x, y), Areas));
        // Along y = 1.5 the line from x 1.5 to 5.9 stays left of wall column 6, but the line to
        // 9.5 crosses it. FindStraightEnd heading +x from (1.5,1.5) for 10 stops at (5,1), the
        // last cell before the wall. From (1.5,5.5) to (1.5,7.5) the line crosses the JUMP row y =
        // 6 and stops there unless the third argument is true.
        object[] r = Lua(@"local m = MapInstance.GetInstance()
            local e = m:FindStraightEnd({x = 1.5, y = 1.5}, {x = 1, y = 0}, 10)
            return { m:IsStraightLine({x = 1.5, y = 1.5}, {x = 5.9, y = 1.5}), m:IsStraightLine({x = 1.5, y = 1.5}, {x = 9.5, y = 1.5}), e.x, e.y,
                m:IsStraightLine({x = 3.5, y = 3.5}, {x = 4.5, y = 4.5}), m:IsStraightLine({x = 1.5, y = 5.5}, {x = 1.5, y = 7.5}),
                m:IsStraightLine({x = 1.5, y = 5.5}, {x = 1.5, y = 7.5}, true) }");
        Assert.Equal(new object[] { true, false, 5.0, 1.0, false, false, true }, ((LuaTable)r[0]).ToArray());
    }

    [Fact]
    public void AStarPathAroundTheWallComesBackAsTurningPointsEndFirst()
    {
        TestWorld.Reset();
        LoadMap(MapBytes(12, 10, WallMap, Areas));
        MapInstance map = MapInstance.GetInstance();

        // getPath returns a C# array, so the loop indexes from 0 to Length - 1.
        object[] r = Lua(@"local m = MapInstance.GetInstance()
            local ok = m:FindWay({x = 2, y = 2}, {x = 10, y = 2}, 0)
            local path, pts = m:getPath(), {}
            for i = 0, path.Length - 1 do pts[#pts + 1] = path[i].x pts[#pts + 1] = path[i].y end
            return ok, pts");
        Assert.Equal(true, r[0]);
        object[] pts = ((LuaTable)r[1]).ToArray();
        // 3 to 5 points: a detour through the gap needs a few turns, and a cell-by-cell path would
        // have far more.
        Assert.True(pts.Length >= 6 && pts.Length <= 10, "a few turning points, not every cell: " + pts.Length / 2);
        Assert.Equal(new object[] { 10.0, 2.0 }, new[] { pts[0], pts[1] });
        Assert.Equal(new object[] { 2.0, 2.0 }, new[] { pts[pts.Length - 2], pts[pts.Length - 1] });
        bool crossedGap = false;
        for (int i = 0; i + 3 < pts.Length; i += 2)
        {
            Vector2 a = new Vector2(Convert.ToSingle(pts[i]), Convert.ToSingle(pts[i + 1]));
            Vector2 b = new Vector2(Convert.ToSingle(pts[i + 2]), Convert.ToSingle(pts[i + 3]));
            // Each leg is checked from the earlier point b to the later point a, with the third
            // argument true as in the straight-line test.
            Assert.True(map.IsStraightLine(b, a, true), "leg " + b + " -> " + a + " is walkable");
            // Only the gap rows y = 8 and 9 get past the wall, so some turning point must lie at y
            // ≥ 8.
            crossedGap |= a.y >= 8 || b.y >= 8;
        }
        Assert.True(crossedGap, "the path goes through the gap");

        // With 3 as the last argument, the path's first point, its end, lies about 3 from the
        // goal, between 2.5 and 3.5.
        Assert.True(map.FindWay(new Vector2(2, 2), new Vector2(10, 2), 3));
        Assert.InRange(Vector2.Distance(new Vector2(map.getPath()[0].x, map.getPath()[0].y), new Vector2(10, 2)), 2.5f, 3.5f);
        // (6,3) is a wall cell, so no path to it exists.
        Assert.False(map.FindWay(new Vector2(2, 2), new Vector2(6, 3), 0));
    }

    [Fact]
    public void CellsBlockedAtRunTimeTurnThePathAndUnblockingGivesBackTheMapsOwnBlocks()
    {
        TestWorld.Reset();
        // (1,8) is a block of the map that is also a safe cell.
        LoadMap(MapBytes(12, 10, (x, y) => x == 1 && y == 8 ? (byte)(BLOCK | SAFE) : WallMap(x, y), Areas));
        MapInstance map = MapInstance.GetInstance();

        // Blocking the segment from (6.5,8.5) to (6.5,9.5) fills both gap cells, which closes the
        // only way round the wall.
        Lua(@"local m = MapInstance.GetInstance()
            m:SetBlock({x = 6.5, y = 8.5}, {x = 6.5, y = 9.5}, true)");
        Assert.True(map.IsBlock(6, 8) && map.IsBlock(6, 9));
        // With the third argument true, (6,9), blocked only at run time, reads as open.
        Assert.False(map.IsBlock(6, 9, true));
        Assert.False(map.FindWay(new Vector2(2, 2), new Vector2(10, 2), 0));

        // Unblocking the gap reopens the path. SetBlock on (1,8) with false returns true, yet
        // IsBlock(1,8) stays true because that block is the map's own. SetBlock on (12,0), outside
        // the map, returns false.
        object[] r = Lua(@"local m = MapInstance.GetInstance()
            m:SetBlock({x = 6.5, y = 8.5}, {x = 6.5, y = 9.5}, false)
            local opened = m:SetBlock({x = 1.5, y = 8.5}, false)
            return m:FindWay({x = 2, y = 2}, {x = 10, y = 2}, 0), opened, m:IsBlock(1, 8), m:SetBlock({x = 12, y = 0}, true)");
        Assert.Equal(new object[] { true, true, true, false }, r);
    }

    [Fact]
    public void JumpPlanFromLuaTablesComesBackFromTheWorkerThreadAsMoveAndJumpSegments()
    {
        TestWorld.Reset();
        // The wall has no gap: only the jump from (4,3) to (8,3) joins area 1 to area 2.
        LoadMap(MapBytes(12, 10, (x, y) => (byte)(x == 6 ? BLOCK : 0), Areas));
        // The game makes the planner once, at its start; a quit run earlier in this process (OnQuitGame) destroyed it.
        System.Reflection.FieldInfo planner = typeof(MapInstance).GetField("mDijAsync", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        if (planner.GetValue(null) == null)
            planner.SetValue(null, new DijFindPathAsync());
        try
        {
            // Vector3 is replaced by a minimal Lua class with New so the jump entries can build
            // StartPoint and EndPoint; the finally block sets it back to nil. The second table
            // gives the weight and path list of the jump from area 1 to area 2; the third lists
            // sindex, eindex and weight for that pair. keep records each answer as "ok seg;seg",
            // each seg being a type followed by its start and end points.
            Lua(@"local V = {} V.__index = V
                function V.New(x, y, z) return setmetatable({x = x, y = y, z = z}, V) end
                Vector3 = V
                local m = MapInstance.GetInstance()
                m:InitSceneJumps(
                    { { IsSpecialJump = false, StartPoint = V.New(4, 0, 3), EndPoint = V.New(8, 0, 3), PointEffect = 'fx', ContinuesPoint = {} } },
                    { [1] = { [2] = { weight = 4, path_list = { { start_point = {x = 4, z = 3}, end_point = {x = 8, z = 3}, move_type = 1, way_config = 1 } } } } },
                    { [1] = { [2] = { { sindex = 1, eindex = 1, weight = 4 } } } })
                map_test_plans = {}
                local function keep(ok, path, len, newEnd)
                    local segs = {}
                    for i = 0, len - 1 do
                        local s = path[i]
                        segs[#segs + 1] = string.format('%d %g,%g %g,%g', s.type, s.start_point.x, s.start_point.y, s.end_point.x, s.end_point.y)
                    end
                    map_test_plans[#map_test_plans + 1] = tostring(ok) .. ' ' .. table.concat(segs, ';')
                end
                m:FindPathListAsync({x = 2, y = 3}, {x = 10, y = 5}, 0, keep)
                m:FindPathListAsync({x = 2, y = 3}, {x = 4, y = 4}, 0, keep)");
            // Answers from the worker thread are handed to Lua only through Update, so none has
            // arrived before the first Update.
            Assert.Equal(0.0, Lua("return #map_test_plans")[0]);

            // Polls up to 100 times, 20 ms apart (about 2 s), calling Update on this thread each
            // time to deliver finished plans, until both answers are in.
            for (int i = 0; i < 100 && (double)Lua("return #map_test_plans")[0] < 2; i++)
            {
                System.Threading.Thread.Sleep(20);
                MapInstance.GetInstance().Update();
            }
            // Across the areas through the jump; within reach of the jump's start, the jump is added at the end.
            Assert.Equal(new object[] { "true 0 2,3 4,3;1 4,3 8,3;0 8,3 10,5", "true 0 2,3 4,4;1 4,3 8,3" }, ((LuaTable)Lua("return map_test_plans")[0]).ToArray());

            // A jump weighed but given no path list: no plan across it, and the planner still answers the next request.
            Lua(@"local m = MapInstance.GetInstance()
                m:InitSceneJumps(
                    { { IsSpecialJump = false, StartPoint = Vector3.New(4, 0, 3), EndPoint = Vector3.New(8, 0, 3), PointEffect = 'fx', ContinuesPoint = {} } },
                    { [1] = { [2] = { weight = 4, path_list = {} } } },
                    { [1] = { [2] = { { sindex = 1, eindex = 1, weight = 4 } } } })
                map_test_plans = {}
                m:FindPathListAsync({x = 2, y = 3}, {x = 10, y = 5}, 0, function(ok) map_test_plans[#map_test_plans + 1] = ok end)
                m:FindPathListAsync({x = 2, y = 3}, {x = 3, y = 5}, 0, function(ok) map_test_plans[#map_test_plans + 1] = ok end)");
            // The same polling loop as above, for the second pair of requests.
            for (int i = 0; i < 100 && (double)Lua("return #map_test_plans")[0] < 2; i++)
            {
                System.Threading.Thread.Sleep(20);
                MapInstance.GetInstance().Update();
            }
            // The cross-area request fails because the jump has no path list, while the request to
            // (3,5), within area 1, still succeeds.
            Assert.Equal(new object[] { false, true }, ((LuaTable)Lua("return map_test_plans")[0]).ToArray());
        }
        finally
        {
            // Clearing the jumps with nulls and removing the Lua globals keeps this setup out of
            // later tests.
            MapInstance.GetInstance().InitSceneJumps(null, null, null);
            Lua("Vector3 = nil map_test_plans = nil");
        }
    }

    [Fact]
    public void NavMeshPathStraightLineLinksAndCarvedObstaclesFromLuaOverLaidGround()
    {
        TestWorld.Reset();
        GameObject ground = new GameObject("ground");
        // The ground lies on the terrain layer, centred at y 0.5 with height 1, so its top is at y
        // 1 and it spans x and z from -50 to 50.
        ground.layer = CommonConst.TerrainLayer;
        ground.transform.position = new Vector3(0, 0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        NavMeshInstance.GetInstance().Init(128);
        try
        {
            // Results go into out in call order. The path to (10,1,5) is a straight run with 2
            // corners, the last at x 10. The line to x 80 and the cell (70,4) lie beyond the
            // ground edge at 50, and FindStraightEnd from x 40 heading +x for 30 stops at that
            // edge. A second removal of the same link returns false. After the obstacle at (20,20)
            // is carved, the path to (21,19) ends at (18,18).
            object[] r = Lua(@"local n = NavMeshInstance.GetInstance()
                local out = {}
                n:FindPathList({x = 0, y = 1, z = 0}, {x = 10, y = 1, z = 5}, function(ok, status, corners, count)
                    out[#out + 1] = ok out[#out + 1] = count out[#out + 1] = corners[count - 1].x end)
                out[#out + 1] = n:IsStraightLine({x = 0, y = 0, z = 0}, {x = 20, y = 0, z = 5})
                out[#out + 1] = n:IsStraightLine({x = 0, y = 0, z = 0}, {x = 80, y = 0, z = 0})
                out[#out + 1] = n:IsBlock(3, 4)
                out[#out + 1] = n:IsBlock(70, 4)
                local e = n:FindStraightEnd({x = 40, y = 1, z = 0}, {x = 1, y = 0, z = 0}, 30)
                out[#out + 1] = e.x
                local link = n:CreateNavMeshLink({x = 1, y = 1, z = 1}, {x = 5, y = 1, z = 1}, true, 1, 1)
                out[#out + 1] = n:RemoveNavMeshLink(link)
                out[#out + 1] = n:RemoveNavMeshLink(link)
                n:CreateNavMeshObstacle({x = 20, y = 0, z = 20}, {x = 2, y = 1, z = 2}, true)
                n:FindPathList({x = 0, y = 1, z = 0}, {x = 21, y = 1, z = 19}, function(ok, status, corners, count)
                    out[#out + 1] = corners[count - 1].x out[#out + 1] = corners[count - 1].z end)
                return out");
            Assert.Equal(new object[] { true, 2.0, 10.0, true, false, false, true, 50.0, true, false, 18.0, 18.0 }, ((LuaTable)r[0]).ToArray());

            // The carved obstacle is created as obstacle0 under the root navMeshObstalces and
            // keeps the size it was given.
            GameObject obstacle = GameObject.Find("navMeshObstalces/obstacle0");
            Assert.NotNull(obstacle);
            UnityEngine.AI.NavMeshObstacle carve = obstacle.GetComponent<UnityEngine.AI.NavMeshObstacle>();
            Assert.True(carve.carving);
            Assert.Equal(new Vector3(2, 1, 2), carve.size);

            // The same call with false removes the obstacle at that position.
            Lua("NavMeshInstance.GetInstance():CreateNavMeshObstacle({x = 20, y = 0, z = 20}, {x = 2, y = 1, z = 2}, false)");
            Assert.Null(GameObject.Find("navMeshObstalces/obstacle0"));
        }
        finally
        {
            // Obstacles and links remain in the singleton, so they are removed even when an
            // assertion fails.
            NavMeshInstance.GetInstance().RemoveAllNavMeshObstacles();
            NavMeshInstance.GetInstance().RemoveAllNavMeshLink();
        }
    }

    [Fact]
    public void AoiEnterAndLeaveReachLuaAndCSharpAsTheWatcherCrossesTheRadii()
    {
        TestWorld.Reset();
        List<string> csharp = new List<string>();
        Aoi aoi = Aoi.GetInstance();
        // C# delegates are registered for AoiType.Monster and Lua functions for type 2; the entity
        // added with type 2 fires both, and reaches C# as Monster.
        aoi.RegisterEnterCallBackDelegate(AoiType.Monster, (t, id) => csharp.Add("enter " + t + " " + id));
        aoi.RegisterLeaveCallBackDelegate(AoiType.Monster, (t, id) => csharp.Add("leave " + t + " " + id));
        try
        {
            // The watcher (id 1) starts at x 0 and the type 2 entity, id 7, at x 20. The steps
            // below show that after SetRadis(2, 5, 8) it enters only within 5 and leaves only
            // beyond 8.
            Lua(@"local a = Aoi.GetInstance()
                map_test_aoi = {}
                a:ClearAll()
                a:SetEnable(true)
                a:SetRadis(2, 5, 8)
                a:RegisterEnterCallBack(2, function(t, id) map_test_aoi[#map_test_aoi + 1] = 'enter ' .. t .. ' ' .. id end)
                a:RegisterLeaveCallBack(2, function(t, id) map_test_aoi[#map_test_aoi + 1] = 'leave ' .. t .. ' ' .. id end)
                map_test_watcher = a:AddEntity(true, 0, 1, {x = 0, y = 0})
                a:AddEntity(false, 2, 7, {x = 20, y = 0})");
            // Each step moves the watcher to x, runs OnUpdate and returns every Lua event so far;
            // the list is never cleared, so the string only grows.
            Func<float, string> step = x =>
            {
                object[] r = Lua("local a = Aoi.GetInstance() a:EntityUpdate(map_test_watcher, {x = " + x + ", y = 0}) a:OnUpdate() return table.concat(map_test_aoi, ',')");
                return (string)r[0];
            };
            // Distances to id 7 at x 20: from 14 it is 6 (outside 5, no entry), from 16 it is 4
            // (enter), from 22 it is 2 (stays in), from 30 it is 10 (beyond 8, leave).
            Assert.Equal("", step(0));
            Assert.Equal("", step(14));
            Assert.Equal("enter 2 7", step(16));
            Assert.Equal("enter 2 7", step(22));
            Assert.Equal("enter 2 7,leave 2 7", step(30));
            Assert.Equal(new[] { "enter Monster 7", "leave Monster 7" }, csharp);
            // A marker walks away from a still watcher and back; a deleted watcher's marker leaves it and enters the next.
            csharp.Clear();
            // Marker 8 at x 33 is 3 from the watcher at 30, so it enters; at 60 it is 30 away and
            // leaves; back at 33 it enters again.
            int marker = aoi.AddEntity(false, AoiType.Monster, 8, new Vector2(33, 0));
            aoi.OnUpdate();
            aoi.EntityUpdate(marker, new Vector2(60, 0));
            aoi.OnUpdate();
            aoi.EntityUpdate(marker, new Vector2(33, 0));
            aoi.OnUpdate();
            // Deleting watcher 1 makes the marker leave it; the new watcher at 30 finds the marker
            // 3 away, so it enters.
            aoi.DelEntity(AoiType.MainRole, 1);
            aoi.AddEntity(true, AoiType.MainRole, 2, new Vector2(30, 0));
            aoi.OnUpdate();
            Assert.Equal(new[] { "enter Monster 8", "leave Monster 8", "enter Monster 8", "leave Monster 8", "enter Monster 8" }, csharp);
        }
        finally
        {
            // The singleton ends disabled, with no entities and no Monster delegates, for the
            // tests that use it next.
            aoi.ClearAll();
            aoi.SetEnable(false);
            aoi.RegisterEnterCallBackDelegate(AoiType.Monster, null);
            aoi.RegisterLeaveCallBackDelegate(AoiType.Monster, null);
            Lua("map_test_aoi = nil map_test_watcher = nil");
        }
    }
}
