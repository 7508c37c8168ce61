/*
 * Runs client startup and the main loop as a MonoBehaviour, with static state reset in Awake.
 * Awake registers CommonProxy delegates and sets up subsystems. Update waits one frame, calls
 * FirstInit on frame 2 and Init on frame 3, and from then on ticks Lua and the resource, scene and
 * platform managers each frame. The Reload coroutine reloads the Lua pak, runs main.lua once and
 * starts Lua after shaders load. Asset unloading and GC run when a pending request meets the time
 * interval, or at once on a memory warning.
 */
using UnityEngine;
using System;
using System.IO;
using LuaInterface;
using System.Text.RegularExpressions;
using OPS.Obfuscator.Attribute;
using MEC;
using System.Collections;
using System.Collections.Generic;

[DoNotRenameAttribute]
public class xClientProxy : MonoBehaviour
{
    /// <summary>
    /// Stored in Awake; StartCoroutineFunc and StopCoroutineFunc run coroutines on it, so they need
    /// an awake component.
    /// </summary>
    static private xClientProxy instance = null;
    //lua将要回调的分发接口  push命名为src,pop名为dest

    public static bool IsReConnect = false;

    // 发送csharp未捕获异常的堆栈信息到日志服务器
    public static bool m_upload_csharp_error = false;

    /// <summary>
    /// Latch so GetMemWarning cleans up only once until Reset clears it.
    /// </summary>
    public static bool mGetMemWarning = false;

    //gc delaytime (seconds)
    public static double mGCDelayTime = 3600;

    //当weight 达到 threshold时  unload unused assets and gc;
    public static int mNeedUnloadUnusedAssetsThreshold = 100000;
    /// <summary>
    /// Sum of weights passed to UnloadUnusedAssets since the last unload; it is written to the
    /// warning log when a timed unload runs.
    /// </summary>
    private static int mNeedUnloadUnusedAssetsWeight = 0;
    /// <summary>
    /// Set by UnloadUnusedAssets; CheckUnloadUnusedAssets unloads only when this is true and
    /// mGCDelayTime seconds have passed.
    /// </summary>
    private static bool mNeedUnloadUnusedAssets = false;
    /// <summary>
    /// Guards LoadMainLua so main.lua runs at most once after each Awake.
    /// </summary>
    private static bool mLoadMainLua = false;
    /// <summary>
    /// Realtime seconds of the last interval check or unload; Init sets it, so the first interval
    /// starts when init ends.
    /// </summary>
    private static float mLastGcTime = 0;

    /// <summary>
    /// Becomes true on the third unpaused Update, after Init; until then FixedUpdate and LateUpdate
    /// return early.
    /// </summary>
    private bool mBInit = false;

    public static bool mPaused = false;

    /// <summary>
    /// Recomputed each frame from scriptUpdateDelta; true means Lua Update is skipped this frame.
    /// </summary>
    bool skipOneFrame = false;
    /// <summary>
    /// Time of the last Lua Update call; zero before the first call, which turns off throttling for
    /// that frame.
    /// </summary>
    float lastUpdateScriptTime = 0f;


    /// <summary>
    /// Caches the result of IsFirstEnterGame; once true, later calls return true without touching
    /// the file.
    /// </summary>
    private static bool mFirstEnterGame = false;

    #region OVERRIDE_FUNCTION

    /// <summary>
    /// Statics outlive a single component, so each one is returned to its initial value before this
    /// instance is stored and the subsystems are initialized.
    /// </summary>
    void Awake()
    {
        instance = null;
        IsReConnect = false;
        m_upload_csharp_error = false;
        mGetMemWarning = false;
        mGCDelayTime = 3600;
        mNeedUnloadUnusedAssetsThreshold = 100000;
        mNeedUnloadUnusedAssetsWeight = 0;
        mNeedUnloadUnusedAssets = false;
        mLoadMainLua = false;
        mLastGcTime = 0;
        mBInit = false;
        mPaused = false;
        skipOneFrame = false;
        lastUpdateScriptTime = 0f;
        mFirstEnterGame = false;

        instance = this;
        IsReConnect = false;
        Util.Initpath();


        //C#回调的函数在CommonProxy中注册
        SetDelegate();

        //Debug时打开LOG进行调试
        QLog.OpenLog(5);

        //初始化ResVersion类
        AssetBundleConfig.Init();

        HardWareQuality.Init();

        //Shader初始化
        ShaderManager.GetInstance().Init();

        UI.UIResManager.Instance.Init();
        UI.UIManager.Instance.Init();

        PlatformSDK.GetInstance().Init();

        //设置参数
        Setting();

        Singleton<ResService>.GetInstance().Reset();

        //初始化寻路Navmesh
        NavMeshInstance.GetInstance().Init(128);

        PlatformMsgHandler.Init();

        //Splash界面初始化
        UILoadPanel.Instance.OpenView();

        if (Debug.isDebugBuild)
        {
            QLog.Log("Awake log : dll is debug model.......");
        }
        Singleton<OrientationManager>.GetInstance(); //初始化方向管理器
    }

