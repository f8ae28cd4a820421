/// <summary>
/// 广告类型枚举
/// </summary>
public enum ADTYPE
{
    /// <summary>
    /// NONE is listed first, so it is the zero value and the default of an unset ADTYPE.
    /// </summary>
    NONE,
    CHANNEL,
    BANNER,
    SPLASH,
    INTER,
    VIDEO,
    REWARD,
    FULLSCREEN,
    NATIVE,
    NATIVECLICK,
}
