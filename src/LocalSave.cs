/*
 * A thin typed layer over PlayerPrefs: every call passes straight through, and the int and
 * AchievementType overloads only turn their argument into a string key. Unset int keys read 0
 * unless a default is given.
 */
using UnityEngine;

/// <summary>
/// 本地存档：游戏的存储值，存在 PlayerPrefs 里。按钮 id 以其数字字符串为键，AchievementType 以其名字为键。
/// </summary>
public static class LocalSave
{
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(int id)
    {
        // Id 7 reads and writes the key "7".
        return GetInt(id.ToString());
    }

    public static void SetInt(int id, int value)
    {
        SetInt(id.ToString(), value);
    }

    public static int GetInt(AchievementType type, int defaultValue)
    {
        // Keys are enum member names, so renaming an AchievementType member leaves its saved value
        // under the old key.
        return GetInt(type.ToString(), defaultValue);
    }

    public static void SetInt(AchievementType type, int value)
    {
        SetInt(type.ToString(), value);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
