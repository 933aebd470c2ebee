/*
 * Lets objects that hold no reference to each other pass events: AddListener stores a handler
 * under each given enum value or under a string, Broadcast calls each stored handler whose
 * delegate type matches the arguments, on the caller's thread and before returning, and
 * RemoveListener takes a handler out. All state is one static table, shared by the whole game
 * until Cleanup empties it. A handler hears only broadcasts sent after it is added; earlier
 * broadcasts are not kept.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// Synchronous event hub keyed by enum values or strings. An event without listeners is no error;
/// a listener whose signature differs from the broadcast is skipped.
/// </summary>
public static class Messenger
{
	/// <summary>
	/// Keys are boxed enum values or strings. A boxed enum equals only a value of the same enum
	/// type, so two enums with equal numbers stay separate events, while strings match by content.
	/// </summary>
	private static Dictionary<object, List<Delegate>> _eventTable = new Dictionary<object, List<Delegate>>();

	/// <summary>
	/// Each enum given registers the handler under that event, so one handler can hear several
	/// events; with none given nothing is added.
	/// </summary>
	public static void AddListener(Callback handler, params Enum[] types) { Add(handler, types); }
	public static void AddListener<T>(Callback<T> handler, params Enum[] types) { Add(handler, types); }
	public static void AddListener<T, U>(Callback<T, U> handler, params Enum[] types) { Add(handler, types); }
	public static void AddListener<T, U, V>(Callback<T, U, V> handler, params Enum[] types) { Add(handler, types); }
	public static void AddListener(Callback handler, string eventType) { Add(handler, eventType); }
	public static void AddListener<T>(Callback<T> handler, string eventType) { Add(handler, eventType); }
	public static void AddListener<T, U>(Callback<T, U> handler, string eventType) { Add(handler, eventType); }
	public static void AddListener<T, U, V>(Callback<T, U, V> handler, string eventType) { Add(handler, eventType); }

	public static void RemoveListener(Callback handler, params Enum[] types) { Remove(handler, types); }
	public static void RemoveListener<T>(Callback<T> handler, params Enum[] types) { Remove(handler, types); }
	public static void RemoveListener<T, U>(Callback<T, U> handler, params Enum[] types) { Remove(handler, types); }
	public static void RemoveListener<T, U, V>(Callback<T, U, V> handler, params Enum[] types) { Remove(handler, types); }
	public static void RemoveListener(Callback handler, string eventType) { Remove(handler, eventType); }
	public static void RemoveListener<T>(Callback<T> handler, string eventType) { Remove(handler, eventType); }
	public static void RemoveListener<T, U>(Callback<T, U> handler, string eventType) { Remove(handler, eventType); }
	public static void RemoveListener<T, U, V>(Callback<T, U, V> handler, string eventType) { Remove(handler, eventType); }

	/// <summary>
	/// The cast to object picks the private overload; without it the call would resolve to this
	/// same method and recurse.
	/// </summary>
	public static void Broadcast(Enum eventType) { Broadcast((object)eventType); }
	public static void Broadcast(string eventType) { Broadcast((object)eventType); }

	private static void Broadcast(object eventType)
	{
		// A listener that throws stops the loop, so the listeners after it miss this broadcast.
		foreach (Delegate d in Listeners(eventType)) { (d as Callback)?.Invoke(); }
	}

	public static void Broadcast<T>(Enum eventType, T arg1) { Broadcast<T>((object)eventType, arg1); }
	public static void Broadcast<T>(string eventType, T arg1) { Broadcast<T>((object)eventType, arg1); }

	private static void Broadcast<T>(object eventType, T arg1)
	{
		// Only delegates stored as exactly Callback<T> run: for example, a listener added as
		// Callback<object> misses a Broadcast<string>.
		foreach (Delegate d in Listeners(eventType)) { (d as Callback<T>)?.Invoke(arg1); }
	}

	public static void Broadcast<T, U>(Enum eventType, T arg1, U arg2) { Broadcast<T, U>((object)eventType, arg1, arg2); }
	public static void Broadcast<T, U>(string eventType, T arg1, U arg2) { Broadcast<T, U>((object)eventType, arg1, arg2); }

	private static void Broadcast<T, U>(object eventType, T arg1, U arg2)
	{
		foreach (Delegate d in Listeners(eventType)) { (d as Callback<T, U>)?.Invoke(arg1, arg2); }
	}

	public static void Broadcast<T, U, V>(Enum eventType, T arg1, U arg2, V arg3) { Broadcast<T, U, V>((object)eventType, arg1, arg2, arg3); }
	public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3) { Broadcast<T, U, V>((object)eventType, arg1, arg2, arg3); }

	private static void Broadcast<T, U, V>(object eventType, T arg1, U arg2, V arg3)
	{
		foreach (Delegate d in Listeners(eventType)) { (d as Callback<T, U, V>)?.Invoke(arg1, arg2, arg3); }
	}

	/// <summary>Drops every listener, as a new start of the game does.</summary>
	public static void Cleanup()
	{
		_eventTable.Clear();
	}

	private static void Add(Delegate handler, params object[] types)
	{
		foreach (object type in types)
		{
			if (!_eventTable.ContainsKey(type))
			{
				_eventTable[type] = new List<Delegate>();
			}
			// Adding the same handler twice makes it run twice on each broadcast.
			_eventTable[type].Add(handler);
		}
	}

	private static void Remove(Delegate handler, params object[] types)
	{
		foreach (object type in types)
		{
			if (_eventTable.ContainsKey(type))
			{
				// List.Remove takes out only the first matching entry; the key and its list stay
				// in the table even when the list is empty.
				_eventTable[type].Remove(handler);
			}
		}
	}

	// A copy, so a listener may add or remove listeners, or broadcast again, while this one runs.
	private static List<Delegate> Listeners(object eventType)
	{
		List<Delegate> list;
		// A listener removed during a broadcast still runs in that broadcast, because the loop
		// walks the copy.
		return _eventTable.TryGetValue(eventType, out list) ? new List<Delegate>(list) : new List<Delegate>();
	}
}
