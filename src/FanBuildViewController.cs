/*
 * Handles the fan-building step where dragged tools snap onto their targets. Each trigger method
 * cancels the drag and tweens the dragged object onto the collider the tool touched. On completion
 * it hands the tool's end state to FanDiyManager's UI controller. Boards are placed seven times
 * before the board tool is finished and the guide line fades away. The nail finishes in one
 * placement, and the hammer becomes clickable in place and finishes after two strikes. The board
 * and hammer counters live on this component and are never reset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FanBuildViewController : MonoBehaviour {

    /// <summary>
    /// Counts boards placed across all board triggers; the seventh ends the board tool.
    /// </summary>
    int m_BoardCount;

    public Transform fan;

    /// <summary>
    /// Kept because the click handler receives only the clicked GameObject, not the tool.
    /// </summary>
    CollisionTriggerTool m_HammerTool;
    int m_HammerClickCount;

    void Start () {
		
	}

    public void OnBoardTrigger(CollisionTriggerTool tool)
    {
        tool.CancelDrag();
        AudioManager.Instance.PlaySoundEffect("Tools/comm_place");

        Transform board = tool.drager.dragTarget;
        // Kills running tweens on the board so earlier tweens on it cannot fight the snap.
        board.DOKill();
        board.DOScale(1f, 0.5f);
        board.DOMove(tool.currentCollider.transform.position, 0.5f);
        board.DOLocalRotate(tool.currentCollider.transform.localEulerAngles, 0.5f)
            .OnComplete(() => {

                // Shows the placed board's slot, removes the hint of the same name under KeelTips,
                // and reparents the board under the tool. Destroying the collider component stops
                // that slot from triggering again, and re-enabling drag lets the next board be
                // dragged.
                tool.currentCollider.GetComponent<Renderer>().enabled = true;
                Transform keelTip = tool.currentCollider.transform.parent.FindChild("KeelTips").FindChild(tool.currentCollider.name);
                if (keelTip) {
                    Destroy(keelTip.gameObject);
                }
                board.SetParent(tool.transform);
                FanDiyManager.Instance.uiController.OnToolEnd(tool.transform);
                tool.SetDragEnable(true);
                Destroy(tool.currentCollider);
                tool.ResetStatus();

                m_BoardCount++;
                // Uses equality, so only the seventh placement ends the tool. Dragging is locked,
                // the drager is removed, and the Line child fades out over 0.5 seconds before it
                // is destroyed.
                if (m_BoardCount == 7) {
                    AudioManager.Instance.PlaySoundEffect("Effect/6 - Great job");
                    FanDiyManager.Instance.uiController.ToolComplete(tool.transform);
                    tool.SetDragEnable(false);
                    Destroy(tool.drager);

                    SpriteRenderer line = fan.FindChild("Line").GetComponent<SpriteRenderer>();
                    line.DOFade(0f, 0.5f).OnComplete(()=> {
                        Destroy(line.gameObject);
                        AudioManager.Instance.PlaySoundEffect("InGame/FanDIY/3 - Nail_them", 1f, 0.5f);
                    });
                }
            });


    }
    public void OnNailTrigger(CollisionTriggerTool tool)
    {
        tool.CancelDrag();
        AudioManager.Instance.PlaySoundEffect("Tools/comm_place");

        Transform board = tool.drager.dragTarget;
        board.DOKill();
        // The nail shrinks to 0.2 scale while moving. It is single-use, so on completion its
        // collider is disabled and its drager destroyed instead of drag being re-enabled.
        board.DOScale(0.2f, 0.5f);
        board.DOMove(tool.currentCollider.transform.position, 0.5f)
            .OnComplete(()=> {
                tool.currentCollider.GetComponent<Renderer>().enabled = true;
                board.SetParent(tool.transform);
                FanDiyManager.Instance.uiController.OnToolEnd(tool.transform);
                tool.currentCollider.enabled = false;
                tool.SetDragEnable(false);
                Destroy(tool.drager);

                if (tool.draggingTip) {
                    tool.draggingTip.SetActive(false);
                }
                FanDiyManager.Instance.uiController.ToolComplete(tool.transform);

            });
    }
    public void OnHammerTrigger(CollisionTriggerTool tool)
    {
        m_HammerTool = tool;
        tool.CancelDrag();
        AudioManager.Instance.PlaySoundEffect("Tools/comm_place");

        Transform hammer = tool.drager.dragTarget;
        hammer.DOKill();
        hammer.DOMove(tool.currentCollider.transform.position, 0.5f)
            .OnComplete(() =>
            {
                // The dragged hammer is expected to be a RectTransform. It is re-centred, placed
                // at (59, -120) and made clickable, and the drag hint gives way to its Tip child.
                RectTransform rtf = hammer as RectTransform;
                rtf.pivot = Vector2.one * 0.5f;
                rtf.anchoredPosition = new Vector2(59f, -120f);
                rtf.GetComponent<Image>().raycastTarget = true;
                EventTriggerListener.Get(rtf.gameObject).OnClick += OnClickHammer;
                if (tool.draggingTip) {
                    tool.draggingTip.SetActive(false);
                }
                tool.drager.dragTarget.FindChild("Tip").gameObject.SetActive(true);

            });

    }

    void OnClickHammer(GameObject go,PointerEventData eventData)
    {
        AudioManager.Instance.PlaySoundEffect("UI/button_common");
        // Clicks are blocked while the swing plays, so one click gives one strike; the Tip is
        // removed on the first strike.
        go.GetComponent<Image>().raycastTarget = false;
        Transform tip = go.transform.FindChild("Tip");
        if (tip) {
            Destroy(tip.gameObject);
        }
        AudioManager.Instance.PlaySoundEffect("Tools/hammer",1f, 0.1f);
        AudioManager.Instance.PlaySoundEffect("Tools/hammer", 1f, 0.4f);
        Sequence sq = DOTween.Sequence();
        // Each target z is read when its step is appended, before any step runs. The sequence
        // therefore swings to 0 and back to the starting angle twice, 0.8 seconds in all.
        sq.Append(go.transform.DOLocalRotate(new Vector3(0f, 0, 0f), 0.2f));
        sq.Append(go.transform.DOLocalRotate(new Vector3(0, 0, go.transform.localEulerAngles.z), 0.2f));
        sq.Append(go.transform.DOLocalRotate(new Vector3(0f, 0, 0f), 0.2f));
        sq.Append(go.transform.DOLocalRotate(new Vector3(0, 0, go.transform.localEulerAngles.z), 0.2f));
        sq.Play().OnComplete(() =>
        {

            // Each strike shrinks the target by 0.8, so after two strikes it is 0.64 of its size.
            m_HammerTool.currentCollider.transform.localScale *= 0.8f;

            m_HammerClickCount++;
            // The second strike finishes the hammer; before that, the click target is restored for
            // the next strike.
            if (m_HammerClickCount == 2) {
                m_HammerTool.drager.dragTarget.SetParent(m_HammerTool.transform);
                FanDiyManager.Instance.uiController.OnToolEnd(m_HammerTool.transform);
                m_HammerTool.currentCollider.enabled = false;
                m_HammerTool.SetDragEnable(false);
                Destroy(m_HammerTool.drager);
                AudioManager.Instance.PlaySoundEffect("Effect/7 - Great job 2");
                FanDiyManager.Instance.uiController.ToolComplete(m_HammerTool.transform);
            } else {
                go.GetComponent<Image>().raycastTarget = true;
            }


        });
    }
}
