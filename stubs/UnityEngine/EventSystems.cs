// Stands in for Unity's UnityEngine.EventSystems: handler interfaces, event data, ExecuteEvents, EventSystem.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public bool used;
        public BaseEventData(EventSystem eventSystem) { }
        public GameObject selectedObject { get { return EventSystem.current.currentSelectedGameObject; } }
        public void Use() { used = true; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
        public float distance;
        public bool isValid { get { return gameObject != null; } }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public int pointerId;
        public Vector2 position, pressPosition, delta;
        public InputButton button;
        public GameObject pointerPress, pointerDrag, pointerEnter, rawPointerPress;
        public int clickCount;
        public float clickTime;
        public bool dragging, eligibleForClick;
        public RaycastResult pointerCurrentRaycast, pointerPressRaycast;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Camera pressEventCamera { get { return Camera.main; } }
        public Camera enterEventCamera { get { return Camera.main; } }
        public bool IsPointerMoving() { return delta.sqrMagnitude > 0; }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);
        static T P<T>(BaseEventData d) where T : BaseEventData { return (T)d; }
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown(P<PointerEventData>(d));
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp(P<PointerEventData>(d));
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick(P<PointerEventData>(d));
        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter(P<PointerEventData>(d));
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit(P<PointerEventData>(d));
        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag(P<PointerEventData>(d));
        public static readonly EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag(P<PointerEventData>(d));
        public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag(P<PointerEventData>(d));

        // Components of go that take T: enabled behaviours (or non-behaviours) on an active object.
        static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            List<T> list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (c is T && (b == null || b.isActiveAndEnabled)) list.Add(c as T);
            }
            return list;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : class, IEventSystemHandler { return Handlers<T>(go).Count > 0; }

        public static GameObject GetEventHandler<T>(GameObject root) where T : class, IEventSystemHandler
        {
            for (Transform t = root != null ? root.transform : null; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : class, IEventSystemHandler
        {
            List<T> list = Handlers<T>(target);
            foreach (T h in list) functor(h, eventData);
            return list.Count > 0;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> functor) where T : class, IEventSystemHandler
        {
            GameObject go = GetEventHandler<T>(root);
            if (go != null) Execute(go, eventData, functor);
            return go;
        }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        internal static GameObject s_Over;
        GameObject m_Selected;

        static EventSystem() { Engine.onReset += () => { s_Current = null; s_Over = null; }; }

        // The scene's event system; one is made when the scene has none, as every Unity scene has one.
        public static EventSystem current
        {
            get
            {
                if (s_Current == null) s_Current = Object.FindObjectOfType<EventSystem>();
                if (s_Current == null) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
            set { s_Current = value; }
        }

        public GameObject currentSelectedGameObject { get { return m_Selected; } }
        public void SetSelectedGameObject(GameObject go) { m_Selected = go; }
        public void SetSelectedGameObject(GameObject go, BaseEventData data) { m_Selected = go; }

        // True while the host's pointer is on a UI object (a Graphic that takes raycasts, or its child).
        public bool IsPointerOverGameObject() { return s_Over != null; }
        public bool IsPointerOverGameObject(int pointerId) { return s_Over != null; }
    }
}
