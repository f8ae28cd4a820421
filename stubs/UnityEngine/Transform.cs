// Stand-in for part of the Unity engine: Transform (hierarchy, local and world placement) and RectTransform (simplified: anchors ignored).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    [NonSerialized] internal Transform parentT;
    [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
    Vector3 m_LocalPosition;
    Quaternion m_LocalRotation = Quaternion.identity;
    Vector3 m_LocalScale = Vector3.one;

    internal Transform() { }

    public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
    public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
    public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
    public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

    public Vector3 position
    {
        get => parentT == null ? m_LocalPosition : parentT.TransformPoint(m_LocalPosition);
        set => m_LocalPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => parentT == null ? m_LocalRotation : parentT.rotation * m_LocalRotation;
        set => m_LocalRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    /// <summary>
    /// lossyScale here multiplies the scales of this transform and its parents component by
    /// component and ignores any rotation between them, unlike Unity, whose lossyScale takes
    /// rotated parents into account.
    /// </summary>
    public Vector3 lossyScale => parentT == null ? m_LocalScale : Vector3.Scale(parentT.lossyScale, m_LocalScale);

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
        return parentT == null ? v : parentT.TransformPoint(v);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
        v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
        return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
    }
    static float Div(float a, float b) => b == 0f ? 0f : a / b;
    public void Rotate(Vector3 axis, float angle) => m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);

    // ---- hierarchy ----
    public Transform parent { get => parentT; set => SetParent(value, true); }
    public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
    public int childCount => children.Count;
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    // The descendant at the path of child names, inactive ones included.
    public Transform Find(string path)
    {
        Transform t = this;
        foreach (string part in path.Split('/'))
        {
            Transform next = null;
            foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
            if (next == null) return null;
            t = next;
        }
        return t;
    }

    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, null) ? parentT == null : p == parentT) return;
        for (Transform a = p; a != null; a = a.parentT) if (a == this) { Debug.LogError("SetParent: " + p.name + " is a child of " + name); return; }
        GameObject go = gameObject;
        bool was = go.activeInHierarchy;
        Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
        if (go.inScene && parentT == null) Engine.roots.Remove(go);
        SetParentRaw(p);
        if (go.inScene && parentT == null) Engine.roots.Add(go);
        if (worldPositionStays)
        {
            position = pos; rotation = rot;
            Vector3 ps = parentT == null ? Vector3.one : parentT.lossyScale;
            m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }
        if (go.inScene && was != go.activeInHierarchy) Engine.Activate(go, !was);
    }
    internal void SetParentRaw(Transform p)
    {
        if (!ReferenceEquals(parentT, null)) parentT.children.Remove(this);
        parentT = p;
        if (!ReferenceEquals(p, null)) p.children.Add(this);
    }
}

public sealed class RectTransform : Transform
{
    Vector2 m_SizeDelta = new Vector2(100, 100), m_Pivot = new Vector2(0.5f, 0.5f);
    // The pivot's position relative to the parent's centre (localPosition x, y).
    public Vector2 anchoredPosition
    {
        get => localPosition;
        set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }
    public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
    public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
    /// <summary>
    /// The rect's size is always sizeDelta here, whereas in Unity that holds only when the anchors
    /// meet at one point.
    /// </summary>
    public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);
}
