// Stand-in for the Unity engine: Application (paths, platform, quit, log events) and its enums.
using System;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        XBOX360 = 10,
        PS3 = 9,
        Android = 11,
        NaCl = 12,
        FlashPlayer = 15,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WSAPlayerARM = 20,
        PS4 = 25,
        XboxOne = 27,
        tvOS = 31,
        Switch = 32
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public enum StackTraceLogType
    {
        None = 0,
        ScriptOnly = 1,
        Full = 2
    }

    public enum ApplicationInstallMode
    {
        Unknown = 0,
        Store = 1,
        DeveloperBuild = 2,
        Adhoc = 3,
        Enterprise = 4,
        Editor = 5
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hugarian = 18, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21,
        Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28,
        Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35,
        Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41,
        Unknown = 42
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        internal static volatile bool s_QuitRequested;
        static bool s_CancelQuit;
        static string s_DataPath;
        static string s_StreamingAssetsPath;
        static string s_PersistentDataPath;
        static LogCallback s_RegisteredCallback;
        static LogCallback s_RegisteredCallbackThreaded;

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event LowMemoryCallback lowMemory;
        public static event Func<bool> wantsToQuit;
        public static event Action quitting;
        public static event Action<bool> focusChanged;

        // Stand-in only: the host points the paths at its data folders.
        public static void SetPaths(string dataPath, string streamingAssetsPath, string persistentDataPath)
        {
            s_DataPath = Norm(dataPath);
            s_StreamingAssetsPath = Norm(streamingAssetsPath);
            s_PersistentDataPath = Norm(persistentDataPath);
            if (!string.IsNullOrEmpty(s_PersistentDataPath))
                Directory.CreateDirectory(s_PersistentDataPath);
            PlayerPrefs.Reload();
        }

        static string Norm(string p)
        {
            return string.IsNullOrEmpty(p) ? p : Path.GetFullPath(p).Replace('\\', '/').TrimEnd('/');
        }

        public static string dataPath
        {
            // Unlike a Unity player, whose data folder is named after its executable, this falls
            // back to a Data folder under the application base directory until SetPaths sets a
            // path.
            get { return s_DataPath ?? Norm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data")); }
        }

        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? dataPath + "/StreamingAssets"; }
        }

        public static string persistentDataPath
        {
            // Unity places this under the user's profile by company and product name; here it
            // falls back to a PersistentData folder under the base directory, which only SetPaths
            // creates.
            get { return s_PersistentDataPath ?? Norm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersistentData")); }
        }

        public static string temporaryCachePath
        {
            get
            {
                // Unity builds this path from the company and product names; here it is one fixed
                // folder under the system temp path, created again on every read.
                string p = Norm(Path.Combine(Path.GetTempPath(), "UnityStandIn"));
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string consoleLogPath
        {
            // Always empty here, where Unity gives the path of its log file.
            get { return string.Empty; }
        }

        public static RuntimePlatform platform
        {
            // Any platform other than Win32NT reports LinuxPlayer, so a Mac never gets OSXPlayer
            // as it would in Unity.
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// These flags are fixed here: isBatchMode stays true without a -batchmode argument and
        /// isFocused stays true, while in Unity they follow the command line and the window focus.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isConsolePlatform { get { return false; } }
        public static bool isFocused { get { return true; } }
        public static bool isBatchMode { get { return true; } }
        public static bool genuine { get { return true; } }
        public static bool genuineCheckAvailable { get { return false; } }
        public static bool isShowingSplashScreen { get { return false; } }
        public static bool isLoadingLevel { get { return false; } }
        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "2017.4.40f1"; } }
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "DefaultCompany";
        public static string identifier { get; set; } = "com.DefaultCompany.Game";
        public static string bundleIdentifier { get { return identifier; } }
        public static string installerName { get { return string.Empty; } }
        public static string buildGUID { get { return string.Empty; } }
        public static string cloudProjectId { get { return string.Empty; } }
        public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Unknown; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static string absoluteURL { get { return "file://" + dataPath; } }
        /// <summary>
        /// Fixed at 1 here, where Unity counts the scenes in the build settings.
        /// </summary>
        public static int levelCount { get { return 1; } }
        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

        public static NetworkReachability internetReachability
        {
            get
            {
                try
                {
                    foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        // A loopback interface counts as a local network, so any machine that has
                        // one reports ReachableViaLocalAreaNetwork, and an exception does too; a
                        // carrier network is never reported, unlike Unity, which reports the
                        // actual connection.
                        if (ni.OperationalStatus == OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                            return NetworkReachability.ReachableViaLocalAreaNetwork;
                    }
                }
                catch (Exception)
                {
                    return NetworkReachability.ReachableViaLocalAreaNetwork;
                }
                return NetworkReachability.NotReachable;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                string two = c.TwoLetterISOLanguageName;
                if (two == "iv")
                    return SystemLanguage.English;
                if (two == "zh")
                    return c.Name.Contains("Hant") || c.Name.EndsWith("TW", StringComparison.Ordinal) || c.Name.EndsWith("HK", StringComparison.Ordinal) ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                // Example: pt-BR goes to its parent pt, whose English name Portuguese parses to
                // SystemLanguage.Portuguese, but nb-NO's parent is named Norwegian Bokmål, which
                // is no member name, so it gives Unknown where Unity gives Norwegian.
                CultureInfo neutral = c.IsNeutralCulture || c.Parent == null ? c : c.Parent;
                SystemLanguage lang;
                return Enum.TryParse(neutral.EnglishName, out lang) ? lang : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            // Only sets a flag; nothing closes here, whereas Unity's Quit ends the player.
            s_QuitRequested = true;
        }

        public static void Quit(int exitCode)
        {
            Environment.ExitCode = exitCode;
            s_QuitRequested = true;
        }

        public static void CancelQuit()
        {
            s_CancelQuit = true;
        }

        // Asks wantsToQuit and OnApplicationQuit whether the quit goes on (CancelQuit stops it).
        internal static bool ConfirmQuit()
        {
            s_CancelQuit = false;
            Func<bool> handlers = wantsToQuit;
            if (handlers != null)
            {
                foreach (Func<bool> h in handlers.GetInvocationList())
                {
                    try
                    {
                        if (!h())
                            return false;
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            return true;
        }

        internal static bool QuitCancelled
        {
            get { return s_CancelQuit; }
            set { s_CancelQuit = value; }
        }

        internal static void RaiseQuitting()
        {
            Action q = quitting;
            if (q != null)
            {
                try
                {
                    q();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void RaiseLowMemory()
        {
            LowMemoryCallback h = lowMemory;
            if (h != null)
                h();
        }

        internal static void RaiseFocusChanged(bool focus)
        {
            Action<bool> h = focusChanged;
            if (h != null)
                h(focus);
        }

        internal static bool HasLogHandlers
        {
            get { return logMessageReceived != null || logMessageReceivedThreaded != null || s_RegisteredCallback != null || s_RegisteredCallbackThreaded != null; }
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type, bool mainThreadHandlers)
        {
            if (mainThreadHandlers)
            {
                Invoke(logMessageReceived, condition, stackTrace, type);
                Invoke(s_RegisteredCallback, condition, stackTrace, type);
            }
            else
            {
                Invoke(logMessageReceivedThreaded, condition, stackTrace, type);
                Invoke(s_RegisteredCallbackThreaded, condition, stackTrace, type);
            }
        }

        static void Invoke(LogCallback cb, string condition, string stackTrace, LogType type)
        {
            if (cb == null)
                return;
            try
            {
                cb(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[Exception] in a log handler: " + e);
            }
        }

        [Obsolete("Application.RegisterLogCallback is deprecated. Use Application.logMessageReceived instead.")]
        public static void RegisterLogCallback(LogCallback handler)
        {
            s_RegisteredCallback = handler;
        }

        [Obsolete("Application.RegisterLogCallbackThreaded is deprecated. Use Application.logMessageReceivedThreaded instead.")]
        public static void RegisterLogCallbackThreaded(LogCallback handler)
        {
            s_RegisteredCallbackThreaded = handler;
        }

        static readonly StackTraceLogType[] s_StackTraceTypes = { StackTraceLogType.ScriptOnly, StackTraceLogType.ScriptOnly, StackTraceLogType.ScriptOnly, StackTraceLogType.ScriptOnly, StackTraceLogType.ScriptOnly };

        public static StackTraceLogType GetStackTraceLogType(LogType logType)
        {
            return s_StackTraceTypes[(int)logType];
        }

        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType)
        {
            s_StackTraceTypes[(int)logType] = stackTraceType;
        }

        /// <summary>
        /// Only logs the URL; unlike Unity, nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            return false;
        }

        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return false;
        }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            return AsyncOperation.Completed();
        }

        /// <summary>
        /// Always true here, and the int overload accepts any non-negative index although
        /// levelCount is 1; Unity checks that the scene is in the build.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return true;
        }

        public static bool CanStreamedLevelBeLoaded(int levelIndex)
        {
            return levelIndex >= 0;
        }

        public static float GetStreamProgressForLevel(string levelName)
        {
            // Always 1 here, as if every level were fully streamed.
            return 1f;
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return SceneManagement.SceneManager.LoadSceneAsync(name);
        }

        public static void LoadLevelAdditive(string name)
        {
            SceneManagement.SceneManager.LoadScene(name, SceneManagement.LoadSceneMode.Additive);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return SceneManagement.SceneManager.LoadSceneAsync(name, SceneManagement.LoadSceneMode.Additive);
        }
    }

    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }
}
