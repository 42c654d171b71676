using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Decorating the party room, the party time and the icon locks, played in the player.
public class PartyTests : PlayerTest
{
	// Taps b (if any), then steps frames until cond holds, at most 30 seconds.
	void Until(Func<bool> cond, string b = null)
	{
		if (b != null)
			Do("tap " + b);
		for (float t = 0; t < 30 && !cond(); t += Engine.frameTime)
			Engine.Step();
		Assert.True(cond());
	}

	static string Shown(SpriteRenderer sr)
	{
		return sr.sprite ? Path.GetFileNameWithoutExtension(sr.sprite.texture.name) : null;
	}

	// The room's x at the left edge of the view, and whether the room's x shows in the view.
	static float Left(MapLayer layer)
	{
		return layer.transform.InverseTransformPoint(new Vector3(layer.GetComponent<SpriteMapViewport>().viewPort.x, 0, 0)).x;
	}

	static bool InView(MapLayer layer, float x)
	{
		return x > Left(layer) && x < Left(layer) + layer.GetComponent<SpriteMapViewport>().viewPort.width;
	}

	// The room with its intro done: the map has scrolled in and the first bar is in.
	DecoraPartyManager Decorate()
	{
		SceneManager.LoadScene("DecoraParty");
		DecoraPartyManager m = DecoraPartyManager.Instance;
		Do("wait 1.5");
		Assert.Equal("jasmine_m1_oknow", Player.Find("DialogController/Jasmine/Body").GetComponent<Animator>().state);
		Assert.Equal(1, Count("sound DecoraParty/jasmine_m1_oknow"));
		Do("wait 7.5");
		Assert.Equal(7.68f, Left(m.ViewController.maplayer), 3);
		Assert.Equal(70f, m.uiController.firstIconBar.anchoredPosition.x, 3);
		Assert.Equal(1, Count("sound UI/menu_open"));
		return m;
	}

