/*
 * Game state that waits for the loading panel to finish showing. On entry it clears UILoadPanel's
 * IsProcessEnd flag; each update polls IsShowComplete and calls UpdateControllerEx.ToFirstTimeGame
 * once that flag is true. Quitting only logs, and Free does nothing.
 */
using UnityEngine;
using StateMachine;
using StateMachine.GameStatePredependency;
using LitJson;


/// <summary>
/// 显示进度条的状态
/// </summary>
public class ShowLoadingPanelState : IGameStateListner
{
    public string StateName
    {
        get { return "ShowLoadingPanel"; }
    }

    #region 重写实现

    public override void OnStateEnter(StateMachineState pCurState)
    {
        QLog.Log("Enter State: {0}", StateName);
        UILoadPanel.Instance.IsProcessEnd = false;
    }

    public override void OnStateQuit(StateMachineState pCurState)
    {
        QLog.Log("Quit State: {0}", StateName);
    }

    public override void OnStateUpdate(StateMachineState pCurState, float elapseTime)
    {
        if (UILoadPanel.Instance.IsShowComplete)
        {
            Singleton<UpdateControllerEx>.Instance.ToFirstTimeGame();
        }
    }

    public override void Free()
    {
    }

    #endregion
}
