// Stands in for Unity's Transform and RectTransform: a parent chain with position, scale and rotation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition), m_LocalScale);
		}
		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		// ---- hierarchy ----
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
			return m_Children[index];
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool wasActive = m_GameObject.activeInHierarchy, kept = root.m_GameObject.m_Kept;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = null;
			if (p != null) p.AttachChild(this, -1);
			m_GameObject.m_Kept = p == null && kept;
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				m_LocalScale = p == null ? ws : Div(ws, p.lossyScale);
			}
			bool now = m_GameObject.activeInHierarchy;
			if (now != wasActive) Engine.HierarchyChanged(m_GameObject, now);
		}
		internal void AttachChild(Transform child, int index)
		{
			child.m_Parent = this;
			if (index < 0 || index > m_Children.Count) m_Children.Add(child); else m_Children.Insert(index, child);
		}
		// path with '/' through the direct children, inactive ones included
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform found = null;
				foreach (Transform c in t.m_Children)
					if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		public int GetSiblingIndex() { return m_Parent == null ? Engine.RootIndex(this) : m_Parent.m_Children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			// A root transform is left in place here, whereas Unity's SetSiblingIndex also
			// reorders root objects in the scene.
			if (m_Parent == null) return;
			m_Parent.m_Children.Remove(this);
			m_Parent.AttachChild(this, Math.Max(0, index));
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		// Instantiate: local placement and, for RectTransform, its layout values
		internal virtual void CopyLocal(Transform src)
		{
			m_LocalPosition = src.m_LocalPosition;
			m_LocalRotation = src.m_LocalRotation;
			m_LocalScale = src.m_LocalScale;
		}
		// AddComponent<RectTransform> on a plain Transform: the new one takes its place
		internal void ReplaceWith(Transform n)
		{
			n.m_GameObject = m_GameObject;
			n.CopyLocal(this);
			n.m_Parent = m_Parent;
			n.m_Children = m_Children;
			foreach (Transform c in m_Children) c.m_Parent = n;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = n;
			m_GameObject.m_Components[m_GameObject.m_Components.IndexOf(this)] = n;
			m_GameObject.m_Transform = n;
			m_Destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		Vector2 m_SizeDelta = new Vector2(100, 100), m_Pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		/// <summary>
		/// Here this is only the local x and y, as there are no anchors. Unity measures
		/// anchoredPosition from the anchor reference point, not from the parent's pivot as
		/// localPosition is.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
		internal override void CopyLocal(Transform src)
		{
			base.CopyLocal(src);
			RectTransform r = src as RectTransform;
			if (r == null) return;
			m_SizeDelta = r.m_SizeDelta;
			m_Pivot = r.m_Pivot;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
