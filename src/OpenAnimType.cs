/// <summary>
/// 窗口播放动画类型
/// </summary>
public enum OpenAnimType 
{
    None,//无动画
    Position,//位移动画
    Scale,//缩放动画
    Alpha,//透明度从无到有
    ScaleAndAlpha,//缩放加透明度
    /// <summary>
    /// Custom means the window itself supplies the animation.
    /// </summary>
    Custom,//外部自定义

}
