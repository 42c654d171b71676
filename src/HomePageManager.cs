/*
 * Runs the home page intro. Init makes Jasmine transparent and pushes Denzel and Andre off-screen.
 * After loading, a coroutine fades and slides them in, plays their animations, then shows the logo
 * and finally the play button. Two self-rescheduling Invoke chains then replay the dialogue and
 * Denzel animations every 5 to 10 seconds. Update opens a quit confirmation when Escape is
 * pressed.
 */
using UnityEngine;
using System.Collections;
using Bone2D;
using DG.Tweening;

public class HomePageManager : GamePageManager {
	public HomePageUIController uiController;
    public Transform jasmine;
    public Transform denzel;
    public Transform andre;

    private Armature m_jasmineArmature;
    private Vector3 m_denzelPos;
    private Vector3 m_andrePos;

    protected override void Init()
    {
        m_jasmineArmature = jasmine.GetComponentInChildren<Armature>();
        // Jasmine starts invisible because the alpha of her first armature material is zeroed
        // here. ShowAnim fades that alpha back to 1.
        m_jasmineArmature.materials[0].color = new Color(1, 1, 1, 0);
        m_denzelPos = denzel.localPosition;
        m_andrePos = andre.localPosition;
        // Only x is changed, to -6 and 6. The saved positions become the slide-in targets.
        denzel.localPosition = new Vector3(-6, m_denzelPos.y, m_denzelPos.z);
        andre.localPosition = new Vector3(6, m_andrePos.y, m_andrePos.z);
    }

    protected override void OnLoadingRemoved()
    {
		// The second argument is true only while ads have not been removed through the in-app
		// purchase.
		ModuleManager.Instance.EnterModule("dailycare1.0_home", !PluginManager.Instance.IsAdRemovedByIAP);
		StartCoroutine(ShowAnim());
	}

	IEnumerator ShowAnim()
	{
		yield return new WaitForSeconds(0.25f);

		// jasmine show
		yield return m_jasmineArmature.materials[0].DOFade(1, 0.75f).WaitForCompletion ();
		// Denzel's slide is not awaited, so it runs alongside Andre's delayed slide.
		denzel.DOLocalMoveX (m_denzelPos.x, 0.75f).SetEase (Ease.OutBack);

		// andre show
		yield return andre.DOLocalMoveX (m_andrePos.x, 0.75f).SetEase (Ease.OutBack).SetDelay (0.4f).WaitForCompletion ();
		yield return new WaitForSeconds (0.2f);
		andre.GetComponentInChildren<Animator> ().Play ("andre_home");
		yield return new WaitForSeconds (1.75f);


		// jasmine anim
		jasmine.GetComponentInChildren<Animator>().Play("jasimine_home");
		yield return new WaitForSeconds (2);

		// logo
		uiController.ShowLogo();
		yield return new WaitForSeconds (1.0f);

		uiController.ShowPlayButton ();

		denzel.GetComponentInChildren<Animator> ().Play ("denzel_home");
		// Both loops are started only here. Each callback reschedules itself with a fresh random
		// delay between 5 and 10 seconds, so the two chains drift independently.
		Invoke ("RandomDialogAnim", Random.Range (5f, 10f));
		Invoke ("RandomDenzelAnim", Random.Range (5f, 10f));
    }

	private void RandomDialogAnim()
	{
		StartCoroutine(DialogAnim());
	}

	/// <summary>
	/// Replays the Andre-then-Jasmine part of the intro. It re-arms only after its 0.2 + 1.75 + 2 =
	/// 3.95 s run ends, so runs never overlap.
	/// </summary>
	IEnumerator DialogAnim()
	{
		yield return new WaitForSeconds(0.2f);
		andre.GetComponentInChildren<Animator>().Play("andre_home");
		yield return new WaitForSeconds(1.75f);


		// jasmine anim
		jasmine.GetComponentInChildren<Animator>().Play("jasimine_home");
		yield return new WaitForSeconds(2);

		Invoke("RandomDialogAnim", Random.Range(5f, 10f));
	}

	private void RandomDenzelAnim()
	{
		denzel.GetComponentInChildren<Animator>().Play("denzel_home");
		Invoke("RandomDenzelAnim", Random.Range(5f, 10f));
	}

	protected override void OnUnlockContents()
	{
	}

	protected override void OnUnlockLevels()
	{
	}

	void Update()
	{
		// The alert opens only when no loading screen exists and no confirm popup is already up,
		// so repeated Escape presses do not stack alerts.
		if (Loading.current == null && Input.GetKeyDown(KeyCode.Escape) && ConfirmPopUpController.instance == null)
		{
			ConfirmPopUpController ctrl = ConfirmPopUpController.CreateAlert();

			ctrl.Show ("Are you sure you want to quit this game?", (bool result) => {
				if (result) {
					PluginManager.Instance.QuitGame ();
				}
			});
		}
	}
}
