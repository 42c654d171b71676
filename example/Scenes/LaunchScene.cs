// The launch scene: the splash and the LaunchManager with the (made-up) store ids.
using UnityEngine;

public static class LaunchScene
{
	/// <summary>
	/// The scene name comes from the Player.LaunchScene constant rather than a literal, so this
	/// builder is bound to whatever that constant holds.
	/// </summary>
	[Scene(Player.LaunchScene)]
	static void Build()
	{
		Kit.Camera();
		Kit.Image(Kit.Make("Splash", Kit.Canvas()).transform, "splash");
		LaunchManager m = new GameObject("LaunchManager").AddComponent<LaunchManager>();
		m.ios_link = "https://store.example/ios";
		m.gp_link = "https://store.example/gp";
		m.amazon_link = "https://store.example/amazon";
		// After the three store links come four product ids for each of ios, gp and amazon: full
		// version, all content, all level and no ads, twelve in all.
		m.ios_full_version = "ios.full";
		m.ios_all_content = "ios.content";
		m.ios_all_level = "ios.level";
		m.ios_no_ads = "ios.noads";
		m.gp_full_version = "gp.full";
		m.gp_all_content = "gp.content";
		m.gp_all_level = "gp.level";
		m.gp_no_ads = "gp.noads";
		m.amazon_full_version = "amazon.full";
		m.amazon_all_content = "amazon.content";
		m.amazon_all_level = "amazon.level";
		m.amazon_no_ads = "amazon.noads";
		m.bgVolume = 0.8f;
	}
}
