using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Shrinks the object a little while it is pressed.
/// </summary>
public class UITouchScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	const float PRESS_SCALE = 0.9f;

	private Vector3 m_scale;

	void Awake()
	{
		m_scale = transform.localScale;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		transform.DOScale(m_scale * PRESS_SCALE, 0.1f);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		transform.DOScale(m_scale, 0.1f);
	}
}
