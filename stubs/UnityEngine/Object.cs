// Stand-in for part of the Unity engine: Object (null-equality of destroyed objects, Instantiate, Destroy), Component, Behaviour, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

public class Object
{
    [NonSerialized] string m_Name;
    [NonSerialized] internal bool destroyed;

    public virtual string name { get => m_Name; set => m_Name = value; }
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
    public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

    internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = !Alive(a), bn = !Alive(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => Alive(o);

    // ---- Destroy ----
    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t)
    {
        if (!Alive(obj)) return;
        Engine.pendingDestroy.Add((obj, Engine.time + t));
    }
    public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        // Unity accepts only a root object or a component on one, and otherwise warns and keeps
        // nothing; this stub instead marks the root of whatever hierarchy the target sits in.
        if (Alive(go)) go.transform.root.gameObject.keepOnLoad = true;
    }

    // ---- Find ----
    // Components of active scene objects only.
    public static T FindObjectOfType<T>() where T : Object { T[] all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
    /// <summary>
    /// Only components are searched, so asking for GameObject gives an empty array here, whereas
    /// Unity also returns active GameObjects.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        List<T> list = new List<T>();
        foreach (GameObject go in Engine.SceneObjects(true))
            foreach (Component c in go.components) if (c is T t && Alive(c)) list.Add(t);
        return list.ToArray();
    }

    // ---- Instantiate ----
    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, position, rotation);

    // Copies the whole tree (names of the copy's root end in "(Clone)"); Awake/OnEnable run once it is complete.
    static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
    {
        if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
        // A copy of any other Object is a shallow MemberwiseClone that keeps the original's name
        // and shares its lists and arrays, whereas Unity adds "(Clone)" to the name and copies
        // serialized lists.
        if (srcGo == null) return (Object)original.MemberwiseClone();
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        GameObject root = CopyTree(srcGo, map, Engine.assetDepth == 0);
        root.name = srcGo.name + "(Clone)";
        Transform rt = root.transform, st = srcGo.transform;
        foreach (var pair in map)
            if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, typeof(Component), map);
        if (!ReferenceEquals(parent, null)) rt.SetParentRaw(parent);
        else { rt.localPosition = st.position; rt.localRotation = st.rotation; }
        if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
        if (root.inScene)
        {
            if (ReferenceEquals(rt.parent, null)) Engine.roots.Add(root);
            if (root.activeInHierarchy) Engine.Activate(root, true);
        }
        return map[original];
    }

    static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, bool inScene)
    {
        GameObject go = new GameObject(src.name, inScene, src.transform is RectTransform);
        go.tag = src.tag; go.layer = src.layer; go.activeSelfRaw = src.activeSelf;
        map[src] = go;
        Transform t = go.transform, s = src.transform;
        t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
        if (s is RectTransform sr) { var r = (RectTransform)t; r.sizeDelta = sr.sizeDelta; r.pivot = sr.pivot; }
        map[s] = t;
        foreach (Component c in src.components)
        {
            if (c is Transform || !Alive(c)) continue;
            Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
            nc.gameObject = go;
            go.components.Add(nc);
            map[c] = nc;
        }
        foreach (Transform child in s.children)
        {
            GameObject cc = CopyTree(child.gameObject, map, inScene);
            cc.transform.SetParentRaw(t);
        }
        return go;
    }

    // Copies the fields: values as they are, objects of the copied tree remapped, lists, arrays and [Serializable]
    // classes copied, UnityEvents fresh; other reference fields keep the copy's own initial value.
    static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map)
    {
        // Every instance field that is neither [NonSerialized] nor readonly is copied, private
        // ones included; Unity copies only serialized fields, so a private field without
        // [SerializeField] starts from its initializer in a Unity clone but keeps the original's
        // value here.
        for (Type t = src.GetType(); t != stop && t != null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && CopyValue(f.GetValue(src), map, out object v)) f.SetValue(dst, v);
    }

    static bool CopyValue(object v, Dictionary<Object, Object> map, out object result)
    {
        result = v;
        if (v == null || v is string || v.GetType().IsValueType) return true;
        if (v is Object o) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
        Type t = v.GetType();
        if (v is Events.UnityEventBase) result = Activator.CreateInstance(t);
        else if (v is Array a)
        {
            Array na = Array.CreateInstance(t.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) if (CopyValue(a.GetValue(i), map, out object e)) na.SetValue(e, i);
            result = na;
        }
        else if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList nl = (IList)Activator.CreateInstance(t);
            foreach (object item in list) nl.Add(CopyValue(item, map, out object e) ? e : null);
            result = nl;
        }
        else if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && t.GetConstructor(Type.EmptyTypes) != null)
            CopyFields(v, result = Activator.CreateInstance(t), typeof(object), map);
        else return false;
        return true;
    }
}

public class Component : Object
{
    [NonSerialized] GameObject m_GameObject;
    public GameObject gameObject { get => m_GameObject; internal set => m_GameObject = value; }
    public Transform transform => m_GameObject.transform;
    public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
    public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
    // Called by the engine when the component is added by AddComponent (not when copied).
    internal virtual void OnAdded() { }
}

public class Behaviour : Component
{
    [SerializeField] bool m_Enabled = true;
    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (this is MonoBehaviour mb && Alive(mb) && mb.awoken && gameObject.activeInHierarchy)
                Engine.Message(mb, value ? "OnEnable" : "OnDisable");
        }
    }
    public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
}
