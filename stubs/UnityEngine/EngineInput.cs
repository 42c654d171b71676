// Stands in for the Unity input module: the host's Tap, Drag and PressKey, delivered like uGUI's EventSystem.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        static Vector2 ScreenOf(GameObject go) { return Camera.ToScreen(Camera.main, go.transform.position); }

        // An inactive object, or a Graphic with raycastTarget off, takes no pointer events (as in Unity).
        static bool Takes(GameObject go)
        {
            Graphic g = go.GetComponent<Graphic>();
            return go.activeInHierarchy && (g == null || g.raycastTarget);
        }

        static PointerEventData Press(GameObject go, Vector2 pos, bool hit)
        {
            Input.mousePosition = pos;
            Input.SetMouse(0, true);
            PointerEventData e = new PointerEventData()
            {
                position = pos, eligibleForClick = true
            };
            if (!hit) return e;
            ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
            return e;
        }

        static void Release(GameObject go, PointerEventData e, bool hit)
        {
            Input.SetMouse(0, false);
            e.delta = Vector2.zero;
            if (!hit) return;
            ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler);
            if (e.eligibleForClick) ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerClickHandler);
            if (e.dragging) ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.endDragHandler);
            e.dragging = false;
        }

        // Frame A: press (IPointerDownHandler); frame B: release (IPointerUpHandler, IPointerClickHandler).
        public static void Tap(GameObject go)
        {
            bool hit = Takes(go);
            PointerEventData e = Press(go, ScreenOf(go), hit);
            Step();
            Release(go, e, hit);
            Step();
        }

        // Press and IBeginDragHandler at go, `steps` frames of IDragHandler moving to worldTo, then
        // IPointerUpHandler and IEndDragHandler (uGUI's order); no click after a drag.
        public static void Drag(GameObject go, Vector3 worldTo, int steps = 10)
        {
            bool hit = Takes(go);
            Vector2 from = ScreenOf(go), to = Camera.ToScreen(Camera.main, worldTo);
            PointerEventData e = Press(go, from, hit);
            if (hit)
            {
                e.eligibleForClick = false;
                e.dragging = true;
                ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.beginDragHandler);
            }
            Step();
            for (int i = 1; i <= steps; i++)
            {
                Vector2 p = Vector2.Lerp(from, to, (float)i / steps);
                e.delta = p - e.position;
                e.position = p;
                Input.mousePosition = p;
                if (hit) ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.dragHandler);
                Step();
            }
            Release(go, e, hit);
            Step();
        }

        // GetKeyDown(key) is true during the one frame this runs.
        public static void PressKey(KeyCode key)
        {
            Input.SetKey(key);
            Step();
        }
    }
}
