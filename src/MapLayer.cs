using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// A scrolling layer of the map. MoveTo scrolls it sideways until a point of its own comes to the
/// left edge of the view of the SpriteMapViewport beside it; while dragEnable is set, a drag on it
/// scrolls it sideways, no further than its sprites still cover that view.
/// </summary>
public class MapLayer : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    public bool dragEnable = true;

    /// <summary>
    /// position is a local point of the layer: only its x counts, the layer keeps its height and
    /// depth. A drag or a new move stops the running one.
    /// </summary>
    public void MoveTo(Vector3 position, float duration, TweenCallback onComplete = null)
    {
        Vector3 to = transform.position;
        to.x = GetComponent<SpriteMapViewport>().viewPort.x - position.x * transform.lossyScale.x;
        transform.DOKill();
        transform.DOMove(to, duration).SetEase(Ease.OutCubic).OnComplete(onComplete);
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
