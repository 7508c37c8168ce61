// The program's own client settings: the client config file (key = value lines, the downloaded copy first), the
// update-server answers kept during the update flow, and the versions and levels stored by ResService.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LuaInterface;

/// <summary>
/// The fields filled from the config keep their defaults until ReadAllConfig runs.
/// </summary>
public static class ClientInfo
{
    // In the data folder: one "key = value" a line, '#' starts a comment. Its keys are also put in Lua's ConfigTable.
    public const string CONFIG_FILE = "client_config.txt";

    /// <summary>
    /// Holds every key from the last ReadAllConfig, including keys that have no field here, such as
    /// the ones IsF2BTW reads.
    /// </summary>
    private static readonly Dictionary<string, string> s_config = new Dictionary<string, string>();

    // from the config file
    public static string DitchName = string.Empty;
    public static string PlatName = string.Empty;
    public static string ConfigUrl = string.Empty;
    public static string ConfigUrl2 = string.Empty;
    public static string LocalSDKVersion = string.Empty;
    public static string sdkVersion = string.Empty;
    public static string loadingBackgroundImages = string.Empty;
    public static bool open_debug_module = false;
    public static bool bSkipUpdate = false;
    public static int effectLoadMode = 0;
    public static int threadStackSize = 0;

    // from the update server (MobileTable)
    public static int remoteResVersion = 0;
    /// <summary>
    /// resRoot and resRootBak are also set from the config file by ReadAllConfig, so whichever
    /// source writes last wins.
    /// </summary>
    public static string resRoot = string.Empty;
    public static string resRootBak = string.Empty;
    public static string forceUpdateUrl = string.Empty;
    public static string error_url = string.Empty;
    public static string upLoad_clientLog_url = string.Empty;
    public static bool upLoad_last_clientLog_flag = false;
    public static bool is_open_testin = false;
    public static bool bOpenUrlRewrite = false;
    public static bool IsOpenDllUpdate = false;

    // background downloads still running
    public static bool bSceneResDownload = false;
    public static bool bPlayResDownload = false;

    // stored in ResService's client_info table
    public static int localResVersion
    {
        // Nothing is cached here; each get or set calls ResService.
        get { return Singleton<ResService>.Instance.GetLocalVersion(); }
        set { Singleton<ResService>.Instance.SetLocalVersion(value); }
    }

    public static int ResLocalLevel
    {
        get { return Singleton<ResService>.Instance.GetLocalLevel(); }
        set { Singleton<ResService>.Instance.SetLocalLevel(value); }
    }

    public static int ResRemoteLevel
    {
        get { return Singleton<ResService>.Instance.GetRemoteLevel(); }
        set { Singleton<ResService>.Instance.SetRemoteLevel(value); }
    }

    public static void SetResLevel(int level)
    {
        ResLocalLevel = level;
    }

    public static string GetOsType()
    {
        return CommonProxy.GetOsType();
    }

