/*
 * Manages the decoration party page and publishes itself through the static Instance set in Awake.
 * The base class hooks drive it: Init prepares the view and resets the party, OnLoadingRemoved
 * enters the module and starts the intro dialog, and the unlock hooks are forwarded to the UI
 * controller.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class DecoraPartyManager : GamePageManager 
{
	public static DecoraPartyManager Instance;
	[Space]
	public DecoraPartyViewController ViewController;
	public DecoraPartyUIController uiController;
	public DecoraPartyDialogController dialogController;

	void Awake()
	{
		Instance = this;
	}

	protected override void Init()
	{
		ViewController.Init();
		GameManager.Instance.ResetParty();
	}

	protected override void OnLoadingRemoved()
	{
		// The second argument is true unless ads were removed by an in-app purchase.
		ModuleManager.Instance.EnterModule("dailycare1.0_core_decoration_party", !PluginManager.Instance.IsAdRemovedByIAP);
		dialogController.StartCoroutine(dialogController.ShowDialog());
	}

	public void StartGame()
	{
		uiController.ShowFirstIconBar();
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
