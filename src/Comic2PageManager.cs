/*
 * Prepares the second comic's sprites on init, then plays the comic once the loading screen is
 * removed and marks the level as completed.
 */
using UnityEngine;
using UnityEngine.UI;
public class Comic2PageManager : GamePageManager {
    [Space]
    public Comic2ViewController viewController;
    protected override void Init() {
        viewController.Init();
    }
    protected override void OnLoadingRemoved() {
        viewController.ShowComic();
        // MapPageManager checks for this key to decide whether to show the rate-us popup.
        BasePageManager.sharedData["LevelComplete"] = true;
        ModuleManager.Instance.EnterModule("dailycare1.0_core_story_comic", false);
    }
    protected override void OnUnlockContents() {
    }
    protected override void OnUnlockLevels() {
    }
}
