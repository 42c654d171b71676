// Stands in for the Unity player loop: the host's frame stepping, scenes, prefabs and lifecycle messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		public static float frameTime = 1 / 60f;
		public static TextWriter output = Console.Out;
		public static event Action onReset;

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Component> s_WakeQueue = new List<Component>();
		static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		internal static Dictionary<string, AudioClip> s_Clips = new Dictionary<string, AudioClip>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static int s_Suspend, s_PrefabBuild;
		static bool s_InStep;
		static string s_PendingScene;
		internal static string s_ActiveScene = "";

		public static void Print(string line) { output.WriteLine(line); }

		// ---- frames ----
		public static void Step()
		{
			s_InStep = true;
			try
			{
				// Time moves on by the fixed frameTime at every step, whereas Unity's frame delta
				// follows the real time between frames.
				Time.Advance(frameTime);
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (!mb.m_Awoken || mb.m_Started || mb.m_CreatedFrame >= Time.frameCount || !Runs(mb)) continue;
					mb.m_Started = true;
					IEnumerator routine = CallMessage(mb, "Start") as IEnumerator;
					if (routine != null && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, routine);
				}
				// Only Update and LateUpdate are broadcast, so no FixedUpdate is ever sent; Unity
				// calls FixedUpdate on its own fixed timestep.
				Broadcast("Update");
				RunCoroutines(false);
				RunInvokes();
				Broadcast("LateUpdate");
				RunCoroutines(true);
				for (int i = 0; i < s_DestroyQueue.Count; i++)
					if (s_DestroyQueue[i].Value <= Time.time + 1e-5f)
					{
						Object o = s_DestroyQueue[i].Key;
						s_DestroyQueue.RemoveAt(i--);
						DestroyNow(o);
					}
				if (s_PendingScene != null)
				{
					string scene = s_PendingScene;
					s_PendingScene = null;
					DoLoadScene(scene);
				}
				Input.EndFrame();
			}
			finally { s_InStep = false; }
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / frameTime - 1e-3);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
				go.m_Destroyed = true;
			}
			foreach (AudioClip c in s_Clips.Values) c.m_Destroyed = true;
			s_Objects.Clear(); s_Behaviours.Clear(); s_DestroyQueue.Clear(); s_WakeQueue.Clear();
			s_Coroutines.Clear(); s_Invokes.Clear(); s_Scenes.Clear(); s_Prefabs.Clear(); s_Clips.Clear();
			s_Suspend = s_PrefabBuild = 0;
			s_PendingScene = null;
			s_ActiveScene = "";
			Time.Reset();
			if (onReset != null) onReset();
		}

		// ---- scenes and prefabs ----
		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			s_PrefabBuild++;
			GameObject go;
			try { go = build(); }
			finally { s_PrefabBuild--; }
			MarkPrefab(go.m_Transform);
			s_Prefabs[path] = go;
		}
		static void MarkPrefab(Transform t)
		{
			t.m_GameObject.m_IsPrefab = true;
			foreach (Transform c in t.m_Children) MarkPrefab(c);
		}
		internal static GameObject Prefab(string path)
		{
			GameObject go;
			return s_Prefabs.TryGetValue(path, out go) && go ? go : null;
		}

		public static void Build(Action build)
		{
			Suspend();
			try { build(); }
			finally { Resume(); }
		}

		internal static void LoadScene(string name)
		{
			if (!s_Scenes.ContainsKey(name))
			{
				Print("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			// Outside Step and Build the scene loads at once, whereas Unity's
			// SceneManager.LoadScene waits until the next frame.
			if (s_InStep || s_Suspend > 0) s_PendingScene = name; else DoLoadScene(name);
		}
		static void DoLoadScene(string name)
		{
			Print("scene " + name);
			foreach (GameObject go in s_Objects.ToArray())
				if (go && go.m_Transform.m_Parent == null && !go.m_Kept && !go.m_IsPrefab) DestroyNow(go);
			s_ActiveScene = name;
			Build(s_Scenes[name]);
		}

		// ---- registry and lifecycle ----
		internal static void Register(GameObject go)
		{
			if (s_PrefabBuild > 0) go.m_IsPrefab = true;
			s_Objects.Add(go);
		}
		internal static void Register(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) s_Behaviours.Add(mb);
		}
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_IsPrefab && !go.m_Destroyed) yield return go;
		}
		internal static int RootIndex(Transform t)
		{
			int i = 0;
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Transform == (object)t) return i;
				if (go.m_Transform.m_Parent == null) i++;
			}
			return -1;
		}

		internal static void Suspend() { s_Suspend++; }
		internal static void Resume()
		{
			if (--s_Suspend > 0) return;
			// like a scene load: objects made meanwhile get Awake (active ones) in creation order
			List<Component> queue = s_WakeQueue;
			s_WakeQueue = new List<Component>();
			foreach (Component c in queue) Activate(c);
		}

		// Awake when first active, then OnEnable when enabled (deferred inside Build and Instantiate).
		internal static void Wake(Component c)
		{
			if (s_Suspend > 0) s_WakeQueue.Add(c); else Activate(c);
		}
		static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !mb || mb.m_GameObject.m_IsPrefab || !mb.m_GameObject.activeInHierarchy) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_EnableCalled && mb && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_EnableCalled = true;
				CallMessage(mb, "OnEnable");
			}
		}
		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_EnableCalled) return;
			mb.m_EnableCalled = false;
			CallMessage(mb, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_Enabled) Wake(mb); else Disable(mb);
		}

		// go's activeInHierarchy became `active`: the subtree wakes, or is disabled and loses its coroutines
		internal static void HierarchyChanged(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (active) { Wake(c); continue; }
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				Disable(mb);
				StopCoroutines(mb);
			}
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_Active) HierarchyChanged(t.m_GameObject, active);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
		}
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Runs(mb)) CallMessage(mb, message);
		}

		// ---- destruction ----
		internal static void QueueDestroy(Object o, float when)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(o, when));
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				Transform p = go.m_Transform.m_Parent;
				DestroyTree(go);
				if (p != null) p.m_Children.Remove(go.m_Transform);
				return;
			}
			Component c = o as Component;
			// A Transform is ignored without a message; Unity refuses to destroy a Transform and
			// logs an error instead.
			if (c is Transform) return;
			if (c != null)
			{
				DestroyMessages(c);
				DestroyComponent(c);
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			o.m_Destroyed = true;
		}
		static void DestroyMessages(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			Disable(mb);
			if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
		}
		static void DestroyComponent(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			s_Behaviours.Remove(mb);
			StopCoroutines(mb);
			CancelInvoke(mb);
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) DestroyMessages(c);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) DestroyTree(t.m_GameObject);
			foreach (Component c in go.m_Components) DestroyComponent(c);
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		// ---- messages ----
		// A message resolves to the most derived declaration of that name, private ones included.
		internal static MethodInfo FindMessage(Type type, string name, object arg)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) none = m;
					else if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
				}
				MethodInfo found = arg == null ? none ?? one : one ?? none;
				if (found != null) return found;
			}
			return null;
		}
		static object CallMessage(MonoBehaviour mb, string name)
		{
			Dictionary<string, MethodInfo> cache;
			Type type = mb.GetType();
			if (!s_Messages.TryGetValue(type, out cache)) s_Messages[type] = cache = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!cache.TryGetValue(name, out m))
			{
				m = FindMessage(type, name, null);
				// A lifecycle method that takes parameters is skipped silently here; Unity logs a
				// script error saying it can not take parameters.
				if (m != null && m.GetParameters().Length != 0) m = null;
				cache[name] = m;
			}
			return m == null ? null : Call(mb, m, null);
		}
		internal static object Call(object target, MethodInfo m, object arg)
		{
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return null;
		}

		// Unity logs an exception thrown by a script and carries on; so does this, to the output.
		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Print(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		internal static void Send(GameObject[] targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (!go.activeInHierarchy) continue; // like Unity: no messages to inactive objects
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					MethodInfo m = mb ? FindMessage(mb.GetType(), name, value) : null;
					if (m == null) continue;
					received = true;
					Call(mb, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver && targets.Length > 0)
				Print("SendMessage " + name + " has no receiver!");
		}
	}
}
