/*
 * Tracks time in play and between sessions: Init compares the saved quit timestamp with now and
 * sends a capped offline reward, Update fires timed collection and scene-reload messages, and
 * OnQuitGame saves the quit time.
 */
using System;
using UnityEngine;

public class TimeMgr : Singleton<TimeMgr> {
    private float curTime = 0;
    private float loadTime = 0;

    private const string LAST_TIME = "LastTime";
    private long m_lastTime;

    private float collectionTime = 30;                      //领取金钱的间隔时间
    private long RELOAD_TIME = 300L;                          //重启时间
    #region 属性
    public long LastTime {
        get {
            return m_lastTime;
        }
        set {
            m_lastTime = value;
            LocalSave.SetString(LAST_TIME, value.ToString());
        }
    }
    #endregion

    public void Init() {
        // The default passed here is the current time, so with nothing saved the offline gap comes
        // out near zero.
        m_lastTime = long.Parse(LocalSave.GetString(LAST_TIME, GetTimeStamp(true).ToString()));
        long nowTime = GetTimeStamp(true);
        float deltaTime = nowTime - LastTime;
        Send.RegisterMsg(SendType.QuitGame, OnQuitGame);
        //第一次打开游戏不需要计算离线状态
        if (LocalSave.GetInt(AchievementType.GameTimes, 0) == 0) {
            return;
        }
        //离线状态有最长保留时间，离线状态时间(s)
        int maxTime = Singleton<GlobalValueMgr>.Instance.OffLineTime * 3600;
        // Example: OffLineTime 2 gives a cap of 7200 s; a 10000 s gap becomes 7200, and 7200 / 50
        // sends 144.
        deltaTime = deltaTime > maxTime ? maxTime : deltaTime;
        //每50s领取一份
        Send.SendMsg(SendType.CollectionGold, deltaTime / 50f);
    }

    public void Clear() {
        Send.UnregisterMsg(SendType.QuitGame, OnQuitGame);
    }

    public void Update() {
        curTime += Time.deltaTime;
        loadTime += Time.deltaTime;
        // loadTime is not reset while isCanSpeedUp is false, so the reload fires on the first
        // frame the flag is true after 300 s.
        if(loadTime >= RELOAD_TIME && Singleton<UpdateBtnMgr>.Instance.isCanSpeedUp) {
            Send.SendMsg(SendType.ReLoadScene);
            loadTime = 0;
        }
        if(curTime >= collectionTime) {
            Send.SendMsg(SendType.CollectionOpen, collectionTime);
            // The first interval is 30 s; later ones are random between 40 and 50 s.
            collectionTime = UnityEngine.Random.Range(40f, 50f);
            curTime = 0;
        }
    }

    /// <summary>
    /// inSeconds true gives seconds, false gives milliseconds. Convert.ToInt64 rounds to the nearest
    /// value.
    /// </summary>
    public static long GetTimeStamp(bool inSeconds = false) {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long ret;
        if (inSeconds)
            ret = Convert.ToInt64(ts.TotalSeconds);
        else
            ret = Convert.ToInt64(ts.TotalMilliseconds);
        return ret;
    }

    /// <summary>
    /// 获取时间日期
    /// </summary>
    /// <returns></returns>
    public static string GetTimeDesc() {
        return System.DateTime.Now.ToString();
    }

    #region 监听
    private void OnQuitGame(object[] objs) {
        LastTime = GetTimeStamp(true);
    }
    #endregion
}
