// Test helper: runs the example host as its own process with a save folder and a script of player
// commands on standard input, and gives back what it printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

public static class GameRun
{
    /// <summary>A new save folder holding the given prefs, as (kind, key, value) triples.</summary>
    public static string NewSave(params string[] prefs)
    {
        string dir = Path.Combine(Path.GetTempPath(), "slice-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        for (int i = 0; i + 2 < prefs.Length; i += 3) SetPref(dir, prefs[i], prefs[i + 1], prefs[i + 2]);
        return dir;
    }

    /// <summary>Runs the game on the save folder with the commands, one a line; returns its output.</summary>
    public static string Run(string save, string commands, string screen = "1080x1920", string lang = "en_US.UTF-8")
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), "--save", save, "--screen", screen })
            info.ArgumentList.Add(arg);
        info.Environment["LANG"] = lang;
        using (Process process = Process.Start(info))
        {
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(commands.Replace("\r", ""));
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output + error.Result;
        }
    }

    /// <summary>A run on a save whose tutorial was already seen, so the game is not paused.</summary>
    public static string RunPlaying(string save, string commands, string screen = "1080x1920", string lang = "en_US.UTF-8")
    {
        SetPref(save, "i", "TeachTouch", "1");
        return Run(save, commands, screen, lang);
    }

    /// <summary>Writes one entry into the save folder's PlayerPrefs file, replacing the key's entry.</summary>
    public static void SetPref(string save, string kind, string key, string value)
    {
        string file = Path.Combine(save, "PlayerPrefs.txt");
        string text = File.Exists(file) ? File.ReadAllText(file) : "";
        text = Regex.Replace(text, "^." + "\t" + Regex.Escape(key) + "\t.*\n", "", RegexOptions.Multiline);
        File.WriteAllText(file, text + kind + "\t" + key + "\t" + value + "\n");
    }

    /// <summary>The value saved under the key, or null.</summary>
    public static string GetPref(string save, string key)
    {
        Match m = Regex.Match(File.ReadAllText(Path.Combine(save, "PlayerPrefs.txt")), "^.\t" + Regex.Escape(key) + "\t(.*)$", RegexOptions.Multiline);
        return m.Success ? m.Groups[1].Value : null;
    }
}
