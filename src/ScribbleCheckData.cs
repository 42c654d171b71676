using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The check points of a zone to scribble or fill, in the local space of this object (or of the
/// container the zone's tool fills). gridSize is in pixels: a point counts as reached within
/// gridSize.x * 0.01 local units.
/// </summary>
public class ScribbleCheckData : MonoBehaviour
{
    public Vector2 gridSize = new Vector2(50f, 50f);
    public List<Vector2> checkPoints = new List<Vector2>();
}
