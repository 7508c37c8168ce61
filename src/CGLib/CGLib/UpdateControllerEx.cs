/*
 * Runs the client update flow as a state machine. Init builds one GameStateMachine with a single
 * sink "update_main" and registers eight state objects, each as the listener for its own state
 * name. The To* methods jump straight to a state with ChangeStateForce, some after handing data to
 * the state object: the download list, the zip list or the error code. Update ticks the machine
 * until isUpdateFinish is set. Init must run before any To* call, since those use the machine and
 * state fields it creates.
 */
using Debug = QLog;
using StateMachine;

public class UpdateControllerEx : Singleton<UpdateControllerEx>
{
    public delegate void VoidDelegate();

    public bool m_is_inited;
    public bool isUpdateFinish;

    private bool mFirstLoad;

    GameStateMachine m_state_machine;

    ShowLoadingPanelState m_show_loading_panel;

    FirstTimeGameState m_first_time_game;

    ExportFileState m_export_file;

    ConfigRequestState m_config_request;

    FileDownloadState m_file_download;

    FileExtractState m_file_extract;

    UpdateFinishState m_update_finish;

    UpdateErrorState m_update_error;

    string m_main_sink_name;

    public bool bHasUpdate;

    public void Init()
    {
        Debug.Log("Init Update StateMachine");
        m_state_machine = new GameStateMachine();

        m_main_sink_name = "update_main";

        m_state_machine.CreateSink(m_main_sink_name);

        m_show_loading_panel = new ShowLoadingPanelState();
        m_state_machine.CreateNormalState(m_show_loading_panel.StateName, m_main_sink_name).SetCallbackAsCListner(m_show_loading_panel);

        m_first_time_game = new FirstTimeGameState();
        m_state_machine.CreateNormalState(m_first_time_game.StateName, m_main_sink_name).SetCallbackAsCListner(m_first_time_game);

        m_export_file = new ExportFileState();
        m_state_machine.CreateNormalState(m_export_file.StateName, m_main_sink_name).SetCallbackAsCListner(m_export_file);

        m_config_request = new ConfigRequestState();
        m_state_machine.CreateNormalState(m_config_request.StateName, m_main_sink_name).SetCallbackAsCListner(m_config_request);

        m_file_download = new FileDownloadState();
        m_state_machine.CreateNormalState(m_file_download.StateName, m_main_sink_name).SetCallbackAsCListner(m_file_download);

        m_file_extract = new FileExtractState();
        m_state_machine.CreateNormalState(m_file_extract.StateName, m_main_sink_name).SetCallbackAsCListner(m_file_extract);

        m_update_finish = new UpdateFinishState();
        m_state_machine.CreateNormalState(m_update_finish.StateName, m_main_sink_name).SetCallbackAsCListner(m_update_finish);

        m_update_error = new UpdateErrorState();
        // The error state is the only one created with SetStateCanReEnter(true); the others keep
        // the machine's default.
        StateMachineState stateMachineState = m_state_machine.CreateNormalState(m_update_error.StateName, m_main_sink_name);
        stateMachineState.SetCallbackAsCListner(m_update_error);
        stateMachineState.SetStateCanReEnter(true);

        // Set last, so IsUpdateError answers false until every state is registered.
        m_is_inited = true;
    }

    public void ToShowPanel()
    {
        // Clearing the flag lets Update tick the machine again for a new run.
        isUpdateFinish = false;
        m_state_machine.ChangeStateForce(m_show_loading_panel.StateName);
    }

    public void ToFirstTimeGame()
    {
        m_state_machine.ChangeStateForce(m_first_time_game.StateName);
    }

    public void ToExportFile()
    {
        m_state_machine.ChangeStateForce(m_export_file.StateName);
    }

    public void ToConfigRequest()
    {
        m_state_machine.ChangeStateForce(m_config_request.StateName);
    }

    public void ToFileDownload(DiffFileList downloadList, FileType fileType)
    {
        // Data is stored on the download state before the switch, so it is in place when that
        // state is entered.
        m_file_download.DownloadList = downloadList;
        m_file_download.fileType = fileType;

        m_state_machine.ChangeStateForce(m_file_download.StateName);
    }

    public void SetZipFileList(string[] zip_file_list)
    {
        // Only stores the list. NeedExtractState tests it for null or empty, and ToFileExtract
        // enters the state.
        m_file_extract.extractList = zip_file_list;
    }

    public bool NeedExtractState()
    {
        if ((m_file_extract.extractList == null) || (m_file_extract.extractList.Length == 0))
            return false;

        return true;
    }

    public void ToFileExtract()
    {
        m_state_machine.ChangeStateForce(m_file_extract.StateName);
    }

    public void ToUpdateFinish()
    {
        m_state_machine.ChangeStateForce(m_update_finish.StateName);
    }

    public void ToUpdateError(LoadingError error)
    {
        // The two config failures are reported through the platform SDK before the error code is
        // stored and the error state entered.
        if (error == LoadingError.LS_CONFIG_FILE_ERROR || error == LoadingError.LS_CONFIG_DIFF_FILE_ERROR)
            PlatformSDK.GetInstance().CallPlatformFunc("reportEvent2", "game_check_fail", "");
        m_update_error.UpdateError = error;
        m_state_machine.ChangeStateForce(m_update_error.StateName);
    }

    public bool IsUpdateError()
    {
        // Before Init there is no machine or sink, so this answers false instead of querying it.
        if (!m_is_inited)
        {
            return false;
        }
        else
        {
            return m_state_machine.GetSinkRunState(m_main_sink_name) == m_update_error.StateName;
        }
    }

    public void Update(float deltaTime)
    {
        // Once isUpdateFinish is true the machine is no longer ticked; ToShowPanel clears the
        // flag.
        if (isUpdateFinish)
            return;

        if (m_state_machine != null)
        {
            m_state_machine.Update(deltaTime);
        }
    }
}
