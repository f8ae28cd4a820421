/*
 * Creates a knife root each battle and adds a knife prefab under it whenever a knife is unlocked.
 * Each unlock raises a knife count saved through LocalSave. Speed changes find the knife by ID and
 * give each of its two speeds a random sign. Handlers are registered in StartBattle, not Init, so
 * no knife message is handled before a battle.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
/// <summary>
/// 刀具生成器
/// </summary>
public class KnifeCreateMgr : Singleton<KnifeCreateMgr>
{
    public GameObject knifeGO;

    private int[] dirArray = new int[] { -1, 1 };
    private const float DIVISOR = 0.5f;
    private const string KNIFE = "Knife";
    private int m_knifeCount;
    public int KnifeCount
    {
        get
        {
            return m_knifeCount;
        }
        set
        {
            m_knifeCount = value;
            LocalSave.SetInt(KNIFE, value);
        }
    }
    /// <summary>
    /// 记录生成的所有刀具
    /// </summary>
    public Dictionary<int, GameObject> knifeDic = new Dictionary<int, GameObject>();
    public void Init()
    {
        m_knifeCount = LocalSave.GetInt(KNIFE, 1);
    }
    public void StartBattle()
    {
        knifeGO = new GameObject(KNIFE);
        RefAnim anim = RefAnim.cacheMap[Singleton<CameraProxy>.Instance.ID];
        knifeGO.transform.position += new Vector3(0, anim.MovePos, 0);
        InitMsg();
    }

    public void Clear()
    {
        ClearMsg();
    }

    private void InitMsg()
    {
        Send.RegisterMsg(SendType.SpeedChange, OnSpeedChange);
        Send.RegisterMsg(SendType.UnLockKnife, OnUnLockNewKnife);
    }

    private void ClearMsg()
    {
        Send.UnregisterMsg(SendType.SpeedChange, OnSpeedChange);
        Send.UnregisterMsg(SendType.UnLockKnife, OnUnLockNewKnife);
    }

    private int GetDir()
    {
        // Integer Range excludes its max, so this picks index 0 or 1 and returns -1 or 1 with
        // equal odds.
        return dirArray[UnityEngine.Random.Range(0, dirArray.Length)];
    }


    private void OnUnLockNewKnife(params object[] objs)
    {
        KnifeCount++;
        //随机位置和方向
        int id = (int)objs[0];
        // The integer overload of Random.Range is used, so xPos is a whole number from -3 to 2.
        // yPos is a float.
        float xPos = UnityEngine.Random.Range(-3, 3);
        float yPos = UnityEngine.Random.Range(-1.5f, 5.5f);
        GameObject theKnife = GameObject.Instantiate(Singleton<LocalAssetMgr>.Instance.Load_Prefab("Knife/Knife" + id), knifeGO.transform);
        theKnife.transform.localPosition += new Vector3(xPos, yPos, 0);
        theKnife.transform.eulerAngles = new Vector3(0, 0, -45);

        // Keeps only the newest knife per ID, so later speed changes reach that one.
        if (knifeDic.ContainsKey(id))
        {
            knifeDic[id] = theKnife;
        }
        else
        {
            knifeDic.Add(id, theKnife);
        }

    }
    private void OnSpeedChange(params object[] objs)
    {
        int id = (int)objs[0];
        if (!knifeDic.ContainsKey(id))
        {
            return;
        }
        GameObject go = knifeDic[id];
        var theSlice = go.GetComponent<SliceMgr>();
        // The two signs are drawn separately, so a skin speed of 2 can become (2, -2), (-2, 2) or
        // the same sign twice.
        var speed1 = GetDir() * Singleton<GlobalValueMgr>.Instance.skinSpeedDic[id];
        var speed2 = GetDir() * Singleton<GlobalValueMgr>.Instance.skinSpeedDic[id];
        theSlice.SetSpeed(speed1, speed2);
    }
}
