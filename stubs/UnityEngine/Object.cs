// Stands in for Unity's UnityEngine.Object: names, null-when-destroyed, Destroy, Instantiate (deep copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_Id = --s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return Same(this, (Object)other);
		}

		static bool Alive(Object o) { return (object)o != null && !o.m_Destroyed; }
		static bool Same(Object a, Object b)
		{
			if ((object)a == null) return !Alive(b);
			if ((object)b == null) return !Alive(a);
			return ReferenceEquals(a, b);
		}
		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		// ---- destruction ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (Alive(obj)) Engine.QueueDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		/// <summary>
		/// allowDestroyingAssets is ignored here; Unity refuses to destroy assets unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }

		/// <summary>
		/// The GameObject is kept here whether it is a root or nested; Unity keeps only root
		/// GameObjects and warns for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.m_Kept = true;
		}

		// ---- finding ----
		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> r = new List<T>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T) r.Add(go as T);
				foreach (Component c in go.m_Components)
					if (c is T) r.Add(c as T);
			}
			return r.ToArray();
		}

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		static Object Clone(Object original)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// Anything other than a GameObject or Component fails this cast here, whereas Unity
			// can also instantiate objects such as materials.
			GameObject srcGo = original as GameObject ?? ((Component)original).gameObject;
			Engine.Suspend();
			try
			{
				Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				List<Component> pairs = new List<Component>();
				GameObject root = CopyTree(srcGo, null, map, pairs);
				root.name = srcGo.name + "(Clone)";
				foreach (Component src in pairs) CopyFields(src, (Component)map[src], map);
				return (Object)map[original];
			}
			finally { Engine.Resume(); }
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform);
			map[src] = go;
			go.tag = src.tag;
			go.m_Active = src.m_Active;
			go.m_Transform.CopyLocal(src.m_Transform);
			map[src.m_Transform] = go.m_Transform;
			if (parent != null) parent.AttachChild(go.m_Transform, -1);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component copy = go.AttachComponent(c.GetType());
				Behaviour b = copy as Behaviour;
				if (b != null) b.m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = copy;
				pairs.Add(c);
				Engine.Wake(copy);
			}
			foreach (Transform child in src.m_Transform.m_Children)
				CopyTree(child.gameObject, go.m_Transform, map, pairs);
			return go;
		}

		static IEnumerable<FieldInfo> AllFields(Type t, Type stop)
		{
			for (; t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object);
		}

		// Public and [SerializeField] fields of the component's own classes (like Unity's serializer).
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Readonly fields are copied here too; Unity's serializer skips them, so a
					// Unity clone keeps what its initializer or constructor gives.
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !Copyable(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		// Collections other than arrays and List<T> are not serialized by Unity: the copy keeps its own.
		static bool Copyable(Type t)
		{
			if (t.IsArray || t.IsValueType || t == typeof(string) || typeof(Delegate).IsAssignableFrom(t)) return true;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
			string ns = t.Namespace ?? "";
			return !(ns == "System" || ns.StartsWith("System."));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object done;
			if (map.TryGetValue(v, out done)) return done;
			if (v is Object) return v;
			// Delegates are copied here, with targets remapped into the clone; Unity does not
			// serialize plain delegates, so a Unity clone's delegate field keeps its initializer
			// value.
			Delegate d = v as Delegate;
			if (d != null)
			{
				Delegate result = null;
				foreach (Delegate one in d.GetInvocationList())
				{
					object target;
					Delegate r = one;
					if (one.Target is Object && map.TryGetValue(one.Target, out target))
						r = Delegate.CreateDelegate(one.GetType(), target, one.Method);
					result = Delegate.Combine(result, r);
				}
				return result;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map));
				return nl;
			}
			if (!Copyable(t)) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			map[v] = copy;
			foreach (FieldInfo f in AllFields(t, typeof(object))) f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}
	}
}
