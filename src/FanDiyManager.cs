/*
 * Sequences the fan DIY page. Init shows only the design view, and removing the loading screen
 * starts the dialog, whose end calls StartGame. StartBuildFanView and StartDecoraView each swap
 * views behind the same white mask: fade it to opaque, destroy the old view and activate the next
 * while hidden, then fade out and show UI bars.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FanDiyManager : GamePageManager
{
    /// <summary>
    /// Set in Awake, so it refers to the last FanDiyManager that awoke.
    /// </summary>
    public static FanDiyManager Instance;

    [Space]
    public FanDiyUIController uiController;
    public FanDiyDialogController dialogController;
    public FanDesignViewController desingViewController;
    public FanBuildViewController buildViewController;
    public FanDecoraViewController decoraViewController;
    public Image mask;

    void Awake()
    {
        Instance = this;
    }

    protected override void Init()
    {
        desingViewController.gameObject.SetActive(true);
        decoraViewController.gameObject.SetActive(false);
        buildViewController.gameObject.SetActive(false);
    }

    protected override void OnLoadingRemoved()
    {
        // The second argument is true only when ads were not removed by purchase.
        ModuleManager.Instance.EnterModule("dailycare1.0_core_diy_fan", !PluginManager.Instance.IsAdRemovedByIAP);
        dialogController.StartCoroutine(dialogController.ShowDialog());
    }

    public void StartGame()
    {
        // The design view starts only from inside ShowSceneLock's callback, not immediately.
        ShowSceneLock("FanDiy", () =>
        {
            desingViewController.StartGame();
        });
    }

    public void StartBuildFanView()
    {
        // White with zero alpha, so the fade-in starts fully transparent.
        mask.color = new Color(1f, 1f, 1f, 0f);
        mask.gameObject.SetActive(true);
        mask.transform.SetAsLastSibling();
        mask.DOFade(1f, 0.5f).SetDelay(0.5f).OnComplete(() =>
        {
            Destroy(desingViewController.gameObject);
            buildViewController.gameObject.SetActive(true);
            mask.DOFade(0f, 0.5f).SetDelay(0.2f).OnComplete(() =>
            {
                mask.gameObject.SetActive(false);
                uiController.ShowToolsBar();
            });
        });
    }

    public void StartDecoraView()
    {
        mask.color = new Color(1f, 1f, 1f, 0f);
        mask.gameObject.SetActive(true);
        mask.transform.SetAsLastSibling();
        mask.DOFade(1f, 0.5f).SetDelay(0.5f).OnComplete(() =>
        {
            Destroy(buildViewController.gameObject);
            decoraViewController.gameObject.SetActive(true);
            // Init is called after activation so the decoration view sets up while still hidden
            // behind the mask.
            decoraViewController.Init();
            mask.DOFade(0f, 0.5f).SetDelay(0.2f).OnComplete(() =>
            {
                mask.gameObject.SetActive(false);
                uiController.ShowFirstIconBar();
                uiController.ShowFinishBtn();
                AudioManager.Instance.PlaySoundEffect("InGame/FanDIY/4 - Time_design_fan", 1f, 0.5f);
            });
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
