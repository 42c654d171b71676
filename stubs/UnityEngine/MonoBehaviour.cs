// Stands in for Unity's MonoBehaviour: coroutines, Invoke and print (lifecycle calls come from Engine).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_EnableCalled;
		internal int m_CreatedFrame = Time.frameCount;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Engine.Print("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine, null);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMessage(GetType(), methodName, value);
			if (m == null) throw new MissingMethodException(GetType().Name, methodName);
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			Coroutine c = StartCoroutine(e);
			if (c != null) c.m_Method = methodName;
			return c;
		}
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, routine, null); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine, null); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, null, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null, null); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public static void print(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}
}
