/*
 * Each drag step turns every listed painter to erasing and draws at the point under the dragged
 * object; the end of the drag closes each painter's stroke and stops the sound and particles.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Erases every painter of painterCanvas where the UGUIDrag on this object is dragged. While
/// dragged, the loop sound dragSoundPath plays and the particle system under the dragged object
/// runs.
/// </summary>
public class EraserTool : MonoBehaviour
{
    public RenderTexturePainter[] painterCanvas;
    public string dragSoundPath;

    private UGUIDrag m_Drag;

    void Awake()
    {
        m_Drag = GetComponent<UGUIDrag>();
        m_Drag.OnBeginDragAction += OnBeginDrag;
        m_Drag.OnDragAction += OnDrag;
        m_Drag.OnEndDragAction += OnEndDrag;
    }

    /// <summary>
    /// Switches the UGUIDrag component itself, unlike the enabled checks below, which act on this
    /// tool only.
    /// </summary>
    public void SetDragEnable(bool enable)
    {
        m_Drag.enabled = enable;
    }

    public void StopSounds()
    {
        if (!string.IsNullOrEmpty(dragSoundPath))
        {
            AudioManager.Instance.StopMusicByPath(dragSoundPath);
        }
    }

    void OnBeginDrag(UGUIDrag drag, PointerEventData eventData)
    {
        // A disabled tool starts no sound or particles, but OnEndDrag has no such check, so the
        // end of a drag still stops them and ends the strokes.
        if (!enabled)
        {
            return;
        }
        if (!string.IsNullOrEmpty(dragSoundPath))
        {
            AudioManager.Instance.PlayMusic(dragSoundPath, 1f, true, true);
        }
        drag.GetComponentInChildren<ParticleSystem>().Play();
    }

    void OnDrag(UGUIDrag drag, PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        // Painters take screen coordinates, so the dragged object's world position is projected
        // through the main camera.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(drag.dragTarget.position);
        foreach (RenderTexturePainter painter in painterCanvas)
        {
            // isErase is set again on every step and never cleared here.
            painter.isErase = true;
            painter.Drawing(screenPos);
        }
    }

    void OnEndDrag(UGUIDrag drag, PointerEventData eventData)
    {
        StopSounds();
        drag.GetComponentInChildren<ParticleSystem>().Stop();
        foreach (RenderTexturePainter painter in painterCanvas)
        {
            painter.EndDraw();
        }
    }
}
