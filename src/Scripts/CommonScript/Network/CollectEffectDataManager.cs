/*
 * Collects per-name timing statistics for effect initialization and uploads them as a JSON report.
 * The static CollectEffectInitInfo(name, time) keeps a count, total, maximum and minimum per name
 * in a static dictionary. The instance overload CollectEffectInitInfo(url) puts those entries
 * under "EffectInitInfo", serializes them and hands the bytes to StartPostFile. StartPostFile
 * posts a form, and a coroutine logs the outcome. The instance is a MonoBehaviour created on first
 * access on a GameObject kept across scene loads, giving the coroutine a host.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class CollectEffectDataManager : MonoBehaviour
{

    /// <summary>
    /// Root of the uploaded JSON: device model, local time in sortable form, and item lists keyed
    /// by category.
    /// </summary>
    public class DataJsonStruct
    {
        public string machineType;		//客户端机器类型
        public string time;				//время
        public Dictionary<string, List<ItemInfo>> itemDic;
    }

    /// <summary>
    /// Stats accumulated for one name; an average would be totalTime divided by count.
    /// </summary>
    public class ItemInfo
    {
        public string name;
        public double count;
        public double totalTime;
        public double maxTime;
        public double minTime;
    }
  
    static CollectEffectDataManager _Instance = null;
    public static CollectEffectDataManager instance
    {
        get
        {
            // Created lazily on first access; because the GameObject survives scene loads, one
            // instance serves the session.
            if (_Instance == null)
            {
                GameObject tempObj = new GameObject("CollectEffectDataManager");
                GameObject.DontDestroyOnLoad(tempObj);

                _Instance = tempObj.AddComponent(typeof(CollectEffectDataManager)) as CollectEffectDataManager;
            }

            return _Instance;
        }
    }

    public static CollectEffectDataManager GetInstance()
    {
        return CollectEffectDataManager.instance;
    }

    /// <summary>
    /// Shared by the static collector and the instance reporter, and created by the first sample
    /// when absent.
    /// </summary>
    static Dictionary<string, ItemInfo>  effectInitInfoDic;

    /// <summary>
    /// Discards all collected stats by replacing the dictionary with an empty one.
    /// </summary>
    void InitEffectInfoCount()
    {
        if (effectInitInfoDic != null)
        {
            effectInitInfoDic.Clear();
            effectInitInfoDic = null;
        }
        effectInitInfoDic = new Dictionary<string, ItemInfo>();
    }

    public static void CollectEffectInitInfo(string name, double time)
    {
        if (effectInitInfoDic == null)
        {
            effectInitInfoDic = new Dictionary<string, ItemInfo>();
        }

        // Example: samples 2, 5 and 3 for one name give count 3, totalTime 10, maxTime 5 and
        // minTime 2.
        if (!effectInitInfoDic.ContainsKey(name))
        {
            ItemInfo item = new ItemInfo();
            item.name = name;
            item.count = 1;
            item.maxTime = time;
            item.minTime = time;
            item.totalTime = time;
            effectInitInfoDic.Add(name, item);
        }
        else
        {
            effectInitInfoDic[name].count += 1;
            effectInitInfoDic[name].totalTime += time;
            effectInitInfoDic[name].maxTime = effectInitInfoDic[name].maxTime <= time ? time : effectInitInfoDic[name].maxTime;
            effectInitInfoDic[name].minTime = effectInitInfoDic[name].minTime <= time ? effectInitInfoDic[name].minTime : time;
        }
    }

    private List<ItemInfo> CalculateEffectInfoCount()
    {
        List<ItemInfo> lst = null;
        // Returns null rather than an empty list when nothing was collected, so the report then
        // carries a null EffectInitInfo entry.
        if (effectInitInfoDic != null && effectInitInfoDic.Count > 0)
        {
            lst = new List<ItemInfo>();
            foreach (ItemInfo item in effectInitInfoDic.Values)
            {
                lst.Add(item);
            }
        }
        return lst;
    }
    
    public void CollectEffectInitInfo(string url)
    {
        DataJsonStruct dataJson = new DataJsonStruct();
        dataJson.machineType = SystemInfo.deviceModel;
        // Format "s" gives local time as yyyy-MM-ddTHH:mm:ss.
        dataJson.time = DateTime.Now.ToString("s");

        dataJson.itemDic = new Dictionary<string, List<ItemInfo>>();
        dataJson.itemDic.Add("EffectInitInfo", CalculateEffectInfoCount());

        string dataString = JsonHelper.ToJson(dataJson);
        // Encoding.Default depends on the platform, so the byte form of non-ASCII names can vary
        // by device.
        byte[] bytes = System.Text.Encoding.Default.GetBytes(dataString);
        StartPostFile(bytes, "EffectInfoReport", url);

        // Statistics are not reset after reporting, so samples keep accumulating across uploads.
        dataJson.itemDic.Clear();
    }

    /// <summary>
    /// 上传采集结果信息文件
    /// </summary>
    /// <param name="buffer">数据内容</param>
    /// <param name="type">上传类型</param>
    /// <param name="url">服务器地址</param>
    public void StartPostFile(byte[] buffer, string type, string url)
    {
        string dataStr = System.DateTime.Now.ToString("s"); //yyyy-MM-ddTHH:mm:ss
        // Removing dashes and colons turns the timestamp into yyyyMMddTHHmmss.
        dataStr = dataStr.Replace("-", "");
        dataStr = dataStr.Replace(":", "");
        //创建提交的WWWForm表单
        WWWForm postData = new WWWForm();
        //创建文本数据Key-Value对
        postData.AddField("deviceName", SystemInfo.deviceModel);
        postData.AddField("time", dataStr);
        postData.AddField("type", type);
        //添加文件或文件字节流数据键值对，这里使用的是WWWForm.AddBinaryData()
        postData.AddBinaryData("data", buffer);

        // The request starts when the WWW is constructed; the coroutine only waits for it.
        WWW www = new WWW(url, postData);
        StartCoroutine(UpPostData(www));
    }

    IEnumerator UpPostData(WWW www)
    {
        // Yielding a WWW suspends until the request completes; a null error counts as success, and
        // either way the result is only logged.
        yield return www;
        if (www.error == null)
        {
            QLog.Log("[keyPath] EffectInitInfo upload profier data success");
        }
        else
        {
            QLog.Log("[keyPath] EffectInitInfo upload profier data failed : {0}", www.error);
        }
    }
}
