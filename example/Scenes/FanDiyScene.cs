// FanDiy: the fan workshop. Design (tape, pen and saw over four lines cutting the boards), build
// (boards, nail and hammer dropped on the fan's slots) and decorate (keel, sector, pendant and their
// colours); the IconParticle prefab and the colour icon the bars copy.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class FanDiyScene
{
	[Scene("FanDiy")]
	static void Build()
	{
		Kit.Camera();
		RectTransform canvas = Kit.Canvas();
		FanDiyManager m = new GameObject("FanDiyManager").AddComponent<FanDiyManager>();
		// Added with no key, unlike the colour icons below, which are cached under theirs.
		m.preloadAssets.Add(new BasePageManager.Asset { path = "module2/keel/keel0_0.png" });
		// The colour icons of styles 1 and 2, cached as "keel2_3_s".
		foreach (string part in new[] { "keel", "sector" })
			for (int i = 0; i < 16; i++)
			{
				// For i = 10: style 10 / 8 + 1 = 2 and colour 10 % 8 + 1 = 3, so the key is
				// "keel2_3_s"; i = 0..15 covers styles 1 and 2, colours 1 to 8.
				string key = string.Format("{0}{1}_{2}_s", part, i / 8 + 1, i % 8 + 1);
				m.preloadAssets.Add(new BasePageManager.Asset { path = "module2/" + part + "/" + key + ".png", key = key });
			}

		m.desingViewController = Design(canvas);
		m.buildViewController = BuildView();
		// Fill makes Keel, Sector, Pendant and Fan as direct children of DecoraView; the loop then
		// moves the three parts into Fan, keeping their local values.
		FanDecoraViewController dv = Kit.Fill(new GameObject("DecoraView").AddComponent<FanDecoraViewController>());
		foreach (SpriteRenderer r in new[] { dv.keel, dv.sector, dv.pendant })
		{
			r.transform.SetParent(dv.fan, false);
			Kit.Make("Particle", r.transform, typeof(ParticleSystem));
		}
		m.decoraViewController = dv;
		m.uiController = Ui(canvas);

		FanDiyDialogController d = new GameObject("DialogController").AddComponent<FanDiyDialogController>();
		// Set before Fill, which skips fields already set, so the mask stays the full-canvas image
		// rather than becoming a child of DialogController.
		d.mask = Mask(canvas, "DialogMask");
		Kit.Fill(d);
		// Jasmine and Dialog come from Fill as children of DialogController; Jasmine starts 7.5
		// units left, and the dialog waits hidden.
		Sr(Kit.At(d.jasmine, -7.5f, -1), "jasmine").gameObject.AddComponent<Animator>();
		Sr(Kit.At(d.dialog, 0, 2), "dialog_fan").gameObject.SetActive(false);
		d.audioClip = Resources.Load<AudioClip>("InGame/FanDIY/0 - I_want_a_fan");
		m.dialogController = d;
		m.mask = Mask(canvas, "Mask");
	}

	// Lines 0 and 1 across the boards, 2 up and 3 down; each 3 units long with its pen-mark painter.
	static FanDesignViewController Design(RectTransform canvas)
	{
		FanDesignViewController v = new GameObject("DesignView").AddComponent<FanDesignViewController>();
		// At the canvas's 0.01 scale, x = -700 puts the tape 7 units left; only its Hook child is
		// a dragged tool.
		v.tape = Kit.Image(Kit.At(Kit.Make("Tape", canvas).transform, -700, 0), "tape").transform;
		Tool(Kit.Make("Hook", v.tape).transform, "tape_hook");
		v.pen = Tool(Kit.At(Kit.Make("Pen", canvas).transform, 700, 200), "pen");
		v.pen.gameObject.AddComponent<ScribbleTool>();
		v.saw = Tool(Kit.At(Kit.Make("Saw", canvas).transform, 700, -200), "saw");
		v.saw.gameObject.AddComponent<EraserTool>().dragSoundPath = "Tools/saw";
		Kit.Make("Particle", v.saw, typeof(ParticleSystem));
		// The tape waits active off screen: ShowTape reaches its tool before it shows it.
		foreach (Transform t in new[] { v.pen, v.saw })
			t.gameObject.SetActive(false);
		// Fill runs after tape, pen and saw are set, so it adds only the remaining fields, such as
		// gestureTip, boards and lines, as DesignView children.
		Kit.Fill(v);
		Sr(v.gestureTip, "gesture_tip").gameObject.SetActive(false);

		Texture2D mark = new Texture2D(300, 8);
		// 300 x 8 is 2400 pixels: i = 301 paints (1, 1), so every pixel of the mark turns black.
		for (int i = 0; i < 2400; i++)
			mark.SetPixel(i % 300, i / 300, Color.black);
		// Triples of x, y and z angle, one per line: (0, 0.8, 0), (0, -0.8, 0), (0.8, 0, 90),
		// (-0.8, 0, 270).
		float[] at = { 0, 0.8f, 0, 0, -0.8f, 0, 0.8f, 0, 90, -0.8f, 0, 270 };
		for (int i = 0; i < 4; i++)
		{
			// Each board sits at 1.5 times its line's offset, so board_1 is at (0, 1.2) while
			// Line0 is at (0, 0.8).
			Sr(Kit.At(Kit.Make("board_" + (i + 1), v.boards).transform, at[i * 3] * 1.5f, at[i * 3 + 1] * 1.5f), "board_" + (i + 1));
			Transform line = Kit.At(Kit.Make("Line" + i, v.lines, typeof(SpriteRenderer), typeof(RenderTexturePainter)).transform, at[i * 3], at[i * 3 + 1]);
			line.localEulerAngles = new Vector3(0, 0, at[i * 3 + 2]);
			// All four painters share the one mark texture.
			line.GetComponent<RenderTexturePainter>().sourceTexture = mark;
			// The ends lie on the line's own x axis, so its rotation turns them: for Line2 at 90
			// degrees, Start lands at (0.8, -1.5) and End at (0.8, 1.5) under Lines.
			foreach (string end in new[] { "Start", "LineStart", "End", "LineEnd" })
				Kit.At(Kit.Make(end, line).transform, end.EndsWith("Start") ? -1.5f : 1.5f, 0);
		}
		return v;
	}

	// A design tool: dragged along the line it is given.
	static Transform Tool(Transform t, string sprite)
	{
		Kit.Image(t, sprite);
		t.gameObject.AddComponent<UGUIDrag>();
		t.gameObject.AddComponent<UGUIDragLine>();
		return t;
	}

	// The fan: seven board slots on an arc (each with its tip under KeelTips), the nail and hammer
	// slots at the hub.
	static FanBuildViewController BuildView()
	{
		// Fill makes Fan, among the other unset fields, as a child of BuildView before the slots
		// are hung on it.
		FanBuildViewController b = Kit.Fill(new GameObject("BuildView").AddComponent<FanBuildViewController>());
		Sr(Kit.Make("Line", b.fan).transform, "fan_line");
		Transform tips = Kit.Make("KeelTips", b.fan).transform;
		for (int i = 0; i < 7; i++)
		{
			// Seven angles from 150 down to 30 degrees on a circle of radius 2 centred at (0, -1):
			// i = 0 gives (-1.73, 0), and i = 3 gives (0, 1).
			float a = 150 - 20 * i, x = 2 * Mathf.Cos(a * Mathf.Deg2Rad), y = 2 * Mathf.Sin(a * Mathf.Deg2Rad) - 1;
			// Turned by a - 90, so i = 3 stays at 0 degrees and i = 0 turns 60.
			Slot(b.fan, "Slot" + i, "BoardSlot", x, y).localEulerAngles = new Vector3(0, 0, a - 90);
			Sr(Kit.At(Kit.Make("Slot" + i, tips).transform, x, y), "keel_tip");
		}
		Slot(b.fan, "NailSlot", "NailSlot", 0, -1);
		Slot(b.fan, "HammerSlot", "HammerSlot", 0, -1);
		return b;
	}

	static Transform Slot(Transform fan, string name, string tag, float x, float y)
	{
		GameObject s = Kit.Make(name, fan, typeof(BoxCollider2D));
		s.tag = tag;
		s.GetComponent<BoxCollider2D>().size = Vector2.one * 0.5f;
		// The slot's sprite is made but disabled, so the slot is an invisible 0.5 x 0.5 collider.
		Sr(Kit.At(s.transform, x, y), name).enabled = false;
		return s.transform;
	}

	static FanDiyUIController Ui(RectTransform canvas)
	{
		FanDiyUIController ui = canvas.gameObject.AddComponent<FanDiyUIController>();
		ui.firstIconBar = (RectTransform)Kit.At(Kit.Make("FirstIconBar", canvas).transform, -90, 0);
		ui.firstContent = (RectTransform)Kit.Make("FirstContent", ui.firstIconBar).transform;
		string[] parts = { "Keel", "KeelColor", "Sector", "SectorColor", "Pendant" };
		// The lambdas read the icon bars when clicked rather than now, so they see the bars Fill
		// sets further down.
		UnityAction[] open = { () => ui.ShowSecondIconBar(ui.keelIcons), ui.ShowKeelColorIcons,
			() => ui.ShowSecondIconBar(ui.sectorIcons), ui.ShowSectorColorIcons, () => ui.ShowSecondIconBar(ui.pendantIcons) };
		for (int i = 0; i < 5; i++)
			Icon(ui.firstContent, parts[i], parts[i].ToLowerInvariant(), open[i], 240 - 120 * i);
		// These paths depend on the part names above and on Icon naming its picture child "Icon".
		ui.firstIcon_keelColor = ui.firstContent.Find("KeelColor/Icon").GetComponent<Image>();
		ui.firtIcon_sectorColor = ui.firstContent.Find("SectorColor/Icon").GetComponent<Image>();
		ui.IconPrefab = Resources.Load<RectTransform>("FanDiyColorIcon");
		Kit.Fill(ui);
		// Fill made SecondContent a direct child of the canvas; here it is moved into the second
		// bar, keeping its local values.
		ui.secondContent.SetParent(ui.secondIconBar, false);
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make("BtnBack", ui.secondIconBar).transform, 0, 330), ui.HideSecondBar), "btn_back");
		Kit.At(ui.secondIconBar, -150, 0);
		Kit.Image(Kit.OnClick(Kit.At(ui.buttonFinish.transform, 60, -300), ui.OnClickFinish), "btn_finish").GetComponent<Button>().enabled = false;
		foreach (RectTransform bar in new[] { ui.firstIconBar, ui.secondIconBar, ui.toolsBar })
			bar.gameObject.SetActive(false);
		ui.keelColor_Icons.gameObject.AddComponent<ToggleGroup>();
		ui.sectorColor_Icons.gameObject.AddComponent<ToggleGroup>();
		for (int i = 1; i <= 3; i++)
		{
			// A copy for each pass, because otherwise the lambdas would all share i, which is 4
			// once the loop ends.
			int n = i;
			// The third keel and the third pendant open with the content.
			ToolIconButton.LockType lockType = i < 3 ? ToolIconButton.LockType.None : ToolIconButton.LockType.Content;
			// Icons 1 to 3 sit at y = 120, 0 and -120; there are only two sector icons.
			Icon(ui.keelIcons, n + "", "keel" + n + "_1_s", () => ui.keelStyle = n, 240 - 120 * n).lockType = lockType;
			if (i < 3)
				Icon(ui.sectorIcons, n + "", "sector" + n + "_1_s", () => ui.sectorStyle = n, 240 - 120 * n);
			// FanDiyManager.Instance is read at click time, not while the scene is built.
			Icon(ui.pendantIcons, n + "", "pendant_" + n, () => FanDiyManager.Instance.decoraViewController.ChangePendant(n + ""), 240 - 120 * n).lockType = lockType;
		}

		// The tools bar: board, nail and hammer; each tool's Tool is what is dragged to its slot.
		Transform icons = Kit.At(Kit.Make("Icons", Kit.At(ui.toolsBar, -90, 0)).transform, 0, 0);
		string[] tools = { "Board", "Nail", "Hammer" };
		for (int i = 0; i < 3; i++)
		{
			GameObject t = Kit.At(Kit.Make(tools[i], icons).transform, 0, 150 - 150 * i).gameObject;
			foreach (string c in new[] { "Bg", "Icon", "Tool", "Tip", "OK" })
			{
				bool shown = c == "Bg" || c == "Icon";
				Image image = Kit.Image(Kit.Make(c, t.transform).transform, tools[i].ToLowerInvariant() + "_" + c.ToLowerInvariant());
				// Only Bg and Icon start shown; those of Nail and Hammer are tinted gray, while
				// Board's stay white.
				image.color = i > 0 && shown ? Color.gray : Color.white;
				image.gameObject.SetActive(shown);
			}
			Transform tool = t.transform.Find("Tool");
			Kit.Make("Tip", tool).SetActive(false);
			UGUIDrag drag = t.AddComponent<UGUIDrag>();
			drag.dragTarget = tool;
			// The drag moves Tool, and only Board's drag is enabled at the start.
			drag.enabled = i == 0;
			CollisionTriggerTool ct = t.AddComponent<CollisionTriggerTool>();
			ct.drager = drag;
			ct.slotTag = tools[i] + "Slot";
			// For the nail: slotTag is "NailSlot", matching the tag of the slot made in BuildView,
			// and triggerMethod is "OnNailTrigger".
			ct.triggerMethod = "On" + tools[i] + "Trigger";
		}
		return ui;
	}

	// An icon of a bar: a ToolIconButton with its Icon and Lock images.
	static ToolIconButton Icon(Transform parent, string name, string sprite, UnityAction click, float y)
	{
		// RectTransform is asked for so the icon is UI even with no parent, as for the colour icon
		// prefab.
		ToolIconButton b = Kit.At(Kit.Make(name, parent, typeof(RectTransform)).transform, 0, y).gameObject.AddComponent<ToolIconButton>();
		Kit.Image(Kit.Make("Icon", b.transform).transform, sprite);
		Kit.Image(Kit.Make("Lock", b.transform).transform, "lock");
		if (click != null)
			b.onClickEvent.AddListener(click);
		return b;
	}

	static SpriteRenderer Sr(Transform t, string sprite)
	{
		SpriteRenderer r = t.GetComponent<SpriteRenderer>() ?? t.gameObject.AddComponent<SpriteRenderer>();
		r.sprite = Kit.Sprite(sprite);
		return r;
	}

	static Image Mask(RectTransform canvas, string name)
	{
		Image mask = Kit.Add<Image>(name, canvas);
		mask.rectTransform.sizeDelta = new Vector2(1024, 768);
		mask.gameObject.SetActive(false);
		return mask;
	}

	// The colour icon of the colour bars (a toggle), locked until the page opens it.
	[Prefab("FanDiyColorIcon")]
	static GameObject ColorIcon()
	{
		ToolIconButton b = Icon(null, "ColorIcon", "color", null, 0);
		b.gameObject.AddComponent<Toggle>();
		b.lockType = ToolIconButton.LockType.Content;
		return b.gameObject;
	}

	[Prefab("IconParticle")]
	static GameObject IconParticle()
	{
		return Kit.Make("IconParticle", null, typeof(RectTransform), typeof(ParticleSystem));
	}
}
