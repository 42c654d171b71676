// Stands in for Unity's 2D physics queries: Bounds, Collider2D (box, circle, polygon), Physics2D.OverlapPoint.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
        public bool Intersects(Bounds o)
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }
        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        protected Vector3 Center { get { Vector3 s = transform.lossyScale; return transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0); } }
        protected Vector2 Scale { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        protected virtual Vector2 Size { get { return Vector2.zero; } }

        // Axis-aligned, from the transform's position and lossy scale (rotation ignored).
        public Bounds bounds
        {
            get { Vector2 s = Size, k = Scale; return new Bounds(Center, new Vector3(s.x * k.x, s.y * k.y, 0)); }
        }

        public virtual bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Vector2 Size { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        protected override Vector2 Size { get { return Vector2.one * (radius * 2); } }
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 k = Scale;
            return ((Vector2)Center - point).magnitude <= radius * Mathf.Max(k.x, k.y);
        }
    }

    // The polygon is tested by its bounds.
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        protected override Vector2 Size
        {
            get
            {
                if (points.Length == 0) return Vector2.zero;
                float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
                foreach (Vector2 p in points) { x0 = Mathf.Min(x0, p.x); y0 = Mathf.Min(y0, p.y); x1 = Mathf.Max(x1, p.x); y1 = Mathf.Max(y1, p.y); }
                return new Vector2(x1 - x0, y1 - y0);
            }
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        // Enabled colliders on active objects containing the point, lowest z first (as Unity sorts them).
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.isActiveAndEnabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point)) hits.Add(c);
            return hits.OrderBy(c => c.transform.position.z).ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            Collider2D[] hits = OverlapPointAll(point, layerMask);
            return hits.Length > 0 ? hits[0] : null;
        }
    }
}
