// Stand-in for part of the Unity engine: the scene, messages found by name, activation, destruction, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

internal static class Engine
{
    internal static readonly List<GameObject> roots = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
    internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    // Above 0 while a prefab asset is being built: its objects are not in the scene.
    internal static int assetDepth;
    internal static int frameCount;
    internal static double time;
    internal static float deltaTime, unscaledDeltaTime;
    internal static int Fps => Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
    static readonly List<(string scene, AsyncOperation op)> pendingLoads = new List<(string, AsyncOperation)>();

    // ---- messages ----
    static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

    static MethodInfo FindMessage(Type type, string name)
    {
        if (messageCache.TryGetValue((type, name), out MethodInfo m)) return m;
        for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
        return messageCache[(type, name)] = m;
    }

    // Calls the message by name if the behaviour has it; game exceptions are printed and swallowed.
    internal static void Message(MonoBehaviour mb, string name, object arg = null)
    {
        MethodInfo m = FindMessage(mb.GetType(), name);
        if (m == null) return;
        object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
        try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
        catch (Exception e) { LogException(e); }
    }

    internal static void LogException(Exception e)
    {
        string trace = e.StackTrace ?? "";
        int nl = trace.IndexOf('\n');
        string top = (nl >= 0 ? trace.Substring(0, nl) : trace).Trim();
        // Keeps only the first line of the stack trace, where Unity's console shows the whole
        // trace.
        StandInLog.Write("error", e.GetType().Name + ": " + e.Message + (top.Length > 0 ? " " + top : ""));
    }

    // ---- activation ----
    // Awake (once) and OnEnable of a behaviour whose object is active; it waits for Start.
    internal static void Wake(MonoBehaviour mb)
    {
        if (!mb.awoken)
        {
            mb.awoken = true;
            behaviours.Add(mb);
            Message(mb, "Awake");
        }
        if (Object.Alive(mb) && mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable");
        if (!mb.started && !mb.startQueued) { mb.startQueued = true; pendingStart.Add(mb); }
    }

    internal static void Activate(GameObject go, bool active, bool top = true)
    {
        if (go.destroyed || (!top && !go.activeSelf)) return;
        foreach (Component c in go.components.ToArray())
        {
            if (!(c is MonoBehaviour mb) || !Object.Alive(mb)) continue;
            if (active) { if (go.activeInHierarchy) Wake(mb); }
            else
            {
                if (mb.awoken && mb.enabled) Message(mb, "OnDisable");
                StopRoutines(mb);
            }
        }
        foreach (Transform ch in go.transform.children.ToArray()) Activate(ch.gameObject, active, false);
    }

    static void StopRoutines(MonoBehaviour mb)
    {
        foreach (Coroutine co in coroutines.ToArray()) if (co.owner == (object)mb) Finish(co);
    }

    // Every scene object, depth first from the roots; with activeOnly, inactive subtrees are skipped.
    internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
    {
        foreach (GameObject r in roots.ToArray())
            foreach (GameObject go in Walk(r, activeOnly)) yield return go;
    }
    static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
    {
        if (go.destroyed || (activeOnly && !go.activeSelf)) yield break;
        yield return go;
        foreach (Transform ch in go.transform.children.ToArray())
            foreach (GameObject g in Walk(ch.gameObject, activeOnly)) yield return g;
    }

    // ---- destruction ----
    internal static void DestroyNow(Object obj)
    {
        if (!Object.Alive(obj)) return;
        if (obj is GameObject go)
        {
            if (go.inScene && go.activeInHierarchy) Activate(go, false);
            SendDestroy(go);
            Transform t = go.transform;
            if (!ReferenceEquals(t.parentT, null)) t.parentT.children.Remove(t);
            else roots.Remove(go);
            t.parentT = null;
            MarkDestroyed(go);
        }
        else if (obj is Transform)
            Debug.LogError("Destroying a Transform is not permitted");
        else if (obj is Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnDisable");
                Message(mb, "OnDestroy");
                StopRoutines(mb);
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }
        else obj.destroyed = true;
    }
    static void SendDestroy(GameObject go)
    {
        foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) { Message(mb, "OnDestroy"); StopRoutines(mb); }
        foreach (Transform ch in go.transform.children.ToArray()) SendDestroy(ch.gameObject);
    }
    static void MarkDestroyed(GameObject go)
    {
        go.destroyed = true;
        foreach (Component c in go.components) c.destroyed = true;
        foreach (Transform ch in go.transform.children) MarkDestroyed(ch.gameObject);
    }

