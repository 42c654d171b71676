// Stands in for Unity's GameObject: components, activation, tags, lookups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true, m_Kept, m_IsPrefab;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, Array.Exists(components, t => t == typeof(RectTransform)))
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any string is accepted here, and null becomes Untagged; Unity throws for a tag that is
		/// not defined in its tag list, and CompareTag and FindGameObjectWithTag complain about
		/// such tags too.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }

		// ---- activation ----
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy
		{
			get { return m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			// A destroyed object returns quietly here; in Unity, calling SetActive on a destroyed
			// GameObject throws MissingReferenceException.
			if (m_Active == value || m_Destroyed) return;
			bool before = activeInHierarchy;
			m_Active = value;
			if (before != activeInHierarchy) Engine.HierarchyChanged(this, !before);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (!type.IsInstanceOfType(m_Transform)) m_Transform.ReplaceWith(new RectTransform());
				return m_Transform;
			}
			// DisallowMultipleComponent is not checked, so a second instance is always added;
			// Unity refuses it and logs an error.
			Component c = AttachComponent(type);
			Engine.Wake(c);
			return c;
		}
		internal Component AttachComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Engine.Register(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			Collect(type, r, false, false);
			return r.ToArray();
		}

		// Like Unity, only active objects are searched (this one too), unless includeInactive.
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in m_Transform.m_Children)
				if (includeInactive || child.m_GameObject.m_Active)
				{
					c = child.m_GameObject.GetComponentInChildren(type, includeInactive);
					if (c != null) return c;
				}
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			if (includeInactive || activeInHierarchy) Collect(type, r, true, includeInactive);
			return r.ToArray();
		}
		void Collect(Type type, List<Component> r, bool deep, bool includeInactive)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) r.Add(c);
			if (!deep) return;
			foreach (Transform child in m_Transform.m_Children)
				if (includeInactive || child.m_GameObject.m_Active) child.m_GameObject.Collect(type, r, true, includeInactive);
		}
		static T[] Cast<T>(Component[] a)
		{
			T[] r = new T[a.Length];
			for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
			return r;
		}

		// ---- messages ----
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(new GameObject[] { this }, methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> gos = new List<GameObject>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent) gos.Add(t.m_GameObject);
			Engine.Send(gos.ToArray(), methodName, value, options);
		}

		// ---- finding (scene objects only, never registered prefabs) ----
		public static GameObject Find(string name)
		{
			// A leading slash is dropped, so it does not restrict the search to root objects as it
			// does in Unity.
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != first || !go.activeInHierarchy) continue;
				if (slash < 0) return go;
				Transform t = go.m_Transform.Find(path.Substring(slash + 1));
				if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
