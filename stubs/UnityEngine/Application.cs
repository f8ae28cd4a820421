// Stand-in for part of the Unity engine: Time, Screen, Application, Debug, Input, Handheld, PlayerPrefs, log output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine;

// Log output: "[tag] text" printed at once.
internal static class StandInLog
{
    internal static void Write(string tag, string text)
    {
        Console.Out.WriteLine(string.IsNullOrEmpty(text) ? "[" + tag + "]" : "[" + tag + "] " + text);
        Console.Out.Flush();
    }
}

public static class Debug
{
    static string S(object m) => m == null ? "Null" : m.ToString();
    public static void Log(object message) => StandInLog.Write("log", S(message));
    public static void LogWarning(object message) => StandInLog.Write("warning", S(message));
    public static void LogError(object message) => StandInLog.Write("error", S(message));
}

public static class Time
{
    public static float time => (float)Engine.time;
    public static float deltaTime => Engine.deltaTime;
    public static float unscaledDeltaTime => Engine.unscaledDeltaTime;
    public static float timeScale { get; set; } = 1f;
}

public static class SleepTimeout
{
    public const int NeverSleep = -1, SystemSetting = -2;
}

public static class Screen
{
    public static int width { get; internal set; } = 1080;
    public static int height { get; internal set; } = 1920;
    public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
}

public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

public static class Application
{
    /// <summary>
    /// Starts at 30, where Unity starts at -1, the platform default.
    /// </summary>
    public static int targetFrameRate { get; set; } = 30;
    // From LANG: zh* is ChineseSimplified, anything else English.
    public static SystemLanguage systemLanguage =>
        (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
    /// <summary>
    /// The folder PlayerPrefs saves to, where Unity gives a path of its own for each platform.
    /// </summary>
    public static string persistentDataPath => PlayerPrefs.saveDir;
}

public static class Handheld
{
    /// <summary>
    /// Only writes a [vibrate] log line; nothing vibrates.
    /// </summary>
    public static void Vibrate() => StandInLog.Write("vibrate", "");
}

public static class Input
{
    internal static bool held;
    public static Vector3 mousePosition { get; internal set; }
    /// <summary>
    /// Only the left button (0) can read as held, where Unity reports every button.
    /// </summary>
    public static bool GetMouseButton(int button) => button == 0 && held;
}

// Kept in <save>/PlayerPrefs.txt: one entry a line, "i|f|s TAB key TAB value".
public static class PlayerPrefs
{
    internal static string saveDir = Path.GetFullPath("save");
    static Dictionary<string, (char kind, string value)> prefs;
    static string FilePath => Path.Combine(saveDir, "PlayerPrefs.txt");

    internal static void Reload() { prefs = null; }
    static Dictionary<string, (char kind, string value)> Prefs
    {
        get
        {
            if (prefs != null) return prefs;
            prefs = new Dictionary<string, (char kind, string value)>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t', 3);
                    if (p.Length == 3 && p[0].Length == 1) prefs[p[1]] = (p[0][0], p[0] == "s" ? Unescape(p[2]) : p[2]);
                }
            return prefs;
        }
    }
    static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
    static string Unescape(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);

    public static int GetInt(string key, int defaultValue = 0) =>
        Prefs.TryGetValue(key, out var e) && e.kind == 'i' ? int.Parse(e.value, CultureInfo.InvariantCulture) : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) =>
        Prefs.TryGetValue(key, out var e) && e.kind == 'f' ? float.Parse(e.value, CultureInfo.InvariantCulture) : defaultValue;
    public static string GetString(string key, string defaultValue = "") =>
        Prefs.TryGetValue(key, out var e) && e.kind == 's' ? e.value : defaultValue;
    public static void SetInt(string key, int value) => Prefs[key] = ('i', value.ToString(CultureInfo.InvariantCulture));
    public static void SetFloat(string key, float value) => Prefs[key] = ('f', value.ToString("R", CultureInfo.InvariantCulture));
    public static void SetString(string key, string value) => Prefs[key] = ('s', value ?? "");
    public static bool HasKey(string key) => Prefs.ContainsKey(key);
    /// <summary>
    /// Only this call writes the file, where Unity also saves PlayerPrefs on quit.
    /// </summary>
    public static void Save()
    {
        Directory.CreateDirectory(saveDir);
        StringBuilder sb = new StringBuilder();
        foreach (var p in Prefs) sb.Append(p.Value.kind).Append('\t').Append(p.Key).Append('\t').Append(p.Value.kind == 's' ? Escape(p.Value.value) : p.Value.value).Append('\n');
        File.WriteAllText(FilePath, sb.ToString());
    }
}

public class AsyncOperation : YieldInstruction
{
    internal int requestedFrame;
    public float progress { get; private set; }
    public bool isDone { get; private set; }
    internal void SetProgress(float p) { progress = p; isDone = p >= 1f; }
}
