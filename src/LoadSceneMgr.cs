/*
 * LoadScene switches to the Loading state, loads the scene synchronously or in a coroutine, then
 * clears the knife and object-pool dictionaries and switches to the requested state. A ReLoadScene
 * message reloads "Main" asynchronously into the Main state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneMgr : Singleton<LoadSceneMgr> {
    public void Init() {
        Send.RegisterMsg(SendType.ReLoadScene, ReLoadScene);
    }

    public void Clear() {
        Send.UnregisterMsg(SendType.ReLoadScene, ReLoadScene);
    }

    /// <summary>
    /// 加载场景接口,由它调用异步、同步加载场景的方法
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="nextState"></param>
    public void LoadScene(string sceneName, GameState nextState, bool syn = false) {
        // Switching here opens the LoadingWindow before the load starts.
        Singleton<GameStateMgr>.Instance.SwitchState(GameState.Loading);
        if (syn) {
            LoadSceneSyn(sceneName, nextState);
        }
        else {
            CoDelegator.Coroutine(LoadSceneAsyn(sceneName, nextState));
        }
    }

    /// <summary>
    /// 同步加载场景
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="nextState"></param>
    private void LoadSceneSyn(string sceneName, GameState nextState) {
        SceneManager.LoadScene(sceneName);
        Singleton<KnifeCreateMgr>.Instance.knifeDic.Clear();
        Singleton<ObjectPool>.Instance.poolDic.Clear();
        Singleton<GameStateMgr>.Instance.SwitchState(nextState);
    }

    /// <summary>
    /// 异步进度
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="nextState"></param>
    /// <returns></returns>
    private IEnumerator LoadSceneAsyn(string sceneName, GameState nextState) {
        AsyncOperation asynOp = SceneManager.LoadSceneAsync(sceneName);
        // Sends LoadingProgress once per frame while progress is below 1.
        while (asynOp.progress < 1) {
            Send.SendMsg(SendType.LoadingProgress, asynOp.progress);
            yield return null;
        }
        // Cleared after the load so both start empty in the new scene.
        Singleton<KnifeCreateMgr>.Instance.knifeDic.Clear();
        Singleton<ObjectPool>.Instance.poolDic.Clear();

        Singleton<GameStateMgr>.Instance.SwitchState(nextState);
    }

    #region 监听
    private void ReLoadScene(object[] objs) {
        // Set directly rather than through SwitchState, so no windows change now, and the later
        // SwitchState(Main) does not see Main as a repeat when Main was current.
        Singleton<GameStateMgr>.Instance.curState = GameState.Loading;
        CoDelegator.Coroutine(LoadSceneAsyn("Main", GameState.Main));
    }
    #endregion
}
