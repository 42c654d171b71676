/*
 * Plays the fan DIY scene through its three stages: design (four lines measured, marked and sawn),
 * build (boards, a nail and a hammer put into slots) and decorate (keel, sector and pendant
 * chosen, then the fan saved). Design and Build replay their stage by dragging tools to positions
 * read from the scene's own marker children. Their check flag makes only that stage's own test
 * assert along the way. Later tests replay the earlier stages first, since xUnit makes a new
 * instance, and so a new scene load, per test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The fan DIY page: design, build and decorate, played from the scene's start.
public class FanDiyTests : PlayerTest
{
	public FanDiyTests()
	{
		// The fan DIY is the map's second place: opened once the party is decorated.
		PlayerPrefs.SetInt("UnlockMapLevel", 2);
		SceneManager.LoadScene("FanDiy");
		Do("wait 6");
	}

	/// <summary>
	/// The mark is the alpha of pixel (150, 4) of the line's texture. It reads 1 once drawn, 0
	/// after sawing, and 0 when there is no sprite.
	/// </summary>
	static float Mark(Transform line)
	{
		Sprite s = line.GetComponent<SpriteRenderer>().sprite;
		return s == null ? 0 : s.texture.GetPixel(150, 4).a;
	}

	// Tape to each line's end, pen back along it; then the saw along lines 0, 2, 3, 1.
	void Design(bool check = false)
	{
		Transform lines = Player.Find("DesignView/Lines").transform;
		for (int i = 0; i < 4; i++)
		{
			Transform line = lines.GetChild(i);
			Engine.Drag(Player.Find("Hook"), line.Find("End").position);
			Do("wait 0.8");
			Engine.Drag(Player.Find("Pen"), line.Find("LineStart").position);
			// The pen marks only the line just measured: it reads 1 while the next line still
			// reads 0.
			if (check)
			{
				Assert.Equal(1f, Mark(line));
				if (i < 3)
					Assert.Equal(0f, Mark(lines.GetChild(i + 1)));
			}
			Do("wait 1.3");
		}
		Do("wait 1");
		foreach (int i in new[] { 0, 2, 3, 1 })
		{
			Engine.Drag(Player.Find("Saw"), lines.GetChild(i).Find("LineEnd").position);
			if (check)
				Assert.Equal(0f, Mark(lines.GetChild(i)));
			Do("wait 1");
		}
	}

	// Seven boards (one dropped again on a taken slot), the nail, then two hammer taps.
	void Build(bool check = false)
	{
		Transform fan = Player.Find("BuildView/Fan").transform;
		// i starts at -1 so that Slot0 gets two boards, since Math.Max maps both -1 and 0 to it.
		// The check expects 1 enabled slot after each of those drops, then i + 1, up to 7 at i =
		// 6, so a drop on a taken slot adds nothing.
		for (int i = -1; i < 7; i++)
		{
			Engine.Drag(Player.Find("Icons/Board"), fan.Find("Slot" + Math.Max(i, 0)).position);
			Do("wait 0.7");
			if (check)
				Assert.Equal(Math.Max(i, 0) + 1, fan.GetComponentsInChildren<SpriteRenderer>().Count(r => r.transform.parent == fan && r.name.StartsWith("Slot") && r.enabled));
		}
		Engine.Drag(Player.Find("Icons/Nail"), fan.Find("NailSlot").position);
		Do("wait 0.7");
		Engine.Drag(Player.Find("Icons/Hammer"), fan.Find("HammerSlot").position);
		Do("wait 0.7;tap Canvas/Tool;wait 1;tap Canvas/Tool;wait 1.5");
	}

	[Fact]
	public void DesignMeasuresMarksAndSawsTheFourLines()
	{
		Assert.Equal(1, Count("sound InGame/FanDIY/0 - I_want_a_fan"));
		Design(true);
		Transform boards = Player.Find("DesignView/Boards").transform;
		Assert.Equal(new Vector3(1.37f, 0.94f, 0), boards.Find("board_4").localPosition);
		Assert.Equal(new Vector3(-1.5f, -0.75f, 0), boards.Find("board_2").localPosition);
		Assert.Equal(0f, boards.Find("board_1").GetComponent<SpriteRenderer>().color.a);
		Assert.Contains("stop Tools/saw", m_out.ToString());
		Do("wait 4");
		Assert.Null(UnityEngine.Object.FindObjectOfType<FanDesignViewController>());
		Assert.True(Player.Find("BuildView").activeSelf);
		Assert.True(Player.Find("Icons/Board/Tip").activeSelf);
		Clean("error|Couldn't");
	}

	[Fact]
	public void BuildPlacesSevenBoardsThenNailsAndHammers()
	{
		Design();
		Do("wait 4");
		Build(true);
		foreach (string tool in new[] { "Board", "Nail", "Hammer" })
		{
			Assert.True(Player.Find("Icons/" + tool + "/OK").activeSelf);
			Assert.Equal(Color.white, Get<Image>("Icons/" + tool + "/Bg").color);
		}
		Assert.Equal(0.64f, Player.Find("BuildView/Fan/HammerSlot").transform.localScale.x, 3);
		Button finish = Get<Button>("ButtonFinish");
		Assert.True(finish.enabled);
		Assert.Equal(-60f, ((RectTransform)finish.transform).anchoredPosition.x, 3);
		Clean("error|Couldn't");
	}

	[Fact]
	public void DecorateStylesColoursPendantAndSavesTheFan()
	{
		Design();
		Do("wait 4");
		Build();
		// Eight empty fans are added first. After saving, the list still holds eight and the new
		// design sits at index 0.
		GameManager.Instance.diyFans.AddRange(Enumerable.Range(0, 8).Select(i => new GameManager.DIYFan()));
		Do("tap ButtonFinish;wait 2");
		FanDecoraViewController view = UnityEngine.Object.FindObjectOfType<FanDecoraViewController>();
		Assert.Equal("module2/keel/keel0_0.png", view.keel.sprite.texture.name);
		// The keel starts at keel0_0, and choosing colour 3 also moves it to style 1 (keel1_3).
		// The keel0_0 sprite keeps its texture in cacheSprite.
		Do("tap FirstContent/KeelColor;wait 1;tap KeelColor_Icons/3;wait 0.5");
		Assert.Equal("3", view.keelColor);
		Assert.Equal("module2/keel/keel1_3.png", view.keel.sprite.texture.name);
		Assert.True(BasePageManager.cacheSprite["module2/keel/keel0_0.png"].texture);
		// Picking keel style 2 resets the colour to 1, and the colour button's icon becomes
		// keel2_1_s.
		Do("tap BtnBack;wait 0.6;tap FirstContent/Keel;wait 1;tap KeelIcons/2;wait 0.5");
		Assert.Equal("1", view.keelColor);
		Assert.Equal("module2/keel/keel2_1.png", view.keel.sprite.texture.name);
		Assert.Same(BasePageManager.cacheSprite["keel2_1_s"], Get<Image>("FirstContent/KeelColor/Icon").sprite);
		Do("tap BtnBack;wait 0.6;tap FirstContent/KeelColor;wait 1");
		ToolIconButton[] icons = Player.Find("KeelColor_Icons").GetComponentsInChildren<ToolIconButton>();
		// Style 2's colour icons are keel2_1_s to keel2_8_s, with every second one locked. Tapping
		// icon 4 therefore keeps colour 1 and opens the IapPopUp.
		Assert.Equal(Enumerable.Range(1, 8).Select(i => "keel2_" + i + "_s"), icons.Select(b => b.id));
		Assert.Equal(new[] { false, true, false, true, false, true, false, true }, icons.Select(b => b.transform.Find("Lock").gameObject.activeSelf));
		Do("tap KeelColor_Icons/4;wait 0.5");
		Assert.Equal("1", view.keelColor);
		Assert.NotNull(Player.Find("Canvas/IapPopUp(Clone)"));
		Do("tap IapPopUp(Clone)/Container/BtnClose;tap BtnBack;wait 0.6;tap FirstContent/Sector;wait 1;tap SectorIcons/2;wait 0.5");
		Assert.Equal("module2/sector/sector2_1.png", view.sector.sprite.texture.name);
		Do("tap BtnBack;wait 0.6;tap FirstContent/Pendant;wait 1;tap PendantIcons/1;wait 0.5");
		Assert.Equal("module2/pendant/pendant_1.png", view.pendant.sprite.texture.name);
		// Bought content opens the third keel and the third pendant.
		PlayerPrefs.SetInt(UnlockManager.all_content, 1);
		Do("wait 0.1");
		FanDiyUIController ui = FanDiyManager.Instance.uiController;
		Assert.Equal(ToolIconButton.LockType.None, ui.keelIcons.Find("3").GetComponent<ToolIconButton>().lockType);
		Assert.Equal(ToolIconButton.LockType.None, ui.pendantIcons.Find("3").GetComponent<ToolIconButton>().lockType);
		Do("tap BtnBack;wait 0.6;tap ButtonFinish;wait 2");
		Assert.Equal(8, GameManager.Instance.diyFans.Count);
		GameManager.DIYFan fan = GameManager.Instance.diyFans[0];
		// Saved in the order keel style, keel colour, sector style, sector colour, pendant,
		// matching keel2_1, sector2_1 and pendant_1 chosen above.
		Assert.Equal(new[] { "2", "1", "2", "1", "1" }, new[] { fan.keelStyle, fan.keelColor, fan.sectorStyle, fan.sectorColor, fan.pendant });
		// The map level goes from the 2 set in the constructor to 3.
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockMapLevel", 0));
		Assert.Equal("MapPage", SceneManager.GetActiveScene().name);
		Clean("error|Couldn't");
	}
}
