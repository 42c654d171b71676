// Stands in for Unity's 2D physics queries: Bounds, Collider2D (box), Physics2D.OverlapPoint.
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
        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }

    public class Collider2D : Behaviour
    {
        protected Vector2 Scale { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        protected virtual Vector2 Size { get { return Vector2.zero; } }

        // Axis-aligned, from the transform's position and lossy scale (rotation ignored).
        public Bounds bounds
        {
            get { Vector2 s = Size, k = Scale; return new Bounds(transform.position, new Vector3(s.x * k.x, s.y * k.y, 0)); }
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

    public static class Physics2D
    {
        // Enabled colliders on active objects containing the point, lowest z first (as Unity sorts them).
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.isActiveAndEnabled && c.OverlapPoint(point)) hits.Add(c);
            return hits.OrderBy(c => c.transform.position.z).ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D[] hits = OverlapPointAll(point);
            return hits.Length > 0 ? hits[0] : null;
        }
    }
}
