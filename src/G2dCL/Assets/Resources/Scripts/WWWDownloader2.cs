/*
 * Runs a pool of worker threads that take DownResInfoEx requests from RequestQueue, download each
 * with blocking HttpWebRequest calls, verify MD5, write the file and push the finished request
 * onto ResponseQueue. StartRequestGetEx enqueues work and signals DownloadEvent to wake a worker;
 * OnUpdate, called each frame, hands one finished request back to ResService. Both queues have
 * their own lock objects, and _threadStartFlag is the shared switch that keeps worker loops
 * running. Start must run before queued requests are processed, and Stop or OnDestroy end the
 * workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Text;
using System.IO;

public class WWWDownloader2
{
    private List<Thread> _threads;
    //此标志用于控制线程的开始结束
    private bool _threadStartFlag;
    /// <summary>
    /// Shared by all workers; an AutoResetEvent releases one waiting thread per Set, and workers
    /// also wake every 200 ms on their own.
    /// </summary>
    private static readonly AutoResetEvent DownloadEvent = new AutoResetEvent(false);

    private string m_self_name = "normal";

    /// <summary>
    /// Read chunk size; each worker allocates its buffer once at thread start, so a change only
    /// affects threads started afterward.
    /// </summary>
    public static int downloadBufferSize = 8192; //download速度会受到缓存的影响 缓存越大越好

    //接收请求的队列
    public Queue<DownResInfoEx> RequestQueue = new Queue<DownResInfoEx>();
    private readonly object _httpThreadRequestLocker = new object();

    //输出响应的队列
    public Queue<DownResInfoEx> ResponseQueue = new Queue<DownResInfoEx>();
    private readonly object _httpThreadResponseLocker = new object();

    private readonly object _byteDownloadDicLocker = new object();

    /// <summary>
    /// Request copy that adds a sequence id, the resolved URL, the id of the worker that handled it
    /// and any exception message.
    /// </summary>
    public class DownResInfoEx : DownResInfo
    {
        public int Id;
        public string Url;
        public int ThreadId;

        public string Error;

        /// <summary>
        /// Copies the listed download fields so workers set results on their own object rather than
        /// on the caller's DownResInfo.
        /// </summary>
        public DownResInfoEx(DownResInfo info)
        {
            this.priority = info.priority;
            this.md5 = info.md5;
            this.version = info.version;
            this.size = info.size;
            this.Path = info.Path;
            this.RetryTime = info.RetryTime;
            this.Callback = info.Callback;
            this.Result = info.Result;
            this.Size = info.Size;
            this.Buffer = info.Buffer;
            this.OutputPath = info.OutputPath;
            this.FileType = info.FileType;
        }
    }

    public void Start()
    {
        // thread_num starts at 1 and is passed by ref so the configured value can replace it.
        int thread_num = 1;
        ClientInfo.ReadConfigNumber("EngineModule.max_download_thread", ref thread_num);
        Start(thread_num);
    }

    public void SetName(string name)
    {
        m_self_name = name;
    }

  
    /// <summary>
    /// While the list holds fewer than threadNum threads, each iteration adds a new worker; once it
    /// is full, a dead worker at that index is replaced. The loop index is passed in as the
    /// worker's id.
    /// </summary>
    public void Start(int threadNum)
    {
        ServicePointManager.DefaultConnectionLimit = 1024; //不设的话会导致最多只有两个线程会工作

        _threadStartFlag = true;
        if (_threads == null)
        {
            _threads = new List<Thread>();
        }
        for (int index = 0; index < threadNum; index++)
        {
            if (_threads.Count < threadNum)
            {
                var t = new Thread(HandleHttpRequest, ClientInfo.threadStackSize);//参数为线程处理方法
                t.Start(index);//传入线程标识
                _threads.Add(t);
            }
            else if (!_threads[index].IsAlive)
            {
                _threads[index] = new Thread(HandleHttpRequest, ClientInfo.threadStackSize);//参数为线程处理方法
                _threads[index].Start(index);//传入线程标识
            }
        }

        QLog.Log("key-path >>> WWWDownloader2 Start With {0} Thread", threadNum);
    }

    public void Stop()
    {
        // Each worker sees the cleared flag at its next loop check, which for an idle one comes
        // within 200 ms; Join waits up to 800 ms per thread before its slot is dropped.
        _threadStartFlag = false;
        if (_threads != null)
        {
            for (int index = 0; index < _threads.Count; index++)
            {
                if (_threads[index] != null && _threads[index].IsAlive)
                {
                    _threads[index].Join(800); // 保证线程肯定会退出，不然传递过去的 Self 可能被释放掉了，线程里面还在使用
                    _threads[index] = null;
                    QLog.Log("key-path >>> WWWDownloader2 Stop Thread {0}",index);
                }
            }
        }
        // Dropping the list lets the next Start build a fresh set of workers.
        _threads = null;
    }

    public void ChangeDownloadThreadNum(int threadNum)
    {
        // Stop clears the flag and the list, then Start launches workers for the new count.
        Stop();
        Start(threadNum);
    }

    //处理Http请求的方法
    private void HandleHttpRequest(object status)
    {
        var index = (int)status;
        // The builder and buffer belong to this thread and are reused for every request it
        // handles, so workers do not share them.
        StringBuilder stringBuilderThread = new StringBuilder();
        // Stays null here, so LogHelper falls back to QLog.Log.
        QLogThread logThread = null;
        byte[] threadBuffer = new byte[downloadBufferSize];
        while (_threadStartFlag)
        {
            // Only the dequeue happens under the lock; the download itself runs outside it so
            // other workers can take requests meanwhile.
            DownResInfoEx request;
            bool isEmpty;
            //取出队首的
            lock (_httpThreadRequestLocker)
            {
                if (RequestQueue.Count == 0)
                {
                    request = null;
                    isEmpty = true;
                }
                else
                {
                    request = RequestQueue.Dequeue();
                    isEmpty = false;
                }
            }
            //处理队首的Http请求
            //等待其他线程设置事件
            if (isEmpty)
            {
                // Sleeps until a StartRequestGetEx signal or 200 ms, whichever comes first, then
                // loops to recheck the flag and the queue.
                DownloadEvent.WaitOne(200);
            }
            if (request != null)
            {
                request.ThreadId = index;
                StartRequestInThread(request, stringBuilderThread, logThread, threadBuffer);
            }
        }
    }

    //(准确的说返回整个http请求的进度)
    public int StartRequestGetEx(DownResInfo request)
    {
        var req = new DownResInfoEx(request);
        req.Id = GetRequestId();
        // A RetryTime above zero passes true as the third argument to GetHTTPDownloadPath, so
        // retries build their URL differently from first attempts.
        if (request.RetryTime > 0) // 走自己加速服务器
        {
            req.Url = Util.GetHTTPDownloadPath(req.Path, req.version, true);
        }
        else//平台服务器
        {
            req.Url = Util.GetHTTPDownloadPath(req.Path, req.version, false);
        }
        lock (_httpThreadRequestLocker)
        {
            RequestQueue.Enqueue(req);
        }
        // _downloadingNum counts requests from enqueue until OnUpdate reports them, so it includes
        // queued, running and finished-but-unreported ones.
        _downloadingNum++;
        DownloadEvent.Set();

        //返回请求Id
        return req.Id;
    }

    public int GetRequestQueueCount()
    {
        return RequestQueue.Count;
    }

    private int _requestId = 0;
    private int _downloadSizeForSpeed = 0;

    private int GetRequestId()
    {
        // Post-increment: the first request gets id 0, the next 1.
        return _requestId++;
    }

    public long GetByteDownloaded(int requestId)
    {
        // Returns the total bytes read by all workers since construction, the same value for any
        // requestId.
        return _downloadSizeForSpeed;
    }

    private void LogHelper(QLogThread logThread, string content, params object[] args)
    {
        if (logThread == null)
        {
            QLog.Log(content, args);
        }
        else
        {
            logThread.Log(content, args);
        }
    }

    private void StartRequestInThread(DownResInfoEx requestData, StringBuilder stringBuilderThread, QLogThread logThread, byte[] threadBuffer = null)
    {
        if (threadBuffer == null)
        {
            threadBuffer = new byte[downloadBufferSize];
        }
        HttpWebRequest request = null;
        HttpWebResponse webResponse = null;
        try
        {
            request = (HttpWebRequest) WebRequest.Create(requestData.Url);
            request.Credentials = CredentialCache.DefaultCredentials;
            // Example: a ResDownloadTimeoutSecond of 120 gives a 120000 ms limit for getting the
            // response, while each body read may take up to 10000 ms.
            request.Timeout = Singleton<ResService>.GetInstance().ResDownloadTimeoutSecond * 1000;
            request.ReadWriteTimeout = 10000;
            request.Proxy = null;
            request.KeepAlive = true;
            request.Method = "GET";
            // Lifts the per-endpoint connection cap so parallel workers are not held back waiting
            // for connections.
            request.ServicePoint.ConnectionLimit = int.MaxValue;
            request.ServicePoint.Expect100Continue = false;
            using (webResponse = (HttpWebResponse)request.GetResponse())
            {
                var receiveStream = webResponse.GetResponseStream();
                if (receiveStream == null)
                {
                    LogHelper(logThread, "receive stream is null!!");
                    requestData.Result = DownloadResult.FAILED;
                    AddToFinishQueue(logThread, requestData);
                    return;
                }
                //count indicates the actually length of byte array, not equals full stream length
                //Array.Clear 充值缓存区 避免上一次的值仍留在缓存区内
                Array.Clear(threadBuffer, 0, threadBuffer.Length);

                byte[] buffer;
                using (var ms = new MemoryStream())
                {
                    int count;
                    // The whole body is buffered in memory before the MD5 check;
                    // _downloadSizeForSpeed grows with every chunk and feeds GetByteDownloaded.
                    while ((count = receiveStream.Read(threadBuffer, 0, threadBuffer.Length)) > 0)
                    {
                        _downloadSizeForSpeed += count;
                        ms.Write(threadBuffer, 0, count);
                    }
                    buffer = ms.ToArray();
                }
                // The thread-safe MD5 variant takes this worker's own builder.
                var md5cal = Util.MD5BufferThreadSafe(stringBuilderThread, buffer).ToLower();
                var md5Remote = requestData.md5.ToLower();
                if (md5cal == md5Remote)
                {
                    requestData.Result = DownloadResult.SUCCESS;
                    GetStreamComplete(buffer, requestData);
                }
                else
                {
                    LogHelper(logThread, "[KeyPath]md5 error: {0}", requestData.Path);
                    LogHelper(logThread, "[KeyPath]md5 download: {0}", md5cal);
                    LogHelper(logThread, "[KeyPath]md5 remote: {0}", md5Remote);
                    // With BCheckMd5 off, mismatched data is still written and reported as a
                    // success.
                    if (Singleton<ResService>.GetInstance().BCheckMd5)
                    {
                        requestData.Result = DownloadResult.MD5_NOT_MATCH;
                        GetStreamComplete(null, requestData);
                    }
                    else
                    {
                        requestData.Result = DownloadResult.SUCCESS;
                        GetStreamComplete(buffer, requestData);
                    }
                }
                // Success, MD5 mismatch, the null-stream case and caught exceptions each end by
                // queueing the request for OnUpdate.
                AddToFinishQueue(logThread, requestData);
            }
        }
        catch (WebException ex)
        {
            LogHelper(logThread, "http request WebException {0} error {1}", requestData.Url,ex.Message);
            requestData.Error = ex.Message;
            requestData.Result = DownloadResult.FAILED;
            AddToFinishQueue(logThread, requestData);
        }
        catch (Exception ex)
        {
            LogHelper(logThread, "http request Exception {0} error {1}", requestData.Url, ex.Message);
            LogHelper(logThread, ex.StackTrace);
            requestData.Error = ex.Message;
            requestData.Result = DownloadResult.FAILED;
            AddToFinishQueue(logThread, requestData);
        }
        finally
        {
            // Abort and Close run on every exit, including the early return for a null stream.
            if (request != null)
            {
                request.Abort();
                request = null;
            }
            if (webResponse != null)
            {
                webResponse.Close();
                webResponse = null;
            }
        }
    }

    /// <summary>
    /// Unlike the single downloader's version, this does not notify ResService; the caller queues
    /// the result instead. A failed file write downgrades SUCCESS to FAILED before queueing.
    /// </summary>
    private void GetStreamComplete(byte[] buffer, DownResInfoEx download_result)
    {
        if (buffer != null)
        {
            download_result.Size = buffer.Length;
            download_result.Buffer = buffer;
            if (DownloadResult.SUCCESS == download_result.Result)
            {
                if (FileHelperEx.WriteFile(buffer, download_result.OutputPath))
                {
                    if (download_result.FileType == FileType.NormalFile)
                    {
                        Singleton<ResService>.GetInstance().UpdateRes(download_result.Path, download_result.version, download_result.md5);
                    }
                }
                else
                {
                    download_result.Result = DownloadResult.FAILED;
                }
            }
        }
    }

    //处理完成的请求加入输出队列
    void AddToFinishQueue(QLogThread logThread, DownResInfoEx result)
    {
        if(result == null)
        {
            return;
        }
        if (result.Result == DownloadResult.SUCCESS) //只打印下载成功的文件
        {
            LogHelper(logThread, "WWWDownloader2 AddToFinishQueue: {0}", result.Path);
        }
        lock (_httpThreadResponseLocker)
        {
            ResponseQueue.Enqueue(result);
        }
    }

    //外面的类在每帧的Update里面处理响应队列里的响应
    public void OnUpdate()
    {
        // Handles at most one finished request per call, so five completions take five calls; the
        // count check skips the lock when nothing is waiting.
        if (ResponseQueue.Count == 0)
        {
            return;
        }
        DownResInfoEx result;
        lock (_httpThreadResponseLocker)
        {
            result = ResponseQueue.Dequeue();
        }
        // Decremented only when a result is handed to ResService, matching the increment in
        // StartRequestGetEx.
        _downloadingNum--;
        Singleton<ResService>.GetInstance().HttpDownloadComplete(result);
        //处理下载完成的文件
    }
    
    //设置线程开始标志
    public void SetThreadStartFlag(bool flag)
    {
        // Clearing the flag makes workers leave their loops; setting it does not restart exited
        // threads, which takes Start.
        _threadStartFlag = flag;
    }

    int _downloadingNum = 0; //正在进行的

    public int GetDownloadingNum()
    {
        return _downloadingNum;
    }

    public void OnDestroy()
    {
        QLog.Log("WWWDownloader2 OnDestroy");
        _threadStartFlag = false; // 后台线程由于在 Sleep，所以要退出的话，只能 Abort
        if (_threads == null)
        {
            return;
        }
        // Abort ends workers even in the middle of a download; the list itself is kept.
        foreach (var thread in _threads.Where(t => t != null))
        {
            thread.Abort();
        }
    }
}
