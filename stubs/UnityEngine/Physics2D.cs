// Stand-in for part of the Unity engine: plain 2D physics on world-space axis-aligned bounds (gravity, forces, resting, triggers, first contacts), layers.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum ForceMode2D { Force, Impulse }
public enum RigidbodyType2D { Dynamic, Kinematic, Static }

public struct LayerMask
{
    static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Box" };
    public static int NameToLayer(string name) => Array.IndexOf(names, name);
}

public sealed class Rigidbody2D : Component
{
    Vector2 m_Velocity;
    float m_AngularVelocity, m_GravityScale = 1f, m_Mass = 1f;
    RigidbodyType2D m_BodyType;
    [NonSerialized] internal bool resting;

    public Vector2 velocity { get => m_Velocity; set { m_Velocity = value; if (value.y > 0) resting = false; } }
    public float angularVelocity { get => m_AngularVelocity; set => m_AngularVelocity = value; }
    public float gravityScale { get => m_GravityScale; set => m_GravityScale = value; }
    public float mass { get => m_Mass; set => m_Mass = value > 0 ? value : 0.0001f; }
    public RigidbodyType2D bodyType { get => m_BodyType; set => m_BodyType = value; }
    public bool isKinematic { get => m_BodyType == RigidbodyType2D.Kinematic; set => m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }

    // Force: velocity += force / mass * 0.02 (one fixed step); Impulse: velocity += force / mass.
    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
    {
        if (m_BodyType != RigidbodyType2D.Dynamic) return;
        m_Velocity += force / m_Mass * (mode == ForceMode2D.Force ? 0.02f : 1f);
        resting = false;
    }
    internal bool Still => m_BodyType != RigidbodyType2D.Dynamic || resting;
}

public class Collider2D : Behaviour
{
    bool m_IsTrigger;
    Vector2 m_Offset;
    public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
    public Vector2 offset { get => m_Offset; set => m_Offset = value; }
    public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
    internal virtual IEnumerable<Vector2> LocalPoints() { yield break; }

    // World-space axis-aligned bounds of the outline.
    public Bounds bounds
    {
        get
        {
            Bounds b = new Bounds(transform.position, Vector3.zero);
            bool any = false;
            foreach (Vector2 p in LocalPoints())
            {
                Vector3 w = transform.TransformPoint(p + m_Offset);
                w.z = b.center.z;
                if (any) b.Encapsulate(w); else { b = new Bounds(w, Vector3.zero); any = true; }
            }
            return b;
        }
    }
    internal Vector2 SpriteSize()
    {
        Sprite s = gameObject.GetComponent<SpriteRenderer>()?.sprite;
        return s != null ? (Vector2)s.bounds.size : Vector2.zero;
    }
    internal static Vector2[] Box(Vector2 s) => new[] { new Vector2(-s.x / 2, -s.y / 2), new Vector2(s.x / 2, -s.y / 2), new Vector2(s.x / 2, s.y / 2), new Vector2(-s.x / 2, s.y / 2) };
}

// Sized to the object's sprite when added to a sprite object.
public sealed class BoxCollider2D : Collider2D
{
    Vector2 m_Size = Vector2.one;
    public Vector2 size { get => m_Size; set => m_Size = value; }
    internal override void OnAdded() { if (SpriteSize() != Vector2.zero) m_Size = SpriteSize(); }
    internal override IEnumerable<Vector2> LocalPoints() => Box(m_Size);
}

// On a sprite object its outline starts as the sprite's rectangle (else a unit square).
public sealed class PolygonCollider2D : Collider2D
{
    Vector2[][] m_Paths = { Box(Vector2.one) };
    /// <summary>
    /// For a PolygonCollider2D added to a sprite object, Unity traces the sprite's physics outline,
    /// not its bounding rectangle as here.
    /// </summary>
    internal override void OnAdded() { if (SpriteSize() != Vector2.zero) m_Paths = new[] { Box(SpriteSize()) }; }
    public Vector2[] points { get => m_Paths.Length > 0 ? (Vector2[])m_Paths[0].Clone() : new Vector2[0]; set => m_Paths = new[] { (Vector2[])value.Clone() }; }
    public int pathCount
    {
        get => m_Paths.Length;
        set { Vector2[][] p = new Vector2[Math.Max(0, value)][]; for (int i = 0; i < p.Length; i++) p[i] = i < m_Paths.Length ? m_Paths[i] : new Vector2[0]; m_Paths = p; }
    }
    public Vector2[] GetPath(int index) => (Vector2[])m_Paths[index].Clone();
    public void SetPath(int index, Vector2[] points) { if (index >= m_Paths.Length) pathCount = index + 1; m_Paths[index] = (Vector2[])points.Clone(); }
    internal override IEnumerable<Vector2> LocalPoints() { foreach (Vector2[] p in m_Paths) foreach (Vector2 v in p) yield return v; }
}

public class Collision2D
{
    // The other collider and its object.
    public Collider2D collider { get; internal set; }
    public GameObject gameObject => collider.gameObject;
    public Rigidbody2D rigidbody => collider.attachedRigidbody;
}

internal static class Physics2D
{
    static readonly Vector2 gravity = new Vector2(0, -9.81f);
    const float Touch = 0.001f;
    static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

    struct Box { public Collider2D c; public Rigidbody2D body; public Vector2 min, max; }