    public static void ReadAllConfig()
    {
        s_config.Clear();
        string path = Util.GetReadablePath(CONFIG_FILE, false);
        if (File.Exists(path))
        {
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                // Lines are trimmed first, so indented comments and lines of only spaces are
                // skipped too.
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                // A line with no '=', or with nothing before it, is skipped. Only the first '='
                // splits the line, so "a = b = c" gives key "a" and value "b = c".
                if (line.Length == 0 || line[0] == '#' || eq <= 0)
                {
                    continue;
                }
                // A repeated key keeps its last value.
                s_config[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
        else
        {
            QLog.LogWarning("ClientInfo: no config file {0}", path);
        }

        // A key missing from the file leaves the field's current value, so a value from an earlier
        // read survives even though s_config was cleared.
        ReadConfigString("DitchName", ref DitchName);
        ReadConfigString("PlatName", ref PlatName);
        ReadConfigString("ConfigUrl", ref ConfigUrl);
        ReadConfigString("ConfigUrl2", ref ConfigUrl2);
        ReadConfigString("LocalSDKVersion", ref LocalSDKVersion);
        ReadConfigString("sdkVersion", ref sdkVersion);
        ReadConfigString("loadingBackgroundImages", ref loadingBackgroundImages);
        ReadConfigString("resRoot", ref resRoot);
        ReadConfigString("resRootBak", ref resRootBak);
        ReadConfigBool("open_debug_module", ref open_debug_module);
        ReadConfigBool("bSkipUpdate", ref bSkipUpdate);
        ReadConfigNumber("effectLoadMode", ref effectLoadMode);
        ReadConfigNumber("threadStackSize", ref threadStackSize);
        // An empty or missing ConfigUrl2 falls back to ConfigUrl.
        if (string.IsNullOrEmpty(ConfigUrl2))
        {
            ConfigUrl2 = ConfigUrl;
        }
        QLog.Log("[keypath] ClientInfo: {0} config entries, ConfigUrl {1}", s_config.Count, ConfigUrl);
        // Lua is given every key in the file, not only those read into the fields above.
        PublishToLua();
    }

    // Lua reads the same settings from ConfigTable["<key>"].
    private static void PublishToLua()
    {
        StringBuilder sb = new StringBuilder("ConfigTable = ConfigTable or {}\n");
        foreach (KeyValuePair<string, string> kv in s_config)
        {
            double number;
            string value;
            // Only exactly "true" or "false" become Lua booleans; "True" becomes a string here,
            // although ReadConfigBool accepts it.
            if (kv.Value == "true" || kv.Value == "false")
            {
                value = kv.Value;
            }
            else if (double.TryParse(kv.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                // Numbers are written in invariant, round-trip form, so "1e3" becomes 1000 and
                // "0.50" becomes 0.5.
                value = number.ToString("R", CultureInfo.InvariantCulture);
            }
            else
            {
                // Every other value becomes a Lua long string, so abc becomes [==[abc]==].
                value = "[==[" + kv.Value + "]==]";
            }
            // Keys are also wrapped in long brackets, so keys that contain spaces or dots are kept
            // as written.
            sb.Append("ConfigTable[ [==[").Append(kv.Key).Append("]==] ] = ").Append(value).Append('\n');
        }
        Singleton<LuaScriptMgr>.Instance.DoString(sb.ToString(), "ClientInfo.ReadAllConfig");
    }

    private static void ReadConfigString(string key, ref string value)
    {
        string s;
        if (s_config.TryGetValue(key, out s))
        {
            value = s;
        }
    }

    public static void ReadConfigNumber(string key, ref int value)
    {
        string s;
        int n;
        // A value that isn't a whole number in invariant form, such as "2.5", leaves value
        // unchanged.
        if (s_config.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
        {
            value = n;
        }
    }

    public static void ReadConfigBool(string key, ref bool value)
    {
        string s;
        if (s_config.TryGetValue(key, out s))
        {
            // Only "1", or "true" in any case, gives true. Any other value that is present, even
            // "yes", sets false.
            value = s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }

    // A text of the loading screen from Lua's LoadingModule; str is kept when there is none.
    public static void ReadLoadingModuleString(string key, ref string str)
    {
        LuaTable table = Singleton<LuaScriptMgr>.Instance.GetLuaTable("LoadingModule");
        if (table == null)
        {
            return;
        }
        object value = table[key];
        // The Lua table handle is released right after this one lookup.
        table.Dispose();
        if (value != null)
        {
            str = value.ToString();
        }
    }

    // Traditional-Chinese F2B package flags of the config.
    public static bool IsF2BTW()
    {
        // Reads s_config on every call, so the result reflects the last ReadAllConfig; it is false
        // when the key is absent.
        bool flag = false;
        ReadConfigBool("f2b_tw", ref flag);
        return flag;
    }

    public static bool IsF2BTWNew()
    {
        bool flag = false;
        ReadConfigBool("f2b_tw_new", ref flag);
        return flag;
    }
}
