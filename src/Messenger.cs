using System;
using System.Collections.Generic;

/// <summary>
/// Events by name: listeners added for a name are called when it is dispatched.
/// </summary>
public static class Messenger
{
	private static Dictionary<string, Action> m_events = new Dictionary<string, Action>();

	public static void AddListener(string eventName, Action listener)
	{
		Action current;
		m_events.TryGetValue(eventName, out current);
		m_events[eventName] = current + listener;
	}

	public static void DispatchEvent(string eventName)
	{
		Action listeners;
		if (m_events.TryGetValue(eventName, out listeners) && listeners != null)
		{
			listeners();
		}
	}
}
