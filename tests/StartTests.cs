/*
 * Boots the client the way the player does, then checks what follows. Boot points the application
 * at the checkout's shipped assets, serves the stub config folder over HTTP, writes
 * client_config.txt to reach it, and adds a tagged main camera and MainStart. LuaStarted steps the
 * player loop until the Lua table GameLoop reports started. The tests then read that table's
 * counters and flags, drive the GC and unload policy, compare CommonProxy's slots with Util's, and
 * load a packed game DLL through StartLogic. PackDll produces the deflated, XOR-chained form that
 * StartLogic is expected to read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using LuaInterface;
using UnityEngine;
using Xunit;

public class StartTests
{
    // Runs the start as the player does, on the checkout's shipped data and a config server of the test's own.
    static HttpListener Boot()
    {
        // Returns the running HttpListener; each test disposes it through using, which stops the
        // server when the test ends.
        TestWorld.Reset();
        string assets = Path.Combine(TestWorld.Checkout(), "Assets");
        Application.SetPaths(assets, Path.Combine(assets, "StreamingAssets"), TestWorld.PersistentData);
        string url;
        HttpListener server = TestWorld.Serve(Path.Combine(TestWorld.Checkout(), "stubs", "server"), out url);
        // The config URL is the served folder's base plus "config", so the stub folder's config
        // file is what the client fetches.
        File.WriteAllText(Path.Combine(TestWorld.PersistentData, "client_config.txt"), "ConfigUrl = " + url + "config\n");

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        new GameObject("MainStart").AddComponent<MainStart>();
        // GameLoop is cleared so LuaStarted can only see a table made by this start, not one left
        // in the shared Lua state by an earlier test.
        Singleton<LuaScriptMgr>.Instance.DoString("GameLoop = nil");
        return server;
    }

    // Frames until Lua's start ran: the config reply comes over HTTP, so the wait is bounded in real time, and its frames
    // take their time from the clock (the config request is sent again after 15 s).
    static bool LuaStarted()
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        Time.captureDeltaTime = 0f;
        // The loop has two exits: the table exists with started true, or 30 s of wall-clock time
        // pass. The result is read again after the loop, so a timeout returns false.
        while (!(GameLoop() != null && (bool)GameLoop()["started"]) && clock.Elapsed.TotalSeconds < 30)
        {
            PlayerLoop.Step();
            System.Threading.Thread.Sleep(1);
        }
        // Frames later in the test get a fixed 0.1 s each.
        Time.captureDeltaTime = 0.1f;
        return GameLoop() != null && (bool)GameLoop()["started"];
    }

    static LuaTable GameLoop()
    {
        return Singleton<LuaScriptMgr>.Instance.GetLuaTable("GameLoop");
    }

    [Fact]
    public void StartReachesLuaStartThenLuaRunsEveryFrameAndQuitStopsIt()
    {
        using (Boot())
        {
            Assert.True(LuaStarted(), "Lua's start ran");
            Assert.NotNull(Camera.main.GetComponent<xClientProxy>());
            // The frames counter grows by exactly one per frame, while late_frames only has to
            // have reached 3.
            double frames = System.Convert.ToDouble(GameLoop()["frames"]);
            TestWorld.Frames(3);
            Assert.Equal(frames + 3, System.Convert.ToDouble(GameLoop()["frames"]));
            Assert.True(System.Convert.ToDouble(GameLoop()["late_frames"]) >= 3);

            // With canQuit false, Application.Quit does not end the loop: Run(2) still runs both
            // frames and returns 2, yet Lua's stopped flag is set.
            MainStart.canQuit = false;
            Singleton<LuaScriptMgr>.Instance.DoString("UnityEngine.Application.Quit()");
            Assert.Equal(2, PlayerLoop.Run(2));
            Assert.True((bool)GameLoop()["stopped"], "the quit that ran out of frames still stopped Lua");
        }
    }

    [Fact]
    public void GcAndUnloadPolicyFollowsItsDelayWeightAndMemoryWarning()
    {
        using (Boot())
        {
            Assert.True(LuaStarted());
            List<string> warnings = new List<string>();
            Application.LogCallback listen = (text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); };
            Application.logMessageReceived += listen;
            try
            {
                // Starting from 0, SetGCDelayTime(0.3) raises the delay, and the later 0.01 leaves
                // it at 0.3. The two unload requests add weights 5 and 2. Once 350 ms, more than
                // the delay, have passed, a warning naming the unload with a weight of at least 7
                // must appear within five frames.
                xClientProxy.mGCDelayTime = 0;
                Singleton<LuaScriptMgr>.Instance.DoString("xClientProxy.SetGCDelayTime(0.3) xClientProxy.SetGCDelayTime(0.01)");
                Assert.Equal(0.3, xClientProxy.mGCDelayTime);
                xClientProxy.UnloadUnusedAssets(5);
                xClientProxy.UnloadUnusedAssets(2);
                System.Threading.Thread.Sleep(350);
                // The weight is taken from the digits after "Weight = " in the warning text.
                Func<string, bool> unloaded = w => w.Contains("UnloadUnusedAssets and GC") && int.Parse(System.Text.RegularExpressions.Regex.Match(w, "Weight = (\\d+)").Groups[1].Value) >= 7;
                Assert.True(TestWorld.FramesUntil(() => warnings.Exists(w => unloaded(w)), 5), "the weight gathered is unloaded once the delay has passed");

                // Two memory warnings halve the template cache time once, not twice; a time of 60
                // s, for example, would end at 30 s. Reset then clears the warning flag and sets
                // the minimum tile cache count to the maximum, capped at 20.
                float templateTime = CommonConst.TemplateFactoryCacheTime;
                Camera.main.GetComponent<xClientProxy>().GetMemWarning();
                Camera.main.GetComponent<xClientProxy>().GetMemWarning();
                Assert.Equal(templateTime / 2, CommonConst.TemplateFactoryCacheTime);
                Assert.True(xClientProxy.mGetMemWarning);
                xClientProxy.Reset();
                Assert.False(xClientProxy.mGetMemWarning);
                Assert.Equal(Math.Min(CommonConst.SceneTileResMaxCacheCnt, 20), CommonConst.SceneTileResMinCacheCnt);
            }
            finally
            {
                Application.logMessageReceived -= listen;
                // The field is static, so a long GC delay is put back for the tests that follow.
                xClientProxy.mGCDelayTime = 3600;
            }
        }
    }

    [Fact]
    public void CommonProxySlotsReachWhatSetDelegatePutThere()
    {
        using (Boot())
        {
            // One frame after Boot, CommonProxy's slots must give the same results as the Util
            // methods, for existing, writable and missing paths alike.
            TestWorld.Frames(1);
            foreach (string path in new[] { "lua/main.lua", "screen.txt", "no/such/file" })
            {
                Assert.Equal(Util.GetWritablePath(path), CommonProxy.GetWritablePath(path));
                Assert.Equal(Util.GetReadablePath(path, false), CommonProxy.GetReadablePath(path));
                Assert.Equal(Util.GetDownStreamPath(path), CommonProxy.GetDownStreamPath(path));
                Assert.Equal(Util.GetAssetPath(path), CommonProxy.GetAssetPath(path));
            }
            Assert.Equal(Singleton<LuaLoader>.Instance.GetLuaPakCount(), CommonProxy.GetLuaPakCount());
            Assert.Equal(Unity3DHelper.getNumberOfCPUCores(), CommonProxy.getNumberOfCPUCores());

            bool ran = false;
            // StartCoroutineFunc runs the iterator up to its first yield at once, and the frame
            // resumes it, so ran turns true only after that frame.
            CommonProxy.StartCoroutineFunc(Once(() => ran = true));
            TestWorld.Frames(1);
            Assert.True(ran, "the coroutine ran on xClientProxy");
        }
    }

    static IEnumerator Once(Action action)
    {
        yield return null;
        action();
    }

    // The packed game DLL: deflated, then encrypted with the inverse of DataEncrypt.DecryptHashTableData.
    static byte[] PackDll(byte[] dll, uint key)
    {
        // The deflate stream leaves packed open so it can still be read; disposing it at the end
        // of the using block writes the last compressed block before ToArray.
        MemoryStream packed = new MemoryStream();
        using (DeflateStream deflate = new DeflateStream(packed, CompressionMode.Compress, true))
        {
            deflate.Write(dll, 0, dll.Length);
        }
        byte[] data = packed.ToArray();
        // The table is DataEncrypt's private static field, read through reflection so the packing
        // uses the same table as the decrypting side.
        uint[] table = (uint[])typeof(DataEncrypt).GetField("s_crypt_table", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        uint seed = 0xEEEEEEEE;
        // Only whole 4-byte words are changed: a 1002-byte deflate output has 250 words encrypted
        // and its last 2 bytes left as they are. All arithmetic is unsigned 32-bit and wraps.
        for (int i = 0; i < data.Length / 4; ++i)
        {
            // For each word, the seed advances by a table entry picked by the key's low byte, and
            // the word is XORed with key plus seed. The key is then remixed from shifted copies of
            // itself, and the seed takes in the plain word, which the decrypting side holds only
            // after undoing the XOR.
            seed += table[0x400 + (key & 0xFF)];
            // BitConverter reads and writes in the machine's byte order, on both the packing and
            // the reading side.
            uint plain = BitConverter.ToUInt32(data, i * 4);
            BitConverter.GetBytes(plain ^ (key + seed)).CopyTo(data, i * 4);
            key = ((~key << 0x15) + 0x11111111) | (key >> 0x0B);
            seed = plain + seed + (seed << 5) + 3;
        }
        return data;
    }

    /// <summary>
    /// Only the replacement x3d.bytes.new exists, packed from the assembly holding MainStart, and
    /// dll_status asks for a replace. StartLogic is expected to add an xClientProxy from a newly
    /// loaded assembly, not the test's own, and to rewrite dll_status with Replace false.
    /// </summary>
    [Fact]
    public void StartLogicLoadsTheReplacedPackedDllAndAddsItsClientProxy()
    {
        TestWorld.Reset();
        string dir = Path.Combine(TestWorld.PersistentData, "misc", "windows");
        Directory.CreateDirectory(dir);
        // The shipped x3d.bytes is removed so only the new file can have supplied the loaded
        // assembly.
        File.Delete(Path.Combine(TestWorld.StreamingAssets, "misc", "windows", "x3d.bytes"));
        File.WriteAllBytes(Path.Combine(dir, "x3d.bytes.new"), PackDll(File.ReadAllBytes(typeof(MainStart).Assembly.Location), 2093057u));
        File.WriteAllText(Path.Combine(TestWorld.PersistentData, "dll_status.txt"), "{\"Replace\":true,\"Update\":false}");

        MainStart start = new GameObject("MainStart").AddComponent<MainStart>();
        start.StartLogic();

        Component proxy = start.GetComponent("xClientProxy");
        Assert.NotNull(proxy);
        Assert.NotSame(typeof(xClientProxy).Assembly, proxy.GetType().Assembly);
        Assert.Equal("{\"Replace\":false,\"Update\":false}", File.ReadAllText(Path.Combine(TestWorld.PersistentData, "dll_status.txt")));
        // The object is destroyed and a frame run so its proxy doesn't live on into later tests.
        UnityEngine.Object.Destroy(start.gameObject);
        TestWorld.Frames(1);
    }

    /// <summary>
    /// The new file unpacks to bytes that are no assembly. The xClientProxy that still appears,
    /// again from a loaded assembly, therefore has to come from the shipped x3d.bytes.
    /// </summary>
    [Fact]
    public void StartLogicFallsBackToTheShippedPackedDllWhenTheNewOneIsBroken()
    {
        TestWorld.Reset();
        string dir = Path.Combine(TestWorld.PersistentData, "misc", "windows");
        Directory.CreateDirectory(dir);
        Directory.CreateDirectory(Path.Combine(TestWorld.StreamingAssets, "misc", "windows"));
        File.WriteAllBytes(Path.Combine(TestWorld.StreamingAssets, "misc", "windows", "x3d.bytes"), PackDll(File.ReadAllBytes(typeof(MainStart).Assembly.Location), 2093057u));
        File.WriteAllBytes(Path.Combine(dir, "x3d.bytes.new"), PackDll(System.Text.Encoding.ASCII.GetBytes("not an assembly"), 2093057u));
        File.WriteAllText(Path.Combine(TestWorld.PersistentData, "dll_status.txt"), "{\"Replace\":false,\"Update\":true}");

        MainStart start = new GameObject("MainStart").AddComponent<MainStart>();
        start.StartLogic();

        Component proxy = start.GetComponent("xClientProxy");
        Assert.NotNull(proxy);
        Assert.NotSame(typeof(xClientProxy).Assembly, proxy.GetType().Assembly);
        UnityEngine.Object.Destroy(start.gameObject);
        TestWorld.Frames(1);
    }
}
