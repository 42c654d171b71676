// Stands in for Unity's Component and Behaviour.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		/// <summary>
		/// Nothing checks for destruction here; in Unity, reading gameObject or transform from a
		/// destroyed component throws MissingReferenceException.
		/// </summary>
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }
		public override string name { get { return m_GameObject == null ? base.name : m_GameObject.name; } set { if (m_GameObject == null) base.name = value; else m_GameObject.name = value; } }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null) Engine.EnabledChanged(mb);
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}
}
