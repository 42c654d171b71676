// Comic1Page and Comic2Page: the panels, the skip button, Jasmine and her line (first comic only).
using UnityEngine;

public static class ComicScenes
{
	// Where the panels are laid out; the views slide them in from off screen.
	static readonly Vector3[] s_Panels = { new Vector3(-2.5f, 1.9f), new Vector3(2.5f, 1.9f), new Vector3(-2.5f, -1.9f), new Vector3(2.5f, -1.9f), new Vector3(-3.6f, -2.6f, -0.1f) };

	[Scene("Comic1Page")]
	static void Comic1()
	{
		Comic1ViewController v = View<Comic1ViewController>(4);
		Kit.OnClick(v.btnSkip = Skip(), v.OnSkip);
		Kit.Fill(v);
		Kit.At(v.jasmine, -8, -2.2f);
		Kit.Make("Armature", v.jasmine, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>().sprite = Kit.Sprite("jasmine");
		Kit.At(v.dialogTex, 0.5f, -0.5f).gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("comic1_dialog");
		v.dialogTex.gameObject.SetActive(false);
		Page<Comic1PageManager>("comic1/1.png", "comic1/2.png", "comic1/3.png", "comic1/4.png").viewController = v;
	}

	[Scene("Comic2Page")]
	static void Comic2()
	{
		Comic2ViewController v = View<Comic2ViewController>(5);
		Kit.OnClick(v.btnSkip = Skip(), v.OnSkip);
		Kit.Fill(v).dialogTex.gameObject.SetActive(false);
		Page<Comic2PageManager>("comic2/1.png", "comic2/2.png", "comic2/3.png", "comic2/4.png", "comic2/5.png").viewController = v;
	}

	// The camera, the canvas and the view with its panels Comic1..n, each a sprite.
	static T View<T>(int panels) where T : Component
	{
		Kit.Camera();
		Kit.Canvas();
		T v = new GameObject("ComicView").AddComponent<T>();
		for (int i = 0; i < panels; i++)
			Kit.Make("Comic" + (i + 1), v.transform, typeof(SpriteRenderer)).transform.localPosition = s_Panels[i];
		return v;
	}

	static Transform Skip()
	{
		Transform t = Kit.At(Kit.Make("BtnSkip", GameObject.FindGameObjectWithTag("Canvas").transform).transform, 420, 320);
		Kit.Image(t, "btn_skip");
		return t;
	}

	// A page manager that preloads these pictures (as sprites, cached under their paths).
	public static T Page<T>(params string[] paths) where T : BasePageManager
	{
		T m = new GameObject(typeof(T).Name).AddComponent<T>();
		foreach (string p in paths)
			m.preloadAssets.Add(new BasePageManager.Asset { path = p });
		return m;
	}
}
