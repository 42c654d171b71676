/*
 * Plays the makeup and face-paint scenes: it paints with each brush, picks dress items and
 * finishes to the map, then checks what the saved Jasmine keeps and what later pages show. Open
 * sets the map level before loading so that the scene's lock lets it start. It returns the scene's
 * BodyPart, whose painters and sprite slots the tests read. Painted counts the pixels of a
 * painter's canvas with alpha above 0 and gives 0 for a painter not yet set up, so a partial
 * stroke can be told apart from an empty or full canvas. Brush runs one bar's pick-and-drag
 * routine for each kind of makeup.
 */
using System.Linq;
using Bone2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Makeup, face paint and the lipstick that follows the mouth, played in their scenes.
public class MakeupTests : PlayerTest
{
	// The scene, opened at that map level, with its intro played and its bars in.
	BodyPart Open(string scene, int level)
	{
		// The 8-second wait covers the intro and lets the bars slide in.
		PlayerPrefs.SetInt("UnlockMapLevel", level);
		SceneManager.LoadScene(scene);
		Do("wait 8");
		// The lookup comes only after the wait, because a scene loaded with LoadScene is not in
		// place until a later frame.
		return UnityEngine.Object.FindObjectOfType<BodyPart>();
	}

	static Texture2D Canvas(RenderTexturePainter p)
	{
		SpriteRenderer sr = p.GetComponent<SpriteRenderer>();
		// The canvas is the sprite's texture when the painter has a SpriteRenderer, and otherwise
		// the main texture of its renderer's shared material.
		return (Texture2D)(sr ? sr.sprite.texture : p.GetComponent<Renderer>().sharedMaterial.mainTexture);
	}

	static int Painted(RenderTexturePainter p)
	{
		return p.isInited ? Canvas(p).GetPixels().Count(c => c.a > 0) : 0;
	}

	// Picks colour 2 of the bar twice (slide in, then a jump) and drags the brush onto painter a.
	void Brush(string bar, MakeupTool tool, RenderTexturePainter a, string urlA, RenderTexturePainter b = null, string urlB = null)
	{
		RectTransform rt = (RectTransform)tool.transform;
		// The first tap opens the bar and picks colour 2. After 0.8 seconds the brush has slid in
		// to an x between -115 and -85.
		Do("tap " + bar + "Menu;tap " + bar + "_2;wait 0.8");
		Assert.InRange(rt.anchoredPosition.x, -115f, -85f);
		float y = rt.anchoredPosition.y;
		// Tapping the same colour again makes the brush jump: 0.1 seconds later its y is more than
		// 10 above where it rested.
		Do("tap " + bar + "_2;wait 0.1");
		Assert.True(rt.anchoredPosition.y > y + 10);
		Do("wait 0.3");
		// The drag must load painter a's colour-2 source and mark some pixels. Painter b, when
		// given, is filled by the same stroke, as with the two eyeshadow layers and the upper and
		// lower lipstick.
		Engine.Drag(tool.gameObject, a.transform.position);
		Assert.Equal(urlA, a.sourceTexture.name);
		Assert.True(Painted(a) > 0);
		if (b)
		{
			Assert.Equal(urlB, b.sourceTexture.name);
			Assert.True(Painted(b) > 0);
		}
		Do("tap BtnBack;wait 0.6");
	}

