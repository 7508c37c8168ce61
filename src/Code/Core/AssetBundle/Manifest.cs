/*
 * Loads a JSON map from streaming assets at startup and uses it for two things: pack metadata, and
 * translating asset paths into bundle names. Init must run first. It fills nameMap, Offset,
 * PackTime and Size, and forwards pack time and size to AuditManager. EncryptFunc looks paths up
 * in that map, and DecryptDataRaw strips the first Offset bytes from a buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using System.Text;

/// <summary>
/// 负责资源卸载和加密相关的接口
/// </summary>
public class AssetBundleConfig
{
    public static ulong Offset = 0;                      // txt偏移量
    public static int PackTime = 0;                 //打包时间
    public static int Size = 0;                     //资源包总大小
    public static uint EncryptSeed = 0;                  // 加密种子
    public static uint EncryptSeedTXT = 0;               // 加密TXT种子
    public static Dictionary<string, string> nameMap = new Dictionary<string, string>();   //项目asset和bundle的映射表

    //加载初始化数据
    public static void Init()
    {
        try
        {
            string bundlename = Unity3DHelper.GetBundleID();
            byte[] bytes = FileHelperEx.Instance.ReadAllBytesInStreamingAsset(bundlename);
            // The whole file is one JSON object of string to string. The offset, t and size keys
            // read below sit in the same map as the path entries.
            nameMap = JsonMapper.ToObject<Dictionary<string, string>>(Encoding.UTF8.GetString(bytes));

            Offset = Convert.ToUInt64(nameMap["offset"]);
            // Values are parsed as unsigned 64-bit numbers and then cast to int.
            PackTime = (int)Convert.ToUInt64(nameMap["t"]);
            AuditManager.Instance.SetPackTime(PackTime);
            Size = (int)Convert.ToUInt64(nameMap["size"]);
            AuditManager.Instance.SetResourceSize(Size);
            EncryptSeedTXT = (uint)PackTime;
            QLog.Log("AssetBundleConfig: EncryptSeed:{0} EncryptSeedTXT:{1} bundleid:{2} nameMap.count:{3} size: {4}", EncryptSeed, EncryptSeedTXT, bundlename, nameMap.Count, Size);

            //隐藏bundle加载过程中的多余日志输出
            UnityEngine.Debug.unityLogger.logEnabled = false;
        }
        catch (System.Exception ex)
        {
            // Any failure, such as a missing file, bad JSON or a missing key, sets pack time to 1.
            // Fields assigned before the failing step keep their new values, and Unity logging
            // stays on.
            AuditManager.Instance.SetPackTime(1);
            QLog.Log("Load File abc error: {0}", ex.Message);
        }
    }

    //需要解密
    public static bool NeedDecrypt()
    {
        if (AuditManager.Instance.AuditState != AuditState.Hide && EncryptSeed > 0)
        {
            return true;
        }

        return false;
    }

    public static string DecryptByFile(string filename)
    {
        LocalResourceStatus localStatus = Singleton<ResService>.Instance.GetLocalResourceStatus(filename);
        byte[] bytes = Singleton<ResService>.Instance.ReadFileWithVersion(filename, localStatus);
        if (localStatus == LocalResourceStatus.READ_PERSISTENTDATA)
        {
            return Encoding.UTF8.GetString(bytes);
        }
        else
        {
            return DecryptData(ref bytes);
        }
    }

    public static string DecryptData(ref byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    public static void DecryptDataRaw(ref byte[] bytes)
    {
        if (bytes == null)
        {
            return;
        }

        // Example: 100 bytes with Offset 16 become the 84 bytes that started at index 16. An
        // Offset at or beyond the length yields an empty array.
        if (Offset > Int32.MaxValue || bytes.Length <= (int)Offset)
        {
            QLog.LogWarning("DecryptDataRaw invalid offset. bytes:{0}, offset:{1}", bytes.Length, Offset);
            bytes = new byte[0];
            return;
        }

        int offset = (int)Offset;
        int newLenth = bytes.Length - offset;
        byte[] newBytes = new byte[newLenth];
        Buffer.BlockCopy(bytes, offset, newBytes, 0, newLenth);
        bytes = newBytes;
    }

    public static string EncryptFunc(string srcStr)
    {
        if (nameMap.Count == 0)
        {
            return srcStr;
        }

        // Builds the lookup key in the shared StringBuffer, adding a leading slash when absent, so
        // ui/main is looked up as /ui/main. A missing key returns the input unchanged, without the
        // slash.
        CommonConst.StringBuffer.Length= 0;
        if (!srcStr.StartsWith("/"))
        {
            CommonConst.StringBuffer.Append("/");
        }
        CommonConst.StringBuffer.Append(srcStr);

        string encrypted;
        if (nameMap.TryGetValue(CommonConst.StringBuffer.ToString(), out encrypted))
        {
            return encrypted;
        }

        return srcStr;
    }

    public static string DecryptFunc(string srcStr)
    {
        return "";
    }
}
