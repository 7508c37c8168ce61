/*
 * Builds one HTTP request from a series of setters called from Lua and passes it to HttpAccessor.
 * The setters gather the URL, parameters, method, timeout, retry count and response mode.
 * AsyncHttpRequest turns the parameters into a query string for GET or a WWWForm (with any
 * registered files) for POST, and picks a response handler. The handlers run when
 * HttpAccessor.OnUpdate delivers the result. They report a code (1 success, -1 failure), a text,
 * its length and a flag to the Lua function and the platform delegate, whichever are set. In
 * write-file mode, the body is saved under download_path and its file name is reported instead.
 * StartToUploadFile sends a multipart upload on its own thread, and that result goes through
 * AsyncHttpResponse too.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using LuaInterface;
using System.Threading;
using PlatformWinVirtual;
using UnityEngine;
using Object = UnityEngine.Object;

public class HttpManager
{
    private string url;

    private bool m_is_post;
    private Dictionary<string, string> m_params_list = new Dictionary<string, string>();
    private Dictionary<string, string> m_upload_file_path_list = new Dictionary<string, string>();

    private LuaFunction call_back;
    private HttpDelegate platformCallback;

    public HttpManager()
    {
        // The default constructor always adds sdk_version as a parameter.
        _init(true);
    }

    public HttpManager(bool isAddSdkVersionParam)
    {
        _init(isAddSdkVersionParam);
    }

    private void _init(bool isAddSdkVersionParam)
    {
        // Stays 0 unless SetConnectTimeOut is called, and is passed as the request timeout in
        // milliseconds.
        connect_time_out = 0;
        url = string.Empty;
        m_is_post = false;
        m_load_priority = 0;
        is_write_file_mode = false;
        download_path = string.Empty;
        upload_path = string.Empty;
        paramName = string.Empty;
        // HttpAccessor decrements this on each failure and retries only while it stays above 0, so
        // the default of 1 means a single attempt.
        m_retry_conut = 1;
        m_params_list.Clear();
        contentType = string.Empty;
        uploadFileThread = null;

        if (isAddSdkVersionParam)
        {
            SetParams("sdk_version", ClientInfo.LocalSDKVersion);
        }
    }

    /// <summary>
    /// 连接超时,单位为s
    /// </summary>
    private int connect_time_out;

    public void SetConnectTimeOut(int connect_time_out)
    {
        // Seconds to milliseconds: SetConnectTimeOut(10) stores 10000.
        this.connect_time_out = connect_time_out * 1000;
    }

    /// <summary>
    /// 设置要请求的URL
    /// </summary>
    /// <param name="url"></param>
    public void SetUrl(string url)
    {
        this.url = url;
    }

    public void SetRetryCount(int count)
    {
        m_retry_conut = count;
    }

    public string GetUrl()
    {
        return url;
    }
    /// <summary>
    /// 设置HTTP请求方式
    /// </summary>
    /// <param name="is_post"></param>
    public void SetIsPost(bool is_post)
    {
        m_is_post = is_post;
    }

    public bool GetIsPost()
    {
        return m_is_post;
    }
    /// <summary>
    /// 设置call_back方法
    /// </summary>
    /// <param name="call_back"></param>
    public void SetCallBackFunc(LuaFunction call_back)
    {
        this.call_back = call_back;
    }

    [DoNotToLua]
    public void SetPlatformSDKCallback(HttpDelegate callback)
    {
        platformCallback = callback;
    }

    /// <summary>
    /// 设置优先级，设置在请求获取当中退出时，是否要继续请求，大于100以上的不会退出
    /// </summary>
    /// <param name="load_priority"></param>
    private int m_load_priority;
    public void SetLoadPriority(int load_priority)
    {
        m_load_priority = load_priority;
    }

    /// <summary>
    /// A repeated key overwrites the earlier value. A null key throws inside ContainsKey and is
    /// only logged.
    /// </summary>
    public void SetParams(string key, string value)
    {
        try
        {
            if (!m_params_list.ContainsKey(key))
            {
                m_params_list.Add(key, value);
            }
            else
            {
                m_params_list[key] = value;
            }
        }
        catch (Exception e)
        {
            QLog.Log(e.Message);
        }
    }

    private bool is_write_file_mode = false;
    private string download_path;
    private int m_retry_conut;
    private string upload_path;
    private string contentType = null;
    private string paramName = null;

    public void SetWriteFileMode(bool is_write_file_mode)
    {
        this.is_write_file_mode = is_write_file_mode;
    }

    public void SetDownloadPath(string download_path)
    {
        this.download_path = download_path;
    }

    public void SetContentType(string contentType)
    {
        this.contentType = contentType;
    }

    public void SetUpLoadPath(string paramName, string upload_path)
    {
        this.paramName = paramName;
        this.upload_path = upload_path;
    }

    /// <summary>
    /// http异步请求
    /// 请求到的内容会尝试转成Json格式发个Lua,也可以停止转换让Lua解析
    /// 流程：首先开启https请求的线程，http成功之后，会执行回调函数执行loadLua
    /// 到了下一帧，在app的onUpdat方法中执行FireQueue 触发Lua回调，这样就保证是在主线程上完成的整个执行流程
    /// </summary>
    public void AsyncHttpGetRequest()
    {
        var param = url;
        bool isFirst = true;
        foreach (var v in m_params_list)
        {
            if (isFirst == true)
            {
                param = string.Format("{0}?{1}={2}", param, v.Key, v.Value);
                isFirst = false;
            }
            else
            {
                param = string.Format("{0}&{1}={2}", param, v.Key, v.Value);
            }
        }
        // AsyncHttpRequest builds the URL from the same fields and chooses GET or POST from
        // m_is_post.
        AsyncHttpRequest();
    }

    private void GetHttpResponse(string response)
    {
        // A null, empty or "error" response is reported as failure (-1) with an empty text and
        // length 0.
        if (response == null || response == "" || response == "error")
        {
            response = "";
            if (call_back != null)
            {
                call_back.Call(-1, response, response.Length, true);
            }
            if (platformCallback != null)
            {
                platformCallback.Invoke(-1, response, response.Length, true);
            }
            return;
        }

        if (call_back != null)
        {
            call_back.Call(1, response, response.Length, true);
        }
        if (platformCallback != null)
        {
            platformCallback.Invoke(1, response, response.Length, true);
        }
    }

    public void AsyncHttpRequest()
    {
        var param = url;

        // A null form makes HttpAccessor send a GET; a form makes it POST the form bytes.
        WWWForm form = null;
        if (m_is_post == true)
        {
            form = new WWWForm();
            // 添加post 的字段和内容
            var iter = m_params_list.GetEnumerator();
            while (iter.MoveNext())
            {
                KeyValuePair<string, string> item = iter.Current;
                form.AddField(item.Key, item.Value);
            }

            // 添加 上传文件
            iter = m_upload_file_path_list.GetEnumerator();
            while (iter.MoveNext())
            {
                KeyValuePair<string, string> item = iter.Current;

                byte[] fileBuffer = null;
                // A missing file is logged and skipped; the request is still sent without it.
                if (File.Exists(item.Value))
                {
                    FileInfo uploadFile = new FileInfo(item.Value);
                    fileBuffer = File.ReadAllBytes(item.Value);
                    form.AddBinaryData(item.Key, fileBuffer, uploadFile.Name);
                }
                else
                {
                    QLog.Log("Warning file:{0} is null", item.Value);
                }
            }
        }
        else
        {
            // 如果是get 方法，就直接通过 m_params_list 传参数上去
            bool isFirst = true;
            var iter = m_params_list.GetEnumerator();
            while (iter.MoveNext())
            {
                KeyValuePair<string, string> item = iter.Current;
                if (isFirst == true)
                {
                    param = string.Format("{0}?{1}={2}", param, item.Key, item.Value);
                    isFirst = false;
                }
                else
                {
                    param = string.Format("{0}&{1}={2}", param, item.Key, item.Value);
                }
            }
        }

        if (!is_write_file_mode)
        {
            // The returned request id is not kept, and the chosen handler decides how the body is
            // delivered.
            HttpAccessor.GetInstance().StartRequestGetEx(param, AsyncHttpResponse, connect_time_out, m_retry_conut, form);
        }
        else
        {
            HttpAccessor.GetInstance().StartRequestGetEx(param, AsyncHttpResponseEx, connect_time_out, m_retry_conut, form);
        }
    }

    private void AsyncHttpResponse(HttpRequestResult result)
    {
        string response = "";
        // Only status 200 counts as success; the text is Content, the UTF-8 decoding of the body.
        if (result.Status == System.Net.HttpStatusCode.OK)
        {
            QLog.Log("HttpManager::AsyncHttpResponse {0} ok", url);
            response = result.Content;
            if (call_back != null)
            {
                call_back.Call(1, response, response.Length, true);
            }
            if (platformCallback != null)
            {
                platformCallback.Invoke(1, response, response.Length, true);
            }
        }
        else
        {
            // On failure, the text passed on is the exception message stored in Error.
            response = result.Error;
            QLog.Log("HttpManager::AsyncHttpResponse {0} error: {1} status: {2}", url, response, result.Status);
            if (call_back != null)
            {
                call_back.Call(-1, response, response.Length, true);
            }
            if (platformCallback != null)
            {
                platformCallback.Invoke(-1, response, response.Length, true);
            }
        }

        // release upload file memory
        if (uploadFileThread != null)
        {
            // Upload results also arrive here, so a still-running upload thread is aborted and
            // released after the callbacks.
            if (uploadFileThread.IsAlive)
            {
                uploadFileThread.Abort();
            }
            uploadFileThread = null;
        }
    }

    private void AsyncHttpResponseEx(HttpRequestResult result)
    {
        if (result.Status == System.Net.HttpStatusCode.OK)
        {
            try
            {
                string filename = url.Substring(url.LastIndexOf("/") + 1, url.Length - url.LastIndexOf("/") - 1);
                // The raw body bytes are written to download_path/filename under the writable
                // path.
                FileHelperEx.WriteFile(result.Buffer, Util.GetWritablePath(download_path + "/" + filename));
                xClientProxy.UnloadUnusedAssets(1);

                //进行async callback
                if (call_back != null)
                {
                    call_back.Call(1, filename, filename.Length, true);
                }

                if (platformCallback != null)
                {
                    platformCallback.Invoke(1, filename, filename.Length, true);
                }
            }
            catch (Exception e)
            {
                // A write or callback exception is only logged, so no callback reports it.
                QLog.Log(e.Message);
            }
        }
        else
        {
            if (call_back != null)
            {
                // Failure in write-file mode passes false as the last argument, whereas the text
                // mode always passes true.
                call_back.Call(-1, result.Error, result.Error.Length, false);
            }

            if (platformCallback != null)
            {
                platformCallback.Invoke(-1, result.Error, result.Error.Length, false);
            }
        }
    }

    // 设置上传文件路径 以键值对的形式传
    public void SetUploadFilePath(string key, string value)
    {
        // Registered files are attached to the POST form only in AsyncHttpRequest; a repeated key
        // replaces the earlier path.
        m_upload_file_path_list[key] = value;
    }

    public string GetUploadFilePathByKey(string key)
    {
        // Returns an empty string for an unknown key.
        if (!m_upload_file_path_list.ContainsKey(key)) return "";

        return m_upload_file_path_list[key];
    }

    private Thread uploadFileThread = null;
    public void StartToUploadFile()
    {
        if (url == null)
        {
            UnityEngine.Debug.LogError("HttpManager::StartToUploadFile url is null, please check your parament");
            return;
        }

        // Returns early only when both upload_path and paramName are null.
        if (upload_path == null && paramName == null)
        {
            UnityEngine.Debug.LogError("HttpManager::StartToUploadFile upload_path is null, please check your parament");
            return;
        }

        if (contentType == null)
        {
            UnityEngine.Debug.LogWarning("HttpManager::StartToUploadFile Warning: content-type is null, it make causes a mistake,  please check your parament");
        }

        QLog.Log("HttpManager::StartToUploadFile {0}", url);
        // Runs upload on a new thread because HttpUploadFile blocks until the server replies; the
        // result still reaches AsyncHttpResponse through HttpAccessor.OnUpdate.
        uploadFileThread = new Thread(upload, ClientInfo.threadStackSize);
        uploadFileThread.Start();
    }

    private void upload()
    {
        // Every parameter, including sdk_version when it was added, becomes a form field in the
        // multipart body.
        System.Collections.Specialized.NameValueCollection nvc = new System.Collections.Specialized.NameValueCollection();

        var iter = m_params_list.GetEnumerator();
        while (iter.MoveNext())
        {
            KeyValuePair<string, string> item = iter.Current;
            nvc.Add(item.Key, item.Value);
        }

        QLog.Log("HttpManager::upload {0}", url);
        // 必须使用异步调用，不然会卡主UI线程
        HttpAccessor.GetInstance().HttpUploadFile(
            url, 
            upload_path, 
            paramName, 
            contentType, 
            nvc,
            AsyncHttpResponse
            );
    }
}
