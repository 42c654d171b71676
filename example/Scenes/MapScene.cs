// MapPage: the six activity menus (sprites with colliders, tapped through SpriteLayerInputManager),
// Jasmine, the background and the transition's particle.
using UnityEngine;

public static class MapScene
{
	[Scene("MapPage")]
	static void Build()
	{
		Kit.Camera();
		Kit.Canvas();
		MapPageManager m = ComicScenes.Page<MapPageManager>("select/select_UI.png", "select/Shine.png");
		m.gameObject.AddComponent<SpriteLayerInputManager>();
		MapViewController v = Kit.Fill(m.viewController = new GameObject("MapView").AddComponent<MapViewController>());
		// The menu background goes to z 1 while the menus keep the z that Kit.At leaves them.
		v.menuBg.transform.localPosition = new Vector3(0, 0, 1);
		v.menuContainer.gameObject.AddComponent<Animator>();
		v.menus = new Transform[6];
		v.menuMats = new Material[6];
		for (int i = 0; i < 6; i++)
		{
			SpriteRenderer r = Kit.Make("Menu" + i, v.menuContainer, typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<SpriteRenderer>();
			// Two rows of three: i % 3 - 1 gives -1, 0, 1, so x is -3, 0 or 3; the first three sit
			// at y 1.8, the rest at -1.3, so i = 4 lands at (0, -1.3).
			Kit.At(v.menus[i] = r.transform, (i % 3 - 1) * 3, i < 3 ? 1.8f : -1.3f);
			r.sprite = Kit.Sprite("menu" + i);
			// Each menu gets its own material, also kept in menuMats at the same index.
			r.sharedMaterial = v.menuMats[i] = new Material(Shader.Find("Sprites/Default"));
			r.GetComponent<BoxCollider2D>().size = new Vector2(2.4f, 2.4f);
			GameObject ok = Kit.Make("OK", r.transform, typeof(SpriteRenderer));
			Kit.At(ok.transform, 0.8f, -0.8f).GetComponent<SpriteRenderer>().sprite = Kit.Sprite("ok");
			// The OK mark is built hidden.
			ok.SetActive(false);
			Kit.Make("UnlockParticle", r.transform, typeof(ParticleSystem));
		}
		Kit.At(v.jasmine.transform, -4.3f, -2.6f);
		Kit.Make("Armature", v.jasmine.transform, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>().sprite = Kit.Sprite("jasmine");
	}
}
