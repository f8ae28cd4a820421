/*
 * Turns sliced fragments that have become small into gold. A fragment less than 0.45 units wide or
 * tall is tweened along a side path, destroyed, and replaced by a pooled coin. The coin flies
 * along a second path and then grants experience. Larger fragments are left alone. Paths are built
 * in StartBattle from the camera animation's position lists, so it must run before any
 * RecycleChild message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 碎片回收管理器
/// </summary>
public class RecycleMgr : Singleton<RecycleMgr>
{
    public GameObject pool;
    private Vector3[] childPosL = new Vector3[3];
    private Vector3[] childPosR = new Vector3[3];
    private const float RETURN_VALUE = 0.45f;
    private List<float> childPosList;
    private Vector3[] coinPos = new Vector3[2];
    private List<float> coinPosList;
    private RefAnim refAnim;
    private const int EXP = 5;
    private long multiple;
    public void Init()
    {
        InitMsg();
        multiple = 1;
    }
    public void Clear()
    {
        ClearMsg();
    }

    public void StartBattle()
    {
        pool = new GameObject("Pool");
        refAnim = RefAnim.cacheMap[Singleton<CameraProxy>.Instance.ID];
        childPosList = refAnim.ChildPos;
        coinPosList = refAnim.CoinPos;
        // The left path negates the X values of the right one. Points take X from ChildPos 0 and 3
        // and Y from ChildPos 1 and 2, all at Z -1.
        childPosL[0] = new Vector3(-childPosList[0], childPosList[1], -1);
        childPosL[1] = new Vector3(-childPosList[0], childPosList[2], -1);
        childPosL[2] = new Vector3(-childPosList[3], childPosList[2], -1);
        childPosR[0] = new Vector3(childPosList[0], childPosList[1], -1);
        childPosR[1] = new Vector3(childPosList[0], childPosList[2], -1);
        childPosR[2] = new Vector3(childPosList[3], childPosList[2], -1);
        // Both coin waypoints share their X from CoinPos[1]. The coin's starting X is ±CoinPos[0],
        // set in ReturnChild.
        coinPos[0] = new Vector3(coinPosList[1], coinPosList[2], -1);
        coinPos[1] = new Vector3(coinPosList[1], coinPosList[3], -1);
    }

    private void InitMsg()
    {
        Send.RegisterMsg(SendType.RecycleChild, OnRecycleChild);
    }
    private void ClearMsg()
    {
        Send.UnregisterMsg(SendType.RecycleChild, OnRecycleChild);
    }

    private void OnRecycleChild(params object[] objs)
    {
        GameObject child = (GameObject)objs[0];
        // Mesh bounds are in local space, so they are multiplied by the world scale to get the
        // real size.
        Vector3 childMeshBound = child.GetComponent<MeshFilter>().mesh.bounds.size;
        float boundX = childMeshBound.x * child.transform.lossyScale.x;             //缩放后横坐标
        float boundY = childMeshBound.y * child.transform.lossyScale.y;             //缩放后纵坐标
        if (boundX < RETURN_VALUE || boundY < RETURN_VALUE)                    //最小宽度回收成金币
        {
            UnityEngine.Object.Destroy(child.GetComponent<SlicedSprite>());
            UnityEngine.Object.Destroy(child.GetComponent<Rigidbody2D>());
            // Fragments at x ≥ 0 take the right path. SetUpdate(true) runs the tween on unscaled
            // time, so it ignores Time.timeScale.
            child.transform.DOPath(child.transform.position.x >= 0 ? childPosR : childPosL, 0.5f).
                SetUpdate(true).OnComplete(() =>
                {
                    ReturnChild(child);
                });
        }
    }
    /// <summary>
    /// 碎片回收，获得金币
    /// </summary>
    /// <param name="child"></param>
    private void ReturnChild(GameObject child)
    {
        GameObject theGold = Singleton<ObjectPool>.Instance.Get("Prop/", "Gold", pool.transform);
        theGold.transform.localEulerAngles = new Vector3(0, 0, -30);
        theGold.transform.position = child.transform.position.x >= 0 ? new Vector3(coinPosList[0], coinPosList[2], -1) : new Vector3(-coinPosList[0], coinPosList[2], -1);
        // Reset on every call, since the field outlives each fragment.
        multiple = 1;
        if (child.tag == "SPBox")
        {
            multiple = 2;
            CoDelegator.Coroutine(CoSliceSPBox());
        }

        UnityEngine.Object.DestroyImmediate(child);
        Send.SendMsg(SendType.AddGold, Singleton<GlobalValueMgr>.Instance.addcoinCount * multiple);
        // Copied into a local so the completion callback keeps this fragment's multiplier, even if
        // another fragment resets the field before the coin lands. For example, with addcoinCount
        // 10, a special box pays 20 gold here and sends SliceSPBox with 20 half a second later.
        long mul = multiple;
        theGold.transform.DOPath(coinPos, 0.5f).SetUpdate(true)
        .OnComplete(() =>
        {
            ReturnGold(theGold, mul);
        });
    }

    private void ReturnGold(GameObject GO, long mul)
    {
        Singleton<ObjectPool>.Instance.Return(GO);
        // Gives 5 experience per coin, or 10 for a special box's coin.
        Send.SendMsg(SendType.AddGradeExp, EXP * (int)mul);
    }

    private IEnumerator CoSliceSPBox()
    {
        yield return new WaitForSeconds(0.5f);
        Send.SendMsg(SendType.SliceSPBox, Singleton<GlobalValueMgr>.Instance.addcoinCount * 2);
    }

}
