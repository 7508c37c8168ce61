/*
 * Game state that exports packaged asset bundle and script files through ExportDecryptFile and
 * records each file's remote version and md5 with ResService. When the export is done it moves the
 * loader on to the config request. On entry it skips straight ahead if the name map is empty or
 * ResService reports the export as done. Otherwise a coroutine does the work over several frames
 * and ends with MarkExportFlag. Meanwhile OnStateUpdate watches HasExportStreamingAsset to leave.
 */
using System.Collections;
using UnityEngine;

public class ExportFileState : StateMachine.GameStatePredependency.IGameStateListner
{

    public string  StateName { get { return "ExportFileState"; } }
    string mTipsConfig;
    /// <summary>
    /// Number of files exported between frame yields; it is also the unit of the progress counter.
    /// </summary>
    private const int EXPORT_SLICE = 50;

    public override void OnStateEnter(StateMachine.StateMachineState pCurState)
    {
        QLog.Log("Enter State: {0}", StateName);

        mTipsConfig = "正在解压文件";
        ClientInfo.ReadLoadingModuleString("extracting_file", ref mTipsConfig);
        UILoadPanel.Instance.ShowTips(mTipsConfig);
        // With no entries in the name map there is nothing to export.
        if(AssetBundleConfig.nameMap.Count == 0)
        {
            UpdateControllerEx.Instance.ToConfigRequest();
            return;
        }

        if(Singleton<ResService>.Instance.HasExportStreamingAsset())
        {
            UpdateControllerEx.Instance.ToConfigRequest();
        }
        else
        {
            QLog.Log("[KeyPath]CoroutineExportFile User confirm export file");
            xClientProxy.StartCoroutineFunc(CoroutineExportFile());
        }

    }

    public override void OnStateUpdate(StateMachine.StateMachineState pCurState, float elapseTime)
    {
        // Checked every frame, so the state leaves as soon as ResService reports the export as
        // done.
        if (Singleton<ResService>.Instance.HasExportStreamingAsset())
        {
            UpdateControllerEx.Instance.ToConfigRequest();
        }
    }

    public override void OnStateQuit(StateMachine.StateMachineState pCurState)
    {
        QLog.Log("Quit State: {0}", StateName);
    }
    public override void Free()
    {
    }

    /// <summary>
    /// Reloads the remote version data first so the version and md5 lookups below find current
    /// values. Only keys containing one of the listed platform path fragments are exported. After
    /// each export the tip shows slice progress, and every 50th export yields a frame.
    /// </summary>
    public IEnumerator CoroutineExportFile()
    {
        if (ClientInfo.IsF2BTWNew())
        {
            UILoadPanel.Instance.SettipTxtVisible(true);
        }
        var totalNum = AssetBundleConfig.nameMap.Count;
        var exportNum = 0;

        QLog.Log("CoroutineExportFile total num {0} ", totalNum);
        Singleton<ResService>.Instance.ReloadRemoteVersionJson();
        yield return null;
        foreach (var kvp in AssetBundleConfig.nameMap)
        {
            if (kvp.Key.Contains("assetbundle/ios") || kvp.Key.Contains("/assetbundle/android") || kvp.Key.Contains("/scriptspak/ios/bytes") || kvp.Key.Contains("/scriptspak/android/bytes")
                || kvp.Key.Contains("/assetbundle/windows") || kvp.Key.Contains("/scriptspak/windows"))
            {
                FileHelperEx.Instance.ExportDecryptFile(kvp.Value, kvp.Key);
                var version = Singleton<ResService>.GetInstance().GetRemoteResVersion(Util.NormalizePath(kvp.Key));
                var md5 = Singleton<ResService>.GetInstance().GetRemoteResMd5(Util.NormalizePath(kvp.Key));
                Singleton<ResService>.Instance.UpdateRes(Util.NormalizePath(kvp.Key), version, md5);
                QLog.Log("export file {0} => {1}(ver:{2}, md5:{3})", kvp.Value, kvp.Key, version, md5);
                // The post-increment passes the count from before this file.
                var processStr = GetExportProcessStr(exportNum++, totalNum);
                UILoadPanel.Instance.ShowTips(mTipsConfig + processStr);
                if (exportNum % EXPORT_SLICE == 0)
                    yield return null;
            }
        }
        if (ClientInfo.IsF2BTWNew())
        {
            UILoadPanel.Instance.SettipTxtVisible(false);
        }
        Singleton<ResService>.Instance.MarkExportFlag();
    }

    /// <summary>
    /// Counts progress in slices of EXPORT_SLICE, with both numbers floored at 1. For example,
    /// totalNum 420 and exportNum 120 give (2/8), and exportNum 10 gives (1/8). totalNum counts
    /// every map entry, including entries that are not exported.
    /// </summary>
    private string GetExportProcessStr(int exportNum, int totalNum)
    {
        var totalWeight = totalNum / EXPORT_SLICE;
        var currWeight = exportNum / EXPORT_SLICE;
        totalWeight = totalWeight < 1 ? 1 : totalWeight;
        currWeight = currWeight < 1 ? 1 : currWeight;
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("({0}/{1})", currWeight, totalWeight);
        return CommonConst.StringBuffer.ToString();
    }
}
