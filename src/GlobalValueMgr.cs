/*
 * Holds tuning values fed by upgrade messages and player settings persisted through LocalSave.
 * Each upgrade message carries an UpdateBtnInfo, which ValueFunction turns into coins per piece,
 * box spawn interval, offline time or a per-skin speed. The skin path then sends SpeedChange for
 * the knife code. Collection messages compute a grade-scaled gold amount and store it, and a
 * button click later pays it out once or doubled. Clear removes the same nine handlers InitMsg
 * adds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全局数值管理器
/// </summary>
public class GlobalValueMgr : Singleton<GlobalValueMgr>
{
    // 每次收获的钱数量
    public long addcoinCount = 0;
    // 多久刷出一个盒子
    public float createcubeTime = 0;
    /// <summary>
    /// The last computed collection amount. Both payout clicks use whatever the most recent
    /// CollectionGold or CollectionOpen message set.
    /// </summary>
    private long collectionGold = 0;
    // 基础转速
    public int baseSpeed = 1;
    // 不同皮肤的转速
    public Dictionary<int, float> skinSpeedDic = new Dictionary<int, float>();
    private bool isInit = false;
    private const float COLLECTION_MULTIPLY = 2.5f;
    /// <summary>
    /// 离线收集时长
    /// </summary>
    private const string OFF_LINE_TIME = "OffLineTime";
    private int m_offLineTime;
    public int OffLineTime
    {
        get
        {
            return m_offLineTime;
        }
        set
        {
            m_offLineTime = value;
            LocalSave.SetInt(OFF_LINE_TIME, value);
        }
    }

    /// <summary>
    /// 是否开启震动
    /// </summary>
    private const string VIBRATE = "Vibrate";
    private bool m_isVibrate;
    public bool IsVibrate
    {
        get
        {
            return m_isVibrate;
        }
        set
        {
            m_isVibrate = value;
            LocalSave.SetString(VIBRATE, value.ToString());
        }
    }
    /// <summary>
    /// 是否开启声音
    /// </summary>
    private const string SOUND = "Sound";
    private bool m_isSound;
    public bool IsSound
    {
        get
        {
            return m_isSound;
        }
        set
        {
            m_isSound = value;
            LocalSave.SetString(SOUND, value.ToString());
        }
    }
    public void Init()
    {
        InitMsg();
        // Loads into the backing fields rather than the properties, so loading writes nothing
        // back. Vibration and sound default to on, and offline time defaults to 2. Stored values
        // come from bool.ToString, which bool.Parse reads case-insensitively.
        m_isVibrate = bool.Parse(LocalSave.GetString(VIBRATE, "true"));
        m_isSound = bool.Parse(LocalSave.GetString(SOUND, "true"));
        m_offLineTime = LocalSave.GetInt(OFF_LINE_TIME, 2);
    }
    public void Clear()
    {
        ClearMsg();
    }
    private void InitMsg()
    {
        Send.RegisterMsg(SendType.UpdateCoin, OnUpdateCoin);
        Send.RegisterMsg(SendType.UpdateCube, OnUpdateCube);
        Send.RegisterMsg(SendType.OffLineUpdate, OnUpdateOffLine);
        Send.RegisterMsg(SendType.UpdateSkin, OnUpdateSkin);
        Send.RegisterMsg(SendType.SpeedUpdate, OnSpeedUpdate);
        Send.RegisterMsg(SendType.CollectionGold, OnCollectionCoin);
        Send.RegisterMsg(SendType.CollectionOpen, OnCollectionOpen);
        Send.RegisterMsg(SendType.CollectionClick, OnCollectionBtnClick);
        Send.RegisterMsg(SendType.Collection2XClick, OnCollection2XBtnClick);
    }
    private void ClearMsg()
    {
        Send.UnregisterMsg(SendType.UpdateCoin, OnUpdateCoin);
        Send.UnregisterMsg(SendType.UpdateCube, OnUpdateCube);
        Send.UnregisterMsg(SendType.OffLineUpdate, OnUpdateOffLine);
        Send.UnregisterMsg(SendType.UpdateSkin, OnUpdateSkin);
        Send.UnregisterMsg(SendType.SpeedUpdate, OnSpeedUpdate);

        Send.UnregisterMsg(SendType.CollectionOpen, OnCollectionOpen);
        Send.UnregisterMsg(SendType.CollectionGold, OnCollectionCoin);
        Send.UnregisterMsg(SendType.CollectionClick, OnCollectionBtnClick);
        Send.UnregisterMsg(SendType.Collection2XClick, OnCollection2XBtnClick);
    }

    private void OnUpdateCoin(params object[] objs)
    {
        // Rounded to the nearest whole coin: base 1, step 0.4 and level 3 give 2.2, which becomes
        // 2.
        addcoinCount = Mathf.RoundToInt(ValueFunction((UpdateBtnInfo)objs[0]));
    }

    private void OnUpdateCube(params object[] objs)
    {
        createcubeTime = ValueFunction((UpdateBtnInfo)objs[0]);
    }

    private void OnUpdateOffLine(params object[] objs)
    {
        // The cast truncates, so 3.9 becomes 3.
        OffLineTime = (int)ValueFunction((UpdateBtnInfo)objs[0]);
    }

    private void OnUpdateSkin(params object[] objs)
    {
        UpdateBtnInfo info = (UpdateBtnInfo)objs[0];
        int id = info.prefabID;
        float value = ValueFunction(info);
        // Adds or replaces the speed before SpeedChange is sent, so the knife handler finds the
        // entry it reads.
        if (skinSpeedDic.ContainsKey(id))
        {
            skinSpeedDic[id] = value;
        }
        else
        {
            skinSpeedDic.Add(id, value);
        }
        Send.SendMsg(SendType.SpeedChange, id);
    }

    private void OnCollectionCoin(params object[] objs)
    {
        collectionGold = CollectionGoldFunction((float)objs[0]);
        // The panel message goes out 0.1 seconds later through a coroutine, while CollectionOpen
        // below sends its button message at once.
        CoDelegator.Coroutine(CoOpenPanel(collectionGold));

    }
    private IEnumerator CoOpenPanel(long gold)
    {
        yield return new WaitForSeconds(0.1f);
        Send.SendMsg(SendType.OpenCollectionPanel, gold);
    }

    private void OnCollectionOpen(params object[] objs)
    {
        collectionGold = CollectionGoldFunction((float)objs[0]);
        Send.SendMsg(SendType.OpenCollectionBtn, collectionGold);
    }

    /// <summary>
    /// 数值计算函数
    /// </summary>
    /// <param name="btnInfo"></param>
    /// <returns></returns>
    private float ValueFunction(UpdateBtnInfo btnInfo)
    {
        // Linear in the upgrade level: base 1, step 0.5 and level 4 give 3.
        return btnInfo.baseValue + btnInfo.multiplyValue * btnInfo.ItemLevel;
    }

    private long CollectionGoldFunction(float collectTime)
    {
        float mul = 1.2f;
        // Seconds × 1.2 × 2.5^grade, truncated to whole gold. For example, 10 seconds at grade 2
        // gives 10 × 1.2 × 6.25 = 75.
        return (long)(collectTime * mul * Mathf.Pow(COLLECTION_MULTIPLY, Singleton<GradeMgr>.Instance.CurGrade));
    }

    private void OnCollectionBtnClick(params object[] obj)
    {
        Send.SendMsg(SendType.AddGold, collectionGold);
    }
    private void OnCollection2XBtnClick(params object[] obj)
    {
        Send.SendMsg(SendType.AddGold, 2 * collectionGold);
    }
    private void OnSpeedUpdate(params object[] objs)
    {
        baseSpeed = (int)objs[0];
    }

}
