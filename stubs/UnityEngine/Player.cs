// Stand-in for part of the Unity engine: the player, which boots the game and plays the typed commands of DESIGN.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine;

public static class StandInPlayer
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // A scene name and what builds its objects (on boot and on SceneManager.LoadScene*).
    public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

    // Parses --save DIR and --screen WxH, builds the boot scene, calls boot, then plays the commands
    // read from standard input until quit or the end of input. Returns the exit code.
    public static int Run(string[] args, string bootScene, Action boot)
    {
        string save = "save";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--save") save = args[++i];
            else if (args[i] == "--screen")
            {
                string[] wh = args[++i].ToLowerInvariant().Split('x');
                Screen.width = int.Parse(wh[0], Inv); Screen.height = int.Parse(wh[1], Inv);
            }
        }
        PlayerPrefs.saveDir = Path.GetFullPath(save);
        Directory.CreateDirectory(PlayerPrefs.saveDir);
        PlayerPrefs.Reload();
        if (Engine.scenes.ContainsKey(bootScene)) Engine.BuildScene(bootScene);
        else StandInLog.Write("error", "scene " + bootScene + " is not registered");
        try { boot?.Invoke(); } catch (Exception e) { Engine.LogException(e); }

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            try { Command(line); }
            catch (Exception e) { Engine.LogException(e); }
        }
        foreach (MonoBehaviour mb in LiveBehaviours()) Engine.Message(mb, "OnApplicationQuit");
        PlayerPrefs.Save();
        Console.Out.Flush();
        return 0;
    }

    static List<MonoBehaviour> LiveBehaviours() =>
        Engine.behaviours.FindAll(b => Object.Alive(b) && b.gameObject.activeInHierarchy);

    static void Command(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "wait":
                int frames = (int)Math.Round(double.Parse(w[1], Inv) * Engine.Fps);
                for (int i = 0; i < frames; i++) Engine.Frame();
                break;
            case "click": Click(rest); break;
            case "down":
            case "move":
                Input.mousePosition = new Vector3(float.Parse(w[1], Inv), float.Parse(w[2], Inv), 0);
                Input.held |= w[0] == "down";
                break;
            case "up": Input.held = false; break;
            case "drag": Drag(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), float.Parse(w[w.Length - 1], Inv)); break;
            case "screen": ShowScreen(rest); break;
            // Only OnApplicationPause(true) is ever sent; Unity sends it again with false when the
            // application resumes, which never happens here.
            case "pause": foreach (MonoBehaviour mb in LiveBehaviours()) Engine.Message(mb, "OnApplicationPause", true); break;
            default: StandInLog.Write("error", "unknown command: " + line); break;
        }
    }

    // ---- PATH: names joined by '/', matched against the end of an object's path; NAME[i] = i-th same-named sibling ----
    static GameObject Find(string path)
    {
        string[] segs = path.Trim('/').Split('/');
        GameObject first = null;
        foreach (GameObject go in Engine.SceneObjects(false))
        {
            if (!Matches(go.transform, segs)) continue;
            if (go.activeInHierarchy) return go;
            if (first == null) first = go;
        }
        if (first == null) StandInLog.Write("error", "no object at " + path);
        return first;
    }

    static bool Matches(Transform t, string[] segs)
    {
        for (int k = segs.Length - 1; k >= 0; k--, t = t.parent)
        {
            if (t == null) return false;
            string s = segs[k]; int index = -1;
            int b = s.LastIndexOf('[');
            if (b > 0 && s.EndsWith("]") && int.TryParse(s.Substring(b + 1, s.Length - b - 2), out index)) s = s.Substring(0, b);
            if (t.gameObject.name != s) return false;
            if (index >= 0 && SameNameIndex(t) != index) return false;
        }
        return true;
    }

    static int SameNameIndex(Transform t)
    {
        int n = 0;
        IEnumerable<Transform> siblings = t.parent != null ? t.parent.children : Engine.roots.ConvertAll(r => r.transform);
        foreach (Transform s in siblings)
        {
            if (s == t) return n;
            if (s.gameObject.name == t.gameObject.name) n++;
        }
        return -1;
    }

    static void Click(string path)
    {
        GameObject go = Find(path);
        if (go == null) return;
        Button b = go.GetComponent<Button>();
        // The button's onClick is invoked directly, so an object drawn over it does not block the
        // click as it would under Unity's EventSystem raycast.
        string why = !go.activeInHierarchy ? "inactive" : b == null ? "no Button" : !b.enabled ? "button disabled" : !b.interactable ? "button not interactable" : null;
        if (why != null) StandInLog.Write("click", path + " not clicked: " + why);
        else try { b.onClick.Invoke(); } catch (Exception e) { Engine.LogException(e); }
    }

    // Moves the content by dx over 5 frames with the matching velocity, then lets go (kept in range).
    static void Drag(string path, float dx)
    {
        GameObject go = Find(path);
        if (go == null) return;
        ScrollRect sr = go.GetComponentInParent<ScrollRect>();
        if (sr == null || sr.content == null || !go.activeInHierarchy) { StandInLog.Write("error", "no active ScrollRect with content at " + path); return; }
        const int steps = 5;
        // The content is moved by hand without any pointer events, so OnBeginDrag, OnDrag and
        // OnEndDrag handlers are not called as in a real Unity drag.
        for (int i = 0; i < steps; i++)
        {
            sr.content.localPosition += new Vector3(dx / steps, 0, 0);
            sr.velocity = new Vector2(dx / steps * Engine.Fps, 0);
            Engine.Frame();
        }
        sr.velocity = Vector2.zero;
        sr.horizontalNormalizedPosition = Mathf.Clamp01(sr.horizontalNormalizedPosition);
    }

    // ---- screen ----
    static void ShowScreen(string path)
    {
        StringBuilder sb = new StringBuilder();
        if (path.Length == 0)
            foreach (GameObject r in Engine.roots.ToArray()) Print(r, 0, false, sb);
        else
        {
            GameObject go = Find(path);
            if (go == null) return;
            if (!go.activeInHierarchy) { StandInLog.Write("screen", path + " is inactive"); return; }
            Print(go, 0, go.transform.parent != null && go.transform.parent.gameObject.GetComponentInParent<Canvas>() != null, sb);
        }
        Console.Out.Write(sb.ToString());
        Console.Out.Flush();
    }

    static string F(float f) => f.ToString("0.00", Inv);

    static void Print(GameObject go, int depth, bool underCanvas, StringBuilder sb)
    {
        if (!go.activeSelf || go.destroyed) return;
        underCanvas |= go.GetComponent<Canvas>() != null;
        sb.Append(' ', depth * 2).Append(go.name);
        Text text = go.GetComponent<Text>();
        if (text != null) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"');
        Image img = go.GetComponent<Image>();
        Sprite sprite = img != null ? img.sprite : go.GetComponent<SpriteRenderer>()?.sprite;
        if (sprite != null) sb.Append(" sprite=").Append(sprite.name);
        if (img != null && img.fillAmount < 1f) sb.Append(" fill=").Append(F(img.fillAmount));
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) sb.Append(" value=").Append(F(slider.value));
        Button button = go.GetComponent<Button>();
        if (button != null && (!button.enabled || !button.interactable)) sb.Append(" [disabled]");
        if (!underCanvas) { Vector3 p = go.transform.position; sb.Append(" pos=(").Append(F(p.x)).Append(',').Append(F(p.y)).Append(')'); }
        sb.Append('\n');
        foreach (Transform ch in go.transform.children) Print(ch.gameObject, depth + 1, underCanvas, sb);
    }
}
