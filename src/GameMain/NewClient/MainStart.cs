/*
 * Start attaches xClientProxy, from the assemblies already loaded, to the MainCamera object.
 * StartLogic instead loads an assembly image from a decrypted, inflated .bytes file and attaches
 * that image's xClientProxy type to this object. A JSON status file in the writable PersistentData
 * folder picks the image: the .new file there is used when exactly one of its two flags is set,
 * otherwise the read-only StreamingAssets copy is used. Until Start has run, any quit request is
 * cancelled.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Profiling;

public class MainStart : MonoBehaviour
{
    private DataEncrypt m_data_encrypt = new DataEncrypt();
    
    /// <summary>
    /// Flags stored as JSON in dll_status.txt; loadBuffer takes the .new image only when exactly
    /// one of them is true.
    /// </summary>
    public class DllStatus
    {
        public bool Replace;
        public bool Update;
    }
    private DllStatus _dllStatus;
    /// <summary>
    /// Read once and cached for the rest of the run; a missing file means both flags are false.
    /// SetDllStatus rewrites only the file, so this cached object keeps its earlier values until
    /// restart.
    /// </summary>
    private DllStatus dllStatus
    {
        get
        {
            if (_dllStatus == null)
            {
                if (File.Exists(GetWritablePath("dll_status.txt")))
                {
                    _dllStatus = JsonMapper.ToObject<DllStatus>(
                        File.ReadAllText(GetWritablePath("dll_status.txt")));
                }
                else
                {
                    _dllStatus = new DllStatus()
                    {
                        Replace = false,
                        Update = false
                    };
                }
            }
            return _dllStatus;
        }
    }

    /// <summary>
    /// Builds a fresh status object, serializes it with LitJson and overwrites dll_status.txt in
    /// the writable folder.
    /// </summary>
    private void SetDllStatus(bool replace, bool update)
    {
        var status = new DllStatus();
        status.Replace = replace;
        status.Update = update;

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        JsonMapper.ToJson(status, writer);

        File.WriteAllText(GetWritablePath("dll_status.txt"), sb.ToString());
    }

    /// <summary>
    /// Static and false until Start finishes, so OnApplicationQuit cancels any quit requested
    /// before then.
    /// </summary>
    public static bool canQuit;
    void Start()
    {
        QLog.Log("MainStart Start");

        // Records managed heap and device memory as start values for StatManager.PerformanceModule
        // before xClientProxy is added.
        StatManager.PerformanceModule.m_start_managedheapreservedunused_mem = Profiler.GetTotalUnusedReservedMemory();
        StatManager.PerformanceModule.m_start_managedheapused_mem = Profiler.usedHeapSize;
        StatManager.PerformanceModule.Instance.m_start_mem = XDevice.GetInstance().GetUsedMemory();

        GameObject camera = GameObject.FindWithTag("MainCamera");
        if (camera != null)
        {
            camera.AddComponent<xClientProxy>();
        }
        else
        {
            QLog.LogError("MainStart Start : find MainCamera failed ");
        }

        canQuit = true;
    }

    void OnApplicationQuit()
    {
        if (!canQuit)
        {
            Application.CancelQuit();
        }
    }

    /// <summary>
    /// Prefers the copy under PersistentData when it exists; otherwise returns the StreamingAssets
    /// path without checking that it exists.
    /// </summary>
    public static string GetDownStreamPath(string url)
    {
        string downloadPath = GetWritablePath(url);
        if (File.Exists(downloadPath))
        {
            return downloadPath;
        }
        else
        {
            return GetReadOnlyPath(url);
        }
    }

    /// <summary>
    /// Example: url "misc/a.bytes" gives
    /// "&lt;streamingAssetsPath&gt;/../PersistentData/misc/a.bytes", a folder beside
    /// StreamingAssets.
    /// </summary>
    public static string GetWritablePath(string url)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(Application.streamingAssetsPath);
        sb.Append("/../PersistentData/");
        sb.Append(url);
        return sb.ToString();
    }

    public static string GetReadOnlyPath(string url)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(Application.streamingAssetsPath);
        sb.Append("/../StreamingAssets");
        sb.Append("/");
        sb.Append(url);
        return sb.ToString();
    }

    /// <summary>
    /// 手动Unity 进入DLLLOAD
    /// </summary>
    public void StartLogic()
    {
        byte[] data = loadBuffer();
        Type t;
        try
        {
            // Any exception from loading the chosen image sends control to the original read-only
            // image; a failure while loading that one is not caught here.
            t = Assembly.Load(data).GetType("xClientProxy");
        }
        catch (Exception)
        {
            Debug.LogWarning("!!!dll is broken, trying to read origin dll!!!");
            data = unpackBuffer(loadOriginBuffer());
            t = Assembly.Load(data).GetType("xClientProxy");
        }
        base.gameObject.AddComponent(t);
    }

    private const uint ENCRYPT_SEED = 2093057u;

    private byte[] loadBuffer()
    {
        string newDll = GetWritablePath("misc/windows/x3d.bytes.new");

        byte[] dll;
        // True when exactly one flag is set. With only Replace set, the .new image is used once
        // and the flags are reset, so later launches load the original. With only Update set, the
        // .new image is used on every launch. With both or neither set, the original is used.
        if ((dllStatus.Replace && !dllStatus.Update) || (!dllStatus.Replace && dllStatus.Update))
        {
            if (File.Exists(newDll))
            {
                dll = File.ReadAllBytes(newDll);
                if (dllStatus.Replace)
                {
                    SetDllStatus(false, false);
                }
            }
            else
            {
                dll = loadOriginBuffer();
            }
        }
        else
        {
            dll = loadOriginBuffer();
        }

        return unpackBuffer(dll);
    }

    /// <summary>
    /// Decrypts in place with the seed, then inflates into a buffer ten times the input length. The
    /// whole buffer is returned, and an inflate result of -1 is only logged.
    /// </summary>
    private byte[] unpackBuffer(byte[] dll)
    {
        m_data_encrypt.DecryptHashTableData(ref dll, ENCRYPT_SEED);

        byte[] buffer = new byte[dll.Length * 10];
        int dstLen = DataDeflate.Inflate(dll, dll.Length, buffer, buffer.Length);
        if (-1 == dstLen)
        {
            Debug.LogError("Inflate dll error");
        }
        return buffer;
    }

    private byte[] loadOriginBuffer()
    {
        return File.ReadAllBytes(GetReadOnlyPath("misc/windows/x3d.bytes"));
    }
}
