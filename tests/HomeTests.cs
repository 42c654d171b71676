/*
 * Drives the launch scene and the home page through typed commands, then checks the store ids,
 * audio volume, intro animation, buttons and popups against scene state and counts of recorded
 * entries. Each test starts at app launch, because the launch scene is passed to the base
 * constructor. Home waits past the intro so that later taps land on the finished page. Timed
 * events are bracketed: a wait just short of the event, an assertion that nothing happened yet,
 * then a short wait and an assertion that it happened exactly once. Prefs written in a test, such
 * as the audio flag, carry into a later Start within that same test.
 */
using System.Linq;
using Bone2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The launch scene and the home page, played through the player's typed commands.
public class HomeTests : PlayerTest
{
	/// <summary>
	/// Every test here begins at app start rather than on the home page.
	/// </summary>
	public HomeTests() : base(Player.LaunchScene) { }

	// From the start to the home page with its intro done.
	void Home()
	{
		// Thirteen seconds covers the load at about 4.6 seconds plus the intro checked below,
		// which is done by 12.5 seconds (4.8 + 1.2 + 6.5).
		Do("wait 13");
		Assert.Equal("HomePage", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LaunchUsesIosIdsAndLoadsHomeAfterAbout4_6Seconds()
	{
		// After 0.3 seconds the launch has already set the store ids and the volume, well before
		// the home page loads.
		Do("wait 0.3");
		Assert.Equal("ios.full", UnlockManager.full_version);
		Assert.Equal("ios.content", UnlockManager.all_content);
		Assert.Equal("ios.level", UnlockManager.all_level);
		Assert.Equal("ios.noads", UnlockManager.no_ads);
		Assert.Equal("https://store.example/ios", UnlockManager.downloadLink);
		Assert.Equal(1f, AudioListener.volume);
		// At 4.5 seconds (0.3 + 4.2) there is no load yet, and at 4.8 there is exactly one, which
		// brackets the load at about 4.6 seconds.
		Do("wait 4.2");
		Assert.Equal(0, Count("scene HomePage"));
		Do("wait 0.3");
		Assert.Equal(1, Count("scene HomePage"));

		// Storing 0 under "audio" and relaunching checks that the launch reads the saved flag and
		// mutes the listener.
		PlayerPrefs.SetInt("audio", 0);
		PlayerPrefs.Save();
		Start(Player.LaunchScene);
		Do("wait 0.3");
		Assert.Equal(0f, AudioListener.volume);
	}

	[Theory]
	[InlineData(32, "gp")]
	[InlineData(7, "amazon")]
	public void LaunchOnAndroidPicksTheStoreByPlatformCode(int code, string store)
	{
		// Setting the platform and the platformCode static changes the store ids: code 32 gives
		// the "gp" ids and code 7 gives the "amazon" ids, each with its own download link.
		Application.platform = RuntimePlatform.Android;
		AndroidJavaObject.hostStatics["platformCode"] = code;
		Do("wait 0.3");
		Assert.Equal(store + ".full", UnlockManager.full_version);
		Assert.Equal(store + ".content", UnlockManager.all_content);
		Assert.Equal(store + ".level", UnlockManager.all_level);
		Assert.Equal(store + ".noads", UnlockManager.no_ads);
		Assert.Equal("https://store.example/" + store, UnlockManager.downloadLink);
	}

	[Fact]
	public void HomeIntroBringsEveryoneInThenIdles()
	{
		// At 4.8 seconds the home page has just loaded: Jasmine is fully transparent, Denzel and
		// Andre wait off to the sides at -6 and 6, the logo is high at 670 and Play is hidden.
		Do("wait 4.8");
		HomePageManager m = UnityEngine.Object.FindObjectOfType<HomePageManager>();
		Material jasmine = m.jasmine.GetComponentInChildren<Armature>().materials[0];
		Assert.Equal(0f, jasmine.color.a);
		Assert.Equal(-6f, m.denzel.localPosition.x);
		Assert.Equal(6f, m.andre.localPosition.x);
		Assert.Equal(670f, m.uiController.logo.anchoredPosition.y);
		Assert.False(m.uiController.btnPlay.gameObject.activeSelf);
		Do("wait 1.2");
		Assert.Equal(1f, jasmine.color.a, 3);
		// By 12.5 seconds Denzel and Andre have walked in to -3 and 3, and the logo has come down
		// to about 185.
		Do("wait 6.5");
		Assert.Equal(-3f, m.denzel.localPosition.x, 3);
		Assert.Equal(3f, m.andre.localPosition.x, 3);
		float y = m.uiController.logo.anchoredPosition.y;
		Assert.InRange(y, 180f, 190f);
		// The logo's y changing over the next half second shows that it keeps moving after it
		// arrives.
		Do("wait 0.5");
		Assert.NotEqual(y, m.uiController.logo.anchoredPosition.y);
		Assert.Equal(new Vector2(-440, 300), m.uiController.btnShop.anchoredPosition);
		Assert.Equal(new Vector2(-440, 180), m.uiController.btnRateus.anchoredPosition);
		Assert.Equal(new Vector2(320, 300), m.uiController.btnPrivacy.anchoredPosition);
		Assert.Equal(new Vector2(440, 300), m.uiController.btnSound.anchoredPosition);
		Assert.True(m.uiController.btnPlay.gameObject.activeSelf);
		Assert.Equal(1f, m.uiController.btnPlay.localScale.x, 3);
		Assert.Equal(1, Count("sound UI/show"));
		Animator[] anims = { m.jasmine.GetComponentInChildren<Animator>(), m.denzel.GetComponentInChildren<Animator>(), m.andre.GetComponentInChildren<Animator>() };
		Assert.Equal(new[] { "jasimine_home", "denzel_home", "andre_home" }, anims.Select(a => a.state));
		// Clearing each state and waiting 25 seconds checks that the idle loop sets the home
		// animations again, not only once at the end of the intro.
		foreach (Animator a in anims)
			a.state = null;
		Do("wait 25");
		Assert.Equal(new[] { "jasimine_home", "denzel_home", "andre_home" }, anims.Select(a => a.state));
	}

	[Fact]
	public void SoundToggleMutesAndIsKeptAcrossARestart()
	{
		Home();
		// The default of 1 passed to GetInt makes this assertion fail if the tap wrote nothing.
		Do("tap BtnSound");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("audio", 1));
		// After the restart the toggle reads on while the sound is muted, so on means muted. The
		// read below uses a default of 0 for the same reason as above.
		Start(Player.LaunchScene);
		Home();
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Get<Toggle>("BtnSound").isOn);
		Do("tap BtnSound");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("audio", 0));
		Assert.False(Get<Toggle>("BtnSound").isOn);
	}

	[Fact]
	public void ShopPrivacyAndRateUs()
	{
		Home();
		Do("tap BtnShop");
		Assert.NotNull(Player.Find("Canvas/IapPopUp(Clone)"));
		Do("tap IapPopUp(Clone)/Container/BtnClose");
		Do("tap BtnPrivacy");
		Assert.Equal(1, Count("url http://www.studio.example/privacy/"));
		// Rate opens the store link once and records the rating. Each 0.4-second wait lets the
		// popup come in or go out.
		Do("tap BtnRateus;wait 0.4;tap BtnRate;wait 0.4");
		Assert.Equal(1, Count("url https://store.example/ios"));
		Assert.True(UnlockManager.instance.GetRateused());
		Assert.Null(GameObject.Find("Canvas/RateUsPopUp(Clone)"));
		// After rating, Rate us still opens its popup, and Later closes it without opening the
		// link again, so the count stays at 1.
		Do("tap BtnRateus;wait 0.4");
		Assert.NotNull(GameObject.Find("Canvas/RateUsPopUp(Clone)"));
		Do("tap BtnLater;wait 0.4");
		Assert.Null(GameObject.Find("Canvas/RateUsPopUp(Clone)"));
		Assert.Equal(1, Count("url https://store.example/ios"));
	}

	[Fact]
	public void PlaySquashesAndLoadsTheComicOnce()
	{
		Home();
		Do("tap BtnPlay;wait 0.1");
		// 0.1 seconds after the tap the button is scaled past 1.03, so the squash is under way.
		Assert.True(Get<Transform>("ButtonPlay").localScale.x > 1.03f);
		// The two extra taps come during the squash. One load and one tap sound prove they were
		// ignored, and the 3-second wait checks that no second load follows.
		Do("tap BtnPlay;tap BtnPlay;wait 1.35");
		Assert.Equal(0, Count("scene Comic1Page"));
		Do("wait 0.3");
		Assert.Equal(1, Count("scene Comic1Page"));
		Assert.Equal(1, Count("sound UI/tap_pointout"));
		Do("wait 3");
		Assert.Equal(1, Count("scene Comic1Page"));
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		Home();
		// Two escapes produce a single confirm popup, and 0.6 seconds is enough for its container
		// to reach scale 1.
		Do("key escape;key escape;wait 0.6");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<ConfirmPopUpController>());
		Assert.Equal(1f, Get<Transform>("ConfirmPopUp(Clone)/Container").localScale.x, 3);
		Do("tap BtnNo;wait 0.5");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ConfirmPopUpController>());
		Assert.Equal(0, Count("quit"));
		Do("key escape;wait 0.6;tap BtnYes;wait 0.5");
		Assert.Equal(1, Count("quit"));
	}

	[Fact]
	public void LogoTapSquashesAndIgnoresTapsMeanwhile()
	{
		Home();
		ParticleSystem particle = Get<ParticleSystem>("Logo/Particle");
		// The particle is stopped first, so isPlaying afterwards proves that the tap started it.
		particle.Stop();
		// The count is taken as a baseline because the intro has already played one show sound.
		int shows = Count("sound UI/show");
		Do("tap Logo;wait 0.1");
		Transform logo = Get<Transform>("Logo");
		Assert.True(logo.localScale.x > 1.01f && logo.localScale.y < 0.99f);
		Assert.True(particle.isPlaying);
		// The first tap added one show sound. This tap comes during the squash and adds none, so
		// the count stays at shows + 1.
		Do("tap Logo");
		Assert.Equal(shows + 1, Count("sound UI/show"));
		Do("wait 0.4");
		Assert.Equal(Vector3.one, logo.localScale);
		// Once the scale is back to one, 0.5 seconds after the first tap, a tap counts again.
		Do("tap Logo");
		Assert.Equal(shows + 2, Count("sound UI/show"));
	}
}
