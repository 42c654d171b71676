using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// A makeup brush: where the UGUIDrag on this object is dragged it paints sourceTex through
/// painterCanvas and sourceTex2 through painterCanvas2 (a painter keeps its own source while the
/// matching texture is unset). When let go, the brush slides back to where the drag began.
/// </summary>
public class MakeupTool : MonoBehaviour
{
    public RenderTexturePainter painterCanvas;
    public RenderTexturePainter painterCanvas2;
    public Texture2D sourceTex;
    public Texture2D sourceTex2;

    private UGUIDrag m_Drag;
    private Vector3 m_StartPos;

    void Awake()
    {
        m_Drag = GetComponent<UGUIDrag>();
        m_Drag.OnBeginDragAction += OnBeginDrag;
        m_Drag.OnDragAction += OnDrag;
        m_Drag.OnEndDragAction += OnEndDrag;
    }

    /// <summary>
    /// A short hop in place, to show that the brush is ready.
    /// </summary>
    public void PlayJumpAnim()
    {
        RectTransform rt = (RectTransform)transform;
        // A hop or a way back still running ends first, so the brush hops from where it rests.
        rt.DOKill(true);
        rt.DOAnchorPosY(rt.anchoredPosition.y + 20f, 0.15f).SetEase(Ease.OutCubic).SetLoops(2, LoopType.Yoyo);
    }

    void OnBeginDrag(UGUIDrag drag, PointerEventData eventData)
    {
        // A brush grabbed on its way back ends that move first, so it still goes back home.
        drag.dragTarget.DOKill(true);
        m_StartPos = drag.dragTarget.localPosition;
    }

    void OnDrag(UGUIDrag drag, PointerEventData eventData)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(drag.dragTarget.position);
        Paint(painterCanvas, sourceTex, screenPos);
        Paint(painterCanvas2, sourceTex2, screenPos);
    }

    void Paint(RenderTexturePainter painter, Texture2D source, Vector3 screenPos)
    {
        if (!painter)
        {
            return;
        }
        if (source && painter.sourceTexture != source)
        {
            painter.sourceTexture = source;
        }
        painter.Drawing(screenPos);
    }

    void OnEndDrag(UGUIDrag drag, PointerEventData eventData)
    {
        painterCanvas.EndDraw();
        if (painterCanvas2)
        {
            painterCanvas2.EndDraw();
        }
        drag.dragTarget.DOLocalMove(m_StartPos, 0.3f).SetEase(Ease.OutCubic);
    }
}
