/*
 * Lets Lua scripts find, download, verify and unpack level packs. GetAvailableZip returns the
 * remote pack list, from the cached pack/remote_pack_info.json when that file exists and otherwise
 * from an HTTP request whose non-empty reply is cached there. DownloadLevelZip fetches one pack,
 * checks its path and MD5, and writes it under the same relative path before calling back.
 * ExtractZip then unpacks through ZipLoader. Callers poll progress with the ids these calls
 * return.
 */
using LitJson;
using LuaInterface;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class LevelZipManager : Singleton<LevelZipManager>
{
    public static LevelZipManager GetInstance()
    {
        return Singleton<LevelZipManager>.GetInstance();
    }

    public void SaveAvailableJson(JsonData json)
    {
        // A JSON value with no entries leaves any cached list untouched.
        if (json.Count == 0)
            return;
        FileHelperEx.Instance.WriteAllText("pack/remote_pack_info.json", json.ToJson());
    }

    public void SetLocalLevel(int level)
    {
        ClientInfo.ResLocalLevel = level;
    }

    void SaveAvailableJson(string json)
    {
        if (string.IsNullOrEmpty(json))
            return;
        FileHelperEx.Instance.WriteAllText("pack/remote_pack_info.json", json);
    }

    public void SaveLocalPackInfo(string info)
    {
        FileHelperEx.Instance.WriteAllText("pack/local_pack_info.json", info);
    }

    public string GetLocalPackInfo()
    {
        // Returns an empty string when no local pack info has been saved yet.
        if (File.Exists(Util.GetWritablePath("pack/local_pack_info.json")))
        {
            return FileHelperEx.Instance.ReadAllText("pack/local_pack_info.json");
        }
        return string.Empty;
    }

    public void GetAvailableZip(LuaFunction callback)
    {
        if (File.Exists(Util.GetWritablePath("pack/remote_pack_info.json")))
        {
            // The cached list is passed on as a success without asking the server.
            callback.Call<string, bool>(FileHelperEx.Instance.ReadAllText("pack/remote_pack_info.json"), true);
            return;
        }
        Uri u = new Uri(ClientInfo.ConfigUrl);
        Singleton<HttpAccessor>.Instance.StartRequestGetEx(string.Format(u.Scheme + "://" + u.Authority + "/control/level_pack.php?os_type={0}", ClientInfo.GetOsType()),
            result =>
            {
                SaveAvailableJson(result.Content);
                // The callback gets the reply text and true only when the request reported no
                // error.
                callback.Call<string, bool>(result.Content, string.IsNullOrEmpty(result.Error));
            });
        return;
    }

    public int DownloadLevelZip(string url, string md5, LuaFunction callback)
    {
        // Returns the request id that GetByteDownloaded accepts to report progress.
        return Singleton<HttpAccessor>.Instance.StartRequestGetEx(Util.GetHTTPDownloadPath(url, ClientInfo.remoteResVersion),
            result =>
            {
                if (string.IsNullOrEmpty(result.Error))
                {
                    // The url doubles as the local write path, so a rooted path or one with a ".."
                    // segment is rejected before anything is written.
                    if (!IsRelativeSubPath(url))
                    {
                        QLog.Log("LevelZipManager Download invalid path: {0}", url);
                        callback.Call<int, string, int, bool>(result.Id, url, 0, false);
                    }
                    else if (Util.MD5Buffer(result.Buffer).ToLower() == md5.ToLower())
                    {
                        FileHelperEx.Instance.WriteAllBytes(url, result.Buffer);
                        callback.Call<int, string, int, bool>(result.Id, url, result.Buffer.Length, string.IsNullOrEmpty(result.Error));
                    }
                    else
                    {
                        QLog.Log("LevelZipManager Download MD5 not match: {0}", url);
                        callback.Call<int, string, int, bool>(result.Id, url, 0, false);
                    }
                }
                else
                {
                    QLog.Log("LevelZipManager Download Error: {0}", result.Error);
                    callback.Call<int, string, int, bool>(result.Id, url, 0, false);
                }
            });
    }

    private static bool IsRelativeSubPath(string path)
    {
        if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path))
            return false;
        // Both separators are split on, so "a/..\\b" fails and "levels/a.zip" passes.
        foreach (string part in path.Split('/', '\\'))
        {
            if (part == "..")
                return false;
        }
        return true;
    }

    public int ExtractZip(string[] list, LuaFunction callback)
    {
        return Singleton<ZipLoader>.Instance.UnzipFile(list.ToArray(),
            result =>
            {
                // Lua sees true only for ZipLoader.UnzipResult.Success; every other result becomes
                // false.
                callback.Call<bool>((ZipLoader.UnzipResult.Success == result));
            });
    }

    public int GetUnzipBytes(int id)
    {
        return Singleton<ZipLoader>.Instance.GetUnzipBytes(id);
    }

    public long GetByteDownloaded(int requestId)
    {
        return Singleton<HttpAccessor>.Instance.GetByteDownloaded(requestId);
    }

    public void StopZipFile(bool flag)
    {
        Singleton<ZipLoader>.Instance.StopZipFile(flag);
    }
}
