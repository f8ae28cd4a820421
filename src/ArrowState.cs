using UnityEngine;

/// <summary>
/// 箭头状态枚举
/// </summary>
public enum ArrowState
{
    /// <summary>
    /// Arrow goes from Show to WaitHit to Hide.
    /// </summary>
    Show,
    WaitHit,
    Hide,
}
