/*
 * Plays the intro dialog as a coroutine. It fades in a dark mask, slides the character in, pops up
 * the dialog, and plays the animation and voice clip. After a fixed wait of about four seconds it
 * reverses those steps, destroys its own object and starts the makeup game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class MakeupDialogController : MonoBehaviour
{

	public Image mask;
	public Transform jasmine;
	public Transform dialog;
	public AudioClip audioClip;

	void Start()
	{
	}

	public IEnumerator ShowDialog()
	{
		gameObject.SetActive(true);

		mask.gameObject.SetActive(true);
		mask.transform.SetAsLastSibling();
		mask.color = new Color(0f,0f,0f,0f);
		mask.DOFade(.7f, .5f);
		yield return jasmine.DOLocalMoveX(-1f, .75f).SetEase(Ease.OutBack).WaitForCompletion();

		yield return new WaitForSeconds(.25f);

		dialog.gameObject.SetActive(true);
		dialog.localScale = Vector3.zero;
		dialog.DOScale(Vector3.one, .25f).SetEase(Ease.OutBack).WaitForCompletion();


		jasmine.GetComponentInChildren<Animator>().Play("jasmine_m1_oknow");

		AudioManager.Instance.PlaySoundEffect(audioClip, 1f, 0f);

		yield return new WaitForSeconds(4.2f);

		yield return dialog.DOScale(Vector3.zero, .25f).SetEase(Ease.InBack).WaitForCompletion();


		yield return jasmine.DOLocalMoveX(-7.5f, .75f).SetEase(Ease.OutBack).WaitForCompletion();
		yield return mask.DOFade(0f, .25f).WaitForCompletion();
		mask.gameObject.SetActive(false); 


		// Destroy takes effect at the end of the frame, so the StartGame call below still runs.
		Destroy(gameObject);

		MakeupManager.Instance.StartGame();
	}
}
