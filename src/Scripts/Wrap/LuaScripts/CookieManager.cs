// The program's own CookieManagerSpace.CookieManager: cookies made from Lua and written to a file under the persistent data path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace CookieManagerSpace
{
    public class CookieManager : Singleton<CookieManager>
    {
        public static IntPtr m_state = IntPtr.Zero;

        /// <summary>
        /// Cookies in memory, keyed by name alone and not by domain; every one kept is written
        /// under whichever domain WriteAllCookie is given.
        /// </summary>
        private readonly Dictionary<string, string> m_cookies = new Dictionary<string, string>();

        public static CookieManager sharedCookieManager()
        {
            return GetInstance();
        }

        // Keeps (or replaces) a cookie; false for an empty name.
        public bool CreateCookie(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // A null value is kept as an empty string.
            m_cookies[name] = value ?? string.Empty;
            return true;
        }

        // Writes every cookie kept for the domain, one "domain<TAB>name<TAB>value" line each, replacing that domain's lines.
        public void WriteAllCookie(string domain)
        {
            // Other domains' lines are kept as read; this domain's lines are dropped and rebuilt
            // from memory. With a file holding a<TAB>x<TAB>1 and b<TAB>y<TAB>2 and only z=3 in
            // memory, WriteAllCookie("a") leaves b<TAB>y<TAB>2 and a<TAB>z<TAB>3.
            List<string> lines = ReadOtherDomains(domain);
            foreach (KeyValuePair<string, string> cookie in m_cookies)
            {
                lines.Add(domain + "\t" + cookie.Key + "\t" + cookie.Value);
            }
            WriteLines(lines);
        }

        public void WriteSingleCookie(string domain, string name, string value)
        {
            // The cookie is also kept in memory, so a later WriteAllCookie writes it too.
            CreateCookie(name, value);
            List<string> lines = new List<string>();
            foreach (string line in ReadLines())
            {
                // Drops only the line matching both domain and name, keeps the others in order,
                // and appends the new line last.
                string[] parts = line.Split('\t');
                if (parts.Length >= 2 && parts[0] == domain && parts[1] == name)
                {
                    continue;
                }
                lines.Add(line);
            }
            lines.Add(domain + "\t" + name + "\t" + value);
            WriteLines(lines);
        }

        public string GetCookiePath()
        {
            return Path.Combine(Application.persistentDataPath, "cookies.txt");
        }

        private List<string> ReadOtherDomains(string domain)
        {
            List<string> lines = new List<string>();
            foreach (string line in ReadLines())
            {
                // Matched by ordinal prefix of domain plus a tab, so domain "a" doesn't catch
                // lines of "ab".
                if (!line.StartsWith(domain + "\t", StringComparison.Ordinal))
                {
                    lines.Add(line);
                }
            }
            return lines;
        }

        private string[] ReadLines()
        {
            string path = GetCookiePath();
            // A missing file reads as no lines.
            return File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8) : new string[0];
        }

        private void WriteLines(List<string> lines)
        {
            string path = GetCookiePath();
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // The whole file is rewritten on each call.
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }
    }
}
