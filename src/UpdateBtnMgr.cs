/*
 * Builds one UpdateBtnInfo per RefBtn row on Init and tracks the current grade. An upgrade click
 * charges the cost by sending a negative AddGold, raises the level, recomputes the cost and asks
 * for that button to refresh. Each Update call advances a timer, and every 3.5 seconds the Speed
 * buttons' images are refreshed while isCanSpeedUp is set. StartBattle supplies the button list,
 * so it must run before the timer first reaches 3.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
public class UpdateBtnMgr : Singleton<UpdateBtnMgr>
{
    public List<UpdateBtnInfo> btnInfoList = new List<UpdateBtnInfo>();
    /// <summary>
    /// Taken from MainWindow in StartBattle and walked by RefreshSpeedImg.
    /// </summary>
    private List<BaseUpdateBtn> btnList;
    public int curGrade;
    private float curTime;
    private const float ASK_AD_TIME = 3.5f;
    public bool isCanSpeedUp = true;
    public void Init()
    {
        InitMsg();
        CreateList();
    }
    public void Clear()
    {
        ClearMsg();
    }
    public void StartBattle()
    {
        btnList = BaseWindowWrapper<MainWindow>.Instance.updateBtnList;
        curTime = 0;
    }
    private void InitMsg()
    {
        Send.RegisterMsg(SendType.GradeChange, OnGradeChange);
        Send.RegisterMsg(SendType.UpdateBtnClick, OnUpdateBtnClick);
        Send.RegisterMsg(SendType.SpeedUpdate, OnSpeedChange);
    }
    private void ClearMsg()
    {
        Send.UnregisterMsg(SendType.GradeChange, OnGradeChange);
        Send.UnregisterMsg(SendType.UpdateBtnClick, OnUpdateBtnClick);
        Send.UnregisterMsg(SendType.SpeedUpdate, OnSpeedChange);
    }
    public void CreateList()
    {
        // Clearing first lets CreateList run again without adding the buttons a second time; the
        // order follows the dictionary's Values.
        btnInfoList.Clear();
        List<RefBtn> list = new List<RefBtn>(RefBtn.cacheMap.Values);
        for (int i = 0; i < list.Count; i++)
        {
            RefBtn item = list[i];
            btnInfoList.Add(new UpdateBtnInfo(item));
        }
    }
    public void Update()
    {
        CheckAD();
    }
    public void CheckAD()
    {
        curTime += Time.deltaTime;
        if (curTime >= ASK_AD_TIME)
        {
            // The timer restarts even when isCanSpeedUp is false, so a refresh waits a full 3.5
            // seconds after speed-up is enabled again.
            curTime = 0;
            if (isCanSpeedUp)
            {
                RefreshSpeedImg();
            }
        }
    }
    private void RefreshSpeedImg()
    {
        foreach (var item in btnList)
        {
            if (item.btnType == BtnType.Speed)
            {
                item.RefreshImg();
            }
        }
    }
    private void OnSpeedChange(object[] objs)
    {
    }

    //收到升级消息
    private void OnGradeChange(object[] objs)
    {
        // The grade is read from the message's second argument.
        curGrade = (int)objs[1];
    }
    private void OnUpdateBtnClick(object[] objs)
    {
        UpdateBtnInfo btnInfo = (UpdateBtnInfo)objs[0];
        //扣除升级所需金币
        Send.SendMsg(SendType.AddGold, -btnInfo.costCoin);
        btnInfo.ItemLevel++;
        //修改花费算法
        btnInfo.CostFunction();
        Send.SendMsg(SendType.RefreshUpdateBtn, btnInfo.id);
    }
}
