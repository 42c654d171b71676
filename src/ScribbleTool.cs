using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Paints sourceTex (the painter's own source when unset) through painterCanvas where the UGUIDrag
/// on this object is dragged. Painting stops while the component is disabled.
/// </summary>
public class ScribbleTool : MonoBehaviour
{
    public RenderTexturePainter painterCanvas;
    public Texture2D sourceTex;

    private UGUIDrag m_Drag;

    void Awake()
    {
        m_Drag = GetComponent<UGUIDrag>();
        m_Drag.OnDragAction += OnDrag;
        m_Drag.OnEndDragAction += OnEndDrag;
    }

    public void SetDragEnable(bool enable)
    {
        m_Drag.enabled = enable;
    }

    void OnDrag(UGUIDrag drag, PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        if (sourceTex && painterCanvas.sourceTexture != sourceTex)
        {
            painterCanvas.sourceTexture = sourceTex;
        }
        painterCanvas.Drawing(Camera.main.WorldToScreenPoint(drag.dragTarget.position));
    }

    void OnEndDrag(UGUIDrag drag, PointerEventData eventData)
    {
        painterCanvas.EndDraw();
    }
}
