/// <summary>
///游戏运行状态
/// </summary>
public enum GameState
{
    /// <summary>
    /// None is the default before loading starts.
    /// </summary>
    None,//空
    Loading,//Loading页面
    Main,//主页面
    Battle,//战斗页面
    GameOver,//游戏结束
}
