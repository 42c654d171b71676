/*
 * Page manager for the face-paint page, reachable through a static Instance set in Awake. Init
 * prepares the view. Once the loading screen is removed, it enters the module and starts the
 * dialog coroutine. The end of that coroutine calls StartGame, which slides the character in and
 * shows the UI. The unlock hooks forward to the UI controller.
 */
using DG.Tweening;
using UnityEngine;

public class FacepaintManager : GamePageManager
{

    public static FacepaintManager Instance;

    [Space]
    public FacepaintUIController uiController;
    public FacepaintViewController viewController;
    public FacepaintDialogController dialogController;

    // Use this for initialization

    void Awake()
    {

        Instance = this;
    }

    protected override void Init()
    {

        viewController.Init();
    }

    protected override void OnLoadingRemoved()
    {

        // The second argument is true unless ads were removed through an in-app purchase.
        ModuleManager.Instance.EnterModule("dailycare1.0_core_facepain", !PluginManager.Instance.IsAdRemovedByIAP);
        // The coroutine runs on the dialog controller's own component, which later destroys its
        // object and calls StartGame.
        dialogController.StartCoroutine(dialogController.ShowDialog());
    }

    public void StartGame()
    {
        // Everything in this lambda runs as the callback handed to ShowSceneLock, not directly
        // inside StartGame.
        ShowSceneLock("Facepaint", () =>
        {
            viewController.jamsime.gameObject.SetActive(true);

            // The finish button and first icon bar appear only after the slide-in completes.
            viewController.jamsime.DOLocalMoveX(0.13f, 0.6f).SetEase(Ease.OutCirc).OnComplete(() =>
            {

                uiController.ShowFinishBtn();
                uiController.ShowFirstIconBar();
            });

            viewController.jamsime.GetComponentInChildren<Animator>().Play("jasmine_breath");
        });
    }

    protected override void OnUnlockContents()
    {

        uiController.UnlockIcons();
    }

    protected override void OnUnlockLevels()
    {

        uiController.UnlockLevels();
    }
}
