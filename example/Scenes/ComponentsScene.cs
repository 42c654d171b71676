// Components: the game's reusable pieces that no game scene holds, set up as a scene
// would: a foam sponge over a zone of ten points, a scribble pen over two painters (both telling
// their progress and completion in the log), a dialog bubble voiced by AnimationAudios, and two
// buttons that show the BlockLayer prefab and remove it a second later (no page calls its statics).
// `dotnet run --project example -- --components` starts here.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class ComponentsScene
{
	[Scene("Components")]
	static void Build()
	{
		Kit.Camera();

		// Foam: points x = -4..5 along y = -2; the sponge waits at (-5, -2).
		Transform zone = Kit.At(new GameObject("FoamZone").transform, 0, -2);
		SpriteFoamTool foam = Tool<SpriteFoamTool>("FoamTool", -5, -2);
		foam.checkData = Zone(zone, -4, 5);
		foam.foamAddContainer = zone;
		foam.foamPrefab = Resources.Load<Transform>("Components/Foam");
		foam.addFoamCompleteRate = 0.75f;
		foam.addFoamSoundPath = "Effect/foam_add";
		foam.removeFoamSoundPath = "Effect/foam_remove";
		foam.onProgress = p => Debug.Log("foam progress " + p.ToString("0.00", CultureInfo.InvariantCulture));
		foam.onComplete = () => Debug.Log("foam complete");

		// Scribble: two 3x1 painters at the origin; the first checks x = -1..0, the second -1..2.
		SpriteScribbleTool pen = Tool<SpriteScribbleTool>("ScribbleTool", -3, 0);
		pen.painters = new RenderTexturePainter[] { Painter("PainterA", 0), Painter("PainterB", 2) };
		pen.dragingToolSoundPath = "Effect/scribble";
		pen.onProgress = p => Debug.Log("scribble progress " + p.ToString("0.00", CultureInfo.InvariantCulture));
		pen.onComplete = () => Debug.Log("scribble complete");

		// The dialog text: a bubble with its text, two voice clips of a second each.
		RectTransform canvas = Kit.Canvas();
		AnimationAudios voice = Kit.Add<AnimationAudios>("Dialog", canvas);
		voice.audios = new AudioClip[] { Resources.Load<AudioClip>("Voice/hello"), Resources.Load<AudioClip>("Voice/play") };
		UGUIDialogText dialog = voice.gameObject.AddComponent<UGUIDialogText>();
		dialog.words = new string[] { "Hello!", "Let's play." };
		dialog.textDialog = Kit.Image(Kit.Make("Bubble", voice.transform).transform, "bubble").transform;
		Kit.Add<Text>("Text", dialog.textDialog);

		// The block layer: shown by one button, removed a second later by the other.
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make("BtnShowBlock", canvas).transform, -300, -300), () => BlockLayer.Show()), "btn_show_block");
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make("BtnRemoveBlock", canvas).transform, 300, -300), () => BlockLayer.Remove(1)), "btn_remove_block");
	}

	[Prefab("Components/Foam")]
	static GameObject Foam()
	{
		return Kit.Make("Foam", null, typeof(SpriteRenderer));
	}

	// A dragged sprite tool: SpriteDrag, its collider and sprite, and the tool T.
	static T Tool<T>(string name, float x, float y) where T : Component
	{
		GameObject go = Kit.Make(name, null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SpriteDrag), typeof(T));
		go.GetComponent<SpriteRenderer>().sprite = Kit.Sprite(name.ToLowerInvariant());
		Kit.At(go.transform, x, y);
		return go.GetComponent<T>();
	}

	// Check points every unit from x0 to x1 along the object's x axis.
	static ScribbleCheckData Zone(Transform t, int x0, int x1)
	{
		ScribbleCheckData data = t.gameObject.AddComponent<ScribbleCheckData>();
		for (int x = x0; x <= x1; x++)
			data.checkPoints.Add(new Vector2(x, 0));
		return data;
	}

	// A painter revealing a white 300x100 source, with its checker over x = -1..x1.
	static RenderTexturePainter Painter(string name, int x1)
	{
		GameObject go = Kit.Make(name, null, typeof(SpriteRenderer), typeof(PaintCompleteChecker));
		Zone(go.transform, -1, x1);
		RenderTexturePainter p = go.AddComponent<RenderTexturePainter>();
		p.sourceTexture = new Texture2D(300, 100);
		for (int x = 0; x < 300; x++)
			for (int y = 0; y < 100; y++)
				p.sourceTexture.SetPixel(x, y, Color.white);
		return p;
	}
}
