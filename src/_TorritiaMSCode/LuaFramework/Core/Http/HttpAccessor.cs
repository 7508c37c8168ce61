/*
 * Runs HTTP requests on background worker threads and hands their results back to whichever thread
 * polls OnUpdate. A request is queued under a lock and a wait handle is signalled. A worker
 * dequeues it, performs a blocking GET or form POST, reads the body (gzip or deflate decoded)
 * through its own buffer, and queues an HttpRequestResult under a second lock. OnUpdate takes one
 * result per call and either invokes its callback or queues the request again while retries
 * remain. Start must run first so that workers exist, and OnDestroy clears the shared flag so
 * their loops end. HttpUploadFile performs a blocking multipart upload on the calling thread and
 * feeds its result into the same result queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System.Linq;
using UnityEngine;

public class HttpAccessor : Singleton<HttpAccessor>
{
    /// <summary>
    /// Filled by StartRequestGetEx and drained by the workers; every access in this class holds
    /// _httpThreadRequestLocker.
    /// </summary>
    public Queue<HttpRequestData> RequestQueue = new Queue<HttpRequestData>();
    readonly object _httpThreadRequestLocker = new object();
    /// <summary>
    /// Filled by the workers and HttpUploadFile and drained by OnUpdate, with dequeue and enqueue
    /// done under _httpThreadResponseLocker.
    /// </summary>
    public Queue<HttpRequestResult> ResponseQueue = new Queue<HttpRequestResult>();
    readonly object _httpThreadResponseLocker = new object();

    List<Thread> _threads;

    /// <summary>
    /// Set after each enqueue to wake one idle worker. Workers also time out of the wait every 200
    /// ms, so a missed signal only delays them.
    /// </summary>
    static readonly AutoResetEvent DownloadEvent = new AutoResetEvent(false);
    public static int threadNum = 1;
    public static int threadStackSize = 8192000;
    bool _threadStartFlag = false;
    /// <summary>
    /// One 4 KB read buffer per worker, indexed by the number passed to that worker's thread, so
    /// workers never share a buffer.
    /// </summary>
    readonly List<byte[]> _bufferList = new List<byte[]>();
    /// <summary>
    /// Incremented without a lock; ids start at 0.
    /// </summary>
    int _requestId = 0;

    public void Start()
    {
        // Stays 1 unless the client config provides "EngineModule.http_thread".
        var _threadNum = 1;

        // Raises how many simultaneous connections are allowed per host, so several workers can
        // talk to the same server at once.
        ServicePointManager.DefaultConnectionLimit = 50;
        ClientInfo.ReadConfigNumber("EngineModule.http_thread", ref _threadNum);
        // Must be true before the threads start, or each worker loop would exit immediately.
        _threadStartFlag = true;

        // 启动线程池
        _threads = new List<Thread>();
        for (var i = 0; i < _threadNum; i++)
        {
            // The buffer is added before its thread starts, so index i already exists when that
            // worker reads its request's ThreadId.
            var buffer = new byte[1024 * 4];
            _bufferList.Add(buffer);
            var async = new Thread(HandleHttpRequest, ClientInfo.threadStackSize);
            // The loop index becomes the worker id and therefore its slot in _bufferList.
            async.Start(i);
        }

        QLog.Log("key-path>>>>HttpRequest Start With {0} Thread", _threadNum);
    }

    public static HttpAccessor GetInstance()
    {
        return Singleton<HttpAccessor>.GetInstance();
    }

    /// <summary>
    /// 线程池调用
    /// </summary>
    private void HandleHttpRequest(object status)
    {
        var id = (int)status;
        while (_threadStartFlag)
        {
            HttpRequestData request;
            bool flag;
            // The queue is only inspected under the lock. The wait below happens outside it, so
            // producers are never blocked by a sleeping worker.
            lock (_httpThreadRequestLocker)
            {
                if (RequestQueue.Count == 0)
                {
                    request = null;
                    flag = true;
                }
                else
                {
                    request = RequestQueue.Dequeue();
                    flag = false;
                }
            }

            if (flag)
            {
                // Returns early when DownloadEvent is set, or after 200 ms. The loop then rechecks
                // both the queue and _threadStartFlag.
                DownloadEvent.WaitOne(200);
            }

            if (request != null)
            {
                // Records which worker owns the request so StartRequestInThread reads into this
                // worker's buffer.
                request.ThreadId = id;
                StartRequestInThread(request);
            }
        }
    }

    /// <summary>
    /// 发起请求（非 post 支持 http，https）
    /// </summary>
    /// <returns></returns>
    public int StartRequestGetEx(string url, Action<HttpRequestResult> callback, int timeout = 15000, int retryOnce = 0, WWWForm postForm = null)
    {
        //auditCheckList
        if (AuditManager.Instance.PreCheckAppleAuduit())
        {
            // When the audit pre-check is on, only URLs matching one of these substrings are
            // queued; the server check needs both substrings. Any other URL returns 0 at once and
            // its callback is never called.
            bool isServer = url.Contains("get_server_info")  &&  url.Contains("server_select");
            bool isCharge = url.Contains("charge");
            bool isMobile = url.Contains("mobile_config");
            bool isCreateTicket = url.Contains("create_ticket");
            if (!isCharge && !isServer && !isMobile && !isCreateTicket)
            {
                return 0;
            }
        }
        
        // Timeout is in milliseconds; RetryTime is the attempt budget that each failure
        // decrements.
        var request = new HttpRequestData
        {
            Url = url,
            Callback = callback,
            Timeout = timeout,
            RetryTime = retryOnce,
            PostForm = postForm
        };

        return StartRequestGetEx(request);
    }

    public int StartRequestGetEx(HttpRequestData request)
    {
        // The id is assigned before queueing so the caller can match it against
        // HttpRequestResult.Id.
        request.Id = GetRequestId();

        QLog.Log("[key-path]HttpAccessor Request Enqueue {0}", request.Url);
        lock (_httpThreadRequestLocker)
        {
            RequestQueue.Enqueue(request);
        }
        // Signalled after the lock is released so the woken worker can take the lock immediately.
        DownloadEvent.Set();
        return request.Id;
    }

    private int GetRequestId()
    {
        // Post-increment: the first call returns 0, the next 1, and so on.
        return _requestId++;
    }

    public long GetByteDownloaded(int requestId)
    {
        // Always 0; no download progress is tracked.
        return 0;
    }

    private void StartRequestInThread(HttpRequestData requestData)
    {
        HttpWebRequest httpWebRequest = null;
        HttpWebResponse httpWebResponse = null;
        try
        {
            httpWebRequest = (HttpWebRequest)WebRequest.Create(requestData.Url);
            httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
            // HttpWebRequest.Timeout is in milliseconds and covers waiting for the response and
            // the request stream.
            httpWebRequest.Timeout = requestData.Timeout;
            // A null proxy sends the request directly instead of through the system proxy
            // settings.
            httpWebRequest.Proxy = null;
            httpWebRequest.KeepAlive = true;
            if (requestData.PostForm != null)
            {
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength has to be set before the request stream is opened and the form
                // bytes are written.
                httpWebRequest.ContentLength = requestData.PostForm.data.Length;
                var sw = httpWebRequest.GetRequestStream();
                sw.Write(requestData.PostForm.data, 0, requestData.PostForm.data.Length);
                sw.Flush();
                sw.Close();
            }
            else
            {
                httpWebRequest.Method = "GET";
            }
            
            
            // GetResponse throws WebException for non-success statuses, so reaching this block
            // normally means the server returned a 2xx status.
            using (httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                var responseStream = httpWebResponse.GetResponseStream();
                if (responseStream == null)
                {
                    QLog.Log("receive stream is null!!");
                    return;
                }
                
                // The stream is wrapped only for "gzip" or "deflate" (compared in lower case); any
                // other encoding is read raw.
                var encoding = httpWebResponse.Headers["Content-Encoding"];
                if (encoding != null)
                {
                    encoding = encoding.ToLower();

                    if (encoding == "gzip")
                    {
                        responseStream = new GZipInputStream(responseStream);
                    }
                    else if (encoding == "deflate")
                    {
                        responseStream = new InflaterInputStream(responseStream);
                    }
                }

                // Safe without a lock because only this worker uses its slot.
                Array.Clear(_bufferList[requestData.ThreadId], 0, _bufferList[requestData.ThreadId].Length);
                byte[] buffer;
                using (var ms = new MemoryStream())
                {
                    while (true)
                    {
                        // Reads in 4 KB chunks until Read returns 0 at end of stream. A
                        // 10,000-byte body takes three reads of 4096, 4096 and 1808 bytes.
                        var length = responseStream.Read(_bufferList[requestData.ThreadId], 0, _bufferList[requestData.ThreadId].Length);

                        if (length > 0)
                        {
                            ms.Write(_bufferList[requestData.ThreadId], 0, length);
                        }
                        else
                        {
                            break;
                        }
                    }

                    buffer = ms.ToArray();
                }

                var result = new HttpRequestResult
                {
                    Id = requestData.Id,
                    Url = requestData.Url,
                    Buffer = buffer,
                    Status = httpWebResponse.StatusCode, // StatusCode, for debug,
                    Content = Encoding.UTF8.GetString(buffer),
                    Request = requestData,
                    Callback = requestData.Callback
                };
                AddToFinishQueue(result);
            }
        }
        catch (WebException webException)
        {
            // ProtocolError means the server answered with an error status, so that status is
            // reported. Timeouts, DNS failures and other transport errors are reported as
            // NotFound.
            var errorResul = new HttpRequestResult
            {
                Status = webException.Status == WebExceptionStatus.ProtocolError ? ((HttpWebResponse) webException.Response).StatusCode : HttpStatusCode.NotFound,
                Error = webException.Message,
                Request = requestData,
                Callback = requestData.Callback,
                Id = requestData.Id
            };
            // Each failure uses up one attempt. With RetryTime 1, this drops to 0 and OnUpdate
            // delivers the error without retrying. With RetryTime 2, the request is sent once
            // more.
            errorResul.Request.RetryTime--;
            AddToFinishQueue(errorResul);
        }
        catch (Exception e)
        {
            // Any other exception (bad URL, decompression error) is reported as NotFound with its
            // message as Error.
            var errorResul = new HttpRequestResult
            {
                Status = HttpStatusCode.NotFound,
                Error = e.Message,
                Request = requestData,
                Callback = requestData.Callback,
                Id = requestData.Id
            };
            errorResul.Request.RetryTime--;
            AddToFinishQueue(errorResul);
        }
        finally
        {
            // Runs on success and failure alike, releasing the connection and response after the
            // body has been copied.
            if (httpWebRequest != null)
                httpWebRequest.Abort();
            if (httpWebResponse != null)
                httpWebResponse.Close();
        }
    }


    private void AddToFinishQueue(HttpRequestResult result)
    {
        lock (_httpThreadResponseLocker)
        {
            // The null check sits inside the lock, but a null result is simply dropped.
            if (result == null)
                return;

            ResponseQueue.Enqueue(result);
        }
    }

    public void OnUpdate()
    {
        // Count is read without the lock as a cheap early exit. Only the dequeue is locked.
        if (ResponseQueue.Count == 0)
            return;

        HttpRequestResult result;
        lock (_httpThreadResponseLocker)
        {
            // One result per call, so five finished requests need five OnUpdate calls; callbacks
            // run on the thread calling OnUpdate.
            result = ResponseQueue.Dequeue();
        }

        // An empty or null Error means success; the callback gets the result directly.
        if (String.IsNullOrEmpty(result.Error))
        {
            result.Callback(result);
        }
        else
        {
            if (result.Request.RetryTime > 0)
            {
                QLog.Log("[KeyPath]HttpAccessor Retry Request :{0}", result.Request.Url);
                // The same request object is queued again with a new id, and its callback is not
                // called for this failure.
                StartRequestGetEx(result.Request);
            }
            else
            {
                result.Callback(result);
            }
        }
    }

    public void OnDestroy()
    {
        QLog.Log("HttpAccessor OnDestroy");
        // Workers finish their current request and leave their loop on the next check; an idle one
        // notices within about 200 ms.
        _threadStartFlag = false;
        if (_threads == null)
        {
            return;
        }
        foreach (var t in _threads.Where(t => null != t))
            {
                t.Abort();
            }
    }

    /// <summary>
    /// 上传文件
    /// </summary>
    public void HttpUploadFile(
        string url,
        string file,
        string paramName,
        string contentType,
        System.Collections.Specialized.NameValueCollection nvc,
        Action<HttpRequestResult> callback
        )
    {
        QLog.Log("HttpAccessor::HttpUploadFile upload {0} to {1}", file, url);
        // The boundary is built from the current tick count in hex, which keeps it unlikely to
        // appear in the body.
        string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
        // Each boundary is preceded by CRLF, which also ends the previous part's data.
        byte[] boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
        httpWebRequest.Method = "POST";
        httpWebRequest.KeepAlive = true;
        httpWebRequest.Timeout = 15000;
        httpWebRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

        // The whole multipart body is buffered before sending, so ContentLength does not have to
        // be known in advance.
        httpWebRequest.AllowWriteStreamBuffering = true;
        Stream memStream = httpWebRequest.GetRequestStream();

        string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
        // Each name/value pair becomes its own form-data part ahead of the file part.
        foreach (string key in nvc.Keys)
        {
            memStream.Write(boundaryBytes, 0, boundaryBytes.Length);
            string formItem = string.Format(headerTemplate, key, nvc[key]);
            byte[] formItemBytes = System.Text.Encoding.UTF8.GetBytes(formItem);
            memStream.Write(formItemBytes, 0, formItemBytes.Length);
        }

        memStream.Write(boundaryBytes, 0, boundaryBytes.Length);

        // The file part carries the local path as its filename and the given content type.
        string header = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n", paramName, file, contentType);
        byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
        memStream.Write(headerbytes, 0, headerbytes.Length);

        FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        byte[] buffer = new byte[4096];
        int bytesRead = 0;
        // Copies the file into the request body in 4 KB chunks until Read returns 0.
        while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
        {
            memStream.Write(buffer, 0, bytesRead);
        }
        fileStream.Close();

        // The closing boundary ends with "--", marking the last part.
        byte[] boundaryEnd = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
        memStream.Write(boundaryEnd, 0, boundaryEnd.Length);
        memStream.Close();

        HttpWebResponse httpWebResponse = null;
        try
        {
            // Blocks the calling thread until the server replies, which is why HttpManager calls
            // this from its own thread.
            httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

            // A result is queued only for 200 with a callback. Failures, including non-success
            // statuses thrown as WebException, are only logged, and the callback is not called.
            if (httpWebResponse.StatusCode == HttpStatusCode.OK && callback != null)
            {
                QLog.Log("HttpAccessor::HttpUploadFile upload succ {0}", file);
                // This request object carries only the callback, and the result has no Error, so
                // OnUpdate delivers it without any retry logic.
                var requestData = new HttpRequestData();
                requestData.Callback = callback;

                var result = new HttpRequestResult
                {
                    Id = GetRequestId(),
                    Url = url,
                    Status = httpWebResponse.StatusCode, // StatusCode, for debug,
                    Content = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8).ReadToEnd(),
                    Request = requestData,
                    Callback = requestData.Callback
                };

                AddToFinishQueue(result);
            }
        }
        catch (Exception e)
        {
            QLog.LogWarning("HttpAccessor::HttpUploadFile upload error {0}, exception {1}", file, e.ToString());

            if (httpWebResponse != null)
            {
                httpWebResponse.Close();
                httpWebResponse = null;
            }
        }
        finally
        {
            httpWebRequest = null;
        }
    }
}

/// <summary>
/// One queued request. Id and ThreadId are filled in by HttpAccessor; a non-null PostForm turns it
/// into a form POST.
/// </summary>
public class HttpRequestData
{
    public int Id;
    public int ThreadId;
    public string Url;
    public int Timeout;
    public WWWForm PostForm;
    /// <summary>
    /// Attempt budget: decremented on each failure, and while it stays above 0, OnUpdate queues the
    /// request again.
    /// </summary>
    public int RetryTime;
    public Action<HttpRequestResult> Callback;
}

/// <summary>
/// Outcome handed to the callback. An empty Error means success, with Content and Buffer filled in;
/// otherwise Error holds the exception message.
/// </summary>
public class HttpRequestResult
{
    public int Id;
    public string Url;
    public HttpStatusCode Status;
    public string Content;
    public byte[] Buffer;
    public string Error;

    public Action<HttpRequestResult> Callback;
    public HttpRequestData Request;
}
