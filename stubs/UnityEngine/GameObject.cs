// Stand-in for part of the Unity engine: GameObject (components, activation, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool activeSelfRaw = true, inScene, keepOnLoad;
    Transform m_Transform;
    /// <summary>
    /// A plain field that keeps any string, where Unity throws when the tag is not defined in the
    /// Tag Manager.
    /// </summary>
    public string tag = "Untagged";
    public int layer;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, Engine.assetDepth == 0, false)
    {
        if (inScene) Engine.roots.Add(this);
    }
    internal GameObject(string name, bool inScene, bool rect)
    {
        this.name = name; this.inScene = inScene;
        m_Transform = rect ? new RectTransform() : new Transform();
        m_Transform.gameObject = this;
        components.Add(m_Transform);
    }

    public Transform transform => m_Transform;
    public GameObject gameObject => this;
    public bool activeSelf => activeSelfRaw;
    public bool activeInHierarchy
    {
        get { for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.parent) if (!t.gameObject.activeSelfRaw) return false; return true; }
    }

    public void SetActive(bool value)
    {
        if (activeSelfRaw == value) return;
        bool was = activeInHierarchy;
        activeSelfRaw = value;
        if (inScene && !destroyed && was != activeInHierarchy) Engine.Activate(this, !was);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (type == typeof(Transform)) return m_Transform;
        if (type == typeof(RectTransform)) return MakeRect();
        Component c = (Component)Activator.CreateInstance(type, true);
        if (c is UI.IRectOwner) MakeRect();
        c.gameObject = this;
        components.Add(c);
        c.OnAdded();
        if (c is MonoBehaviour mb && inScene && activeInHierarchy) Engine.Wake(mb);
        return c;
    }

    // Replaces the plain Transform by a RectTransform, as Unity does for UI objects.
    internal RectTransform MakeRect()
    {
        if (m_Transform is RectTransform r) return r;
        Transform old = m_Transform;
        RectTransform rt = new RectTransform { gameObject = this };
        rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
        rt.parentT = old.parentT;
        if (!ReferenceEquals(old.parentT, null)) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
        rt.children.AddRange(old.children);
        foreach (Transform ch in rt.children) ch.parentT = rt;
        components[0] = rt; m_Transform = rt; old.destroyed = true;
        return rt;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components) if (c is T t) return t;
        return default;
    }
    public Component GetComponent(Type type)
    {
        foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
        return null;
    }
    public T GetComponentInChildren<T>()
    {
        if (!activeInHierarchy) return default;
        T t = GetComponent<T>();
        if (t != null) return t;
        foreach (Transform ch in m_Transform.children)
            if ((t = ch.gameObject.GetComponentInChildren<T>()) != null) return t;
        return default;
    }
    internal T GetComponentInParent<T>()
    {
        for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.parent)
        {
            T c = t.gameObject.GetComponent<T>();
            if (c != null) return c;
        }
        return default;
    }

    // The first active scene object of that name.
    public static GameObject Find(string name)
    {
        // Matches whole names only, where Unity's Find also takes a path of names split by '/'.
        foreach (GameObject go in Engine.SceneObjects(true)) if (go.name == name) return go;
        return null;
    }
}
