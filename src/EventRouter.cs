using System;
using System.Collections.Generic;

/// <summary>
/// Named events with a sender: drags and drop areas announce themselves and their drops to the
/// DragAndDropManager. Listeners whose object was destroyed with its scene are dropped.
/// </summary>
public static class EventRouter {

	public class Event {
		public object Sender;
	}

	private static Dictionary<string, List<Action<Event>>> listeners = new Dictionary<string, List<Action<Event>>>();

	public static void Subscribe (string name, Action<Event> listener) {
		if(!listeners.ContainsKey(name)) {
			listeners[name] = new List<Action<Event>>();
		}
		listeners[name].Add(listener);
	}

	public static void Publish (string name, object sender) {
		if(!listeners.ContainsKey(name))
			return;
		Event evt = new Event();
		evt.Sender = sender;
		foreach(Action<Event> listener in listeners[name].ToArray()) {
			UnityEngine.Object owner = listener.Target as UnityEngine.Object;
			if(listener.Target is UnityEngine.Object && owner == null) {
				listeners[name].Remove(listener);
			}
			else {
				listener(evt);
			}
		}
	}
}
