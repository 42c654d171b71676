// Stands in for Unity's coroutines (yield instructions, Coroutine) and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Like Unity: an IEnumerator that keeps the coroutine waiting while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal float m_ResumeTime;
		internal bool m_EndOfFrame, m_Done;
		internal Coroutine m_WaitFor;
		internal int m_LastFrame;
		internal Coroutine() { }
	}

	public static partial class Engine
	{
		class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
		}

		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			// Nothing here checks that the owner is active, and Advance then ends the coroutine
			// silently; Unity's StartCoroutine on an inactive object logs an error and starts
			// nothing.
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		// Runs the coroutine until its next wait; a yielded IEnumerator (CustomYieldInstruction too) runs nested.
		static void Advance(Coroutine c)
		{
			c.m_LastFrame = Time.frameCount;
			c.m_EndOfFrame = false;
			c.m_WaitFor = null;
			c.m_ResumeTime = 0;
			while (!c.m_Done)
			{
				if (!c.m_Owner || !c.m_Owner.m_GameObject.activeInHierarchy) { Finish(c); return; }
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); Finish(c); return; }
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null) { c.m_ResumeTime = Time.time + ws.m_Seconds; return; }
				if (y is WaitForEndOfFrame) { c.m_EndOfFrame = true; return; }
				Coroutine other = y as Coroutine;
				if (other != null) { if (!other.m_Done) { c.m_WaitFor = other; return; } continue; }
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { c.m_Stack.Push(nested); continue; }
				return; // null or anything else: next frame
			}
		}

		static void Finish(Coroutine c)
		{
			if (c.m_Done) return;
			c.m_Done = true;
			s_Coroutines.Remove(c);
			foreach (Coroutine w in s_Coroutines.ToArray())
				if (w.m_WaitFor == c && !w.m_Done) Advance(w);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				if (endOfFrame ? !c.m_EndOfFrame : c.m_EndOfFrame || c.m_LastFrame == Time.frameCount
					|| Time.time < c.m_ResumeTime - 1e-5f || (c.m_WaitFor != null && !c.m_WaitFor.m_Done)) continue;
				Advance(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (ReferenceEquals(c.m_Owner, owner))
				{
					c.m_Done = true;
					s_Coroutines.Remove(c);
				}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.target = target;
			e.method = method;
			e.time = Time.time + time;
			e.repeat = repeat;
			s_Invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour target)
		{
			s_Invokes.RemoveAll(e => ReferenceEquals(e.target, target));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e) || Time.time < e.time - 1e-5f) continue;
				if (!e.target) { s_Invokes.Remove(e); continue; }
				if (e.repeat > 0) e.time += e.repeat; else s_Invokes.Remove(e);
				MethodInfo m = FindMessage(e.target.GetType(), e.method, null);
				if (m == null) Print("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
				else Call(e.target, m, null);
			}
		}
	}
}
