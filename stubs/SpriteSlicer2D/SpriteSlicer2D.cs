// Stand-in for the Sprite Slicer 2D asset: cuts a sprite object's outline (or a piece's) in two
// along the line through two world points, with the polygon clipping done by Clipper2, and makes
// each piece a new object with a mesh, a PolygonCollider2D, a Rigidbody2D and a SlicedSprite.
using System;
using System.Collections.Generic;
using Clipper2Lib;
using UnityEngine;

/// <summary>What one cut made: the new pieces.</summary>
public class SpriteSlicer2DSliceInfo
{
    public List<GameObject> ChildObjects = new List<GameObject>();
}

public static class SpriteSlicer2D
{
    private const int Precision = 6;        // decimal places Clipper2 keeps
    private const double MinArea = 1e-4;    // world area below which a piece is dropped

    // Originals already cut and waiting for their Destroy at the end of the frame.
    private static readonly HashSet<GameObject> consumed = new HashSet<GameObject>();

    /// <summary>Cuts go in two along the line through worldStart and worldEnd, if that segment crosses its outline.</summary>
    public static void SliceSprite(Vector2 worldStart, Vector2 worldEnd, GameObject go, bool destroySlicedObjects, ref List<SpriteSlicer2DSliceInfo> slicedSpriteInfo)
    {
        consumed.RemoveWhere(o => o == null);
        Slice(worldStart, worldEnd, go, destroySlicedObjects, ref slicedSpriteInfo);
    }

    /// <summary>
    /// Cuts every active sliceable object with a Collider2D (what a line cast would find) whose
    /// outline the segment from worldStart to worldEnd crosses. Sprites without a collider, such
    /// as a knife's body or a coin, are left alone.
    /// </summary>
    public static void SliceAllSprites(Vector3 worldStart, Vector3 worldEnd, bool destroySlicedObjects, ref List<SpriteSlicer2DSliceInfo> slicedSpriteInfo)
    {
        consumed.RemoveWhere(o => o == null);
        HashSet<GameObject> candidates = new HashSet<GameObject>();
        foreach (Collider2D c in UnityEngine.Object.FindObjectsOfType<Collider2D>()) candidates.Add(c.gameObject);
        foreach (GameObject go in candidates)
        {
            Slice(worldStart, worldEnd, go, destroySlicedObjects, ref slicedSpriteInfo);
        }
    }

    private static void Slice(Vector2 start, Vector2 end, GameObject go, bool destroyOriginal, ref List<SpriteSlicer2DSliceInfo> infos)
    {
        if (go == null || !go.activeInHierarchy || consumed.Contains(go)) return;
        Vector2[] local = LocalOutline(go);
        if (local == null || local.Length < 3) return;
        Vector2 dir = end - start;
        if (dir.sqrMagnitude < 1e-12f) return;

        Transform tr = go.transform;
        PathD outline = new PathD(local.Length);
        foreach (Vector2 p in local)
        {
            Vector3 w = tr.TransformPoint(new Vector3(p.x, p.y, 0));
            outline.Add(new PointD(w.x, w.y));
        }
        if (!SegmentCrosses(outline, start, end)) return;

        // Two big rectangles, one on each side of the line, centred where the outline is.
        RectD b = Clipper.GetBounds(outline);
        double size = Math.Max(b.right - b.left, b.top - b.bottom) * 4 + 1;
        double len = Math.Sqrt((double)dir.x * dir.x + (double)dir.y * dir.y);
        double dx = dir.x / len, dy = dir.y / len, nx = -dy, ny = dx;
        double cx = (b.left + b.right) / 2, cy = (b.top + b.bottom) / 2;
        double along = (cx - start.x) * dx + (cy - start.y) * dy;
        double ox = start.x + dx * along, oy = start.y + dy * along;   // a point on the line near the outline
        PathsD subject = new PathsD { outline };
        List<PathD> pieces = new List<PathD>();
        foreach (int side in new[] { 1, -1 })
        {
            double sx = nx * size * side, sy = ny * size * side;
            PathD half = new PathD
            {
                new PointD(ox - dx * size, oy - dy * size),
                new PointD(ox + dx * size, oy + dy * size),
                new PointD(ox + dx * size + sx, oy + dy * size + sy),
                new PointD(ox - dx * size + sx, oy - dy * size + sy),
            };
            foreach (PathD piece in Clipper.Intersect(subject, new PathsD { half }, FillRule.NonZero, Precision))
            {
                if (piece.Count >= 3 && Math.Abs(Clipper.Area(piece)) > MinArea) pieces.Add(piece);
            }
        }
        if (pieces.Count < 2) return;   // the line only grazed the outline

        SpriteSlicer2DSliceInfo info = new SpriteSlicer2DSliceInfo();
        foreach (PathD piece in pieces) info.ChildObjects.Add(MakePiece(go, piece));
        if (infos == null) infos = new List<SpriteSlicer2DSliceInfo>();
        infos.Add(info);
        if (destroyOriginal)
        {
            consumed.Add(go);
            UnityEngine.Object.Destroy(go);
        }
    }

