using UnityEngine;

/// <summary>
/// Taps on 2D colliders: a press and release on the same collider sends OnClick(TouchEvent)
/// upwards from the object hit.
/// </summary>
public class SpriteLayerInputManager : MonoBehaviour
{
    public class TouchEvent
    {
        public GameObject pointerOnObject;
    }

    private GameObject m_PressObject;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_PressObject = HitObject();
        }

        if (Input.GetMouseButtonUp(0))
        {
            GameObject hit = HitObject();
            if (hit && hit == m_PressObject)
            {
                TouchEvent evt = new TouchEvent();
                evt.pointerOnObject = hit;
                hit.SendMessageUpwards("OnClick", evt, SendMessageOptions.DontRequireReceiver);
            }
            m_PressObject = null;
        }
    }

    GameObject HitObject()
    {
        Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        return hit ? hit.gameObject : null;
    }
}
