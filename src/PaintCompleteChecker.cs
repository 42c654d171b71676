using UnityEngine;

/// <summary>
/// Tells how much of a painter's zone has been painted: the share of the points of the
/// ScribbleCheckData on this object (local to this transform) that a stroke has passed over. Sits
/// beside the RenderTexturePainter it checks.
/// </summary>
public class PaintCompleteChecker : MonoBehaviour
{
    private ScribbleCheckData m_CheckData;
    private bool[] m_Reached;
    private int m_ReachedCount;
    private Vector2 m_Last;
    private bool m_HasLast;

    void Start()
    {
        m_CheckData = GetComponent<ScribbleCheckData>();
        m_Reached = new bool[m_CheckData.checkPoints.Count];
    }

    /// <summary>
    /// 0 to 1.
    /// </summary>
    public float Progress
    {
        get { return m_ReachedCount / (float)m_Reached.Length; }
    }

    /// <summary>
    /// Marks every point within the grid radius of the segment from the stroke's previous point.
    /// </summary>
    public void Drawing(Vector3 screenPos)
    {
        var points = m_CheckData.checkPoints;
        Vector2 local = transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(screenPos));
        Vector2 from = m_HasLast ? m_Last : local;
        Vector2 segment = local - from;
        float radius = m_CheckData.gridSize.x * 0.01f;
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
