/*
 * In the editor and in play, drops the object onto the first surface hit by a ray cast up to 5000
 * units straight down. It does this only once, because ready stays set afterwards.
 */
using UnityEngine;

[ExecuteInEditMode]
public class hitdown : MonoBehaviour {
	public bool ready;
	void Start () {
		if (!ready) {
			ready = true;
			RaycastHit hit;

			Transform tt = transform;

			if (Physics.Raycast (tt.position, Vector3.down, out hit, 5000)) {
				tt.position = hit.point;
			}
		}
	}
	void Update () {
		
	}
}
