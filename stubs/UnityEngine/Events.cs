// Stands in for Unity's UnityEngine.Events (UnityAction, UnityEvent): listeners kept in a plain List.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    // Shared listener list; Instantiate copies the list and rebinds delegates into the copied tree.
    [Serializable]
    public abstract class UnityEventCalls<D> : UnityEventBase where D : Delegate
    {
        List<D> m_Calls = new List<D>();
        public void AddListener(D call) { m_Calls.Add(call); }
        public void RemoveListener(D call) { m_Calls.RemoveAll(c => c.Equals(call)); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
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

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventCalls<UnityAction<T0, T1>>
    {
        public void Invoke(T0 a, T1 b) { foreach (UnityAction<T0, T1> c in Calls()) c(a, b); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventCalls<UnityAction<T0, T1, T2>>
    {
        public void Invoke(T0 a, T1 b, T2 c) { foreach (UnityAction<T0, T1, T2> f in Calls()) f(a, b, c); }
    }
}