    static List<Box> Gather(List<Rigidbody2D> bodies)
    {
        List<Box> boxes = new List<Box>();
        foreach (GameObject go in Engine.SceneObjects(true))
            foreach (Component comp in go.components)
            {
                if (comp is Rigidbody2D rb) bodies?.Add(rb);
                if (comp is Collider2D c && c.enabled && !c.destroyed)
                {
                    Bounds b = c.bounds;
                    boxes.Add(new Box { c = c, body = c.attachedRigidbody, min = b.min, max = b.max });
                }
            }
        return boxes;
    }

    // Moves the bodies (a falling dynamic body stops on top of a still collider), then sends
    // OnTriggerStay2D for every overlap with a trigger and OnCollisionEnter2D for new solid contacts.
    internal static void Step(float dt)
    {
        if (dt <= 0f) return;
        List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        List<Box> boxes = Gather(bodies);
        foreach (Rigidbody2D rb in bodies)
        {
            bool dynamic = rb.bodyType == RigidbodyType2D.Dynamic;
            if (rb.bodyType == RigidbodyType2D.Static) continue;
            if (dynamic && rb.resting && !Resting(rb, boxes, 0f, false)) rb.resting = false;
            if (rb.resting) continue;
            if (dynamic) rb.velocity += gravity * rb.gravityScale * dt;
            Transform t = rb.transform;
            t.position += (Vector3)(rb.velocity * dt);
            if (rb.angularVelocity != 0f) t.Rotate(Vector3.forward, rb.angularVelocity * dt);
            if (dynamic && rb.velocity.y <= 0f) Resting(rb, boxes, rb.velocity.y * dt, true);
        }
        Contacts(Gather(null));
    }

    // Whether the body stands on a still collider; with land, a body that has just sunk into one is put on top and stopped.
    static bool Resting(Rigidbody2D rb, List<Box> boxes, float moved, bool land)
    {
        float lift = -1f;
        foreach (Box own in boxes)
        {
            if (!ReferenceEquals(own.body, rb) || own.c.isTrigger) continue;
            Bounds b = own.c.bounds;
            foreach (Box o in boxes)
            {
                // Only colliders without a body and still bodies count as support, so two moving
                // dynamic bodies pass through each other, and nothing is pushed out sideways or
                // from below, unlike in Unity's solver.
                if (o.c.isTrigger || ReferenceEquals(o.body, rb) || !(ReferenceEquals(o.body, null) || o.body.Still)) continue;
                if (b.min.x >= o.max.x || b.max.x <= o.min.x) continue;
                if (!land) { if (Math.Abs(b.min.y - o.max.y) <= 0.01f) return true; continue; }
                if (b.min.y < o.max.y && (b.min.y - moved >= o.max.y - Touch || b.center.y >= o.max.y)) lift = Math.Max(lift, o.max.y - b.min.y);
            }
        }
        if (lift < 0f) return false;
        rb.transform.position += new Vector3(0, lift, 0);
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0f;
        rb.resting = true;
        return true;
    }

    static void Contacts(List<Box> boxes)
    {
        var now = new HashSet<(Collider2D, Collider2D)>();
        var events = new List<(Collider2D, Collider2D, bool trigger)>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
            {
                Box a = boxes[i], b = boxes[j];
                if (ReferenceEquals(a.body, null) && ReferenceEquals(b.body, null)) continue;
                if (ReferenceEquals(a.body, b.body) || ReferenceEquals(a.c.gameObject, b.c.gameObject)) continue;
                if (a.min.x > b.max.x + Touch || b.min.x > a.max.x + Touch || a.min.y > b.max.y + Touch || b.min.y > a.max.y + Touch) continue;
                // Kinematic bodies get collision messages against static colliders and other
                // kinematic bodies here, which Unity does not report unless full kinematic
                // contacts are turned on.
                bool trigger = a.c.isTrigger || b.c.isTrigger;
                if (!trigger) now.Add((a.c, b.c));
                if (trigger || !(contacts.Contains((a.c, b.c)) || contacts.Contains((b.c, a.c)))) events.Add((a.c, b.c, trigger));
            }
        contacts = now;
        // Unity also sends OnTriggerEnter2D, OnTriggerExit2D, OnCollisionStay2D and
        // OnCollisionExit2D; this stub sends none of them, and a trigger pair gets only
        // OnTriggerStay2D, from the first frame of overlap on.
        foreach (var (a, b, trigger) in events)
        {
            if (trigger) { Send(a, "OnTriggerStay2D", b, b); Send(b, "OnTriggerStay2D", a, a); }
            else { Send(a, "OnCollisionEnter2D", new Collision2D { collider = b }, b); Send(b, "OnCollisionEnter2D", new Collision2D { collider = a }, a); }
        }
    }

    // The message goes to the behaviours of the collider's object (and of its body's object when that is another one).
    static void Send(Collider2D to, string message, object arg, Collider2D other)
    {
        if (!Object.Alive(to) || !Object.Alive(other)) return;
        GameObject go = to.gameObject;
        Rigidbody2D rb = to.attachedRigidbody;
        foreach (GameObject target in rb != null && rb.gameObject != go ? new[] { go, rb.gameObject } : new[] { go })
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && Object.Alive(mb)) Engine.Message(mb, message, arg);
    }
}
