using UnityEngine;

/// <summary>
/// 方块的移动状态枚举
/// </summary>
public enum MoveState
{
    /// <summary>
    /// None means the block cannot move at all.
    /// </summary>
    None,//停止不能移动
    Left,//左边移动状态
    Right,//右边状态
    Up,//上层移动状态
    Down,//下层状态
}
