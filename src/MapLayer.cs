using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// A scrolling layer of the map. MoveTo tweens it to a local position; while dragEnable is set, a
/// drag on it scrolls it sideways, no further than its sprites still cover the view of the
/// SpriteMapViewport beside it.
/// </summary>
public class MapLayer : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    public bool dragEnable = true;

    /// <summary>
    /// The layer keeps its depth; a drag or a new move stops the running one.
    /// </summary>
    public void MoveTo(Vector3 position, float duration, TweenCallback onComplete = null)
    {
        position.z = transform.localPosition.z;
        transform.DOKill();
        transform.DOLocalMove(position, duration).SetEase(Ease.OutCubic).OnComplete(onComplete);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (dragEnable)
        {
            transform.DOKill();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!dragEnable)
        {
            return;
        }

        Camera cam = Camera.main;
        float dx = cam.ScreenToWorldPoint(eventData.position).x - cam.ScreenToWorldPoint(eventData.position - eventData.delta).x;

        float minX = float.MaxValue, maxX = float.MinValue;
        foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
        {
            if (sr.sprite)
            {
                Bounds b = sr.bounds;
                minX = Mathf.Min(minX, b.min.x);
                maxX = Mathf.Max(maxX, b.max.x);
            }
        }

        // The left edge of the sprites may not come past the left edge of the view, nor the right
        // edge past the right one; a layer already out of bounds may still come back in.
        Rect view = GetComponent<SpriteMapViewport>().viewPort;
        if (minX <= maxX)
        {
            dx = Mathf.Clamp(dx, Mathf.Min(view.x + view.width - maxX, 0f), Mathf.Max(view.x - minX, 0f));
        }

        transform.position += new Vector3(dx, 0f, 0f);
    }
}
