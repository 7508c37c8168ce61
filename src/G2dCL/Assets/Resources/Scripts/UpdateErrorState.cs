/*
 * Shows the failure message for the LoadingError assigned through UpdateError before the state is
 * entered, then stops resource downloading or file writing. On each entry it rebuilds a table of
 * code, localization key and default Chinese text, and finds the row for the current code. It lets
 * the loading-module strings override that text and puts it on the loading panel, with the numeric
 * code appended unless the user cancelled.
 */
using System.Collections.Generic;
using UnityEngine;
using StateMachine;
using StateMachine.GameStatePredependency;
using System.Linq;

public class UpdateErrorState : IGameStateListner
{
    /// <summary>
    /// Rebuilt on every OnStateEnter and emptied by Free; each row maps an error code to a
    /// localization key and fallback text.
    /// </summary>
    private List<Tuple<LoadingError, string, string>> mErrorList = new List<Tuple<LoadingError, string, string>>();
    LoadingError m_update_error;

    /// <summary>
    /// Write-only; it must be set before the state is entered, because OnStateEnter reads it to
    /// pick the message.
    /// </summary>
    public LoadingError UpdateError
    {
        set { m_update_error = value; }
    }

    public string StateName
    {
        get { return "UpdateError"; }
    }

    public override void OnStateEnter(StateMachineState pCurState)
    {
        QLog.Log("Enter State: {0}", StateName);
        // Clearing first keeps repeated entries from stacking duplicate rows.
        mErrorList.Clear();
        // 错误码，key，中文描述
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_FILE_RELEASE_FAILED, "file_release_error", "文件释放失败"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_CONFIG_FILE_ERROR, "request_config_error", "请求配置文件失败，请检查网络"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_SDK_ERROR, "force_update", "当前客户端版本过低，请先更新客户端"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_FILE_DOWNLOAD_ERROR, "file_download_error", "文件下载失败"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_TIMEOUT, "file_download_timeout", "文件下载超时"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_MD5_NOT_MATCH, "file_md5_not_match", "文件下载校验失败"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_EXTRACT_ERROR, "extract_error", "解压文件失败"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_PLATFORM_ERROR, "platform_error", "本地配置文件有误"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_NO_INTERNET_ERROR, "wifi_error", "没有网络，请检查网络连接"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_SPACE_NOT_ENOUGH, "no_space_error", "内存空间不足"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_SD_CARD_UNMOUNT, "sd_card_unmount", "sd卡加载失败"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_USER_CANCEL_UPDATE, "cancel_update_error", "您取消了更新"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_SERVER_IS_UPDATING, "server_updating", "88正在更新，请骚等片刻再进入游戏"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_CONFIG_PARAMTER_ERROR, "config_paramter_error", "请求配置参数错误"));
        mErrorList.Add(new Tuple<LoadingError, string, string>(
            LoadingError.LS_CONFIG_DIFF_FILE_ERROR, "diff_file_error", "差异文件生成失败"));
        // First throws InvalidOperationException when no row matches, so the assigned code must be
        // one of those listed above.
        var error = mErrorList.First(item => item.Item1 == m_update_error);
        string desc = error.Item3;
        // desc starts as the fallback text and is passed by ref so a localized string for the key
        // can replace it.
        ClientInfo.ReadLoadingModuleString(error.Item2, ref desc);
        UILoadPanel.Instance.ShowLoadCircle(false);
        // A user cancel is shown without the numeric code.
        if (m_update_error == LoadingError.LS_USER_CANCEL_UPDATE)
        {
            UILoadPanel.Instance.ShowTips(desc);
        }
        else
        {
            string msg = "错误码";
            ClientInfo.ReadLoadingModuleString("error_code", ref msg);
            // For example, with a code whose integer value is 7, the tip reads the description,
            // three spaces, the localized error-code label, then (7).
            UILoadPanel.Instance.ShowTips(string.Format( "{0}   {1}({2})", desc, msg, (int)m_update_error));
        }

        Singleton<ResService>.Instance.StopDownloadOrWriteFile();
    }

    public override void OnStateQuit(StateMachineState pCurState)
    {
        QLog.Log("Quit State: {0}", StateName);
    }

    public override void OnStateUpdate(StateMachineState pCurState, float elapseTime)
    {
    }

    public override void Free()
    {
        mErrorList.Clear();
    }
}
