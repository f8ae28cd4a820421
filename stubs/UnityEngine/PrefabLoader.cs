// Stand-in for part of the Unity engine: the prefab loader, building a prefab asset from a plain-text .prefab file.
//
// Format of a .prefab file (under src/Resources, loaded by Resources.Load<GameObject>("Dir/Name")):
//
//   # comment; blank lines are skipped
//   Root  Component  Component(member=value; member=value)
//     Child  Component(...)              <- indentation: 2 spaces per level, under the line above
//
// - First token: the object's name ("quoted" if it has spaces). The first line is the prefab's root.
// - Then its components, separated by white space outside (...) and "...", added in the order written.
// - GameObject(tag=SPBox; layer=Box; active=false) sets the object's own tag, layer (by name) and active flag.
// - Transform(...) / RectTransform(...) set members of the object's transform; RectTransform replaces
//   the plain Transform (a UI object has one; UI components make one too).
// - Any other token is a component type: looked up first in UnityEngine, UnityEngine.UI and
//   UnityEngine.EventSystems, then as a game type (global namespace, any loaded assembly).
// - member=value sets a field or settable property (public or not, own or inherited) by name, parsed by
//   its type: int, long, float, double, bool, string (plain or "quoted"), enum (name), Vector2 `1,2`,
//   Vector3 `1,2,3`, Color `r,g,b,a` (0..1, a optional), Sprite / AudioClip / TextAsset / GameObject
//   (a Resources path, e.g. UI/Sprite/midChoose), or @path = the object at that path from the prefab
//   root (@ alone = the root): the member gets that GameObject, its Transform or its component of the
//   member's type. Lists and arrays: items separated by |, e.g. 1|2|3.
// - A prefab is an asset: its objects are not in the scene (no messages, not found by Find) until
//   Object.Instantiate copies them. Mistakes are printed as [error] lines naming the file and line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine;

internal static class PrefabLoader
{
    static readonly string[] namespaces = { "UnityEngine.", "UnityEngine.UI.", "UnityEngine.EventSystems." };
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    internal static GameObject Load(string file, string resPath)
    {
        Engine.assetDepth++;
        try { return Build(File.ReadAllLines(file), resPath); }
        finally { Engine.assetDepth--; }
    }

    static GameObject Build(string[] lines, string resPath)
    {
        GameObject root = null;
        List<GameObject> stack = new List<GameObject>();
        List<Action> refs = new List<Action>();
        for (int n = 0; n < lines.Length; n++)
        {
            string line = lines[n].TrimEnd();
            string body = line.TrimStart(' ');
            if (body.Length == 0 || body.StartsWith("#")) continue;
            int depth = (line.Length - body.Length) / 2;
            void Err(string msg) => StandInLog.Write("error", "prefab " + resPath + " line " + (n + 1) + ": " + msg);
            try
            {
                List<string> tokens = Tokens(body);
                if (depth > stack.Count || (depth == 0 && root != null)) { Err("bad indentation"); continue; }
                GameObject go = new GameObject(Unquote(tokens[0]));
                if (depth == 0) root = go; else go.transform.SetParentRaw(stack[depth - 1].transform);
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                for (int i = 1; i < tokens.Count; i++)
                {
                    string tok = tokens[i];
                    int p = tok.IndexOf('(');
                    string typeName = p < 0 ? tok : tok.Substring(0, p);
                    string args = p < 0 ? "" : tok.Substring(p + 1, tok.Length - p - 2);
                    object target;
                    if (typeName == "GameObject") target = go;
                    else if (typeName == "Transform") target = go.transform;
                    else if (typeName == "RectTransform") target = go.MakeRect();
                    else
                    {
                        Type t = FindType(typeName);
                        if (t == null) { Err("unknown component " + typeName); continue; }
                        target = go.AddComponent(t);
                    }
                    foreach (string a in Split(args, ';'))
                    {
                        int eq = a.IndexOf('=');
                        if (eq < 0) { Err("expected member=value: " + a); continue; }
                        string member = a.Substring(0, eq).Trim(), value = a.Substring(eq + 1).Trim();
                        try
                        {
                            if (target is GameObject g && SetOwn(g, member, value)) continue;
                            if (value.Contains("@")) refs.Add(() => { try { SetMember(target, member, value, root); } catch (Exception e) { Err(e.Message); } });
                            else SetMember(target, member, value, root);
                        }
                        catch (Exception e) { Err(e.Message); }
                    }
                }
            }
            catch (Exception e) { Err(e.Message); }
        }
        foreach (Action r in refs) r();
        return root;
    }

