using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drags dragTarget (this transform when unset) after the pointer, keeping the offset between the
/// target and the pointer taken when the drag began. A disabled component gets no drag events.
/// </summary>
public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform dragTarget;

    public Action<UGUIDrag, PointerEventData> OnBeginDragAction;
    /// <summary>
    /// Raised right after the move and before OnDragAction, so constraints such as UGUIDragLine
    /// correct the position before listeners read it.
    /// </summary>
    public Action<UGUIDrag> OnDragMoveAction;
    public Action<UGUIDrag, PointerEventData> OnDragAction;
    public Action<UGUIDrag, PointerEventData> OnEndDragAction;

    private Vector3 m_Offset;

    void Awake()
    {
        if (dragTarget == null)
        {
            dragTarget = transform;
        }
    }

    Vector3 PointerWorld(PointerEventData eventData)
    {
        Vector3 world = Camera.main.ScreenToWorldPoint(eventData.position);
        world.z = dragTarget.position.z;
        return world;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_Offset = dragTarget.position - PointerWorld(eventData);
        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        dragTarget.position = PointerWorld(eventData) + m_Offset;
        if (OnDragMoveAction != null)
        {
            OnDragMoveAction(this);
        }
        if (OnDragAction != null)
        {
            OnDragAction(this, eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (OnEndDragAction != null)
        {
            OnEndDragAction(this, eventData);
        }
    }
}
