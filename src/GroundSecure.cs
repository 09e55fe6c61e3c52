using UnityEngine;

public class GroundSecure : MonoBehaviour {
	public Vector3 Vv;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y < -50) {
			transform.position = Vv;
		}
	}
}
