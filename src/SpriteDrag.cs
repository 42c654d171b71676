using System;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// World-space drag of a sprite tool (the object needs a 2D collider to be hit). The tool grows a
/// little while held and tweens back to where it started when released.
/// </summary>
public class SpriteDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform dragTarget;
    /// <summary>
    /// The tool's working tip; listeners use dragTarget when it is unset.
    /// </summary>
    public Transform triggerPos;
    public bool canDrag = true;

    public Action<SpriteDrag> OnBeginDragAction;
    public Action<SpriteDrag> OnDragAction;
    public Action<SpriteDrag> OnEndDragAction;
    public Action<SpriteDrag> OnTweenBackAction;

    private Vector3 m_StartPos;
    private Vector3 m_Offset;

    void Awake()
    {
        if (dragTarget == null)
        {
            dragTarget = transform;
        }
    }

    void Start()
    {
        m_StartPos = dragTarget.position;
    }

    Vector3 PointerWorld(PointerEventData eventData)
    {
        Vector3 world = Camera.main.ScreenToWorldPoint(eventData.position);
        world.z = dragTarget.position.z;
        return world;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }
        dragTarget.DOKill();
        m_Offset = dragTarget.position - PointerWorld(eventData);
        transform.localScale = Vector3.one * 1.2f;
        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }
        dragTarget.position = PointerWorld(eventData) + m_Offset;
        if (OnDragAction != null)
        {
            OnDragAction(this);
        }
    }

    /// <summary>
    /// A drag that was stopped by canDrag going false is left to whoever stopped it.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }
        transform.localScale = Vector3.one;
        if (OnEndDragAction != null)
        {
            OnEndDragAction(this);
        }
        BackPosition();
    }

    public void BackPosition()
    {
        dragTarget.DOKill();
        dragTarget.DOMove(m_StartPos, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            if (OnTweenBackAction != null)
            {
                OnTweenBackAction(this);
            }
        });
    }
}
