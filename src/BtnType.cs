using UnityEngine;

/// <summary>
/// 按钮升级类型枚举
/// </summary>
public enum BtnType
{
    /// <summary>
    /// Order sets the values.
    /// </summary>
    Speed,//加速
    CoinUpdateBtn,//加钱
    CubeUpdateBtn,//加方块
    OffLineUpdateBtn,//离线收益
    Skin,//皮肤
    Vibrate,//震动
    Sound,//声音
    Rank,//排行榜
    RemoveAd,//去广告
    ReStore,//还原广告
}
