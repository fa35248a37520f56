/*
 * Created on first use as its own GameObject. Listeners are kept per event name, and delivery
 * calls SendMessage with the event name as the method, so every component on the listener's object
 * that has such a method receives the EventData.
 */
using UnityEngine;
using System.Collections.Generic;

// Events by name: each listener's object gets SendMessage(event, EventData); asyn_send delivers in a later Update.
public class EventCenter : MonoBehaviour
{
	static EventCenter _instance;
	Dictionary<string, List<Component>> _listeners = new Dictionary<string, List<Component>>();
	List<EventData> _queue = new List<EventData>();

	public static EventCenter instance()
	{
		if (_instance == null)
			_instance = new GameObject("EventCenter").AddComponent<EventCenter>();
		return _instance;
	}

	public void add(object listener, string evt)
	{
		List<Component> l;
		if (!_listeners.TryGetValue(evt, out l))
			_listeners[evt] = l = new List<Component>();
		Component c = listener as Component;
		// A listener that isn't a Component is dropped, and a repeat registration is ignored.
		if (c != null && !l.Contains(c)) l.Add(c);
	}

	// The same registration: delivery never sees a listener added during it.
	public void asyn_add(object listener, string evt)
	{
		add(listener, evt);
	}

	public void remove(object listener, string evt)
	{
		List<Component> l;
		if (_listeners.TryGetValue(evt, out l)) l.Remove(listener as Component);
	}

	public void send(object sender, string evt, object data = null)
	{
		deliver(new EventData(sender, evt, data));
	}

	public void asyn_send(object sender, string evt, object data = null)
	{
		_queue.Add(new EventData(sender, evt, data));
	}

	void Update()
	{
		List<EventData> q = _queue;
		// The queue is swapped out before delivery, so events queued by handlers wait for the next
		// Update.
		_queue = new List<EventData>();
		foreach (EventData e in q) deliver(e);
	}

	void deliver(EventData e)
	{
		List<Component> l;
		if (!_listeners.TryGetValue(e.Name, out l)) return;
		l.RemoveAll(c => c == null);
		// Destroyed components are pruned first; a snapshot is iterated and Contains is rechecked,
		// so a listener removed by an earlier handler is skipped.
		foreach (Component c in l.ToArray())
			if (c != null && l.Contains(c))
				c.gameObject.SendMessage(e.Name, e, SendMessageOptions.DontRequireReceiver);
	}
}
