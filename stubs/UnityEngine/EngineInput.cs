// Stands in for the Unity input module: the host's Tap, Drag and PressKey, delivered like uGUI's EventSystem.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        static Vector2 ScreenOf(GameObject go) { return Camera.ToScreen(Camera.main, go.transform.position); }

        // Where the pointer meets go's plane: the raycast result that handlers read.
        static RaycastResult Hit(GameObject go, Vector2 pos)
        {
            Camera cam = Camera.main;
            float camZ = cam != null ? cam.transform.position.z : -10;
            Vector3 w = Camera.ToWorld(cam, new Vector3(pos.x, pos.y, go.transform.position.z - camZ));
            return new RaycastResult { gameObject = go, worldPosition = w, screenPosition = pos, distance = w.z - camZ };
        }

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
            EventSystem.s_Over = hit && go.transform is RectTransform ? go : null;
            PointerEventData e = new PointerEventData(null)
            {
                position = pos, pressPosition = pos, clickCount = 1, clickTime = Time.time, eligibleForClick = true, rawPointerPress = go
            };
            e.pointerCurrentRaycast = e.pointerPressRaycast = Hit(go, pos);
            if (!hit) return e;
            e.pointerPress = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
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
            EventSystem.s_Over = null;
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
                e.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
                e.dragging = true;
                ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.beginDragHandler);
            }
            Step();
            for (int i = 1; i <= steps; i++)
            {
                Vector2 p = Vector2.Lerp(from, to, (float)i / steps);
                e.delta = p - e.position;
                e.position = p;
                e.pointerCurrentRaycast = Hit(go, p);
                Input.mousePosition = p;
                if (hit) ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.dragHandler);
                Step();
            }
            Release(go, e, hit);
            Step();
            EventSystem.s_Over = null;
        }

        // GetKeyDown(key) is true during the one frame this runs (GetKeyUp the frame after).
        public static void PressKey(KeyCode key)
        {
            Input.SetKey(key, true);
            Step();
            Input.SetKey(key, false);
        }
    }
}
