/*
 * Boot scene logic. It fills UnlockManager's static purchase ids and download link from the
 * inspector fields for the current store, then restores audio settings. After a short wait it
 * spawns a Loading object bound for HomePage. The iOS values are assigned first as the default and
 * are overwritten on Android.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LaunchManager : MonoBehaviour {
	[Header("Download link")]
	public string ios_link = string.Empty;
	public string gp_link = string.Empty;
	public string amazon_link = string.Empty;

	[Header("ios iap id")]
	public string ios_full_version = string.Empty;
	public string ios_all_content = string.Empty;
	public string ios_all_level = string.Empty;
	public string ios_no_ads = string.Empty;

	[Header("google play iap id")]
	public string gp_full_version = string.Empty;
	public string gp_all_content = string.Empty;
	public string gp_all_level = string.Empty;
	public string gp_no_ads = string.Empty;

	[Header("amazon iap id")]
	public string amazon_full_version = string.Empty;
	public string amazon_all_content = string.Empty;
	public string amazon_all_level = string.Empty;
	public string amazon_no_ads = string.Empty;

	[Header("Other")]
	[Range(0.1f, 1.0f)]
	public float bgVolume = 1.0f;

	IEnumerator Start()
	{
		Application.targetFrameRate = 60;
		Input.multiTouchEnabled = false;

		// ios
		UnlockManager.full_version = ios_full_version.Trim();
		UnlockManager.all_content = ios_all_content.Trim();
		UnlockManager.all_level = ios_all_level.Trim();
		UnlockManager.no_ads = ios_no_ads.Trim();
		UnlockManager.downloadLink = ios_link.Trim();
		if (Application.platform == RuntimePlatform.Android) {
			int code = AndroidHelper.getIapManagerAndroidObject().GetStatic<int>("platformCode");
			// The Java-side platform code picks the store: 32 selects the Google Play values, and
			// any other value selects the Amazon values.
			if (code == 32) {
				UnlockManager.full_version = gp_full_version.Trim();
				UnlockManager.all_content = gp_all_content.Trim();
				UnlockManager.all_level = gp_all_level.Trim();
				UnlockManager.no_ads = gp_no_ads.Trim();
				UnlockManager.downloadLink = gp_link.Trim();
			}
			else {
				UnlockManager.full_version = amazon_full_version.Trim();
				UnlockManager.all_content = amazon_all_content.Trim();
				UnlockManager.all_level = amazon_all_level.Trim();
				UnlockManager.no_ads = amazon_no_ads.Trim();
				UnlockManager.downloadLink = amazon_link.Trim();
			}
		}

		yield return new WaitForSeconds(0.12f);

		ModuleManager.Instance.EnterModule("dailycare1.0_studio", false);

		// The saved 1 (default) or 0 becomes the listener volume directly, matching the inverted
		// toggle encoding in HomePageUIController.
		AudioListener.volume = PlayerPrefs.GetInt("audio", 1);
		AudioManager.Instance.bgMusicVolume = bgVolume;

        if (!UnlockManager.instance.GetUnlockAllContent())
        {
        }
        // Together with the earlier 0.12 s wait, the splash stays about 4.62 s before loading
        // starts.
        yield return new WaitForSeconds(4.5f);

		Loading loading = Instantiate (Resources.Load<Loading> ("Loading2"));
		loading.showLoadingAlways = false;
		loading.nextScene = "HomePage";
	}
}
