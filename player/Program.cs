// The host's part: what the Unity player and the game's scene would do. It points Application's paths at the data
// folder, creates the scene's two objects (the main camera and the object holding MainStart), and runs the engine
// stand-in's player loop until Application.Quit or the frame count given.
// Usage: player [--data=<folder holding StreamingAssets>] [--frames=<count>] [--luapath=<folder of the Lua files>]
using System;
using System.IO;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        string data = null;
        int frames = 0;
        foreach (string arg in args)
        {
            if (arg.StartsWith("--data="))
                data = arg.Substring("--data=".Length);
            else if (arg.StartsWith("--frames="))
                frames = int.Parse(arg.Substring("--frames=".Length));
        }
        data = Path.GetFullPath(data ?? FindAssets());
        Application.SetPaths(data, Path.Combine(data, "StreamingAssets"), Path.Combine(data, "PersistentData"));
        Directory.CreateDirectory(Application.persistentDataPath);

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        new GameObject("MainStart").AddComponent<MainStart>();

        int ran = PlayerLoop.Run(frames);
        Console.WriteLine("player: {0} frames", ran);
        // As the Unity player does on quit, the process ends even where the game's worker threads are still running.
        Environment.Exit(0);
        return 0;
    }

    // The Assets folder of the checkout: looked for upwards from the working folder, then from the program's own.
    static string FindAssets()
    {
        foreach (string start in new[] { Environment.CurrentDirectory, AppDomain.CurrentDomain.BaseDirectory })
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string assets = Path.Combine(dir.FullName, "Assets");
                if (Directory.Exists(Path.Combine(assets, "StreamingAssets")))
                    return assets;
            }
        }
        return "Assets";
    }
}
