// Stands in for Unity's MonoBehaviour: coroutines, Invoke and print (lifecycle calls come from Engine).
using System;
using System.Collections;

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
			return Engine.StartCoroutine(this, routine);
		}
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this); }

		public static void print(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}
}
