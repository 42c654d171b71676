// The player: plays the host of the game. It registers the scene and prefab builders, loads the
// launch scene (or, after --components, the Components scene) and runs typed commands, one a line,
// from standard input or a file.
// A scene is added with one file in example/Scenes: a static `void Build()` marked [Scene("Name")]
// (a prefab: a static `GameObject Build()` marked [Prefab("path")]); Setup finds them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Marks a static `void Build()` as the builder of a scene.
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
	public string name;
	public SceneAttribute(string name) { this.name = name; }
}

// Marks a static `GameObject Build()` as the builder of a prefab loaded through Resources.
[AttributeUsage(AttributeTargets.Method)]
public class PrefabAttribute : Attribute
{
	public string path;
	public PrefabAttribute(string path) { this.path = path; }
}

public static class Player
{
	public const string LaunchScene = "Launch";

	public static int Main(string[] args)
	{
		Setup();
		// --components starts at the Components scene, the reusable pieces' example.
		int first = args.Length > 0 && args[0] == "--components" ? 1 : 0;
		SceneManager.LoadScene(first == 1 ? "Components" : LaunchScene);
		using (TextReader input = args.Length > first ? new StreamReader(args[first]) : Console.In)
			Run(input);
		return 0;
	}

	// Registers every [Scene] and [Prefab] method of this assembly.
	public static void Setup()
	{
		foreach (Type t in typeof(Player).Assembly.GetTypes())
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				SceneAttribute s = m.GetCustomAttribute<SceneAttribute>();
				if (s != null)
					Engine.RegisterScene(s.name, (Action)m.CreateDelegate(typeof(Action)));
				PrefabAttribute p = m.GetCustomAttribute<PrefabAttribute>();
				if (p != null)
					Engine.RegisterPrefab(p.path, (Func<GameObject>)m.CreateDelegate(typeof(Func<GameObject>)));
			}
	}

	// Runs commands until `quit` or the end of input.
	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
			if (!Execute(line))
				break;
	}

	// Runs one command; false for `quit`.
	public static bool Execute(string line)
	{
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#"))
			return true;
		try
		{
			string command = a[0].ToLowerInvariant();
			switch (command)
			{
				case "quit":
					return false;
				case "wait":
					Engine.Run(Num(a, 1));
					return true;
				case "show":
					Show();
					return true;
				case "key":
					KeyCode key;
					if (a.Length < 2 || !Enum.TryParse(a[1], true, out key))
						throw new ArgumentException("unknown key");
					Engine.PressKey(key);
					return true;
				case "tap":
				case "drag":
					// The path may hold spaces ("Main Camera"); a drag ends with the point.
					bool tap = command == "tap";
					int n = a.Length - (tap ? 1 : 3);
					if (n < 1)
						throw new ArgumentException(tap ? "no path" : "path X Y expected");
					Vector3 to = tap ? Vector3.zero : new Vector3(Num(a, n + 1), Num(a, n + 2), 0);
					GameObject go = Find(string.Join(" ", a, 1, n));
					if (go == null)
						return true;
					if (tap)
						Engine.Tap(go);
					else
						Engine.Drag(go, to);
					return true;
			}
			Error("unknown command: " + line.Trim());
		}
		catch (ArgumentException e)
		{
			Error(e.Message + ": " + line.Trim());
		}
		return true;
	}

	static float Num(string[] a, int i)
	{
		float f;
		if (a.Length <= i || !float.TryParse(a[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			throw new ArgumentException("number expected");
		return f;
	}

	static void Error(string message)
	{
		Engine.Print("error: " + message);
	}

	// The active root objects: the scene's and the kept ones.
	public static IEnumerable<GameObject> Roots()
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);
	}

	static IEnumerable<Transform> Active(Transform t)
	{
		yield return t;
		foreach (Transform c in t)
			if (c.gameObject.activeSelf)
				foreach (Transform d in Active(c))
					yield return d;
	}

	public static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// A hierarchy path, the end of one or a unique name, among the active objects; prints an
	// error and returns null when none or several match.
	public static GameObject Find(string path)
	{
		List<Transform> all = Roots().SelectMany(g => Active(g.transform)).ToList();
		List<Transform> found = all.Where(t => PathOf(t) == path).ToList();
		if (found.Count == 0)
			found = all.Where(t => PathOf(t).EndsWith("/" + path)).ToList();
		if (found.Count == 1)
			return found[0].gameObject;
		Error(found.Count == 0 ? "no object " + path : "several objects " + path + ": " + string.Join(", ", found.Select(PathOf)));
		return null;
	}

	// Prints the active objects as an indented tree with their sprite or text.
	public static void Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("objects of " + SceneManager.GetActiveScene().name + ":");
		foreach (GameObject g in Roots())
			Show(g.transform, 1, sb);
		Engine.Print(sb.ToString());
	}

	static void Show(Transform t, int depth, StringBuilder sb)
	{
		sb.Append('\n').Append(' ', depth * 2).Append(t.name);
		Image image = t.GetComponent<Image>();
		SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
		Sprite sprite = image != null ? image.sprite : sr != null ? sr.sprite : null;
		if (sprite != null)
			sb.Append(" [").Append(sprite.name).Append(']');
		Toggle toggle = t.GetComponent<Toggle>();
		if (toggle != null)
			sb.Append(toggle.isOn ? " (on)" : " (off)");
		Text text = t.GetComponent<Text>();
		if (text != null && !string.IsNullOrEmpty(text.text))
			sb.Append(" \"").Append(text.text).Append('"');
		foreach (Transform c in t)
			if (c.gameObject.activeSelf)
				Show(c, depth + 1, sb);
	}
}
