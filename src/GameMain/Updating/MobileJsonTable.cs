/*
 * Plain data classes for an update reply: a status, a zip mode, a diff file list, checksums and
 * sizes for the whole package and the remaining files, and level packs. Also holds per-file
 * entries and a priority record used for ordering.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;
using OPS.Obfuscator.Attribute;

public class MobileJsonTable
{
    public int status;  // 0 成功 1设备id不存在 2黑名单
    //-1 不更新
    //0 正常下载
    //1 全包模式
    public int zip_mode;
    public DiffFileList diff_file_list;
    //整包md5与size
    public string remote_file_md5;
    public int remote_file_size;
    //下载剩余文件的md5与size
    public string remain_file_md5;
    public int remain_file_size;

    public LevelPack[] level_pack_list;
}

public class DiffFileList
{
    [DoNotRename]
    public int size;
    [DoNotRename]
    public FileType file_type;
    [DoNotRename]
    public Dictionary<string, DataInfo> list = new Dictionary<string, DataInfo>();

    /// <summary>
    /// Copies the dictionary itself, so adding or removing keys on one instance leaves the other
    /// unchanged. The DataInfo objects inside are shared references, so changes to an entry show in
    /// both.
    /// </summary>
    public DiffFileList(DiffFileList list)
    {
        this.list = new Dictionary<string, DataInfo>(list.list);
        this.file_type = list.file_type;
        this.size = list.size;
    }

    public DiffFileList()
    {
    }
}

public class LevelPack
{
    public int level;
    public int size;
    public string type;
    public Dictionary<string, Md5> list;
    public class Md5
    {
        string md5;
    }
}

public class DataInfo
{
    [DoNotRename]
    public int priority;
    [DoNotRename]
    public string md5;
    [DoNotRename]
    public int version;
    [DoNotRename]
    public int size;
}


/// <summary>
/// 不能继续属性，为了能快速对比。
/// </summary>
public struct PriorityInfo : IComparable<PriorityInfo>
{
    public string path;
    public int priority;
    public int size;

    /// <summary>
    /// Orders by priority alone; path and size are ignored, so entries with equal priority compare
    /// as 0. An ascending sort of priorities 3, 1, 2 gives 1, 2, 3.
    /// </summary>
    public int CompareTo(PriorityInfo other)
    {
        if(this.priority < other.priority)
        {
            return -1;
        }
        else if(this.priority > other.priority)
        {
            return 1;
        }
        return 0;
    }
}

/// <summary>
/// 存储使用
/// </summary>
public class PathInfo
{
    public string md5;
    public int version;
    public int size;
    public PathInfo(int _version, int _size, string _md5)
    {
        this.version = _version;
        this.size = _size;
        this.md5 = _md5;
    }
}
