/*
 * Keeps a UGUIDrag target on the straight segment between two transforms on every move. The axis
 * along which the endpoints differ more is chosen, and the target's coordinate on that axis is
 * clamped between them. The other coordinate is then interpolated along the line. For example,
 * with endpoints (0,0) and (2,4) the vertical branch runs: a target dragged to y 5 is clamped to y
 * 4 and gets x = 2 * 4 / 4 = 2, and one at y 2 gets x 1.
 */
using UnityEngine;

public class UGUIDragLine : MonoBehaviour
{
    UGUIDrag m_Drag;
    public Transform dragStartPos;
    public Transform dragEndPos;
    void Start()
    {
        m_Drag = GetComponent<UGUIDrag>();
        m_Drag.OnDragMoveAction += OnDragAction;
    }

    void OnDragAction(UGUIDrag obj)
    {
        if (!dragStartPos || !dragEndPos)
        {
            return;
        }

        // Starts from the target's own position, so z is kept unchanged.
        Vector3 pos = m_Drag.dragTarget.position;
        if (Mathf.Abs(dragStartPos.position.y - dragEndPos.position.y) > Mathf.Abs(dragStartPos.position.x - dragEndPos.position.x)) //垂直方向
        {
            // Endpoints are ordered by y so Mathf.Clamp gets a valid min and max whichever way the
            // ends were assigned.
            var start = dragStartPos.position.y < dragEndPos.position.y ? dragStartPos : dragEndPos;
            var end = dragStartPos.position.y > dragEndPos.position.y ? dragStartPos : dragEndPos;
            float clampY = Mathf.Clamp(m_Drag.dragTarget.position.y, start.position.y, end.position.y);
            // Guards the division; when the span is zero, the free coordinate is left where it was
            // dragged.
            if ((end.position.y - start.position.y) != 0)
                pos.x = (end.position.x - start.position.x) * (clampY - start.position.y) / (end.position.y - start.position.y)
                    + start.transform.position.x;
            pos.y = clampY;
        }
        else //水平方向
        {
            var start = dragStartPos.position.x < dragEndPos.position.x ? dragStartPos : dragEndPos;
            var end = dragStartPos.position.x > dragEndPos.position.x ? dragStartPos : dragEndPos;
            float clampX = Mathf.Clamp(m_Drag.dragTarget.position.x, start.position.x, end.position.x);
            if ((end.position.x - start.position.x) != 0 )
                pos.y = (end.position.y - start.position.y) * (clampX - start.position.x) / (end.position.x - start.position.x) 
                    + start.transform.position.y;
            pos.x = clampX;
        }
        m_Drag.dragTarget.position = pos;
    }
}
