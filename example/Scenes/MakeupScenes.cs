// Makeup and Facepaint: Jasmine with the painters and renderers that BodyPart names, the brushes,
// the icon bars wired as the scenes would, and the intro dialogs.
using System;
using System.Globalization;
using Bone2D;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MakeupScenes
{
	/// <summary>
	/// Set by Page and read by Tool, which parents each brush under it, so Page must run before any
	/// Tool call in a builder.
	/// </summary>
	static Transform s_Right;

	[Scene("Makeup")]
	static void Makeup()
	{
		// Page builds the camera, canvas, bars, view and dialog common to both pages; the rest of
		// this method only adds to the controllers it returns.
		MakeupManager m = Page<MakeupManager, MakeupUIController, MakeupViewController, MakeupDialogController>("makeup", "Voice/m3_makeup");
		MakeupUIController ui = m.uiController;
		MakeupViewController view = m.viewController;
		// Each call to Mat gives its own material, so the two mouth halves never share one.
		view.mouthUMat = Mat();
		view.mouthDMat = Mat();
		// Its key is empty, so BasePageManager caches this texture under its path, in
		// cacheTexture2D because of its type.
		m.preloadAssets.Add(new BasePageManager.Asset { path = "module3/eyebrow/brow_0.png", type = BasePageManager.AssetType.Texture2D });
		ui.browTool = Tool("BrowTool");
		ui.blusherTool = Tool("BlusherTool");
		ui.eyelineTool = Tool("EyelineTool");
		ui.eyeshadowTool = Tool("EyeshadowTool");
		ui.eyelashTool = Tool("EyelashTool");
		ui.lipstickTool = Tool("LipstickTool");
		Kit.Image(Kit.Make("u", ui.lipstickTool.transform).transform, "lipstick");
		// Kit.Fill runs before the Bar calls, which read icon sets such as ui.eyeBrowIcons that
		// nothing here assigns.
		Kit.Fill(ui);
		Bar(ui.firstContent, "Brow", ui.eyeBrowIcons, ui.ShowSecondIconBar, ui.ChangeBrow, null);
		Bar(ui.firstContent, "Eyeshadow", ui.eyeShadowIcons, ui.ShowSecondIconBar, ui.ChangeEyeshadow, null);
		Bar(ui.firstContent, "Eyeline", ui.eyelinerIcons, ui.ShowSecondIconBar, ui.ChangeEyeline, null);
		Bar(ui.firstContent, "Eyelash", ui.eyelashIcons, ui.ShowSecondIconBar, ui.ChangeEyelash, null);
		Bar(ui.firstContent, "Blusher", ui.bluserIcons, ui.ShowSecondIconBar, ui.ChangeBlusher, null);
		Bar(ui.firstContent, "Lipstick", ui.mouthIcons, ui.ShowSecondIconBar, ui.ChangeLipstick, null);
		// With no first bar this adds no menu icon: Mouth_1 and Mouth_2 join mouthIcons beside
		// Lipstick_1 and Lipstick_2, so that set's height is set for four icons.
		Bar(null, "Mouth", ui.mouthIcons, null, view.ChangeMouth, null);
		// From here the view handles both pick and cancel, so each of these sets also starts with
		// a Name_Off icon.
		Bar(ui.firstContent, "Headwear", ui.headwearIcons, ui.ShowSecondIconBar, view.ChangeHeadwear, view.CancelHeadwear);
		Bar(ui.firstContent, "Hair", ui.hairIcons, ui.ShowSecondIconBar, view.ChangeHair, view.CancelHair);
		Bar(ui.firstContent, "Earring", ui.earringIcons, ui.ShowSecondIconBar, view.ChangeEarrings, view.CancelEarrings);
		Bar(ui.firstContent, "Necklace", ui.necklaceIcons, ui.ShowSecondIconBar, view.ChangeNecklace, view.CancelNecklace);
	}

	[Scene("Facepaint")]
	static void Facepaint()
	{
		FacepaintManager m = Page<FacepaintManager, FacepaintUIController, FacepaintViewController, FacepaintDialogController>("facepaint", "Voice/m4_facepaint");
		FacepaintUIController ui = m.uiController;
		FacepaintViewController view = m.viewController;
		// 2 layers by 2 designs by 7 colours gives 28 sprites; l=2, d=1, c=5 loads
		// module4/facepaint2/facepaint_2_1_5.png under the key facepaint_2_1_5.
		for (int l = 1; l < 3; l++)
			for (int d = 1; d < 3; d++)
				for (int c = 1; c < 8; c++)
					m.preloadAssets.Add(new BasePageManager.Asset { path = string.Format("module4/facepaint{0}/facepaint_{0}_{1}_{2}.png", l, d, c), key = string.Format("facepaint_{0}_{1}_{2}", l, d, c) });
		ui.paint1Tool = Tool("Paint1Tool");
		ui.paint2Tool = Tool("Paint2Tool");
		// ColorIcon below registers its prefab under this same name.
		ui.IconPrefab = Resources.Load<RectTransform>("FacepaintColorIcon");
		Kit.Fill(ui);
		ui.facepaint_1_c_Icons.gameObject.AddComponent<ToggleGroup>();
		ui.facepaint_2_c_Icons.gameObject.AddComponent<ToggleGroup>();
		// Bar only passes "1" or "2", so int.Parse cannot fail here; Design1_2 sets paint1d to 2
		// and then shows paint 1's colour icons.
		Bar(ui.firstContent, "Design1", ui.facepaint_1_d_Icons, ui.ShowSecondIconBar, i => { ui.paint1d = int.Parse(i); ui.ShowPaint1ColorIcons(); }, view.ClearPaint1);
		Bar(ui.firstContent, "Design2", ui.facepaint_2_d_Icons, ui.ShowSecondIconBar, i => { ui.paint2d = int.Parse(i); ui.ShowPaint2ColorIcons(); }, view.ClearPaint2);
		Bar(ui.firstContent, "Sticker", ui.facepaint3Icons, ui.ShowSecondIconBar, view.ChangePaint3, view.CancelPaint3);
	}

	// A colour icon that FacepaintUIController copies seven times; odd ones stay locked.
	[Prefab("FacepaintColorIcon")]
	static GameObject ColorIcon()
	{
		GameObject go = Kit.Make("FacepaintColorIcon", null, typeof(RectTransform), typeof(Toggle), typeof(ToolIconButton));
		go.GetComponent<ToolIconButton>().lockType = ToolIconButton.LockType.Content;
		Kit.Add<Image>("Icon", go.transform);
		Kit.Image(Kit.Make("Lock", go.transform).transform, "lock");
		return go;
	}

	// Camera, canvas, the page manager with its UI (bars on the left, finish and tools on the
	// right), its view (particles, jamsime holding Jasmine) and its intro dialog (Jasmine comes in
	// from the left under a dark mask).
	static M Page<M, U, V, D>(string name, string voice) where M : GamePageManager where U : Component where V : Component where D : Component
	{
		// Page must be called before Tool, since it sets s_Right.
		Kit.Camera();
		Kit.Add<SpriteRenderer>("Background", null).sprite = Kit.Sprite(name + "_bg");
		RectTransform canvas = Kit.Canvas();
		U ui = Kit.Add<U>("UI", canvas);
		Transform left = Kit.At(Kit.Make("Left", canvas).transform, -512, 0);
		s_Right = Kit.At(Kit.Make("Right", canvas).transform, 512, 0);
		// Set writes public fields by name through reflection, so U must declare firstIconBar,
		// firstContent, secondIconBar, secondContent and buttonFinish; a missing one makes
		// GetField return null and SetValue throw.
		RectTransform first = Set(ui, "firstIconBar", Rt("FirstIconBar", left, -90));
		Set(ui, "firstContent", Rt("FirstContent", first, 0));
		RectTransform second = Set(ui, "secondIconBar", Rt("SecondIconBar", left, -150));
		Set(ui, "secondContent", Rt("SecondContent", second, 0));
		// Call binds HideSecondBar on ui by name; CreateDelegate throws if U has no such
		// parameterless void instance method.
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make("BtnBack", second).transform, 0, 330), Call(ui, "HideSecondBar")), "btn_back");
		// The back button is made before the bar is hidden, so the second bar starts closed with
		// its button already inside.
		second.gameObject.SetActive(false);
		Set(ui, "buttonFinish", Kit.Image(Kit.OnClick(Kit.At(Kit.Make("ButtonFinish", s_Right).transform, 60, 300), Call(ui, "OnClickFinish")), "btn_finish").GetComponent<Button>());

		V view = Kit.Fill(new GameObject("View").AddComponent<V>());
		// V must expose a public field jamsime holding a Transform, or the cast fails; the
		// character is built under it at (0, -1.2).
		Jasmine(Kit.At((Transform)view.GetType().GetField("jamsime").GetValue(view), 0, -1.2f));
		D dialog = new GameObject(name + "Dialog").AddComponent<D>();
		Set(dialog, "jasmine", Kit.At(Kit.Make("Jasmine", dialog.transform, typeof(Animator)).transform, -7.5f, -2));
		Set(dialog, "audioClip", Resources.Load<AudioClip>(voice));
		Image mask = Set(dialog, "mask", Kit.Add<Image>("Mask", canvas));
		mask.rectTransform.sizeDelta = new Vector2(1024, 768);
		mask.gameObject.SetActive(false);
		// The dialog image is named after the page, e.g. makeup_dialog; Set returns the Transform
		// so it can be hidden right away.
		Set(dialog, "dialog", Kit.Image(Kit.At(Kit.Make("Dialog", canvas).transform, 120, 200), name + "_dialog").transform).gameObject.SetActive(false);

		// The manager comes last, named after its type such as MakeupManager, so its three
		// controller fields point at finished objects.
		M m = new GameObject(typeof(M).Name).AddComponent<M>();
		Set(m, "uiController", ui);
		Set(m, "viewController", view);
		Set(m, "dialogController", dialog);
		return m;
	}

	static RectTransform Rt(string name, Transform parent, float x)
	{
		return Kit.At((RectTransform)Kit.Make(name, parent).transform, x, 0);
	}

	static T Set<T>(object o, string field, T v)
	{
		// Returns v so a call can be nested in the expression that made it.
		o.GetType().GetField(field).SetValue(o, v);
		return v;
	}

	static UnityAction Call(object o, string method)
	{
		// Fails at scene build time with an exception when the method name does not match.
		return (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), o, method);
	}

	// A brush, off screen on the right until shown.
	static MakeupTool Tool(string name)
	{
		GameObject go = Kit.Make(name, s_Right, typeof(UGUIDrag), typeof(MakeupTool));
		// The sprite name is the tool name lowercased, e.g. BrowTool gives browtool.
		Kit.Image(Kit.At(go.transform, 120, 0), name.ToLowerInvariant());
		return go.GetComponent<MakeupTool>();
	}

	// The icon NameMenu on the first bar opens set, whose icons Name_1, Name_2 pick and Name_Off
	// cancels.
	static void Bar(Transform first, string name, RectTransform set, Action<RectTransform> show, Action<string> pick, UnityAction cancel)
	{
		// A null first skips the menu icon and a null cancel skips the Name_Off icon, so a set can
		// hold only the two pick icons.
		if (first != null)
			Icon(first, name + "Menu", () => show(set));
		if (cancel != null)
			Icon(set, name + "_Off", cancel);
		for (int i = 1; i < 3; i++)
		{
			// id is copied per pass because the lambda would otherwise capture the shared loop
			// variable and see 3 after the loop.
			string id = i.ToString();
			Icon(set, name + "_" + id, () => pick(id));
		}
	}

	static void Icon(Transform bar, string name, UnityAction click)
	{
		// Each icon is placed 100 lower per child already in the bar; afterwards the bar, which
		// must be a RectTransform, is resized to 100 per child.
		ToolIconButton b = Kit.Image(Kit.At(Kit.Make(name, bar).transform, 0, -100 * bar.childCount), name.ToLowerInvariant()).gameObject.AddComponent<ToolIconButton>();
		b.id = name;
		b.onClickEvent.AddListener(click);
		((RectTransform)bar).sizeDelta = new Vector2(100, 100 * bar.childCount);
	}

	static Material Mat()
	{
		return new Material(Shader.Find("Sprites/Default"));
	}

	// Jasmine: BodyPart, the Bone2D armature and the animator on her root; the painters and
	// renderers BodyPart names, placed on her face; the brow painter over the armature's brow, the
	// lipstick painters on the mouth halves, bound to their sprite meshes.
	public static BodyPart Jasmine(Transform parent)
	{
		GameObject go = Kit.Make("jasmine", parent, typeof(BodyPart), typeof(Armature), typeof(Animator));
		Transform t = go.transform;
		BodyPart p = go.GetComponent<BodyPart>();
		go.GetComponent<Armature>().materials = new Material[] { Mat() };
		Kit.Add<SpriteRenderer>("Body", t).sprite = Kit.Sprite("jasmine_body");
		p.otherHairs = new Transform[] { Part(t, "HairBack", 0, 1.4f), Part(t, "HairFront", 0, 1.8f) };
		// Brow sits at the origin of BrowBase, which carries the (0, 1.7) offset, and gets the
		// brow painter.
		p.brow = Part(Part(t, "BrowBase", 0, 1.7f), "Brow", 0, 0).gameObject.AddComponent<RenderTexturePainter>();
		// The upper half sits at 0.82 and the lower at 0.72.
		p.lipstick_u = Mouth(t, "u", 0.82f);
		p.lipstick_d = Mouth(t, "d", 0.72f);
		// Entries split on '|' and then on spaces into name, x and y; "Blusher .45 1" puts Blusher
		// at (0.45, 1). InvariantCulture keeps ".45" parsing under locales with a comma decimal
		// mark.
		foreach (string s in "Blusher .45 1|Eyeline -.35 1.45|Eyelash .35 1.45|Eyeshadow_c -.35 1.55|EyeShadow -.35 1.55|Facepaint1 -.3 1.2|Facepaint2 .3 1.2|Facepaint3 0 1.3|Hair 0 1.6|Headwear 0 2.2|Earring .7 1.2|Necklace 0 .3".Split('|'))
		{
			string[] a = s.Split(' ');
			Part(t, a[0], float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
		}
		// Fill runs last, once every child part exists.
		return Kit.Fill(p);
	}

	static Transform Part(Transform parent, string name, float x, float y)
	{
		return Kit.At(Kit.Make(name, parent, typeof(SpriteRenderer)).transform, x, y);
	}

	// The mouth half mouth_u or mouth_d (a sprite mesh drawn with its material) and its lipstick
	// painter, which starts from a blank mouth texture.
	static RenderTexturePainter Mouth(Transform t, string half, float y)
	{
		GameObject mouth = Kit.Make("mouth_" + half, t, typeof(MeshRenderer), typeof(SpriteMesh));
		Kit.At(mouth.transform, 0, y);
		mouth.GetComponent<Renderer>().sharedMaterial = Mat();
		SpriteMesh sm = mouth.GetComponent<SpriteMesh>();
		sm.mesh = new Mesh();
		// A 0.64 by 0.32 quad centred on the mouth, corners bottom left, bottom right, top left,
		// top right; the two triangles cover it and the uvs map each corner to the matching
		// texture corner.
		sm.mesh.vertices = new Vector3[] { new Vector3(-.32f, -.16f, 0), new Vector3(.32f, -.16f, 0), new Vector3(-.32f, .16f, 0), new Vector3(.32f, .16f, 0) };
		sm.mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
		sm.uvs = new Vector2[] { Vector2.zero, Vector2.right, Vector2.up, Vector2.one };
		GameObject go = Kit.Make("Lipstick_" + half, mouth.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(RenderTexturePainter), typeof(LipstickBindMouth));
		go.GetComponent<Renderer>().sharedMaterial = Mat();
		// The lipstick mesh starts empty; LipstickBindMouth is handed the mouth's SpriteMesh.
		go.GetComponent<MeshFilter>().sharedMesh = new Mesh();
		go.GetComponent<LipstickBindMouth>().sm = sm;
		RenderTexturePainter painter = go.GetComponent<RenderTexturePainter>();
		// 64 by 32 keeps the quad's 2:1 proportion.
		painter.sourceTexture = new Texture2D(64, 32);
		painter.sourceTexture.name = "mouth_" + half;
		return painter;
	}
}
