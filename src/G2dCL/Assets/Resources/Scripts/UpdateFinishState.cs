/*
 * Final step of the update flow: shows the entering-game tip with full progress, then commits the
 * remote resource version as local and records the DLL replacement state in dll_status.txt. It
 * then either asks the player to restart or reloads client resources and marks the update
 * finished. A restart request returns early, so the finishing flags are set only on the no-restart
 * path.
 */
using UnityEngine;
using StateMachine;
using StateMachine.GameStatePredependency;
using System.IO;
using LitJson;


public class UpdateFinishState : IGameStateListner
{
    /// <summary>
    /// Serialized by LitJson into dll_status.txt; Replace is written true when x3d.bytes was just
    /// moved aside, and Update when only x3d.bytes.new remains.
    /// </summary>
    public class DllStatus
    {
        public bool Replace = false;
        public bool Update = false;
    }

    private void SetDllStatus(bool replace, bool update)
    {
        var dll_status = new DllStatus();
        dll_status.Replace = replace;
        dll_status.Update = update;
        // The shared buffer is emptied first so leftover text from earlier use does not prefix the
        // JSON; the file is overwritten on each call.
        CommonConst.StringBuffer.Length = 0;
        var write = new JsonWriter(CommonConst.StringBuffer);
        JsonMapper.ToJson(dll_status, write);
        File.WriteAllText(Util.GetWritablePath("dll_status.txt"), CommonConst.StringBuffer.ToString());
    }

    public string StateName
    {
        get { return "UpdateFinish"; }
    }

    public override void OnStateEnter(StateMachineState pCurState)
    {
        QLog.Log("Enter State: {0}", StateName);
        string tips = "进入游戏中..";
        UILoadPanel.Instance.ShowLoadCircle(false);
        ClientInfo.ReadLoadingModuleString("enter_game", ref tips);
        UILoadPanel.Instance.ShowTips(tips);
        UILoadPanel.Instance.SetProcess(1);
        Reload();
    }

    public override void OnStateQuit(StateMachineState pCurState)
    {
        QLog.Log("Quit State: {0}", StateName);
    }

    public override void OnStateUpdate(StateMachineState pCurState, float elapseTime)
    {
        if (UILoadPanel.Instance.IsProcessEnd)
        {

        }
    }

    void Reload()
    {
        if (!ClientInfo.bSkipUpdate)
        {
            bool need_restart = false;
            // Skipped when bSkipUpdate is set; otherwise the remote version and level become
            // local, and ResService is given the new version.
            ClientInfo.localResVersion = ClientInfo.remoteResVersion;
            ClientInfo.ResLocalLevel = ClientInfo.ResRemoteLevel;
            Singleton<ResService>.Instance.SetRemoteVersion(ClientInfo.remoteResVersion);
            var x3d_path = Util.GetWritablePath(string.Format("misc/{0}/x3d.bytes", ClientInfo.GetOsType()));
            var x3d_new_path = Util.GetWritablePath(string.Format("misc/{0}/x3d.bytes.new", ClientInfo.GetOsType()));
            if (ClientInfo.IsOpenDllUpdate && File.Exists(x3d_path))
            {
                SetDllStatus(true, false);
                // File.Move throws if the destination exists, so any earlier x3d.bytes.new is
                // deleted first.
                File.Delete(x3d_new_path);
                File.Move(x3d_path, x3d_new_path);
                QLog.Log("[KeyPath]UpdateFinish new x3d.bytes");
                need_restart = true;

            }
            else if (File.Exists(x3d_new_path))
            {
                SetDllStatus(false, true);
            }

            if (need_restart)
            {
                QLog.Log("[KeyPath]UpdateFinish request for restart comfirm");
                string tips = "游戏已更新，请重启游戏体验最新功能";
                ClientInfo.ReadLoadingModuleString("tips_restart", ref tips);
                UILoadPanel.Instance.ShowTips(tips);
                // Only a true answer restarts the app; the early return below leaves
                // isUpdateFinish and bHasUpdate untouched.
                UILoadPanel.Instance.ShowConfirmRestartButton(true, isRestart => {
                    QLog.Log("[KeyPath]UpdateFinish confirm restart result {0}", isRestart);
                    if (isRestart)
                    {
                        Unity3DHelper.RestartApp();
                    }
                });
                return;
            }
            // 替换过的dll下次启动再走这个流程，这里不用处理
        }
        Util.ClearUrlCache();
        // bHasUpdate is read here and passed to the Reload coroutine before it is cleared at the
        // end.
        if (Singleton<UpdateControllerEx>.Instance.bHasUpdate)
            Singleton<ResService>.Instance.ClearResourceStatusCache();
        // With ResLocalLevel at 9999 the remote version json is not reloaded, and the download
        // thread is stopped once the reload coroutine has been started.
        if (ClientInfo.ResLocalLevel != 9999)
        {
            Singleton<ResService>.Instance.ReloadRemoteVersionJson();
        }
        xClientProxy.StartCoroutineFunc(xClientProxy.Reload(Singleton<UpdateControllerEx>.Instance.bHasUpdate));
        if (ClientInfo.ResLocalLevel == 9999)
        {
            Singleton<ResService>.Instance.StopDownloadThread();
        }

        Singleton<UpdateControllerEx>.Instance.isUpdateFinish = true;
        Singleton<UpdateControllerEx>.Instance.bHasUpdate = false;
    }

    public override void Free()
    {
    }
}
