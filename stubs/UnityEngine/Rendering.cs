// Stand-in for part of the Unity engine: assets (Sprite, Mesh, AudioClip, TextAsset), renderers, Camera, AudioSource.
using System.Text;

namespace UnityEngine;

// A placeholder sprite: only its name and pixel size, 100 pixels a unit.
public sealed class Sprite : Object
{
    readonly int w, h;
    internal Sprite(string name, int widthPx, int heightPx) { this.name = name; w = widthPx; h = heightPx; }
    public float pixelsPerUnit => 100f;
    public Rect rect => new Rect(0, 0, w, h);
    public Bounds bounds => new Bounds(Vector3.zero, new Vector3(w / 100f, h / 100f, 0.2f));
}

public sealed class AudioClip : Object
{
    internal AudioClip(string name) { this.name = name; }
}

public sealed class TextAsset : Object
{
    readonly byte[] data;
    internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
    public byte[] bytes => data;
    public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
}

public sealed class Mesh : Object
{
    Vector3[] m_Vertices = new Vector3[0];
    // Setting the vertices recalculates the bounds, as in Unity.
    public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set { m_Vertices = (Vector3[])value.Clone(); RecalculateBounds(); } }
    public int[] triangles { get; set; } = new int[0];
    public Bounds bounds { get; set; }
    public void RecalculateBounds()
    {
        Bounds b = new Bounds(m_Vertices.Length > 0 ? m_Vertices[0] : Vector3.zero, Vector3.zero);
        foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
        bounds = b;
    }
}

public class Renderer : Component { }

public sealed class SpriteRenderer : Renderer
{
    Sprite m_Sprite;
    public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
}

public sealed class TrailRenderer : Renderer { }

public sealed class MeshFilter : Component
{
    Mesh m_Mesh;
    public Mesh mesh { get => m_Mesh; set => m_Mesh = value; }
    public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
}

// An orthographic camera over the player's screen (default size: half the screen height at 100 pixels a unit).
public sealed class Camera : Behaviour
{
    float m_OrthographicSize = -1f;
    bool m_Orthographic;
    public float orthographicSize { get => m_OrthographicSize >= 0 ? m_OrthographicSize : Screen.height / 200f; set => m_OrthographicSize = value; }
    public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }

    // The enabled camera tagged MainCamera.
    public static Camera main
    {
        get
        {
            foreach (GameObject go in Engine.SceneObjects(true))
                if (go.tag == "MainCamera") { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
            return null;
        }
    }
    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        Vector3 c = transform.position;
        float k = 2f * orthographicSize / Screen.height;
        return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
    }
}

// Playing prints "[sound] clip name".
public sealed class AudioSource : Behaviour
{
    AudioClip m_Clip;
    public AudioClip clip { get => m_Clip; set => m_Clip = value; }
    public void Play() { if (m_Clip != null) StandInLog.Write("sound", m_Clip.name); }
    public void PlayOneShot(AudioClip clip) { if (clip != null) StandInLog.Write("sound", clip.name); }
}
