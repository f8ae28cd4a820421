using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言表（RefLanguage.txt，列 Key、CN、EN）：每个 Key 的中文与英文文本，按 CurLang 取其一。
/// </summary>
public class RefLanguage : RefBase
{
    public static SystemLanguage CurLang;
    public static Dictionary<string, RefLanguage> cacheMap = new Dictionary<string, RefLanguage>();

    public string Key;
    public string CN;
    public string EN;

    public override string GetFirstKeyName()
    {
        return "Key";
    }

    public override void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        base.LoadByLine(_value, _line);
        Key = GetString("Key");
        CN = GetString("CN");
        EN = GetString("EN");
    }

    /// <summary>
    /// The key's text in CurLang: Chinese for any Chinese, else English. An unknown key logs an
    /// error and gives the key itself.
    /// </summary>
    public static string GetText(string key)
    {
        RefLanguage reff;
        if (!cacheMap.TryGetValue(key, out reff))
        {
            Debug.LogError("error RefLanguage key:" + key);
            return key;
        }
        switch (CurLang)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return reff.CN;
            default:
                return reff.EN;
        }
    }
}
