/*
 * Destroys its object as soon as it is more than 25 units from easy.me.player.
 */
using UnityEngine;

public class ondistance : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		// This is checked every frame, so easy.me.player must exist the whole time the object is
		// alive.
		float d = Vector3.Distance (transform.position,easy.me.player.transform.position);
		if (d > 25) {
			Debug.Log("We Lost Lionne");
			Destroy(gameObject);
		}
	}
}
