/*
 * Uploads a file as a form POST and downloads an image to disk through Unity's WWW, each running
 * as a coroutine started via xClientProxy. Parameters set with SetParams are shared by both: they
 * become form fields for an upload and a query string for a download. Each finished transfer
 * reports to the Lua callback given at its start and then disposes that callback, so every
 * transfer needs a new one.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using System.Collections;

public class UploadFile
{
    Dictionary<string, string> m_params_list = new Dictionary<string, string>();
    /// <summary>
    /// Default multipart field name, file name and MIME type, used until SetUploadFileParam
    /// replaces them.
    /// </summary>
    string FieldName = "myFile";
    string TargetFileName = "head.jpg";
    string MimeType = "image/jpg";

    // 下载请求处理
    string DownloadPath;
    LuaFunction UploadCallback;
    LuaFunction DownloadCallback = null;

    public UploadFile()
    {
        m_params_list.Clear();
        UploadCallback = null;
    }

    ~UploadFile()
    {
        m_params_list = null;
    }

    IEnumerator PostData(WWW www)
    {
        // Suspends the coroutine until the WWW transfer finishes.
        yield return www;
        if (www.error != null)
        {
            QLog.Log("UploadFile error : {0}", www.error);
            if (UploadCallback != null)
            {
                // Failure calls the callback with false and the error text; success calls it with
                // true only. The WWW is disposed either way.
                UploadCallback.Call(false, www.error);
                UploadCallback.Dispose();
            }
            www.Dispose();
        }
        else
        {
            QLog.Log("UploadFile : {0}", www.text);
            if (UploadCallback != null)
            {
                UploadCallback.Call(true);
                UploadCallback.Dispose();
            }
            www.Dispose();
        }
    }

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

    public void SetUploadFileParam(string fieldName, string targetFileName, string mimeType)
    {
        FieldName = fieldName;
        TargetFileName = targetFileName;
        MimeType = mimeType;
    }

    public void StartUploadFile(string url, string fileName, LuaFunction callBack)
    {
        byte[] uploadData = null;
        if (File.Exists(fileName))
        {
            // The whole file is read into memory before the form is built.
            uploadData = File.ReadAllBytes(fileName);
        }
        else
        {
            QLog.Log("Warning file:{0} is null", fileName);
            // A missing file returns without calling the callback.
            return;
        }

        WWWForm form = new WWWForm();
        var iter = m_params_list.GetEnumerator();
        while (iter.MoveNext())
        {
            form.AddField(iter.Current.Key, iter.Current.Value);
        }

        // The file bytes are sent under FieldName with TargetFileName and MimeType, not the local
        // file name.
        form.AddBinaryData(FieldName, uploadData, TargetFileName, MimeType);
        // Stored in a field, so a second upload started before the first ends replaces the
        // callback the first will call.
        UploadCallback = callBack;

        WWW Utf8Post = new WWW(url, form);
        xClientProxy.StartCoroutineFunc(PostData(Utf8Post));
    }

    public void StartDownLoadFile(string url, LuaFunction callback, string downLoadPath)
    {
        bool isFirst = true;
        var iter = m_params_list.GetEnumerator();
        while (iter.MoveNext())
        {
            KeyValuePair<string, string> item = iter.Current;
            if (isFirst == true)
            {
                // Parameters are added without URL encoding, as "?k=v" and then "&k=v".
                url = string.Format("{0}?{1}={2}", url, item.Key, item.Value);
                isFirst = false;
            }
            else
            {
                url = string.Format("{0}&{1}={2}", url, item.Key, item.Value);
            }
        }

        DownloadCallback = callback;
        DownloadPath = downLoadPath;
        WWW Utf8Post = new WWW(url);
        xClientProxy.StartCoroutineFunc(LoadData(Utf8Post));
    }

    IEnumerator LoadData(WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            QLog.Log("DownLoadFile error : {0}  url : {1}", www.error, www.url);
            if (DownloadCallback != null)
            {
                DownloadCallback.Call(false, www.error);
                DownloadCallback.Dispose();
            }
            www.Dispose();
        }
        else
        {
            // The response is decoded as a texture and re-encoded as PNG before it is written to
            // DownloadPath, whatever format the server sent.
            Texture2D texture = www.texture;
            if (texture != null)
            {
                File.WriteAllBytes(DownloadPath, texture.EncodeToPNG());
            }

            if (DownloadCallback != null)
            {
                // Success is reported even when no texture was written.
                DownloadCallback.Call(true);
                DownloadCallback.Dispose();
            }
            www.Dispose();
        }
    }
}
