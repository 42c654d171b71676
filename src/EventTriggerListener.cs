/*
 * Get reuses the listener already on an object or adds one, so repeated Get calls on one object
 * share a single OnClick delegate.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns clicks on any object into a delegate call: EventTriggerListener.Get(go).OnClick += ...
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
	public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

	public PointerDelegate OnClick;

	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null)
		{
			listener = go.AddComponent<EventTriggerListener>();
		}
		return listener;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// With no handler added, a click is ignored.
		if (OnClick != null)
		{
			OnClick(gameObject, eventData);
		}
	}
}