    // ---- coroutines ----
    // Runs the routine until it waits on something or ends.
    internal static void Step(Coroutine co)
    {
        while (!co.done)
        {
            IEnumerator top = co.stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { LogException(e); Finish(co); return; }
            if (co.done) return;
            if (!more)
            {
                co.stack.Pop();
                if (co.stack.Count == 0) { Finish(co); return; }
                continue;
            }
            object y = top.Current;
            if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
            if (y is Coroutine other && !other.done) other.waiters.Add(co);
            co.wait = y;
            co.readyFrame = frameCount + 1;
            if (y is WaitForSeconds w) co.until = time + w.seconds;
            return;
        }
    }

    internal static void Finish(Coroutine co)
    {
        if (co.done) return;
        co.done = true;
        coroutines.Remove(co);
        foreach (Coroutine w in co.waiters.ToArray())
            if (!w.done && w.wait == co) { w.wait = null; Step(w); }
    }

    static bool Ready(Coroutine co)
    {
        if (frameCount < co.readyFrame) return false;
        switch (co.wait)
        {
            case WaitForSeconds _: return time + 1e-6 >= co.until;
            case Coroutine c: return c.done;
            case AsyncOperation a: return a.isDone;
            default: return true;
        }
    }

    static void RunCoroutines()
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (co.done) continue;
            if (!Object.Alive(co.owner) || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
            if (Ready(co)) { co.wait = null; Step(co); }
        }
    }

    // ---- frames ----
    static void RunStarts()
    {
        for (int i = 0; i < pendingStart.Count; i++)
        {
            MonoBehaviour mb = pendingStart[i];
            if (!Object.Alive(mb)) { pendingStart.RemoveAt(i--); continue; }
            if (!mb.isActiveAndEnabled) continue;
            pendingStart.RemoveAt(i--);
            mb.startQueued = false;
            mb.started = true;
            Message(mb, "Start");
        }
    }

    static void UpdateAll(string message)
    {
        foreach (MonoBehaviour mb in behaviours.ToArray())
            if (Object.Alive(mb) && mb.started && mb.isActiveAndEnabled) Message(mb, message);
    }

    // Plays one frame: Start, Update, coroutines, LateUpdate, physics, UI layout, scene loads, Destroy()ed objects removed.
    internal static void Frame()
    {
        frameCount++;
        // Each frame lasts exactly 1/targetFrameRate seconds, or 1/30 when that is 0 or below,
        // where Unity measures the real time that passed.
        unscaledDeltaTime = 1f / Fps;
        deltaTime = unscaledDeltaTime * Time.timeScale;
        time += deltaTime;
        RunStarts();
        UpdateAll("Update");
        RunCoroutines();
        UpdateAll("LateUpdate");
        RunStarts(); // as Unity's next fixed step: behaviours made this frame start before their first physics message
        // Physics steps once a frame, by deltaTime and after LateUpdate, where Unity steps it at
        // fixedDeltaTime, zero or several times a frame, before Update.
        Physics2D.Step(deltaTime);
        UI.LayoutPass.Run();
        RunSceneLoads();
        for (int i = 0; i < pendingDestroy.Count; i++)
            if (pendingDestroy[i].at <= time + 1e-6) { Object o = pendingDestroy[i].obj; pendingDestroy.RemoveAt(i--); DestroyNow(o); }
        behaviours.RemoveAll(b => b.destroyed);
    }

    // ---- scenes ----
    internal static void RequestLoad(string scene, AsyncOperation op)
    {
        if (!scenes.ContainsKey(scene)) { Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been registered"); return; }
        pendingLoads.Add((scene, op));
    }

    static void RunSceneLoads()
    {
        for (int i = 0; i < pendingLoads.Count; i++)
        {
            var (scene, op) = pendingLoads[i];
            if (op != null && op.requestedFrame == frameCount) { op.SetProgress(0.9f); continue; }
            pendingLoads.RemoveAt(i--);
            BuildScene(scene);
            op?.SetProgress(1f);
        }
    }

    // Destroys every root not kept by DontDestroyOnLoad, then builds the scene the host registered.
    internal static void BuildScene(string scene)
    {
        foreach (GameObject r in roots.ToArray()) if (!r.keepOnLoad) DestroyNow(r);
        try { scenes[scene](); }
        catch (Exception e) { LogException(e); }
    }
}