	[Fact]
	public void DecorateTheRoomThenFinishToTheMap()
	{
		DecoraPartyManager m = Decorate();
		DecoraPartyViewController v = m.ViewController;
		Do("tap FirstContent/decoration;wait 5.5");
		Assert.Equal(m.uiController.secondContent, m.uiController.decoraIcons.parent);
		Assert.Equal(4.72f, Left(v.maplayer), 2);
		Assert.True(InView(v.maplayer, v.decoration.transform.localPosition.x));
		Do("tap decoration_2;wait 0.1");
		Assert.Equal("decoration_2", Shown(v.decoration));
		Assert.True(v.decoration.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.Equal(1, new[] { "2 - Great", "6 - Great job", "7 - Great job 2" }.Sum(s => Count("sound Effect/" + s)));

		// Its picture gone, an item empties the slot.
		string file = Application.streamingAssetsPath + "/module1/decoration/decoration_1.png";
		File.Move(file, file + "~");
		try { Do("tap decoration_1;wait 0.1"); }
		finally { File.Move(file + "~", file); }
		Assert.Null(Shown(v.decoration));
		Do("tap decoration_2;tap BtnBack;wait 0.6;tap FirstContent/table;wait 5.5");
		Assert.Equal(12.72f, Left(v.maplayer), 2);
		Assert.True(InView(v.maplayer, v.table.transform.localPosition.x));
		// The first table, shown from the page's cache, gives way without being freed.
		Do("tap table_2;wait 0.1");
		Assert.Equal("table_2", Shown(v.table));
		Assert.True(BasePageManager.cacheSprite["module1/table/table_1.png"].texture);
		Do("tap Cancel;tap BtnBack;wait 0.6");
		Assert.Null(Shown(v.table));

		Do("tap ButtonFinish");
		GameManager g = GameManager.Instance;
		Assert.Equal(new[] { 2, -1, -1, -1, -1, -1, -1, 1, -1 }, new[] { g.decoraIdx, g.smallrugsIdx, g.stationIdx, g.tableIdx, g.boardIdx, g.cakesIdx, g.lightingIdx, g.sofaIdx, g.carpetIdx });
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockMapLevel"));
		Assert.Equal(2, BasePageManager.sharedData["UnlockedMap"]);
		// From zone 3, nearer than zone 2, the showcase goes to zone 4, then back to zone 1.
		Do("wait 4.9");
		Assert.Equal(20.72f, Left(v.maplayer), 2);
		Do("wait 0.4");
		Assert.True(Left(v.maplayer) < 5);
		Assert.Equal(0, Count("scene MapPage"));
		Do("wait 0.3");
		Assert.Equal(1, Count("scene MapPage"));
		Clean();
	}

	// From zone 2, nearer than zone 3, the showcase goes to zone 1, then on to zone 3.
	[Fact]
	public void FromZoneTwoTheShowcaseGoesToZoneOneThenThree()
	{
		DecoraPartyViewController v = Decorate().ViewController;
		Do("tap FirstContent/decoration;wait 5.5;tap BtnBack;wait 0.6;tap ButtonFinish;wait 4.9");
		Assert.Equal(v.zone1.localPosition.x, Left(v.maplayer), 2);
		Do("wait 0.4");
		Assert.True(Left(v.maplayer) > 5);
		Clean();
	}

	void Said(int n, params string[] lines)
	{
		foreach (string s in lines)
			Assert.Equal(n, Count("sound Party/" + s));
	}

	[Fact]
	public void LockedIconsOpenTheShopUntilTheirPurchaseIsRecorded()
	{
		DecoraPartyManager m = Decorate();
		DecoraPartyUIController ui = m.uiController;
		Do("tap FirstContent/carpet");
		Assert.NotNull(Player.Find("Canvas/IapPopUp(Clone)"));
		Assert.False(ui.secondIconBar.gameObject.activeSelf);
		Do("tap BtnClose;tap FirstContent/decoration;wait 0.6;tap decoration_3;wait 0.1");
		Assert.NotNull(Player.Find("Canvas/IapPopUp(Clone)"));
		Assert.Null(Shown(m.ViewController.decoration));
		Assert.DoesNotContain("sound Effect/", m_out.ToString());
		Do("tap BtnClose;wait 1");
		Assert.False(UnlockManager.instance.GetUnlockAllContent());

		PlayerPrefs.SetInt(UnlockManager.all_content, 1);
		Do("wait 0.1");
		ToolIconButton[] icons = ui.GetComponentsInChildren<ToolIconButton>(true);
		Assert.All(icons.Where(i => i.id.EndsWith("_3")), i => Assert.Equal(ToolIconButton.LockType.None, i.lockType));
		Assert.False(icons.Single(i => i.id == "decoration_3").transform.Find("Lock").gameObject.activeSelf);
		Assert.Equal(ToolIconButton.LockType.Level, icons.Single(i => i.id == "carpet").lockType);
		Do("tap decoration_3;wait 0.1");
		Assert.Equal("decoration_3", Shown(m.ViewController.decoration));

		PlayerPrefs.SetInt(UnlockManager.all_level, 1);
		Do("wait 0.1;tap BtnBack;wait 0.6;tap FirstContent/carpet;wait 0.1");
		Assert.Equal(ui.secondContent, ui.carpetIcons.parent);
		Assert.Null(GameObject.Find("Canvas/IapPopUp(Clone)"));
		Clean();

		// Colour icons built after the purchase come unlocked.
		PlayerPrefs.SetInt("UnlockMapLevel", 4);
		PlayerPrefs.Save();
		Start("Facepaint");
		Do("wait 8;tap Design1Menu;tap Design1_2;wait 1;tap Facepaint_1_c_Icons/3;wait 0.8");
		Assert.Null(GameObject.Find("Canvas/IapPopUp(Clone)"));
		Assert.True(FacepaintManager.Instance.uiController.paint1Tool.gameObject.activeSelf);
		Clean("Couldn't open");
	}

	[Fact]
	public void PartyTimeShowsTheChoicesAndPlaysTheSevenSteps()
	{
		// As the map, the decoration and the dressing room leave them.
		PlayerPrefs.SetInt("UnlockMapLevel", 6);
		GameManager g = GameManager.Instance;
		g.decoraIdx = 2;
		g.tableIdx = 3;
		g.carpetIdx = 1;
		GameObject saved = new GameObject("jasmine");
		Animator savedAnim = Kit.Add<Animator>("Body", saved.transform);
		saved.SetActive(false);
		GameObject.DontDestroyOnLoad(saved);
		g.savedJasmine = saved;

		SceneManager.LoadScene("PartyPage");
		PartyViewController v = PartyPageManager.Instance.ViewController;
		PartyUIController ui = PartyPageManager.Instance.uiController;
		Do("wait 0.1");
		Assert.Equal(new[] { "decoration_2", "table_3", "carpet_1", "sofa_1", null }, new[] { v.decoration, v.table, v.carpet, v.sofa, v.smallrugs }.Select(Shown));
		Assert.Equal(v.jasmine, saved.transform.parent);

		Func<bool> right = () => ui.btnRight.enabled;
		Until(() => Count("sound UI/button_camera") == 1);
		Assert.NotNull(Player.Find("Canvas/PhotoPopUp(Clone)"));
		Until(right);
		Said(1, "1 - Wow_Nicki", "2 - nicki_Meet", "Hi Denzel");
		Assert.Equal("Nah~ Meet Denzel~", ui.dialogController.bubbles[2].GetComponentInChildren<UnityEngine.UI.Text>(true).text);
		Assert.Equal(3.92f, v.denzel.localPosition.x, 3);
		Assert.True(InView(v.maplayer, v.denzel.localPosition.x));

		Until(right, "BtnRight");
		Said(1, "4 - Ok_here_Andre");
		Assert.False(v.nickStand);
		// Step 3 walks Andre over to zone 2: where his walk ends, a frame before it puts him at
		// 12.27, he is inside the view.
		Animator andre = v.andre.GetComponentInChildren<Animator>();
		float walked = 0;
		Until(() => { if (andre.state == "andre_walk") walked = v.andre.localPosition.x; return andre.state == "andre_breath"; }, "BtnRight");
		Assert.InRange(walked, 11.8f, 11.87f);
		Assert.True(InView(v.maplayer, walked));
		Until(right);
		Said(1, "3 - Dora_and_Amy");
		Assert.Equal(10f, v.jasmine.localPosition.x);
		// Step 4 walks Dora and Amy over and goes on to step 5 by itself.
		Until(right, "BtnRight");
		Said(1, "5 - Hey_guys");
		Assert.Equal(4.72f, Left(v.maplayer), 2);
		Until(right, "BtnRight");
		Said(1, "6 - Ha_try_some");
		Assert.Equal(19f, v.jasmine.localPosition.x, 3);
		Until(() => ui.buttonFinish.enabled && ui.btnLeft.enabled, "BtnRight");
		Said(1, "7 - Ladies_and_gentleman");
		Assert.Equal(25.3f, v.jasmine.localPosition.x, 3);
		Assert.Equal("jasmine_pose", savedAnim.state);
		Assert.Equal(6, Count("sound UI/button_camera"));

		// Back from 7 to 6, then from 6 to 5; forward again to the finish.
		Until(() => ui.btnLeft.enabled && right(), "BtnLeft");
		Assert.False(ui.buttonFinish.enabled);
		Said(2, "6 - Ha_try_some");
		Until(right, "BtnLeft");
		Said(2, "5 - Hey_guys");
		Assert.Equal(10f, v.jasmine.localPosition.x, 3);
		Until(right, "BtnRight");
		Until(() => ui.buttonFinish.enabled, "BtnRight");
		Said(2, "7 - Ladies_and_gentleman");
		Do("tap ButtonFinish");
		Assert.Equal(7, PlayerPrefs.GetInt("UnlockMapLevel"));
		Do("wait 0.6");
		Assert.Equal(1, Count("scene Comic2Page"));
		Clean();
	}
}
