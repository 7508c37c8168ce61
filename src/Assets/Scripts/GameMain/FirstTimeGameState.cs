/*
 * Game-state listener that runs when the game state machine enters the FirstTimeGame state. On
 * entry it reconciles the resource version and level stored in ResService with the values in the
 * packaged version files. On a first launch it seeds the remote, origin, local and temp values
 * from the package and clears the first-enter flag. On later launches it resets them only when the
 * packaged values differ from the stored origin values, which it logs as a reinstall, and it
 * deletes the temp download record. Each update waits for privacy confirmation when the Lua table
 * PlatformTable.common requires it, then starts the export through UpdateControllerEx.
 */
using System;
using System.IO;
using UnityEngine;
using LitJson;
using LuaInterface;

namespace StateMachine
{
    public class FirstTimeGameState : GameStatePredependency.IGameStateListner
    {
        private bool m_is_first_enter_game = false;
        public string StateName
        {
            get { return "FirstTimeGame"; }
        }

        public override void OnStateEnter(StateMachineState pCurState)
        {
            QLog.Log("Enter State: {0}", this.StateName);

            //loadingpanel第一次刷新阶段等待时间
            int level = 50;
            // The Lua value remote_level overrides the default minimum request level of 50 when it
            // is present.
            object first_wait_nums = Singleton<LuaScriptMgr>.Instance.GetLuaTable("PlatformTable.common")["remote_level"];
            if (first_wait_nums != null)
                level = Convert.ToInt32(first_wait_nums);

            LuaTable lt = Singleton<LuaScriptMgr>.Instance.GetLuaTable("PlatformTable.common");
            // When privacy_control is absent, no confirmation is needed. Setting the flag here
            // lets OnStateUpdate proceed on its first call.
            if (lt["privacy_control"] == null)
            {
                PlatformMsgHandler.privacyConfirm = true;
            }

            string version = FileHelperEx.Instance.ReadAllTextInStreamingAsset("version/version.txt");
            string rtype = FileHelperEx.Instance.ReadAllTextInStreamingAsset("version/rtype.txt");
            // Only the text before the first underscore is parsed; a file holding "120_abc" gives
            // 120. A non-numeric prefix makes Convert.ToInt32 throw.
            int packed_version = Convert.ToInt32(version.Split('_')[0]);
            int packed_level = Convert.ToInt32(rtype.Split('_')[0]);

            if (Singleton<ResService>.Instance.CheckFirstEnterGame())
            {
                QLog.Log("Enter State: {0} true", this.StateName);
                // The requested remote level never drops below the configured minimum. With packed
                // level 30 and minimum 50 it is 50; with packed level 70 it is 70.
                int cur_level = packed_level < level ? level : packed_level;
                PlatformMsgHandler.WebLog();
                QLog.Log("[keypath] First Time Enter Game. local_version[{0}] local_level[{1}]", packed_version, packed_level);
                string tmp_string = "如果您是第一次打开游戏,请耐心等待加载";
                ClientInfo.ReadLoadingModuleString("first_enter_game", ref tmp_string);
                UILoadPanel.Instance.ShowTips(tmp_string);


                Singleton<ResService>.Instance.SetRemoteLevel(cur_level);
                Singleton<ResService>.Instance.SetRemoteVersion(packed_version);
                Singleton<ResService>.Instance.SetOriginVersion(packed_version);
                Singleton<ResService>.Instance.SetOriginLevel(packed_level);
                Singleton<ResService>.Instance.SetLocalVersion(packed_version);
                Singleton<ResService>.Instance.SetLocalLevel(packed_level);
                Singleton<ResService>.Instance.SetTempVersion(packed_version);
                // Clearing the flag sends later entries into the else branch, which only compares
                // the stored values against the package.
                Singleton<ResService>.Instance.SetFirstEnterGameFlag(false);
            }
            else
            {
                QLog.Log("Enter State: {0} false", this.StateName);
                int origin_level = Singleton<ResService>.Instance.GetOriginLevel();
                int origin_version = Singleton<ResService>.Instance.GetOriginVersion();
                // A packaged version or level that differs from the stored origin means the
                // installed package changed since those values were recorded.
                if ((packed_level != origin_level) || (packed_version != origin_version))
                {
                    QLog.Log("Re Install detected, change request version from {0} to {1} and level from {2} to {3}", origin_version, packed_version, origin_level, packed_level);
                    int cur_version = packed_version;
                    int cur_level = packed_level;
                    int cur_request_level = cur_level < level ? level : cur_level;

                    Singleton<ResService>.Instance.SetOriginVersion(packed_version);
                    Singleton<ResService>.Instance.SetOriginLevel(packed_level);
                    Singleton<ResService>.Instance.SetRemoteVersion(cur_version);
                    Singleton<ResService>.Instance.SetRemoteLevel(cur_request_level);
                    Singleton<ResService>.Instance.SetLocalVersion(cur_version);
                    Singleton<ResService>.Instance.SetLocalLevel(cur_level);
                    // Unlike the first-launch path, the temp version is set to -1 here rather than
                    // to the packaged version, and tmp_download.json is removed from the writable
                    // pack directory.
                    Singleton<ResService>.Instance.SetTempVersion(-1);
                    string tmpPath = Util.GetWritablePath("pack/rawpack/tmp_download.json");
                    if (File.Exists(tmpPath))
                        File.Delete(tmpPath);
                }
            }
        }

        public override void OnStateQuit(StateMachineState pCurState)
        {
            QLog.Log("Quit State: {0}", this.StateName);
        }

        public override void OnStateUpdate(StateMachineState pCurState, float elapseTime)
        {
            LuaTable lt = Singleton<LuaScriptMgr>.Instance.GetLuaTable("PlatformTable.common");
            // While privacy_control is set and not yet confirmed, each update returns early. Once
            // it passes, ToExportFile is called on every update for as long as this state stays
            // active.
            if (lt["privacy_control"] != null && !PlatformMsgHandler.privacyConfirm)
            {
                return;
            }
            PlatformMsgHandler.privacyConfirm = true;
            Singleton<UpdateControllerEx>.Instance.ToExportFile();
        }

        public override void Free()
        {

        }
    }
}
