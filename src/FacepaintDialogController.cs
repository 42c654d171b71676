/*
 * Runs the intro dialog as a coroutine. It fades in a dark mask, slides the character in, pops up
 * the dialog box with an animation and a sound, and holds for four seconds. It then undoes each
 * step in reverse and destroys its own object. Last, it hands control to
 * FacepaintManager.StartGame.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FacepaintDialogController : MonoBehaviour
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
		// Alpha starts at zero so the fade runs from fully transparent to 0.7 opacity.
		mask.color = new Color(0f, 0f, 0f, 0f);
		mask.DOFade(0.7f, 0.5f);

		yield return jasmine.DOLocalMoveX(-1f, 0.75f).SetEase(Ease.OutBack).WaitForCompletion();

		yield return new WaitForSeconds(0.25f);

		dialog.gameObject.SetActive(true);

		dialog.localScale = Vector3.zero;
		// This scale tween is not yielded, so the animation and sound below start while the box is
		// still growing.
		dialog.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack).WaitForCompletion();

		jasmine.GetComponentInChildren<Animator>().Play("jasmine_m1_oknow");
        AudioManager.Instance.PlaySoundEffect(audioClip);
      

        yield return new WaitForSeconds(4f);

		yield return dialog.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).WaitForCompletion();
		yield return jasmine.DOLocalMoveX(-7.5f, 0.75f).SetEase(Ease.OutBack).WaitForCompletion();

		yield return mask.DOFade(0f, 0.25f).WaitForCompletion();
		mask.gameObject.SetActive(false);

		// Destroy takes effect at the end of the frame, so the StartGame call below still runs.
		Destroy(gameObject);

		FacepaintManager.Instance.StartGame();
	}
}
