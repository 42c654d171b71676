// Stands in for Unity's UnityEngine.Events (UnityAction, UnityEvent): listeners kept in a plain List.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Shared listener list; Instantiate copies the list and rebinds delegates into the copied tree.
    [Serializable]
    public abstract class UnityEventCalls<D> where D : Delegate
    {
        List<D> m_Calls = new List<D>();
        public void AddListener(D call) { m_Calls.Add(call); }
        protected D[] Calls() { return m_Calls.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventCalls<UnityAction>
    {
        public void Invoke() { foreach (UnityAction c in Calls()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventCalls<UnityAction<T0>>
    {
        public void Invoke(T0 a) { foreach (UnityAction<T0> c in Calls()) c(a); }
    }
}
