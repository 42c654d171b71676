/*
 * Map page entry point. After loading it shows the map menus. If a comic page left the
 * LevelComplete flag and the player has not rated yet, it also shows the rate-us popup two frames
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapPageManager : GamePageManager {
	public MapViewController viewController;

	protected override void Init()
	{
		viewController.Init ();
	}

	protected override void OnLoadingRemoved()
	{
		viewController.StartCoroutine(viewController.ShowMenus ());
        if (BasePageManager.sharedData.ContainsKey("LevelComplete") && !UnlockManager.instance.GetRateused())
        {
            // Removing the flag means the popup appears once for each completed comic, not on
            // every visit to the map.
            BasePageManager.sharedData.Remove("LevelComplete");
            StartCoroutine(ShowRateUs());
        }

        ModuleManager.Instance.EnterModule("dailycare1.0_map", false);
	}

	IEnumerator ShowRateUs()
	{
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        RateUsPopUp rateUs = Instantiate(Resources.Load<RateUsPopUp>("RateUsPopUp"));
		rateUs.transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform);
		rateUs.transform.localScale = Vector3.one;
		rateUs.transform.localPosition = Vector3.zero;
	}

	protected override void OnUnlockContents()
	{
	}

	protected override void OnUnlockLevels()
	{
	}
}