	[Fact]
	public void MakeupPaintsDressesAndKeepsTheLook()
	{
		BodyPart p = Open("Makeup", 3);
		MakeupUIController ui = MakeupManager.Instance.uiController;
		Brush("Brow", ui.browTool, p.brow, "module3/eyebrow/brow_2.png");
		Brush("Blusher", ui.blusherTool, p.blusher, "module3/blusher/blusher_2.png");
		Brush("Eyeline", ui.eyelineTool, p.eyeline, "module3/eyeline/eyeline_2.png");
		Brush("Eyeshadow", ui.eyeshadowTool, p.eyeshadow_c, "module3/eyeshadow/Eyeliners_c2.png", p.eyeShadow, "module3/eyeshadow/Eyeliners_o2.png");
		Brush("Eyelash", ui.eyelashTool, p.eyelash, "module3/eyelash/eyelash_2.png");
		Brush("Lipstick", ui.lipstickTool, p.lipstick_u, "module3/mouth/u/2u.png", p.lipstick_d, "module3/mouth/d/2d.png");

		SpriteRenderer[] dress = { p.earring, p.headwear, p.necklace, p.hair };
		string[] urls = { "earring/earring1", "headwear/headwear_1", "necklace/necklace1", "hair/hair_1" };
		// Each dress slot's object name is also its bar name. Item 1 shows its sprite, and only
		// the hair, the last slot, hides the other hairs. Switching off clears the sprite and
		// shows the other hairs again.
		for (int i = 0; i < 4; i++)
		{
			string bar = dress[i].name;
			Do("tap " + bar + "Menu;tap " + bar + "_Off;tap " + bar + "_1;wait 0.1");
			Assert.Equal("module3/" + urls[i] + ".png", dress[i].sprite.name);
			Assert.Equal(i < 3, p.otherHairs.All(h => h.gameObject.activeSelf));
			Do("tap " + bar + "_Off;wait 0.1");
			Assert.True(dress[i].sprite == null);
			Assert.True(p.otherHairs.All(h => h.gameObject.activeSelf));
			// Item 1 is picked again before Back, so the finished look keeps every dress item.
			Do("tap " + bar + "_1;tap BtnBack;wait 0.6");
		}
		Do("tap LipstickMenu;tap Mouth_1;wait 0.1");
		Armature armature = p.GetComponent<Armature>();
		Assert.Equal("module3/mouth/u/1u.png", armature.GetAttachmentByName("mouth_u").sharedMaterial.mainTexture.name);
		Assert.Equal("module3/mouth/d/1d.png", armature.GetAttachmentByName("mouth_d").sharedMaterial.mainTexture.name);

		// Taken before finishing, so the saved copy's lipstick can be compared by pixel count.
		int lipstick = Painted(p.lipstick_u);
		// Finish raises the map level from 3 to 4 and goes to the map. It keeps an inactive saved
		// Jasmine with the hair, paint and mouth chosen here.
		Do("tap BtnBack;wait 0.6;tap ButtonFinish;wait 1.5");
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockMapLevel", 1));
		Assert.Equal("MapPage", SceneManager.GetActiveScene().name);
		Assert.False(GameManager.Instance.savedJasmine.activeSelf);
		BodyPart s = GameManager.Instance.savedJasmine.GetComponent<BodyPart>();
		Assert.Equal("module3/hair/hair_1.png", s.hair.sprite.name);
		Assert.Equal(lipstick, Painted(s.lipstick_u));
		Assert.True(Painted(s.blusher) > 0);
		Assert.Equal("module3/mouth/u/1u.png", s.GetComponent<Armature>().GetAttachmentByName("mouth_u").sharedMaterial.mainTexture.name);

		// The next page shows that look, and so does the makeup page opened again.
		BodyPart next = Open("Facepaint", 4);
		Assert.Equal("module3/necklace/necklace1.png", next.necklace.sprite.name);
		Assert.True(Painted(next.eyelash) > 0);
		// The first other hair stays hidden because a hair item was chosen.
		Assert.False(next.otherHairs[0].gameObject.activeSelf);
		next = Open("Makeup", 4);
		Assert.Equal("module3/hair/hair_1.png", next.hair.sprite.name);
		// Reopened, the brow tool paints onto the body part's own brow painter.
		Assert.Same(next.brow, MakeupManager.Instance.uiController.browTool.painterCanvas);
		Clean("Couldn't open");
	}

