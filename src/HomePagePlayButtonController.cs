/*
 * Handles the single tap on the home play button. It locks the button, gives feedback with
 * particles and a squash-and-stretch tween, and spawns a Loading object that moves to Comic1Page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class HomePagePlayButtonController : MonoBehaviour, IPointerClickHandler {
	public ParticleSystem playParticle;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Disabling both this component and the Button stops repeat taps from spawning more
        // Loading objects.
        enabled = false;
        GetComponent<Button>().interactable = false;
        AudioManager.Instance.PlaySoundEffect("UI/tap_pointout");
        Destroy(GetComponent<UITouchScale>());
        transform.DOScale(Vector3.one, 0.2f);
		if (playParticle) {
			playParticle.Play ();
		}

		// The touch-scale and DOTween animation components are removed so they cannot keep
		// changing the scale alongside the tweens below.
		Destroy (transform.GetComponentInChildren<DOTweenAnimation> ());

		Transform point = transform.FindChild ("ButtonPlay");
		Sequence seq = DOTween.Sequence();
		float s = 1;
		seq.Append(point.DOScale(new Vector3(s+0.07f, s - 0.07f, 1), 0.2f));
		seq.Append(point.DOScale(new Vector3(s -0.07f, s + 0.07f, 1), 0.2f));
		seq.Append(point.DOScale(new Vector3(s, s, 1), 0.15f));
		seq.Play ();

        NextScene();
    }

    void NextScene()
    {
        Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
        loading.nextScene = "Comic1Page";
        // The 1.6 s delay leaves room for the 0.55 s squash sequence to finish before the scene
        // changes.
        loading.delay = 1.6f;
    }
}
