// Stands in for Unity's UnityEngine.EventSystems: handler interfaces, event data, ExecuteEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>
    /// This is empty here, while Unity's BaseEventData carries the event system, the selected
    /// object and a used flag that Use() sets.
    /// </summary>
    public class BaseEventData
    {
    }

    /// <summary>
    /// Only these four fields exist here, and it is made without an EventSystem, which Unity's
    /// PointerEventData constructor requires.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta;
        public bool dragging, eligibleForClick;
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);
        static T P<T>(BaseEventData d) where T : BaseEventData { return (T)d; }
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown(P<PointerEventData>(d));
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp(P<PointerEventData>(d));
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick(P<PointerEventData>(d));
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
            // Like Unity, a handler's exception is logged and the others still run.
            foreach (T h in list)
                try { functor(h, eventData); } catch (Exception e) { Engine.LogException(e); }
            return list.Count > 0;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> functor) where T : class, IEventSystemHandler
        {
            GameObject go = GetEventHandler<T>(root);
            if (go != null) Execute(go, eventData, functor);
            return go;
        }
    }
}
