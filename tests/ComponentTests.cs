/*
 * Exercises four scene components by dragging tools with Engine.Drag, advancing time with
 * Engine.Run and Engine.Step, and asserting on what they leave behind: the foam zone's children,
 * pixels in painter textures, dialog text and bubble scale, and whether a BlockLayer exists. xUnit
 * builds a new instance for each test, so m_progress and m_completed start empty every time. They
 * fill only through the onProgress and onComplete callbacks that a test wires to a tool.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The foam and scribble tools, the dialog text and the block layer, played in the player's
// Components scene.
public class ComponentTests : PlayerTest
{
	/// <summary>
	/// Holds every value a tool reports, in order. Tests read the last one as the current state,
	/// and the scribble test checks all of them.
	/// </summary>
	List<float> m_progress = new List<float>();
	int m_completed;

	public ComponentTests() : base("Components")
	{
		Engine.Step();
	}

	/// <summary>
	/// Each drag is followed by 0.4 of run time. The foam test shows that completion is counted
	/// only once time passes after the drop, not at Engine.Drag itself.
	/// </summary>
	void Drag(string path, float x, float y)
	{
		Engine.Drag(Player.Find(path), new Vector3(x, y, 0));
		Engine.Run(0.4f);
	}

	[Fact]
	public void FoamFillsTheZoneUpToItsRateThenGoesBackAndCanBeWashedOff()
	{
		SpriteFoamTool foam = Get<SpriteFoamTool>("FoamTool");
		foam.onProgress = m_progress.Add;
		foam.onComplete = () => m_completed++;
		Transform zone = Get<Transform>("FoamZone");
		Assert.True(foam.IsCleanOver());
		// Dropped at (-1, -2), the zone gains four pieces and progress reaches 0.65, but nothing
		// completes. The tool is back at (-5, -2) once the run ends.
		Drag("FoamTool", -1, -2);
		Assert.Equal(4, zone.childCount);
		Assert.Equal(0.65f, m_progress.Last(), 3);
		Assert.Equal(0, m_completed);
		Assert.Equal(new Vector3(-5, -2, 0), foam.transform.position);

		// Completion waits for the tool to be back.
		Engine.Drag(Player.Find("FoamTool"), new Vector3(5, -2, 0));
		Assert.Equal(0, m_completed);
		Engine.Run(0.4f);
		// The second drop doubles the foam to eight, with one foam_add sound per piece, and lifts
		// progress to 0.95, which is enough for one completion.
		Assert.Equal(8, zone.childCount);
		Assert.Equal(8, Count("sound Effect/foam_add"));
		Assert.Equal(0.95f, m_progress.Last(), 3);
		Assert.Equal(1, m_completed);
		Assert.Equal(new Vector3(-5, -2, 0), foam.transform.position);
		Assert.All(zone.Cast<Transform>(), f => Assert.InRange(f.localPosition.x, -4.25f, 3.25f));

		// Wiping a radius of 1.5 around (-3, -2) reports 0.5 at once. The pieces leave over the
		// next 0.3, leaving five of eight.
		foam.RemoveFoam(new Vector3(-3, -2, 0), 1.5f);
		Assert.Equal(0.5f, m_progress.Last(), 3);
		Assert.False(foam.IsCleanOver());
		Engine.Run(0.3f);
		Assert.Equal(5, zone.childCount);
		// A radius of 10 around the origin reaches every piece, so progress reports exactly 1 and
		// the zone is clean again.
		foam.RemoveFoam(Vector3.zero, 10);
		Assert.Equal(1f, m_progress.Last());
		Assert.True(foam.IsCleanOver());
		Engine.Run(0.3f);
		Assert.Equal(0, zone.childCount);
		Assert.Equal(8, Count("sound Effect/foam_remove"));
		Clean("error");
	}

	[Fact]
	public void ScribblePaintsEveryPainterAndCompletesWhenAllAreDone()
	{
		SpriteScribbleTool pen = Get<SpriteScribbleTool>("ScribbleTool");
		pen.onProgress = m_progress.Add;
		pen.onComplete = () => m_completed++;
		Drag("ScribbleTool", 0.4f, 0);
		Assert.Equal(0, m_completed);
		// A drop at x 0.4 reports 0.85 without completing. Each painter is white at (150, 50) but
		// still clear at (250, 50) and (150, 95).
		Assert.Equal(0.85f, m_progress.Last(), 3);
		foreach (RenderTexturePainter p in pen.painters)
		{
			Texture2D canvas = p.GetComponent<SpriteRenderer>().sprite.texture;
			Assert.Equal(Color.white, canvas.GetPixel(150, 50));
			Assert.Equal(Color.clear, canvas.GetPixel(250, 50));
			Assert.Equal(Color.clear, canvas.GetPixel(150, 95));
		}

		int reports = m_progress.Count;
		// Dropping at x 3 completes once, yet no report ever reaches 1, so only onComplete signals
		// the end. A further drop does not complete again.
		Drag("ScribbleTool", 3, 0);
		Assert.Equal(1, m_completed);
		Assert.True(m_progress.Count > reports);
		Assert.All(m_progress, p => Assert.True(p < 1));
		Assert.Equal(Color.white, pen.painters[1].GetComponent<SpriteRenderer>().sprite.texture.GetPixel(250, 50));
		Assert.Equal(new Vector3(-3, 0, 0), pen.transform.position);
		Drag("ScribbleTool", 3, 0);
		Assert.Equal(1, m_completed);
		Clean("error");
	}

	[Fact]
	public void DialogTextFollowsTheVoiceClips()
	{
		Transform bubble = Get<Transform>("Bubble");
		Text text = Get<Text>("Bubble/Text");
		Assert.Equal(Vector3.zero, bubble.localScale);
		// The bubble grows from scale 0 to 1 within half a second as the hello clip plays, and it
		// is back at 0 two seconds later.
		Engine.Run(0.5f);
		Assert.Equal(1, Count("sound Voice/hello"));
		Assert.Equal("Hello!", text.text);
		Assert.Equal(1f, bubble.localScale.x, 3);
		Engine.Run(1);
		Assert.Equal(1, Count("sound Voice/play"));
		Assert.Equal("Let's play.", text.text);
		Engine.Run(1);
		Assert.Equal(0f, bubble.localScale.x, 3);
		Clean("error");
	}

	[Fact]
	public void BlockLayerGoesAtOnceOrAfterItsDelay()
	{
		BlockLayer.Show();
		Engine.Step();
		Assert.NotNull(Player.Find("BlockLayer(Clone)/Background"));
		BlockLayer.Remove();
		Engine.Step();
		Assert.Null(UnityEngine.Object.FindObjectOfType<BlockLayer>());
		BlockLayer.Show();
		Engine.Step();
		BlockLayer.Remove(0.5f);
		Engine.Run(0.45f);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<BlockLayer>());
		Engine.Run(0.1f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<BlockLayer>());

		// A layer shown before the delay ends stays, and goes with the next Remove; two delayed
		// Removes of one layer take it once.
		BlockLayer.Show();
		Engine.Step();
		BlockLayer old = UnityEngine.Object.FindObjectOfType<BlockLayer>();
		BlockLayer.Remove(0.5f);
		BlockLayer.Show();
		Engine.Run(0.6f);
		// Assert.False(old) relies on a destroyed Unity object converting to false.
		Assert.False(old);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<BlockLayer>());
		BlockLayer.Remove(0.5f);
		BlockLayer.Remove(0.5f);
		Engine.Run(0.6f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<BlockLayer>());
		Clean("error");
	}
}
