/*
 * Sets up the client at startup. Awake adds the coroutine runner and sound components to this
 * object, sets the current language from the system language and keeps the object across scene
 * loads. Start runs InitClient as a coroutine: it loads basic data, switches to Loading, waits for
 * the full data load, then initializes every manager and switches to Main. Update passes the
 * per-frame update to BattleMgr only in Main state.
 */
using UnityEngine;
using System.Collections;

public class Launch : SingletonMonoBehavior<Launch>
{
    static public Launch Instance = null;

    int i;

    private void Awake()
    {
        Debug.Log(" Launch Awake Begin......");
        Util.AddMissingComponent<CoDelegator>(this.gameObject);
        Util.AddMissingComponent<SoundMgr>(this.gameObject);

        RefLanguage.CurLang = Application.systemLanguage;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        CoDelegator.Coroutine(InitClient());
    }
    IEnumerator InitClient()
    {
        Singleton<RefDataMgr>.Instance.InitBasic();
        Singleton<GameStateMgr>.Instance.SwitchState(GameState.Loading);

        // Yielding the nested coroutine pauses InitClient until RefDataMgr.Init finishes, so
        // InitLogic's managers start after the data has loaded.
        yield return CoDelegator.Coroutine(Singleton<RefDataMgr>.Instance.Init());

        InitLogic();
    }

    void InitLogic()
    {
        Singleton<TouchMgr>.Instance.Init();
        Singleton<CameraProxy>.Instance.Init();
        Singleton<BattleMgr>.Instance.Init();
        Singleton<UpdateBtnMgr>.Instance.Init();
        Singleton<GradeMgr>.Instance.Init();
        Singleton<GlobalValueMgr>.Instance.Init();
        Singleton<CurrencyMgr>.Instance.Init();
        Singleton<ScoreMgr>.Instance.Init();
        Singleton<RecycleMgr>.Instance.Init();
        Singleton<SpeedMgr>.Instance.Init();
        Singleton<KnifeCreateMgr>.Instance.Init();
        Singleton<TimeMgr>.Instance.Init();
        Singleton<LoadSceneMgr>.Instance.Init();
        Singleton<GameStateMgr>.Instance.SwitchState(GameState.Main);
    }

    void Update()
    {
        switch (Singleton<GameStateMgr>.Instance.curState)
        {
            case GameState.None:
                break;
            case GameState.Loading:
                break;
            case GameState.Main:
                Singleton<BattleMgr>.Instance.Update();
                break;
        }
    }
}
