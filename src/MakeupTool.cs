using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// A makeup brush: where the UGUIDrag on this object is dragged it paints sourceTex through
/// painterCanvas and sourceTex2 through painterCanvas2 (a painter keeps its own source while the
/// matching texture is unset). triggerPos marks the tip (the drag target when unset). When let go,
/// the brush slides back to where the drag began.
/// </summary>
public class MakeupTool : MonoBehaviour
{
    public RenderTexturePainter painterCanvas;
    public RenderTexturePainter painterCanvas2;
    public Texture2D sourceTex;
    public Texture2D sourceTex2;
    public Transform triggerPos;

    private UGUIDrag m_Drag;
    private Vector3 m_Home;
    private bool m_Away;
    private bool m_Jumping;
    private float m_JumpY;

    void Awake()
    {
        m_Drag = GetComponent<UGUIDrag>();
        m_Drag.OnBeginDragAction += OnBeginDrag;
        m_Drag.OnDragAction += OnDrag;
        m_Drag.OnEndDragAction += OnEndDrag;
        m_JumpY = ((RectTransform)transform).anchoredPosition.y;
    }

    /// <summary>
    /// A short hop in place, to show that the brush is ready.
    /// </summary>
    public void PlayJumpAnim()
    {
        if (m_Jumping || m_Away)
        {
            return;
        }
        m_Jumping = true;
        ((RectTransform)transform).DOAnchorPosY(m_JumpY + 20f, 0.15f).SetEase(Ease.OutCubic).SetLoops(2, LoopType.Yoyo)
            .OnComplete(() => { m_Jumping = false; });
    }

    /// <summary>
    /// Hidden while away (its tweens killed), the brush is put back home at once.
    /// </summary>
    void OnDisable()
    {
        if (m_Away)
        {
            m_Drag.dragTarget.localPosition = m_Home;
            m_Away = false;
        }
        m_Jumping = false;
    }

    void OnBeginDrag(UGUIDrag drag, PointerEventData eventData)
    {
        // A brush grabbed on its way back keeps the home of the first drag.
        if (!m_Away)
        {
            m_Home = drag.dragTarget.localPosition;
            m_Away = true;
        }
        drag.dragTarget.DOKill();
        m_Jumping = false;
    }

    void OnDrag(UGUIDrag drag, PointerEventData eventData)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint((triggerPos ? triggerPos : drag.dragTarget).position);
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
        if (painterCanvas)
        {
            painterCanvas.EndDraw();
        }
        if (painterCanvas2)
        {
            painterCanvas2.EndDraw();
        }
        drag.dragTarget.DOLocalMove(m_Home, 0.3f).SetEase(Ease.OutCubic).OnComplete(() => { m_Away = false; });
    }
}
