/*
 * Manages the dressup scene. Awake publishes this object as the static Instance. The base-class
 * hooks are forwarded to the UI and view controllers. Once the loading screen is gone, the module
 * is entered and the intro dialog runs. When the dialog finishes it calls StartGame, which reveals
 * the character and the menus.
 */
using UnityEngine;
using Stars;
using DG.Tweening;

public class DressupManager : GamePageManager
{
    public static DressupManager Instance;

    [Space]
    public DressupUIController uiController;
    public DressupViewController viewController;
    public DressupDialogController dialogController;

    void Awake()
    {
        Instance = this;
    }

    protected override void Init()
    {
        uiController.Init();
        viewController.Init();
    }

    protected override void OnLoadingRemoved()
    {
        // The second argument is true when ads have not been removed by an in-app purchase.
        ModuleManager.Instance.EnterModule("dailycare1.0_core_dressup", !PluginManager.Instance.IsAdRemovedByIAP);
        dialogController.StartCoroutine(dialogController.ShowDialog());

    }
    public void StartGame()
    {
        // The character setup is passed to ShowSceneLock as a callback instead of running right
        // away.
        ShowSceneLock("Dressup", () => {
            viewController.jamsime.gameObject.SetActive(true);
            // The finish button and the first icon bar appear only after the character's 0.6 s
            // slide-in completes.
            viewController.jamsime.DOLocalMoveX(0.06f, 0.6f).SetEase(Ease.OutCirc).OnComplete(() =>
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
