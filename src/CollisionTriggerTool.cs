using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// A tool icon whose dragged target (drager.dragTarget, the icon's child "Tool") is dropped on a
/// slot: an enabled 2D collider tagged slotTag under the target. While
/// dragged, the target is lifted to the root so it moves over everything.
/// On a drop over a slot, currentCollider is the slot and triggerMethod is sent upwards from it with
/// this tool (e.g. "OnBoardTrigger" to FanBuildViewController); the handler takes over by calling
/// CancelDrag. A missed drop tweens the target home.
/// "OnToolPrevStart" and "OnToolEnd" are sent upwards from the icon with its transform when a drag
/// starts and when a missed drop is back home (FanDiyUIController).
/// </summary>
public class CollisionTriggerTool : MonoBehaviour
{
    public UGUIDrag drager;
    public string slotTag;
    public string triggerMethod;
    public GameObject draggingTip;
    public Collider2D currentCollider;

    private bool m_Dragging;

    void Start()
    {
        drager.OnBeginDragAction += OnBeginDrag;
        drager.OnEndDragAction += OnEndDrag;
    }

    void OnBeginDrag(UGUIDrag drag, PointerEventData eventData)
    {
        m_Dragging = true;
        currentCollider = null;
        Transform target = drager.dragTarget;
        target.DOKill();
        target.gameObject.SetActive(true);
        target.SetParent(transform.root);
        target.SetAsLastSibling();
        Transform tip = transform.FindChild("Tip");
        if (tip)
        {
            tip.gameObject.SetActive(false);
        }
        if (draggingTip)
        {
            draggingTip.SetActive(true);
        }
        AudioManager.Instance.PlaySoundEffect("Tools/comm_pick");
        SendMessageUpwards("OnToolPrevStart", transform, SendMessageOptions.DontRequireReceiver);
    }

    void OnEndDrag(UGUIDrag drag, PointerEventData eventData)
    {
        foreach (Collider2D slot in Physics2D.OverlapPointAll(drager.dragTarget.position))
        {
            if (slot.CompareTag(slotTag))
            {
                currentCollider = slot;
                slot.SendMessageUpwards(triggerMethod, this, SendMessageOptions.DontRequireReceiver);
                break;
            }
        }
        if (m_Dragging)
        {
            BackHome();
        }
    }

    void BackHome()
    {
        ResetStatus();
        if (draggingTip)
        {
            draggingTip.SetActive(false);
        }
        Transform target = drager.dragTarget;
        target.DOMove(transform.position, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            target.SetParent(transform);
            SendMessageUpwards("OnToolEnd", transform, SendMessageOptions.DontRequireReceiver);
        });
    }

    /// <summary>
    /// Ends the current drag without the way home and stops dragging until SetDragEnable(true).
    /// </summary>
    public void CancelDrag()
    {
        m_Dragging = false;
        SetDragEnable(false);
    }

    public void SetDragEnable(bool enable)
    {
        drager.enabled = enable;
    }

    public void ResetStatus()
    {
        m_Dragging = false;
        currentCollider = null;
    }
}
