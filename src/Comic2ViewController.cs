/*
 * Plays the second comic as one timed sequence. Awake saves each panel's layout position and moves
 * the panel off-screen or shrinks it to zero. Init assigns the cached sprites. ShowComic tweens
 * every panel back into place with matching sound effects. When the last panel arrives, or when
 * skip is pressed, Over hands control to a Loading object bound for MapPage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Bone2D;

public class Comic2ViewController : MonoBehaviour
{
	public Transform btnSkip;
	public Transform comic1;
	public Transform comic2;
	public Transform comic3;
	public Transform comic4;
	public Transform comic5;
	public Transform dialogTex;

	private Vector3 m_Comic1;
	private Vector3 m_Comic2;
	private Vector3 m_Comic4;
	private Vector3 m_Comic5;

	/// <summary>
	/// Positions are captured before the panels are moved, so ShowComic can return each one exactly
	/// to its placed spot. comic3 needs no saved position because it enters by scaling up from
	/// zero.
	/// </summary>
	void Awake()
	{
		btnSkip.localScale = Vector3.zero;
		m_Comic1 = comic1.localPosition;
		m_Comic2 = comic2.localPosition;
		m_Comic4 = comic4.localPosition;
		m_Comic5 = comic5.localPosition;
		comic1.localPosition = new Vector3 (-6, comic1.localPosition.y, 0);
		comic2.localPosition = new Vector3 (6, comic2.localPosition.y, 0);
		comic3.localScale = Vector3.zero;
		comic4.localPosition = new Vector3 (0, -11, 0);
		comic5.localPosition = new Vector3 (-5.9f, -3.17f, -0.1f);
	}

	public void Init()
	{
		// The sprites are read from the shared page cache under these keys, so they must already
		// be cached before Init is called.
		comic1.GetComponentInChildren<SpriteRenderer>().sprite = BasePageManager.cacheSprite["comic2/1.png"];
		comic2.GetComponentInChildren<SpriteRenderer> ().sprite = BasePageManager.cacheSprite ["comic2/2.png"];
		comic3.GetComponentInChildren<SpriteRenderer> ().sprite = BasePageManager.cacheSprite ["comic2/3.png"];
		comic4.GetComponentInChildren<SpriteRenderer> ().sprite = BasePageManager.cacheSprite ["comic2/4.png"];
		comic5.GetComponentInChildren<SpriteRenderer> ().sprite = BasePageManager.cacheSprite ["comic2/5.png"];
	}

	public void ShowComic()
	{
		// Each sound gets the same number as its panel tween's delay. Measured from this call,
		// panel 1 moves at 0.5 s, panel 2 at 2.8 s, panel 3 at 5 s, panel 4 at 8 s and panel 5 at
		// 9 s, ending at 9.75 s.
		AudioManager.Instance.PlaySoundEffect ("Comic2/1", 1, 0.5f);
		comic1.DOLocalMove (m_Comic1, 1).SetDelay (0.5f);
		AudioManager.Instance.PlaySoundEffect ("Comic2/2", 1, 2.8f);
		comic2.DOLocalMove(m_Comic2, 1).SetDelay(2.8f);
		AudioManager.Instance.PlaySoundEffect ("Comic2/3", 1, 5);
		comic3.DOScale(1, 0.75f).SetEase(Ease.OutBack).SetDelay(5);
		AudioManager.Instance.PlaySoundEffect ("Comic2/4", 1, 8);
		comic4.DOLocalMove(m_Comic4, 1).SetDelay(8);
		// Completing the final panel ends the comic on its own, with no input needed.
		comic5.DOLocalMove(m_Comic5, 0.75f).SetDelay(9).OnComplete(()=>{Over();});
		// The skip button pops in at 3.5 s, partway through the sequence.
		btnSkip.DOScale(0.75f, 0.5f).SetDelay(3.5f).SetEase(Ease.OutBack);
	}

	IEnumerator SetMaskColor(Color32 color, float delay)
	{
		yield return new WaitForSeconds (delay);
		Camera.main.backgroundColor = color;
	}

	void Over()
	{
		// The enabled flag works as a one-shot latch. Over can be reached from both the last tween
		// and OnSkip, and only the first call spawns a Loading object.
		if (!enabled) {
			return;
		}
		AudioManager.Instance.StopAllCoroutines ();
		enabled = false;
		// The Loading instance switches to MapPage after a one-second delay.
		Loading loading = Instantiate (Resources.Load<Loading> ("Loading"));
		loading.nextScene = "MapPage";
		loading.delay = 1;
	}

	public void OnSkip()
	{
		if (!enabled) {
			return;
		}
		StopAllCoroutines ();
		AudioManager.Instance.PlaySoundEffect ("UI/button_common", 1, 0);
		Over ();
	}
}
