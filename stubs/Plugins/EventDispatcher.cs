// Stand-in for the store and Facebook plug-ins' event base and singleton: listeners by event name, with or
// without a CEvent, and each event delivered a frame after it is raised, never inside the call that raised it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public string name;
	public object data;
}

public class EventDispatcher : MonoBehaviour
{
	readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();
	readonly List<KeyValuePair<int, CEvent>> raised = new List<KeyValuePair<int, CEvent>>();

	public void addEventListener(string eventName, Action handler) { Listeners(eventName).Add(handler); }
	public void addEventListener(string eventName, Action<CEvent> handler) { Listeners(eventName).Add(handler); }
	public void removeEventListener(string eventName, Action<CEvent> handler) { Listeners(eventName).Remove(handler); }

	protected void dispatch(string eventName, object data)
	{
		raised.Add(new KeyValuePair<int, CEvent>(Time.frameCount, new CEvent { name = eventName, data = data }));
	}

	List<Delegate> Listeners(string eventName)
	{
		if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Delegate>();
		return listeners[eventName];
	}

	void Update()
	{
		foreach (KeyValuePair<int, CEvent> e in raised.ToArray())
		{
			if (e.Key >= Time.frameCount) continue;
			raised.Remove(e);
			foreach (Delegate handler in Listeners(e.Value.name).ToArray())
			{
				if (handler is Action) ((Action)handler)();
				else ((Action<CEvent>)handler)(e.Value);
			}
		}
	}
}

// One instance for the whole run, on an object kept across scene loads.
public class SA_Singleton<T> : EventDispatcher where T : SA_Singleton<T>
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}
