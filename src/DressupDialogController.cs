/*
 * Plays a one-time intro before dressing up starts. It fades in a dark mask, slides the character
 * in, pops the dialog, plays an animation and a sound, waits, and then reverses each step. At the
 * end it destroys its own object and calls DressupManager.StartGame. ShowDialog is a coroutine, so
 * it has to be run through StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class DressupDialogController : MonoBehaviour {

	public Image mask;

	public Transform jasmine;

	public Transform dialog;

	public AudioClip audioClip;

	void Start () {
	
	}

	public IEnumerator ShowDialog ()
	{
		gameObject.SetActive (true);
		mask.gameObject.SetActive (true);
		// The mask is moved to the end of its sibling list so it draws over the other UI elements
		// that share its parent.
		mask.transform.SetAsLastSibling ();
		mask.color = new Color (0, 0, 0, 0);
		mask.DOFade (0.7f, 0.5f);
		yield return jasmine.DOLocalMoveX (-1f, 0.75f).SetEase (Ease.OutBack).WaitForCompletion ();
		yield return new WaitForSeconds (0.25f);
		dialog.gameObject.SetActive (true);
		dialog.localScale = Vector3.zero;
		dialog.DOScale (Vector3.one, 0.25f).SetEase (Ease.OutBack).WaitForCompletion ();


		jasmine.GetComponentInChildren<Animator> ().Play ("jasmine_m5_thetrending");
		AudioManager.Instance.PlaySoundEffect (audioClip);

		yield return new WaitForSeconds (3.5f);
		yield return dialog.DOScale (Vector3.zero, 0.25f).SetEase (Ease.InBack).WaitForCompletion ();
		yield return jasmine.DOLocalMoveX (-7.5f, 0.75f).SetEase (Ease.OutBack).WaitForCompletion ();


		yield return mask.DOFade (0, 0.25f).WaitForCompletion ();
		mask.gameObject.SetActive(false);
		// Destroy only takes effect at the end of the frame, so the StartGame call on the next
		// line still runs.
		Destroy (gameObject);
		DressupManager.Instance.StartGame ();

	}
}