    /// <summary>
    /// Called once from Update on frame 2; DontDestroyOnLoad keeps this object, and so the main
    /// loop, alive across scene loads.
    /// </summary>
    private void FirstInit()
    {
        //Lua脚本初始化
        Singleton<LuaLoader>.Instance.Init();

        //c# proj version
        QLog.Log("[keypath] CS Engine Version: {0}", 54097);

        QLog.Log("xClientProxy FirstInit DEV_BRANCH");

        QLog.Log("xClientProxy FirstInit UNITY_STANDALONE");

        //LuaCollector
        Singleton<LuaCollector>.GetInstance().Init();

        //不要将游戏物体销毁
        DontDestroyOnLoad(this.gameObject);

        UILoadPanel.Instance.Init();
        QLog.Log("[keypath] xClientProxy_FirstInit_end");
    }

    /// <summary>
    /// Called from Update on frame 3, one frame after FirstInit. The error upload handler is
    /// attached only if m_upload_csharp_error is already true here. Awake resets it to false, so it
    /// has to be set between Awake and this frame.
    /// </summary>
    void Init()
    {
        QLog.Log("[keypath] xClientProxy_Init_begin");

        HardWareQuality.PrintDeviceInfo();
        InitLuaScriptPath();
        if (m_upload_csharp_error)
        {
            QLog.Log("Init upload C# error");
            Application.logMessageReceived += new Application.LogCallback(HandleLog);
        }

        Singleton<ResService>.CreateInstance();

        Singleton<HttpAccessor>.Instance.Start();

        Singleton<UpdateControllerEx>.Instance.Init();
        Singleton<UpdateControllerEx>.Instance.ToShowPanel();
        Singleton<FxManager>.Instance.ReadEffectDependencyConfig();
        Singleton<ModelObjectManager>.Instance.ReadModelManifest();
        Singleton<SceneLoadManager>.Instance.ReadSceneShader();
        ShaderManager.GetInstance().InitAllShader("shaderex", null);

        //设置UI虚拟屏幕大小
        QKeyboard.SetUIScreenSize();
        // Starts the GC interval timer at the end of init rather than at startup.
        mLastGcTime = Time.realtimeSinceStartup;
        QLog.Log("[keypath] xClientProxy_Init_end");
    }

    void OnDisable()
    {
        Application.RegisterLogCallback(null);
    }

    /// <summary>
    /// Sets a static flag that makes Update, FixedUpdate and LateUpdate return at once; Resume
    /// clears it.
    /// </summary>
    public static void Pause()
    {
        mPaused = true;
    }

    public static void Resume()
    {
        mPaused = false;
    }

    // Update is called once per frame
    private int mFrameCount = 0;
    /// <summary>
    /// Before init, frame 1 returns, frame 2 runs FirstInit and returns, and frame 3 runs Init and
    /// then carries on into the normal tick in the same frame. Paused frames return before
    /// counting, so a pause also delays init.
    /// </summary>
    void Update()
    {
        if (mPaused)
        {
            return;
        }

        if (!mBInit)
        {
            ++mFrameCount;
            if (mFrameCount < 2)
            {
                return;
            }

            if (mFrameCount == 2)
            {
                FirstInit();
            }

            if (mFrameCount < 3)
            {
                return;
            }

            Init();
            mBInit = true;
        }

        //初始化注册窗口
        Singleton<LuaLoader>.Instance.FrameRegister();

        // 卡顿帧间隔统计
        float deltaTime = Time.deltaTime;
        float realtimeSinceStartup = Time.realtimeSinceStartup;
        // Lua Update is throttled. With scriptUpdateDelta 0.05 and the last call at 10.00 s, a
        // frame at 10.03 s is skipped, and one at 10.06 s runs with a delta of 0.06. The delta
        // passed is the time since the last Lua update, not Time.deltaTime.
        skipOneFrame = false;
        if (HardWareQuality.scriptUpdateDelta > 0
            && lastUpdateScriptTime > 0
            && realtimeSinceStartup - lastUpdateScriptTime < HardWareQuality.scriptUpdateDelta)
        {
            skipOneFrame = true;
        }
        if (!skipOneFrame && StatHelper.Instance().mLuaMgrUpdate)
        {
            Singleton<LuaScriptMgr>.GetInstance().Update(realtimeSinceStartup - lastUpdateScriptTime);
            lastUpdateScriptTime = realtimeSinceStartup;
        }

        // Manager ticks depend on a StatHelper flag; CheckUnloadUnusedAssets and PlatformSDK still
        // run when it is off.
        if (StatHelper.Instance().mXClientUpdate)
        {
            Singleton<UpdateControllerEx>.Instance.Update(deltaTime);
            Singleton<ModelObjectManager>.GetInstance().OnUpdate();
            Singleton<FxManager>.GetInstance().OnUpdate(deltaTime);
            Singleton<PoolManager>.GetInstance().OnUpdate();
            Singleton<InputEventManager>.GetInstance().OnUpdate(deltaTime);
            Singleton<Aoi>.GetInstance().OnUpdate();
            Singleton<HttpAccessor>.Instance.OnUpdate();
            Singleton<DownloadManager>.Instance.Update();

            Singleton<ResService>.Instance.Update();
            Singleton<ZipLoader>.Instance.Update();
            Singleton<SmoothModule>.GetInstance().OnUpdate();
            GrassManager.GetInstance().Update();
            ImageEffectManager.Update();
            MapInstance.GetInstance().Update();
            TerrainHelper.GetInstance().OnUpdate();

            TemplateFactoryManager.GetInstance().OnUpdate();
            ModelResourceManager.GetInstance().OnUpdate();
            CSSleepManager.GetInstance().OnTick();
        }

        CheckUnloadUnusedAssets();

        PlatformSDK.GetInstance().Update();
    }

