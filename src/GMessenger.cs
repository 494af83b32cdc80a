/*
 * Keeps one chained delegate per event. AddListener combines a handler into it, RemoveListener
 * takes one out, and Broadcast calls the chain with a single argument.
 */
using System;
using System.Collections.Generic;

public static class GMessenger
{
	static Dictionary<GameEvent, Delegate> listeners = new Dictionary<GameEvent, Delegate>();
	
	public static void AddListener<T>(GameEvent e, Action<T> handler)
	{
		Delegate d;
		listeners.TryGetValue(e, out d);
		listeners[e] = Delegate.Combine(d, handler);
	}
	
	public static void RemoveListener<T>(GameEvent e, Action<T> handler)
	{
		Delegate d;
		listeners.TryGetValue(e, out d);
		listeners[e] = Delegate.Remove(d, handler);
	}
	
	public static void Broadcast<T>(GameEvent e, T arg)
	{
		Delegate d;
		listeners.TryGetValue(e, out d);
		// A chain registered with a different T fails this cast, so Broadcast then quietly calls
		// nothing.
		Action<T> handlers = d as Action<T>;
		if (handlers != null)
			handlers(arg);
	}
}
