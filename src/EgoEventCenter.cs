/*
 * Routes named events to callbacks through one static table. AddListener chains each handler onto
 * the delegate stored under its name, RemoveHandle detaches it, and SendEvent looks the delegate
 * up and invokes it with an optional value.
 */
using System.Collections.Generic;

public static class EgoEventCenter
{
	public delegate void EventHandle (object value);
	// key是事件名，value是回调委托
	private static Dictionary<string, EventHandle> eventHandles;
	
	/**
	 * 发送事件
	 */
	public static void SendEvent(string eventName){
		SendEvent(eventName, null);
	}
	public static void SendEvent(string eventName, object value){
		EventHandle handle = GetEventHandle(eventName);
		if(handle != null){
			handle(value);
		}
	}
	
	public static void AddListener(string eventName, EventHandle handle){
		if(eventHandles == null){
			eventHandles = new Dictionary<string, EventHandle>();
		}
		
		if(!eventHandles.ContainsKey(eventName)){
			eventHandles.Add(eventName, handle);
		}
		else {
			// Removing the last handler leaves the key mapped to null. Adding again then combines
			// with null and yields the new handler alone.
			eventHandles[eventName] += handle;
		}
	}
	
	public static void RemoveHandle(string eventName, EventHandle handle){
		if(eventHandles == null) return;
		
		if(eventHandles.ContainsKey(eventName)){
			eventHandles[eventName] -= handle;
		}
	}
	
	public static EventHandle GetEventHandle(string eventName){
		if(eventHandles == null) return null;
		
		if(!eventHandles.ContainsKey(eventName)){
			return null;
		}
		return eventHandles[eventName];
	}
}
