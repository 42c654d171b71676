using UnityEngine;
using Xunit;

// The rules every page rests on: the scene lock, and Escape only once the loading screen is gone.
public class PageTests : PlayerTest
{
	[Fact]
	public void SceneLockOpensTheShopUntilTheLevelIsReachedOrBought()
	{
		// Map level 1: the fan DIY (level 2) is locked, so the shop opens and the game does not start.
		Start("FanDiy");
		Do("wait 7");
		Assert.NotNull(Player.Find("Canvas/IapPopUp(Clone)"));
		Assert.Equal(0, Count("sound InGame/FanDIY/1 - Measure_wood"));

		// The test's own record of the levels purchase opens it.
		PlayerPrefs.SetInt(UnlockManager.all_level, 1);
		PlayerPrefs.Save();
		Start("FanDiy");
		Do("wait 7");
		Assert.Equal(1, Count("sound InGame/FanDIY/1 - Measure_wood"));
		Assert.Null(GameObject.Find("Canvas/IapPopUp(Clone)"));
		Clean();
	}

	[Fact]
	public void MenuTappedUnderTheMapsLoadingScreenStillLetsTheNextPageStart()
	{
		Start("Comic1Page");
		Do("wait 4.2;tap BtnSkip;wait 0.7;tap Menu0;wait 20");
		Assert.Equal(1, Count("scene DecoraParty"));
		Assert.Null(Loading.current);
		Assert.Null(GameObject.Find("Loading(Clone)"));
		Clean();
	}

	[Fact]
	public void EscapeWaitsForTheLoadingScreen()
	{
		Start("MapPage");
		Do("wait 3;tap Menu0;wait 0.5;key escape;wait 1");
		Assert.NotNull(Loading.current);
		Assert.Null(GameObject.Find("Canvas/BackMapAlertPop(Clone)"));
		Clean();
	}
}
