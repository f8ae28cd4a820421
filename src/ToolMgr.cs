using System.Globalization;

/// <summary>
/// 工具管理器：金币数额的缩写显示。
/// </summary>
public class ToolMgr : Singleton<ToolMgr>
{
    private static readonly string[] UNITS = { "K", "M", "B", "T" };

    /// <summary>
    /// Below 1000 as is, then K, M, B, T with up to two decimals cut off: 1500 gives "1.5K",
    /// 2340000 gives "2.34M".
    /// </summary>
    public string AcCoin(long coin)
    {
        if (coin < 1000)
        {
            return coin.ToString(CultureInfo.InvariantCulture);
        }
        decimal value = coin;
        int unit = -1;
        while (value >= 1000 && unit < UNITS.Length - 1)
        {
            value /= 1000;
            unit++;
        }
        value = decimal.Floor(value * 100) / 100;
        return value.ToString("0.##", CultureInfo.InvariantCulture) + UNITS[unit];
    }
}
