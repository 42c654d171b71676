/*
 * Plays a one-time intro as a coroutine. It darkens the screen with a mask, slides the jasmine
 * character in, pops up the dialog with an animation and a sound, waits four seconds, and then
 * undoes each step in reverse. At the end it destroys its own object and starts the view
 * controller's scroll.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class DecoraPartyDialogController : MonoBehaviour 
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
		// Moving the mask to the last sibling draws it above the other UI under the same parent.
		mask.transform.SetAsLastSibling();
		// The mask starts fully transparent, so the fade always runs from alpha 0 to 0.7, however
		// the mask was left before.
		mask.color = new Color(0f,0f,0f,0f);
		mask.DOFade(0.7f, 0.5f);
		yield return jasmine.DOLocalMoveX(-1f, 0.75f).SetEase(Ease.OutBack).WaitForCompletion();
		yield return new WaitForSeconds(0.25f);
		dialog.gameObject.SetActive(true);
		dialog.localScale = Vector3.zero;
		dialog.DOScale(Vector3.one,0.25f).SetEase(Ease.OutBack).WaitForCompletion();
		jasmine.GetComponentInChildren<Animator>().Play("jasmine_m1_oknow");
		AudioManager.Instance.PlaySoundEffect(audioClip);
		yield return new WaitForSeconds(4f);
		yield return dialog.DOScale(Vector3.zero,0.25f).SetEase(Ease.InBack).WaitForCompletion();
		yield return jasmine.DOLocalMoveX(-7.5f, 0.75f).SetEase(Ease.OutBack).WaitForCompletion();
		yield return mask.DOFade(0f,0.25f).WaitForCompletion();
		mask.gameObject.SetActive(false);
		// Destroy only takes effect at the end of the frame, so the InitScroll call below still
		// runs.
		Destroy(gameObject);
		DecoraPartyManager.Instance.ViewController.InitScroll();
	}
}
