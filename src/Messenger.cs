using System;
using System.Collections.Generic;

/// <summary>
/// Events by name: listeners added for a name are called when it is dispatched.
/// </summary>
public static class Messenger
{
	private static Dictionary<string, Action> s_events = new Dictionary<string, Action>();

	public static void AddListener(string eventName, Action listener)
	{
		Action current;
		s_events.TryGetValue(eventName, out current);
		s_events[eventName] = current + listener;
	}

	public static void DispatchEvent(string eventName)
	{
		Action listeners;
		if (s_events.TryGetValue(eventName, out listeners) && listeners != null)
		{
			listeners();
		}
	}
}