    /// <summary>
    /// Returns before touching Lua until Init has run on frame 3, as LateUpdate also does.
    /// </summary>
    void FixedUpdate()
    {
        if (mPaused)
        {
            return;
        }

        if (!mBInit)
        {
            return;
        }

        Singleton<LuaScriptMgr>.GetInstance().FixedUpdate();
    }

    void LateUpdate()
    {
        if (mPaused)
        {
            return;
        }

        var deltaTime = Time.deltaTime;
        if (!mBInit)
        {
            return;
        }

        // Model and batch late updates run before Lua's late update each frame.
        Singleton<ModelObjectManager>.GetInstance().OnLateUpdate();
        BatchManager.instance.OnLateUpdate();
        Singleton<LuaScriptMgr>.GetInstance().LateUpdate(deltaTime);
    }

    /// <summary>
    /// Lua Stop runs before the C# services are destroyed, and QLog.QuitGame comes last, after the
    /// end log.
    /// </summary>
    void OnQuitGame(string param)
    {
        QLog.Log("[keypath] xClientProxy_OnQuitGame_begin");

        //调用Lua Stop函数，释放Lua对csharp中内存引用
        Singleton<LuaScriptMgr>.GetInstance().CallLuaFunction("Stop");
        Singleton<HttpAccessor>.Instance.OnDestroy();
        Singleton<ResService>.Instance.OnDestroy();
        MapInstance.GetInstance().OnDestroy();
        NavMeshInstance.GetInstance().OnDestroy();
        GrassManager.GetInstance().OnDestroy();
        PlatformSDK.GetInstance().QuitGame();

        QLog.Log("[keypath] xClientProxy_OnQuitGame_end");

        //切换到异步加载要放这里，之前在OnApplicationQuit
        QLog.QuitGame();
    }

