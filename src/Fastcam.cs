/*
 * Starting five seconds after start, eases the camera's field of view toward fov and its Euler
 * angles toward look, each by at most one unit per second.
 */
using UnityEngine;
using System.Collections;

public class Fastcam : MonoBehaviour {
	public bool ready;
	public Camera cam;
	public Vector3 look;
	public float fov = 34;
	IEnumerator Start () {
	
		cam = GetComponent<Camera> ();
		yield return new WaitForSeconds(5);
		ready = true;
	}
	
	void Update () {
		if (ready) {
			cam.fieldOfView = Mathf.MoveTowards (cam.fieldOfView, fov, Time.deltaTime);
			cam.transform.eulerAngles = Vector3.MoveTowards (cam.transform.eulerAngles, look, Time.deltaTime);
		}
	}
}
