// The update flow (UpdateControllerEx's states) as the program runs it: the client boots from MainStart on a copy of the
// shipped data, asks a config server of the test's own (a folder served on 127.0.0.1), and downloads, checks, extracts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using Xunit;

public class UpdateTests
{
    /// <summary>
    /// One entry of the diff list in the config reply. Md5 is what the list claims and need not
    /// match Bytes. With Bytes null, the file is listed with size 0 and nothing is put on the
    /// server, so its download finds no file.
    /// </summary>
    class Served
    {
        public string Path;
        public byte[] Bytes;     // what the server holds; null: nothing there
        public string Md5;       // what the diff list says
        public int Version;
    }

    /// <summary>
    /// Set by Prepare and used by every helper. Data holds the case's StreamingAssets and
    /// PersistentData, Server is the folder served over HTTP, and Url is the base that server paths
    /// are appended to.
    /// </summary>
    static string Data;
    static string Server;
    static string Url;

    static string Md5(byte[] bytes)
    {
        // Gives lower-case hex without dashes, 32 characters, the form written into the file
        // lists.
        using (MD5 md5 = MD5.Create())
            return BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "").ToLower();
    }

    static byte[] Zip(params string[] nameAndText)
    {
        // Takes pairs of entry name and text, so Zip("a", "x", "b", "y") holds two entries. Each
        // entry gets one fixed timestamp so the time of the run doesn't change the bytes or their
        // md5.
        MemoryStream ms = new MemoryStream();
        using (ZipOutputStream zip = new ZipOutputStream(ms))
        {
            for (int i = 0; i < nameAndText.Length; i += 2)
            {
                zip.PutNextEntry(new ZipEntry(nameAndText[i]) { DateTime = new DateTime(2026, 1, 1) });
                byte[] b = Encoding.UTF8.GetBytes(nameAndText[i + 1]);
                zip.Write(b, 0, b.Length);
            }
        }
        return ms.ToArray();
    }

    static Served File(string path, byte[] bytes, int version)
    {
        // The md5 is taken from the bytes at this point; a test can replace Bytes afterwards to
        // serve something other than what the list claims.
        return new Served { Path = path, Bytes = bytes, Md5 = Md5(bytes), Version = version };
    }

    static string Text(string path)
    {
        return System.IO.File.ReadAllText(Path.Combine(Data, path));
    }

    // A copy of the shipped StreamingAssets with the config URL pointed at a server of the test's own, an empty
    // PersistentData; the server's folder is empty until Publish.
    static HttpListener Prepare(string name, string config = "")
    {
        TestWorld.Reset();
        Singleton<DownloadManager>.DestroyInstance();    // its temp-list writer keeps the path of the start that made it
        Util.ClearUrlCache();                            // download URLs of another server, kept by a start that failed
        Data = Path.Combine(TestWorld.Root, "update", name);
        Server = Data + "-server";
        // Folders left by an earlier run of the same case are removed, so each run copies the
        // shipped files afresh and starts with an empty PersistentData and an empty server.
        foreach (string dir in new[] { Data, Server })
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        string shipped = Path.Combine(TestWorld.Checkout(), "Assets", "StreamingAssets");
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            // Substring drops the shipped folder's path and its separator, leaving the relative
            // path to rebuild under the case's own StreamingAssets.
            string target = Path.Combine(Data, "StreamingAssets", file.Substring(shipped.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            System.IO.File.Copy(file, target);
        }
        Directory.CreateDirectory(Path.Combine(Data, "PersistentData"));
        Directory.CreateDirectory(Server);
        HttpListener listener = TestWorld.Serve(Server, out Url);
        // Both config URLs point at this server. The config lines are appended, so a case can set
        // further client options such as download_provider.
        System.IO.File.WriteAllText(Path.Combine(Data, "StreamingAssets", "client_config.txt"),
            "ConfigUrl = " + Url + "config\nConfigUrl2 = " + Url + "config2\nEngineModule.download_store_count = 3\n" + config);
        return listener;
    }

    // The config reply (its JSON part and its MobileTable), the diff list's files under res/ and the remote file list
    // zipped as version/remote/windows_remote_file.zip.
    static void Publish(int version, int zipMode, Dictionary<string, byte[]> remoteFiles, string mobile, params Served[] diff)
    {
        // Each diff entry is listed with its claimed md5, its version and its real size, and only
        // entries with bytes are put under res/. The remote file list gets one entry per
        // remoteFiles pair, all at the published version, and is zipped; the JSON carries that
        // zip's md5 and size.
        StringBuilder list = new StringBuilder();
        int size = 0;
        foreach (Served f in diff)
        {
            list.Append(list.Length > 0 ? "," : "").AppendFormat("\"{0}\":{{\"priority\":0,\"md5\":\"{1}\",\"version\":{2},\"size\":{3}}}",
                f.Path, f.Md5, f.Version, f.Bytes == null ? 0 : f.Bytes.Length);
            size += f.Bytes == null ? 0 : f.Bytes.Length;
            if (f.Bytes != null)
                Put("res/" + f.Path, f.Bytes);
        }
        StringBuilder remote = new StringBuilder();
        foreach (KeyValuePair<string, byte[]> f in remoteFiles)
            remote.Append(remote.Length > 0 ? "," : "").AppendFormat("\"{0}\":{{\"proprity\":0,\"size\":{1},\"md5\":\"{2}\",\"version\":{3}}}",
                f.Key, f.Value.Length, Md5(f.Value), version);
        byte[] remoteZip = Zip("windows_remote_file.json", "{" + remote + "}");
        Put("res/version/remote/windows_remote_file.zip", remoteZip);
        // zip_mode is passed as given, and file_type is zipMode raised to at least 0. So 1 gives 1
        // and 1, 0 gives 0 and 0, and -1, used here with an empty list, gives -1 and 0.
        string json = string.Format("{{\"status\":0,\"zip_mode\":{0},\"diff_file_list\":{{\"size\":{1},\"file_type\":{2},\"list\":{{{3}}}}},\"remote_file_md5\":\"{4}\",\"remote_file_size\":{5}}}",
            zipMode, size, Math.Max(zipMode, 0), list, Md5(remoteZip), remoteZip.Length);
        // mobile is inserted just before the MobileTable's closing brace, so it must begin with a
        // comma, as ", open_dllupdate=1" does. res_root and error_url point at this server.
        string lua = string.Format("MobileTable = {{remote_version={0}, res_root=\"{1}res\", res_root_bak=\"{1}res\", force_update=0, windows_update_url=\"\", error_url=\"{1}error\", open_testin=0, upLoad_clientLog_url=\"\", upLoad_last_clientLog_flag=0, open_urlrewrite=0, open_dllupdate=0, is_open_bugly=0, in_maintain=0, skip_download=0{2}}}",
            version, Url, mobile);
        // The reply wraps the JSON part and the Lua part each in its own start and end markers,
        // one part per line.
        Put("config", Encoding.UTF8.GetBytes("xzg_json_start:" + json + "xzg_json_end\nxzg_lua_start:" + lua + "xzg_lua_end\n"));
    }

    static void Put(string path, byte[] bytes)
    {
        string file = Path.Combine(Server, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        System.IO.File.WriteAllBytes(file, bytes);
    }

    // The scene's objects, as the player makes them; the client then runs its update flow on its own.
    static void Start()
    {
        // Files under Data are left as they are, so a second Start in the same case acts as a
        // restart that sees what the first one wrote.
        TestWorld.Reset();
        Application.SetPaths(Data, Path.Combine(Data, "StreamingAssets"), Path.Combine(Data, "PersistentData"));
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        new GameObject("MainStart").AddComponent<MainStart>();
        TestWorld.Frames(4);    // xClientProxy.Init (frame 3) has made a new state machine
        Time.captureDeltaTime = 0f;    // the flow's timeouts (a config request is sent again after 15 s) run on the clock, as its requests do
    }

    static bool Until(Func<bool> condition, int seconds = 30)
    {
        // Waits in wall-clock time, one frame and a 1 ms sleep per round. It returns the
        // condition's last value for the caller to assert, so false means the time ran out.
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            TestWorld.Frames(1);
            Thread.Sleep(1);
        }
        return condition();
    }

    static bool Finished()
    {
        return Singleton<UpdateControllerEx>.Instance.isUpdateFinish;
    }

    static bool Failed()
    {
        return Singleton<UpdateControllerEx>.Instance.IsUpdateError();
    }

    static string Tip()
    {
        // The loading panel's tip text. Error cases check that it ends with the LoadingError's
        // number in parentheses.
        return Util.GetChild(UILoadPanel.Instance.gameObject, "tipTxt").GetComponent<UnityEngine.UI.Text>().text;
    }

    static bool Exists(string path)
    {
        return System.IO.File.Exists(Path.Combine(Data, path));
    }

    [Fact]
    public void ShippedNoChangeReplyComparesTheVersionsAndFinishes()
    {
        using (Prepare("nochange"))
        {
            // The stub server's files are copied as they are. Its reply gives remote version 100,
            // equal to the shipped local version, so the flow finishes without fetching the remote
            // file list.
            foreach (string file in Directory.GetFiles(Path.Combine(TestWorld.Checkout(), "stubs", "server")))
                System.IO.File.Copy(file, Path.Combine(Server, Path.GetFileName(file)));
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Finished(), Tip());
            Assert.Equal(100, ClientInfo.remoteResVersion);
            Assert.Equal(100, ClientInfo.localResVersion);
            Assert.Equal(ClientInfo.ResRemoteLevel, ClientInfo.ResLocalLevel);
            Assert.False(Exists("PersistentData/version/remote/windows_remote_file.json"), "nothing was downloaded");
        }
    }

    /// <summary>
    /// One zip pack is listed at version 0 in zip mode 1. The flow downloads it, checks it,
    /// extracts both entries into PersistentData, deletes the pack and unzips the remote file list.
    /// That list's version, 101, becomes the files' local version.
    /// </summary>
    [Fact]
    public void ZipPatchIsDownloadedCheckedExtractedAndItsVersionStored()
    {
        using (Prepare("zip"))
        {
            byte[] pack = Zip("misc/note.txt", "patched", "lua/extra.lua", "x = 1");
            Publish(101, 1, new Dictionary<string, byte[]> { { "misc/note.txt", Encoding.UTF8.GetBytes("patched") }, { "lua/extra.lua", Encoding.UTF8.GetBytes("x = 1") } },
                "", File("pack/p101.zip", pack, 0));
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Finished(), Tip());

            Assert.Equal("patched", Text("PersistentData/misc/note.txt"));
            Assert.Equal("x = 1", Text("PersistentData/lua/extra.lua"));
            Assert.False(Exists("PersistentData/pack/p101.zip"), "the extracted pack was deleted");
            Assert.True(Exists("PersistentData/version/remote/windows_remote_file.json"), "the remote file list came unzipped");
            // The removal of tmp_download.json is waited for separately, for up to 5 s.
            Assert.True(Until(() => !Exists("PersistentData/pack/rawpack/tmp_download.json"), 5), "nothing is left to resume");

            Singleton<ResService>.Instance.Reset();    // reads update_res.data again
            Assert.Equal(101, ClientInfo.localResVersion);
            Assert.Equal(101, Singleton<ResService>.Instance.GetLocalDBResVersion("misc/note.txt"));
            Assert.Equal(LocalResourceStatus.READ_PERSISTENTDATA, Singleton<ResService>.Instance.GetLocalResourceStatus("lua/extra.lua"));
        }
    }

    [Fact]
    public void FailedDownloadEndsInItsErrorAndTheNextStartResumesFromTmpDownloadJson()
    {
        // download_provider 1: the WWWDownloader2 workers
        using (Prepare("resume", "download_provider = 1\n"))
        {
            // misc/b.txt is listed but has no bytes on the server, so its download fails with
            // LS_FILE_DOWNLOAD_ERROR. The pending entry is kept in tmp_download.json, and the
            // local version stays at 100.
            byte[] a = Encoding.UTF8.GetBytes("file a"), b = Encoding.UTF8.GetBytes("file b");
            Dictionary<string, byte[]> remote = new Dictionary<string, byte[]> { { "misc/a.txt", a }, { "misc/b.txt", b } };
            Publish(101, 0, remote, "", File("misc/a.txt", a, 101), new Served { Path = "misc/b.txt", Md5 = Md5(b), Version = 101 });
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Failed());
            Assert.EndsWith("(" + (int)LoadingError.LS_FILE_DOWNLOAD_ERROR + ")", Tip());
            Assert.True(Until(() => Exists("PersistentData/pack/rawpack/tmp_download.json") && Text("PersistentData/pack/rawpack/tmp_download.json").Contains("misc/b.txt"), 5));
            Assert.Equal(100, ClientInfo.localResVersion);

            // The server now holds the file, and its reply lists nothing: the list comes from tmp_download.json.
            Publish(101, 0, remote, "");
            // With the file now served, the kept entry downloads on the second start, and the
            // versions move to 101.
            Put("res/misc/b.txt", b);
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Finished(), Tip());
            Assert.Equal("file b", Text("PersistentData/misc/b.txt"));
            Assert.Equal(101, Singleton<ResService>.Instance.GetLocalDBResVersion("misc/b.txt"));
            Assert.Equal(101, ClientInfo.localResVersion);
        }
    }

    [Fact]
    public void WrongMd5AndAZipThatDoesNotExtractEndInTheirErrors()
    {
        using (Prepare("md5"))
        {
            byte[] good = Encoding.UTF8.GetBytes("good");
            // The list claims the md5 of "good" while the server holds other bytes, so the check
            // fails with LS_MD5_NOT_MATCH and the file is not written.
            Served wrong = File("misc/wrong.txt", good, 101);
            wrong.Bytes = Encoding.UTF8.GetBytes("changed on the way");
            Publish(101, 0, new Dictionary<string, byte[]> { { "misc/wrong.txt", good } }, "", wrong);
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Failed());
            Assert.EndsWith("(" + (int)LoadingError.LS_MD5_NOT_MATCH + ")", Tip());
            Assert.False(Exists("PersistentData/misc/wrong.txt"), "a file that fails its check is not written");
        }
        // A second case in the same test, under its own folder name. A file that starts like a zip
        // but isn't one matches its own md5, so it passes the download, then fails extraction with
        // LS_EXTRACT_ERROR, and the version stays at 100.
        using (Prepare("badzip"))
        {
            byte[] broken = Encoding.UTF8.GetBytes("PK this is no zip");
            Publish(101, 1, new Dictionary<string, byte[]>(), "", File("pack/broken.zip", broken, 0));
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Failed());
            Assert.EndsWith("(" + (int)LoadingError.LS_EXTRACT_ERROR + ")", Tip());
            Assert.Equal(100, ClientInfo.localResVersion);
        }
    }

    [Fact]
    public void UnreachableConfigEndsInConfigErrorOnlyAfterTheResends()
    {
        using (Prepare("noconfig"))
        {
            Start();    // the server holds no config: every request gets 404
            // Each frame now advances one second of game time. The first 40 s must pass with no
            // error, and the error must then come no sooner than 45 s after entry.
            Time.captureDeltaTime = 1f;
            try
            {
                float entered = Time.time;
                while (Time.time - entered < 40)
                {
                    TestWorld.Frames(1);
                    Thread.Sleep(2);
                    Assert.False(Failed(), "no error before the resends");
                }
                Assert.True(Until(Failed, 30));
                Assert.True(Time.time - entered >= 45, "three resends, 15 s apart, came first: " + (Time.time - entered));
                Assert.EndsWith("(" + (int)LoadingError.LS_CONFIG_FILE_ERROR + ")", Tip());
            }
            finally
            {
                // Puts back the 0.1 s step the other tests use, even after a failed assert.
                Time.captureDeltaTime = 0.1f;
            }
        }
    }

    [Fact]
    public void FirstRunStoresThePackedVersionAndAReinstallResetsIt()
    {
        using (Prepare("reinstall"))
        {
            // Zip mode -1 with an empty list is a reply with nothing to download. The first run
            // stores the shipped package's version 100 and level 50 as the origin.
            Publish(100, -1, new Dictionary<string, byte[]>(), "");
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Finished(), Tip());
            ResService res = Singleton<ResService>.Instance;
            Assert.False(res.CheckFirstEnterGame());
            Assert.Equal(100, res.GetOriginVersion());
            Assert.Equal(50, res.GetOriginLevel());

            // A package of version 102 installed over it, with a download of the old version left to resume.
            System.IO.File.WriteAllText(Path.Combine(Data, "StreamingAssets/version/version.txt"), "102_x");
            System.IO.File.WriteAllText(Path.Combine(Data, "PersistentData/pack/rawpack/tmp_download.json"), "{}");
            Publish(102, -1, new Dictionary<string, byte[]>(), "");
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Finished(), Tip());
            Assert.Equal(102, res.GetOriginVersion());
            Assert.Equal(102, ClientInfo.localResVersion);
            Assert.Equal(-1, res.GetTempVersion());
            Assert.False(Exists("PersistentData/pack/rawpack/tmp_download.json"));
        }
    }

    [Fact]
    public void ExportWritesThePackedBundlesWithoutTheirOffsetAndMarksIt()
    {
        using (Prepare("export"))
        {
            // A packed StreamingAssets: each bundle under an obfuscated name, after a 4-byte offset, listed in infox
            // and in the packed and remote file lists.
            string sa = Path.Combine(Data, "StreamingAssets");
            // Every shipped bundle becomes a file in StreamingAssets named by the md5 of its
            // relative key, with four zero bytes before its content. infox maps "/key" to that
            // name with offset 4, local_res.json lists the key at version 1, and the remote list
            // lists it at version 3.
            string bundles = Path.Combine(sa, "assetbundle");
            StringBuilder infox = new StringBuilder("{\"offset\":\"4\",\"t\":\"777\",\"size\":\"100\"");
            StringBuilder local = new StringBuilder(), remote = new StringBuilder();
            foreach (string file in Directory.GetFiles(bundles, "*", SearchOption.AllDirectories))
            {
                // Keys use forward slashes whatever the platform's separator, matching how the
                // asserts name them.
                string key = file.Substring(sa.Length + 1).Replace('\\', '/');
                byte[] bytes = System.IO.File.ReadAllBytes(file);
                string name = Md5(Encoding.UTF8.GetBytes(key));
                byte[] packed = new byte[4 + bytes.Length];
                bytes.CopyTo(packed, 4);
                System.IO.File.WriteAllBytes(Path.Combine(sa, name), packed);
                infox.AppendFormat(",\"/{0}\":\"{1}\"", key, name);
                local.AppendFormat("{0}\"{1}\":{{\"version\":1,\"md5\":\"{2}\"}}", local.Length > 0 ? "," : "", key, Md5(bytes));
                remote.AppendFormat("{0}\"{1}\":{{\"proprity\":0,\"size\":{2},\"md5\":\"{3}\",\"version\":3}}", remote.Length > 0 ? "," : "", key, bytes.Length, Md5(bytes));
            }
            // The shader bundle's bytes are kept before the folder is deleted, to compare with the
            // exported copy.
            byte[] shaderex = System.IO.File.ReadAllBytes(Path.Combine(bundles, "windows/shader/shaderex"));
            Directory.Delete(bundles, true);
            System.IO.File.WriteAllText(Path.Combine(sa, "infox"), infox + "}");
            System.IO.File.WriteAllText(Path.Combine(sa, "pack/rawpack/local_res.json"), "{" + local + "}");
            System.IO.File.WriteAllText(Path.Combine(sa, "version/remote/windows_remote_file.json"), "{" + remote + "}");
            Publish(100, -1, new Dictionary<string, byte[]>(), "");
            try
            {
                Start();
                Assert.True(Until(() => Finished() || Failed()), "the flow ended");
                Assert.True(Finished(), Tip());
                // The export writes each bundle to its key under PersistentData without the four
                // leading bytes. After a reset, the version comes from the remote list's 3, not
                // the packed list's 1.
                Assert.Equal(shaderex, System.IO.File.ReadAllBytes(Path.Combine(Data, "PersistentData/assetbundle/windows/shader/shaderex")));
                Assert.True(Exists("PersistentData/assetbundle/windows/ugui/uiprefab/first_loading_view/first_loading_view_f2"));
                Assert.True(Singleton<ResService>.Instance.HasExportStreamingAsset());
                Singleton<ResService>.Instance.Reset();
                Assert.Equal(3, Singleton<ResService>.Instance.GetLocalDBResVersion("assetbundle/windows/shader/shaderex"));
            }
            finally
            {
                // AssetBundleConfig's name map, offset and pack time are static and were set from
                // this case's infox, so they are put back to empty values; logging is switched
                // back on as well.
                AssetBundleConfig.nameMap = new Dictionary<string, string>();
                AssetBundleConfig.Offset = 0;
                AssetBundleConfig.PackTime = 0;
                UnityEngine.Debug.unityLogger.logEnabled = true;
            }
        }
    }

    [Fact]
    public void DllSwapWritesDllStatusAndMovesX3dThenTheNextStartReportsTheUpdate()
    {
        using (Prepare("dll"))
        {
            // open_dllupdate=1 is set in the MobileTable, with an x3d.bytes already in
            // PersistentData. The flow writes dll_status with Replace true, renames the file to
            // x3d.bytes.new, and stops at a restart confirm instead of finishing.
            Publish(100, -1, new Dictionary<string, byte[]>(), ", open_dllupdate=1");
            string x3d = Path.Combine(Data, "PersistentData/misc/windows/x3d.bytes");
            Directory.CreateDirectory(Path.GetDirectoryName(x3d));
            System.IO.File.WriteAllText(x3d, "new dll");
            Start();
            Assert.True(Until(() => Exists("PersistentData/dll_status.txt")), "the update finished with a new dll");
            Assert.Equal("{\"Replace\":true,\"Update\":false}", Text("PersistentData/dll_status.txt"));
            Assert.False(System.IO.File.Exists(x3d));
            Assert.Equal("new dll", Text("PersistentData/misc/windows/x3d.bytes.new"));
            TestWorld.Frames(5);
            Assert.False(Finished(), "it waits for the restart instead of starting Lua");
            Assert.True(Util.GetChild(UILoadPanel.Instance.gameObject, "confirmPanel").activeSelf, "the restart confirm is shown");

            // The next start, as after a restart, finishes and reports the status as Update true
            // with Replace false.
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Finished(), Tip());
            Assert.Equal("{\"Replace\":false,\"Update\":true}", Text("PersistentData/dll_status.txt"));
        }
    }

    static object LuaGlobal(string table, string key)
    {
        // Reads a field of a global Lua table. It is null until the Lua code sets it, which is
        // what the waits below poll for.
        return Singleton<LuaScriptMgr>.Instance.GetLuaTable(table)[key];
    }

    [Fact]
    public void LevelPackFromLuaIsListedDownloadedCheckedAndExtracted()
    {
        using (Prepare("level"))
        {
            byte[] pack = Zip("map/level60.txt", "level 60");
            string md5 = Md5(pack);
            // The packed remote file list names the level's file with priority 60 and version 7;
            // size 8 is the length of "level 60".
            System.IO.File.WriteAllText(Path.Combine(Data, "StreamingAssets/version/remote/windows_remote_file.json"),
                "{\"map/level60.txt\":{\"proprity\":60,\"size\":8,\"md5\":\"" + Md5(Encoding.UTF8.GetBytes("level 60")) + "\",\"version\":7}}");
            Publish(100, -1, new Dictionary<string, byte[]>(), "");
            Put("res/pack/level60.zip", pack);
            // The level list is a static file here, giving for level 60 the pack's path under res
            // and the pack's md5.
            Put("control/level_pack.php", Encoding.UTF8.GetBytes("{\"60\":{\"url\":\"pack/level60.zip\",\"md5\":\"" + md5 + "\"}}"));
            Start();
            Assert.True(Until(() => Finished() || Failed()), "the flow ended");
            Assert.True(Finished(), Tip());
            try
            {
                // Lua chains the calls through its callbacks. The list's reply yields the url and
                // md5 through a pattern, where each doubled quote is one quote in the verbatim
                // string. The download callback passes the saved path to ExtractZip, and each step
                // records its result in LevelTest.
                Singleton<LuaScriptMgr>.Instance.DoString(@"LevelTest = {}
                    local m = LevelZipManager.GetInstance()
                    m:GetAvailableZip(function(json, ok)
                        LevelTest.listed = ok
                        local url, md5 = string.match(json, '""url"":""([^""]+)"",""md5"":""(%x+)""')
                        m:DownloadLevelZip(url, md5, function(id, path, size, ok)
                            LevelTest.size = size
                            m:ExtractZip({ path }, function(done) LevelTest.extracted = done end)
                        end)
                    end)");
                Assert.True(Until(() => LuaGlobal("LevelTest", "extracted") != null, 10), "Lua's callbacks ran");
                Assert.Equal(true, LuaGlobal("LevelTest", "listed"));
                Assert.Equal((double)pack.Length, Convert.ToDouble(LuaGlobal("LevelTest", "size")));
                Assert.Equal(true, LuaGlobal("LevelTest", "extracted"));
                Assert.Equal("level 60", Text("PersistentData/map/level60.txt"));
                // Extraction deletes the pack, records its md5 in remote_pack_info.json, and gives
                // the file version 7 from the remote list.
                Assert.False(Exists("PersistentData/pack/level60.zip"));
                Assert.Contains(md5, Text("PersistentData/pack/remote_pack_info.json"));
                Assert.Equal(7, Singleton<ResService>.Instance.GetLocalDBResVersion("map/level60.txt"));
                // A pack whose md5 does not match calls back a failure and is not kept.
                Singleton<LuaScriptMgr>.Instance.DoString(@"LevelZipManager.GetInstance():DownloadLevelZip('pack/level60.zip', '00000000000000000000000000000000',
                    function(id, path, size, ok) LevelTest.ok = ok end)");
                Assert.True(Until(() => LuaGlobal("LevelTest", "ok") != null, 10), "Lua's callback ran");
                Assert.Equal(false, LuaGlobal("LevelTest", "ok"));
                Assert.False(Exists("PersistentData/pack/level60.zip"));
            }
            finally
            {
                // LevelTest is a global in the shared Lua state, so it is cleared whatever the
                // outcome.
                Singleton<LuaScriptMgr>.Instance.DoString("LevelTest = nil");
            }
        }
    }

    [Fact]
    public void AnUploadHandsTheServersReplyToItsCallback()
    {
        string folder = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // The served folder holds a file named reply, which is what the upload's request to url +
        // "reply" gets back as its text.
        System.IO.File.WriteAllText(Path.Combine(folder, "reply"), "saved");
        string file = Path.Combine(folder, "up.txt");
        System.IO.File.WriteAllText(file, "file body");
        string url;
        using (HttpListener server = TestWorld.Serve(folder, out url))
        {
            HttpAccessor http = new HttpAccessor();
            string content = null;
            // The callback only stores the reply's Content; the test expects it to have run by the
            // end of a single OnUpdate.
            http.HttpUploadFile(url + "reply", file, "file", "text/plain", new System.Collections.Specialized.NameValueCollection(), r => content = r.Content);
            http.OnUpdate();
            Assert.Equal("saved", content);
        }
    }

    // HttpAccessor inflates a reply sent with Content-Encoding gzip, as a config server may send it.
    [Fact]
    public void GzipConfigReplyIsInflated()
    {
        using (Prepare("gzip"))
        {
            Publish(100, -1, new Dictionary<string, byte[]>(), "");
            MemoryStream zipped = new MemoryStream();
            using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(zipped, System.IO.Compression.CompressionMode.Compress))
            {
                byte[] config = System.IO.File.ReadAllBytes(Path.Combine(Server, "config"));
                gz.Write(config, 0, config.Length);
            }
            // The GZipStream was disposed before ToArray, so its trailer is in the body.
            byte[] body = zipped.ToArray();
            // Binding port 0 lets the system pick a free port; the probe is stopped so the
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (HttpListener gzip = new HttpListener())
            {
                gzip.Prefixes.Add(url);
                gzip.Start();
                // The thread answers every request with the same gzipped config and a
                // Content-Encoding gzip header. GetContext throws once the listener is disposed,
                // which ends the thread.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext c = gzip.GetContext();
                            c.Response.AddHeader("Content-Encoding", "gzip");
                            c.Response.OutputStream.Write(body, 0, body.Length);
                            c.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true }.Start();
                // Both config URLs now lead to the gzip server alone.
                System.IO.File.WriteAllText(Path.Combine(Data, "StreamingAssets", "client_config.txt"), "ConfigUrl = " + url + "config\nConfigUrl2 = " + url + "config\n");
                Start();
                Assert.True(Until(() => Finished() || Failed()), "the flow ended");
                Assert.True(Finished(), Tip());
                // The res root still names the Prepare server, because the config body, made by
                // Publish, points res_root there.
                Assert.Equal(Url + "res", ClientInfo.resRoot);
            }
        }
    }
}
