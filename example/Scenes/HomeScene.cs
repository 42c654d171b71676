// HomePage: the three friends, the logo and the home buttons.
using Bone2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class HomeScene
{
	[Scene("HomePage")]
	static void Build()
	{
		Kit.Camera();
		RectTransform canvas = Kit.Canvas();
		Kit.Image(Kit.Make("Background", canvas).transform, "home_bg");
		// Fill makes the logo, the buttons and any other unset fields as children of the canvas,
		// which holds the controller.
		HomePageUIController ui = Kit.Fill(canvas.gameObject.AddComponent<HomePageUIController>());

		Kit.Image(Kit.At(ui.logo, 0, 180), "logo").gameObject.AddComponent<LogoController>();
		Kit.Make("Particle", ui.logo, typeof(ParticleSystem));

		GameObject play = Kit.At(ui.btnPlay, 0, -220).gameObject;
		play.AddComponent<Button>();
		play.AddComponent<UITouchScale>();
		// Here Fill looks under the play button's own object, not under the canvas.
		Kit.Fill(play.AddComponent<HomePagePlayButtonController>());
		Kit.Make("Breath", ui.btnPlay, typeof(DOTweenAnimation));
		Kit.Image(Kit.Make("ButtonPlay", ui.btnPlay).transform, "btn_play");

		Kit.Image(Kit.OnClick(Kit.At(ui.btnShop, -440, 300), ui.OnClickShop), "btn_shop");
		Kit.Image(Kit.OnClick(Kit.At(ui.btnRateus, -440, 180), ui.ShowRateus), "btn_rateus");
		Kit.Image(Kit.OnClick(Kit.At(ui.btnPrivacy, 320, 300), ui.ShowPrivacy), "btn_privacy");
		// The sound button is a Toggle with no click listener.
		Kit.Image(Kit.At(ui.btnSound, 440, 300), "btn_sound").gameObject.AddComponent<Toggle>();

		HomePageManager m = new GameObject("HomePageManager").AddComponent<HomePageManager>();
		// Set before Fill, which skips fields already set, so the canvas controller is kept.
		m.uiController = ui;
		Kit.Fill(m);
		Friend(m.jasmine, 0, -1.2f);
		// Denzel and Andre stand 3 units to either side, a little lower than Jasmine.
		Friend(m.denzel, -3, -1.5f);
		Friend(m.andre, 3, -1.5f);
	}

	// A Bone2D character: an armature with its material and an animator.
	static void Friend(Transform t, float x, float y)
	{
		Kit.At(t, x, y);
		GameObject body = Kit.Make("Armature", t, typeof(Armature), typeof(Animator));
		// One material using the Sprites/Default shader.
		body.GetComponent<Armature>().materials = new Material[] { new Material(Shader.Find("Sprites/Default")) };
	}
}
