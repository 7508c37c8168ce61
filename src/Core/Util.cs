// The program's own path and helper functions: where data is read (the downloaded copy in the writable folder first,
// then the shipped StreamingAssets) and written, download URLs, MD5, layers/children, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Util
{
    // Application.dataPath; luapath.txt sits beside it.
    public static string m_data_path = string.Empty;
    /// <summary>
    /// Both roots are stored with '/' separators and no trailing '/', so Join adds exactly one
    /// separator.
    /// </summary>
    private static string s_writable_root;
    private static string s_readonly_root;
    private static readonly Dictionary<string, string> s_url_cache = new Dictionary<string, string>();

    /// <summary>
    /// WritableRoot and ReadOnlyRoot call this lazily while their roots are still null; it also
    /// creates the persistent folder so that files can be written beneath it.
    /// </summary>
    public static void Initpath()
    {
        m_data_path = Application.dataPath;
        s_writable_root = Application.persistentDataPath.Replace('\\', '/').TrimEnd('/');
        s_readonly_root = Application.streamingAssetsPath.Replace('\\', '/').TrimEnd('/');
        if (!Directory.Exists(s_writable_root))
        {
            Directory.CreateDirectory(s_writable_root);
        }
    }

    private static string WritableRoot
    {
        get
        {
            if (s_writable_root == null)
            {
                Initpath();
            }
            return s_writable_root;
        }
    }

    private static string ReadOnlyRoot
    {
        get
        {
            if (s_readonly_root == null)
            {
                Initpath();
            }
            return s_readonly_root;
        }
    }

    private static string Join(string root, string path)
    {
        string rel = NormalizePath(path);
        // For example, Join("/p", "\\a//b") gives "/p/a/b", while a null or empty path gives the
        // root itself.
        return rel.Length == 0 ? root : root + "/" + rel;
    }

    // '/' separators, no doubled '/', no leading '/': the key the resource tables use.
    public static string NormalizePath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return string.Empty;
        }
        string p = path.Replace('\\', '/');
        // A single Replace pass leaves doubled slashes in runs of three or more ("a///b" becomes
        // "a//b"), so the loop repeats until none are left.
        while (p.Contains("//"))
        {
            p = p.Replace("//", "/");
        }
        return p.TrimStart('/');
    }

    public static string GetWritablePath(string path)
    {
        return Join(WritableRoot, path);
    }

    // The shipped copy; encrypt: look the name up in the bundle name map (AssetBundleConfig.EncryptFunc) first.
    public static string GetReadOnlyPath(string path, bool encrypt = true)
    {
        // Only the shipped copy uses the mapped name; GetReadablePath checks the writable folder
        // under the plain path.
        string name = encrypt ? AssetBundleConfig.EncryptFunc(path) : path;
        return Join(ReadOnlyRoot, name);
    }

    // The downloaded copy if there is one, else the shipped one.
    public static string GetReadablePath(string path, bool encrypt = true)
    {
        // The writable copy wins whenever that file exists, whatever the encrypt flag is.
        string writable = GetWritablePath(path);
        if (File.Exists(writable))
        {
            return writable;
        }
        return GetReadOnlyPath(path, encrypt);
    }

    // The Down* paths are those of downloaded files, which keep their own names.
    public static string GetDownWritablePath(string path)
    {
        return GetWritablePath(path);
    }

    public static string GetDownReadOnlyPath(string path)
    {
        // Passing false means downloaded file names are used as they are, without the name map.
        return GetReadOnlyPath(path, false);
    }

    public static string GetDownStreamPath(string path)
    {
        string writable = GetDownWritablePath(path);
        if (File.Exists(writable))
        {
            return writable;
        }
        return GetDownReadOnlyPath(path);
    }

    // "effect/x" -> "assetbundle/<os>/effect/x"
    public static string GetAssetPath(string resName)
    {
        // Normalizing also removes a leading slash or doubled slashes in resName, so "/effect//x"
        // gives the same key as "effect/x".
        return NormalizePath("assetbundle/" + ClientInfo.GetOsType() + "/" + resName);
    }

    // URL of a resource on the patch server: <res_root or res_root_bak>/<path>?v=<version>.
    public static string GetHTTPDownloadPath(string url, int version, bool useBakUrl = false)
    {
        // The key holds the backup flag, the version and the url, so each combination is cached
        // separately; it does not hold the roots, so after resRoot or resRootBak change, only
        // ClearUrlCache makes new URLs use them.
        string key = (useBakUrl ? "1|" : "0|") + version + "|" + url;
        string result;
        lock (s_url_cache)
        {
            if (s_url_cache.TryGetValue(key, out result))
            {
                return result;
            }
        }
        // The backup root is used only when it is asked for and not empty; otherwise the main root
        // is used.
        string root = useBakUrl && !string.IsNullOrEmpty(ClientInfo.resRootBak) ? ClientInfo.resRootBak : ClientInfo.resRoot;
        // A url that is already a full URL, or a missing root, leaves the url as it is; only the
        // version is appended.
        if (url.Contains("://") || string.IsNullOrEmpty(root))
        {
            result = url;
        }
        else
        {
            result = root.TrimEnd('/') + "/" + NormalizePath(url);
        }
        result += (result.Contains("?") ? "&v=" : "?v=") + version;
        lock (s_url_cache)
        {
            s_url_cache[key] = result;
        }
        return result;
    }

    public static void ClearUrlCache()
    {
        lock (s_url_cache)
        {
            s_url_cache.Clear();
        }
    }

    // Settings taken from the client config once it is read.
    public static void SetParams()
    {
        // The current rate is passed by ref, so it remains in effect whenever the config read
        // leaves it untouched.
        int frameRate = Application.targetFrameRate;
        ClientInfo.ReadConfigNumber("target_frame_rate", ref frameRate);
        Application.targetFrameRate = frameRate;
        Application.runInBackground = true;
    }

    // Removes the downloaded Lua files; the shipped ones are used from then on.
    public static void ClearLuaPak()
    {
        string dir = GetWritablePath(LuaLoader.LUA_FOLDER);
        if (Directory.Exists(dir))
        {
            Directory.Delete(dir, true);
        }
        // LuaLoader's index is cleared together with the deleted folder.
        Singleton<LuaLoader>.Instance.ClearIndex();
    }

    public static Texture GetPlatformTexture(string path)
    {
        byte[] bytes = null;
        try
        {
            // A failure here is only logged; a null or empty result falls back to reading the file
            // straight from disk.
            bytes = Singleton<ResService>.Instance.ReadFileWithVersion(path);
        }
        catch (Exception e)
        {
            QLog.LogWarning("Util.GetPlatformTexture: {0}: {1}", path, e.Message);
        }
        if (bytes == null || bytes.Length == 0)
        {
            string readable = GetReadablePath(path);
            if (!File.Exists(readable))
            {
                QLog.LogWarning("Util.GetPlatformTexture: {0} not found", path);
                return null;
            }
            bytes = File.ReadAllBytes(readable);
        }
        // The 1x1 size is only a starting size: LoadImage resizes the texture to match the decoded
        // image.
        Texture2D texture = new Texture2D(1, 1);
        texture.name = Path.GetFileNameWithoutExtension(path);
        texture.LoadImage(bytes);
        return texture;
    }

    public static void SetObjectAndChildrenLayer(GameObject gObj, int layer)
    {
        if (gObj == null)
        {
            return;
        }
        // The recursion goes depth first through every descendant, including inactive ones.
        gObj.layer = layer;
        Transform t = gObj.transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            SetObjectAndChildrenLayer(t.GetChild(i).gameObject, layer);
        }
    }

    // The first object named name below go (depth first), or go itself when includeSelf.
    public static GameObject GetChild(GameObject go, string name, bool includeSelf = false)
    {
        if (go == null)
        {
            return null;
        }
        if (includeSelf && go.name == name)
        {
            return go;
        }
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            // Children are searched with includeSelf true, so any descendant can match, while go
            // itself matches only when the caller asks.
            GameObject found = GetChild(t.GetChild(i).gameObject, name, true);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static string MD5Buffer(byte[] buffer)
    {
        // A fresh builder is made on each call; MD5BufferThreadSafe lets a caller reuse its own
        // builder, which ToHex clears first.
        return MD5BufferThreadSafe(new StringBuilder(32), buffer);
    }

    public static string MD5BufferThreadSafe(StringBuilder sb, byte[] buffer)
    {
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(sb, md5.ComputeHash(buffer));
        }
    }

    public static string MD5Stream(Stream stream)
    {
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(new StringBuilder(32), md5.ComputeHash(stream));
        }
    }

    private static string ToHex(StringBuilder sb, byte[] hash)
    {
        sb.Length = 0;
        for (int i = 0; i < hash.Length; ++i)
        {
            // "x2" gives two lowercase hex digits per byte, so a 16-byte MD5 hash becomes a
            // 32-character string.
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }

    public static Coroutine StartCoroutineFunc(IEnumerator func)
    {
        return xClientProxy.StartCoroutineFunc(func);
    }

    public static Coroutine StartCoroutine(IEnumerator func)
    {
        return xClientProxy.StartCoroutineFunc(func);
    }

    public static void StopCoroutine(Coroutine co)
    {
        xClientProxy.StopCoroutineFunc(co);
    }

    // Unloads a bundle at the end of the frame, after its assets were taken.
    public static void AsyncUnloadAssetBundle(AssetBundle ab, bool unloadAllLoadedObjects = false)
    {
        if (ab != null)
        {
            StartCoroutineFunc(UnloadAtEndOfFrame(ab, unloadAllLoadedObjects));
        }
    }

    private static IEnumerator UnloadAtEndOfFrame(AssetBundle ab, bool unloadAllLoadedObjects)
    {
        // Waiting for the end of the frame lets this frame finish with the bundle's assets; the
        // bundle is null-checked again because it may have been destroyed in the meantime.
        yield return new WaitForEndOfFrame();
        if (ab != null)
        {
            ab.Unload(unloadAllLoadedObjects);
        }
    }
}