    static bool SetOwn(GameObject go, string member, string value)
    {
        switch (member)
        {
            case "tag": go.tag = Unquote(value); return true;
            case "layer": go.layer = int.TryParse(value, out int l) ? l : LayerMask.NameToLayer(Unquote(value)); return true;
            case "active": go.activeSelfRaw = bool.Parse(value); return true;
            case "name": go.name = Unquote(value); return true;
        }
        return false;
    }

    static Type FindType(string name)
    {
        Type t;
        foreach (string ns in namespaces)
            if ((t = typeof(Object).Assembly.GetType(ns + name)) != null && typeof(Component).IsAssignableFrom(t)) return t;
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            if ((t = asm.GetType(name)) != null && typeof(Component).IsAssignableFrom(t)) return t;
        return null;
    }

    static void SetMember(object target, string member, string value, GameObject root)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            PropertyInfo p = t.GetProperty(member, All);
            if (p != null && p.GetSetMethod(true) != null) { p.SetValue(target, Parse(value, p.PropertyType, root)); return; }
            FieldInfo f = t.GetField(member, All);
            if (f != null) { f.SetValue(target, Parse(value, f.FieldType, root)); return; }
        }
        throw new Exception(target.GetType().Name + " has no member " + member);
    }

    static object Parse(string s, Type t, GameObject root)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        if (t == typeof(string)) return Unquote(s);
        if (t == typeof(int)) return int.Parse(s, inv);
        if (t == typeof(long)) return long.Parse(s, inv);
        if (t == typeof(float)) return float.Parse(s, inv);
        if (t == typeof(double)) return double.Parse(s, inv);
        if (t == typeof(bool)) return bool.Parse(s);
        if (t.IsEnum) return Enum.Parse(t, s.Trim(), true);
        if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
        {
            float[] v = Array.ConvertAll(s.Split(','), x => float.Parse(x.Trim(), inv));
            float V(int i, float d) => i < v.Length ? v[i] : d;
            if (t == typeof(Vector2)) return new Vector2(V(0, 0), V(1, 0));
            if (t == typeof(Vector3)) return new Vector3(V(0, 0), V(1, 0), V(2, 0));
            return new Color(V(0, 0), V(1, 0), V(2, 0), V(3, 1));
        }
        if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            List<string> items = Split(s, '|');
            IList list = t.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < items.Count; i++)
            {
                object item = Parse(items[i], et, root);
                if (t.IsArray) list[i] = item; else list.Add(item);
            }
            return list;
        }
        if (typeof(Object).IsAssignableFrom(t))
        {
            if (s.StartsWith("@"))
            {
                string path = s.Substring(1).Trim('/');
                Transform tr = path.Length == 0 ? root.transform : root.transform.Find(path);
                if (tr == null) throw new Exception("no object at " + s);
                if (t == typeof(GameObject)) return tr.gameObject;
                Component c = tr.gameObject.GetComponent(t);
                if (c == null) throw new Exception(s + " has no " + t.Name);
                return c;
            }
            Object o = Resources.Load(Unquote(s), t);
            if (o == null) throw new Exception("no resource " + t.Name + " at " + s);
            return o;
        }
        throw new Exception("can't read a " + t.Name + " from " + s);
    }

    static string Unquote(string s) => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;

    // Splits at the separator outside "..." and (...); white space as separator when sep is ' '.
    static List<string> Split(string s, char sep)
    {
        List<string> parts = new List<string>();
        StringBuilder cur = new StringBuilder();
        bool quoted = false; int parens = 0;
        foreach (char c in s)
        {
            if (c == '"') quoted = !quoted;
            else if (!quoted && c == '(') parens++;
            else if (!quoted && c == ')') parens--;
            bool isSep = !quoted && parens == 0 && (sep == ' ' ? char.IsWhiteSpace(c) : c == sep);
            if (isSep) { if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim()); cur.Clear(); }
            else cur.Append(c);
        }
        if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim());
        return parts;
    }
    static List<string> Tokens(string s) => Split(s, ' ');
}
