/*
 * Debug keys: on the frame Q, O, P or X goes down, EventManager fires "test", "Spawn", "Destroy"
 * or "Junk".
 */
using UnityEngine;

public class EventTriggerTest : MonoBehaviour {
	
	void Update () {
		// Sending string message
		if (Input.GetKeyDown("q")) {
			EventManager.TriggerEvent("test");
		}
		
		
		
		if (Input.GetKeyDown("o")) {
			EventManager.TriggerEvent ("Spawn");
			
		}
		if (Input.GetKeyDown("p")) {

			EventManager.TriggerEvent ("Destroy");
		}
		if (Input.GetKeyDown("x")) {
		
			EventManager.TriggerEvent ("Junk");
		}
	}
}
