/*
 * Makes the logo tappable. A tap plays a sound and particles, wobbles the logo around the scale
 * captured in Start, and restarts the title music. The component stays disabled until the 0.5 s
 * wobble ends, so taps in the meantime are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LogoController : MonoBehaviour, IPointerClickHandler {
	private float m_scale;

	void Start()
	{
        m_scale = transform.localScale.x;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        enabled = false;
		AudioManager.Instance.PlaySoundEffect ("UI/show");
		GetComponentInChildren<ParticleSystem> ().Play ();

		Sequence seq = DOTween.Sequence();
		seq.Append(transform.DOScale(new Vector3(m_scale+0.05f, m_scale - 0.05f, 1), 0.15f));
		seq.Append(transform.DOScale(new Vector3(m_scale-0.05f, m_scale+0.05f, 1), 0.2f));
		seq.Append(transform.DOScale(new Vector3(m_scale, m_scale, 1), 0.15f));
		seq.Play ().OnComplete (() => {enabled = true;});

		AudioManager.Instance.PlayMusic ("UI/title", 1, false, true);
    }
}
