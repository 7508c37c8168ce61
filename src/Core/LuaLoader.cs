// The program's own Lua loader and binder: finds the Lua files (the "pak"), sets Lua's search path, and registers every
// *Wrap class and DelegateFactory with the LuaState, a few per frame from FrameRegister and the rest in RegisterAll.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LuaInterface;

/// <summary>
/// Init runs once: it creates the Lua manager, queues every binding and indexes the Lua files under
/// the roots. Start starts the LuaState and adds the roots to its search path. Bindings wait in a
/// first-in-first-out queue and are drained a few per call by FrameRegister or all at once by
/// RegisterAll, so a bound type reaches Lua only once its step is dequeued. The file index maps a
/// module file name such as "a/b.lua" to a full path, and ReloadPak rebuilds it. m_load_failed
/// records whether main.lua was found.
/// </summary>
public class LuaLoader : Singleton<LuaLoader>
{
    // The Lua files live in <root>/lua/ of the writable (downloaded) and the read-only (shipped) data, unless
    // LuaScriptMgr.m_lua_script_path names their folder.
    public const string LUA_FOLDER = "lua";
    /// <summary>
    /// At most this many steps run per FrameRegister call; the 68 steps queued below take nine
    /// calls (eight full, then four).
    /// </summary>
    private const int REGISTER_PER_FRAME = 8;
    /// <summary>
    /// IndexFilesStep yields after every 200 files, so ReloadPak spreads a large tree over frames.
    /// </summary>
    private const int INDEX_PER_FRAME = 200;

    /// <summary>
    /// One queued registration: the nested module names opened around the call (none means the
    /// global module) and the wrap's Register method.
    /// </summary>
    private struct BindStep
    {
        public string[] modules;
        public Action<LuaState> register;
    }

    /// <summary>
    /// Relative module file name (forward slashes, ending in .lua, as ToModuleFile produces) to
    /// full path.
    /// </summary>
    private readonly Dictionary<string, string> m_files = new Dictionary<string, string>();
    /// <summary>
    /// Buffer reused by every GetRoots call; a caller that keeps the list across another call must
    /// copy it, as IndexFilesStep does.
    /// </summary>
    private readonly List<string> m_roots = new List<string>();
    private readonly Queue<BindStep> m_pending = new Queue<BindStep>();
    private bool m_inited = false;
    private bool m_started = false;
    private bool m_load_failed = false;

    public void Init()
    {
        if (m_inited)
        {
            return;
        }
        m_inited = true;
        // Creates the manager and with it the LuaState that the queued bindings are later
        // registered into.
        Singleton<LuaScriptMgr>.GetInstance();
        DelegateFactory.Init();
        // Only queues; the LuaState is not touched until RegisterSome runs.
        QueueBindings();
        // Runs the yielding walk to its end right away, so the index is complete when Init
        // returns.
        IndexFiles();
    }

    public void Start()
    {
        if (m_started)
        {
            return;
        }
        m_started = true;
        Singleton<LuaScriptMgr>.Instance.lua.Start();
        SetSearchPath();
    }

    // Registers the bindings still waiting, all at once.
    public void RegisterAll()
    {
        if (!m_inited)
        {
            Init();
        }
        // int.MaxValue drains the whole queue, because the loop also stops once the queue is
        // empty.
        RegisterSome(int.MaxValue);
    }

    // Registers a few of the waiting bindings: spreads the binding work over the first frames.
    public void FrameRegister()
    {
        if (m_inited)
        {
            RegisterSome(REGISTER_PER_FRAME);
        }
    }

    // Looks the Lua files up again (after an update may have brought new ones), yielding now and then.
    public IEnumerator ReloadPak()
    {
        if (!m_inited)
        {
            Init();
        }
        // The walk clears m_files first, so while it is suspended FindFile falls back to probing
        // the roots.
        IEnumerator it = IndexFilesStep();
        while (it.MoveNext())
        {
            yield return null;
        }
        SetSearchPath();
    }

    public bool LoadPakFailed()
    {
        return m_load_failed;
    }

    public int GetLuaPakCount()
    {
        return m_files.Count;
    }

    // Full path of a Lua file ("main.lua", "a/b", "a.b"), or null.
    public string FindFile(string fileName)
    {
        string key = ToModuleFile(fileName);
        string path;
        // A cached path is checked again because files may have been removed since indexing; if it
        // is gone, the roots are probed in order and the first hit replaces the cache entry.
        if (m_files.TryGetValue(key, out path) && File.Exists(path))
        {
            return path;
        }
        foreach (string root in GetRoots())
        {
            path = Path.Combine(root, key);
            if (File.Exists(path))
            {
                m_files[key] = path;
                return path;
            }
        }
        return null;
    }

