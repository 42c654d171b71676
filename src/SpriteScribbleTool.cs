/*
 * Turns a draggable tool into a brush that paints onto one or more RenderTexturePainter targets.
 * In Start, each painter's PaintCompleteChecker is fetched into a parallel array. On every drag
 * frame the tool's tip is converted to screen space and drawn into each painter and its checker.
 * The task completes once every checker reaches checkOverRate. Ending a drag stops drawing and
 * restores the sprite without finishing the task.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class SpriteScribbleTool : MonoBehaviour
{
    public Action onComplete;
    public Action<float> onProgress;
    public Sprite usedSprite;
    public RenderTexturePainter[] painters;
    public float checkOverRate = 0.9f;
    public GameObject tip;
    public GameObject draggingTip;
    [Header("Sound Effect")]
    public string startDragSoundPath;
    public string dragingToolSoundPath;

    /// <summary>
    /// Parallel to painters by index; a painter without the component leaves a null entry here.
    /// </summary>
    private PaintCompleteChecker[] m_checkers;
    private SpriteDrag m_drag;
    private Sprite m_default;
    private SpriteRenderer m_render;

    void Start()
    {       
        m_drag = GetComponent<SpriteDrag>();
        m_render = GetComponent<SpriteRenderer>();
        m_default = m_render.sprite;

        m_drag.OnDragAction += OnDragAction;
        m_drag.OnBeginDragAction += OnBeginDragAction;
        m_drag.OnEndDragAction += OnEndDragAction;

        m_checkers = new PaintCompleteChecker[painters.Length];

        for (int i = 0; i < painters.Length; i++)
        {
            m_checkers[i] = painters[i].GetComponent<PaintCompleteChecker>();
        }
    }

    void OnBeginDragAction(SpriteDrag obj)
    {
        if (tip)
        {
            tip.SetActive(false);
        }
        if (draggingTip)
        {
            draggingTip.SetActive(true);
        }
        if (usedSprite)
        {
            m_render.sprite = usedSprite;
        }
        if (!string.IsNullOrEmpty(startDragSoundPath))
        {
            AudioManager.Instance.PlaySoundEffect(startDragSoundPath);
        }
        if (!string.IsNullOrEmpty(dragingToolSoundPath))
        {
            AudioManager.Instance.PlayMusic(dragingToolSoundPath, 1f, true, true);
        }
    }

    void OnDragAction(SpriteDrag obj)
    {
        Transform center = obj.triggerPos ? obj.triggerPos : obj.dragTarget;
        // Painters and checkers take screen coordinates, so the tip is projected through the main
        // camera.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(center.position);
        bool complete = true;
        float progress = 0;
        for (int i = 0; i < painters.Length; i++)
        {
            painters[i].Drawing(screenPos); 
            m_checkers[i].Drawing(screenPos);
            // Completion needs every checker at or above checkOverRate, not only their average.
            if (m_checkers[i].Progress < checkOverRate)
            {
                complete = false;
            }
            progress += m_checkers[i].Progress;
        }
        if (complete)
        {
            OnOver();
        }
        else
        {
            if (onProgress != null)
                onProgress(progress / painters.Length + (1 - checkOverRate));
        }
    }

    /// <summary>
    /// Runs inside a drag callback: strokes end, canDrag is cleared so no new drag can start, and
    /// onComplete fires at once, before the tool's return tween finishes.
    /// </summary>
    void OnOver()
    {
        for (int i = 0; i < painters.Length; i++)
        {
            painters[i].EndDraw();
            m_checkers[i].EndDraw();
        }
        if (!string.IsNullOrEmpty(dragingToolSoundPath))
        {
            AudioManager.Instance.StopMusicByPath(dragingToolSoundPath);
        }
        m_drag.canDrag = false;
        m_drag.BackPosition();
        m_drag.transform.localScale = Vector3.one;
        m_render.sprite = m_default;
        if (draggingTip)
        {
            draggingTip.SetActive(false);
        }
        if (onComplete != null)
        {
            onComplete.Invoke();
        }
    }


    void OnEndDragAction(SpriteDrag obj)
    {
        m_render.sprite = m_default;
        for (int i = 0; i < painters.Length; i++)
        {
            painters[i].EndDraw();
            m_checkers[i].EndDraw();
        }
        if (!string.IsNullOrEmpty(dragingToolSoundPath))
        {
            AudioManager.Instance.StopMusicByPath(dragingToolSoundPath);
        }  
    }
}
