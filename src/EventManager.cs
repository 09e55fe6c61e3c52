/*
 * Holds named events set up on it in the scene; TriggerEvent invokes the event of that name on the
 * scene's EventManager, and a name with no event does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {

	[System.Serializable]
	public class NamedEvent {
		public string name;
		public UnityEvent action;
	}

	public List<NamedEvent> events = new List<NamedEvent>();

	public static void TriggerEvent (string eventName) {
		EventManager manager = FindObjectOfType<EventManager> ();
		if (manager == null) return;
		foreach (NamedEvent e in manager.events) {
			if (e.name == eventName) e.action.Invoke ();
		}
	}
}
