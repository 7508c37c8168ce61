/*
 * Extracts downloaded zip archives into the writable resource directory. UnzipFile queues a
 * request and wakes a single background thread, which handles requests in order. Each entry is
 * path-checked, skipped if ResService reports it current, optionally MD5-verified, written, and
 * recorded with ResService. Finished requests go to a second locked queue, and Update on the
 * caller's thread passes each result to its callback. Progress counters and the stop flag are
 * plain fields shared by both threads; a synchronous Unzip overload extracts a single archive
 * without ResService.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Debug = QLog;

public class ZipLoader : Singleton<ZipLoader>
{
    private class UnzipRequest
    {
        public int Id;
        public string[] FileList;
        public Action<UnzipResult> UnzipCallbackList;
        public UnzipResult Result;
    }

    public enum UnzipResult
    {
        Waiting,
        Success,
        UnzipError,
        ResMd5Error,
        ResWriteError,
        UserCancel,
    }

    private readonly Queue<UnzipRequest> _unzipList = new Queue<UnzipRequest>();
    private readonly object _unzipLocker = new object();

    private readonly Queue<UnzipRequest> _unzipFinishList = new Queue<UnzipRequest>();
    private readonly object _unzipfinishLocker = new object();

    /// <summary>
    /// An AutoResetEvent stays signalled if Set runs before WaitOne, so a request queued right
    /// after the worker found the queue empty still wakes it.
    /// </summary>
    private static readonly AutoResetEvent UnzipEvent = new AutoResetEvent(false);

    private Thread _zipThread;

    private bool _threadStartFlag;

    private int _taskId;
    /// <summary>
    /// Sum of compressed sizes of the entries written for the request in progress; it is reset when
    /// each request starts.
    /// </summary>
    private int _currentUnzippedByte;

    private bool _stopUnzipFlag;

    /// <summary>
    /// Archive counts accumulated over every request; GetZipProgressStr reports them.
    /// </summary>
    private int _totalFileCount;
    private int _finishFileCount;

    private int GetTaskId()
    {
        // Post-increment, so the first id is 0.
        return _taskId++;
    }

    /// <summary>
    /// Accepts only non-empty, unrooted paths with no ".." segment, splitting on both slash kinds.
    /// For example, "res/a.bin" passes, while "a/../../b" and a rooted path fail.
    /// </summary>
    private static bool IsRelativeEntryPath(string file)
    {
        if (string.IsNullOrEmpty(file) || Path.IsPathRooted(file))
        {
            return false;
        }
        foreach (var part in file.Split('/', '\\'))
        {
            if (part == "..")
            {
                return false;
            }
        }
        return true;
    }

    public int UnzipFile(string[] fileList, Action<UnzipResult> callback)
    {
        _threadStartFlag = true;
        // The worker thread is created once and reused for every later request.
        if (_zipThread == null)
        {
            _zipThread = new Thread(HandleZipRequest, ClientInfo.threadStackSize);
            _zipThread.Start();
        }

        // A new request clears any earlier cancel.
        _stopUnzipFlag = false;

        var taskId = GetTaskId();

        var req = new UnzipRequest();
        req.Id = taskId;
        req.FileList = fileList;
        req.UnzipCallbackList = callback;
        req.Result = UnzipResult.Waiting;

        // Counts archives, not entries.
        _totalFileCount += fileList.Length;

        lock (_unzipLocker)
        {
            _unzipList.Enqueue(req);
        }

        UnzipEvent.Set();
        return taskId;
    }

    /// <summary>
    /// Worker loop. It takes one request under the lock and processes it outside, so UnzipFile can
    /// enqueue meanwhile; when the queue is empty it blocks on UnzipEvent.
    /// </summary>
    private void HandleZipRequest()
    {
        while (_threadStartFlag)
        {
            UnzipRequest request;
            lock (_unzipLocker)
            {
                request = _unzipList.Count > 0 ? _unzipList.Dequeue() : null;
            }
            if (request == null)
            {
                UnzipEvent.WaitOne();
            }
            else
            {
                Unzip(request);
            }
        }
    }

    /// <summary>
    /// Runs on the worker thread. Result starts as Success and is overwritten by the last failure
    /// seen. A path or MD5 failure skips only that entry; a write failure abandons the rest of that
    /// archive, while an exception or cancel stops all remaining archives.
    /// </summary>
    private void Unzip(UnzipRequest request)
    {
        Debug.Log("[keypath] ZipLoader unzip_begin");
        request.Result = UnzipResult.Success;
        _currentUnzippedByte = 0;
        // One 1 MiB copy buffer is reused for every write in the request.
        var buf = new byte[1024 * 1024];
        var len = request.FileList.Length;
        for (var i = 0; i < len; i++)
        {
            var zipFile = Util.GetWritablePath(request.FileList[i]);
            try
            {
                using (var zip = new ZipFile(zipFile))
                {
                    var enumerator = zip.GetEnumerator();
                    while (!_stopUnzipFlag && enumerator.MoveNext())
                    {
                        var zipEntry = (ZipEntry)enumerator.Current;
                        if (zipEntry.IsFile)
                        {
                            var file = Util.NormalizePath(zipEntry.Name);
                            if (!IsRelativeEntryPath(file))
                            {
                                Debug.Log("[keypath]\tZipLoader invalid_entry_path\tres[{0}]", file);
                                request.Result = UnzipResult.UnzipError;
                                continue;
                            }
                            if (!Singleton<ResService>.GetInstance().CheckIsNeedUpdate(file))
                            {
                                Debug.Log("[keypath] ZipLoader res_not_need_update\t[{0}]", file);
                                continue;
                            }
                            var zipStream = zip.GetInputStream(zipEntry);
                            // Hashing reads the stream to its end, so it is rewound or reopened
                            // below before writing.
                            var resMd5 = Util.MD5Stream(zipStream);
                            if (Singleton<ResService>.GetInstance().BCheckMd5)
                            {
                                var remoteMd5 = Singleton<ResService>.GetInstance().GetRemoteResMd5(file);
                                if (!resMd5.Equals(remoteMd5, StringComparison.OrdinalIgnoreCase))
                                {
                                    Debug.Log("[keypath] ZipLoader res_md5_error\tres[{0}]\tres_md5[{1}]\tremote_md5[{2}]", file,
                                        resMd5.ToLower(), remoteMd5.ToLower());
                                    request.Result = UnzipResult.ResMd5Error;
                                    continue;
                                }
                            }
                            if (zipStream.CanSeek)
                            {
                                zipStream.Seek(0, SeekOrigin.Begin);
                            }
                            else
                            {
                                zipStream = zip.GetInputStream(zipEntry);
                            }
                            // On success the local record receives the remote version and the hash
                            // just computed.
                            if (FileHelperEx.WriteFile(zipStream, Util.GetWritablePath(file), buf))
                            {
                                Singleton<ResService>.GetInstance()
                                    .UpdateRes(file, Singleton<ResService>.GetInstance().GetRemoteResVersion(file), resMd5);
                                _currentUnzippedByte += (int) zipEntry.CompressedSize;
                            }
                            else
                            {
                                Debug.Log("[keypath]\tZipLoader res_write_error\tres[{0}]", file);
                                request.Result = UnzipResult.ResWriteError;
                                // 写文件出错 -- 需要停止
                                break;
                            }
                        }
                    }
                    // Counted once per archive whose entries were walked, including after a write
                    // failure; an exception skips the increment.
                    _finishFileCount++;

                    if (_stopUnzipFlag)
                    {
                        Debug.Log("[keypath]\tZipLoader user_cancel");
                        request.Result = UnzipResult.UserCancel;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log("[keypath]\tZipLoader unzip_error\tzip_file[{0}]\terror[{1}]", zipFile, ex.Message);
                request.Result = UnzipResult.UnzipError;
                break;
            }
        }

        // Archives are deleted only when the whole request succeeded; after any failure they stay
        // on disk.
        if (request.Result == UnzipResult.Success)
        {
            for (int i = 0; i < len; i++)
            {
                var zipFile = Util.GetWritablePath(request.FileList[i]);
                if (File.Exists(zipFile))
                {
                    File.Delete(zipFile);
                    Debug.Log("[keypath] Delete zipFile {0}", zipFile);
                }
            }
        }

        Debug.Log("[keypath] ZipLoader unzip_finish\tresult[{0}]", request.Result);

        lock (_unzipfinishLocker)
        {
            _unzipFinishList.Enqueue(request);
        }
    }

    /// <summary>
    /// Extracts one archive from the path given, with no ResService check, MD5 test or counters,
    /// and returns on the first failure. A non-empty exPath replaces every file entry's target, so
    /// in a multi-entry archive all writes go to one path and the last entry remains. The path
    /// check applies only when exPath is empty.
    /// </summary>
    public UnzipResult Unzip(string zipFile, string exPath = "")
    {
        Debug.Log("[keypath] ZipLoader unzip_begin {0}", zipFile);
        var buf = new byte[1024 * 1024];
        try
        {
            using (var zip = new ZipFile(zipFile))
            {
                var enumerator = zip.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var zipEntry = (ZipEntry)enumerator.Current;
                    if (zipEntry.IsFile)
                    {
                        var file = Util.NormalizePath(zipEntry.Name);
                        if (exPath != "")
                        {
                            file = exPath;
                        }
                        else if (!IsRelativeEntryPath(file))
                        {
                            Debug.Log("[keypath]\tZipLoader invalid_entry_path\tres[{0}]", file);
                            return UnzipResult.UnzipError;
                        }
                        if (!FileHelperEx.WriteFile(zip.GetInputStream(zipEntry),
                                Util.GetWritablePath(file), buf))
                        {
                            Debug.Log("[keypath]\tZipLoader res_write_error\tres[{0}]", file);
                            return UnzipResult.ResWriteError;
                        }
                    }
                }
            }
            return UnzipResult.Success;
        }
        catch (Exception ex)
        {
            Debug.Log("[keypath]\tZipLoader unzip_error\tzip_file[{0}]\terror[{1}]", zipFile, ex.Message);
            return UnzipResult.UnzipError;
        }
    }

    public void Update()
    {
        // Only this method dequeues, so a nonzero count seen here still holds inside the lock; at
        // most one callback is delivered per call.
        if (_unzipFinishList.Count == 0)
        {
            return;
        }

        UnzipRequest request;
        lock (_unzipfinishLocker)
        {
            request = _unzipFinishList.Dequeue();
        }

        request.UnzipCallbackList.Invoke(request.Result);
    }

    public string GetZipProgressStr()
    {
        // Reuses a shared StringBuilder; two of five archives done gives "(2/5)".
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("({0}/{1})", _finishFileCount, _totalFileCount);
        return CommonConst.StringBuffer.ToString();
    }

    public int GetUnzipBytes(int id)
    {
        // The id is ignored; this reports bytes for the request in progress or the last one
        // processed.
        return _currentUnzippedByte;
    }

    public void StopZipFile(bool stopFlag)
    {
        // The worker checks this between entries and after each archive, and a set flag ends the
        // request as UserCancel.
        _stopUnzipFlag = stopFlag;
    }
}
