using UnityEngine;

/// <summary>
/// The part of the world the main camera shows, in world units.
/// </summary>
public class SpriteMapViewport : MonoBehaviour
{
    public Rect viewPort
    {
        get
        {
            Camera cam = Camera.main;
            float height = cam.orthographicSize * 2f;
            float width = height * cam.aspect;
            Vector3 pos = cam.transform.position;
            return new Rect(pos.x - width * 0.5f, pos.y - height * 0.5f, width, height);
        }
    }
}
