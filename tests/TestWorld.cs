// Shared set-up of the tests: a fresh engine world on a data folder of its own, and the program's Lua manager with
// every binding registered by its own binder (LuaLoader), as xClientProxy.Reload does.
using System.IO;
using UnityEngine;

public static class TestWorld
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "program-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
    public static string StreamingAssets { get { return Path.Combine(Root, "StreamingAssets"); } }
    public static string PersistentData { get { return Path.Combine(Root, "PersistentData"); } }

    private static bool s_lua_started = false;

    // Destroys every object of the previous test, points Application at the test's data folder and fixes the frame time.
    public static void Reset()
    {
        PlayerLoop.Reset();
        Application.SetPaths(Root, StreamingAssets, PersistentData);
        Directory.CreateDirectory(StreamingAssets);
        Directory.CreateDirectory(PersistentData);
        Time.captureDeltaTime = 0.1f;
    }

    public static LuaScriptMgr Lua()
    {
        if (!s_lua_started)
        {
            Singleton<LuaLoader>.Instance.Init();
            Singleton<LuaLoader>.Instance.Start();
            Singleton<LuaLoader>.Instance.RegisterAll();
            s_lua_started = true;
        }
        return Singleton<LuaScriptMgr>.Instance;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.Step();
        }
    }
}
