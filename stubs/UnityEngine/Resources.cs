// Stands in for Unity's Resources: prefabs registered by the host, and silent audio clips by path.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			GameObject go = Engine.Prefab(path);
			if (go != null)
			{
				if (type.IsInstanceOfType(go)) return go;
				if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			}
			if (!type.IsAssignableFrom(typeof(AudioClip)) || type == typeof(Object)) return null;
			AudioClip clip;
			if (!Engine.s_Clips.TryGetValue(path, out clip)) Engine.s_Clips[path] = clip = new AudioClip(path);
			return clip;
		}
	}
}
