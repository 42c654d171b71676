/*
 * Plays one dress-up visit end to end, then a second one, checking the intro dialog, each item
 * bar, the fan bar built from GameManager.Instance.diyFans, and what finishing saves. Fans are
 * added before the scene loads. The constructor sets the map level to 5 so that finishing can
 * raise it to 6.
 */
using Stars;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Dress-up, played in the player's Dressup scene with the map open up to it.
public class DressupTests : PlayerTest
{
	public DressupTests()
	{
		UnlockManager.instance.SetMapLevel(5);
	}

	static GameManager.DIYFan Fan(string sector, string keel, string pendant)
	{
		// Takes style and colour from characters 0 and 2, skipping the separator. Fan("1_3",
		// "2_5", "2") gives sector style "1" and colour "3", and keel style "2" and colour "5".
		// Each string needs at least three characters.
		return new GameManager.DIYFan { sectorStyle = sector[0] + "", sectorColor = sector[2] + "", keelStyle = keel[0] + "", keelColor = keel[2] + "", pendant = pendant };
	}

	static string Shown(SpriteRenderer r)
	{
		// The sprite is tested through Unity's object-to-bool conversion, so a missing or
		// destroyed sprite gives null.
		return r.sprite ? r.sprite.name : null;
	}

	[Fact]
	public void IntroItemsOfEachBarFansAndFinish()
	{
		GameManager.Instance.diyFans.Add(Fan("1_3", "2_5", "2"));
		GameManager.Instance.diyFans.Add(Fan("2_1", "1_1", null));
		SceneManager.LoadScene("Dressup");
		DressupViewController view = UnityEngine.Object.FindObjectOfType<DressupViewController>();
		Do("wait 2");
		Transform jasmine = Player.Find("DressupDialog/Jasmine").transform;
		Assert.Equal(-1f, jasmine.localPosition.x, 3);
		Assert.Equal(Vector3.one, Player.Find("Canvas/Dialog").transform.localScale);
		Assert.Equal("jasmine_m5_thetrending", jasmine.GetComponent<Animator>().state);
		Assert.Contains("sound Voice/m5_thetrending", m_out.ToString());
		Assert.False(view.jamsime.gameObject.activeSelf);
		Do("wait 5.5");
		Assert.Null(UnityEngine.Object.FindObjectOfType<DressupDialogController>());
		Assert.True(view.jamsime.gameObject.activeSelf);
		Assert.Equal(0.06f, view.jamsime.localPosition.x, 3);
		Assert.Equal("jasmine_breath", view.jamsime.GetComponentInChildren<Animator>().state);
		Assert.Equal(70f, Player.Find("FirstIconBar").GetComponent<RectTransform>().anchoredPosition.x, 3);
		Assert.Equal(-60f, Player.Find("ButtonFinish").GetComponent<RectTransform>().anchoredPosition.x, 3);

		BodyPart part = view.jamsime.GetComponentInChildren<BodyPart>();
		foreach (string bar in new[] { "Tippet", "Shoe", "Dress", "Cloth", "Earring", "Necklace", "Headwear" })
		{
			Do("tap Btn" + bar + ";wait 1;tap " + bar + "Icons/2;wait 0.6;tap BtnBack;wait 0.6");
			string b = bar.ToLowerInvariant();
			// Each bar name, lowercased, must be a public field of BodyPart, because GetField
			// gives null otherwise and GetValue would throw. For Tippet the field tippet must show
			// module5/tippet/tippet_2.png.
			Assert.Equal("module5/" + b + "/" + b + "_2.png", Shown((SpriteRenderer)typeof(BodyPart).GetField(b).GetValue(part)));
		}
		Assert.Equal(2f, view.container.localScale.x, 3);

		Transform fans = UnityEngine.Object.FindObjectOfType<DressupUIController>().diyFanIcons;
		Assert.Equal(2, fans.childCount);
		// The first fan's icon uses keel2_5_s and pendant_2, the keel and pendant values from
		// Fan("1_3", "2_5", "2").
		Assert.Equal(BasePageManager.cacheSprite["keel2_5_s"], fans.Find("0/Keel").GetComponent<Image>().sprite);
		Assert.Equal(BasePageManager.cacheSprite["pendant_2"], fans.Find("0/Pendant").GetComponent<Image>().sprite);
		Do("tap BtnDiyFan;wait 1;tap DiyFanIcons/0;wait 0.6");
		Assert.Equal("module2/keel/keel2_5.png", Shown(part.keel));
		Assert.Equal("module2/sector/sector1_3.png", Shown(part.sector));
		Assert.Equal("module2/pendant/pendant_2.png", Shown(part.pendant));
		Do("tap DiyFanIcons/1;wait 0.6");
		Assert.Equal("module2/keel/keel1_1.png", Shown(part.keel));
		Assert.Equal("module2/sector/sector2_1.png", Shown(part.sector));
		Assert.Null(Shown(part.pendant));

		Do("tap BtnBack;wait 0.6;tap BtnHeadwear;wait 1;tap HeadwearIcons/1;wait 0.6;tap BtnBack;wait 0.6;tap ButtonFinish;wait 1.2");
		Assert.Equal(1f, view.container.localScale.x, 3);
		// The map level goes from 5 to 6 in both PlayerPrefs and sharedData. The switch to MapPage
		// comes only after a further wait.
		Assert.Equal(6, PlayerPrefs.GetInt("UnlockMapLevel"));
		Assert.Equal(6, BasePageManager.sharedData["UnlockedMap"]);
		Assert.Equal("Dressup", SceneManager.GetActiveScene().name);
		Do("wait 0.5");
		Assert.Equal("MapPage", SceneManager.GetActiveScene().name);
		part = GameManager.Instance.savedJasmine.GetComponent<BodyPart>();
		Assert.Equal("module5/headwear/headwear_1.png", Shown(part.headwear));
		Assert.Equal("module5/tippet/tippet_2.png", Shown(part.tippet));
		Assert.Equal("module2/keel/keel1_1.png", Shown(part.keel));

		// Without fans the bar stays empty; the saved look comes back.
		GameManager.Instance.diyFans.Clear();
		SceneManager.LoadScene("Dressup");
		Do("wait 1");
		Assert.Equal(0, UnityEngine.Object.FindObjectOfType<DressupUIController>().diyFanIcons.childCount);
		view = UnityEngine.Object.FindObjectOfType<DressupViewController>();
		// includeInactive is passed because the character may not be active yet; in the first
		// visit it stayed hidden until the intro dialog was gone.
		Assert.Equal("module5/headwear/headwear_1.png", Shown(view.jamsime.GetComponentInChildren<BodyPart>(true).headwear));
		Clean("error");
	}
}
