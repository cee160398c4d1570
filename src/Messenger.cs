/*
 * Lets scripts talk by event name. AddListener chains each handler onto the delegate stored under
 * its name, and Broadcast fetches that chain and calls it with zero, one or three arguments.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// Messages by name: Broadcast calls every listener of the message, and a message nobody listens
/// to does nothing. MessengerHelper empties the table after each scene load.
/// </summary>
static public class Messenger {
	static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	static void addListener(string eventType, Delegate handler){
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		// Combining with a missing entry gives the handler alone. Adding a handler twice calls it
		// twice, and mixing delegate types under one name throws ArgumentException.
		eventTable[eventType] = Delegate.Combine(d, handler);
	}
	static public void AddListener(string eventType, Callback handler){
		addListener(eventType, handler);
	}
	static public void AddListener<T>(string eventType, Callback<T> handler){
		addListener(eventType, handler);
	}
	static public void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler){
		addListener(eventType, handler);
	}

	static Delegate listeners(string eventType){
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		return d;
	}
	/// <summary>
	/// The cast gives null when the stored type differs, so a broadcast with the wrong argument
	/// types does nothing.
	/// </summary>
	static public void Broadcast(string eventType){
		(listeners(eventType) as Callback)?.Invoke();
	}
	static public void Broadcast<T>(string eventType, T arg1){
		(listeners(eventType) as Callback<T>)?.Invoke(arg1);
	}
	static public void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3){
		(listeners(eventType) as Callback<T, U, V>)?.Invoke(arg1, arg2, arg3);
	}

	static public void Cleanup(){
		eventTable.Clear();
	}
}
