/*
 * Page that runs viewController's setup at Init, then shows the comic and enters its story module
 * with ads off once loading goes.
 */
using UnityEngine;

public class Comic1PageManager : GamePageManager
{
	[Space]
	public Comic1ViewController viewController;

	protected override void Init()
	{
		viewController.Init();
	}

	protected override void OnLoadingRemoved()
	{
		viewController.ShowComic();
		ModuleManager.Instance.EnterModule("dailycare1.0_core_story_comic", false);
	}

	protected override void OnUnlockContents()
	{
	}

	protected override void OnUnlockLevels()
	{
	}
}
