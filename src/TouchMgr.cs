/*
 * Registers handlers for the CtrlDown, CtrlDrag and CtrlUp messages in Init and unregisters the
 * same handlers in Clear, which ties these subscriptions to the manager's Init and Clear calls.
 */
using DG.Tweening;
using UnityEngine;

public class TouchMgr : Singleton<TouchMgr>
{
    private GameObject arrowGo;
    private Vector3 tempPoint;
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
    private void InitMsg()
    {
        Send.RegisterMsg(SendType.CtrlDown, OnCtrlDown);
        Send.RegisterMsg(SendType.CtrlDrag, OnCtrlDrag);
        Send.RegisterMsg(SendType.CtrlUp, OnCtrlUp);
    }
    private void ClearMsg()
    {
        // Each call here mirrors one in InitMsg with the same message type and handler method.
        Send.UnregisterMsg(SendType.CtrlDown, OnCtrlDown);
        Send.UnregisterMsg(SendType.CtrlDrag, OnCtrlDrag);
        Send.UnregisterMsg(SendType.CtrlUp, OnCtrlUp);
    }
    private void OnCtrlDown(object[] objs)
    {

    }
    private void OnCtrlDrag(object[] objs)
    {
    }
    private void OnCtrlUp(object[] objs)
    {
    }
}
