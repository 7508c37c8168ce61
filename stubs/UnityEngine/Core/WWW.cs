// Stand-in for the Unity engine: WWW and WWWForm. Real reads over file:// and http(s)://, done on a worker thread;
// coroutines wait on a WWW until isDone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_Url;
        readonly byte[] m_PostData;
        readonly Dictionary<string, string> m_RequestHeaders;
        readonly object m_Lock = new object();
        volatile bool m_IsDone;
        volatile bool m_Disposed;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        long m_Received;
        long m_Expected = -1;
        float m_UploadProgress;
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        AssetBundle m_AssetBundle;
        HttpWebRequest m_Request;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url ?? string.Empty;
            m_PostData = postData;
            m_RequestHeaders = headers == null ? new Dictionary<string, string>() : new Dictionary<string, string>(headers);
            ThreadPool.QueueUserWorkItem(_ => Fetch());
        }

        [Obsolete("This overload is deprecated. Use UnityEngine.WWW.WWW(string, byte[], System.Collections.Generic.Dictionary<string, string>) instead.")]
        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDictionary(headers))
        {
        }

        static Dictionary<string, string> ToDictionary(Hashtable headers)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (headers != null)
            {
                foreach (DictionaryEntry e in headers)
                    d[e.Key.ToString()] = e.Value == null ? string.Empty : e.Value.ToString();
            }
            return d;
        }

        /// <summary>
        /// Every overload ignores version, hash and crc: nothing is cached and each call starts a
        /// new download, unlike Unity, which keeps downloaded asset bundles in a cache keyed by
        /// version or hash and checks the CRC.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            return new WWW(url);
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
        {
            return new WWW(url);
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc)
        {
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return EscapeURL(s, Encoding.UTF8);
        }

        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null)
                return null;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c >= '0' && c <= '9' || c == '-' || c == '_' || c == '.' || c == '*')
                    sb.Append(c);
                else if (c == ' ')
                    sb.Append('+');
                else
                    sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s)
        {
            return UnEscapeURL(s, Encoding.UTF8);
        }

        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null)
                return null;
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+')
                    bytes.Add((byte)' ');
                else if (c == '%' && i + 2 < s.Length)
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    bytes.AddRange(e.GetBytes(c.ToString()));
            }
            return e.GetString(bytes.ToArray());
        }

        void Fetch()
        {
            try
            {
                Uri uri;
                if (m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    FetchFile(FilePath(m_Url));
                else if (Uri.TryCreate(m_Url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    FetchHttp(uri);
                else if (Uri.TryCreate(m_Url, UriKind.Absolute, out uri) && uri.IsFile)
                    FetchFile(uri.LocalPath);
                else
                    m_Error = "<url> malformed";
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            finally
            {
                m_IsDone = true;
            }
        }

        static string FilePath(string url)
        {
            string p = url.Substring("file://".Length);
            if (p.Length >= 3 && p[0] == '/' && p[2] == ':')
                p = p.Substring(1);
            return Uri.UnescapeDataString(p);
        }

        void FetchFile(string path)
        {
            if (!File.Exists(path))
            {
                m_Error = "Couldn't open file " + path;
                return;
            }
            using (FileStream fs = File.OpenRead(path))
            {
                m_Expected = fs.Length;
                Read(fs);
            }
        }

        void FetchHttp(Uri uri)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
            m_Request = req;
            req.Method = m_PostData != null ? "POST" : "GET";
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            foreach (KeyValuePair<string, string> h in m_RequestHeaders)
            {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    req.ContentType = h.Value;
                else if (string.Equals(h.Key, "User-Agent", StringComparison.OrdinalIgnoreCase))
                    req.UserAgent = h.Value;
                else if (string.Equals(h.Key, "Accept", StringComparison.OrdinalIgnoreCase))
                    req.Accept = h.Value;
                else
                    req.Headers[h.Key] = h.Value;
            }
            if (m_PostData != null)
            {
                if (req.ContentType == null)
                    req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = m_PostData.Length;
                using (Stream s = req.GetRequestStream())
                    s.Write(m_PostData, 0, m_PostData.Length);
            }
            m_UploadProgress = 1f;
            HttpWebResponse resp;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException e)
            {
                resp = e.Response as HttpWebResponse;
                if (resp == null)
                {
                    m_Error = e.Message;
                    return;
                }
            }
            using (resp)
            {
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers["STATUS"] = "HTTP/" + resp.ProtocolVersion + " " + (int)resp.StatusCode + " " + resp.StatusDescription;
                foreach (string key in resp.Headers.AllKeys)
                    headers[key.ToUpperInvariant()] = resp.Headers[key];
                m_ResponseHeaders = headers;
                m_Expected = resp.ContentLength;
                using (Stream s = resp.GetResponseStream())
                    Read(s);
                int code = (int)resp.StatusCode;
                if (code >= 400)
                    m_Error = code + " " + resp.StatusDescription;
            }
        }

        void Read(Stream s)
        {
            MemoryStream ms = new MemoryStream();
            byte[] buffer = new byte[65536];
            int n;
            while (!m_Disposed && (n = s.Read(buffer, 0, buffer.Length)) > 0)
            {
                ms.Write(buffer, 0, n);
                Interlocked.Add(ref m_Received, n);
            }
            lock (m_Lock)
                m_Bytes = ms.ToArray();
        }

        public override bool keepWaiting
        {
            get { return !m_IsDone; }
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public string url
        {
            get { return m_Url; }
        }

        public string error
        {
            get { return m_IsDone ? m_Error : null; }
        }

        public float progress
        {
            get
            {
                if (m_IsDone)
                    return 1f;
                long expected = m_Expected;
                return expected > 0 ? Math.Min(0.99f, (float)Interlocked.Read(ref m_Received) / expected) : 0f;
            }
        }

        public float uploadProgress
        {
            get { return m_IsDone ? 1f : m_UploadProgress; }
        }

        public int bytesDownloaded
        {
            get { return (int)Interlocked.Read(ref m_Received); }
        }

        /// <summary>
        /// The value is stored but never read in this stub, unlike Unity, where it sets the
        /// priority of the asset bundle decompression thread.
        /// </summary>
        public ThreadPriority threadPriority { get; set; }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                if (!m_IsDone)
                    throw new UnityException("WWW is not finished downloading yet");
                return m_ResponseHeaders;
            }
        }

        public byte[] bytes
        {
            get
            {
                if (!m_IsDone)
                    throw new UnityException("WWW is not ready downloading yet");
                lock (m_Lock)
                    return m_Bytes;
            }
        }

        public int size
        {
            get { return bytes.Length; }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
                    return Encoding.UTF8.GetString(b, 3, b.Length - 3);
                return Encoding.UTF8.GetString(b);
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (m_IsDone && m_Error == null)
                    t.LoadImage(bytes);
                return t;
            }
        }

        /// <summary>
        /// Returns the same readable texture as the texture property, unlike Unity, which gives a
        /// texture that is not readable from script.
        /// </summary>
        public Texture2D textureNonReadable
        {
            get { return texture; }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (tex != null && m_IsDone && m_Error == null)
                tex.LoadImage(bytes);
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null && m_IsDone && m_Error == null)
                    m_AssetBundle = AssetBundle.Parse(bytes, 0, Path.GetFileName(m_Url), false);
                return m_AssetBundle;
            }
        }

        public void Dispose()
        {
            m_Disposed = true;
            HttpWebRequest r = m_Request;
            if (r != null && !m_IsDone)
            {
                try
                {
                    r.Abort();
                }
                catch (Exception)
                {
                }
            }
        }
    }

    public class WWWForm
    {
        readonly List<byte[]> m_FormData = new List<byte[]>();
        readonly List<string> m_FieldNames = new List<string>();
        readonly List<string> m_FileNames = new List<string>();
        readonly List<string> m_Types = new List<string>();
        readonly string m_Boundary;
        bool m_ContainsFiles;

        public WWWForm()
        {
            m_Boundary = "----UnityStandIn" + Guid.NewGuid().ToString("N").Substring(0, 24);
        }

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, Encoding.UTF8);
        }

        public void AddField(string fieldName, string value, Encoding e)
        {
            m_FieldNames.Add(fieldName);
            m_FileNames.Add(null);
            m_FormData.Add(e.GetBytes(value ?? string.Empty));
            m_Types.Add("text/plain; charset=\"" + e.WebName + "\"");
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, null, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            AddBinaryData(fieldName, contents, fileName, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_ContainsFiles = true;
            m_FieldNames.Add(fieldName);
            m_FileNames.Add(fileName ?? fieldName + ".dat");
            m_FormData.Add(contents ?? new byte[0]);
            m_Types.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_ContainsFiles ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                if (m_ContainsFiles)
                {
                    for (int i = 0; i < m_FormData.Count; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("--").Append(m_Boundary).Append("\r\n");
                        sb.Append("Content-Disposition: form-data; name=\"").Append(m_FieldNames[i]).Append('"');
                        if (m_FileNames[i] != null)
                            sb.Append("; filename=\"").Append(m_FileNames[i]).Append('"');
                        sb.Append("\r\nContent-Type: ").Append(m_Types[i]).Append("\r\n\r\n");
                        byte[] head = Encoding.UTF8.GetBytes(sb.ToString());
                        ms.Write(head, 0, head.Length);
                        ms.Write(m_FormData[i], 0, m_FormData[i].Length);
                        ms.Write(new byte[] { 13, 10 }, 0, 2);
                    }
                    byte[] tail = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
                    ms.Write(tail, 0, tail.Length);
                }
                else
                {
                    for (int i = 0; i < m_FormData.Count; i++)
                    {
                        string pair = (i > 0 ? "&" : string.Empty) + WWW.EscapeURL(m_FieldNames[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(m_FormData[i]));
                        byte[] b = Encoding.UTF8.GetBytes(pair);
                        ms.Write(b, 0, b.Length);
                    }
                }
                return ms.ToArray();
            }
        }
    }
}
