// Shared set-up of the tests: a fresh engine world on a data folder of its own, and the program's Lua manager with
// every binding registered by its own binder (LuaLoader), as xClientProxy.Reload does.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public static class TestWorld
{
    /// <summary>
    /// One folder per test process, so runs in parallel processes never share data files.
    /// </summary>
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "program-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
    public static string StreamingAssets { get { return Path.Combine(Root, "StreamingAssets"); } }
    public static string PersistentData { get { return Path.Combine(Root, "PersistentData"); } }

    /// <summary>
    /// The Lua manager is started once per process and shared by every test after, so each test
    /// sets its own Lua globals back to nil when it ends.
    /// </summary>
    private static bool s_lua_started = false;

    // Destroys every object of the previous test, points Application at the test's data folder and fixes the frame time.
    public static void Reset()
    {
        PlayerLoop.Reset();
        Application.SetPaths(Root, StreamingAssets, PersistentData);
        Directory.CreateDirectory(StreamingAssets);
        Directory.CreateDirectory(PersistentData);
        Util.Initpath();
        // Each PlayerLoop.Step advances game time by 0.1 s, so 5 frames are 0.5 s and 11 frames
        // are 1.1 s.
        Time.captureDeltaTime = 0.1f;
    }

    public static LuaScriptMgr Lua()
    {
        if (!s_lua_started)
        {
            // Init, Start and RegisterAll run in this order, so every binding is in place before
            // any test runs a chunk.
            Singleton<LuaLoader>.Instance.Init();
            Singleton<LuaLoader>.Instance.Start();
            Singleton<LuaLoader>.Instance.RegisterAll();
            s_lua_started = true;
        }
        return Singleton<LuaScriptMgr>.Instance;
    }

    // Steps frames until the condition holds or the count runs out; true when it held.
    public static bool FramesUntil(Func<bool> condition, int count)
    {
        // The condition is checked before each step, so a count of 0 steps nothing and only
        // reports it.
        for (int i = 0; i < count && !condition(); i++)
        {
            PlayerLoop.Step();
        }
        // Checked once more, so the result reflects the state after the last step.
        return condition();
    }

    // The checkout's own folder (where Assets/ and stubs/ are): the one these tests were built from.
    public static string Checkout([System.Runtime.CompilerServices.CallerFilePath] string thisFile = "")
    {
        // The compiler fills thisFile with this source's path, and two levels up from
        // tests/TestWorld.cs is the checkout folder.
        return Path.GetDirectoryName(Path.GetDirectoryName(thisFile));
    }

    // A server of the test's own on 127.0.0.1 (a free port) that answers each GET with the file of that path under
    // the folder, or 404. Dispose stops it.
    public static HttpListener Serve(string folder, out string url)
    {
        // Port 0 has the system pick a free port, and the probe is stopped so the HttpListener can
        // take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = "http://127.0.0.1:" + port + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        new Thread(() =>
        {
            // Once the listener is stopped, GetContext throws, the empty catch swallows it and
            // this check ends the thread.
            while (listener.IsListening)
            {
                try
                {
                    HttpListenerContext context = listener.GetContext();
                    // The request path is read relative to the folder, so "/a/b" serves
                    // folder/a/b.
                    string file = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
                    byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                    context.Response.StatusCode = File.Exists(file) ? 200 : 404;
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    // BatchManager's late tick, as xClientProxy.LateUpdate runs it (the class is internal to the game: reached by name).
    public static void BatchLateTick()
    {
        // BatchManager is looked up by name in the assembly that holds WWWLoaderBatch.
        Type batch = typeof(WWWLoaderBatch).Assembly.GetType("BatchManager");
        batch.GetMethod("OnLateUpdate").Invoke(batch.GetProperty("instance").GetValue(null, null), null);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.Step();
        }
    }
}
