/*
 * Scene manager for the makeup page, exposed through a static Instance that is set in Awake. Once
 * loading is removed, it enters the module and runs the intro dialog. The dialog then calls
 * StartGame, which slides the character in and opens the finish button and icon bar. Unlock hooks
 * pass through to the UI controller.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Bone2D;

public class MakeupManager : GamePageManager
{
	public static MakeupManager Instance;

	[Space]
	public MakeupUIController uiController;
	public MakeupViewController viewController;
	public MakeupDialogController dialogController;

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
		ModuleManager.Instance.EnterModule("dailycare1.0_core_makeup", !PluginManager.Instance.IsAdRemovedByIAP);
		// The coroutine runs on the dialog controller itself and ends by destroying that object.
		dialogController.StartCoroutine(dialogController.ShowDialog());
	}

	public void StartGame()
	{
		// The scene-lock callback brings in the character. The finish button and first icon bar
		// appear only after the character's slide completes.
		ShowSceneLock("Makeup", delegate
			{
				viewController.jamsime.gameObject.SetActive(true);

				viewController.jamsime.DOLocalMoveX(.13f, .6f).SetEase(Ease.OutCirc).OnComplete(
					delegate
					{
						uiController.ShowFinishBtn();
						uiController.ShowFirstIconBar();
					}
				);
				viewController.jamsime.GetComponentInChildren<Animator>().Play("jasmine_breath");
			});
	}

	#region Unlock
	protected override void OnUnlockContents()
	{
		uiController.UnlockIcons();
	}

	protected override void OnUnlockLevels()
	{
		uiController.UnlockLevels();
	}
	#endregion
}
