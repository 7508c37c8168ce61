/*
 * Game state that unzips the files in extractList through ZipLoader. It moves on to the finish
 * state on success and to an extract error otherwise. The unzip starts on the first update after
 * entry, and the tip shows ZipLoader's progress string about once a second.
 */
using StateMachine;
using StateMachine.GameStatePredependency;
using UnityEngine;

public class FileExtractState : IGameStateListner
{
    public string[] extractList;

    private string mTipsConfig;
    private float process_time;
    private int point_count;
    private bool mWorking;

    public string StateName { get { return "FileExtract"; } }

    public override void OnStateEnter(StateMachineState pCurState)
    {

        QLog.Log("Enter State: {0}", StateName);
        mTipsConfig = "正在解压文件";
        ClientInfo.ReadLoadingModuleString("extracting_file", ref mTipsConfig);
        UILoadPanel.Instance.ShowTips(mTipsConfig);

        // Cleared on entry so the next update starts the unzip. It is set right after starting, so
        // the unzip runs once per entry.
        mWorking = false;
    }



    public override void OnStateQuit(StateMachineState pCurState)
    {
        QLog.Log("Quit State: {0}", StateName);
    }

    public override void OnStateUpdate(StateMachineState pCurState, float elapseTime)
    {
        if (!mWorking)
        {
            Singleton<ZipLoader>.Instance.UnzipFile(extractList, (result) =>
            {
                if (ZipLoader.UnzipResult.Success == result)
                {
                    Debug.Log("key->path>>>>> unzip file completed");
                    UILoadPanel.Instance.SetProcess(1.0f);
                    UpdateControllerEx.Instance.ToUpdateFinish();
                }
                else
                {
                    UpdateControllerEx.Instance.ToUpdateError(LoadingError.LS_EXTRACT_ERROR);
                }
            });
            mWorking = true;
        }

        // Accumulates frame time and refreshes the progress tip once more than a second has built
        // up, then starts counting again.
        process_time += Time.deltaTime;
        if (process_time > 1)
        {
            var zipProgress = Singleton<ZipLoader>.Instance.GetZipProgressStr();
            UILoadPanel.Instance.ShowTips(mTipsConfig + zipProgress);

            process_time = 0;
        }
    }


    public override void Free()
    {

    }

}