	[Fact]
	public void FacepaintDesignsColoursStickersAndFinish()
	{
		BodyPart p = Open("Facepaint", 4);
		FacepaintUIController ui = FacepaintManager.Instance.uiController;
		// Design 1, colour 2, fills the whole 64 by 64 canvas with its _0 base texture.
		Do("tap Design1Menu;tap Design1_2;wait 1");
		Assert.Equal("module4/facepaint1/facepaint_1_2_0.png", p.facepaint1.sourceTexture.name);
		Assert.Equal(64 * 64, Painted(p.facepaint1));
		// Seven colour icons are built, with ids ending 1 to 7. The odd ones (1, 3, 5 and 7) show
		// a lock.
		Assert.Equal(7, ui.facepaint_1_c_Icons.childCount);
		for (int i = 1; i < 8; i++)
		{
			Transform icon = ui.facepaint_1_c_Icons.GetChild(i - 1);
			Assert.Equal("facepaint_1_2_" + i, icon.GetComponent<ToolIconButton>().id);
			Assert.Equal(i % 2 == 1, icon.Find("Lock").gameObject.activeSelf);
		}
		// Icon 3 is locked, so the tap opens the shop and the paint tool stays hidden. After the
		// shop is closed, unlocked icon 2 brings the tool in to an x between -90 and -86.
		Do("tap Facepaint_1_c_Icons/3;wait 0.8");
		Assert.False(ui.paint1Tool.gameObject.activeSelf);
		Do("tap IapPopUp(Clone)/Container/BtnClose;tap Facepaint_1_c_Icons/2;wait 0.8");
		Assert.InRange(((RectTransform)ui.paint1Tool.transform).anchoredPosition.x, -90f, -86f);
		// Switching the design off empties the canvas. The drag that follows then paints only part
		// of it with texture _2, giving between 1 and 4095 pixels.
		Do("tap Design1Menu;tap Design1_Off");
		Assert.Equal(0, Painted(p.facepaint1));
		Engine.Drag(ui.paint1Tool.gameObject, p.facepaint1.transform.position);
		Assert.Equal("module4/facepaint1/facepaint_1_2_2.png", p.facepaint1.sourceTexture.name);
		Assert.InRange(Painted(p.facepaint1), 1, 64 * 64 - 1);

		Do("tap Design2Menu;tap Design2_1;wait 1");
		Assert.Equal("module4/facepaint2/facepaint_2_1_0.png", p.facepaint2.sourceTexture.name);
		Assert.Equal("facepaint_2_1_4", ui.facepaint_2_c_Icons.GetChild(3).GetComponent<ToolIconButton>().id);
		// The fourth icon, whose id ends in 4, paints with texture _4.
		Do("tap Facepaint_2_c_Icons/4;wait 0.8");
		Engine.Drag(ui.paint2Tool.gameObject, p.facepaint2.transform.position);
		Assert.Equal("module4/facepaint2/facepaint_2_1_4.png", p.facepaint2.sourceTexture.name);

		Do("tap StickerMenu;tap Sticker_1;wait 0.1");
		Assert.Equal("module4/facepaint3/facepaint_3_1.png", p.facepaint3.sprite.name);
		Do("tap Sticker_Off");
		Assert.True(p.facepaint3.sprite == null);
		int painted = Painted(p.facepaint1);
		// Sticker 2 is chosen before finishing, which raises the level from 4 to 5. The saved
		// Jasmine keeps sticker 2 and the same painted pixel count.
		Do("tap Sticker_2;tap BtnBack;wait 0.6;tap ButtonFinish;wait 1.5");
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockMapLevel", 1));
		Assert.Equal("MapPage", SceneManager.GetActiveScene().name);
		BodyPart s = GameManager.Instance.savedJasmine.GetComponent<BodyPart>();
		Assert.Equal("module4/facepaint3/facepaint_3_2.png", s.facepaint3.sprite.name);
		Assert.Equal(painted, Painted(s.facepaint1));
		Clean("Couldn't open");
	}

	[Fact]
	public void BrowStrokePaintsOnlyWhereItGoes()
	{
		BodyPart p = Open("Makeup", 3);
		MakeupTool brush = MakeupManager.Instance.uiController.browTool;
		Do("tap BrowMenu;tap Brow_2;wait 0.8");
		Texture2D source = brush.sourceTex;
		// Filling the brush's source with black makes every pixel it lays down black, so its marks
		// can be counted exactly.
		source.SetPixels(Enumerable.Repeat(Color.black, source.width * source.height).ToArray());
		// A drag to (3, -3), away from the brow, must leave no black on the brow canvas.
		Engine.Drag(brush.gameObject, new Vector3(3, -3, 0));
		Do("wait 0.4");
		Assert.Equal(0, Canvas(p.brow).GetPixels().Count(c => c == Color.black));
		Engine.Drag(brush.gameObject, p.brow.transform.position);
		// Dragged onto the brow, the stroke blackens some pixels but never the whole canvas.
		Assert.InRange(Canvas(p.brow).GetPixels().Count(c => c == Color.black), 1, source.width * source.height - 1);
		Clean("Couldn't open");
	}

	[Fact]
	public void LipstickFollowsTheMouthMeshEveryFrame()
	{
		BodyPart p = Open("Makeup", 3);
		Do("tap LipstickMenu;tap Lipstick_1;wait 0.2");
		foreach (string half in new[] { "u", "d" })
		{
			SpriteMesh sm = p.GetComponent<Armature>().GetAttachmentByName("mouth_" + half).GetComponent<SpriteMesh>();
			Mesh mesh = (half == "u" ? p.lipstick_u : p.lipstick_d).GetComponent<MeshFilter>().sharedMesh;
			for (int i = 1; i < 4; i++)
			{
				// Each of three rounds scales the mouth vertices by 1.1 and raises them by 0.01.
				// After one frame the lipstick mesh must match in vertices, triangles and UVs, so
				// it is copied every frame and not only once.
				sm.mesh.vertices = sm.mesh.vertices.Select(v => v * 1.1f + Vector3.up * 0.01f).ToArray();
				Engine.Step();
				Assert.Equal(sm.mesh.vertices, mesh.vertices);
				Assert.Equal(sm.mesh.triangles, mesh.triangles);
				Assert.Equal(sm.uvs, mesh.uv);
			}
		}
		Clean("Couldn't open");
	}
}
