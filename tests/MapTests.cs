/*
 * Plays the two comics, the map page and the Escape popup that leads back to the map. It asserts
 * on sprites, transforms, animator states and counts of recorded sound, scene and url entries.
 * Tests set the map level or shared data before Start so that the map page reads them when it
 * opens. The recorded counts start again after Clean, which lets a loop assert "once" on every
 * pass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The two comics, the map and Escape back to the map, played through the player.
public class MapTests : PlayerTest
{
	/// <summary>
	/// Listed in map menu order: Menu i loads entry i, and map level n opens menus 0 to n - 1.
	/// </summary>
	static readonly string[] s_Scenes = { "DecoraParty", "FanDiy", "Makeup", "Facepaint", "Dressup", "PartyPage" };

	[Fact]
	public void Comic1PlaysItsPanelsAndLineThenTheMapAndSkipsOnce()
	{
		Start("Comic1Page");
		Do("wait 0.2");
		Assert.Equal("comic1/3.png", Get<SpriteRenderer>("Comic3").sprite.name);
		// At 12.5 seconds the four panel voices have each played once, panel 4 is in its place and
		// panel 3 is at full scale. Voice 5 has not played yet; it does by 15.2 seconds.
		Do("wait 12.3");
		for (int i = 1; i <= 4; i++)
			Assert.Equal(1, Count("sound Comic1/" + i));
		Assert.Equal(new Vector3(2.5f, -1.9f), Get<Transform>("Comic4").localPosition);
		Assert.Equal(1f, Get<Transform>("Comic3").localScale.x, 3);
		Assert.Equal(0, Count("sound Comic1/5"));
		Do("wait 2.7");
		Assert.Equal(1, Count("sound Comic1/5"));
		Assert.Equal(-1.55f, Get<Transform>("Jasmine").localPosition.x, 3);
		Assert.Equal("jasmine_comic", Get<Animator>("Jasmine/Armature").state);
		Assert.NotNull(Player.Find("DialogTex"));
		// 22.4 and then 23.0 seconds bracket the move to the map.
		Do("wait 7.2");
		Assert.Equal(0, Count("scene MapPage"));
		Do("wait 0.6");
		Assert.Equal(1, Count("scene MapPage"));
		Clean();

		Start("Comic1Page");
		// Two skips at 4.2 seconds load the map once, with one button sound. The 20-second wait
		// checks that no later voice or load follows.
		Do("wait 4.2;tap BtnSkip;tap BtnSkip;wait 0.6");
		Assert.Equal(1, Count("scene MapPage"));
		Assert.Equal(1, Count("sound UI/button_common"));
		Do("wait 20");
		Assert.Equal(1, Count("scene MapPage"));
		Assert.Equal(0, Count("sound Comic1/3"));
		Clean();
	}

	[Fact]
	public void MapShowsLevelsBadgesUnlockEffectJasmineIdlesAndTaps()
	{
		// At level n, menus below n are white and tappable, and the rest are grey (0.5) with their
		// colliders off. Only menus below n - 1 carry the OK badge.
		for (int n = 1; n <= 7; n++)
		{
			UnlockManager.instance.SetMapLevel(n);
			Start("MapPage");
			Do("wait 1");
			MapViewController v = UnityEngine.Object.FindObjectOfType<MapViewController>();
			for (int i = 0; i < 6; i++)
			{
				Assert.Equal(i < n ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1), v.menuMats[i].color);
				Assert.Equal(i < n, v.menus[i].GetComponent<Collider2D>().enabled);
				Assert.Equal(i < n - 1, v.menus[i].Find("OK").gameObject.activeSelf);
			}
			if (n < 6)
			{
				// Menu n is the first locked menu. A tap on it loads nothing and leaves its scale
				// at 1. This only runs while n < 6, since there are six menus.
				Do("tap Menu" + n + ";wait 3");
				Assert.Equal(0, Count("scene " + s_Scenes[n]));
				Assert.Equal(1f, v.menus[n].localScale.x);
			}
			Clean();
		}

		// An activity finished: the new menu lights up once, the ones before get their badge.
		UnlockManager.instance.SetMapLevel(3);
		// With UnlockedMap at 3, menu index 2 counts as just unlocked. Half a second after its
		// particle and sound start, it is white and tappable, and the badge on menu 1 is at scale
		// 0.9.
		BasePageManager.sharedData["UnlockedMap"] = 3;
		Start("MapPage");
		Do("wait 0.4");
		MapViewController map = UnityEngine.Object.FindObjectOfType<MapViewController>();
		Assert.True(map.menus[2].Find("UnlockParticle").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(1, Count("sound UI/congratulations"));
		Do("wait 0.5");
		Assert.Equal(Color.white, map.menuMats[2].color);
		Assert.True(map.menus[2].GetComponent<Collider2D>().enabled);
		Assert.Equal(0.9f, map.menus[1].Find("OK").localScale.x, 3);
		Assert.False(map.menus[2].Find("OK").gameObject.activeSelf);
		// A second open plays no congratulations.
		Start("MapPage");
		Do("wait 1");
		Assert.Equal(0, Count("sound UI/congratulations"));

		// A saved Jasmine stands in for the default one, breathes and idles.
		GameObject saved = new GameObject("jasmine");
		// The saved Jasmine gets a Body child with an Animator, and it is made inactive and kept
		// across loads.
		new GameObject("Body").AddComponent<Animator>().transform.SetParent(saved.transform);
		saved.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(saved);
		GameManager.Instance.savedJasmine = saved;
		SceneManager.LoadScene("MapPage");
		Do("wait 0.5");
		Transform jasmine = Player.Find("MapView/Jasmine").transform;
		// The map puts a single clone of the saved Jasmine under MapView/Jasmine.
		Assert.Equal("jasmine(Clone)", jasmine.GetChild(0).name);
		Assert.Equal(1, jasmine.childCount);
		Animator anim = jasmine.GetComponentInChildren<Animator>();
		Assert.Equal("jasmine_breath", anim.state);
		Do("wait 60");
		Assert.Contains(anim.trigger, new[] { "standby_1", "standby_2", "standby_3" });

		// Every open menu plays its transition and loads its activity.
		UnlockManager.instance.SetMapLevel(7);
		// At level 7 all six menus are open. 2.3 seconds after the tap, menu i is at the origin
		// and the next menu (5 wraps to 0) has shrunk to 0. 0.6 seconds later its scene loads
		// once, with one blink sound.
		for (int i = 0; i < 6; i++)
		{
			Start("MapPage");
			Do("wait 1;tap Menu" + i + ";wait 2.3");
			MapViewController v = UnityEngine.Object.FindObjectOfType<MapViewController>();
			Assert.True(((Vector2)v.menus[i].position).magnitude < 0.01f);
			Assert.Equal(0f, v.menus[(i + 1) % 6].localScale.x);
			Assert.True(v.menuParticle.isPlaying);
			Assert.Equal(0, Count("scene " + s_Scenes[i]));
			Do("wait 0.6");
			Assert.Equal(1, Count("scene " + s_Scenes[i]));
			Assert.Equal(1, Count("sound UI/blink"));
			Clean(upTo: "scene " + s_Scenes[i]);
		}
	}

	[Fact]
	public void Comic2ThenTheMapOffersRatingOnceAndNeverAfterRated()
	{
		Start("Comic2Page");
		// By 10.2 seconds the four voices have played and panel 5 is in place. By 13.2 seconds the
		// map has loaded and offers the rate popup.
		Do("wait 10.2");
		for (int i = 1; i <= 4; i++)
			Assert.Equal(1, Count("sound Comic2/" + i));
		Assert.Equal("comic2/5.png", Get<SpriteRenderer>("Comic5").sprite.name);
		Assert.Equal(new Vector3(-3.6f, -2.6f, -0.1f), Get<Transform>("Comic5").localPosition);
		Assert.Equal(0, Count("scene MapPage"));
		Do("wait 3");
		Assert.Equal(1, Count("scene MapPage"));
		Assert.NotNull(Player.Find("Canvas/RateUsPopUp(Clone)"));
		Do("wait 0.5;tap BtnLater;wait 0.5");
		Assert.Null(GameObject.Find("Canvas/RateUsPopUp(Clone)"));
		// Reloading the map after Later shows no popup, so it is offered only once.
		SceneManager.LoadScene("MapPage");
		Do("wait 1");
		Assert.Null(GameObject.Find("Canvas/RateUsPopUp(Clone)"));
		Clean();

		// Rating from the popup opens the download link once and records it. After that, the comic
		// leads to the map with no popup.
		SceneManager.LoadScene("Comic2Page");
		Do("wait 13;tap BtnRate;wait 0.5");
		Assert.Equal(1, Count("url " + UnlockManager.downloadLink));
		Assert.True(UnlockManager.instance.GetRateused());
		Start("Comic2Page");
		Do("wait 13");
		Assert.Equal(1, Count("scene MapPage"));
		Assert.Null(GameObject.Find("Canvas/RateUsPopUp(Clone)"));
		Clean();
	}

	[Fact]
	public void EscapeOffersTheMapOnceNoStaysYesGoes()
	{
		Start("Comic1Page");
		// Two escapes give a single back-to-map popup. No closes it, and the comic stays put for
		// at least the next second.
		Do("wait 1;key escape;key escape;wait 0.6");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<BackMapAlertPopController>());
		Assert.Equal(1f, Get<Transform>("BackMapAlertPop(Clone)/Container").localScale.x, 3);
		Do("tap BtnNo;wait 0.5");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<BackMapAlertPopController>());
		Do("wait 1");
		Assert.Equal(0, Count("scene MapPage"));
		Do("key escape;wait 0.6;tap BtnYes;wait 1");
		Assert.Equal(1, Count("scene MapPage"));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<BackMapAlertPopController>());
		// The comic's pending voices stay behind.
		Do("wait 12");
		Assert.Equal(0, Count("sound Comic1/4"));
		Clean();
	}
}
