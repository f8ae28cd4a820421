/*
 * Between Init and Clear it listens for RecoverSpeed messages, and on each one it sets
 * Time.timeScale back to 1, so game time runs at its normal rate again.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Concurrent;

public class SpeedMgr : Singleton<SpeedMgr>
{
    public void Init()
    {
        InitMsg();
    }
    public void StartBattle()
    {

    }
    public void Clear()
    {
        ClearMsg();
    }
    public void InitMsg()
    {
        Send.RegisterMsg(SendType.RecoverSpeed, OnRecoverSpeed);
    }
    public void ClearMsg()
    {
        Send.UnregisterMsg(SendType.RecoverSpeed, OnRecoverSpeed);
    }
    private void OnRecoverSpeed(object[] objs)
    {
        Time.timeScale = 1;
    }
}
