/*
 * Drives the config-request step of the loading state machine. On entry it checks storage and
 * network, then sends a GET carrying client version data. OnStateUpdate polls for the network,
 * animates the tip text and resends on timeout, first to ClientInfo.ConfigUrl and later to
 * ConfigUrl2. MobileConfigCallBack reads the reply as JSON for the diff list and as a Lua script
 * that fills MobileTable, copies its settings into ClientInfo and picks the next step.
 * DoUpdateStaff, the ResourceCheck coroutine and GoToDownload then narrow the diff list and hand
 * off to download, extract, finish or an error through UpdateControllerEx.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using LitJson;
using StateMachine;
using UnityEngine;

public class ConfigRequestState : StateMachine.GameStatePredependency.IGameStateListner
{
    /// <summary>
    /// Base tip text. The default is replaced by the localized request_mobile_config string when
    /// ClientInfo finds one, and OnStateUpdate appends dots to it.
    /// </summary>
    private string _tipsConfig = string.Empty;
    /// <summary>
    /// Set only after a reply has been parsed and its Lua script run. It stops the timed resends,
    /// and later replies return before touching MobileTable again.
    /// </summary>
    private bool _bConfigResponsed;
    /// <summary>
    /// Counts 404 replies across all sends; the fourth one ends the state with a config-file error.
    /// </summary>
    private int _bConfigResponseFailedTimes;

    /// <summary>
    /// Seconds since the tip dots last changed.
    /// </summary>
    private float _processTime;
    /// <summary>
    /// Seconds since the last send without a parsed reply; it drives the 15 s resend and, below 10
    /// s, the progress bar.
    /// </summary>
    private float _requestTime;
    /// <summary>
    /// Number of dots to show next. It cycles so that after six dots it shows one dot again.
    /// </summary>
    private int _pointCount;
    private bool _resendConfig;
    private float _resendConfigTime;
    private bool _isConfirmingUpdate;
    
    /// <summary>
    /// Timed resends made so far: 0 and 1 go to ConfigUrl, 2 and 3 go to ConfigUrl2, and at 4 the
    /// state errors out.
    /// </summary>
    private int _requestCount;

    /// <summary>
    /// Stays false while offline, so OnStateUpdate polls reachability instead of timing requests.
    /// </summary>
    private bool _networkStatus; // false: internet is unreachable, true: reachable
    /// <summary>
    /// Failed reachability checks, made every 3 s; 60 of them, about 180 s, lead to the no-internet
    /// error.
    /// </summary>
    private int _checkNetworkCount;
    private float _checkNetworkTime;

    public string StateName
    {
        get
        {
            return "ConfigRequest";
        }
    }

    /// <summary>
    /// Resets the per-entry counters, then fails at once when storage is unusable.
    /// </summary>
    public override void OnStateEnter(StateMachineState pCurState)
    {
        QLog.Log("Enter State: {0}", StateName);
        _tipsConfig = "正在发送更新请求";
        ClientInfo.ReadLoadingModuleString("request_mobile_config", ref _tipsConfig);
        _bConfigResponsed = false;
        _bConfigResponseFailedTimes = 0;
        _resendConfig = false;
        _requestCount = 0;
        _networkStatus = false;
        _checkNetworkCount = 0;
        _checkNetworkTime = 0;
        if (!Unity3DHelper.checkSDCardUsable())
        {
            Singleton<UpdateControllerEx>.Instance.ToUpdateError(LoadingError.LS_SD_CARD_UNMOUNT);
        }
        else
        {
            UILoadPanel.Instance.ShowTips(_tipsConfig);

            // Returning here leaves _networkStatus false, which hands the retry to the polling
            // branch of OnStateUpdate.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                QLog.Log("network is not reachable.");
                return;
            }

            _networkStatus = true;
            // Download and resource services are reset and restarted before the request.
            // OnStateUpdate runs the same sequence when the network comes back.
            Singleton<DownloadManager>.GetInstance().Reset();
            Singleton<ResService>.GetInstance().StopDownloadOrWriteFile();
            Singleton<ResService>.GetInstance().Start();
            StartMobileConfigReqGet(ClientInfo.ConfigUrl);
        }
    }

    public override void OnStateQuit(StateMachineState pCurState)
    {
        QLog.Log("Quit State: {0}", StateName);
    }

    public override void OnStateUpdate(StateMachineState pCurState, float elapseTime)
    {
        // Tip animation: after more than a second it shows the base tip plus _pointCount dots. At
        // 6 it shows six dots, resets to 0, and the increment makes the next tick show one dot, so
        // the dotless form appears only on the first tick.
        _processTime += Time.deltaTime;
        if (_processTime > 1.0f && !_isConfirmingUpdate)
        {
            string text = string.Empty;
            for (int i = 0; i < _pointCount; i++)
            {
                text += ".";
            }

            if (_pointCount >= 6)
            {
                _pointCount = 0;
            }

            UILoadPanel.Instance.ShowTips(_tipsConfig + text);
            _processTime = 0.0f;
            _pointCount++;
        }
        
        // While offline, reachability is checked every 3 s, and a success runs the same
        // reset-and-send as OnStateEnter. The early return keeps the request timeout below from
        // counting during this time.
        if (!_networkStatus)
        {
            if (_checkNetworkCount < 60)
            {
                _checkNetworkTime += Time.deltaTime;
                if (_checkNetworkTime > 3.0f)
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        _networkStatus = true;
                        Singleton<DownloadManager>.GetInstance().Reset();
                        Singleton<ResService>.GetInstance().StopDownloadOrWriteFile();
                        Singleton<ResService>.GetInstance().Start();
                        StartMobileConfigReqGet(ClientInfo.ConfigUrl);
                    }
                    else
                    {
                        _checkNetworkCount++;
                        _checkNetworkTime = 0;
                    }
                }
            }
            else
            {
                // Reached after 60 failed checks. Nothing here resets the count, so this call
                // repeats on every update while this state keeps being updated.
                Singleton<UpdateControllerEx>.Instance.ToUpdateError(LoadingError.LS_NO_INTERNET_ERROR);
            }
            return;
        }
        
        // Request timeout: each 15 s without a parsed reply triggers a resend. Traced from zero,
        // it resends at 15 and 30 s to ConfigUrl and at 45 and 60 s to ConfigUrl2, then raises the
        // error at 75 s.
        if (!_bConfigResponsed)
        {
            _requestTime += Time.deltaTime;
            if (_requestTime > 15.0f)
            {
                if (_requestCount >= 4)
                {
                    Singleton<UpdateControllerEx>.Instance.ToUpdateError(LoadingError.LS_CONFIG_FILE_ERROR);
                }
                else
                {
                    if (_requestCount <= 1)
                    {
                        StartMobileConfigReqGet(ClientInfo.ConfigUrl);
                    }
                    else
                    {
                        StartMobileConfigReqGet(ClientInfo.ConfigUrl2);
                    }
                    _requestCount++;
                    _requestTime = 0.0f;
                }
            }
            else if (_requestTime < 10)
            {
                // Below 10 s the bar moves from 0 to 0.1; for example, 5 s gives 0.05. This
                // matches the 0.1 set when a reply is accepted.
                UILoadPanel.Instance.SetProcess(_requestTime / 100f);
            }
        }
    }

    public override void Free()
    {
    }

    /// <summary>
    /// Builds the query URL from configUrl and client state and sends it with MobileConfigCallBack
    /// as the handler. When AuditManager's pre-check returns true, it returns without sending.
    /// </summary>
    public void StartMobileConfigReqGet(string configUrl)
    {
        if (AuditManager.Instance.PreCheckAppleAuduit())
            return;
        
        // Booleans are sent as 1 or 0, and engine_version is a fixed constant rather than a value
        // read from ClientInfo.
        string strUrl = string.Format("{0}?ditch_name={1}&os_type={2}&local_res_version={3}&level={4}&sdk_version={5}&channel_id={6}&client_uid={7}&local_level={8}&engine_version={9}&skip_update={10}&plat_name={11}&arm64={12}",
            configUrl,
            ClientInfo.DitchName,
            ClientInfo.GetOsType(),
            ClientInfo.localResVersion,
            ClientInfo.ResRemoteLevel,
            ClientInfo.LocalSDKVersion,
            XDevice.GetInstance().getChannelId(),
            SystemInfo.deviceUniqueIdentifier,
            ClientInfo.ResLocalLevel,
            54097,
            ClientInfo.bSkipUpdate?1:0,
            ClientInfo.PlatName,
            XDevice.GetInstance().Is64BitSystem()?1:0
            );
        QLog.Log("[EngineKeyPath]>>>>>>>>send_url {0}", strUrl);
        Singleton<HttpAccessor>.GetInstance().StartRequestGetEx(strUrl, MobileConfigCallBack, 5000, 2);
    }

    /// <summary>
    /// Handles only 200 and 404. Any other status changes nothing, so the timed resends in
    /// OnStateUpdate go on.
    /// </summary>
    private void MobileConfigCallBack(HttpRequestResult result)
    {
        QLog.Log("key-path>> MobileConfigCallBack nCode: {0}", result.Status);
        QLog.Log("key-path>> MobileConfigCallBack error: {0}", result.Error);

        if (result.Status == System.Net.HttpStatusCode.OK) //200
        {
            string response = result.Content;
            QLog.Log("key-path>> MobileConfigCallBack response: {0}", response);
            // An empty body is only logged. _bConfigResponsed stays false, so the next timeout
            // resends.
            if (string.IsNullOrEmpty(response))
            {
                QLog.Log("key-path>> MobileConfigCallBack empry response");
            }
            else
            {
                MobileJsonTable jsonTable = new MobileJsonTable();
                try
                {
                    // The same response goes through ParseXzgJson here and through ParseXzgLua
                    // below. The first result is parsed as JSON and the second is run as Lua.
                    JsonData data = JsonMapper.ToObject(HTTPParser.ParseXzgJson(response));
                    jsonTable.status = Int32.Parse(data["status"].ToString());
                    // A non-zero status ends handling. 1 and 2 map to config errors, while any
                    // other non-zero value returns without a state change, leaving the timeout to
                    // resend.
                    if (jsonTable.status != 0)
                    {
                        switch (jsonTable.status)
                        {
                            case 1:
                                Singleton<UpdateControllerEx>.Instance.ToUpdateError(LoadingError.LS_CONFIG_FILE_ERROR);
                                break;
                            case 2:
                                Singleton<UpdateControllerEx>.Instance.ToUpdateError(LoadingError.LS_CONFIG_DIFF_FILE_ERROR);
                                break;
                        }
                        return;
                    }

                    // zip_mode is required. The later fields are copied only when
                    // JsonDataContainsKey finds them; otherwise they keep the MobileJsonTable
                    // defaults.
                    jsonTable.zip_mode = Int32.Parse(data["zip_mode"].ToString());

                    if (JsonDataContainsKey(data["diff_file_list"], "list"))
                        jsonTable.diff_file_list = JsonMapper.ToObject<DiffFileList>(data["diff_file_list"].ToJson());
                    if (JsonDataContainsKey(data, "remote_file_md5"))
                        jsonTable.remote_file_md5 = data["remote_file_md5"].ToString();
                    if (JsonDataContainsKey(data, "remote_file_size"))
                        jsonTable.remote_file_size = Int32.Parse(data["remote_file_size"].ToString());
                    if (JsonDataContainsKey(data, "remain_file_md5"))
                        jsonTable.remain_file_md5 = data["remain_file_md5"].ToString();
                    if (JsonDataContainsKey(data, "remain_file_size"))
                        jsonTable.remain_file_size = Int32.Parse(data["remain_file_size"].ToString());
                    
                    // The duplicate check sits after JSON parsing but before the Lua step. A
                    // second reply, such as a late answer to a resend, therefore cannot clear and
                    // refill MobileTable after the first one was accepted.
                    if (_bConfigResponsed)
                    {
                        QLog.Log("[KeyPath] mobile config already success, ignore the second config");
                        return;
                    }

                    // MobileTable is cleared before the new script runs so keys from an earlier
                    // run do not survive; every read below comes from this table.
                    Singleton<LuaScriptMgr>.Instance.ClearTable("MobileTable");
                    string luaScript = HTTPParser.ParseXzgLua(response);
                    LuaScriptMgr.Instance.DoString(luaScript);
                    QLog.Log("[keypath]MobileTable_______   {0}", luaScript);
                    QLog.Log("[keypath]remote_version_______{0}", Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["remote_version"]);

                    // Success is marked only after the script ran. An exception before this point
                    // leaves the flag false, so the catch returns and the timeout resends.
                    _bConfigResponsed = true;
                    UILoadPanel.Instance.SetProcess(0.1f);
                    PlatformSDK.GetInstance().CallPlatformFunc("reportEvent2", "game_check_sunccess", "");
                    if (ClientInfo.IsF2BTW() || ClientInfo.IsF2BTWNew())
                    {
                        UILoadPanel.Instance.ShowLoadingInfo();
                    }
                }
                catch (Exception e)
                {
                    QLog.Log("key-path>>>>>>>>http请求更新失败:");
                    QLog.Log("key-path>>>>>>>> {0}", e.Message);
                    QLog.Log("key-path>>>>>>>> {0}", e.StackTrace);
                    return;
                }
                // Copies server settings from MobileTable into ClientInfo.
                ClientInfo.resRoot = (string)Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["res_root"];
                ClientInfo.resRootBak = (string)Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["res_root_bak"];
                int localVersion = ClientInfo.localResVersion;
                ClientInfo.remoteResVersion = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["remote_version"]);
                ForceUpdateOption forceUpdateOption = (ForceUpdateOption)Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["force_update"]);
                // The update URL key depends on the OS: it is GetOsType() followed by _update_url.
                ClientInfo.forceUpdateUrl = (string)Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")[ClientInfo.GetOsType() + "_update_url"];
                ClientInfo.error_url = (string)Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["error_url"];
                // An empty error_url falls back to the platform's plat_url with
                // /api/game_error.php appended.
                if (ClientInfo.error_url == "")
                {
                    ClientInfo.error_url = Singleton<LuaScriptMgr>.Instance.GetLuaTable("PlatformTable.common")["plat_url"].ToString() + "/api/game_error.php";
                }


                ClientInfo.is_open_testin = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["open_testin"]) != 0;
                ClientInfo.upLoad_clientLog_url = (string)Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["upLoad_clientLog_url"];
                ClientInfo.upLoad_last_clientLog_flag = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["upLoad_last_clientLog_flag"]) != 0;

                ClientInfo.bOpenUrlRewrite = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["open_urlrewrite"]) == 1;
                ClientInfo.IsOpenDllUpdate = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["open_dllupdate"]) == 1;
                // This flag is only switched on here, never off. Once is_open_buggly is true, the
                // server value is not read.
                if (!PlatformMsgHandler.is_open_buggly)
                    PlatformMsgHandler.is_open_buggly = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["is_open_bugly"]) == 1;
                
                QLog.Log("key-path>>resRoot: {0}", ClientInfo.resRoot);
                QLog.Log("key-path>>localVersion[{0}]  remoteVersion[{1}]  tempVersion[{2}]", localVersion, ClientInfo.remoteResVersion, Singleton<ResService>.Instance.GetTempVersion());
                QLog.Log("key-path>>Original version[{0}], Original level[{1}]", Singleton<ResService>.Instance.GetOriginVersion(), Singleton<ResService>.Instance.GetOriginLevel());
                QLog.Log("key-path>>localLevel[{0}]  remoteLevel[{1}]", ClientInfo.ResLocalLevel, ClientInfo.ResRemoteLevel);
                QLog.Log("key-path>>force_update: {0}", ClientInfo.sdkVersion);
                QLog.Log("key-path>>forceUpdateUrl: {0}", ClientInfo.forceUpdateUrl);

                // FORCE_UPDATE shows the blocking alert and ends in an SDK error.
                // NEED_CONFIRM_UPDATE shows the optional alert and processing continues. Other
                // values fall through.
                switch (forceUpdateOption)
                {
                    case ForceUpdateOption.FORCE_UPDATE:
                        QLog.Log("key-path>>>>>>>> app need force update");
                        UILoadPanel.Instance.popUpdateAlertView(true);
                        Singleton<UpdateControllerEx>.Instance.ToUpdateError(LoadingError.LS_SDK_ERROR);
                        return;
                    case ForceUpdateOption.NEED_CONFIRM_UPDATE:
                        UILoadPanel.Instance.popUpdateAlertView(false);
                        break;
                    case ForceUpdateOption.NO_UPDATE:
                        QLog.Log("key-path>>>>>>>> app no need to force update");
                        break;
                }

				// in_maintain is also used as the audit state. On the new F2B TW build, values 5
				// and 6 hide the progress bar and its texts, and the loading music plays only when
				// they are not hidden.
				int inMaintain = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["in_maintain"]);
                AuditManager.Instance.SetAuditState((AuditState)inMaintain);
                bool isF2BtwAudit = ClientInfo.IsF2BTWNew() && (inMaintain == 5 || inMaintain == 6);
                UILoadPanel.Instance.SetjinduSlidVisible(!isF2BtwAudit);
                UILoadPanel.Instance.SetjinduTxtVisible(!isF2BtwAudit);
                UILoadPanel.Instance.SettotalTxtVisible(!isF2BtwAudit);
                UILoadPanel.Instance.SetclearCacheTxtVisible(!isF2BtwAudit);
                if (ClientInfo.IsF2BTWNew() && !isF2BtwAudit)
                {
                    soundManager.GetInstance().PlayBGMusic("scene/loading_music", true);
                }

                // In any audit state above NoAudit, ResService skips its MD5 check.
                if (AuditManager.Instance.AuditState > AuditState.NoAudit)
                {
                    Singleton<ResService>.GetInstance().BCheckMd5 = false;
                    QLog.Log("BCheckMd5 false");
                }


                //skip_download
                int skipDownload = Convert.ToInt32(Singleton<LuaScriptMgr>.Instance.GetLuaTable("MobileTable")["skip_download"]);
                // Skipping, by the client flag or skip_download 1, disables scene and play
                // downloads and finishes at full progress without using the diff list. Play
                // downloads stay on in the A2AddLogo and A2F2B audit states.
                if (ClientInfo.bSkipUpdate || skipDownload == 1)
                {
                    ClientInfo.bSceneResDownload = false;
                    ClientInfo.bPlayResDownload = false;
                    if (AuditManager.Instance.AuditState == AuditState.A2AddLogo || AuditManager.Instance.AuditState == AuditState.A2F2B)
                    {
                        ClientInfo.bPlayResDownload = true;
                    }
                    QLog.Log("skip update");
                    string tips = "进入游戏中..";
                    ClientInfo.ReadLoadingModuleString("enter_game", ref tips);
                    UILoadPanel.Instance.ShowTips(tips);
                    UILoadPanel.Instance.SetProcess(1.0f);
                    Singleton<UpdateControllerEx>.Instance.ToUpdateFinish();
                    return;
                }

                UILoadPanel.Instance.ShowLoadCircle(false);

                //游戏资源本地版本号和远程版本号不一致时
                if (localVersion != ClientInfo.remoteResVersion
                    || ClientInfo.ResLocalLevel != ClientInfo.ResRemoteLevel
                    || jsonTable.diff_file_list.list.Count > 0)
                {
                    // Reached when the version, level or diff list differ. For example, local and
                    // remote version 100 with equal levels and an empty diff list takes the else
                    // branch and finishes.
                    QLog.Log("key-path>>>>>>>>游戏资源需要更新");
                    Singleton<UpdateControllerEx>.Instance.bHasUpdate = true;
                    DoUpdateStaff(jsonTable);
                }
                else
                {
                    QLog.Log("[KeyPath]MobileConfigCallBack set remote version download is true ");
                    Singleton<UpdateControllerEx>.Instance.ToUpdateFinish();
                }
            }
        }
        else if (result.Status == System.Net.HttpStatusCode.NotFound) //404
        {
            // 404 replies are counted rather than acted on at once. Only the fourth fails the
            // state, and the timed resends keep running meanwhile.
            _bConfigResponseFailedTimes++;
            if (_bConfigResponseFailedTimes >= 4)
            {
                QLog.Log("[KeyPath] 404 at first two times, directory to config error");
                Singleton<UpdateControllerEx>.Instance.ToUpdateError(LoadingError.LS_CONFIG_FILE_ERROR);
            }
        }
    }

    /// <summary>
    /// Chooses between resuming from a saved download list and rechecking files. A
    /// tmp_download.json for the same remote version as the temp version is used as the list and
    /// goes straight to GoToDownload. Otherwise, or if that file fails to parse, the ResourceCheck
    /// coroutine filters the server list.
    /// </summary>
    public void DoUpdateStaff(MobileJsonTable table)
    {
        FileType fileType = (FileType)table.zip_mode;
        // In zip mode, the keys of entries whose version is 0 go to SetZipFileList. This uses the
        // full server list, before any filtering.
        if (fileType == FileType.ZipFile && table.diff_file_list.list != null)
        {
            List<string> zipFileList = new List<string>();
            foreach (KeyValuePair<string, DataInfo> item in table.diff_file_list.list)
            {
                if (item.Value.version == 0)
                    zipFileList.Add(item.Key);
            }
            string[] zipArray = zipFileList.ToArray();
            Singleton<UpdateControllerEx>.GetInstance().SetZipFileList(zipArray);
        }

        int tempVersion = Singleton<ResService>.Instance.GetTempVersion();
        if (File.Exists(Util.GetWritablePath("pack/rawpack/tmp_download.json")))
        {
            if (ClientInfo.remoteResVersion == tempVersion)
            {
                QLog.Log("[keypath] update with tmp_download.json");
                string jsonStr = FileHelperEx.Instance.ReadAllText("pack/rawpack/tmp_download.json");
                try
                {
                    table.diff_file_list = JsonMapper.ToObject<DiffFileList>(jsonStr);
                    GoToDownload(table, fileType);
                }
                catch (Exception)
                {
                    QLog.Log("[KeyPath] tmp_download.json is broken, go to download diff list");
                    xClientProxy.StartCoroutineFunc(ResourceCheck(table, fileType));
                }
            }
            else
            {
                QLog.Log("[KeyPath] DoUpdateStaff ResourceCheck ");
                xClientProxy.StartCoroutineFunc(ResourceCheck(table, fileType));
                return;
            }
        }
        else
        {
            QLog.Log("[KeyPath] DoUpdateStaff ResourceCheck .");
            xClientProxy.StartCoroutineFunc(ResourceCheck(table, fileType));
        }
    }

    /// <summary>
    /// Coroutine that keeps only the diff entries ResService reports as needing an update, summing
    /// their sizes and spreading the work over frames. It then hands the filtered list to
    /// GoToDownload, or finishes when there is nothing to check.
    /// </summary>
    public IEnumerator ResourceCheck(MobileJsonTable table, FileType fileType)
    {
        int tempVersion = Singleton<ResService>.Instance.GetTempVersion();
        // A remote version that differs from the temp version marks a new download, which forces
        // the check even with an empty list.
        bool isNewDownLoadMod = (ClientInfo.remoteResVersion != tempVersion);
        QLog.Log("[KeyPath] ResourceCheck remote_version:{0} tmp_version:{1}", ClientInfo.remoteResVersion, tempVersion);
        if (isNewDownLoadMod)
        {
            if (table.diff_file_list == null || table.diff_file_list.list == null)
            {
                QLog.Log("[KeyPath] ResourceCheck new diff_file_list");
                table.diff_file_list = new DiffFileList();
            }
        }


        // Runs the check when there are diffs, when the local level is 30 or lower, or on a new
        // download; otherwise it finishes at full progress.
        if ((table.diff_file_list != null && table.diff_file_list.list != null && table.diff_file_list.list.Count > 0) || ClientInfo.ResLocalLevel <= 30 || isNewDownLoadMod)
        {
            yield return null;
            // stepTime is 15 frames' worth of time at the target rate: 30 fps gives 0.5 s and 60
            // fps gives 0.25 s. A rate of 0 or below, such as the unlimited setting, counts as 30.
            int targetFramerate = Application.targetFrameRate;
            if (targetFramerate <= 0)
            {
                targetFramerate = 30;
            }

            float stepTime = (15f/targetFramerate);
            int diffCount = 0;
            if (table.diff_file_list != null && table.diff_file_list.list != null && table.diff_file_list.list.Count != 0)
            {
                diffCount = table.diff_file_list.list.Count;
            }
            QLog.Log("[keypath] ResourceCheck diff_file begin, diff_list_count:{0}, time:{1}", diffCount, Time.realtimeSinceStartup);

            DiffFileList outResList = new DiffFileList();
            if (diffCount > 0)
            {
                foreach (var item in table.diff_file_list.list)
                {
                    string targetPath = item.Key;

                    DataInfo dataInfo = item.Value;
                    if (Singleton<ResService>.GetInstance().CheckIsNeedUpdate(targetPath, dataInfo.md5))
                    {
                        outResList.list.Add(targetPath, dataInfo);
                        outResList.size += dataInfo.size;
                    }

                    // Time.deltaTime is fixed within a frame, so it measures the previous frame.
                    // When that frame exceeded stepTime, the loop yields after this entry and
                    // resumes on the next frame.
                    if (Time.deltaTime > stepTime)
                    {
                        yield return null;
                    }
                }
            }
            int doneCount = outResList.list.Count;
            QLog.Log("[keypath] ResourceCheck diff_file end, count:{0}, time:{1}", doneCount, Time.realtimeSinceStartup);
            // The table's list is replaced by the filtered one even when that is empty;
            // GoToDownload then chooses between download, extract and finish.
            table.diff_file_list = outResList;
            GoToDownload(table, fileType);
            UILoadPanel.Instance.CloseSimpletipsPanel();
        }
        else
        {
            UILoadPanel.Instance.SetProcess(1.0f);
            Singleton<UpdateControllerEx>.Instance.ToUpdateFinish();
        }
    }

    /// <summary>
    /// Sends a new-version or non-empty list to the download state after adding the remote file zip
    /// and checking free space. Otherwise it goes to extraction when UpdateControllerEx needs it,
    /// or finishes.
    /// </summary>
    public void GoToDownload(MobileJsonTable table, FileType fileType)
    {
        int tempVersion = Singleton<ResService>.Instance.GetTempVersion();
        bool isNewDownLoadMod = (ClientInfo.remoteResVersion != tempVersion);
        QLog.Log("[KeyPath] GoToDownload remote_version:{0} tmp_version:{1}", ClientInfo.remoteResVersion, tempVersion);
        if (isNewDownLoadMod || (table.diff_file_list != null && table.diff_file_list.list != null && table.diff_file_list.list.Count > 0))
        {
            string tips = "正在下载最新文件";
            ClientInfo.ReadLoadingModuleString("downing_files", ref tips);
            UILoadPanel.Instance.ShowTips(tips);
            if (table.diff_file_list == null || table.diff_file_list.list == null)
            {
                QLog.Log("[KeyPath] GoToDownload new diff_file_list");
                table.diff_file_list = new DiffFileList();
            }

            // Every download includes the remote file zip. If it is absent, it is added with the
            // size, MD5 and version from the config reply; for example, 3 entries totalling 2000
            // bytes plus a remote_file_size of 500 become 4 entries and 2500 bytes.
            string url = "version/remote/" + ClientInfo.GetOsType() + "_remote_file.zip";
            if (!table.diff_file_list.list.ContainsKey(url))
            {
                DataInfo d = new DataInfo();
                d.size = table.remote_file_size;
                d.md5 = table.remote_file_md5;
                d.priority = 0;
                d.version = ClientInfo.remoteResVersion;
                table.diff_file_list.list.Add(url, d);
                table.diff_file_list.size += table.remote_file_size;
            }

            long availableSpace = Unity3DHelper.getSDCardAvailaleSize();
            QLog.Log("[KeyPath] Available system space: {0}", availableSpace);
            // The summed size of all entries is compared with the free space reported by
            // getSDCardAvailaleSize. A larger total stops with a space error before any download
            // starts.
            if (table.diff_file_list.size > availableSpace)
            {
                Singleton<UpdateControllerEx>.Instance.ToUpdateError(LoadingError.LS_SPACE_NOT_ENOUGH);
                return;
            }
            QLog.Log("[KeyPath] is2GConnected:{0} is3GConnected:{1} is4GConnected:{2} isWifiConnected:{3}",Unity3DHelper.is2GConnected(),Unity3DHelper.is3GConnected(),Unity3DHelper.is4GConnected(),Unity3DHelper.isWifiConnected());

            Singleton<UpdateControllerEx>.Instance.ToFileDownload(table.diff_file_list, fileType);
        }
        else
        {
            // With nothing to download, the remote version JSON is reloaded before extraction
            // starts.
            if (Singleton<UpdateControllerEx>.Instance.NeedExtractState())
            {
                Singleton<ResService>.Instance.ReloadRemoteVersionJson();
                Singleton<UpdateControllerEx>.Instance.ToFileExtract();
            }
            else
            {
                UILoadPanel.Instance.SetProcess(1.0f);
                Singleton<UpdateControllerEx>.Instance.ToUpdateFinish();
            }
        }
    }

    /// <summary>
    /// Returns true only for a JSON object that has the key. Null, arrays, scalars and anything not
    /// usable as IDictionary give false, so callers can probe optional fields without an exception.
    /// </summary>
    public bool JsonDataContainsKey(JsonData data, string key)
    {
        bool result = false;
        if (null == data)
            return result;

        if (!data.IsObject)
            return result;

        IDictionary dict = data as IDictionary;
        if (null == dict)
            return result;

        if (dict.Contains(key))
            result = true;

        return result;
    }
}
