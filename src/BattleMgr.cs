/*
 * Runs a play session. StartBattle starts the other managers, places the level, finds the spawn
 * parent, and then GetBox spawns boxes on timers every frame. Common boxes come in batches sized
 * by the latest grade message. They use GlobalValueMgr's interval and spawn only while the parent
 * holds fewer than 40 children. A special box comes every 30 seconds and on each level-up click.
 * Clear removes the two handlers that Init adds.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 战斗管理器
/// </summary>
public class BattleMgr : Singleton<BattleMgr>
{
    /// <summary>
    /// Seconds since the last common batch. It is reset only when a batch is actually made.
    /// </summary>
    private float curTime = 0;
    private float curSPTime = 0;
    private const float CREATE_SP_TIME = 30f;
    private const int TARGET_FRAME_RATE = 30;
    private Transform propSpawn;
    private int boxCount;
    private int MAX_CHILD_COUNT = 40;
    public void Init()
    {
        Application.targetFrameRate = TARGET_FRAME_RATE;
        Send.RegisterMsg(SendType.GradeChange, OnGradeChange);
        Send.RegisterMsg(SendType.LevelUpClick, OnGradeUp);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void Clear()
    {
        Send.UnregisterMsg(SendType.GradeChange, OnGradeChange);
        Send.UnregisterMsg(SendType.LevelUpClick, OnGradeUp);
    }

    /// <summary>
    /// 开始游戏，开始产生盒子
    /// </summary>
    public void StartBattle()
    {
        Singleton<GradeMgr>.Instance.StartBattle();
        Singleton<KnifeCreateMgr>.Instance.StartBattle();
        Singleton<PlayerMgr>.Instance.StartBattle();
        Singleton<RecycleMgr>.Instance.StartBattle();
        Singleton<SpeedMgr>.Instance.StartBattle();   
        Singleton<UpdateBtnMgr>.Instance.StartBattle();      
        // The level is raised by the camera animation's MovePos, the same offset KnifeCreateMgr
        // gives its knife root, so the two stay aligned.
        GameObject theLevel = GameObject.Instantiate(Singleton<LocalAssetMgr>.Instance.Load_Prefab("Level/MainLevel"));
        RefAnim anim = RefAnim.cacheMap[Singleton<CameraProxy>.Instance.ID];
        theLevel.transform.position += new Vector3(0,anim.MovePos,0);
        // GetBox returns early until this is set, so no box spawns before StartBattle.
        propSpawn = GameObject.Find("PropSpawn").transform;

        Send.SendMsg(SendType.AddGold, 0L);
        LocalSave.SetInt(AchievementType.GameTimes, LocalSave.GetInt(AchievementType.GameTimes, 0) + 1);
        // Spawns the first batch at once. boxCount stays zero until a GradeChange message arrives,
        // and until then this loop creates nothing.
        CreateCommonBox();
    }

    public void Update()
    {
        GetBox();
        Singleton<TimeMgr>.Instance.Update();
        Singleton<UpdateBtnMgr>.Instance.Update();
    }

    private void GetBox()
    {
        if (propSpawn == null) { return; }
        curTime += Time.deltaTime;
        // When the parent is full, curTime keeps growing, so a batch appears on the first frame a
        // child slot frees up.
        if (curTime >= Singleton<GlobalValueMgr>.Instance.createcubeTime && propSpawn.childCount < MAX_CHILD_COUNT)
        {
            CreateCommonBox();
            curTime = 0;
        }
        curSPTime += Time.deltaTime;
        // The special-box timer does not check the child cap.
        if (curSPTime >= CREATE_SP_TIME)
        {
            CreateSpecialBox();
            curSPTime = 0;
        }
    }

    private void CreateCommonBox()
    {
        for (int i = 0; i < boxCount; i++)
        {
            float theXpos = UnityEngine.Random.Range(-2.7f,2.7f);
            GameObject theBox = GameObject.Instantiate(Singleton<LocalAssetMgr>.Instance.Load_Prefab("Prop/Box"), propSpawn);
            theBox.transform.localPosition = new Vector2(theXpos, 0);
        }
        
    }
    private GameObject CreateSpecialBox()
    {
        float theXpos = UnityEngine.Random.Range(-2.7f,2.7f);
        GameObject theBox = GameObject.Instantiate(Singleton<LocalAssetMgr>.Instance.Load_Prefab("Prop/SpecialBox"), propSpawn);
        theBox.transform.localPosition = new Vector2(theXpos, 0);
        return theBox;
    }
    private void OnGradeChange(params object[] objs)
    {
        // The grade is the second message argument. Grades below 5 give 1 box per batch, 5 to 9
        // give 2, and 10 or more give 3, so grade 7 gives 2.
        int curGrade = (int)objs[1];
        if (curGrade < 5)
        {
            boxCount = 1;
        }
        else if (curGrade < 10)
        {
            boxCount = 2;
        }
        else if (curGrade < 20)
        {
            boxCount = 3;
        }
        else
        {
            boxCount = 3;
        }
    }

    private void OnGradeUp(params object[] objs)
    {
        CreateSpecialBox();
    }
}
