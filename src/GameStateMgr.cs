/*
 * Tracks the current and previous game state and, on each switch, closes every window group then
 * opens the windows for the new state.
 */
using UnityEngine;

public class GameStateMgr : Singleton<GameStateMgr> {
    public GameState curState;
    private GameState preState;

    public void Init() {

    }

    public void Clear() {

    }

    public void SwitchState(GameState state) {
        // A repeated state is only logged; the switch and the window reset still run.
        if(curState == state) {
            Debug.LogError("The Same State, Please Check Code");
        }
        preState = curState;
        curState = state;

        //获取游戏的总状态个数，关闭所有的窗口
        int count = System.Enum.GetNames(typeof(GameState)).Length;
        // Closes window groups 0 through count-1, one per GameState name, before any window of the
        // new state opens.
        for(int i = 0; i < count; i++) {
            Singleton<WindowMgr>.Instance.CloseGroupWindow(i);
        }
        //根据当前最新状态，播放相应窗口
        switch(curState) {
            case GameState.None:
                break;
            case GameState.Loading:
                Singleton<WindowMgr>.Instance.OpenWindow<LoadingWindow>();
                break;
            case GameState.Main:
                Singleton<WindowMgr>.Instance.OpenWindow<MainWindow>();
                Singleton<BattleMgr>.Instance.StartBattle();
                break;
            default:
                break;
        }
    }
}
