/*
 * Keeps a scene-wide map from event names to UnityEvents. The instance property finds the one
 * EventManager in the scene on first use and creates its dictionary. StartListening creates an
 * event for a new name, and StopListening removes a listener. TriggerEvent runs an event's
 * listeners one frame later through a coroutine on the manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Usage
/// Calling the below function in Start() of another class to execute when an event is triggered. Remove from OnDisable.
/// EventManager.StartListening("eventName", eventListener);
/// </summary>
public class EventManager : MonoBehaviour {
	private Dictionary<string, UnityEvent> eventDictionary;
	private static EventManager eventManager;

	public static EventManager instance {
		get {
			if (!eventManager) {
				eventManager = FindObjectOfType(typeof (EventManager)) as EventManager;
				if (!eventManager) {
					Debug.LogError ("There needs to be one active EventManger script on a GameObject in your scene.");
				} else {
					eventManager.Init ();
				}
			}
			return eventManager;
		}
	}

	void Init() {
		if (eventDictionary == null) {
			eventDictionary = new Dictionary<string, UnityEvent>();
		}
	}

	public static void StartListening(string eventName, UnityAction listener) {
		UnityEvent thisEvent = null;
		if (instance.eventDictionary.TryGetValue (eventName, out thisEvent)) {
			thisEvent.AddListener (listener);
		} else {
			thisEvent = new UnityEvent ();
			thisEvent.AddListener (listener);
			instance.eventDictionary.Add (eventName, thisEvent);
		}
	}

	public static void StopListening(string eventName, UnityAction listener) {
		// Checks the cached field rather than instance, so stopping never starts a scene search,
		// for example while objects are being torn down.
		if (eventManager == null) return;
		UnityEvent thisEvent = null;
		if (instance.eventDictionary.TryGetValue (eventName, out thisEvent)) {
			thisEvent.RemoveListener (listener);
		}
	}

	IEnumerator InvokeNextFrame(UnityEvent ev) {
		yield return null;
		//ev could have been changed at this point
		ev.Invoke ();
	}

	public static void TriggerEvent(string eventName) {
		UnityEvent thisEvent = null;
		if (instance.eventDictionary.TryGetValue (eventName, out thisEvent)) {
			// The coroutine is started by name, and the same UnityEvent object is invoked, so
			// listeners added or removed before the next frame affect the call; unknown names do
			// nothing.
			instance.StartCoroutine ("InvokeNextFrame", thisEvent);
		}
	}
}
