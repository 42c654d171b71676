/*
 * Plays the intro. The screen darkens with a mask, the character slides in, a speech dialog pops
 * up while an animation and a clip play, and after 2.2 s everything reverses. The object then
 * destroys itself and calls FanDiyManager.StartGame.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class FanDiyDialogController : MonoBehaviour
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
        mask.color = new Color(0f, 0f, 0f, 0f);
        mask.DOFade(0.7f, 0.5f);

        yield return jasmine.DOLocalMoveX(-1f, 0.75f).SetEase(Ease.OutBack).WaitForCompletion();

        yield return new WaitForSeconds(0.25f);
        dialog.gameObject.SetActive(true);
        dialog.localScale = Vector3.zero;
        // Not yielded, so the animation and sound start while the dialog is still scaling in.
        dialog.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack).WaitForCompletion();
        jasmine.GetComponentInChildren<Animator>().Play("jasmine_m2_iwanna");
        AudioManager.Instance.PlaySoundEffect(audioClip, 1f, 0f);

        yield return new WaitForSeconds(2.2f);

        yield return dialog.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).WaitForCompletion();
        yield return jasmine.DOLocalMoveX(-7.5f, 0.75f).SetEase(Ease.OutBack).WaitForCompletion();
        yield return mask.DOFade(0f, 0.25f).WaitForCompletion();
        mask.gameObject.SetActive(false);
        // StartGame is still reached, because Unity's Destroy takes effect only at the end of the
        // frame.
        Destroy(gameObject);
        FanDiyManager.Instance.StartGame();
    }
}
