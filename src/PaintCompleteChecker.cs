using UnityEngine;

/// <summary>
/// Tells how much of a painter's zone has been painted: the share of checkData's points that a
/// stroke has passed over. Sits beside the RenderTexturePainter it checks.
/// </summary>
public class PaintCompleteChecker : MonoBehaviour
{
    /// <summary>
    /// The ScribbleCheckData on this object when unset; its points are local to this transform.
    /// </summary>
    public ScribbleCheckData checkData;

    private bool[] m_Reached;
    private int m_ReachedCount;
    private Vector2 m_Last;
    private bool m_HasLast;

    /// <summary>
    /// 0 to 1; a zone without points counts as done.
    /// </summary>
    public float Progress
    {
        get
        {
            if (!Data() || checkData.checkPoints.Count == 0)
            {
                return 1f;
            }
            return m_ReachedCount / (float)checkData.checkPoints.Count;
        }
    }

    bool Data()
    {
        if (checkData == null)
        {
            checkData = GetComponent<ScribbleCheckData>();
        }
        return checkData != null;
    }

    /// <summary>
    /// Marks every point within the grid radius of the segment from the stroke's previous point.
    /// </summary>
    public void Drawing(Vector3 screenPos)
    {
        if (!Data())
        {
            return;
        }
        var points = checkData.checkPoints;
        if (m_Reached == null || m_Reached.Length != points.Count)
        {
            m_Reached = new bool[points.Count];
            m_ReachedCount = 0;
        }
        Vector2 local = transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(screenPos));
        Vector2 from = m_HasLast ? m_Last : local;
        Vector2 segment = local - from;
        float radius = checkData.gridSize.x * 0.01f;
        for (int i = 0; i < points.Count; i++)
        {
            if (m_Reached[i])
            {
                continue;
            }
            float t = segment.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(points[i] - from, segment) / segment.sqrMagnitude) : 0f;
            if (Vector2.Distance(points[i], from + segment * t) < radius)
            {
                m_Reached[i] = true;
                m_ReachedCount++;
            }
        }
        m_Last = local;
        m_HasLast = true;
    }

    public void EndDraw()
    {
        m_HasLast = false;
    }
}
