/*
 * Downloads one resource at a time over HttpWebRequest with asynchronous callbacks.
 * CreateWWWDownloader resets the object, starts BeginGetResponse and registers a thread-pool wait
 * that fires TimeoutCallback if no response arrives within MAX_TIME_OUT milliseconds. RespCallback
 * then starts chained 1 KB reads in ReadCallBack, which accumulate into mStream until the body
 * ends. The finished buffer is MD5-checked, and the results are reported through
 * GetStreamComplete, which writes the file, notifies ResService and clears isDownloading.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using LitJson;
/// <summary>
/// 有限的下载线程池
/// www下载资源在线程池里，同时只能下载16个工作项，这样下载速度会下降，现用httpwebrequest
/// </summary>
public class WWWDownloader
{
    /// <summary>
    /// Set by CreateWWWDownloader and cleared only in GetStreamComplete, so it stays true until a
    /// result has been reported.
    /// </summary>
    public bool isDownloading = false;
    DownResInfo m_down_info;
    DateTime _downloadTime;
    int mRetryTimes;
    DownloadResult m_download_result;
    /// <summary>
    /// Milliseconds allowed for BeginGetResponse to complete, passed to
    /// RegisterWaitForSingleObject.
    /// </summary>
    const int MAX_TIME_OUT = 30000;
    /// <summary>
    /// Limit in seconds on the whole download, counted from Reset; it is refreshed from ResService
    /// on every Reset.
    /// </summary>
    int mMaxTimeoutSecond = 120;

    public int bytesDownloaded
    {
        get { return mByteDownload; }
        set { mByteDownload = value; }
    }
    int mByteDownload = 0;
    const int BUFFER_SIZE = 1024;
    string url;
    MemoryStream mStream;

    /// <summary>
    /// Carries the request, response, response stream and read buffer through the asynchronous
    /// callbacks.
    /// </summary>
    public class RequestState
    {
        // This class stores the State of the request.
        const int BUFFER_SIZE = 1024;
        public StringBuilder requestData;
        public byte[] BufferRead;
        public HttpWebRequest request;
        public HttpWebResponse response;
        public Stream streamResponse;
        public RequestState()
        {
            BufferRead = new byte[BUFFER_SIZE];
            requestData = new StringBuilder("");
            request = null;
            streamResponse = null;
        }
    }

    /// <summary>
    /// Disposes any previous body buffer and restarts the elapsed-time clock that ReadCallBack
    /// checks.
    /// </summary>
    public void Reset()
    {
        this.isDownloading = false;
        this.m_down_info = null;
        this.m_download_result = DownloadResult.UNHANDLE;
        this._downloadTime = DateTime.Now;
        this.url = string.Empty;
        this.mByteDownload = 0;
        if (this.mStream != null)
        {
            this.mStream.Dispose();
            this.mStream = null;
        }
        mMaxTimeoutSecond = Singleton<ResService>.GetInstance().ResDownloadTimeoutSecond;
    }

    public void CreateWWWDownloader(DownResInfo data)
    {
        this.Reset();
        QLog.Log("CreateWWWDownloader: {0}", data.Path);
        this.isDownloading = true;
        this.m_down_info = data;
        this.mStream = new MemoryStream();
        // The URL is built from the resource path and version.
        this.url = Util.GetHTTPDownloadPath(data.Path, data.version);
        try
        {
            var request = (HttpWebRequest)WebRequest.Create(this.url);
            request.Method = "GET";
            request.KeepAlive = true;
            request.Proxy = null;
            RequestState rs = new RequestState();
            rs.request = request;
            // The last argument makes the wait fire once, either when the response arrives or
            // after MAX_TIME_OUT; only the timed-out case does anything.
            ThreadPool.RegisterWaitForSingleObject(request.BeginGetResponse(new AsyncCallback(RespCallback), rs).AsyncWaitHandle, new WaitOrTimerCallback(TimeoutCallback), request, MAX_TIME_OUT, true);
        }
        catch(WebException ex)
        {
            QLog.Log("[KeyPath] HttpWebRequest WebException: {0}, status code: {1}, file: {2}", ex.Message, ex.Status, url);
            GetStreamComplete(null, DownloadResult.FAILED);
        }
        catch (Exception ex)
        {
            QLog.Log("[KeyPath]HttpWebRequest Exception: {0}, file: {1}", ex.Message, url);
            GetStreamComplete(null, DownloadResult.FAILED);
        }
    }

    private void RespCallback(IAsyncResult asynchronousResult)
    {
        RequestState rs = (RequestState)(asynchronousResult.AsyncState);
        try
        {
            // State of request is asynchronous.
            rs = (RequestState)(asynchronousResult.AsyncState);
            HttpWebRequest myHttpWebRequest = rs.request;
            rs.response = (HttpWebResponse)myHttpWebRequest.EndGetResponse(asynchronousResult);
            var responseStream = rs.response.GetResponseStream();
            rs.streamResponse = responseStream;
            responseStream.BeginRead(rs.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), rs);
        }
        catch(WebException ex)
        {
            QLog.Log("[KeyPath]Http Response WebException: {0}, status code: {1}, file: {2}", ex.Message, ex.Status, url);
            // A cancelled request comes from the Abort that follows an already reported timeout,
            // so reporting again is skipped.
            if (ex.Status == WebExceptionStatus.RequestCanceled)
            {
                return;
            }
            GetStreamComplete(null, DownloadResult.FAILED);
        }
    }

    private void ReadCallBack(IAsyncResult asyncResult)
    {
        try
        {
            RequestState rs = (RequestState)(asyncResult.AsyncState);
            Stream responseStream = rs.streamResponse;
            int read = responseStream.EndRead(asyncResult);
            // A positive count means more data; zero marks the end of the body.
            if (read > 0)
            {
                TimeSpan ts = DateTime.Now - _downloadTime;//if file retry,time is the first time
                // For example, with mMaxTimeoutSecond at 120, a chunk arriving 121 seconds after
                // the download began ends it with TIME_OUT even though data is still flowing.
                if (ts.TotalSeconds > mMaxTimeoutSecond)
                {
                    this.GetStreamComplete(null, DownloadResult.TIME_OUT);
                    if (rs.request != null)
                    {
                        rs.request.Abort();
                    }
                    if (rs.response != null)
                    {
                        rs.response.Close();
                    }
                    return;
                }
                // bytesDownloaded counts body bytes received so far.
                this.bytesDownloaded += read;
                this.mStream.Write(rs.BufferRead, 0, read);
                // Each completed read queues the next one on the same RequestState, forming the
                // read loop.
                responseStream.BeginRead(rs.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), rs);
            }
            else
            {
                byte[] buffer = this.mStream.ToArray();
                // Both digests are lower-cased so a difference in letter case alone does not count
                // as a mismatch.
                string md5cal = Util.MD5Buffer( buffer).ToLower();
                string md5Remote = this.m_down_info.md5.ToLower();
                if (md5cal == md5Remote)
                {
                    this.GetStreamComplete(buffer, DownloadResult.SUCCESS);
                }
                else
                {
                    QLog.Log("[KeyPath]md5 error: {0}", m_down_info.Path);
                    QLog.Log("[KeyPath]md5 download: {0}", md5cal);
                    QLog.Log("[KeyPath]md5 remote: {0}", md5Remote);
                    // With BCheckMd5 off, a mismatched buffer is still accepted and written as a
                    // success.
                    if (Singleton<ResService>.GetInstance().BCheckMd5)
                    {
                        this.GetStreamComplete(null, DownloadResult.MD5_NOT_MATCH);
                    }
                    else
                    {
                        this.GetStreamComplete(buffer, DownloadResult.SUCCESS);
                    }
                }
                // Close down the response stream.
                responseStream.Close();
                rs.request.Abort();
                // Close the response object.
                rs.response.Close();
            }
        }
        catch (WebException ex)
        {
            QLog.Log("[KeyPath] ReadCallBack WebException: {0}, status code: {1}, file: {2}", ex.Message, ex.Status, url);
            GetStreamComplete(null, DownloadResult.FAILED);
        }
        catch (IOException ex)
        {
            QLog.Log("[KeyPath] ReadCallBack IOException: {0}, file: {1}", ex.Message, url);
            GetStreamComplete(null, DownloadResult.FAILED);
        }
    }

    private void TimeoutCallback(object state, bool timedOut)
    {
        if (timedOut)
        {
            // The timeout is reported before aborting, so the RequestCanceled error that the abort
            // produces in RespCallback is then ignored.
            GetStreamComplete(null, DownloadResult.TIME_OUT);
            HttpWebRequest request = state as HttpWebRequest;
            if (request != null)
            {
                request.Abort();
            }
        }
    }

    /// <summary>
    /// A null buffer leaves Size and Buffer as they were and only records the result; a failed file
    /// write turns SUCCESS into FAILED before ResService is notified. Only NormalFile entries
    /// update the resource record.
    /// </summary>
    void GetStreamComplete(byte[] buffer, DownloadResult download_result)
    {
        if (buffer != null)
        {
            this.m_down_info.Size = buffer.Length;
            this.m_down_info.Buffer = buffer;
            if (DownloadResult.SUCCESS == download_result)
            {
                if (FileHelperEx.WriteFile(buffer, this.m_down_info.OutputPath))
                {
                    if (this.m_down_info.FileType == FileType.NormalFile)
                    {
                        Singleton<ResService>.GetInstance().UpdateRes(this.m_down_info.Path, this.m_down_info.version, this.m_down_info.md5);
                    }
                }
                else
                {
                    download_result = DownloadResult.FAILED;
                }
            }
        }

        this.m_down_info.Result = download_result;
        Singleton<ResService>.GetInstance().HttpDownloadComplete(this.m_down_info);
        this.isDownloading = false;
    }
}