    // "a.b" / "a/b" / "a/b.lua" -> "a/b.lua"
    public static string ToModuleFile(string fileName)
    {
        string name = fileName.Replace('\\', '/').TrimStart('/');
        // Example: "ui.main" has no slash and no .lua, so it becomes "ui/main.lua"; "a/b.c" has a
        // slash, keeps its dot and becomes "a/b.c.lua"; "\x.lua" becomes "x.lua".
        if (name.EndsWith(".lua"))
        {
            name = name.Substring(0, name.Length - 4);
        }
        else if (name.IndexOf('/') < 0)
        {
            name = name.Replace('.', '/');
        }
        return name + ".lua";
    }

    // Forgets the files found (the downloaded copies were removed).
    public void ClearIndex()
    {
        m_files.Clear();
        // With an empty index main.lua counts as missing, so LoadPakFailed reports true until the
        // files are indexed again.
        m_load_failed = true;
    }

    private List<string> GetRoots()
    {
        m_roots.Clear();
        if (!string.IsNullOrEmpty(LuaScriptMgr.m_lua_script_path))
        {
            // An explicit Lua path replaces both default roots.
            m_roots.Add(LuaScriptMgr.m_lua_script_path.Trim());
        }
        else
        {
            // The writable root is listed first, so a downloaded file takes precedence over the
            // shipped copy.
            m_roots.Add(Util.GetWritablePath(LUA_FOLDER));
            m_roots.Add(Util.GetReadOnlyPath(LUA_FOLDER, false));
        }
        return m_roots;
    }

    private void IndexFiles()
    {
        IEnumerator it = IndexFilesStep();
        while (it.MoveNext())
        {
        }
    }

    private IEnumerator IndexFilesStep()
    {
        m_files.Clear();
        List<string> roots = new List<string>(GetRoots());
        int count = 0;
        // the first root wins: walk them from the last
        for (int r = roots.Count - 1; r >= 0; --r)
        {
            // The full path is needed so that cutting root.Length characters off each file path
            // found leaves only the relative part.
            string root = Path.GetFullPath(roots[r]);
            if (!Directory.Exists(root))
            {
                continue;
            }
            foreach (string file in Directory.GetFiles(root, "*.lua", SearchOption.AllDirectories))
            {
                // Example: root /data/lua and file /data/lua/ui/main.lua give the key
                // "ui/main.lua".
                string key = file.Substring(root.Length).Replace('\\', '/').TrimStart('/');
                // Overwriting lets the root walked later, which is listed earlier, win for a file
                // present in both.
                m_files[key] = file;
                if (++count % INDEX_PER_FRAME == 0)
                {
                    yield return null;
                }
            }
        }
        m_load_failed = !m_files.ContainsKey("main.lua");
        QLog.Log("[keypath] LuaLoader: {0} Lua files, main.lua {1}", m_files.Count, m_load_failed ? "missing" : "found");
    }

    // require finds modules in the same folders, the first one first.
    private void SetSearchPath()
    {
        LuaState lua = Singleton<LuaScriptMgr>.Instance.lua;
        foreach (string root in GetRoots())
        {
            lua.AddSearchPath(root);
        }
    }

    private void RegisterSome(int max)
    {
        if (m_pending.Count == 0)
        {
            return;
        }
        LuaState L = Singleton<LuaScriptMgr>.Instance.lua;
        for (int n = 0; n < max && m_pending.Count > 0; ++n)
        {
            BindStep step = m_pending.Dequeue();
            // BeginModule(null) opens the global module, and each name then nests one level
            // deeper. Every Begin is matched by an EndModule even when Register throws, which
            // keeps the module stack balanced for the next step.
            L.BeginModule(null);
            foreach (string module in step.modules)
            {
                L.BeginModule(module);
            }
            try
            {
                step.register(L);
            }
            catch (Exception e)
            {
                // A failed binding is logged and already dequeued, so it is not retried.
                QLog.LogError("LuaLoader: binding failed: {0}", e);
            }
            foreach (string module in step.modules)
            {
                L.EndModule();
            }
            L.EndModule();
        }
        if (m_pending.Count == 0)
        {
            QLog.Log("[keypath] LuaLoader: all bindings registered");
        }
    }

    private void Bind(Action<LuaState> register, params string[] modules)
    {
        // Steps run in the order of the Bind calls.
        m_pending.Enqueue(new BindStep { modules = modules, register = register });
    }