    //客户端遇到疲劳游戏时下线
    public void OnCancleGameStart()
    {
        OnQuitGame(null);
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// 资源热更重载lua.
    /// </summary>
    public static IEnumerator Reload(bool hasUpdate)
    {
        // The yield return null steps spread the work over frames; yielding ReloadPak waits for
        // that enumerator when this runs under StartCoroutine. With hasUpdate, configs and the
        // effect dependency config are re-read and shaders reloaded before Lua starts.
        QLog.Log("[keypath] xClientProxy_Reload_begin at Time: {0} {1}", Time.realtimeSinceStartup, hasUpdate);

        PlatformSDK.GetInstance().CallPlatformFunc("reportEvent2", "game_load_start", "");

        if (hasUpdate)
        {
            ClientInfo.ReadAllConfig();
            yield return null;
        }

        yield return Singleton<LuaLoader>.Instance.ReloadPak();

        // A failed pak load is reported and logged, but the sequence carries on with the later
        // steps.
        if (Singleton<LuaLoader>.Instance.LoadPakFailed())
        {
            PlatformSDK.GetInstance().CallPlatformFunc("reportEvent2", "game_enter_fail", "");
            QLog.Log("[keypath] LuaLoad reload pak error");
        }

        yield return null;

        //每次进入游戏预加载部分UI资源，包括背景
        QLog.Log("[keypath] UIResManager Preload Begin, Time: {0}", Time.realtimeSinceStartup);
        UI.UIResManager.Instance.PreLoad();
        QLog.Log("[keypath] UIResManager Preload End, Time: {0}", Time.realtimeSinceStartup);

        // These globals are pushed before LuaLoader starts and main.lua runs, so the script sees
        // them while it loads.
        Singleton<LuaScriptMgr>.GetInstance().PushGlobalIndexToLua("USE_TOLUA_1", true);
        Singleton<LuaScriptMgr>.GetInstance().PushGlobalIndexToLua("OPEN_LUA_GC", true);
        Singleton<LuaScriptMgr>.GetInstance().PushGlobalIndexToLua("OPEN_DEBUG_MODULE", ClientInfo.open_debug_module);
        Singleton<LuaScriptMgr>.GetInstance().PushGlobalIndexToLua("OPEN_JUDGE_FUNCTION_EXIST", true);

        Singleton<LuaLoader>.Instance.Start();
        Singleton<LuaLoader>.Instance.RegisterAll();

        yield return null;
        QLog.Log("[keypath] xClientProxy_Reload LoadMainLua Begin: {0}", Time.realtimeSinceStartup);

        // Runs main.lua only the first time after Awake; later reloads skip it.
        LoadMainLua();

        QLog.Log("[keypath] xClientProxy_Reload LoadMainLua End: {0}", Time.realtimeSinceStartup);

        yield return null;

        yield return null;

        //修复资源更新时特效依赖配置文件读完之前，依赖查找错误的问题
        if (hasUpdate)
        {
            Singleton<FxManager>.Instance.ReadEffectDependencyConfig();
            yield return null;
        }

        // Manifests are read after main.lua and after the optional effect config, and before Lua
        // is started.
        Singleton<ModelObjectManager>.Instance.ReadModelManifest();
        Singleton<SceneLoadManager>.Instance.ReadSceneShader();
        Singleton<SceneLoadManager>.Instance.ReadSceneManifest();
        TerrainHelper.Instance.checkUIResource = false;
        //所有配置读取完毕，现在Update函数只会更新资源。

        if (!IsReConnect)
        {
            if (hasUpdate) //加载新的bundle, 先加载一遍shader
            {
                // The shader callback only starts the wait coroutine; StartLuaAfterShaderComplete
                // still polls until every shader reports loaded.
                ShaderManager.ShaderFindComplete shaderComplete = () => { StartCoroutineFunc(StartLuaAfterShaderComplete()); };
                ShaderManager.GetInstance().InitAllShader("shaderex", shaderComplete);
            }
            else //不是新的bundle，资源已经被加载了
            {
                //判断AB version其实比较合理.
                {
                    QLog.Log("[keypath] xClientProxy_Reload StartLuaAfterShaderComplete Begin: {0}", Time.realtimeSinceStartup);
                    StartCoroutineFunc(StartLuaAfterShaderComplete());
                    QLog.Log("[keypath] xClientProxy_Reload StartLuaAfterShaderComplete End: {0}", Time.realtimeSinceStartup);
                }
            }
        }
        else
        {
            LuaScriptMgr.Instance.ReloadFile("reload");
            Singleton<LuaScriptMgr>.GetInstance().SetLuaUpdateFun("update");
            LuaScriptMgr.Instance.CallLuaFunction("ReConnectSuccess");
        }

        QLog.Log("[keypath] xClientProxy_Reload_end at Time: {0}", Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Polls once per frame, logging each time, until ShaderManager reports all shaders loaded;
    /// there is no time limit.
    /// </summary>
    private static IEnumerator StartLuaAfterShaderComplete()
    {
        while (!ShaderManager.GetInstance().CheckAllShaderLoadComplete())
        {
            QLog.Log("Shader not load complete yet, can't start lua!!!");
            yield return null;
        }
        QLog.Log("[keypath] xClientProxy startLua");
        StartLua();
        PlatformSDK.GetInstance().CallPlatformFunc("reportEvent2", "game_load_success", "");
    }

    /// <summary>
    /// Called from Init. A luapath.txt one level above Util.m_data_path takes priority. Otherwise,
    /// whatever CommandLineParser returns for luapath becomes the script path.
    /// </summary>
    private void InitLuaScriptPath()
    {
        QLog.Log("InitLuaScriptPath current platform: {0}", Application.platform);
        //这个文件是偷出包的最外层使用的，如果文件存在，直接读取，然后不下lua.pak, 正常游戏不会生成此文件
        var customLuaPathSettingFile = Path.Combine(Util.m_data_path, Path.Combine("..", "luapath.txt"));
        QLog.Log("customLuaPathSettingFile: {0}", customLuaPathSettingFile);
        if (File.Exists(customLuaPathSettingFile))
        {
            var luaPathInSettingFile = File.ReadAllText(customLuaPathSettingFile);
            QLog.Log("luaPathInSettingFile: {0}", luaPathInSettingFile);
            LuaScriptMgr.m_lua_script_path = luaPathInSettingFile;
            return;
        }
        var command = System.Environment.CommandLine;
        QLog.Log("commandLineString {0}", command);
        CommandLineParser.ParseCommandLine(command);
        var luaPathInCommandLine = CommandLineParser.GetValue("luapath");
        QLog.Log("luaPathInCommandLine: {0}", luaPathInCommandLine);        
        LuaScriptMgr.m_lua_script_path = luaPathInCommandLine;
    }

    /// <summary>
    /// Runs every frame. Once mGCDelayTime seconds pass, the timer restarts whether or not anything
    /// is pending, and an unload runs only if one was requested. Example: with a 3600 s delay and a
    /// request made 100 s after the last check, the unload waits until 3600 s after that check.
    /// </summary>
    void CheckUnloadUnusedAssets()
    {

        var time = Time.realtimeSinceStartup;
        var delta = time - mLastGcTime;
        if (delta >= mGCDelayTime)
        {
            mLastGcTime = time;
            if (mNeedUnloadUnusedAssets)
            {
                QLog.LogWarning("KeyPath: xClientProxy update do UnloadUnusedAssets and GC, mNeedUnloadUnusedAssetsWeight = {0}, deltaTime = {1} s", mNeedUnloadUnusedAssetsWeight, delta);

                DoUnloadUnusedAssets();
            }
        }
    }

    /// <summary>
    /// Flags are cleared before waiting, so requests made during the unload start a new pending
    /// one. GC.Collect runs one frame after Resources.UnloadUnusedAssets completes, and the timer
    /// restarts after it.
    /// </summary>
    static private IEnumerator IUnloadUnusedAssets()
    {
        mNeedUnloadUnusedAssets = false;
        mNeedUnloadUnusedAssetsWeight = 0;
        AsyncOperation op = Resources.UnloadUnusedAssets();
        while (!op.isDone)
        {
            yield return null;
        }

        yield return null;
        GC.Collect();
        mLastGcTime = Time.realtimeSinceStartup;
    }

    public static void DoGCCollect()
    {
        GC.Collect();
        QLog.Log("KeyPath: XclientProxy do gc.collect !");
    }

    /// <summary>
    /// Clears the pending request and restarts the timer at once. Then it either runs only GC
    /// synchronously, or starts the asset unload and GC on the instance over later frames.
    /// </summary>
    public static void DoUnloadUnusedAssets(bool OnlyDoGcCollect = false)
    {
        mNeedUnloadUnusedAssets = false;
        mNeedUnloadUnusedAssetsWeight = 0;
        mLastGcTime = Time.realtimeSinceStartup;
        // delay some frame to do , that means in some frames will use more memory , 
        if (OnlyDoGcCollect)
        {
            DoGCCollect();
        }
        else
        {
            StartCoroutineFunc(IUnloadUnusedAssets());
        }
    }

    /// <summary>
    /// Marks pending work as done without unloading anything, and restarts the interval.
    /// </summary>
    public static void UpdateUnloadInfo()
    {
        mNeedUnloadUnusedAssets = false;
        mNeedUnloadUnusedAssetsWeight = 0;
        mLastGcTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Requests are dropped while a scene is loading. Otherwise a request only marks an unload as
    /// pending for the next interval in CheckUnloadUnusedAssets; nothing is unloaded now.
    /// </summary>
    public static void UnloadUnusedAssets(int weight = 0)
    {
        if (TerrainHelper.GetInstance().IsLoadingScene())
            return;

        mNeedUnloadUnusedAssets = true;

        //这个我们一般是人为设置weight来触发GC的
        // 容量满了我们replaceCurrentAb的时候也会触发，
        mNeedUnloadUnusedAssetsWeight += weight;
    }

    public static void LoadMainLua()
    {
        if (!mLoadMainLua)
        {
            Singleton<LuaScriptMgr>.GetInstance().DoFile("main.lua");
            mLoadMainLua = true;
        }
    }

    /// <summary>
    /// Calls Lua start, then points the per-frame Lua update and late-update hooks at update and
    /// OnLateUpdate, and only after that registers the protocol receive callback.
    /// </summary>
    public static void StartLua()
    {
        Singleton<LuaScriptMgr>.GetInstance().CallLuaFunction("start");
        Singleton<LuaScriptMgr>.GetInstance().SetLuaUpdateFun("update");
        Singleton<LuaScriptMgr>.GetInstance().SetLuaLateUpdateFun("OnLateUpdate");
        ProtocalAnalyze.RegisterRecvCallback();
        PlatformSDK.GetInstance().OnStartLuaDone();
    }

    /// <summary>
    /// Attached in Init when upload is enabled. Only Error and Exception messages that are not
    /// empty are forwarded, and a leading stamp such as "12:34:56.789-001: " is stripped. The
    /// shared CommonConst.StringBuffer is emptied before and after use.
    /// </summary>
    void HandleLog(string condition, string stackTrace, LogType type)
    {
        bool isError = false;
        // Error类型从c#上报.
        isError = (type == LogType.Exception) || (type == LogType.Error);

        if (string.IsNullOrEmpty(condition))
            return;

        if (isError)
        {
            CommonConst.StringBuffer.Length = 0;
            //去掉时间前缀
            condition = Regex.Replace(condition, "^\\d\\d:\\d\\d:\\d\\d.\\d\\d\\d-\\d\\d\\d: ", "");
            CommonConst.StringBuffer.AppendFormat(" type :{0} \t condition :{1}\n c#  stackTrace :{2} \n", type, condition, stackTrace);

            //日志服务器由lua编写，这里需要搞个特殊处理下
            if (condition.Contains("LuaScriptException") || condition.Contains("LuaLog"))
            {
                QLog.LuaLog(1, CommonConst.StringBuffer.ToString());
            }
            else
            {
                QLog.LogError( CommonConst.StringBuffer.ToString() );
            }

            CommonConst.StringBuffer.Length = 0;
        }
    }

    /// <summary>
    /// 主要用来设置一些运行时的参数.
    /// </summary>
    private void Setting()
    {
        // -1 is SleepTimeout.NeverSleep, which keeps the display awake; an optional screen.txt
        // JSON then sets a windowed resolution.
        Screen.sleepTimeout = -1;
        string screenConfigPath = Util.GetReadablePath("screen.txt", true);
        if (File.Exists(screenConfigPath))
        {
            var config = LitJson.JsonMapper.ToObject<ScreenSize>(File.ReadAllText(screenConfigPath));
            Screen.SetResolution(config.Width, config.Height, false);
        }

        // Maximizes the window only when the saved mode is 2 and the first-launch flag file was
        // present. IsFirstEnterGame deletes that file, so later launches skip this.
        int defaultScreenMode = PlayerPrefs.GetInt("Screenmanager Fullscreen mode Default", 0);
        QLog.Log("defaultScreenMode: " + defaultScreenMode);
        bool isFirstEnterGame = IsFirstEnterGame();
        QLog.Log("IsFirstEnterGame: " + isFirstEnterGame.ToString());
        if (defaultScreenMode == 2 && isFirstEnterGame)
        {
            QLog.Log("IsFirstTimeOpening and FullScreenMode is MaximizedWindow, set screen maximize");
            Singleton<PlatformWin>.Instance.SetWindowMaximize();
        }
        
        ClientInfo.ReadAllConfig();
        Util.SetParams();
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }

    void Restart()
    {
    }

    #endregion

    /// <summary>
    /// These need Awake to have stored instance; without it the call throws a
    /// NullReferenceException.
    /// </summary>
    public static Coroutine StartCoroutineFunc(IEnumerator func)
    {
        return instance.StartCoroutine(func);
    }

    //diff frame
    public static CoroutineHandle RunCoroutine(IEnumerator<float> func)
    {
        // Runs on MEC's Timing instead of this component, so it does not depend on instance.
        return Timing.RunCoroutine(func);
    }

    public static void StopCoroutineFunc(Coroutine func)
    {
        instance.StopCoroutine(func);
    }

    void OnApplicationPause()
    {
        Singleton<LuaScriptMgr>.GetInstance().CallLuaFunction("Pause");
    }

    /// <summary>
    /// Quit is cancelled while platform/forbid_quit_game.txt exists and the update has not
    /// finished. If Lua defines OnApplicationQuit, a false first result cancels, and any other
    /// result deletes the file and quits. Without that Lua function, the file alone cancels.
    /// </summary>
    void OnApplicationQuit()
    {
        var forbidQuitGameFile = CommonProxy.GetWritablePath("platform/forbid_quit_game.txt");
        bool isForbidQuitGameFileExists = File.Exists(forbidQuitGameFile);
        if (isForbidQuitGameFileExists && (!Singleton<UpdateControllerEx>.Instance.isUpdateFinish))
        {
            UnityEngine.Application.CancelQuit();
            QLog.Log("xClientProxy OnApplicationQuit isForbidQuitGameFileExists && !UpdateControllerEx.Instance.isUpdateFinish");
            return;
        }

        if (Singleton<LuaScriptMgr>.GetInstance().IsFuncExists("OnApplicationQuit"))
        {
            QLog.Log("xClientProxy OnApplicationQuit Function OnApplicationQuit exists.");
            object[] luaResult = Singleton<LuaScriptMgr>.GetInstance().CallLuaFunction("OnApplicationQuit");
            if (luaResult != null && luaResult.Length != 0)
            {
                //防止有些客户端没有使用后台管理（通用平台1.1.1.3版本 nc:1.0.13.6以下）
                if (!(bool)luaResult[0])
                {
                    UnityEngine.Application.CancelQuit();
                    QLog.Log("xClientProxy OnApplicationQuit UnityEngine.Application.CancelQuit");
                    return;
                }
            }

            if (File.Exists(forbidQuitGameFile))
            {
                File.Delete(forbidQuitGameFile);
            }
        }
        else
        {
            if (isForbidQuitGameFileExists)
            {
                UnityEngine.Application.CancelQuit();
                QLog.Log("xClientProxy OnApplicationQuit isForbidQuitGameFileExists && Function OnApplicationQuit not exists.");
                return;
            }
        }

        OnQuitGame(null);
    }

    /// <summary>
    /// Clears the memory-warning latch so the next GetMemWarning does its work again; it is
    /// registered as CommonProxy.ResetFun.
    /// </summary>
    static public void Reset()
    {
        if (mGetMemWarning)
        {
            mGetMemWarning = false;
        }
    }

    /// <summary>
    /// On the first warning since Reset: clears caches and shortens their lifetimes, starts an
    /// asset unload with GC, and runs a full Lua GC. Later warnings do nothing until Reset.
    /// </summary>
    public void GetMemWarning()
    {
        if (!mGetMemWarning)
        {
            QLog.LogWarning("KeyPath: GetMemWarning, do UnloadUnusedAssets and GC, Memory : " + XDevice.GetInstance().GetUsedMemory());

            ImmediateClearCache();
            DoUnloadUnusedAssets();
            LuaDLL.lua_gc(Singleton<LuaScriptMgr>.GetInstance().lua.L, LuaGCOptions.LUA_GCCOLLECT, 0);
            mGetMemWarning = true;
        }
    }

    /// <summary>
    /// Only raises a positive interval. With 3600 set, 1800 is ignored and 7200 is applied; a
    /// current value of zero or less accepts any new value.
    /// </summary>
    public static void SetGCDelayTime(double time)
    {
        if (mGCDelayTime > 0f && mGCDelayTime > time)
        {
            return;
        }
        mGCDelayTime = time;
    }

    public static void SetGCWeightThreshold(int threshold)
    {
        mNeedUnloadUnusedAssetsThreshold = threshold;
    }

    //<<<<<<<<<<<<<<<内存清理方式<<<<<<<<<<<<<<<<
    public static void ImmediateClearCache()
    {
        // Releases unused factories and model caches now, then halves both cache times on every
        // call, so repeated warnings keep shrinking them. The max tile cap drops to at most 40,
        // and the min becomes the smaller of the new max and 20: a max of 60 gives 40 and 20, and
        // a max of 15 gives 15 and 15.
        TemplateFactoryManager.GetInstance().ImmediateReleaseAllUnUsedFactory();
        ModelResourceManager.GetInstance().ImmediateReleaseAllUnUsedCache();
        CommonConst.TemplateFactoryCacheTime /= 2;
        CommonConst.ModelResCacheTime /= 2;
        CommonConst.SceneTileResMaxCacheCnt = Math.Min(CommonConst.SceneTileResMaxCacheCnt, 40);
        CommonConst.SceneTileResMinCacheCnt = Math.Min(CommonConst.SceneTileResMaxCacheCnt, 20);
    }

    /// <summary>
    /// Called first in Awake to fill CommonProxy with this client's functions. Delegates made from
    /// instance methods, such as ResService.GetFilePathWithVersion, stay bound to the singleton
    /// objects that exist at this call.
    /// </summary>
    [DoNotToLua]
    public static void SetDelegate()
    {
        CommonProxy.getNativeHeapAllocateSizeFun = new CommonProxy.TypeNullFloat(Unity3DHelper.getNativeHeapAllocateSize);
        CommonProxy.GCCollectFun = new CommonProxy.TypeNullNull(DoGCCollect);
        CommonProxy.SetGCWeightThresholdFun = new CommonProxy.TypeIntNull(SetGCWeightThreshold);
        CommonProxy.UnloadUnusedAssetsFun = new CommonProxy.TypeIntNull(UnloadUnusedAssets);
        CommonProxy.ResetFun = new CommonProxy.TypeNullNull(Reset);
        CommonProxy.readBytesFromAssetsFun = new CommonProxy.TypeStringBytes(Unity3DHelper.readBytesFromAssets);
        CommonProxy.StartCoroutineFuncFun = new CommonProxy.TypeStartCoroutineFunc(StartCoroutineFunc);
        CommonProxy.StopCoroutineFuncFun = new CommonProxy.TypeStopCoroutineFunc(StopCoroutineFunc);
        CommonProxy.LoadTextureFun = new CommonProxy.TypeLoadTexture(SyncResLoader.LoadTexture);
        CommonProxy.LoadGameObjectFromBundleFun = new CommonProxy.TypeLoadGameObjectFromBundle(SyncResLoader.LoadGameObjectFromBundle);
        CommonProxy.LoadTextureFromBundleFun = new CommonProxy.TypeLoadTextureFromBundle(SyncResLoader.LoadTextureFromBundle);
        CommonProxy.LoadMaterialFromBundleFun = new CommonProxy.TypeLoadMaterialFromBundle(SyncResLoader.LoadMaterialFromBundle);
        CommonProxy.GetReadOnlyPathFun = new CommonProxy.TypeStringStringBoolean(Util.GetReadOnlyPath);
        CommonProxy.GetHTTPDownloadPathFun = new CommonProxy.TypeGetHTTPDownloadPath(Util.GetHTTPDownloadPath);
        CommonProxy.GetReadablePathFun = new CommonProxy.TypeStringStringBoolean(Util.GetReadablePath);
        CommonProxy.GetDownStreamPathFun = new CommonProxy.TypeStringString(Util.GetDownStreamPath);
        CommonProxy.GetDownWritablePathFun = new CommonProxy.TypeStringString(Util.GetDownWritablePath);
        CommonProxy.GetDownReadOnlyPathFun = new CommonProxy.TypeStringString(Util.GetDownReadOnlyPath);
        CommonProxy.GetAssetPathFun = new CommonProxy.TypeStringString(Util.GetAssetPath);
        CommonProxy.GetWritablePathFun = new CommonProxy.TypeStringString(Util.GetWritablePath);
        CommonProxy.SetObjectAndChildrenLayerFun = new CommonProxy.TypeSetObjectAndChildrenLayer(Util.SetObjectAndChildrenLayer);
        CommonProxy.GetChildFun = new CommonProxy.TypeGetChild(Util.GetChild);
        CommonProxy.GetFilePathWithVersionFun = new CommonProxy.TypeStringString(Singleton<ResService>.GetInstance().GetFilePathWithVersion);
        CommonProxy.IsIos512MFun = new CommonProxy.TypeNullBool(XDevice.GetInstance().IsIos512M);
        CommonProxy.ReadFileWithVersionFun = new CommonProxy.TypeStringBytes(Singleton<ResService>.Instance.ReadFileWithVersion);

        CommonProxy.getCPUMaxFreqKHzFun = new CommonProxy.TypeNullInt(Unity3DHelper.getCPUMaxFreqKHz);
        CommonProxy.getNumberOfCPUCoresFun = new CommonProxy.TypeNullInt(Unity3DHelper.getNumberOfCPUCores);
        CommonProxy.GetMemoryVailFun = new CommonProxy.TypeNullFloat(Unity3DHelper.get_memory_vail);
        CommonProxy.GetUsedMemoryFun = new CommonProxy.TypeNullInt(XDevice.GetInstance().GetUsedMemory);
        CommonProxy.getDeviceModelFun = new CommonProxy.TypeNullString(XDevice.GetInstance().getDeviceModel);
        CommonProxy.ClearLuaPakFun = new CommonProxy.TypeNullNull(Util.ClearLuaPak);
        CommonProxy.GetLuaPakCountFun = new CommonProxy.TypeNullInt(Singleton<LuaLoader>.Instance.GetLuaPakCount);
        CommonProxy.SetHttpCallBackFun = new CommonProxy.TypeLuaFunctionNull(PlatformMsgHandler.SetHttpCallBack);
        CommonProxy.SetResLevelFun = new CommonProxy.TypeIntNull(ClientInfo.SetResLevel);
    }

    /// <summary>
    /// True once the flag file has been seen in this run. The file is deleted when first seen, so
    /// only the first launch after it is created reports true; a run without the file checks again
    /// on each call.
    /// </summary>
    [DoNotToLua]
    public static bool IsFirstEnterGame()
    {
        if (mFirstEnterGame)
            return true;
        string firstGameFlagPath = Util.GetWritablePath("platform/first_game.txt");
        QLog.Log("firstGameFlagPath: {0}", firstGameFlagPath);
        if (File.Exists(firstGameFlagPath))
        {
            mFirstEnterGame = true;
            File.Delete(firstGameFlagPath);
        } else
        {
            mFirstEnterGame = false;
        }
        return mFirstEnterGame;
    }


}
