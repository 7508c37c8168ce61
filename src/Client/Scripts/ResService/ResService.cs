/*
 * Tracks resource versions and drives resource downloads for a Unity client. Reset opens a SQLite
 * info database and builds two version maps: one from the packaged local JSON and one from the
 * database rows of updated files. Per path, these maps decide whether a file is read from
 * persistent data or from streaming assets, and whether its md5 differs from the remote JSON list.
 * Download requests go into a normal or a background queue, both ordered by priority. Each Update
 * hands queued requests to downloaders, takes finished results from a locked queue, retries
 * failures, and then runs every callback registered for that path. A background coroutine and Lua
 * batch requests feed files into the same pipeline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using LitJson;
using LuaInterface;
using Navigation;
using UnityEngine;
using LuaLib.Sqlite;

public class ResService : Singleton<ResService>
{
    #region 数据结构

    /// <summary>
    /// Requests with a priority value at or above this go to the background queue, and lower values
    /// go to the normal queue. CreateNewLoadQuest also uses it to decide when a queued background
    /// request is promoted.
    /// </summary>
    private const int BACK_DOWNLOAD_PRIORITY = 7;

    /// <summary>
    /// Lua batch requests still waiting for their files. OnBatchEnsureFileDownloadComplete removes
    /// an entry once every file in it has a final result.
    /// </summary>
    private readonly List<BatchEnsureInfo> BatchEnsureInfoList = new List<BatchEnsureInfo>();

    private int m_download_thread_num = 3;
    private int m_download_back_thread_num = 1;
    /// <summary>
    /// Frames between successive background batches in CheckDownloadResBack. Its wait loop yields
    /// this value minus one times, so 6 gives 5 frames.
    /// </summary>
    private int m_download_back_every_frame_num = 6;
    /// <summary>
    /// Number of remote list entries compared during the background diff before the coroutine
    /// yields for a frame.
    /// </summary>
    private int m_download_back_diff_num_per_frame = 60;
    /// <summary>
    /// Upper bound on heap entries popped in one background batch while entries with an empty path
    /// are skipped.
    /// </summary>
    private int m_download_back_check_num_per_frame = 20;

    /// <summary>
    /// EachResDownload clears this on any failed background file, and Update reads it when
    /// reporting the background result. It is set back to true when a scan starts and after each
    /// report.
    /// </summary>
    private bool m_download_back_all_succ = true;

    /// <summary>
    /// Counter that CombineLoadPriority increments to fill the low bits of every queue key, so
    /// requests with equal priority keep their arrival order.
    /// </summary>
    private ulong m_res_request_handle_count;
    /// <summary>
    /// Maps a normalized path to the callbacks waiting for it. The key exists from the first
    /// request until Update delivers the result. CreateNewLoadQuest relies on its presence to tell
    /// a repeated request from a new one, whether the path is still queued or already downloading.
    /// </summary>
    private Dictionary<string, Queue<DownloadManager.DownloadFileCompleteCallback>> m_res_request_map = new Dictionary<string, Queue<DownloadManager.DownloadFileCompleteCallback>>();
    /// <summary>
    /// Normal queue keyed by CombineLoadPriority. Keys.First() is the lowest priority value and,
    /// among equal priorities, the oldest request.
    /// </summary>
    private SortedDictionary<ulong, DownResInfo> m_unhandle_res_request_list = new SortedDictionary<ulong, DownResInfo>();
    private SortedDictionary<ulong, DownResInfo> m_unhandle_back_res_request_list = new SortedDictionary<ulong, DownResInfo>();
    /// <summary>
    /// Reverse index from a path to its key in the background queue. It is kept in step with that
    /// queue so a waiting background request can be found and promoted by path.
    /// </summary>
    private Dictionary<string, ulong> m_unhandle_back_res_key_list = new Dictionary<string, ulong>();
    //已完成下载文件
    private Queue<DownResInfo> m_finish_queue = new Queue<DownResInfo>();
    //队列锁
    private readonly object m_finish_queue_locker = new object();
    /// <summary>
    /// UpdateBackDownloadFlag sets this from the current network type. UnHanlderResDownLoad starts
    /// background requests only while it is true.
    /// </summary>
    private bool m_back_download_flag = true;

    private static readonly AutoResetEvent WriteEvent = new AutoResetEvent(false);

    //下载器
    private List<WWWDownloader> m_downloading_list = new List<WWWDownloader>();         //下载器池子
    private WWWDownloader2 m_downloader2 = new WWWDownloader2();
    /// <summary>
    /// Paths handed to the manual-thread downloaders, mapped to their task ids. An entry is added
    /// when a request starts and removed when its result is dequeued in Update. Update waits for
    /// this map to empty before reporting background completion.
    /// </summary>
    private Dictionary<string, int> m_downloading_list2 = new Dictionary<string, int>();
    
    public int ResDownloadTimeoutSecond = 120;

    //数据库
    private IntPtr m_info_db = IntPtr.Zero;

    //本地res状态
    private Dictionary<string, PathInfo> m_local_res_map;                //新资源本地版本
    private JsonData remote_res_list;
    public string[] remainFileList = null;
    /// <summary>
    /// Completion callback for a background scan. It is set only after the scan has queued all of
    /// its files, so Update fires it once, when every queue has drained.
    /// </summary>
    private DownloadAllComplete m_download_back_callback = null;
    private Coroutine m_silenceCoroutine = null;
    /// <summary>
    /// Total size of the files the latest background diff found out of date. m_back_downloaded_size
    /// grows by the size of each background file that succeeds.
    /// </summary>
    private float m_back_todownload_size = 0;
    private float m_back_downloaded_size = 0;

    private bool _bDownloadFile = false;

    public static Dictionary<string, string> UrlCacheDict = new Dictionary<string, string>();
    public static Dictionary<string, LocalResourceStatus> ResourceStatusCacheDict = new Dictionary<string, LocalResourceStatus>();

    enum DownloadProvider
    {
        Download_ThreadPool,
        Download_TheadManual
    }
    private DownloadProvider downloadProvider;
    private WWWDownloader2 m_back_downloader2;
    public bool BPHPResReadOutSide = false;
    /// <summary>
    /// When set, the read and path methods below skip the local resource status and always use the
    /// readable path.
    /// </summary>
    public bool BResReadOutSide = false;
    public bool BOpenDatabaseWithSyncOff = true;
    public bool BCheckMd5 = true;

    public delegate void ResNotFoundDelegate();

    #endregion

    #region 初始化相关

    public ResService()
    {
        // Raises the .NET per-host limit on concurrent HTTP connections, so several download
        // threads to one server are not held to the small default.
        ServicePointManager.DefaultConnectionLimit = 50;
    }

    public void Reset()
    {
        // Unless the audit pre-check returns true, reopens the info database, deleting old
        // database files first when the reinstall marker exists. In every case the packaged JSON
        // map is rebuilt afterwards, and the database map is rebuilt only when a handle is open.
        if (AuditManager.Instance.PreCheckAppleAuduit() == false)
        {
            CloseAllDB();
            CheckRemoveOldDBFile();
            // 打开DB
            if (!SQLTools.OpenOrCreateDB(out m_info_db, "pack/rawpack/update_res.data"))
            {
                QLog.LogError("open info db error");
            }
            else
            {
                if(BOpenDatabaseWithSyncOff && m_info_db != IntPtr.Zero)
                {
                    QLog.Log("[key-path]:Open Info DataBase With Sync Off");
                    SQLTools.SetDBSyncModeOff(m_info_db);
                }
            }
        }

        InitLocalVersionJson();
        InitLocalVersionDB(m_info_db);
    }

    public void CloseAllDB()
    {
        // A zero handle means the database is already closed. Zeroing it after CloseDB makes
        // repeated calls do nothing.
        if (IntPtr.Zero == m_info_db)
        {
            return;
        }

        SQLTools.CloseDB(m_info_db);
        m_info_db = IntPtr.Zero;
    }

    private void CheckRemoveOldDBFile()
    {
        string reinstalldbpath = CommonProxy.GetWritablePath("platform/reinstalldb.txt");
        // The marker requests a one-time wipe of the update database. It is deleted first so the
        // wipe runs only once. The -shm and -wal companion files of SQLite's write-ahead log are
        // removed along with the main file, so no old journal is left beside a new database.
        if (File.Exists(reinstalldbpath))
        {
           File.Delete(reinstalldbpath);

            string dbPath = CommonProxy.GetWritablePath("pack/rawpack/update_res.data");
            if (File.Exists(dbPath))
            {
                File.Delete(dbPath);
            }

            dbPath = CommonProxy.GetWritablePath("pack/rawpack/update_res.data-shm");
            if (File.Exists(dbPath))
            {
                File.Delete(dbPath);
            }

            dbPath = CommonProxy.GetWritablePath("pack/rawpack/update_res.data-wal");
            if (File.Exists(dbPath))
            {
                File.Delete(dbPath);
            }
        }
    }
    public void Start()
    {
        // Must run before Update does any download work, because _bDownloadFile is set only at the
        // end of this method.
        ClientInfo.ReadConfigNumber("EngineModule.max_download_thread", ref m_download_thread_num);

        QLog.Log("Use {0} thread to download file", m_download_thread_num);
        QLog.Log("AssetBundleConfig Offset {0} EncryptKey {1} ", AssetBundleConfig.Offset, AssetBundleConfig.EncryptSeed);
        int download_provider = 0;
        ClientInfo.ReadConfigNumber("download_provider", ref download_provider);
        // A config value of 0 selects the thread-pool downloaders and 1 selects the manually
        // threaded WWWDownloader2. Other methods branch on this setting throughout.
        downloadProvider = (DownloadProvider)download_provider;
        QLog.Log("[KeyPath]Download Provider: {0}", downloadProvider);

        if(downloadProvider == ResService.DownloadProvider.Download_ThreadPool)
        {
            // Thread-pool mode creates one WWWDownloader per configured thread.
            // UnHanlderResDownLoad later gives each idle one the front request of the normal
            // queue.
            for (int i = 0; i < m_download_thread_num; i++)
            {
                //创建下载器
                WWWDownloader downloader = new WWWDownloader();
                m_downloading_list.Add(downloader);
            }
        }
        else
        {
            m_downloader2.Start(m_download_thread_num);
        }

        _bDownloadFile = true;
    }

    public void SetNormalThreadNum(int threadNum)
    {
        // Only changes the in-flight limit that UnHanlderResDownLoad checks in manual-thread mode.
        // Downloaders that have already started keep their thread count.
        if (m_download_thread_num != threadNum)
        {
            m_download_thread_num = threadNum;
        }

        QLog.Log("ResService SetNormalThreadNum, threadNum:{0}", threadNum);
    }

    public void SetBackThreadNum(int threadNum, int downloadEveryFrameNum, int downloadCheckNumPerFrame)
    {
        // The back thread count is used when the background downloader is first created and in the
        // busy check of UnHanlderResDownLoad. Once that downloader has started, it keeps its
        // thread count.
        if (m_download_back_thread_num != threadNum)
        {
            m_download_back_thread_num = threadNum;
        }

        if (m_download_back_every_frame_num != downloadEveryFrameNum)
        {
            m_download_back_every_frame_num = downloadEveryFrameNum;
        }

        if (m_download_back_check_num_per_frame != downloadCheckNumPerFrame)
        {
            m_download_back_check_num_per_frame = downloadCheckNumPerFrame;
        }

        QLog.Log("ResService SetBackThreadNum, threadNum:{0} downloadEveryFrameNum:{1} downloadCheckNumPerFrame:{2}", threadNum, downloadEveryFrameNum, downloadCheckNumPerFrame);
    }

    public void SetBackDownloadDiffNumPerFrame(int Num)
    {
        if (m_download_back_diff_num_per_frame != Num)
        {
            m_download_back_diff_num_per_frame = Num;
        }

        QLog.Log("ResService SetBackDownloadDiffNumPerFrame, Num:{0}", Num);
    }





    /// <summary>
    /// 清理下载回调队列，丢弃writefile队列的文件
    /// </summary>
    public void StopDownloadOrWriteFile()
    {
        QLog.Log("[KeyPath]StopDownloadOrWriteFile");
        // Drops every pending request, every waiting callback and every finished but undelivered
        // result. A download already in progress that finishes later reaches Update without a
        // callback queue and is only logged.
        m_res_request_map.Clear();

        m_unhandle_res_request_list.Clear();
        m_unhandle_back_res_request_list.Clear();
        m_unhandle_back_res_key_list.Clear();
        //清空队列
        lock (m_finish_queue_locker)
        {
            m_finish_queue.Clear();
        }
    }

    public void StopDownloadThread()
    {
        QLog.Log("[KeyPath] stop download thread");
        // Only the manual-thread provider has thread flags to clear. Thread-pool downloaders are
        // left as they are.
        if(downloadProvider == DownloadProvider.Download_TheadManual)
        {
            m_downloader2.SetThreadStartFlag(false);
            if (m_back_downloader2 != null)
            {
                m_back_downloader2.SetThreadStartFlag(false);
            }
        }
    }

    public void StartDownLoadResBack(int DownloadingLevel, int level, Dictionary<string, int> ResPriorityDict, DownloadAllComplete allCallback)
    {
        QLog.Log("[KeyPath] ResService StartDownLoadResBack begin, DownloadingLevel:{0} level:{1} thread num:{2}", DownloadingLevel, level, m_download_back_thread_num);
        // An empty priority dictionary starts nothing and leaves any running scan alone.
        if (ResPriorityDict.Count == 0)
        {
            return;
        }

        // The background downloader is created once, on the first call, with the back thread count
        // in effect at that moment.
        if(m_back_downloader2 == null)
        {
            m_back_downloader2 = new WWWDownloader2();
            m_back_downloader2.SetName("back");
            m_back_downloader2.Start(m_download_back_thread_num);
        }        

        // Stopping the previous coroutine first keeps a single background scan running at a time.
        StopDownLoadResBack();
        m_silenceCoroutine = CommonProxy.StartCoroutineFunc(CheckDownloadResBack(DownloadingLevel, level, ResPriorityDict, allCallback));
    }

    public void StopDownLoadResBack()
    {
        if(m_silenceCoroutine != null)
        {
            CommonProxy.StopCoroutineFunc(m_silenceCoroutine);
            m_silenceCoroutine = null;
        }
    }

    public float GetBackToDownloadSize()
    {
        return m_back_todownload_size;
    }

    public float GetBackDownloadedSize()
    {
        return m_back_downloaded_size;
    }

    public void UpdateBackDownloadFlag(bool wifiFlag, bool mobileFlag)
    {
        // The flag is true if either allowed network is connected. For example, wifiFlag false and
        // mobileFlag true on a 4G link gives true, while the same flags on Wi-Fi only give false.
        m_back_download_flag = false;

        bool wifi_connect = Unity3DHelper.isWifiConnected();
        if (wifiFlag)
        {
            if (wifi_connect)
            {
                m_back_download_flag = true;
            }
        }

        bool mobile_connect = Unity3DHelper.is4GConnected() || Unity3DHelper.is3GConnected() || Unity3DHelper.is2GConnected();
        if (mobileFlag)
        {
            if (mobile_connect)
            {
                m_back_download_flag = true;
            }
        }

        QLog.Log("UpdateBackDownloadFlag back_download_flag:{0} wifi_flag:{1} wifi_connect:{2}, mobile_flag:{3} mobile_connect:{4}", m_back_download_flag, wifiFlag, wifi_connect, mobileFlag, mobile_connect);
    }

    IEnumerator CheckDownloadResBack(int DownloadingLevel, int newLevel, Dictionary<string, int> ResPriorityDict, DownloadAllComplete allCallback)
    {
        // Scans the remote list in slices of m_download_back_diff_num_per_frame entries per frame.
        // Files at or below newLevel whose md5 differs go into a heap. The heap is then drained
        // one file per batch at bottom priority, with a pause of several frames between batches.
        // The callback is armed only at the end, so it can fire only after every file has been
        // queued.
        m_download_back_callback = null;
        m_download_back_all_succ = true;
        yield return null;

        QLog.Log("[KeyPath] ResService CheckDownloadResBack begin, DownloadingLevel:{0} level:{1} time:{2}", DownloadingLevel, newLevel, Time.realtimeSinceStartup);

        //初始化
        if (remote_res_list == null)
        {
            Singleton<ResService>.Instance.ReloadRemoteVersionJson();
            QLog.Log("[KeyPath] ResService CheckDownloadResBack reload, time:{0}", Time.realtimeSinceStartup);
            yield return null;
        }

        QLog.Log("[KeyPath] ResService CheckDownloadResBack, remote_res_list count:{0} time:{1}", remote_res_list.Count, Time.realtimeSinceStartup);
        int downloadSize = 0;
        Navigation.BinaryHeap<PriorityInfo> downloadList = new Navigation.BinaryHeap<PriorityInfo>();
        downloadList.Capacity = 10240;  
        int check_num = 0;
        foreach (string path in remote_res_list.Keys)
        {
            // Yields once every m_download_back_diff_num_per_frame entries so a large remote list
            // does not stall a single frame.
            if (++check_num > m_download_back_diff_num_per_frame)
            {
                check_num = 0;
                yield return null;
            }

            int priority = Convert.ToInt32(remote_res_list[path]["proprity"].ToString());
            // The dictionary can only lower a file's level. Remote 5 with a dictionary value of 3
            // gives 3, while a dictionary value of 8 leaves 5.
            if (ResPriorityDict.ContainsKey(path) && priority > ResPriorityDict[path])
            {
                priority = ResPriorityDict[path];
            }
            if (priority > newLevel)
            {
                continue;
            }

            if (!CheckIsNeedUpdate(path))
            {
                continue;
            }

            PriorityInfo info = new PriorityInfo();
            info.path = path;
            info.priority = priority;
            info.size = Convert.ToInt32(remote_res_list[path]["size"].ToString());            
            downloadSize += info.size;
            downloadList.Add(ref info);
        }

        m_back_todownload_size = downloadSize;
        QLog.Log("[KeyPath] ResService CheckDownloadResBack diff, outResList count:{0} size:{1} time:{2}", downloadList.Count, downloadSize, Time.realtimeSinceStartup);

        PriorityInfo top = new PriorityInfo();
        int realDownloadNum = 0;
        int realDownloadSize = 0;
        while (downloadList.Count > 0 && downloadList.Front(ref top))
        {
            int checkNum = 0;
            // Pops heap entries until one with a non-empty path is queued, or until the check
            // limit or an empty heap ends the batch. At most one file is queued per batch.
            do
            {
                ++checkNum;
                downloadList.Remove();

                string path = top.path;
                if (!string.IsNullOrEmpty(path))
                {
                    AssetPRI priority = AssetPRI.DownloadPRI_Bottom;
                    CreateNewLoadQuest(path, priority, EachResDownload);
                    ++realDownloadNum;
                    realDownloadSize += top.size;
                    break;
                }
            } while (downloadList.Count > 0 && downloadList.Front(ref top) && checkNum <= m_download_back_check_num_per_frame);
            check_num = 0;
            // With m_download_back_every_frame_num at 6, the loop yields 5 times before the next
            // batch.
            while (++check_num < m_download_back_every_frame_num) { yield return null; }
        }

        if (allCallback != null)
        {
            // Update invokes this once the normal queue, the background queue and the in-flight
            // map are all empty, reporting success or failure from m_download_back_all_succ.
            m_download_back_callback = allCallback.Invoke;
        }

        QLog.Log("[KeyPath] ResService CheckDownloadResBack done, num:{0} size:{1} time:{2}", realDownloadNum, realDownloadSize, Time.realtimeSinceStartup);
    }

    private void EachResDownload(DownResInfo info)
    {
        // The first failure reports FAILED at once and clears the callback, so Update will not
        // report again for this scan. A failure before the callback is armed only clears
        // m_download_back_all_succ.
        if (info.Result != DownloadResult.SUCCESS)
        {
            QLog.Log("[KeyPath] EachResDownload res download error, path:{0} error:{1}", info.Path, info.Result);
            m_download_back_all_succ = false;
            if (m_download_back_callback != null)
            {
                m_download_back_callback.Invoke(DownloadResult.FAILED, null);
                m_download_back_callback = null;
            }
        }
        else
        {
            m_back_downloaded_size += info.Size;
        }
    }

    #endregion

    #region 下载相关

    public void Update()
    {
        if (_bDownloadFile)
        {
            // Background completion needs both queues and the manual in-flight map to be empty. In
            // thread-pool mode the in-flight map is never filled, so only the queues matter there.
            if (m_download_back_callback != null && m_downloading_list2.Count == 0 && m_unhandle_res_request_list.Count == 0 && m_unhandle_back_res_request_list.Count == 0)
            {
                m_download_back_callback.Invoke(m_download_back_all_succ ? DownloadResult.SUCCESS : DownloadResult.FAILED, null);
                m_download_back_callback = null;
                m_download_back_all_succ = true;
            }
            // Requests are dispatched before the downloaders are pumped and results are drained. A
            // request started here can therefore be reported in the same frame.
            UnHanlderResDownLoad();

            if(downloadProvider == DownloadProvider.Download_TheadManual)
            {
                m_downloader2.OnUpdate();

                if (m_back_downloader2 != null)
                {
                    m_back_downloader2.OnUpdate();
                }
            }

            //处理已完成下载
            while (m_finish_queue.Count != 0)
            {
                //取出已完成列表
                DownResInfo down_info = null;
                lock (m_finish_queue_locker)
                {
                    down_info = m_finish_queue.Dequeue();
                }

                // The path leaves the in-flight map before any retry, so UnHanlderResDownLoad can
                // start it again.
                m_downloading_list2.Remove(down_info.Path);
                // A failed result is sent back with a fresh key to the normal queue, even if it
                // came from the background queue. RetryTime goes 0→1→2→3, so a file gets at most
                // four attempts. Its callbacks stay queued and run only after a success or after
                // the last failure.
                if (DownloadResult.SUCCESS != down_info.Result && down_info.RetryTime < 3) //下载失败则继续下载
                {
                    down_info.RetryTime++;
                    ulong tmp = CombineLoadPriority(down_info.priority);
                    m_unhandle_res_request_list.Add(tmp, down_info);
                    QLog.Log("[key-path] Retry_Download_Resource: {0}", down_info.Path);
                    continue;
                }

                //下载回调队列
                string file = Util.NormalizePath(down_info.Path);
                // Every caller waiting on the path gets the same DownResInfo, and then the key is
                // removed. A later request for the path therefore starts a new download.
                if (m_res_request_map.ContainsKey(file))
                {
                    Queue<DownloadManager.DownloadFileCompleteCallback> callback_queue = m_res_request_map[file];
                    while (callback_queue.Count != 0)
                    {
                        DownloadManager.DownloadFileCompleteCallback callback = callback_queue.Dequeue();
                        if (callback != null)
                        {
                            callback(down_info);
                        }
                    }
                    m_res_request_map.Remove(file);
                }
                else
                {
                    QLog.Log("[key-path] ResService callback error, not in callback queue  {0}", file);
                }
            }
        }
    }

    public void CreateNewLoadQuest(string path, AssetPRI priority, DownloadManager.DownloadFileCompleteCallback callback)
    {
        // Normalizing first makes the queue, map and md5 lookups agree on one form of the path.
        // The remote md5 and version are copied into the request when it is made.
        path = Util.NormalizePath(path);
        DownResInfo down_info = new DownResInfo();
        down_info.Path = path;
        down_info.md5 = GetRemoteResMd5(path);
        down_info.priority = (int)priority;
        down_info.Result = DownloadResult.UNHANDLE;
        down_info.version = GetRemoteResVersion(path);
        down_info.OutputPath = Util.GetWritablePath(path);
        down_info.Callback = callback;
        CreateNewLoadQuest(down_info);
    }

    public int GetUnHandleResRequestNum()
    {
        return m_unhandle_res_request_list.Count;
    }

    public int GetDownloaderQueueNum()
    {
        int num = 0;
        if(downloadProvider == DownloadProvider.Download_TheadManual)
        {
            num = m_downloader2.GetRequestQueueCount();
        }
        return num;
    }

    public void CreateNewLoadQuest(DownResInfo data)
    {
        //加入下载请求队列
        //加入path队列,调整队列里path的优先级
        string file = Util.NormalizePath(data.Path);
        data.Path = file;
        //加入回调队列

        if (m_res_request_map.ContainsKey(file))
        {
            // A waiting background request is moved to the normal queue when the new priority is
            // below BACK_DOWNLOAD_PRIORITY. It is then replaced by the new request object under a
            // fresh key.
            if(m_unhandle_back_res_key_list.ContainsKey(data.Path))
            {
                ulong timestamp =  m_unhandle_back_res_key_list[data.Path];
                if (data.priority < BACK_DOWNLOAD_PRIORITY)
                {
                    m_unhandle_back_res_request_list.Remove(timestamp);
                    m_unhandle_back_res_key_list.Remove(data.Path);

                    timestamp = CombineLoadPriority(data.priority);
                    m_unhandle_res_request_list.Add(timestamp, data);
                }
            }
            else
            {
                // A linear search for the same path in the normal queue. If the path is not found,
                // it is already downloading, and only the callback is added.
                IDictionaryEnumerator ie = m_unhandle_res_request_list.GetEnumerator();
                while (ie.MoveNext())
                {
                    if (((DownResInfo)ie.Value).Path == file)
                    {
                        ulong oldKey = (ulong)ie.Key;
                        // The key keeps the priority in the bits above the low 24. For example,
                        // key (4<<24)|9 gives 4, and a new priority 2 request replaces it.
                        int oldPriority = (int)(oldKey >> 24);
                        if (oldPriority > data.priority)
                        {
                            // The loop breaks right after changing the dictionary, because the
                            // enumerator cannot be advanced after the collection has been
                            // modified.
                            m_unhandle_res_request_list.Remove(oldKey);

                            ulong timestamp_1 = CombineLoadPriority(data.priority);
                            m_unhandle_res_request_list.Add(timestamp_1, data);
                            QLog.Log("m_unhandle_res_request_list {0} {1} {2}", data.Path, oldKey, timestamp_1);
                            break;
                        }
                    }
                }
            }

            // The callback joins the shared queue whether or not the request was reprioritized.
            // Update runs it along with the callbacks already waiting.
            m_res_request_map[file].Enqueue(data.Callback);
            return;
        }
        else
        {
            // New paths with a priority value below 7 go to the normal queue. Others go to the
            // background queue and are also indexed by path so they can be promoted later.
            ulong timestamp = CombineLoadPriority(data.priority);
            if (data.priority < BACK_DOWNLOAD_PRIORITY)
            {
                m_unhandle_res_request_list.Add(timestamp, data);
            }
            else
            {
                m_unhandle_back_res_request_list.Add(timestamp, data);
                m_unhandle_back_res_key_list.Add(data.Path, timestamp);
            }
            m_res_request_map.Add(file, new Queue<DownloadManager.DownloadFileCompleteCallback>());
            m_res_request_map[file].Enqueue(data.Callback);
        }
    }

    public int GetDownloadingSize()
    {
        int size = 0;
        // Adds the bytes received so far by every active download. In thread-pool mode it asks
        // each busy downloader. In manual-thread mode it looks up each in-flight task id.
        if(downloadProvider == DownloadProvider.Download_ThreadPool)
        {
            for (int i = 0; i < m_downloading_list.Count; i++)
            {
                if (m_downloading_list[i].isDownloading)
                {
                    size += m_downloading_list[i].bytesDownloaded;
                }
            }
        }
        else
        {
            using (var enu = m_downloading_list2.GetEnumerator())
            {
                while (enu.MoveNext())
                {
                    size += (int)m_downloader2.GetByteDownloaded(enu.Current.Value);
                }
            }
        }

        return size;
    }

    public void AddToFinishQueue(DownResInfo down_info)
    {
        // Guarded by the same lock as the dequeue in Update, so results can be added while Update
        // drains the queue.
        lock (m_finish_queue_locker)
        {
            m_finish_queue.Enqueue(down_info);
        }
    }

    //下载队列不为空且线程池未满则处理下载请求
    private void UnHanlderResDownLoad()
    {
        // Nothing to dispatch when both queues are empty.
        if (m_unhandle_res_request_list.Count == 0 && m_unhandle_back_res_request_list.Count == 0)
        {
            return;
        }

        if(downloadProvider == DownloadProvider.Download_ThreadPool)
        {
            // Thread-pool mode serves only the normal queue. Background requests wait until the
            // manual provider is used.
            if (m_unhandle_res_request_list.Count == 0)
            {
                return;
            }

            // Each idle downloader takes the current front of the normal queue until the queue
            // runs out.
            for (int i = 0; i < m_downloading_list.Count; i++)
            {
                if (!m_downloading_list[i].isDownloading)
                {
                    ulong key = m_unhandle_res_request_list.Keys.First();
                    DownResInfo info = m_unhandle_res_request_list[key];
                    QLog.Log("CreateWWWDownloader {0}", info.Path);
                    m_downloading_list[i].CreateWWWDownloader(info);
                    m_unhandle_res_request_list.Remove(key);
                    if (m_unhandle_res_request_list.Count == 0)
                        break;
                }
            }
        }
        else
        {
            // Manual-thread mode starts at most one request per call, and only while fewer
            // requests are in flight than m_download_thread_num.
            if(m_downloading_list2.Count < m_download_thread_num)
            {
                DownResInfo info = null;
                int taskID = 0;
                bool bNormalDownloading = m_downloader2.GetDownloadingNum() > 0;
                // Counts the background downloader as busy until it exists. The background queue
                // is therefore held until StartDownLoadResBack has created that downloader.
                bool bBackDownloading = true;
                if(m_back_downloader2 != null)
                {
                    bBackDownloading = m_back_downloader2.GetDownloadingNum() >= m_download_back_thread_num;
                }
                // The normal queue always wins. A background request starts only when the network
                // flag allows it, the background downloader has a free thread and the normal
                // downloader has nothing running.
                if (m_unhandle_res_request_list.Count > 0)
                {
                    ulong key = m_unhandle_res_request_list.Keys.First();
                    info = m_unhandle_res_request_list[key];

                    taskID = m_downloader2.StartRequestGetEx(info);

                    m_unhandle_res_request_list.Remove(key);
                }
                else if (m_unhandle_back_res_request_list.Count > 0 && m_back_download_flag && !bBackDownloading && !bNormalDownloading)
                {
                    ulong key = m_unhandle_back_res_request_list.Keys.First();
                    info = m_unhandle_back_res_request_list[key];

                    taskID = m_back_downloader2.StartRequestGetEx(info);
                    

                    m_unhandle_back_res_request_list.Remove(key);
                    m_unhandle_back_res_key_list.Remove(info.Path);
                }
                // Records the task id under the path so GetDownloadingSize can query its progress
                // and Update can clear it when the result arrives.
                if (info != null && !m_downloading_list2.ContainsKey(info.Path))
                {
                    m_downloading_list2.Add(info.Path, taskID);
                }
            }
        }
    }

    public void HttpDownloadComplete(DownResInfo down_info)
    {
        AddToFinishQueue(down_info);
    }

    #endregion

    #region 本地资源状态管理

    //本地资源状态(优先读取persistent,再steeamingasset)

    private void InitLocalVersionJson()
    {
        // Builds m_local_res_map from the encrypted local_res.json packed in streaming assets.
        // Each path gets its packaged version and md5. A path missing from this map reads as
        // version 0 with an empty md5.
        JsonData local_res_list;

        //本地包的压缩过的md5版本文件信息
        var bytes = FileHelperEx.Instance.ReadAllBytesInStreamingAsset("pack/rawpack/local_res.json");
        local_res_list = JsonMapper.ToObject(AssetBundleConfig.DecryptData(ref bytes));


        QLog.Log("[KeyPath]ResService InitLocalVersionJson begin");

        List<string> keys = new List<string>(local_res_list.Keys);

        m_local_res_map = new Dictionary<string, PathInfo>();
        for (int i = 0; i < keys.Count; i++)
        {
            string path = keys[i];
            int version = Convert.ToInt32(local_res_list[path]["version"].ToString());
            string md5 = local_res_list[path]["md5"].ToString();
            m_local_res_map.Add(path, new PathInfo(version, 0, md5));            
        }

        QLog.Log(string.Format("[KeyPath]ResService InitLocalVersionJson end, items: {0}", keys.Count));

    }

    private PathInfo GetLocalJsonInfo(string path)
    { 
        return GetPathInfo(m_local_res_map, path);
    }

    public void ReloadRemoteVersionJson()
    {
        // Both file names are built from the OS type, so each platform keeps its own remote list.
        string temFileName = "version/remote/" + ClientInfo.GetOsType() + "_remote_file.json";
        string zipFileName = "version/remote/" + ClientInfo.GetOsType() + "_remote_file.zip";
        string zipWritePath = Util.GetWritablePath(zipFileName);

        // A downloaded zip is unpacked to the JSON file and then deleted. If unpacking fails, the
        // method returns and remote_res_list keeps its previous value.
        if (File.Exists(zipWritePath))
        {
            var ret = Singleton<ZipLoader>.Instance.Unzip(zipWritePath, temFileName);
            if (ret != ZipLoader.UnzipResult.Success)
            {
                QLog.LogError("{0} UnCompress Failed !!\n", zipFileName);
                return;
            }
            else
            {
                QLog.Log("{0} UnCompress Success !!\n", zipFileName);
                File.Delete(zipWritePath);
            }
        }

        // The unpacked copy in the writable directory is plain JSON. The streaming-asset fallback
        // is encrypted and must be decrypted before it is parsed.
        if (File.Exists(Util.GetWritablePath(temFileName)))
        {
            JsonReader reader = new JsonReader(new StreamReader(Util.GetReadablePath(temFileName)));
            remote_res_list = JsonMapper.ToObject(reader);
        }
        else
        {
            var bytes = FileHelperEx.Instance.ReadAllBytesInStreamingAsset(temFileName);
            //解密并解析
            var contextStr = AssetBundleConfig.DecryptData(ref bytes);
            remote_res_list = JsonMapper.ToObject(contextStr);
        }
    }

    public void ReloadRemainFileJson()
    {
        // Reads the list of remaining files for this OS as a JSON array of strings.
        JsonReader reader = new JsonReader(new StreamReader(Util.GetReadablePath("version/remote/" + ClientInfo.GetOsType() + "_remain_file.json", true)));
        remainFileList = JsonMapper.ToObject<string[]>(reader);
    }

    public void CheckRemainFileComplete()
    {
        xClientProxy.StartCoroutineFunc(CheckRemainFileCompleteCor());
    }

    public IEnumerator CheckRemainFileCompleteCor()
    {
        // Checks one file per frame. Any file whose md5 still differs from the remote list keeps
        // the remaining-download flags unchanged.
        bool downloadComplete = true;
        for (int i = 0; i < remainFileList.Length; i++)
        {            
            if (CheckIsNeedUpdate(remainFileList[i]))
            {
                QLog.Log("[KeyPath]CheckRemainFileCompleteCor file not download:  {0}", remainFileList[i]);
                downloadComplete = false;
            }
            yield return null;
        }

        // When every remaining file is current, resource downloading is switched off and the local
        // level is set to 9999.
        if (downloadComplete)
        {
            QLog.Log("[KeyPath]Close remain file download");
            ClientInfo.bPlayResDownload = false;
            ClientInfo.bSceneResDownload = false;
            ClientInfo.ResLocalLevel = 9999;
        }

        QLog.Log("[KeyPath]Check remain file download complete");
    }

    //resList.json

    public void GetDiffLevelFileList(int localVersion, int remoteVersion, ref Dictionary<string, DataInfo> output_filelist)
    {
        // Nothing is collected unless the remote version is higher.
        if (localVersion >= remoteVersion)
        {
            return;
        }

        //初始化
        if (remote_res_list == null)
        {
            Singleton<ResService>.Instance.ReloadRemoteVersionJson();
        }

        foreach (string path in remote_res_list.Keys)
        {
            int priority = Convert.ToInt32(remote_res_list[path]["proprity"].ToString());
            // Keeps files whose level lies in (localVersion, remoteVersion]. With local 2 and
            // remote 5, levels 3, 4 and 5 are kept. An existing entry for the same path is
            // overwritten.
            if (priority <= localVersion || priority > remoteVersion)
            {
                continue;
            }

            {
                DataInfo info = new DataInfo();
                info.priority = priority;
                info.md5 = remote_res_list[path]["md5"].ToString();
                info.version = Convert.ToInt32(remote_res_list[path]["version"].ToString());
                info.size = Convert.ToInt32(remote_res_list[path]["size"].ToString());
                output_filelist[path] = info;
            }
        }
    }

    //获得文件的本地版本
    public int GetLocalResVersion(string path)
    {
        var db_version = GetLocalDBResVersion(path);
        var json_version = GetLocalJsonResVersion(path);

        // The newer of the two versions wins, and a path absent from both maps gives 0.
        return db_version > json_version ? db_version : json_version;
    }

    public int GetLocalDBResVersion(string path)
    {
        PathInfo info = GetLocalDbInfo(path);
        if (info != null)
        {
            return info.version;
        }
        return 0;
    }

    public int GetUnCompressVersion(string path)
    {
        return GetUnCompressVersion(m_info_db, path);
    }

    public bool UpdateCompressVersion(string path, int version)
    {
        return UpdateCompressVersion(m_info_db, path, version);
    }

    int GetLocalJsonResVersion(string path)
    {
        PathInfo info = GetLocalJsonInfo(path);
        if (info != null)
        {
            return info.version;
        }
        return 0;
    }

    public List<string> GetLocalFileList()
    {
        var local_hash = m_local_res_map.Keys;
        return new List<string>(local_hash);
    }

    string GetLocalResMd5(string path)
    {
        // The md5 is taken from the same source the file would be read from, so CheckIsNeedUpdate
        // compares the remote md5 with the copy actually in use.
        if (GetLocalResourceStatus(path) == LocalResourceStatus.READ_PERSISTENTDATA)
        {
            return GetLocalDBResMd5(path);
        }
        else
        {
            return GetLocalJsonResMd5(path);
        }
    }

    private string GetLocalDBResMd5(string path)
    {
        PathInfo info = GetLocalDbInfo(path);
        if (info != null)
        {
            return info.md5;
        }
        return string.Empty;
    }

    string GetLocalJsonResMd5(string path)
    {
        PathInfo info = GetLocalJsonInfo(path);
        if (info != null)
        {
            return info.md5;
        }
        return string.Empty;
    }

    Dictionary<string, PathInfo> m_local_db_info_map;                //新资源本地版本

    private bool InitLocalVersionDB(IntPtr db)
    {
        // The database map is only rebuilt when a handle is open. Otherwise the previous map, or
        // null, stays in place, and GetPathInfo treats null as empty.
        if (IntPtr.Zero == db)
        {
            QLog.Log("[KeyPath]ResService InitLocalVersionDB failed, db is null");
            return false;
        }
        string strSql = "select path, md5, version from update_file_info";

        DataTable table = SQLTools.ExecuteQuery(db, strSql);
        if (table == null || table.Rows == null)
        {
            QLog.Log("[KeyPath]ResService InitLocalVersionDB failed, db is null");
            return false;
        }

        QLog.Log("[KeyPath]ResService InitLocalVersionDB begin");

        m_local_db_info_map = new Dictionary<string, PathInfo>();
        for (int i = 0; i < table.Rows.Count; i++)
        {
            DataRow row = table[i];

            string path = (string)row["path"];
            int version = (int)row["version"];
            string md5 = (string)row["md5"];

            // Each row becomes a PathInfo for the persistent copy of that path. The map is
            // replaced as a whole on each call.
            m_local_db_info_map.Add(path, new PathInfo(version, 0, md5));
        }

        QLog.Log(string.Format("[KeyPath]ResService InitLocalVersionDB done, rows: {0}", table.Rows.Count));
        return true;
    }

    private void AddUpdateFileInfo(string path, int version, string md5)
    {
        // An existing entry is updated in place. Otherwise a new one is added, keeping the map in
        // step with the row just written.
        PathInfo info = GetLocalDbInfo(path);
        if (info != null)
        {
            info.version = version;
            info.md5 = md5;
        }
        else
        {
            m_local_db_info_map.Add(path, new PathInfo(version, 0, md5));
        }
    }

    private PathInfo GetLocalDbInfo(string path)
    {
        return GetPathInfo(m_local_db_info_map, path);
    }
    private PathInfo GetPathInfo(Dictionary<string, PathInfo> map, string path)
    {
        PathInfo info;
        // A null map or a missing path both give null. Callers turn that into version 0 or an
        // empty md5.
        if (map == null || !map.TryGetValue(path, out info))
        {
            return null;
        }
        return info;
    }

    private static string EscapeSqlValue(string value)
    {
        // Doubles single quotes so a value can sit inside a quoted SQL literal. For example, a'b
        // becomes a''b.
        return value == null ? null : value.Replace("'", "''");
    }

    private int GetUnCompressVersion(IntPtr db, string file)
    {
        if (IntPtr.Zero == db)
        {
            return 0;
        }

        // No row, or a closed database, gives 0.
        string strSql = string.Format("select version from uncompress_info where path = '{0}'", EscapeSqlValue(file));

        DataTable table = SQLTools.ExecuteQuery(db, strSql);
        if (table != null && (table.Rows != null && table.Rows.Count != 0))
        {
            return (int)table[0]["version"];
        }

        return 0;
    }

    private bool UpdateCompressVersion(IntPtr db, string file, int version)
    {
        if (IntPtr.Zero == db)
        {
            return false;
        }

        // The replace statement inserts the path or overwrites its existing row.
        string strSql = string.Format("replace into uncompress_info(path, version) values('{0}', {1})", EscapeSqlValue(file), version);
        SQLTools.ExecuteQuery(m_info_db, strSql);
        return true;
    }

    // remote
    public int GetRemoteResVersion(string path)
    {
        try
        {
            // Returns -1 when no remote list is loaded and 0 when the path or its field is missing
            // or cannot be parsed.
            if (remote_res_list == null)
            {
                return -1;
            }
            int priority = Convert.ToInt32(remote_res_list[path]["version"].ToString());
            return priority;

        }
        catch (System.Exception)
        {
            return 0;
        }
    }

    //return remote res md5
    public string GetRemoteResMd5(string path)
    {
        try
        {
            if (remote_res_list == null)
            {
                // Both a missing list and a missing path give an empty string. CheckIsNeedUpdate
                // treats that as nothing to download.
                return "";
            }
            return remote_res_list[path]["md5"].ToString();
        }
        catch (System.Exception)
        {
            return "";
        }
    }
    //return remote res size
    public int GetRemoteResSize(string path)
    {
        try
        {
            if (remote_res_list == null)
            {
                return 0;
            }
            return Convert.ToInt32(remote_res_list[path]["size"].ToString());
        }
        catch (System.Exception)
        {
            return 0;
        }
    }

    //更新本地资源版本
    public void UpdateRes(string path, int version, string md5)
    {
        // Without a database, neither the row nor the in-memory map is changed. UpdateRes does not
        // clear ResourceStatusCacheDict, so ClearResourceStatusCache must be called for a cached
        // path to see the new version.
        if (IntPtr.Zero == m_info_db)
        {
            return;
        }
        UpdateResDB(path, version, md5);
        AddUpdateFileInfo(path, version, md5);
    }

    private void UpdateResDB(string path, int version, string md5)
    {
        string strSql = string.Format("replace into update_file_info(path, version, md5) values('{0}', {1}, '{2}')", EscapeSqlValue(path), version, EscapeSqlValue(md5));

        SQLTools.ExecuteQuery(m_info_db, strSql);
    }

    //获得包内配置和已下载配置
    public int GetLocalVersion()
    {
        int local_version = GetClientInfo("local_version");
        // Only a stored 0 falls back to version.txt in streaming assets. With the database closed,
        // GetClientInfo returns -1, and that value is returned as is.
        if (0 == local_version)
        {
            local_version = Convert.ToInt32(FileHelperEx.Instance.ReadAllTextInStreamingAsset("version/version.txt"));
        }
        return local_version;
    }

    public void SetLocalVersion(int version)
    {
        SetClientInfo("local_version", version);
    }

    public int GetOriginVersion()
    {
        return GetClientInfo("origin_version");
    }

    public void SetOriginVersion(int version)
    {
        SetClientInfo("origin_version", version);
    }

    public int GetOriginLevel()
    {
        return GetClientInfo("origin_level");
    }

    public void SetOriginLevel(int level)
    {
        SetClientInfo("origin_level", level);
    }

    public void SetRemoteVersion(int version)
    {
        SetClientInfo("remote_version", version);
    }

    public void SetTempVersion(int version)
    {
        SetClientInfo("tmp_version", version);
    }

    public int GetTempVersion()
    {
        return GetClientInfo("tmp_version");
    }

    public int GetRemoteLevel()
    {
        return GetClientInfo("remote_level");
    }

    public void SetRemoteLevel(int level)
    {
        SetClientInfo("remote_level", level);
    }

    public int GetLocalLevel()
    {
        return GetClientInfo("local_level");
    }

    public void SetLocalLevel(int level)
    {
        SetClientInfo("local_level", level);
    }

    public bool CheckFirstEnterGame()
    {
        // Returns true while no row exists or the stored value is 0. SetFirstEnterGameFlag(true)
        // stores 0 and SetFirstEnterGameFlag(false) stores 1. A closed database gives -1, which
        // reads as false.
        int v = GetClientInfo("first_game");
        if (v == 0)
        {
            return true;
        }
        return false;
    }

    public void SetFirstEnterGameFlag(bool flag)
    {
        int value = 0;
        if (!flag)
        {
            value = 1;
        }
        SetClientInfo("first_game", value);
    }

    public bool HasWebLogInitLoading()
    {
        int v = GetClientInfo("weblog_init_loading");
        if(v == 1)
        {
            return true;
        }
        return false;
    }

    public void SetHasWebLogInitLoading(bool flag)
    {
        int value;
        value = flag ? 1 : 0;

        SetClientInfo("weblog_init_loading", value);
    }

    public bool HasExportStreamingAsset()
    {
        // The stored value must equal the current build's PackTime. A flag written by a build with
        // a different PackTime reads as false.
        int result = GetClientInfo("export_file");
        return result == AssetBundleConfig.PackTime;        
    }

    public int CheckExportFlag()
    {
        return GetClientInfo("export_file");

    }
    
    public void MarkExportFlag()
    {
        SetClientInfo("export_file", AssetBundleConfig.PackTime);
    }

    private int GetClientInfo(string key)
    {
        if (IntPtr.Zero == m_info_db)
        {
            QLog.Log(string.Format("[KeyPath] GetClientInfo Fail info_db is NULL"));
            return -1;
        }
        string strSql = string.Format("select info_value from client_info where info_type = '{0}'", EscapeSqlValue(key));
        DataTable table = SQLTools.ExecuteQuery(m_info_db, strSql);
        // A missing row reads as 0, which differs from the -1 returned when the database is
        // closed.
        int info_value = 0;
        if (table != null && (table.Rows != null && table.Rows.Count != 0))
        {
            info_value = (int)table[0]["info_value"];
        }
        return info_value;
    }

    private void SetClientInfo(string key, int value)
    {
        if (IntPtr.Zero == m_info_db)
        {
            QLog.Log(string.Format("[KeyPath] SetClientInfo Fail info_db is NULL"));
            return;
        }
        QLog.Log(string.Format("[KeyPath] set {0} with {1}", key, value));
        // client_info holds one integer per info_type, and replace overwrites an earlier value.
        string strSql = string.Format("replace into client_info(info_type, info_value) values('{0}', {1})", EscapeSqlValue(key), value);
        SQLTools.ExecuteQuery(m_info_db, strSql);

    }

    #endregion

    #region 文件检查

    private ulong CombineLoadPriority(int priority)
    {
        // The priority goes above bit 24 and the counter fills the low bits. Priority 2 with
        // counter 5 gives 33554437. This makes the sorted queues order by priority first and
        // arrival second. Decoding with >>24 expects the counter to stay below 16777216.
        long p = ((long)priority << 24);
        return (ulong)p | (++m_res_request_handle_count);
    }

    public bool CheckIsNeedUpdate(string file)
    {
        string path = Util.NormalizePath(file);
        string remoteMd5 = GetRemoteResMd5(path);
        // A path with no remote md5 never needs an update.
        if (string.IsNullOrEmpty(remoteMd5))
        {
            return false;
        }

        return CheckIsNeedUpdate(file, remoteMd5);
    }

    public bool CheckIsNeedUpdate(string file, string md5)
    {
        if (string.IsNullOrEmpty(md5))
        {
            QLog.Log("[KeyPath]CheckIsNeedUpdate md5 not exist   {0} ", file);
            return false;
        }

        string path = Util.NormalizePath(file);
        string reslocaldmd5 = GetLocalResMd5(path);

        // The comparison ignores case. A missing local file has an empty md5, so any remote md5
        // marks it for download.
        if (!md5.Equals(reslocaldmd5, StringComparison.OrdinalIgnoreCase))
            return true;

        return false;
    }

    public int BatchEnsureFileList(string[] filelist, ref List<string> output_filelist)
    {
        int needDownloadFileSize = 0;

        // Returns the total remote size of the files that need an update and appends their
        // normalized paths to output_filelist.
        for (int i = 0; i < filelist.Length; ++i)
        {
            string filePath = Util.NormalizePath(filelist[i]);
            if (CheckIsNeedUpdate(filelist[i]))
            {
                output_filelist.Add(filePath);
                needDownloadFileSize += GetRemoteResSize(filePath);
            }
        }

        return needDownloadFileSize;
    }

    private void OnBatchEnsureFileDownloadComplete(DownResInfo info)
    {

        QLog.Log(string.Format("OnBatchEnsureFileDownloadComplete file: {0}", info.Path));
        // One path can belong to several batches, so every batch that lists it is updated. OnError
        // runs once for each failed file. Because Update retries before calling back, a failure
        // reaching this point is final.
        foreach (var batchInfo in BatchEnsureInfoList)
        {
            if (batchInfo.FileDownloadStatus.Keys.Contains(info.Path))
            {
                batchInfo.FileDownloadStatus[info.Path] = info.Result;
                if (info.Result != DownloadResult.SUCCESS && batchInfo.OnError != null)
                {
                    batchInfo.OnError.Call(info.Path, info.Result);
                }
            }
        }


        // Walks backwards so RemoveAt does not shift the entries still to be checked. Lua
        // functions are disposed and cleared after use.
        for (int i = BatchEnsureInfoList.Count - 1; i >= 0; i--)
        {

            if (BatchEnsureInfoList[i].IsComplete())
            {
                if (BatchEnsureInfoList[i].OnComplete != null)
                {
                    BatchEnsureInfoList[i].OnComplete.Call();
                    BatchEnsureInfoList[i].OnComplete.Dispose();
                    BatchEnsureInfoList[i].OnComplete = null;
                }

                if (BatchEnsureInfoList[i].OnError != null)
                {
                    BatchEnsureInfoList[i].OnError.Dispose();
                    BatchEnsureInfoList[i].OnError = null;
                }

                BatchEnsureInfoList[i].FileDownloadStatus.Clear();
                BatchEnsureInfoList[i].FileDownloadStatus = null;
                BatchEnsureInfoList.RemoveAt(i);
            }

        }

    }

    private class BatchEnsureInfo
    {
        public Dictionary<string, DownloadResult> FileDownloadStatus;
        public LuaFunction OnError;
        public LuaFunction OnComplete;

        public BatchEnsureInfo(List<string> toDownloadFiles, LuaFunction onError, LuaFunction onComplete)
        {
            FileDownloadStatus = new Dictionary<string, DownloadResult>();
            foreach (var file in toDownloadFiles)
            {
                // Starts every listed file as UNHANDLE. A duplicate path in the list is stored
                // once.
                if (!FileDownloadStatus.ContainsKey(file))
                    FileDownloadStatus[file] = DownloadResult.UNHANDLE;
            }
            this.OnError = onError;
            this.OnComplete = onComplete;
        }
        public bool IsComplete()
        {
            // Complete when no file is still UNHANDLE, whether it failed or succeeded. An empty
            // batch counts as complete.
            return FileDownloadStatus.All(status => status.Value != DownloadResult.UNHANDLE);
        }
    }

    public void BatchEnsureFileList(string[] fileList, AssetPRI priority, LuaFunction onDownloadStart, LuaFunction onDownloadError, LuaFunction onDownloadComplete)
    {
        List<string> inputFileList = new List<string>();
        foreach (var file in fileList)
        {
            // Paths are mapped to asset paths, normalized and de-duplicated, so each file is
            // checked and queued once.
            string relativeFilePath = Util.NormalizePath(Util.GetAssetPath(file));
            if (!inputFileList.Contains(relativeFilePath))
                inputFileList.Add(relativeFilePath);
        }
        var toDownloadFiles = new List<string>();
        int toDownloadSize = BatchEnsureFileList(inputFileList.ToArray(), ref toDownloadFiles);
        if (toDownloadFiles.Count == 0)
        {
            QLog.Log("BatchEnsureFileList call onDownloadComplete toDownLoadFiles.Count == 0");
            // When nothing is out of date, completion runs at once with the whole input list and
            // an empty array, and onDownloadStart is not called.
            onDownloadComplete.Call(inputFileList.ToArray(), new List<string>().ToArray());
            return;
        }
        onDownloadStart.Call(toDownloadSize, toDownloadFiles.ToArray());
        // The batch is registered before any request is queued, so an early result finds its
        // batch.
        BatchEnsureInfo info = new BatchEnsureInfo(toDownloadFiles, onDownloadError, onDownloadComplete);
        BatchEnsureInfoList.Add(info);
        foreach (var file in toDownloadFiles)
        {
            QLog.Log(string.Format("BatchEnsureFileList CreateNewLoadQuest file: {0}", file));
            Singleton<ResService>.Instance.CreateNewLoadQuest(file, priority, OnBatchEnsureFileDownloadComplete);
        }
    }

    #endregion

    #region 读取文件

    public LocalResourceStatus GetLocalResourceStatus(string path)
    {
        // The cache is keyed by the path exactly as passed in. A not-found result is never cached,
        // so it is checked again on each call.
        if (ResourceStatusCacheDict.ContainsKey(path))
            return ResourceStatusCacheDict[path];

        string normalizePath = Util.NormalizePath(path);
        int db_version = GetLocalDBResVersion(normalizePath);
        int json_version = GetLocalJsonResVersion(normalizePath);

        // Version 0 in both maps means neither the package nor the update database knows the path.
        if (json_version == 0 && db_version == 0)
        {
            return LocalResourceStatus.RESOURCE_NOT_FOUND;
        }
        else if (db_version >= json_version)
        {
            // A tie goes to persistent data. Database 3 with JSON 3 reads persistent data, while
            // database 0 with JSON 5 reads streaming assets.
            ResourceStatusCacheDict.Add(path, LocalResourceStatus.READ_PERSISTENTDATA);
            return LocalResourceStatus.READ_PERSISTENTDATA;
        }
        else
        {
            ResourceStatusCacheDict.Add(path, LocalResourceStatus.READ_STREAMINGASSETS);
            return LocalResourceStatus.READ_STREAMINGASSETS;
        }
    }

    public ResLoadInfo GetResLoadInfo(string path)
    {
        // The status is looked up with the normalized path, so its cache entry is keyed that way
        // too.
        path = CommonProxy.NormalizePath(path);
        LocalResourceStatus status = GetLocalResourceStatus(path);
        return new ResLoadInfo(path, status);
    }

    public class ResLoadInfo
    {
        private string m_name;
        private LocalResourceStatus m_status;
        private string m_path_for_read;
        private string m_path_for_loadfromfile;
        private byte[] m_data;
        private ResLoadInfo() { }
        public ResLoadInfo(string res_name, LocalResourceStatus status)
        {
            m_name = res_name;
            m_status = status;
        }
        public override string ToString()
        {
            return string.Format("\nres_name:{0},\nres_status:{1}", m_name, m_status);
        }
        public bool Exist()
        {
            return !(LocalResourceStatus.RESOURCE_NOT_FOUND == m_status);
        }
        public bool IsStreamingAssets()
        {
            return m_status == LocalResourceStatus.READ_STREAMINGASSETS;
        }
        /// <summary>
        /// True for any existing status other than READ_PERSISTENTDATA.
        /// </summary>
        public bool CanLoadWithPath()
        {
            return Exist() && !(LocalResourceStatus.READ_PERSISTENTDATA == m_status);
        }
        public string GetPathForRead()
        {

            if (!Exist())
            {
                QLog.LogError("ResLoadInfo.GetPathForRead  error  res not exist!\tres[{0}]", m_name);
                return null;
            }
            // The path is resolved once and then reused for this ResLoadInfo.
            if (string.IsNullOrEmpty(m_path_for_read))
            {
                m_path_for_read = Singleton<ResService>.GetInstance().GetFilePathWithVersion(m_name, m_status);
            }
            return m_path_for_read;
        }
        public string GetPathForLoadfromfile()
        {
            // Returns the same path as GetPathForRead.
            m_path_for_loadfromfile = GetPathForRead();
            return m_path_for_loadfromfile;
        }
        public byte[] GetData()
        {
            if (!Exist())
            {
                QLog.LogError("ResLoadInfo.GetData  error  res not exist!\tres[{0}]", m_name);
                return null;
            }
            // The bytes are read once and kept. Later calls return the same array.
            if (m_data == null)
            {
                m_data = Singleton<ResService>.GetInstance().ReadFileWithVersion(m_name, m_status);
            }
            return m_data;
        }
    }

    public byte[] ReadFileWithVersion(string path, LocalResourceStatus status)
    {
        // BResReadOutSide overrides the status and always reads with ReadAllBytes.
        if(BResReadOutSide)
        {
           return FileHelperEx.Instance.ReadAllBytes(path);
        }
        // Persistent data is read from the writable location. Any other status reads from inside
        // streaming assets.
        if (status == LocalResourceStatus.READ_PERSISTENTDATA)
        {
            return FileHelperEx.Instance.ReadAllBytes(path);
        }
        else
        {
            return FileHelperEx.Instance.ReadAllBytesInStreamingAsset(path);
        }
    }

    public byte[] ReadFileWithVersion(string path)
    {
        if (BResReadOutSide)
        {
            return FileHelperEx.Instance.ReadAllBytes(path);
        }
        LocalResourceStatus status = GetLocalResourceStatus(path);
        return ReadFileWithVersion(path, status);
    }

    public string GetFilePathWithVersion(string path, LocalResourceStatus status)
    {
        if (BResReadOutSide)
        {
            return Util.GetReadablePath(path);
        }
        // Maps the status to the writable path for persistent data and to the read-only path
        // otherwise, in the same way as ReadFileWithVersion.
        if (status == LocalResourceStatus.READ_PERSISTENTDATA)
        {
            return Util.GetWritablePath(path);
        }
        else
        {
            return Util.GetReadOnlyPath(path);
        }
    }

    public string GetFilePathWithVersion(string path)
    {
        if (BResReadOutSide)
        {
            return Util.GetReadablePath(path);
        }
        LocalResourceStatus status = GetLocalResourceStatus(path);

        return GetFilePathWithVersion(path, status);
    }

    public void ClearResourceStatusCache()
    {
        // Clearing the cache makes the next status query compare the database and JSON versions
        // again.
        if (ResourceStatusCacheDict != null)
        {
            ResourceStatusCacheDict.Clear();
        }
    }

    #endregion

    //总清理
    ~ResService()
    {
        // The finalizer closes the database if it is still open.
        Stop();
    }

    public void Stop()
    {
        // Stop closes the info database. A zero handle is logged and ignored, so Stop can run
        // after CloseAllDB or after OnDestroy.
        if (IntPtr.Zero == m_info_db)
        {
            QLog.Log(string.Format("[KeyPath] CloseDB Fail info_db is NULL"));
            return;
        }

        SQLTools.CloseDB(m_info_db);
        m_info_db = IntPtr.Zero;
    }

    public void StopWriteDB()
    {
    }

    public void OnDestroy()
    {
        // Pending requests and callbacks are dropped before the manual downloaders are destroyed,
        // and the database is closed last.
        StopDownloadOrWriteFile();

        if(downloadProvider == DownloadProvider.Download_TheadManual)
        {
            m_downloader2.OnDestroy();
            if (m_back_downloader2 != null)
            {
                m_back_downloader2.OnDestroy();
            }
        }

        Stop();
    }
}