    // The binder: every *Wrap of src, in the module its type's namespace (or outer class) gives, bases first.
    private void QueueBindings()
    {
        Bind(AttachFxBuildInfoWrap.Register);
        Bind(AvatarManagerWrap.Register);
        Bind(CSSleepManagerWrap.Register);
        Bind(CSceneFxManagerWrap.Register);
        Bind(FWMovementWrap.Register);
        Bind(FxManagerWrap.Register);
        Bind(ImageEffectBaseWrap.Register);
        Bind(ImageEffectManagerWrap.Register);
        Bind(ModelDragRotateWrap.Register);
        Bind(ModelObjectManagerWrap.Register);
        Bind(ModelPreviewWrap.Register);
        Bind(MyAvatarWrap.Register);
        Bind(NavMeshInstanceWrap.Register);
        Bind(NetManagerWrap.Register);
        Bind(NoticePushWrap.Register);
        Bind(ParticleSystemClipperWrap.Register);
        Bind(PlanarReflectionWrap.Register);
        Bind(ProtocalWrap.Register);
        Bind(UIFollowTargetWrap.Register);
        Bind(UILoadPanelWrap.Register);
        Bind(UIMeshTextWrap.Register);
        Bind(VisualPropertyInfoWrap.Register);
        Bind(HardWareQualityWrap.Register);
        Bind(SceneFxBuildInfoWrap.Register);
        Bind(AoiWrap.Register);
        Bind(AsyncResLoaderWrap.Register);
        Bind(AStarPointWrap.Register);
        Bind(MapInstanceWrap.Register);
        Bind(LocationServiceWrap.Register);
        Bind(LevelZipManagerWrap.Register);

        Bind(FxManager_ShareTextureWrap.Register, "FxManager");
        Bind(HardWareQuality_QualityInfoWrap.Register, "HardWareQuality");
        Bind(CookieManagerSpace_CookieManagerWrap.Register, "CookieManagerSpace");
        Bind(StatManager_PerformanceModuleWrap.Register, "StatManager");
        Bind(UnityEngine_TransformWrap.Register, "UnityEngine");

        Bind(UILib_SelectableWrap.Register, "UILib");
        Bind(UILib_AspectRatioFitterWrap.Register, "UILib");
        Bind(UILib_ButtonWrap.Register, "UILib");
        Bind(UILib_ColorGraphicWrap.Register, "UILib");
        Bind(UILib_ContentSizeFitterWrap.Register, "UILib");
        Bind(UILib_DropdownWrap.Register, "UILib");
        Bind(UILib_EmptyGraphicWrap.Register, "UILib");
        Bind(UILib_GraphicColorGradientEffectWrap.Register, "UILib");
        Bind(UILib_TextBoldEffectWrap.Register, "UILib");
        Bind(UILib_TextColorGradientEffectWrap.Register, "UILib");
        Bind(UILib_ShadowWrap.Register, "UILib");
        Bind(UILib_SliderWrap.Register, "UILib");
        Bind(UILib_TextLinkWrap.Register, "UILib");
        Bind(UILib_ScrollRectWrap.Register, "UILib");

        Bind(UI_BasePostMaterialWrap.Register, "UI");
        Bind(UI_BasePostUIMaterialWrap.Register, "UI");
        Bind(UI_PostUIDiscolorMaterialWrap.Register, "UI");
        Bind(UI_PostUIDissolveMaterialWrap.Register, "UI");
        Bind(UI_PostUIFrostedGlassMaterialWrap.Register, "UI");
        Bind(UI_PostUIGrayMaterialWrap.Register, "UI");
        Bind(UI_UIViewWrap.Register, "UI");
        Bind(UI_UIVirtualListWrap.Register, "UI");
        Bind(UI_PenetrateScrollRectEventerWrap.Register, "UI");
        Bind(UI_PenetratePointerEventerWrap.Register, "UI");
        Bind(UI_UIRtfUtilWrap.Register, "UI");
        Bind(UI_UITfUtilWrap.Register, "UI");
        Bind(UI_EventLuaListenerWrap.Register, "UI");
        Bind(UI_ButtonLuaListenerWrap.Register, "UI");
        Bind(UI_ClickLuaListenerWrap.Register, "UI");
        Bind(UI_DragLuaListenerWrap.Register, "UI");

        // Each name opens one module level, so DG_Tweening_Core_ABSSequentiableWrap registers
        // inside DG, then Tweening, then Core.
        Bind(DG_Tweening_DOTweenModuleUIWrap.Register, "DG", "Tweening");
        Bind(DG_Tweening_Core_ABSSequentiableWrap.Register, "DG", "Tweening", "Core");
        Bind(DG_Tweening_DOTweenModuleUI_UtilsWrap.Register, "DG", "Tweening", "DOTweenModuleUI");
    }
}