    /// <summary>The outline in the object's local space: a piece's own, the collider's path, or the sprite's rectangle.</summary>
    private static Vector2[] LocalOutline(GameObject go)
    {
        SlicedSprite sliced = go.GetComponent<SlicedSprite>();
        if (sliced != null) return sliced.outline;
        // A piece that lost its SlicedSprite (taken out of play) is not cut again.
        if (go.GetComponent<MeshFilter>() != null) return null;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr == null || sr.sprite == null) return null;
        PolygonCollider2D poly = go.GetComponent<PolygonCollider2D>();
        if (poly != null && poly.points != null && poly.points.Length >= 3) return poly.points;
        Bounds bounds = sr.sprite.bounds;
        Vector3 min = bounds.min, max = bounds.max;
        return new[] { new Vector2(min.x, min.y), new Vector2(max.x, min.y), new Vector2(max.x, max.y), new Vector2(min.x, max.y) };
    }

    private static bool SegmentCrosses(PathD outline, Vector2 a, Vector2 b)
    {
        for (int i = 0; i < outline.Count; i++)
        {
            PointD p = outline[i], q = outline[(i + 1) % outline.Count];
            double d1 = Cross(a.x, a.y, b.x, b.y, p.x, p.y), d2 = Cross(a.x, a.y, b.x, b.y, q.x, q.y);
            double d3 = Cross(p.x, p.y, q.x, q.y, a.x, a.y), d4 = Cross(p.x, p.y, q.x, q.y, b.x, b.y);
            if (((d1 <= 0 && d2 >= 0) || (d1 >= 0 && d2 <= 0)) && ((d3 <= 0 && d4 >= 0) || (d3 >= 0 && d4 <= 0))) return true;
        }
        return false;
    }

    // Which side of the line a-b the point p lies on (sign of the cross product).
    private static double Cross(double ax, double ay, double bx, double by, double px, double py)
    {
        return (bx - ax) * (py - ay) - (by - ay) * (px - ax);
    }

    private static GameObject MakePiece(GameObject original, PathD worldOutline)
    {
        Transform from = original.transform;
        GameObject piece = new GameObject(original.name);
        piece.tag = original.tag;
        piece.layer = original.layer;
        Transform tr = piece.transform;
        tr.SetParent(from.parent, false);
        tr.localPosition = from.localPosition;
        tr.localEulerAngles = from.localEulerAngles;
        tr.localScale = from.localScale;

        float z = from.position.z;
        Vector2[] outline = new Vector2[worldOutline.Count];
        Vector3[] vertices = new Vector3[worldOutline.Count];
        for (int i = 0; i < outline.Length; i++)
        {
            Vector3 p = tr.InverseTransformPoint(new Vector3((float)worldOutline[i].x, (float)worldOutline[i].y, z));
            outline[i] = new Vector2(p.x, p.y);
            vertices[i] = new Vector3(p.x, p.y, 0);
        }
        int[] triangles = new int[(outline.Length - 2) * 3];
        for (int i = 0; i < outline.Length - 2; i++)
        {
            triangles[i * 3] = 0;
            triangles[i * 3 + 1] = i + 1;
            triangles[i * 3 + 2] = i + 2;
        }

        SpriteRenderer originalRenderer = original.GetComponent<SpriteRenderer>();
        piece.AddComponent<SpriteRenderer>().sprite = originalRenderer != null ? originalRenderer.sprite : null;
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();
        piece.AddComponent<MeshFilter>().mesh = mesh;
        PolygonCollider2D collider = piece.AddComponent<PolygonCollider2D>();
        collider.points = outline;
        Rigidbody2D body = piece.AddComponent<Rigidbody2D>();
        Rigidbody2D originalBody = original.GetComponent<Rigidbody2D>();
        if (originalBody != null)
        {
            body.velocity = originalBody.velocity;
            body.angularVelocity = originalBody.angularVelocity;
        }
        piece.AddComponent<SlicedSprite>().outline = outline;
        return piece;
    }
}
