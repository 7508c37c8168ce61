/*
 * Queues batches of files for download and passes them to ResService one per frame, in priority
 * order, under two throttles. It also tracks progress and speed for the loading screen.
 * AddBatchDownload merges new entries into a pending list and an unfinished list and registers a
 * completion callback, and Update issues the requests. EachFileDownloadComplete runs for each
 * issued request; it counts successes and fires every registered callback on the first failure or
 * once all files are in. A background writer thread keeps a JSON file of still-unfinished files,
 * fed through a locked hand-off of a full snapshot plus batches of succeeded paths, and deletes
 * that file when it stops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LitJson;
using UnityEngine;

/// <summary>
/// Singleton whose per-batch state is cleared by Reset. Reset runs when a batch starts with nothing
/// in progress, and again after the final callback of a batch.
/// </summary>
public class DownloadManager : Singleton<DownloadManager>
{
    /// <summary>
    /// Receives the batch's final result. One is stored per AddBatchDownload call, and DoCallBack
    /// invokes each of them.
    /// </summary>
    public delegate void DownloadAllComplete (DownloadResult isSuccess);
    public delegate void DownloadFileCompleteCallback (DownResInfo path);
    public delegate void DownloadNecessaryComplete ();
    //下载队列并发数，每秒最大发出的请求数
    int _resServiceMaxReqNumPerSecond = 5;
    
    /// <summary>
    /// Set by AddBatchDownload and cleared by Reset. While it is set, a new batch merges into the
    /// current one instead of resetting it.
    /// </summary>
    bool _isDownloading;
    /// <summary>
    /// Speed sampling in Update runs only while this is true. OnQuitFileDownloadState clears it,
    /// and Reset does not restore it.
    /// </summary>
    bool _isInFileDownloadStage = true;
    /// <summary>
    /// While set, Update stops issuing requests but still samples speed.
    /// </summary>
    bool _isPaused;

    //用于控制下载队列的并发数
    private int _resServiceMaxUnHandleResNum;

    /// <summary>
    /// Requests issued in the current one-second window; Update zeroes it when the window rolls
    /// over.
    /// </summary>
    private int _resServiceReqNumThisSecond;

    //记录最近一小段时间每秒的下载速度
    private readonly float[] _historySpeedPerSec = new float[MaxHistorySize];

    //记录当前这一秒的秒数
    private float _resServiceThisSecond;

    /// <summary>
    /// Total batch size in the same scaled units as ShowDownSize, recomputed from the whole pending
    /// list on each AddBatchDownload.
    /// </summary>
    private float _totalDownSize;

    /// <summary>
    /// Mean of the last MaxHistorySize one-second samples, in size per millisecond.
    /// </summary>
    private float _currentDownSpeed;
    /// <summary>
    /// Completed size divided by the milliseconds since Reset.
    /// </summary>
    private float _globalDownSpeed;
    private float _lastCalcTime;       //上次计算下载速度的时间，以毫秒为单位
    private float _lastCalcDownSize;   //上次计算下载速度时下载的总大小

    /// <summary>
    /// Both this field and _actualDownSize grow by each successful file's size. This one feeds
    /// ShowDownSize; the other feeds the speed figures.
    /// </summary>
    private int _currentDownSize;
    private int _actualDownSize;
    /// <summary>
    /// Game time in milliseconds taken at Reset, which starts the global speed average.
    /// </summary>
    float _calBeginTime;               //计算下载速度时的起始时间

    /// <summary>
    /// Length of the speed history, so the current speed averages about five samples.
    /// </summary>
    private const int MaxHistorySize = 5;

    //准备下载的文件队列
    private DiffFileList _downloadList = new DiffFileList();
    /// <summary>
    /// Paths of _downloadList, sorted ascending by priority. Update issues from index 0, so lower
    /// priority values go first. An entry can outlive its _downloadList entry, and is then skipped.
    /// </summary>
    private List<PriorityInfo> _downloadListByPriority = new List<PriorityInfo>();
    /// <summary>
    /// Count of distinct files added since the last Reset; the batch completes when
    /// _actualDownloadCount reaches it.
    /// </summary>
    private int _needDownloadCount;
    private int _actualDownloadCount;

    //当前未下载完的文件队列
    DiffFileList _unfinishList = new DiffFileList();
    /// <summary>
    /// Location of the unfinished-files JSON, set when the writer thread starts.
    /// </summary>
    string _tmpDownloadPath;

    /// <summary>
    /// Latest full snapshot waiting for the writer thread. It is guarded by _tmpDownloadSyncLocker
    /// and set back to null once taken.
    /// </summary>
    DiffFileList _tmpDownloadAllList;

    //下载完成的文件信息
    List<string> _downloadSuccList = new List<string>();
    /// <summary>
    /// Started lazily by SyncTmpDownload and dropped when the unfinished list empties.
    /// </summary>
    Thread _tmpDownloadWriteThread;
    /// <summary>
    /// Loop condition of the writer thread; it is volatile so a clear from another thread is seen
    /// on the next check.
    /// </summary>
    volatile bool _tmpDownloadWriteThreadStartFlag;
    /// <summary>
    /// Succeeded paths waiting for the writer, guarded by the locker. The writer swaps in a fresh
    /// list when it takes them.
    /// </summary>
    List<string> _tmpDownloadSuccList = new List<string>();
    readonly object _tmpDownloadSyncLocker = new object();

    /// <summary>
    /// Number of successes between incremental writes. Reset reads it from the Lua config with a
    /// floor of 3, unless SetSaveTmpDownloadPerReqNum has set an override.
    /// </summary>
    int _downloadStoreCount;
    int _downloadStoreCountDynamic;
    /// <summary>
    /// Static, so it wakes whichever writer thread is waiting. SyncTmpDownload sets it after each
    /// hand-off.
    /// </summary>
    private static readonly AutoResetEvent _tmpDownloadWriteEvent = new AutoResetEvent(false);
    List<DownloadAllComplete> _downloadAllCallback = new List<DownloadAllComplete>();

    public float TotalDownSize
    {
        get
        {
            return _totalDownSize;
        }
        set
        {
            _totalDownSize = value;
        }
    }

    /// <summary>
    /// Scales _currentDownSize down by 2^20. The shift drops the low 13 bits and the division by
    /// 128 finishes the scaling, so the value moves in steps of 1/128. For example, 3,145,728
    /// &gt;&gt; 13 = 384, and 384 / 128 = 3.0.
    /// </summary>
    public float ShowDownSize
    {
        get
        {
            return (_currentDownSize >> 13) / 128f;
        }
    }

    /// <summary>
    /// Weights the whole-batch average at 80% and the recent five-sample average at 20%. For
    /// example, a global 400 and a current 200 give 320 + 40 = 360.
    /// </summary>
    public float ShowDownSpeed
    {
        get
        {
            return 0.8f * _globalDownSpeed + 0.2f * _currentDownSpeed;
        }
    }

    /// <summary>
    /// Clears the per-batch counters, lists and callbacks and restarts the global speed clock.
    /// </summary>
    public void Reset()
    {
        _totalDownSize              = 0;
        _currentDownSpeed           = 0;
        _globalDownSpeed            = 0;
        _needDownloadCount          = 0;
        _actualDownloadCount        = 0;

        _currentDownSize            = 0;
        _actualDownSize             = 0;
        _calBeginTime               = Time.time * 1000;

        _isDownloading              = false;
        _downloadAllCallback.Clear();

        if (_downloadList != null)
        {
            _downloadList.list.Clear();
            _downloadList.size = 0;
        }
        if (_downloadListByPriority != null)
        {
            _downloadListByPriority.Clear();
        }
        if (_unfinishList != null)
        {
            _unfinishList.list.Clear();
            _unfinishList.size = 0;
        }

        // A config value of 3 or less becomes 3, and a positive override from
        // SetSaveTmpDownloadPerReqNum wins over both.
        _downloadStoreCount = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("ConfigTable")["EngineModule.download_store_count"]);

        if (_downloadStoreCount <= 3)
        {
            _downloadStoreCount = 3;
        }
        if (_downloadStoreCountDynamic > 0)
        {
            _downloadStoreCount = _downloadStoreCountDynamic;
        }
    }

    /// <summary>
    /// A limit of 0 or less turns off the outstanding-request throttle in Update.
    /// </summary>
    public void SetMaxUnHandleResNum(int num)
    {
        _resServiceMaxUnHandleResNum = num;
        QLog.Log("DownloadManager SetMaxUnHandleResNum to {0}", num);
    }

    /// <summary>
    /// A value of 0 or less turns off the per-second throttle in Update.
    /// </summary>
    public void SetMaxReqNumPerSecond(int num)
    {
        _resServiceMaxReqNumPerSecond = num;
        QLog.Log("DownloadManager SetMaxReqNumPerSecond to {0}", num);
    }

    /// <summary>
    /// Takes effect at once and survives later Reset calls, because Reset prefers the stored
    /// override when it is positive.
    /// </summary>
    public void SetSaveTmpDownloadPerReqNum(int num)
    {
        _downloadStoreCount = num;
        _downloadStoreCountDynamic = num;
        QLog.Log("DownloadManager SetSaveTmpDownloadPerReqNum to {0}", num);
    }

    /// <summary>
    /// Only stops Update from issuing new requests; requests already handed to ResService are not
    /// touched here.
    /// </summary>
    public void Pause()
    {
        _isPaused = true;
        QLog.Log("DownloadManager Pause, {0} files waiting for download, res service unhandle request num {1}, downloader queue num {2}", _downloadList.list.Count, Singleton<ResService>.Instance.GetUnHandleResRequestNum(), Singleton<ResService>.Instance.GetDownloaderQueueNum());
    }

    public void Resume()
    {
        _isPaused = false;
        QLog.Log("DownloadManager Resume, {0} files waiting for download, res service unhandle request num {1}, downloader queue num {2}", _downloadList.list.Count, Singleton<ResService>.Instance.GetUnHandleResRequestNum(), Singleton<ResService>.Instance.GetDownloaderQueueNum());

    }

    public void OnQuitFileDownloadState()
    {
        _isInFileDownloadStage = false;
        QLog.Log("DownloadManager OnQuitFileDownloadState");
    }

    /// <summary>
    /// Issues at most one request per call, then samples download speed once per second of game
    /// time.
    /// </summary>
    public void Update()
    {
        if (!_isPaused && _downloadListByPriority.Count > 0)
        {
            bool isWait = false;
            // Waits while ResService's unhandled requests plus its downloader queue reach the
            // limit. For example, with a limit of 10, 6 unhandled plus 4 queued blocks a new
            // request.
            if (_resServiceMaxUnHandleResNum > 0)
            {
                if (Singleton<ResService>.Instance.GetUnHandleResRequestNum() + Singleton<ResService>.Instance.GetDownloaderQueueNum() >= _resServiceMaxUnHandleResNum)
                {
                    isWait = true;
                }
            }
            
            if (_resServiceMaxReqNumPerSecond > 0)
            {
                // Starts a new window in real time once more than a second has passed since the
                // last one began. It then blocks when that window's quota is used up.
                if (Time.realtimeSinceStartup > _resServiceThisSecond + 1)
                {
                    _resServiceThisSecond = Time.realtimeSinceStartup;
                    _resServiceReqNumThisSecond = 0;
                }
                if (_resServiceReqNumThisSecond >= _resServiceMaxReqNumPerSecond)
                {
                    isWait = true;
                }
            }

            if (isWait == false)
            {
                string n = _downloadListByPriority[0].path;
                // The path is no longer in _downloadList, so the stale entry is dropped and
                // nothing is issued this frame.
                if (!_downloadList.list.ContainsKey(n))
                {
                    _downloadListByPriority.RemoveAt(0);
                    return;
                }

                DownResInfo resInfo = new DownResInfo();
                resInfo.Path = n;
                resInfo.md5 = _downloadList.list[resInfo.Path].md5.ToString();
                resInfo.priority = int.Parse(_downloadList.list[resInfo.Path].priority.ToString());
                resInfo.version = int.Parse(_downloadList.list[resInfo.Path].version.ToString());
                resInfo.OutputPath = Util.GetWritablePath(resInfo.Path);
                resInfo.FileType = _downloadList.file_type;
                resInfo.Callback = EachFileDownloadComplete;

                // Priorities of 7 and above are sent to ResService as 6.
                if (resInfo.priority >= 7)
                {
                    resInfo.priority = 6;
                }

                // Removed from both lists before the request is made, so the next frame moves on
                // to the following entry.
                _downloadList.list.Remove(n);
                _downloadListByPriority.RemoveAt(0);

                // EachFileDownloadComplete treats any result other than SUCCESS as a failure.
                resInfo.Result = DownloadResult.UNHANDLE;
                Singleton<ResService>.Instance.CreateNewLoadQuest(resInfo);
                _resServiceReqNumThisSecond++;
            }
        }

        if (_isInFileDownloadStage && _isDownloading)
        {
            // Sampling interval in milliseconds. Times here come from Time.time, so a time scale
            // of 0 also stops sampling.
            int interval = 1 * 1000;

            float currentTime = Time.time * 1000;

            //计算下载速度
            if (currentTime >= _lastCalcTime + interval)
            {
                //有效时间(以毫秒为单位)
                float deltaTime = currentTime - _lastCalcTime;

                //当前过段时间下载的总大小
                float currentDownSize = _actualDownSize + Singleton<ResService>.Instance.GetDownloadingSize();
                // The size counts completed files plus what ResService reports as still
                // downloading. If it has not grown, the sample is 0 and only the clock advances.
                float deltaSize = 0;

                if (currentDownSize > _lastCalcDownSize)
                {
                    deltaSize = currentDownSize - _lastCalcDownSize;
                    _lastCalcTime = currentTime;
                    _lastCalcDownSize = currentDownSize;
                }
                else
                {
                    deltaSize = 0;
                    _lastCalcTime = currentTime;
                }

                if (deltaTime != 0)
                {
                    // Shifts the samples left, drops the oldest and appends the newest, then
                    // averages all five. For example, samples of 100, 200, 300, 400 and 500 give a
                    // current speed of 300.
                    for (int i = 1; i < MaxHistorySize; i++)
                    {
                        _historySpeedPerSec[i - 1] = _historySpeedPerSec[i];
                    }
                    _historySpeedPerSec[MaxHistorySize - 1] = deltaSize / deltaTime;

                    float historySpeed = 0;
                    for (int i = 0; i < MaxHistorySize; i++)
                    {
                        historySpeed += _historySpeedPerSec[i];
                    }

                    _currentDownSpeed = historySpeed / MaxHistorySize;
                }

                // Uses only completed file sizes, so data still downloading does not count toward
                // the global figure.
                if (currentTime - _calBeginTime != 0)
                {
                    _globalDownSpeed = _actualDownSize / (currentTime - _calBeginTime);
                }

            }
        }
    }

    /// <summary>
    /// Merges a new batch into the current one, or starts fresh when nothing is downloading. Only
    /// paths not already pending are counted, and the priority list is rebuilt from everything
    /// pending. The fileType applies to every request issued afterwards, including entries from
    /// earlier batches. If no file has been added since the last Reset, all callbacks get SUCCESS
    /// at once. Otherwise the entries also join _unfinishList, and a full snapshot goes to the
    /// writer thread.
    /// </summary>
    public void AddBatchDownload(DiffFileList downloadList, DownloadAllComplete allCallback, FileType fileType = FileType.NormalFile)
    {
        if (_isDownloading == false)
        {
            Reset();
        }

        _downloadList.file_type = fileType;
        _needDownloadCount += MergeDiffList(_downloadList, downloadList);

        _downloadAllCallback.Add(allCallback);

        _downloadListByPriority.Clear();
        foreach (KeyValuePair<string, DataInfo> current in _downloadList.list)
        {
            PriorityInfo priorityInfo = new PriorityInfo();
            priorityInfo.path = current.Key;
            priorityInfo.priority = current.Value.priority;

            _downloadListByPriority.Add(priorityInfo);
        }

        // Ascending sort by priority. List.Sort is not stable, so entries with equal priorities
        // have no fixed order.
        _downloadListByPriority.Sort((l, r) =>
        {
            return l.priority.CompareTo(r.priority);
        });

        // Same 2^20 scaling as ShowDownSize, applied to the size of everything pending.
        _totalDownSize = (_downloadList.size >> 13) / 128f;
        _isDownloading = true;

        QLog.Log("AddBatchDownload1: need to download size:{0}M count:{1}", _totalDownSize, _needDownloadCount);



        if (_needDownloadCount == 0)
        {
            _isDownloading = false;
            DoCallBack(DownloadResult.SUCCESS);
            return;
        }

        // Paths already in _unfinishList are ignored, so this count can differ from the one added
        // to _needDownloadCount.
        int unfinishMergeCount = MergeDiffList(_unfinishList, downloadList);
        float unfinishSize = (_unfinishList.size >> 13) / 128f;
        QLog.Log("AddBatchDownload1: unfinished download size:{0}M merge_count:{1} total_count:{2}", unfinishSize, unfinishMergeCount, _unfinishList.list.Count);

        SyncTmpDownload(SyncAllTmpDownload);
    }

    /// <summary>
    /// Runs for every issued request. A success updates the counters, removes the path from the
    /// unfinished list and queues it for the writer. The first failure reports its result to all
    /// callbacks and resets, which drops the rest of the batch.
    /// </summary>
    void EachFileDownloadComplete(DownResInfo dataInfo)
    {
        if (dataInfo.Result == DownloadResult.SUCCESS)
        {
            _currentDownSize += dataInfo.Size;
            _actualDownSize += dataInfo.Size;
            _actualDownloadCount++;

            _unfinishList.size -= dataInfo.Size;
            _unfinishList.list.Remove(dataInfo.Path);

            _downloadSuccList.Add(dataInfo.Path);

            // With nothing unfinished, SyncTmpDownload stops the writer, which deletes the JSON
            // file as it exits. Otherwise every _downloadStoreCount-th success pushes the
            // collected paths; with a value of 3, that happens at the 3rd, 6th and 9th file.
            if (_unfinishList.list.Count == 0)
            {
                SyncTmpDownload(SyncAllTmpDownload);
            }
            else if (_actualDownloadCount % _downloadStoreCount == 0)
            {
                SyncTmpDownload(SyncSuccTmpDownload);
            }

            // Callbacks run before Reset, so they still see this batch's totals.
            if (_needDownloadCount == _actualDownloadCount)
            {
                DoCallBack(DownloadResult.SUCCESS);
                Reset();
            }
        }
        else
        {
            QLog.Log("EachFileDownloadComplete: {0} {1} Fail", dataInfo.Path, dataInfo.Result);
            DoCallBack(dataInfo.Result);
            Reset();
        }
    }

    /// <summary>
    /// Runs the writer thread loop. Under the lock it takes any new snapshot and any queued success
    /// paths, swapping in an empty list so the main thread can keep adding. The last snapshot stays
    /// in allList across iterations. Later success paths are removed from it along with their
    /// sizes, the whole list is rewritten as JSON, and ResService's temp version is set. With
    /// nothing new, or no snapshot yet, it waits up to 200 ms. It deletes the file when the flag
    /// clears.
    /// </summary>
    private void TmpDownloadWriter(object status)
    {
        var id = (int)status;
        QLog.Log("TmpDownloadWriter Thread {0} Start",id);
        DiffFileList allList = null;
        while (_tmpDownloadWriteThreadStartFlag)
        {
            bool hasData = false;
            List<string> succList = null;
            lock (_tmpDownloadSyncLocker)
            {
                if (_tmpDownloadAllList != null)
                {
                    allList = _tmpDownloadAllList;
                    _tmpDownloadAllList = null;
                    hasData = true;
                }
                if (_tmpDownloadSuccList.Count > 0)
                {
                    succList = _tmpDownloadSuccList;
                    _tmpDownloadSuccList = new List<string>();
                    hasData = true;
                }
            }
            if (!hasData || allList == null)
            {
                _tmpDownloadWriteEvent.WaitOne(200);
            }
            else
            {
                if (succList != null)
                {
                    foreach (var path in succList)
                    {
                        if (allList.list.ContainsKey(path))
                        {
                            allList.size -= allList.list[path].size;
                            allList.list.Remove(path);
                        }
                    }
                }
                // The shared string buffer is emptied and reused for each write.
                CommonConst.TmpDownloadStringBuffer.Length = 0;
                var jsonWriter = new JsonWriter(CommonConst.TmpDownloadStringBuffer);
                JsonMapper.ToJson(allList, jsonWriter);
                FileHelperEx.Instance.WriteTmpDownloadJson(_tmpDownloadPath, CommonConst.TmpDownloadStringBuffer.ToString());

                Singleton<ResService>.Instance.SetTempVersion(ClientInfo.remoteResVersion);

            }

        }

        if (File.Exists(_tmpDownloadPath))
        {
            File.Delete(_tmpDownloadPath);
            QLog.Log("TmpDownloadWriter delete tmp_download");
        }

        QLog.Log("TmpDownloadWriter thread {0} stop", id);
    }

    /// <summary>
    /// Pending success paths are dropped, because _unfinishList, which the snapshot is built from,
    /// had them removed when they succeeded.
    /// </summary>
    void SyncAllTmpDownload()
    {
        var diffFileList = new DiffFileList(_unfinishList);
        lock (_tmpDownloadSyncLocker)
        {
            _tmpDownloadAllList = diffFileList;
            _tmpDownloadSuccList.Clear();
        }
        _downloadSuccList.Clear();
    }

    /// <summary>
    /// Clearing the local list afterwards means each path is sent to the writer once.
    /// </summary>
    void SyncSuccTmpDownload()
    {
        lock (_tmpDownloadSyncLocker)
        {
            _tmpDownloadSuccList.AddRange(_downloadSuccList);
        }
        _downloadSuccList.Clear();
    }

    private delegate void SyncTmpDownloadFunc();

    /// <summary>
    /// With files unfinished, it starts the writer on first use, runs the hand-off and wakes the
    /// writer. With none, it clears the loop flag and joins for at most 10 ms. The thread may still
    /// be in its 200 ms wait, and it finishes and deletes the file on its own.
    /// </summary>
    void SyncTmpDownload(SyncTmpDownloadFunc func)
    {
        if (_unfinishList.list.Count > 0)
        {
            if (_tmpDownloadWriteThread == null)
            {
                _tmpDownloadWriteThreadStartFlag = true;
                _tmpDownloadPath = Util.GetWritablePath("pack/rawpack/tmp_download.json");
                _tmpDownloadWriteThread = new Thread(TmpDownloadWriter, ClientInfo.threadStackSize);
                _tmpDownloadWriteThread.Start(0);

            }

            func();
            _tmpDownloadWriteEvent.Set();
        }
        else
        {
            _tmpDownloadWriteThreadStartFlag = false;
            if (_tmpDownloadWriteThread != null)
            {
                _tmpDownloadWriteThread.Join(10);
                _tmpDownloadWriteThread = null;
                QLog.Log("SyncTmpDownload thread stop, time:{0}", Time.realtimeSinceStartup);
            }
        }
    }

    /// <summary>
    /// Calls every callback registered since the last Reset, in registration order, with the same
    /// result.
    /// </summary>
    void DoCallBack(DownloadResult result)
    {
        for (int i = 0; i < _downloadAllCallback.Count; i++)
        {
            _downloadAllCallback[i](result);
        }
    }

    /// <summary>
    /// Adds each entry of difflist2 whose path is missing from difflist1, along with its size, and
    /// returns how many were added. Entries already present keep their old data. For example,
    /// difflist1 {a} and difflist2 {a, b} add only b and return 1.
    /// </summary>
    int MergeDiffList(DiffFileList difflist1, DiffFileList difflist2)
    {
        int count = 0;
        foreach (var kvp in difflist2.list)
        {
            var path = kvp.Key;
            var dataInfo = kvp.Value;
            if (!difflist1.list.ContainsKey(path))
            {
                count++;
                difflist1.size += dataInfo.size;
                difflist1.list.Add(path, dataInfo);
            }
        }
        return count;
    }
}
