// What a scene file holds, written short: objects, the fields a scene fills, wired buttons.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Kit
{
	// A new object under parent (with a RectTransform under UI or when asked), with components.
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		bool ui = parent is RectTransform || Array.IndexOf(components, typeof(RectTransform)) >= 0;
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		foreach (Type t in components)
			if (!typeof(Transform).IsAssignableFrom(t))
				go.AddComponent(t);
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent, typeof(T)).GetComponent<T>();
	}

	// Sets the local (UI: anchored) position; returns t.
	public static T At<T>(T t, float x, float y) where T : Transform
	{
		t.localPosition = new Vector3(x, y, t.localPosition.z);
		return t;
	}

	// Fills c's unset public or [SerializeField] fields of GameObject or Component type (arrays
	// left alone) with the child named after the field ("btnPlay", "m_mask" -> "BtnPlay", "Mask"),
	// made when missing, with the field's component added when missing. Returns c.
	public static T Fill<T>(T c) where T : Component
	{
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) || (UnityEngine.Object)f.GetValue(c) != null)
					continue;
				string n = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
				object v = Child(c.transform, char.ToUpperInvariant(n[0]) + n.Substring(1), ft);
				if (v != null)
					f.SetValue(c, v);
			}
		return c;
	}

	// The child so named (made when missing), as type: its GameObject or its component (added).
	public static object Child(Transform parent, string name, Type type)
	{
		Transform t = parent.Find(name);
		GameObject go = t != null ? t.gameObject : Make(name, parent);
		if (type == typeof(GameObject))
			return go;
		Component c = go.GetComponent(type);
		if (c != null)
			return c;
		type = type == typeof(Graphic) || type == typeof(MaskableGraphic) ? typeof(Image) : type == typeof(Selectable) ? typeof(Button)
			: type == typeof(Renderer) ? typeof(SpriteRenderer) : type == typeof(Collider2D) ? typeof(BoxCollider2D) : type;
		return type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) ? null : go.AddComponent(type);
	}

	// An Image showing a placeholder sprite of that name.
	public static Image Image(Component c, string sprite)
	{
		Image image = c.GetComponent<Image>() ?? c.gameObject.AddComponent<Image>();
		image.sprite = Sprite(sprite);
		return image;
	}

	public static Sprite Sprite(string name)
	{
		Sprite s = UnityEngine.Sprite.Create(null, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	// c's Button (added when missing), calling action on click.
	public static Button OnClick(Component c, UnityAction action)
	{
		Button b = c.GetComponent<Button>() ?? c.gameObject.AddComponent<Button>();
		b.onClick.AddListener(action);
		return b;
	}

	// The camera every scene has: orthographic, tagged MainCamera, at z -10.
	public static Camera Camera()
	{
		GameObject go = Make("Main Camera", null, typeof(Camera), typeof(AudioListener));
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		return go.GetComponent<Camera>();
	}

	// The UI root, tagged "Canvas", scaled so that a UI pixel is a hundredth of a unit.
	public static RectTransform Canvas()
	{
		GameObject go = Make("Canvas", null, typeof(RectTransform), typeof(Canvas));
		go.tag = "Canvas";
		go.transform.localScale = Vector3.one * 0.01f;
		((RectTransform)go.transform).sizeDelta = new Vector2(1024, 768);
		return (RectTransform)go.transform;
	}
}
