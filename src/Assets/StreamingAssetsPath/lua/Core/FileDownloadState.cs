/*
 * Game state that runs the file download. On entry it reports to the platform, loads the tip
 * fragments and hands DownloadList to DownloadManager along with its own completion callback. Each
 * frame it turns the manager's size and speed figures into a progress text and bar. On success the
 * callback moves on to extraction for zip downloads and to the finish state otherwise; failures
 * are mapped to loading errors.
 */
using System;
using LitJson;
using StateMachine;
using StateMachine.GameStatePredependency;
using UnityEngine;

public class FileDownloadState : IGameStateListner
{
    /// <summary>
    /// Set before this state is entered; it is passed as the batch to AddBatchDownload.
    /// </summary>
    public DiffFileList DownloadList;
    string mTipsConfig = string.Empty;
    private string downloading_tips1;
    private string downloading_tips2;
    private string downloading_tips3;
    private string downloading_tips4;
    private string download_finish_tips;
    private float process_time;

    private int point_count;
    
    public string StateName { get { return "FileDownload"; } }

    /// <summary>
    /// Passed to the manager, and also chooses the next state after a successful download.
    /// </summary>
    public FileType fileType;

    public override void OnStateEnter(StateMachineState pCurState)
    {

        QLog.Log("Enter State: {0}", StateName);
        PlatformSDK.GetInstance().CallPlatformFunc("enter_download", string.Empty, "");
        PlatformSDK.GetInstance().CallPlatformFunc("reportEvent2", "game_hotfix_start", "");


        // Each literal is a default that ReadLoadingModuleString may replace through its ref
        // argument.
        downloading_tips1 = "已下载";
        ClientInfo.ReadLoadingModuleString("downloading_tips1", ref downloading_tips1);

        downloading_tips2 = "M/";
        ClientInfo.ReadLoadingModuleString("downloading_tips2", ref downloading_tips2);

        downloading_tips3 = "M, 下载速度:";
        ClientInfo.ReadLoadingModuleString("downloading_tips3", ref downloading_tips3);

        downloading_tips4 = "KB/s";
        ClientInfo.ReadLoadingModuleString("downloading_tips4", ref downloading_tips4);

        mTipsConfig = "正在下载最新文件";
        ClientInfo.ReadLoadingModuleString("downing_files", ref mTipsConfig);
        string tips = "正在下载最新文件";
        ClientInfo.ReadLoadingModuleString("downing_files", ref tips);
        UILoadPanel.Instance.ShowTips(tips);


        Singleton<DownloadManager>.Instance.AddBatchDownload(DownloadList, UpdateDownloadCompleted, fileType);
    }

    private void UpdateDownloadCompleted(DownloadResult result)
    {
        if (result == DownloadResult.SUCCESS)
        {
            PlatformSDK.GetInstance().CallPlatformFunc("reportEvent2", "game_hotfix_success", "");
            UILoadPanel.Instance.ShowUpdateTips(download_finish_tips);

            QLog.Log("key->path>>>>> download complete file completed");

            // For zip downloads the remote version data is reloaded before the extract state runs.
            if (fileType == FileType.ZipFile)
            {
                Singleton<ResService>.Instance.ReloadRemoteVersionJson();
                UpdateControllerEx.Instance.ToFileExtract();
            }
            else
            {
                UILoadPanel.Instance.SetProcess(1.0f);
                UpdateControllerEx.Instance.ToUpdateFinish();
            }
        }
        else if (result == DownloadResult.TIME_OUT)
        {
            UpdateControllerEx.Instance.ToUpdateError(LoadingError.LS_TIMEOUT);
        }
        else if (result == DownloadResult.MD5_NOT_MATCH)
        {
            // One DitchName value reports an MD5 mismatch as the server-updating error instead.
            if(ClientInfo.DitchName == "88")
            {
                UpdateControllerEx.Instance.ToUpdateError(LoadingError.LS_SERVER_IS_UPDATING);
            }
            else
            {
                UpdateControllerEx.Instance.ToUpdateError(LoadingError.LS_MD5_NOT_MATCH);
            }
        }
        else if (result == DownloadResult.FAILED)
        {
            UpdateControllerEx.Instance.ToUpdateError(LoadingError.LS_FILE_DOWNLOAD_ERROR);
        }
    }


    public override void OnStateQuit(StateMachineState pCurState)
    {
        QLog.Log("Quit State: {0}", StateName);
        // Turns off the manager's speed sampling.
        DownloadManager.Instance.OnQuitFileDownloadState();
    }

    public override void OnStateUpdate(StateMachineState pCurState, float elapseTime)
    {
        CommonConst.StringBuffer.Length = 0;
        // Shows the manager's scaled sizes and its blended speed, each with two decimals.
        CommonConst.StringBuffer.AppendFormat("{0}{1:N2}{2}{3:N2}{4}{5:N2}{6}",downloading_tips1,DownloadManager.Instance.ShowDownSize, downloading_tips2,
            DownloadManager.Instance.TotalDownSize, downloading_tips3, DownloadManager.Instance.ShowDownSpeed, downloading_tips4);
        UILoadPanel.Instance.ShowUpdateTips(CommonConst.StringBuffer.ToString());
        // The download fills the bar from 10% to 100%. For example, 30 of 120 gives 0.25 × 0.9 +
        // 0.1 = 0.325, shown as 32%.
        var process = DownloadManager.Instance.ShowDownSize / DownloadManager.Instance.TotalDownSize * 0.9f + 0.1f;

        UILoadPanel.Instance.SetProcess(process);
       
        UILoadPanel.Instance.ShowTips(mTipsConfig + (int)Math.Floor(process * 100) + "%");
       
       
    }
    public override void Free()
    {

    }
}
