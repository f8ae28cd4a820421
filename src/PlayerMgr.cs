/*
 * Lifecycle hooks with empty bodies: Init, Clear and StartBattle do nothing.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 角色管理器
/// </summary>
public class PlayerMgr : Singleton<PlayerMgr>
{
    public void Init()
    {

    }
    public void Clear()
    {

    }
    public void StartBattle()
    {

    }
}
