using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class FanDesignViewController : MonoBehaviour
{
    public Transform boards;
    public Transform lines;
    public Transform gestureTip;
    public ParticleSystem completeParticle;
    public Transform tape;

    UGUIDrag m_TapeTool;
    /// <summary>
    /// Found on first access among the tape's children and cached, so `tape` must be assigned
    /// before the first read.
    /// </summary>
    public UGUIDrag tapeTool
    {
        get
        {
            if (m_TapeTool == null)
            {
                m_TapeTool = tape.GetComponentInChildren<UGUIDrag>();
            }
            return m_TapeTool;
        }
    }

    public Transform pen;

    UGUIDrag m_PenTool;
    public UGUIDrag penTool
    {
        get
        {
            if (m_PenTool == null)
            {
                m_PenTool = pen.GetComponentInChildren<UGUIDrag>();
            }
            return m_PenTool;
        }
    }

    ScribbleTool m_PenScribbleTool;
    public ScribbleTool penScribbleTool
    {
        get
        {
            if (m_PenScribbleTool == null)
            {
                m_PenScribbleTool = pen.GetComponentInChildren<ScribbleTool>();
            }
            return m_PenScribbleTool;
        }
    }
    public Transform saw;

    UGUIDrag m_SawTool;
    public UGUIDrag sawTool
    {
        get
        {
            if (m_SawTool == null)
            {
                m_SawTool = saw.GetComponentInChildren<UGUIDrag>();
            }
            return m_SawTool;
        }
    }

    EraserTool m_EraserTool;
    /// <summary>
    /// Looked up under the saw, not the pen, because erasing happens during the cut phase.
    /// </summary>
    public EraserTool eraserTool
    {
        get
        {
            if (m_EraserTool == null)
            {
                m_EraserTool = saw.GetComponentInChildren<EraserTool>();
            }
            return m_EraserTool;
        }
    }

    /// <summary>
    /// Index of the current child of `lines`: 0 to 3 while measuring, visited 0, 2, 3, 1 while
    /// sawing.
    /// </summary>
    int m_LineStep;

    /// <summary>
    /// Resting local positions captured in Start; the tools slide back here with DOLocalMove when
    /// their phase ends.
    /// </summary>
    Vector3 m_PenPos;
    Vector3 m_TapePos;
    Vector3 m_SawPos;

    float m_TweenDuring = 0.7f;

    void Start()
    {
        // Local positions are stored because the return tweens use DOLocalMove, while the fly-in
        // tweens use world-space DOMove.
        m_PenPos = pen.localPosition;
        m_TapePos = tape.localPosition;
        m_SawPos = saw.localPosition;
    }

    public void StartGame()
    {
        m_LineStep = 0;
        StartCoroutine(ShowTape());
        AudioManager.Instance.PlaySoundEffect("InGame/FanDIY/1 - Measure_wood", 1f, 0.5f);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_open", 1f, 0.5f);
    }

    IEnumerator ShowTape()
    {
        // Kept disabled during the fly-in so the tape can't be dragged mid-tween; re-enabled only
        // after the move completes.
        tapeTool.enabled = false;
        tape.gameObject.SetActive(true);
        // Slides the tape's draggable part back to anchored x 270 before each new measurement.
        ResetTapeTool();
        yield return new WaitForSeconds(0.5f);

        var line = lines.GetChild(m_LineStep);
        var start = line.FindChild("Start");

        if (m_LineStep == 2)
        {
            tape.transform.DOLocalRotate(new Vector3(0f, 0f, 85.12f), m_TweenDuring).SetEase(Ease.OutCubic);
        }
        else if (m_LineStep == 3)
        {
            tape.transform.DOLocalRotate(new Vector3(0f, 0f, 273.5f), m_TweenDuring).SetEase(Ease.OutCubic);
        }

        yield return tape.transform.DOMove(start.position, m_TweenDuring).SetEase(Ease.OutCubic).WaitForCompletion();
        tapeTool.enabled = true;
        tapeTool.GetComponent<Graphic>().raycastTarget = true;
        // Start and End of the current line are handed to the tape's UGUIDragLine before the drag
        // is allowed.
        var dragLine = tapeTool.GetComponent<UGUIDragLine>();
        dragLine.dragStartPos = start;
        dragLine.dragEndPos = line.FindChild("End");
        // Removing before adding keeps exactly one subscription, even though ShowTape runs once
        // per line.
        tapeTool.OnDragAction -= OnTapeDrag;
        tapeTool.OnDragAction += OnTapeDrag;
        tapeTool.OnBeginDragAction -= OnBeginDragTool;
        tapeTool.OnBeginDragAction += OnBeginDragTool;

        // Kills the previous looping hint tween without completing it, so the old loop doesn't
        // fight the new one.
        gestureTip.DOKill(false);
        gestureTip.gameObject.SetActive(true);
        gestureTip.position = start.position;
        // Loops forever from start to end every second until OnBeginDragTool kills it.
        gestureTip.DOMove(dragLine.dragEndPos.position, 1f).SetLoops(-1, LoopType.Restart);
    }

    /// <summary>
    /// Shared begin-drag handler for tape, pen and saw: it hides the hint as soon as the player
    /// grabs any tool.
    /// </summary>
    void OnBeginDragTool(UGUIDrag drager, UnityEngine.EventSystems.PointerEventData evt)
    {
        gestureTip.DOKill(false);
        gestureTip.gameObject.SetActive(false);
        AudioManager.Instance.PlaySoundEffect("Tools/comm_pick", 1f, 0f);
    }

    void OnTapeDrag(UGUIDrag drager, UnityEngine.EventSystems.PointerEventData evt)
    {
        var line = lines.GetChild(m_LineStep);
        var end = line.FindChild("End");

        // The measure counts as done once the dragged target is within 0.01 world units of End,
        // comparing x and y only.
        if (Vector2.Distance(drager.dragTarget.position, end.position) < 0.01f)
        {
            AudioManager.Instance.PlaySoundEffect("Tools/comm_place", 1f, 0f);

            // Disabling and unsubscribing stop later drag events from starting ShowPen a second
            // time for the same line.
            tapeTool.enabled = false;
            tapeTool.OnDragAction -= OnTapeDrag;
            tapeTool.dragTarget.DOMove(end.position, 0.2f);

            StartCoroutine(ShowPen());
        }
    }

    /// <summary>
    /// The pen runs in reverse: it starts at "LineEnd" and is dragged to "LineStart".
    /// </summary>
    IEnumerator ShowPen()
    {
        pen.gameObject.SetActive(true);
        penTool.enabled = false;
        penScribbleTool.enabled = false;

        var line = lines.GetChild(m_LineStep);
        var end = line.FindChild("LineEnd");

        AudioManager.Instance.PlaySoundEffect("UI/pop_up_open", 1f, 0f);
        yield return pen.transform.DOMove(end.position, m_TweenDuring).SetEase(Ease.OutCubic).WaitForCompletion();

        penScribbleTool.enabled = true;
        penScribbleTool.SetDragEnable(true);
        // Points the scribble at this line's painter, so the drawing lands on the current line
        // only.
        penScribbleTool.painterCanvas = line.GetComponent<RenderTexturePainter>();

        penTool.enabled = true;
        penTool.GetComponent<Graphic>().raycastTarget = true;
        var dragLine = penTool.GetComponent<UGUIDragLine>();
        dragLine.dragStartPos = end;
        dragLine.dragEndPos = line.FindChild("LineStart");

        penTool.OnDragAction -= OnPenDrag;
        penTool.OnDragAction += OnPenDrag;
        penTool.OnBeginDragAction -= OnBeginDragTool;
        penTool.OnBeginDragAction += OnBeginDragTool;

        gestureTip.DOKill(false);
        gestureTip.gameObject.SetActive(true);
        gestureTip.position = end.position;
        gestureTip.DOMove(dragLine.dragEndPos.position, 1f).SetLoops(-1, LoopType.Restart);
    }

    void OnPenDrag(UGUIDrag drager, UnityEngine.EventSystems.PointerEventData evt)
    {
        var line = lines.GetChild(m_LineStep);
        var start = line.FindChild("LineStart");

        if (Vector2.Distance(drager.dragTarget.position, start.position) < 0.01f)
        {
            AudioManager.Instance.PlaySoundEffect("Tools/comm_place", 1f, 0f);

            penTool.enabled = false;
            penTool.OnDragAction -= OnPenDrag;
            penTool.dragTarget.DOMove(start.position, 0.2f);
            // Marks the current line's scribble complete on its painter before the pen slides
            // home.
            penScribbleTool.painterCanvas.ShowScribbleComplete();

            AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1f, 0f);
            pen.DOLocalMove(m_PenPos, m_TweenDuring).SetEase(Ease.InCubic);

            m_LineStep++;
            if (m_LineStep == 4)
            {
                MeasureOver();
            }
            else
            {
                StartCoroutine(ShowTape());
            }
        }
    }

    /// <summary>
    /// Sends the tape home after a 0.5 s delay; the index goes back to 0 and sawing starts only
    /// when that tween completes.
    /// </summary>
    void MeasureOver()
    {
        ResetTapeTool();
        AudioManager.Instance.PlaySoundEffect("Effect/6 - Great job", 1f, 0f);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1f, 0f);
        tape.DOLocalMove(m_TapePos, m_TweenDuring).SetEase(Ease.InCubic).SetDelay(0.5f).OnComplete(() =>
        {
            m_LineStep = 0;
            StartCoroutine(ShowSaw(0f));
            AudioManager.Instance.PlaySoundEffect("InGame/FanDIY/2 - Cut_them", 1f, 0.5f);
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_open", 1f, 0f);
        });
    }

    void ResetTapeTool()
    {
        (tapeTool.transform as RectTransform).DOAnchorPosX(270f, 0.5f);
    }

    /// <summary>
    /// Cuts after the first wait 0.2 s; MeasureOver passes 0 so the first cut starts at once.
    /// </summary>
    IEnumerator ShowSaw(float delay = 0.2f)
    {
        saw.gameObject.SetActive(true);
        sawTool.enabled = false;
        eraserTool.enabled = false;
        yield return new WaitForSeconds(delay);


        var line = lines.GetChild(m_LineStep);
        var start = line.FindChild("LineStart");

        if (m_LineStep == 2)
        {
            saw.transform.DOLocalRotate(new Vector3(0f, 0f, 353.9f), m_TweenDuring).SetEase(Ease.OutCubic);
        }
        else if (m_LineStep == 3)
        {
            saw.transform.DOLocalRotate(new Vector3(0f, 0f, 3.82f), m_TweenDuring).SetEase(Ease.OutCubic);
        }
        else if (m_LineStep == 1)
        {
            saw.transform.DOLocalRotate(new Vector3(0f, 0f, 90f), m_TweenDuring).SetEase(Ease.OutCubic);
        }

        yield return saw.transform.DOMove(start.position, m_TweenDuring).SetEase(Ease.OutCubic).WaitForCompletion();

        eraserTool.enabled = true;
        eraserTool.SetDragEnable(true);
        // The eraser gets a one-element array holding the line's painter, switched to erase mode.
        eraserTool.painterCanvas = new RenderTexturePainter[] { line.GetComponent<RenderTexturePainter>() };
        eraserTool.painterCanvas[0].isErase = true;

        sawTool.enabled = true;
        sawTool.GetComponent<Graphic>().raycastTarget = true;
        var dragLine = sawTool.GetComponent<UGUIDragLine>();
        dragLine.dragEndPos = line.FindChild("LineEnd");
        dragLine.dragStartPos = start;
        sawTool.OnDragAction -= OnSawDrag;
        sawTool.OnDragAction += OnSawDrag;
        sawTool.OnBeginDragAction -= OnBeginDragTool;
        sawTool.OnBeginDragAction += OnBeginDragTool;

        gestureTip.DOKill(false);
        gestureTip.gameObject.SetActive(true);
        gestureTip.position = start.position;
        gestureTip.DOMove(dragLine.dragEndPos.position, 1f).SetLoops(-1, LoopType.Restart);
    }

    void OnSawDrag(UGUIDrag drager, UnityEngine.EventSystems.PointerEventData evt)
    {
        var line = lines.GetChild(m_LineStep);
        var end = line.FindChild("LineEnd");

        if (Vector2.Distance(drager.dragTarget.position, end.position) < 0.01f)
        {
            AudioManager.Instance.PlaySoundEffect("Tools/comm_place", 1f, 0f);

            sawTool.enabled = false;
            sawTool.OnDragAction -= OnSawDrag;
            sawTool.dragTarget.DOMove(end.position, 0.2f);
            // Clears the current line's canvas once the cut reaches its end.
            eraserTool.painterCanvas[0].ClearCanvas();

            // Stops the particle system found under the dragged tool once the cut is done.
            drager.GetComponentInChildren<ParticleSystem>().Stop();
            eraserTool.StopSounds();

            if (m_LineStep == 0)
            {
                m_LineStep = 2;
                StartCoroutine(ShowSaw());
            }
            else if (m_LineStep == 2)
            {
                var sp = boards.FindChild("board_4").GetComponent<SpriteRenderer>();
                // Each board jumps to a fixed local position in 0.1 s, then fades out over 0.5 s
                // after a 0.2 s delay.
                sp.transform.DOLocalMove(new Vector3(1.37f, 0.94f, 0f), 0.1f).SetEase(Ease.OutExpo);
                sp.DOFade(0, 0.5f).SetDelay(0.2f);
                m_LineStep = 3;
                StartCoroutine(ShowSaw());
            }
            else if (m_LineStep == 3)
            {
                var sp = boards.FindChild("board_3").GetComponent<SpriteRenderer>();
                sp.transform.DOLocalMove(new Vector3(1.3f, -2.25f, 0f), 0.1f).SetEase(Ease.OutExpo);
                sp.DOFade(0, 0.5f).SetDelay(0.2f);
                m_LineStep = 1;
                StartCoroutine(ShowSaw());
            }
            else
            {
                var sp = boards.FindChild("board_1").GetComponent<SpriteRenderer>();
                sp.transform.DOLocalMove(new Vector3(-1.18f, 2.51f, 0f), 0.1f).SetEase(Ease.OutExpo);
                sp.DOFade(0, 0.5f).SetDelay(0.2f);

                sp = boards.FindChild("board_2").GetComponent<SpriteRenderer>();
                sp.transform.DOLocalMove(new Vector3(-1.5f, -0.75f, 0f), 0.1f).SetEase(Ease.OutExpo);
                sp.DOFade(0, 0.5f).SetDelay(0.2f);

                AudioManager.Instance.PlaySoundEffect("Effect/2 - Great", 1f, 0f);

                AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1f, 0f);
                saw.DOLocalMove(m_SawPos, m_TweenDuring).SetEase(Ease.InCubic).OnComplete(() =>
                {
                    // After this the lazily cached tool properties point at destroyed objects, so
                    // they must not be used again.
                    Destroy(saw.gameObject);
                    Destroy(pen.gameObject);
                    Destroy(tape.gameObject);
                    AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
                    completeParticle.Play();
                    // Called by name with a 1 s delay so the celebration plays before the view
                    // changes.
                    Invoke("NextStep", 1f);
                });
            }
        }
    }

    void NextStep()
    {
        FanDiyManager.Instance.StartBuildFanView();
    }
}
