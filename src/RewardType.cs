using UnityEngine;

/// <summary>
/// 奖励类型
/// </summary>
public enum RewardType
{
    /// <summary>
    /// Only coin rewards exist so far.
    /// </summary>
    Coin,
}
